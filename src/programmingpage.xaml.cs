/*
 * Shows a device picker first; choosing the stick or throttle passes that device's identifier to
 * the shared seed instance and swaps the picker for the Windows Forms host. Back and the Loaded
 * handler put the picker back in front. Each of these handlers sets the picker and the host
 * together, so only one of them is visible at a time.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

using ProfileEditorForms;

namespace X_55_Rhino
{
    public partial class ProgrammingPage : UserControl
    {
        /// <summary>
        /// Identifiers, one per device button, that Controller sets; handed to the shared seed
        /// instance when that device is chosen.
        /// </summary>
        public Guid StickBalias { get; set; } = new Guid("CE42E445-968C-4A74-BC30-1B3A6B461AE5");
        public Guid ThrottleBalias { get; set; } = new Guid("8CC2AA25-2B7A-47B9-A9FE-78C1E06E6904");

        public ProgrammingPage()
        {
            this.InitializeComponent();
        }

        public void Initialize()
        {
        }

        public void Uninitialize()
        {
        }

        /// <summary>
        /// The host that shows the host's profile editor; the picker and it take turns.
        /// </summary>
        public System.Windows.Forms.Integration.WindowsFormsHost GetHost()
        {
            return w_windowsFormsHost;
        }

        public void ApplyLocalizationStrings()
        {
            // The localized text is uppercased before it reaches the picker's title.
            w_selectDevice.Title = Localize.SelectDeviceToProgram.ToUpper();
        }

        public void Back()
        {
            // Returns to the picker; a later choice sets the seed again before the host reappears.
            w_selectDevice.Visibility = Visibility.Visible;
            w_windowsFormsHost.Visibility = Visibility.Collapsed;
            w_windowsFormsHost.Visibility = Visibility.Collapsed;
        }

        private void Event_Stick_Selected(object sender, RoutedEventArgs e)
        {
            // The seed is set first, and only then does the picker hide and the host show.
            Saitek.DeviceSeeds.Seeds.Instance.SetSeed(StickBalias);
            w_selectDevice.Visibility = Visibility.Collapsed;
            w_windowsFormsHost.Visibility = Visibility.Visible;
        }

        private void Event_Throttle_Selected(object sender, RoutedEventArgs e)
        {
            Saitek.DeviceSeeds.Seeds.Instance.SetSeed(ThrottleBalias);
            w_selectDevice.Visibility = Visibility.Collapsed;
            w_windowsFormsHost.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Runs on every load, so the page opens at the picker even if a device was chosen on an
        /// earlier visit.
        /// </summary>
        private void Event_ProgrammingPage_Loaded(object sender, RoutedEventArgs e)
        {
            w_selectDevice.Visibility = Visibility.Visible;
            w_windowsFormsHost.Visibility = Visibility.Collapsed;
        }
    }

}
