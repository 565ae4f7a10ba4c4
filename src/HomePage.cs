/*
 * Shows an embedded Facebook like-box browser only while an internet connection is detected and
 * the language selection is closed, and opens shop links externally. A background thread checks
 * connectivity every two seconds and passes each check to m_threadHelper.MakeThreadSafe, which
 * leads to setting InternetConnectionValid. The setter navigates the browser on each false-to-true
 * change and, on the first one, subscribes to the browser's COM events so NewWindow3 pop-ups are
 * cancelled and their http/https targets are opened externally. Visibility is recomputed from both
 * flags whenever either one changes.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Windows = System.Windows;

namespace X_55_Rhino
{
    public partial class HomePage : UserControl, SHDocVw.DWebBrowserEvents2
    {
        #region Constants
        /// <summary>
        /// Polling interval in milliseconds, so a connection change shows up about two seconds
        /// after it happens, plus however long the check takes.
        /// </summary>
        const int THREAD_SLEEP_TIME = 2000;
        const string FACEBOOK_URL = "http://www.facebook.com/plugins/likebox.php?href=https%3A%2F%2Fwww.facebook.com%2FZalvazoProFlight&width=300&height=395&colorscheme=light&show_faces=false&header=false&stream=true&show_border=true";
        #endregion

        #region Members
        bool m_internetConnectionValid = false;
        bool m_languageSelectionDisplayed = false;
        Saitek.Helpers.Threading m_threadHelper = new Saitek.Helpers.Threading();
        /// <summary>
        /// Keeps the NewWindow3 event subscription referenced for the page's lifetime. It stays
        /// null until the first navigation has created the ActiveX instance.
        /// </summary>
        System.Windows.Forms.AxHost.ConnectionPointCookie m_newWindowCookie;
        #endregion

        #region Constructors
        public HomePage()
        {
            InitializeComponent();
            UpdateFacebookVisibility();
            // Started after InitializeComponent so the browser control exists before the first
            // check can navigate it.
            new Thread(Thread_PollForInternetAvailability).Start();
        }
        #endregion

        #region Properties
        bool InternetConnectionValid
        {
            get
            {
                return m_internetConnectionValid;
            }
            set
            {
                // Only real changes act, so repeated true results from polling don't reload the
                // page. Each drop and recovery navigates again.
                if (value != m_internetConnectionValid)
                {
                    if (value)
                    {
                        w_facebookWebBrowser.Navigate(new Uri(FACEBOOK_URL, UriKind.Absolute));
                        // The browser's ActiveX instance exists from the first Navigate on.
                        if (m_newWindowCookie == null)
                            m_newWindowCookie = new System.Windows.Forms.AxHost.ConnectionPointCookie(w_facebookWebBrowser.ActiveXInstance, this, typeof(SHDocVw.DWebBrowserEvents2));
                    }
                    // Stored before UpdateFacebookVisibility because that method reads this
                    // property.
                    m_internetConnectionValid = value;
                    UpdateFacebookVisibility();
                }
            }
        }
        #endregion

        #region Binding Methods

        public void ApplyLocalizationStrings()
        {
            w_facebookLabel.Content = "Facebook".ToUpper() + " //";
            w_titleLabel.Content = ProfileEditorForms.Localize.Welcome.ToUpper() + " //";
            w_footerLabel.Content = ProfileEditorForms.Localize.CloserToReality.ToUpper();
            w_languageSelection.ApplyLocalizationStrings();
        }

        void LaunchUrl(string url)
        {
            try
            {
                //Launch url
                System.Diagnostics.Process.Start(url);
            }
            catch (Exception)
            {
                // Any failure from Process.Start is swallowed, so a bad link just does nothing on
                // click.
                ;
            }
        }

        void UpdateFacebookVisibility()
        {
            bool visible = false;
            // The browser is visible only when both conditions hold. Hidden rather than Collapsed
            // keeps its layout space reserved.
            if (InternetConnectionValid == true && m_languageSelectionDisplayed == false)
            {
                visible = true;
            }
            w_facebookWebBrowserHost.Visibility = visible ? Windows.Visibility.Visible : Windows.Visibility.Hidden;
        }

        void UpdateInternetAvailability()
        {
            InternetConnectionValid = Saitek.Internet.Connection.IsInternetConnected();
        }
        #endregion

        #region Thread Methods
        void Thread_PollForInternetAvailability()
        {
            // Marked as background so this endless loop doesn't keep the process alive after the
            // UI closes.
            Thread.CurrentThread.IsBackground = true;
            Thread.CurrentThread.Name = "Thread_PollForInternetAvailability";
            // Never exits. The thread polls for as long as the process runs.
            while (true)
            {
                m_threadHelper.MakeThreadSafe(new Saitek.Helpers.Threading.ThreadSafeDelegateNoArgs(UpdateInternetAvailability));
                Thread.Sleep(THREAD_SLEEP_TIME);
            }
        }
        #endregion

        #region Event Handlers
        void Event_LanguageSelection_Closed(object sender, Windows::RoutedEventArgs e)
        {
            m_languageSelectionDisplayed = false;
            UpdateFacebookVisibility();
        }

        void Event_LanguageSelection_Opened(object sender, Windows::RoutedEventArgs e)
        {
            m_languageSelectionDisplayed = true;
            UpdateFacebookVisibility();
        }

        void Event_Pedals_Clicked(object sender, Windows::RoutedEventArgs e)
        {
            LaunchUrl(ProfileEditorForms.Localize.ZalvazoPedalsInternetShopLink);
        }

        void Event_CombatPilot_Clicked(object sender, Windows::RoutedEventArgs e)
        {
            LaunchUrl(ProfileEditorForms.Localize.ZalvazoFlightSticksInternetShopLink);
        }

        void Event_Panels_Clicked(object sender, Windows::RoutedEventArgs e)
        {
            LaunchUrl(ProfileEditorForms.Localize.ZalvazoPanelsInternetShopLink);
        }

        void Event_FacebookWebBrowser_NewWindow(ref object ptrDisp, ref bool cancel, uint flags, string bstrUrlContext, string bstrUrl)
        {
            // Cancelled up front so the browser never opens its own window, even when the URL is
            // rejected below.
            cancel = true;
            Uri uri;
            // Accepts only absolute http or https URLs. For example, a relative path or a
            // javascript: URL is dropped silently.
            if (Uri.TryCreate(bstrUrl, UriKind.Absolute, out uri) &&
                (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
            {
                LaunchUrl(uri.AbsoluteUri);
            }
        }

        /// <summary>
        /// Explicit interface member that the COM connection point calls. It forwards to the
        /// handler above.
        /// </summary>
        void SHDocVw.DWebBrowserEvents2.NewWindow3(ref object ptrDisp, ref bool cancel, uint flags, string bstrUrlContext, string bstrUrl)
        {
            Event_FacebookWebBrowser_NewWindow(ref ptrDisp, ref cancel, flags, bstrUrlContext, bstrUrl);
        }
        #endregion
    }
}
