/*
 * Builds the X-55 Rhino application shell and the profile views that go with it. The constructor
 * loads an embedded font and prepares the back button. ApplicationView then creates the four
 * themed pages and wires the shell's events. Views picks a bitmap view for the current stick or
 * throttle, shows the back button on it and always adds a grid view. ApplicationView must run
 * before ApplyLocalizationStrings or any event handler, because they use the tabs and pages it
 * creates.
 */
using ProfileEditorForms;
using Saitek;
using Saitek.CustomArgs;
using Saitek.CustomButton;
using Saitek.DeviceSeeds;
using Saitek.Devices;
using Saitek.Devices.BulkDevice;
using Saitek.Helpers;
using Saitek.Interfaces;
using Saitek.ProfileEditorControl;
using Saitek.ProfileEvents;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using AnchorStyles = System.Windows.Forms.AnchorStyles;

namespace X_55_Rhino
{
  public class Controller : IProfileDevice, IControllerDllContainsSeed
  {
    private string[] m_supportedDevices = new string[] 
    {
			"96130127-8156-467c-959a-6129d94f8d48",
			"519801CA-7E40-4576-A5F3-C786CCA1E2C2"};

    private const string PackageUpdateUrl = "http://updates.example/downloads/updates/Packages.txt";

    /// <summary>
    /// Profile folder for this controller. The constructor makes it the initial profile directory,
    /// and ApplicationView creates it if it is missing.
    /// </summary>
    private static readonly string ControllerProfileDirectory = Folders.GalraZoRoot + @"\X-55 Rhino";	
	private static readonly string ProfileLinksFilename = ControllerProfileDirectory + @"\ProgramLinks.xml";

    /// <summary>
    /// Pack URI of the resource dictionary applied as the template to each of the four pages.
    /// </summary>
    private const string X55ThemeXaml = "pack://application:,,,/ce42e445_968c_4a74_bc30_1b3a6b461ae5;Component/Resources/Generic.xaml";

    private CustomButton m_backButton;

    private System.Drawing.Text.PrivateFontCollection m_fonts;
    /// <summary>
    /// Pin handle for the font bytes, kept alongside m_fonts.
    /// </summary>
    private GCHandle m_fontData;

    private TabItem m_homeTab;
    private TabItem m_programmingTab;
    private TabItem m_settingsTab;
    private TabItem m_supportTab;

    private HomePage m_homePage;
    private ProgrammingPage m_programmingPage;
    private SettingsPage m_settingsPage;
    private SupportPage m_supportPage;
    
    /// <summary>
    /// The profile directory is set before any UI exists. The back button is built here, without a
    /// click target, because Views attaches it to whichever bitmap view it creates.
    /// </summary>
    public Controller()
    {
      ProfileDoc.Instance.Profile.SetInitialDirectory(ControllerProfileDirectory);

      m_fonts = new System.Drawing.Text.PrivateFontCollection();

      // AddMemoryFont takes a raw pointer that GDI+ keeps using while the collection lives, so the
      // resource byte array stays pinned for as long as the controller holds m_fonts.
      byte[] font = Properties.Resources.unvr57w;
      m_fontData = GCHandle.Alloc(font, GCHandleType.Pinned);
      m_fonts.AddMemoryFont(m_fontData.AddrOfPinnedObject(), font.Length);

      m_backButton = new CustomButton();
      m_backButton.Click += Event_BackButton_Click;
      m_backButton.imageDefault = Properties.Resources.ButtonNormal;
      m_backButton.imageOver = Properties.Resources.ButtonMouseOver;
      m_backButton.imagePressed = Properties.Resources.ButtonHighlight;
      m_backButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      m_backButton.Location = new System.Drawing.Point(10, 500);
      // Uses the first family of the collection, which was loaded only from the embedded font
      // above.
      m_backButton.textFont = new System.Drawing.Font(m_fonts.Families[0], 14);
    }

    /// <summary>
    /// Writes the localized text to the tabs, the back button and each page. It runs at the end of
    /// ApplicationView and again whenever the language changes.
    /// </summary>
    public void ApplyLocalizationStrings()
    {
      m_homeTab.Header = Localize.Home.ToUpper();
      m_programmingTab.Header = Localize.Programming.ToUpper();
      m_settingsTab.Header = Localize.Settings.ToUpper();
      m_supportTab.Header = Localize.Support.ToUpper();

      m_backButton.textOnButton = Localize.Back.ToUpper();

            m_homePage.ApplyLocalizationStrings();
      m_programmingPage.ApplyLocalizationStrings();
      m_settingsPage.ApplyLocalizationStrings();
      m_supportPage.ApplyLocalizationStrings();
    }

    /// <summary>
    /// Registers the stick and throttle seeds with the shared Seeds instance; Views later switches
    /// on its CurBalias.
    /// </summary>
    public void InstallSeed()
    {
      Seeds.Instance.AddSeed(X_55_Rhino.Properties.Resources.X_55_Stick_seed);
      Seeds.Instance.AddSeed(X_55_Rhino.Properties.Resources.X_55_Throttle_seed);
    }


    public System.Collections.ObjectModel.ReadOnlyCollection<IProfileView> Views()
    {
      return Views(string.Empty);
    }

    /// <summary>
    /// The result wraps profileViews, so views added after the wrapper is built still appear in it.
    /// The bitmap view depends on Seeds.Instance.CurBalias, not on skinId.
    /// </summary>
    public System.Collections.ObjectModel.ReadOnlyCollection<IProfileView> Views(string skinId)
    {
      string nameSpace = GetType().Namespace;

      List<IProfileView> profileViews = new List<IProfileView>();
      System.Collections.ObjectModel.ReadOnlyCollection<IProfileView> readOnlyViews = new System.Collections.ObjectModel.ReadOnlyCollection<IProfileView>(profileViews);

      // Guid.ToString gives lowercase hex, so it is uppercased to match the case labels. These
      // labels are the StickBalias and ThrottleBalias values set in ApplicationView. Any other
      // balias yields only the grid view.
      switch (Seeds.Instance.CurBalias.ToString().ToUpper())
      {
        case "CE42E445-968C-4A74-BC30-1B3A6B461AE5":
          BmpView.View pViewBmp = new BmpView.View();
                    ViewInterface viewInterface = new ViewInterface(Assembly.GetExecutingAssembly(), nameSpace + ".GFX.ProgrammingPage.BmpStick");
                    
          pViewBmp.ViewName = "Stick";
          // If the embedded bitmap resource is not found, the stick view is left out and only the
          // grid view remains.
          if (viewInterface.IsValidResource)
          {
            pViewBmp.Initialize(viewInterface);
            pViewBmp.AddControlToView(m_backButton);
            profileViews.Add(pViewBmp);
          }
          break;
        case "8CC2AA25-2B7A-47B9-A9FE-78C1E06E6904":
          BmpView.View pViewBmp2 = new BmpView.View();
          pViewBmp2.ViewName = "Throttle";
          ViewInterface viewInterface2 = new ViewInterface(Assembly.GetExecutingAssembly(), nameSpace + ".GFX.ProgrammingPage.BmpThrottle");
          if (viewInterface2.IsValidResource)
          {
            pViewBmp2.Initialize(viewInterface2);
            pViewBmp2.AddControlToView(m_backButton);
            profileViews.Add(pViewBmp2);
          }
          break;      
      }

      // The grid view is added in every case and comes after any bitmap view.
      GridPlusView.GridViewPlus pGridView = new GridPlusView.GridViewPlus();
      pGridView.AllowShiftstateManipulation = false;
      profileViews.Add(pGridView);

      return readOnlyViews;
    }

    /// <summary>
    /// Creates the shell and its pages in tab order 0 to 3, gives all four the same X-55 template,
    /// and hands the programming page's host to the shell as its profile editor.
    /// </summary>
    public IApplicationView ApplicationView(string skinId)
    {
      CheckAndCreateControlerProfileDirectory();

      // Create the WPF Branded app
      Saitek.Branding.ProFlightCombat.ProFlightCombat appView = new Saitek.Branding.ProFlightCombat.ProFlightCombat();
      appView.SetTheme(new Uri("pack://application:,,,/ProFlightCombat;Component/Styles/Themes/OrangeTheme.xaml"));

      m_homeTab = appView.AddPage(0);
      m_homePage = new HomePage();
      m_homePage.ApplyTemplateFile(new Uri(X55ThemeXaml));
      m_homeTab.Content = m_homePage;

      m_programmingTab = appView.AddPage(1);
      m_programmingPage = new ProgrammingPage();
      m_programmingPage.ApplyTemplateFile(new Uri(X55ThemeXaml));      
      appView.ProfileEditor = m_programmingPage.GetHost();
      // These GUIDs match the case labels in Views, so the programming page and the view selection
      // agree on which device is the stick and which is the throttle.
      m_programmingPage.StickBalias = new Guid("CE42E445-968C-4A74-BC30-1B3A6B461AE5");
      m_programmingPage.ThrottleBalias = new Guid("8CC2AA25-2B7A-47B9-A9FE-78C1E06E6904");
      m_programmingTab.Content = m_programmingPage;

      m_settingsTab = appView.AddPage(2);
      m_settingsPage = new SettingsPage();
      m_settingsPage.ApplyTemplateFile(new Uri(X55ThemeXaml));
      m_settingsTab.Content = m_settingsPage;

      m_supportTab = appView.AddPage(3);
      m_supportPage = new SupportPage();
      m_supportPage.ApplyTemplateFile(new Uri(X55ThemeXaml));
      m_supportPage.DeviceName = "x55-rhino/";
      m_supportTab.Content = m_supportPage;

      // Language-change registration and programming-page setup happen later, in these handlers,
      // once the shell reports the view is live.
      appView.ViewInitialized += Event_ViewInitialized;
      appView.ViewUninitialized += Event_ViewUninitialized;
      appView.SoftwareVersionUpdated += Event_SoftwareVersionUpdated;
      appView.DriverVersionUpdated += Event_DriverVersionUpdated;

      ApplyLocalizationStrings();

      return appView;
    }

    private void Event_DriverVersionUpdated(object sender, EventArgs e)
    {
      // The version text is copied only when the sender is the shell view; any other sender is
      // ignored.
      IApplicationView applicationView = sender as IApplicationView;
      if (applicationView != null)
        m_supportPage.DriverVersion = applicationView.DriverVersionString.ToUpper();
    }

    private void Event_SoftwareVersionUpdated(object sender, EventArgs e)
    {
      IApplicationView applicationView = sender as IApplicationView;
      if (applicationView != null)
        m_supportPage.SoftwareVersion = applicationView.SoftwareVersionString.ToUpper();
    }

    private void CheckAndCreateControlerProfileDirectory()
    {
      if (!System.IO.Directory.Exists(ControllerProfileDirectory))
        System.IO.Directory.CreateDirectory(ControllerProfileDirectory);
    }

    private void CheckForUpdates()
    {
    }

    /// <summary>
    /// Registration here is paired with the unregistration in Event_ViewUninitialized, so language
    /// changes reach the pages only while the view is initialized.
    /// </summary>
    private void Event_ViewInitialized(object sender, EventArgs e)
    {
      EventsInstance.Events.LanguageChanged.Register(Event_LanguagedChanged);
      m_programmingPage.Initialize();
      CheckForUpdates();
    }

    private void Event_ViewUninitialized(object sender, EventArgs e)
    {
      EventsInstance.Events.LanguageChanged.Unregister(Event_LanguagedChanged);
      m_programmingPage.Uninitialize();
    }
    
    private void Event_LanguagedChanged(NoArgs args)
    {
      ApplyLocalizationStrings();      
    }

    /// <summary>
    /// The back button sits on the bitmap view, and a click moves the programming page back.
    /// </summary>
    private void Event_BackButton_Click(object sender, EventArgs e)
    {
      m_programmingPage.Back();
    }
  }
  
}
