// Stand-in for the host's language picker, laid over the home page: its button opens the list of
// languages, and choosing one closes the list and raises the host's LanguageChanged.
using System.Globalization;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using Saitek.ProfileEvents;

namespace Saitek.Branding.ProFlightCombat
{
    public class LanguageSelection : UserControl
    {
        public static readonly RoutedEvent LanguageSelectionOpenedEvent = EventManager.RegisterRoutedEvent("LanguageSelectionOpened", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(LanguageSelection));
        public event RoutedEventHandler LanguageSelectionOpened
        {
            add { AddHandler(LanguageSelectionOpenedEvent, value); }
            remove { RemoveHandler(LanguageSelectionOpenedEvent, value); }
        }

        public static readonly RoutedEvent LanguageSelectionClosedEvent = EventManager.RegisterRoutedEvent("LanguageSelectionClosed", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(LanguageSelection));
        public event RoutedEventHandler LanguageSelectionClosed
        {
            add { AddHandler(LanguageSelectionClosedEvent, value); }
            remove { RemoveHandler(LanguageSelectionClosedEvent, value); }
        }

        private readonly Button m_openButton = new Button { HorizontalAlignment = HorizontalAlignment.Right, VerticalAlignment = VerticalAlignment.Top };
        private readonly StackPanel m_languages = new StackPanel { Background = Brushes.White, Visibility = Visibility.Collapsed };

        /// <summary>
        /// The host's strings are English only, so English is the one language offered.
        /// </summary>
        public LanguageSelection()
        {
            CultureInfo englishCulture = CultureInfo.GetCultureInfo("en");
            Button english = new Button { Content = englishCulture.NativeName, Tag = englishCulture };
            english.Click += Event_Language_Click;
            m_languages.Children.Add(english);
            m_openButton.Click += Event_OpenButton_Click;

            Grid grid = new Grid();
            grid.Children.Add(m_languages);
            grid.Children.Add(m_openButton);
            Content = grid;
        }

        public void ApplyLocalizationStrings()
        {
            m_openButton.Content = CultureInfo.CurrentUICulture.NativeName.ToUpper();
        }

        private void Event_OpenButton_Click(object sender, RoutedEventArgs e)
        {
            m_languages.Visibility = Visibility.Visible;
            RaiseEvent(new RoutedEventArgs(LanguageSelectionOpenedEvent));
        }

        private void Event_Language_Click(object sender, RoutedEventArgs e)
        {
            Thread.CurrentThread.CurrentUICulture = (CultureInfo)((Button)sender).Tag;
            m_languages.Visibility = Visibility.Collapsed;
            RaiseEvent(new RoutedEventArgs(LanguageSelectionClosedEvent));
            EventsInstance.Events.LanguageChanged.Raise();
        }
    }
}
