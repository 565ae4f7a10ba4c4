// Stand-in for the host's profile editor forms library: its English strings, its profile document
// and its data folder.
using System;

namespace ProfileEditorForms
{
    public static class Localize
    {
        public const string Home = "Home";
        public const string Programming = "Programming";
        public const string Settings = "Settings";
        public const string Support = "Support";
        public const string Back = "Back";
        public const string Stick = "Stick";
        public const string Throttle = "Throttle";
        public const string Welcome = "Welcome";
        public const string CloserToReality = "Closer to reality";
        public const string SelectDeviceToProgram = "Select a device to program";
        public const string SelectDeviceToModify = "Select a device to modify";
        public const string LEDBrightness = "LED brightness";
        public const string DownloadProfiles = "Download profiles";
        public const string DownloadDriversAndSoftware = "Download drivers and software";
        public const string SubmitATicket = "Submit a ticket";
        public const string ContactUs = "Contact us";
        public const string Intelligence = "Intelligence";
        public const string TutorialVideo = "Tutorial video";
        public const string ReadProgrammingManual = "Read the programming manual";
        public const string QuickStartGuide = "Quick start guide";
        public const string ZalvazoPedalsInternetShopLink = "http://shop.vendor.example/pedals";
        public const string ZalvazoFlightSticksInternetShopLink = "http://shop.vendor.example/flight-sticks";
        public const string ZalvazoPanelsInternetShopLink = "http://shop.vendor.example/panels";
    }

    public static class Folders
    {
        /// <summary>
        /// The host's data folder, under which each controller keeps its profiles.
        /// </summary>
        public static readonly string GalraZoRoot = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
    }

    public class ProfileDoc
    {
        public static readonly ProfileDoc Instance = new ProfileDoc();

        public readonly Profile Profile = new Profile();
    }

    public class Profile
    {
        /// <summary>
        /// The folder where the editor opens and saves profiles.
        /// </summary>
        public string InitialDirectory { get; private set; }

        public void SetInitialDirectory(string directory)
        {
            InitialDirectory = directory;
        }
    }
}
