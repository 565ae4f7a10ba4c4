// Does the host program's part, which is not here: it creates the plug-in, installs its seeds, puts
// the host's profile editor into the branded window and runs that window.
using System;
using System.Windows;

using Saitek.Branding.ProFlightCombat;
using Saitek.ProfileEditorControl;
using X_55_Rhino;

namespace Example
{
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            // The application comes first: it registers the pack URIs that the plug-in's themes use.
            Application application = new Application();
            Controller controller = new Controller();
            controller.InstallSeed();
            ProFlightCombat window = (ProFlightCombat)controller.ApplicationView(string.Empty);
            window.ProfileEditor.Child = new ProfileEditor(controller);
            application.Run(window);
        }
    }
}
