/*
 * Shows a draggable window with a localized version label, links opened by the system's default
 * handler, an OK button that hides the window and a button that asks the given MainWindow to
 * change the VPN state. The version text is written once content is rendered and again on every
 * ResourceManagerService.LocaleChanged. ShowWaitingWindow and HideWaitingWindow share the
 * _waitingWindow field to open and close a modal WaitingWindow owned by this window.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using System.Windows.Navigation;
using LocalizatorHelper;
using GarmeRia.Configuration.Helper;
using GarmeRia.View.Waiting;

namespace GarmeRia
{
    public partial class WGarmeRia
    {
        private const string ResourceManagerName = "MainWindowRes";
        private readonly MainWindow _mainWindow;
        /// <summary>
        /// Null until ShowWaitingWindow first runs, then replaced on each call.
        /// </summary>
        private WaitingWindow _waitingWindow;

        public WGarmeRia(MainWindow mainWindow)
        {
            InitializeComponent();
            _mainWindow = mainWindow;

            ResourceManagerService.LocaleChanged += ((s, e) => { RefreshLocalePropertyText(); });
        }

        public void ShowWaitingWindow()
        {
            _waitingWindow = new WaitingWindow() { Owner = this };
            // ShowDialog blocks until the waiting window closes, so HideWaitingWindow must be
            // called from another dispatcher callback.
            _waitingWindow.ShowDialog();
        }

        public void HideWaitingWindow()
        {
            // Does nothing if no waiting window was ever shown.
            if (_waitingWindow != null)
            {
                _waitingWindow.Hide();
                _waitingWindow.Close();
            }
        }

        private void RefreshLocalePropertyText()
        {
            // Version 2.5.17 gives the localized prefix, a space and "2.5.17"; the revision number
            // is left out.
            LblVersion.Content = ResourceManagerService.GetResourceString(ResourceManagerName, "Version") + " "
                + AppHelper.GetCurrentVersion().Major.ToString() + "." + AppHelper.GetCurrentVersion().Minor.ToString() + "." + AppHelper.GetCurrentVersion().Build.ToString();
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {            
            // Hiding rather than closing lets the window be shown again.
            this.Hide();
        }

        private void BtnVpn_OnClick(object sender, RoutedEventArgs e)
        {
            _mainWindow.ChangeVpnStateAsync();
        }

        private void Window_Activated(object sender, System.EventArgs e)
        {
            BtnOk.Focus();
        }

        private void Window_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        private void HyperLinkAddress_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));
            this.Hide();
            // Marks the navigation as dealt with here.
            e.Handled = true;
        }

        private void HyperLinkEmailAddress_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            Process.Start(new ProcessStartInfo(string.Format("mailto:{0}", Properties.Resources.EmailValue)));
            e.Handled = true;
        }

        private void HyperlinkMirrorEmail_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            Process.Start(new ProcessStartInfo(string.Format("mailto:{0}", Properties.Resources.MirrorUrlFromEmailValue)));
            e.Handled = true;
        }

        private void Window_ContentRendered(object sender, System.EventArgs e)
        {
            RefreshLocalePropertyText();
        }
    }
}
