using System;
using System.Globalization;
using LocalizatorHelper;
using Xunit;

namespace GarmeRia.Tests
{
    public class LocalizationTests
    {
        [Fact]
        public void ResourceStringsFollowTheLocaleAndAChangeIsAnnounced()
        {
            var changes = 0;
            EventHandler handler = (s, e) => changes++;
            // Set before subscribing, so this reset is never counted and the locale is known to
            // start as en-US.
            ResourceManagerService.ChangeLocale(CultureInfo.GetCultureInfo("en-US"));
            ResourceManagerService.LocaleChanged += handler;
            try
            {
                Assert.Equal("Version", ResourceManagerService.GetResourceString("MainWindowRes", "Version"));

                ResourceManagerService.ChangeLocale(CultureInfo.GetCultureInfo("ru-RU"));
                // A change to the culture already in force must not raise LocaleChanged again;
                // hence exactly one change below.
                ResourceManagerService.ChangeLocale(CultureInfo.GetCultureInfo("ru-RU"));

                Assert.Equal(1, changes);
                Assert.Equal("Версия", ResourceManagerService.GetResourceString("MainWindowRes", "Version"));
            }
            finally
            {
                ResourceManagerService.LocaleChanged -= handler;
                // The locale is static, so later tests would otherwise read ru-RU strings.
                ResourceManagerService.ChangeLocale(CultureInfo.GetCultureInfo("en-US"));
            }
        }
    }
}
