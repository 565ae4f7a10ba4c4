// Stand-in for the host's profile editor views: the WinForms views that the editor shows, and the
// editor itself, which shows the plug-in's views for the current seed.
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using Saitek.DeviceSeeds;
using Saitek.Interfaces;

namespace Saitek.ProfileEditorControl
{
    /// <summary>
    /// A bitmap that an assembly holds as a manifest resource.
    /// </summary>
    public class ViewInterface
    {
        private readonly Assembly m_assembly;
        private readonly string m_resourceName;

        public ViewInterface(Assembly assembly, string resourceName)
        {
            m_assembly = assembly;
            m_resourceName = resourceName;
        }

        public bool IsValidResource
        {
            get { return m_assembly.GetManifestResourceInfo(m_resourceName) != null; }
        }

        public Image Bitmap
        {
            get { return Image.FromStream(m_assembly.GetManifestResourceStream(m_resourceName)); }
        }
    }

    /// <summary>
    /// Shows the views of the device's Views() for the current seed, a tab each, and shows them
    /// afresh whenever the seed changes.
    /// </summary>
    public class ProfileEditor : TabControl
    {
        private readonly IProfileDevice m_device;

        public ProfileEditor(IProfileDevice device)
        {
            m_device = device;
            Seeds.Instance.SeedChanged += Event_Seeds_SeedChanged;
            ShowViews();
        }

        private void ShowViews()
        {
            TabPages.Clear();
            foreach (IProfileView view in m_device.Views())
            {
                Control control = (Control)view;
                control.Dock = DockStyle.Fill;
                TabPage page = new TabPage(view.ViewName);
                page.Controls.Add(control);
                TabPages.Add(page);
            }
        }

        private void Event_Seeds_SeedChanged(object sender, EventArgs e)
        {
            ShowViews();
        }
    }
}

namespace BmpView
{
    /// <summary>
    /// A view that shows a bitmap, with controls laid over it.
    /// </summary>
    public class View : Panel, IProfileView
    {
        public string ViewName { get; set; }

        public void Initialize(Saitek.ProfileEditorControl.ViewInterface viewInterface)
        {
            BackgroundImage = viewInterface.Bitmap;
            BackgroundImageLayout = ImageLayout.Zoom;
        }

        public void AddControlToView(Control control)
        {
            Controls.Add(control);
        }
    }
}

namespace GridPlusView
{
    /// <summary>
    /// A view that lists the profile's assignments in a grid.
    /// </summary>
    public class GridViewPlus : DataGridView, IProfileView
    {
        public bool AllowShiftstateManipulation { get; set; }

        public string ViewName
        {
            get { return "Grid"; }
        }
    }
}
