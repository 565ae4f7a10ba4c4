/*
 * A support page that shows the software and driver versions and captions its buttons and labels
 * from localized strings. Each button opens a fixed web page through the library's URL launcher.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;



using ProfileEditorForms;

namespace X_55_Rhino
{
    public partial class SupportPage : UserControl
    {
        /// <summary>
        /// Write-only: the value goes straight into its label and cannot be read back.
        /// </summary>
        public string SoftwareVersion
        {
            set { w_softwareVersionLabel.Content = value; }
        }

        public string DriverVersion
        {
            set { w_drvierVersionLabel.Content = value; }
        }

        public string DeviceName { get; set; }

        public void ApplyLocalizationStrings()
        {
            // The localized support text is uppercased and framed by fixed text on both sides.
            w_title.Content = "NOTAM " + Localize.Support.ToUpper() + " //";
            w_footerLabel.Content = Localize.CloserToReality.ToUpper();
            // Button captions are uppercased, while the three link labels below keep their
            // localized casing.
            w_downloadProfilesButton.Content = Localize.DownloadProfiles.ToUpper();
            w_downloadSoftwareButton.Content = Localize.DownloadDriversAndSoftware.ToUpper();
            w_submitATicketButton.Content = Localize.SubmitATicket.ToUpper();
            w_contactUsButton.Content = Localize.ContactUs.ToUpper();
            w_intelligenceButton.Content = Localize.Intelligence.ToUpper();

            w_videoLabel.Content = Localize.TutorialVideo;
            w_manualLabel.Content = Localize.ReadProgrammingManual;
            w_qsgLabel.Content = Localize.QuickStartGuide;
        }

        public SupportPage()
        {
            this.InitializeComponent();
        }

        private void Event_VideoButton_Click(object sender, RoutedEventArgs e)
        {
        }

        private void Event_ManualButton_Click(object sender, RoutedEventArgs e)
        {
            // Each handler from here on passes one fixed address to the launcher and changes
            // nothing on the page.
            Saitek.Internet.Url.Launch("http://www.vendor.example/uk/down/manuals.html");
        }

        private void Event_QsgButton_Click(object sender, RoutedEventArgs e)
        {
            Saitek.Internet.Url.Launch("http://www.vendor.example/manuals/X55_Rhino_QSG.pdf");
        }

        private void Event_DownloadSoftwareButton_Click(object sender, RoutedEventArgs e)
        {
            Saitek.Internet.Url.Launch("http://www.peripherals.example/downloads/");
        }
        private void Event_DownloadProfilesButton_Click(object sender, RoutedEventArgs e)
        {
            Saitek.Internet.Url.Launch("http://www.vendor.example/uk/down/profiles.htm");
        }
        private void Event_IntelligenceButton_Click(object sender, RoutedEventArgs e)
        {
            Saitek.Internet.Url.Launch("http://support.peripherals.example/Knowledgebase/List/Index/176/x-55-rhino");
        }
        private void Event_SubmitATickButton_Click(object sender, RoutedEventArgs e)
        {
            Saitek.Internet.Url.Launch("http://support.peripherals.example/Tickets/Submit");
        }
        private void Event_ContectUsButton_Click(object sender, RoutedEventArgs e)
        {
            Saitek.Internet.Url.Launch("http://support.peripherals.example");
        }

    }

}
