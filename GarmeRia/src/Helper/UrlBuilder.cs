/*
 * Builds update, mirror, installer and statistics addresses from a host string by plain
 * concatenation, with no escaping or slash checks.
 */
using System;

namespace GarmeRia.Helper
{
    public static class UrlBuilder
    {
        public static string BuildUpdateAppUrl(string proxy)
        {
            return proxy + "/GarmeRiaUpdates/feed.xml";
        }

        public static string BuildMirrorUrl(string proxy, uint port = 80)
        {
            // Only port 443 chooses https. Any other port, including the default 80, gives http,
            // and the port is never added to the address.
            if (port != 443)
                return "http://" + proxy;

            return "https://" + proxy;
        }

        public static string BuildMaraClientDownloadUrl(string proxy)
        {
            return proxy + "/DordeVoUpdates/GarmeRiaSetup.exe";
        }

        public static string BuildGarmeRiaServiceStatisticsUrl(string proxy)
        {
            return "https://" + proxy + "/DordeVo/GarmeRiaServices/V1/api/Statistics";
        }

        public static bool IsCorrectUrl(string url)
        {
            try
            {
                // A string without a scheme, such as example.org, makes the Uri constructor throw,
                // so it returns false.
                new Uri(url);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
