/*
 * Reads and writes appSettings entries in the program's own config file.
 */
using System;
using System.Configuration;
using System.Linq;

namespace GarmeRia.Helper
{
    public static class AppSettingsHelper
    {
        public static void SetProperty(string propertyName, string value)
        {
            var configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            // The key test reads the cached settings; a missing key is first added as empty and
            // saved in full, so the indexer below finds it.
            if (!ConfigurationManager.AppSettings.AllKeys.Contains(propertyName))
            {
                configuration.AppSettings.Settings.Add(propertyName, "");
                configuration.Save(ConfigurationSaveMode.Full);
                ConfigurationManager.RefreshSection("appSettings");
            }

            // After only the changed values are saved, RefreshSection drops the cached section, so
            // the next GetProperty sees the new value.
            configuration.AppSettings.Settings[propertyName].Value = value;
            configuration.Save(ConfigurationSaveMode.Modified);
            ConfigurationManager.RefreshSection("appSettings");
        }

        public static string GetProperty(string propertyName)
        {
            // Returns null for a key that does not exist.
            return ConfigurationManager.AppSettings[propertyName];
        }
    }
}
