// Stand-in for the host's branded application window: a tab for each page that the plug-in adds,
// and the host's profile editor, which the plug-in's Programming page holds.
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms.Integration;

using Saitek.Helpers;
using Saitek.Interfaces;

namespace Saitek.Branding.ProFlightCombat
{
    public class ProFlightCombat : Window, IApplicationView
    {
        private readonly TabControl m_pages = new TabControl();

        public event EventHandler ViewInitialized;
        public event EventHandler ViewUninitialized;
        public event EventHandler SoftwareVersionUpdated;
        public event EventHandler DriverVersionUpdated;

        public ProFlightCombat()
        {
            Content = m_pages;
            Loaded += Event_Loaded;
            Closed += Event_Closed;
        }

        /// <summary>
        /// Where the host puts its profile editor.
        /// </summary>
        public WindowsFormsHost ProfileEditor { get; set; }

        public string SoftwareVersionString { get; private set; }

        public string DriverVersionString { get; private set; }

        public void SetTheme(Uri theme)
        {
            this.ApplyTemplateFile(theme);
        }

        public TabItem AddPage(int index)
        {
            TabItem page = new TabItem();
            m_pages.Items.Insert(index, page);
            return page;
        }

        /// <summary>
        /// The software version is the host program's; the driver version is that of the device
        /// layer.
        /// </summary>
        private void Event_Loaded(object sender, RoutedEventArgs e)
        {
            ViewInitialized?.Invoke(this, EventArgs.Empty);
            SoftwareVersionString = Assembly.GetEntryAssembly().GetName().Version.ToString();
            SoftwareVersionUpdated?.Invoke(this, EventArgs.Empty);
            DriverVersionString = typeof(Saitek.Devices.HidDevice).Assembly.GetName().Version.ToString();
            DriverVersionUpdated?.Invoke(this, EventArgs.Empty);
        }

        private void Event_Closed(object sender, EventArgs e)
        {
            ViewUninitialized?.Invoke(this, EventArgs.Empty);
        }
    }
}
