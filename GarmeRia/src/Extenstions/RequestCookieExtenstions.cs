/*
 * Adds one fixed Cookie header to web requests and web clients. The cookie collection is built
 * once, when the class is first used, from the lowercased machine sign hash. Every call formats
 * that same collection as name=value pairs, each followed by a semicolon.
 */
using GarmeRia.Helper;
using System.Net;
using System.Text;

namespace GarmeRia.Extenstions
{
    public static class RequestCookieExtenstions
    {
        private const string CookieHeader = "Cookie";

        public static CookieCollection CookieCollection { get; }

        static RequestCookieExtenstions()
        {
            CookieCollection = CreateCookieCollection();
        }

        private static CookieCollection CreateCookieCollection()
        {
            return new CookieCollection { new Cookie("Xsession", AppSignHelper.Sign.Hash.ToLower()) };
        }

        public static void SetCookies(this WebRequest request)
        {
            request.Headers.Add(CookieHeader, GetCookieCollectionString(CookieCollection));
        }

        public static void SetCookies(this WebClient webClient)
        {
            webClient.Headers.Add(CookieHeader, GetCookieCollectionString(CookieCollection));
        }

        private static string GetCookieCollectionString(this CookieCollection cookieCollection)
        {
            var stringBuilder = new StringBuilder();

            foreach (Cookie cookie in cookieCollection)
            {
                // A cookie named Xsession with value abc gives Xsession=abc; and the trailing
                // semicolon is kept.
                stringBuilder.Append(cookie.GetCookieString() + ";");
            }

            return stringBuilder.ToString();
        }

        private static string GetCookieString(this Cookie cookie)
        {
            return cookie.Name + "=" + cookie.Value;
        }
    }
}
