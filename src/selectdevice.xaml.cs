/*
 * A device picker with a title and two buttons. A click on either button raises a bubbling routed
 * event, StickSelected or ThrottleSelected, that an enclosing element can handle. Two bool
 * dependency properties turn each button on or off through their change callbacks.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace X_55_Rhino
{
	/// <summary>
	/// Interaction logic for SelectDevice.xaml
	/// </summary>
	public partial class SelectDevice : UserControl
    {
        /// <summary>
        /// Bubble routing lets the event travel up from this control, so a parent page can attach
        /// its handler in markup without a reference to the buttons.
        /// </summary>
        public static readonly RoutedEvent StickSelectedEvent = EventManager.RegisterRoutedEvent("StickSelected", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SelectDevice));
        public event RoutedEventHandler StickSelected
        {
            add { AddHandler(StickSelectedEvent, value); }
            remove { RemoveHandler(StickSelectedEvent, value); }
        }

        public static readonly RoutedEvent ThrottleSelectedEvent = EventManager.RegisterRoutedEvent("ThrottleSelected", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SelectDevice));
        public event RoutedEventHandler ThrottleSelected
        {
            add { AddHandler(ThrottleSelectedEvent, value); }
            remove { RemoveHandler(ThrottleSelectedEvent, value); }
        }

        /// <summary>
        /// No default is given, so the property starts at false. The callback fires only on a
        /// change, so setting false while it is still at that default leaves the button at its own
        /// enabled state.
        /// </summary>
        public static readonly DependencyProperty IsStickEnabledProperty = DependencyProperty.Register("IsStickEnabled", typeof(bool), typeof(SelectDevice),
            new PropertyMetadata(Event_IsStickEnabledProperty_Changed));
        [Category("Select Device")]
        public bool IsStickEnabled
        {
            get { return (bool)GetValue(IsStickEnabledProperty); }
            set { SetValue(IsStickEnabledProperty, value); }
        }
		private static void Event_IsStickEnabledProperty_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The cast holds because the property is registered with this control as its owner.
            var w = (SelectDevice)d;
            w.w_stickButton.IsEnabled = (bool)e.NewValue;
        }


        /// <summary>
        /// Works like IsStickEnabled, including the false default and the callback that runs only
        /// on a change, but drives the throttle button.
        /// </summary>
        public static readonly DependencyProperty IsThrottleEnabledProperty = DependencyProperty.Register("IsThrottleEnabled", typeof(bool), typeof(SelectDevice),
            new PropertyMetadata(Event_IsThrottleEnabledProperty_Changed));
        [Category("Select Device")]
        public bool IsThrottleEnabled
        {
            get { return (bool)GetValue(IsThrottleEnabledProperty); }
            set { SetValue(IsThrottleEnabledProperty, value); }
        }
		private static void Event_IsThrottleEnabledProperty_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var w = (SelectDevice)d;
            w.w_throttleButton.IsEnabled = (bool)e.NewValue;
        }

        [Category("Select Device")]
        public string Title
        {
            get {
                // Returns null when the label holds content other than a string.
                return w_title.Content as string;
            }
            set {
                w_title.Content = value;
            }
        }

        public SelectDevice()
		{
            this.InitializeComponent();
        }

        private void Event_Stick_Click(object sender, RoutedEventArgs e)
        {
            // The raised event's source is this control, not the button that was clicked.
            RaiseEvent(new RoutedEventArgs(StickSelectedEvent));
        }

        private void Event_Throttle_Click(object sender, RoutedEventArgs e)
        {
            RaiseEvent(new RoutedEventArgs(ThrottleSelectedEvent));
        }

    }

}
