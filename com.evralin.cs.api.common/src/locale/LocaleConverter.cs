/*
 * Turns locale codes, ILocale values and cultures into server locale codes and two-letter language
 * names, mapping id-ID to "in" in both cases; each set of overloads funnels into one core method.
 */
using System.Globalization;

namespace com.evralin.cs.api.common.locale
{
    public static class LocaleConverter
    {
        public static string GetServerLocaleCode(string localeCode) {

            if (localeCode == "id-ID") {
                return "in_ID";
            }

            // The hyphen becomes an underscore, so en-US gives en_US; a null code throws here.
            return localeCode.Replace("-", "_");
        }

        public static string GetServerLocaleCode(ILocale locale) {
            return GetServerLocaleCode(locale.Code);
        }

        public static string GetTwoLetterISOLanguageName(CultureInfo cultureInfo) {

            if ("id-ID" == cultureInfo.Name) {
                return "in";
            }

            return cultureInfo.TwoLetterISOLanguageName;
        }

        public static string GetTwoLetterISOLanguageName(string localeCode) {
            // The id-ID special case still applies, because the CultureInfo overload checks the
            // resolved Name.
            return GetTwoLetterISOLanguageName(CultureInfo.GetCultureInfo(localeCode));
        }

        public static string GetTwoLetterISOLanguageName(ILocale locale) {
            return GetTwoLetterISOLanguageName(CultureInfo.GetCultureInfo(locale.Code));
        }
    }
}
