/*
 * Drives the program from a tray icon. The constructor restores the saved language and builds the
 * tray menu. Start shows the main view and begins a mirror search, then may run an update and
 * exit; otherwise it opens a service session in the background and starts a timer that calls
 * TouchSession every minute. The chosen language sets both the UI locale and the mirror-search
 * strategy. Exit disposes the timer, hides the icon, closes the session and shuts the application
 * down.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using GarmeRia.Classes;
using GarmeRia.Classes.AntibanSystem;
using GarmeRia.Classes.Enums;
using GarmeRia.Classes.Helper;
using GarmeRia.Classes.Managers;
using GarmeRia.Configuration.Helper;
using GarmeRia.Helper;
using GarmeRia.View.Update;
using LocalizatorHelper;
using Forms = System.Windows.Forms;

namespace GarmeRia
{
    /// <summary>
    /// The program's hidden main window: it holds the tray icon, runs the mirror search, the update
    /// and the statistics session.
    /// </summary>
    public class MainWindow : Window
    {
        private const string LanguageSetting = "Language";
        private static readonly TimeSpan TouchSessionInterval = TimeSpan.FromMinutes(1);

        /// <summary>
        /// Every Languages value appears in the tray menu, so each one needs an entry here, or
        /// ApplyLanguage throws KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<Languages, string> LanguageCultures = new Dictionary<Languages, string>
        {
            {Languages.Russian, "ru-RU"},
            {Languages.English, "en-US"},
            {Languages.ChineseTraditional, "zh-Hant"},
            {Languages.ChineseSimple, "zh-Hans"}
        };

        private readonly string[] _args;
        private readonly AntibanSystem _antibanSystem = new AntibanSystem();
        private readonly VpnManager _vpnManager = new VpnManager();
        private readonly Forms.NotifyIcon _notifyIcon = new Forms.NotifyIcon();
        private readonly WGarmeRia _wGarmeRia;
        private Timer _touchSessionTimer;

        public MainWindow(string[] args)
        {
            _args = args;

            Languages language;
            // A missing or unparsable stored value skips ApplyLanguage, so the locale stays the
            // thread's own.
            if (Enum.TryParse(AppSettingsHelper.GetProperty(LanguageSetting), out language))
                ApplyLanguage(language);

            _wGarmeRia = new WGarmeRia(this);
            InitTrayIcon();
        }

        public void Start()
        {
            _wGarmeRia.Show();
            SearchMirror();

            // A true result means the new version has already been started, so this instance exits
            // before it opens a session.
            if (!ArgsHelper.ParamExists(_args, ArgsHelper.DoNotUpdateAtStartupArg) && UpdateWindow.RunUpdate())
            {
                Exit();
                return;
            }

            // Server lookup, session start and the VPN query run on a pool thread; the icon change
            // goes back to the UI thread through the Dispatcher.
            Task.Run(() =>
            {
                ServiceMessageManager.Host = _antibanSystem.FindValidServer();
                ServiceMessageManager.OpenSession();
                var state = _vpnManager.GetVpnState();
                Dispatcher.BeginInvoke(new Action(() => UpdateTrayIcon(state)));
            });
            // The first call comes after one minute and then once a minute, on a thread-pool
            // thread.
            _touchSessionTimer = new Timer(s => ServiceMessageManager.TouchSession(), null, TouchSessionInterval, TouchSessionInterval);
        }

        public async Task ChangeVpnStateAsync()
        {
            // The toggle and its report to the service run on the pool. When this is called from
            // the UI thread, the await resumes there to update the icon and start a new search.
            var state = await Task.Run(() =>
            {
                var newState = _vpnManager.ChangeVpnState();
                if (newState == VpnStatus.Enabled)
                    ServiceMessageManager.SendEnableVpn();
                else
                    ServiceMessageManager.SendDisableVpn();
                return newState;
            });

            UpdateTrayIcon(state);
            SearchMirror();
        }

        /// <summary>
        /// The waiting window stays open while the search runs; WGarmeRia then shows the mirror.
        /// </summary>
        private void SearchMirror()
        {
            // ContinueWith runs whether the search completes or throws, so the waiting window is
            // hidden either way.
            Task.Run(() =>
            {
                _antibanSystem.ActiveMirrorFound();
                Mirror.Instance.UpdateUrl = _antibanSystem.GetUpdateUrl();
            }).ContinueWith(t => Dispatcher.BeginInvoke(new Action(_wGarmeRia.HideWaitingWindow)));
            _wGarmeRia.ShowWaitingWindow();

            _wGarmeRia.HyperLinkMirror.NavigateUri = Mirror.Instance.NavigateUri;
            _wGarmeRia.HyperLinkMirrorText.Text = Mirror.Instance.Url;
        }

        private void InitTrayIcon()
        {
            var menu = new Forms.ContextMenu();
            menu.MenuItems.Add(Properties.Resources.MaraMirror, (s, e) => _wGarmeRia.Show());
            var languageItem = menu.MenuItems.Add(Properties.Resources.Language);
            foreach (Languages language in Enum.GetValues(typeof(Languages)))
            {
                var item = language;
                languageItem.MenuItems.Add(item.ToString(), (s, e) => ChangeLanguage(item));
            }
            menu.MenuItems.Add(Properties.Resources.Exit, (s, e) => Exit());

            _notifyIcon.ContextMenu = menu;
            _notifyIcon.DoubleClick += (s, e) => _wGarmeRia.Show();
            // Shows the no-VPN icon until the background check in Start reports the real state.
            UpdateTrayIcon(VpnStatus.Undefined);
            _notifyIcon.Visible = true;
        }

        private void UpdateTrayIcon(VpnStatus state)
        {
            // Any state other than Enabled or Disabled, such as Undefined, gets the no-VPN icon
            // and text.
            _notifyIcon.Icon = state == VpnStatus.Enabled ? Properties.Resources.MarIconVpnEnabled
                : state == VpnStatus.Disabled ? Properties.Resources.MarIconVpnDisabled : Properties.Resources.MarIconWithoutVpn;
            _notifyIcon.Text = state == VpnStatus.Enabled ? Properties.Resources.VpnMaraOn
                : state == VpnStatus.Disabled ? Properties.Resources.VpnMaraOff : Properties.Resources.VpnMaraNone;
        }

        private void ChangeLanguage(Languages language)
        {
            ApplyLanguage(language);
            // Saved by enum name after being applied; the constructor parses this name back at the
            // next start.
            AppSettingsHelper.SetProperty(LanguageSetting, language.ToString());
        }

        private void ApplyLanguage(Languages language)
        {
            ResourceManagerService.ChangeLocale(CultureInfo.GetCultureInfo(LanguageCultures[language]));
            // Both Chinese variants pick ChineseStrategy; every other language picks
            // CommonStrategy.
            _antibanSystem.ContextStrategy = language == Languages.ChineseSimple || language == Languages.ChineseTraditional
                ? (IFindMirrorStrategy)new ChineseStrategy()
                : new CommonStrategy();
        }

        private void Exit()
        {
            // Null-conditional because Exit can run before Start creates the timer, as after a
            // successful update.
            _touchSessionTimer?.Dispose();
            _notifyIcon.Visible = false;
            ServiceMessageManager.CloseSession();
            Application.Current.Shutdown();
        }
    }
}
