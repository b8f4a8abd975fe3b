/*
 * Probes a host by requesting its heartbeat.html page with the fixed session cookie. A host counts
 * as available only when the status is 200 OK and the body is exactly OK. Every failure, including
 * a thrown exception, comes back as unavailable with an error text and is not rethrown.
 */
using GarmeRia.Extenstions;
using System;
using System.IO;
using System.Net;

namespace GarmeRia.Helper
{
    static class HeartBeatHelper
    {
        private const string SiteHeartBeatPageUrlTemplate = "{0}/heartbeat.html";
        private const string SiteHeartBeatPageUrlTemplateWithSheme = "https://{0}/heartbeat.html";

        public static HostAvaliabilityInfo IsProxyHostAvaliable(string proxyHost)
        {
            return GetHostAvaliablityInfo(String.Format(SiteHeartBeatPageUrlTemplateWithSheme, proxyHost));
        }
        public static HostAvaliabilityInfo IsProxyHostAvaliableWithSheme(this string proxyHost)
        {
            return GetHostAvaliablityInfo(String.Format(SiteHeartBeatPageUrlTemplate, proxyHost));
        }

        private static HostAvaliabilityInfo GetHostAvaliablityInfo(string url)
        {
            try
            {
                var request = (HttpWebRequest)WebRequest.Create(url);
                request.SetCookies();
                request.KeepAlive = false;

                var response = request.GetResponse() as HttpWebResponse;
                if (response != null)
                {
                    using (var reader = new StreamReader(response.GetResponseStream()))
                    {
                        var result = reader.ReadToEnd();

                        var isAvaliable = response.StatusCode == HttpStatusCode.OK && result == "OK";

                        // Wrong content is reported ahead of a wrong status; a 200 with body OK
                        // leaves Error null.
                        var error = result != "OK"
                            ? "Invalid content"
                            : response.StatusCode != HttpStatusCode.OK
                                ? response.StatusCode.ToString()
                                : null;
                        return new HostAvaliabilityInfo { IsAvaliable = isAvaliable, Error = error };
                    }
                }
            }
            catch (WebException ex)
            {
                // Closing the error response frees its connection, and the WebException status
                // names the failure.
                ex.Response?.Close();
                return new HostAvaliabilityInfo { IsAvaliable = false, Error = ex.Status.ToString() };
            }
            catch (Exception ex)
            {
                return new HostAvaliabilityInfo { IsAvaliable = false, Error = ex.ToString() };
            }

            return new HostAvaliabilityInfo { IsAvaliable = false, Error = "Not implemented" };
        }
    }
}
