// Stand-in for the host library's helpers: UI-thread posting, theme merging, links, the network
// state and the host's command line.
using System;
using System.Diagnostics;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Threading;

namespace Saitek.Helpers
{
    /// <summary>
    /// Runs delegates on the UI thread that created the helper.
    /// </summary>
    public class Threading
    {
        public delegate void ThreadSafeDelegateNoArgs();
        public delegate void ThreadSafeDelegate(object[] args);

        private readonly Dispatcher m_dispatcher = Dispatcher.CurrentDispatcher;

        public void MakeThreadSafe(ThreadSafeDelegateNoArgs method)
        {
            MakeThreadSafe(args => method(), null);
        }

        public void MakeThreadSafe(ThreadSafeDelegate method, object[] args)
        {
            if (m_dispatcher.CheckAccess())
                method(args);
            else
                m_dispatcher.BeginInvoke(new Action(() => method(args)));
        }
    }

    public static class TemplateExtensions
    {
        /// <summary>
        /// Merges the resource dictionary at that Uri into the element's resources.
        /// </summary>
        public static void ApplyTemplateFile(this FrameworkElement element, Uri templateFile)
        {
            element.Resources.MergedDictionaries.Add(new ResourceDictionary { Source = templateFile });
        }
    }
}

namespace Saitek.Internet
{
    public static class Url
    {
        /// <summary>
        /// Opens the address in the default browser.
        /// </summary>
        public static void Launch(string url)
        {
            Process.Start(url);
        }
    }

    public static class Connection
    {
        public static bool IsInternetConnected()
        {
            return NetworkInterface.GetIsNetworkAvailable();
        }
    }
}

namespace Saitek
{
    public static class STCommandLineArgs
    {
        /// <summary>
        /// The device group the host was started for: the argument after -groupid, or Guid.Empty
        /// when none.
        /// </summary>
        public static Guid GroupId
        {
            get
            {
                string[] args = Environment.GetCommandLineArgs();
                int index = Array.IndexOf(args, "-groupid");
                Guid groupId;
                if (index >= 0 && index + 1 < args.Length && Guid.TryParse(args[index + 1], out groupId))
                    return groupId;
                return Guid.Empty;
            }
        }
    }
}
