using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Threading;
using com.evralin.api.dordevo.registration.to.crashreporting;
using GarmeRia.Classes.Enums;
using GarmeRia.Classes.Managers;
using GarmeRia.Extenstions;
using GarmeRia.Helper;
using Microsoft.Win32;
using Newtonsoft.Json;

namespace GarmeRia.Classes.Helper
{
    internal static class ServiceMessageManager
    {
        private static VpnManager _vpnManager;
        private static string _statisticsApiUrl; 
        private static string _host;
        public static string Host
        {
            get
            {
                return _host;
            }

            set
            {
              _host = value;
              _statisticsApiUrl = string.IsNullOrWhiteSpace(Host) ? null : UrlBuilder.BuildGarmeRiaServiceStatisticsUrl(Host);
            }
        }

        static ServiceMessageManager()
        {
            _vpnManager = new VpnManager();
        }

        public static void OpenSession()
        {
            if (string.IsNullOrEmpty(_statisticsApiUrl)) return;

            var info = new Dictionary<string, string>
            {
                {"Language", Thread.CurrentThread.CurrentUICulture.Name},
                {"Os", OsInfoHelper.Name},
                {"BrowserHttp", (Registry.GetValue(@"HKEY_CURRENT_USER\Software\Microsoft\Windows\Shell\Associations\UrlAssociations\http\UserChoice\", "ProgId", "Undefined") ?? "Undefined").ToString().Split('.')[0]},
                {"BrowserHttps", (Registry.GetValue(@"HKEY_CURRENT_USER\Software\Microsoft\Windows\Shell\Associations\UrlAssociations\https\UserChoice\", "ProgId", "Undefined") ?? "Undefined").ToString().Split('.')[0]},
                {"Version", Configuration.Helper.AppHelper.GetCurrentVersion().ToString()},
                {"Host", Host}
            };

            var model = new ActionModel(AppSignHelper.Sign.Hash, null, null, info);

            using (WebClient client = new WebClient())
            {
                try
                {
                    client.Headers.Add("Content-Type", "application/json"); 
                    client.SetCookies();
                    client.Encoding = Encoding.UTF8;
                    client.UploadString(new Uri(_statisticsApiUrl), "PUT", JsonConvert.SerializeObject(model));
                }
                catch (Exception)
                {
                    // ignored
                }
            }
        }

        public static void TouchSession()
        {
            if (string.IsNullOrEmpty(_statisticsApiUrl)) return;

            Dictionary<string, string> data = new Dictionary<string, string>
            {
                {"SiteHost", Mirror.Instance.Url},
                {"VpnStatus", _vpnManager.GetVpnState().ToString()}
            };
    
            ActionModel model = new ActionModel(AppSignHelper.Sign.Hash, null, null, data);

            using (WebClient client = new WebClient())
            {
                try
                {
                    client.Headers.Add("Content-Type", "application/json"); 
                    client.SetCookies();
                    client.Encoding = Encoding.UTF8;
                    client.UploadString(new Uri(_statisticsApiUrl) + "/Update", "POST", JsonConvert.SerializeObject(model));
                }
                catch (Exception)
                {
                    // ignored
                }
            }
        }

        public static void SendCrashReport(CrashReport crashReport)
        {
            if (string.IsNullOrEmpty(_statisticsApiUrl)) return;

            using (WebClient client = new WebClient())
            {
                try
                {
                    client.Headers.Add("Content-Type", "application/json");
                    client.SetCookies();
                    client.Encoding = Encoding.UTF8;
                    client.UploadString(new Uri(_statisticsApiUrl) + "/CrashReport", "POST", JsonConvert.SerializeObject(crashReport));
                }
                catch (Exception)
                {
                    // ignored
                }
            }
        }

        public static void SendEnableVpn()
        {
            if (string.IsNullOrEmpty(_statisticsApiUrl)) return;

            Dictionary<string, string> info = new Dictionary<string, string>
            {
                {"Language", Thread.CurrentThread.CurrentUICulture.Name},
                {"Os", OsInfoHelper.Name},
                {"Version", Configuration.Helper.AppHelper.GetCurrentVersion().ToString()},
                {"Host", Host}
            };

            var model = new ActionModel(AppSignHelper.Sign.Hash, "VPN_Enable", null, info);

            using (WebClient client = new WebClient())
            {
                try
                {
                    client.Headers.Add("Content-Type", "application/json"); 
                    client.SetCookies();
                    client.Encoding = Encoding.UTF8;
                    client.UploadString(new Uri(_statisticsApiUrl) + "/Notify", "POST", JsonConvert.SerializeObject(model));
                }
                catch (Exception)
                {
                    // ignored
                }
            }

        }

        public static void SendDisableVpn()
        {
            if (string.IsNullOrEmpty(_statisticsApiUrl)) return;

            Dictionary<string, string> info = new Dictionary<string, string>
            {
                {"Language", Thread.CurrentThread.CurrentUICulture.Name},
                {"Os", OsInfoHelper.Name},
                {"Version", Configuration.Helper.AppHelper.GetCurrentVersion().ToString()},
                {"Host", Host}
            };

            var model = new ActionModel(AppSignHelper.Sign.Hash, "VPN_Disable", null, info);

            using (WebClient client = new WebClient())
            {
                try
                {
                    client.Headers.Add("Content-Type", "application/json"); 
                    client.SetCookies();
                    client.Encoding = Encoding.UTF8;
                    client.UploadString(new Uri(_statisticsApiUrl) + "/Notify", "POST", JsonConvert.SerializeObject(model));
                }
                catch (Exception)
                {
                    // ignored
                }
            }
        }

        public static void SendHostProblem(string host, Dictionary<string, string> parameters)
        {
            if (string.IsNullOrEmpty(_statisticsApiUrl)) return;

            var model = new ActionModel(AppSignHelper.Sign.Hash, "Host_Problem", host, parameters);

            using (WebClient client = new WebClient())
            {
                try
                {
                    client.Headers.Add("Content-Type", "application/json"); 
                    client.SetCookies();
                    client.Encoding = Encoding.UTF8;
                    client.UploadString(new Uri(_statisticsApiUrl) + "/Notify", "POST", JsonConvert.SerializeObject(model));
                }
                catch (Exception)
                {
                    // ignored
                }
            }
        }

        public static void CloseSession()
        {
            if (string.IsNullOrEmpty(_statisticsApiUrl)) return;

            var model = new ActionModel(AppSignHelper.Sign.Hash, null, null, null);

            using (WebClient client = new WebClient())
            {
                try
                {
                    client.Headers.Add("Content-Type", "application/json"); 
                    client.SetCookies();
                    client.UploadString(new Uri(_statisticsApiUrl), "DELETE", JsonConvert.SerializeObject(model));
                }
                catch (Exception)
                {
                    // ignored
                }
            }
        }
    }
}
