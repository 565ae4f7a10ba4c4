using System.Windows;
using System.Windows.Controls;

using ProfileEditorForms;

namespace X_55_Rhino
{
    /// <summary>
    /// The throttle's panel, shown on the settings page in place of the device picker: a title and a
    /// back button.
    /// </summary>
    public partial class ThrottleSettings : UserControl
    {
        /// <summary>
        /// Raised by the back button; the settings page's storyboards listen to it.
        /// </summary>
        public static readonly RoutedEvent BackClickedEvent = EventManager.RegisterRoutedEvent("BackClicked", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ThrottleSettings));
        public event RoutedEventHandler BackClicked
        {
            add { AddHandler(BackClickedEvent, value); }
            remove { RemoveHandler(BackClickedEvent, value); }
        }

        /// <summary>
        /// The throttle that the settings page selected, or null while there is none.
        /// </summary>
        public X55RhinoDevice Device { get; set; }

        public ThrottleSettings()
        {
            this.InitializeComponent();
        }

        public void ApplyLocalizationStrings()
        {
            w_title.Content = Localize.Throttle.ToUpper() + " //";
            w_backButton.Content = Localize.Back.ToUpper();
        }

        private void Event_BackButton_Click(object sender, RoutedEventArgs e)
        {
            RaiseEvent(new RoutedEventArgs(BackClickedEvent));
        }
    }
}
