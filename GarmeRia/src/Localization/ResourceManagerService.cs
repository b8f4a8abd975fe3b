/*
 * Hands out localized strings by resource file name and keeps the chosen UI locale.
 * GetResourceString creates one ResourceManager per name on first use and caches it under a lock,
 * then looks the key up in CurrentLocale. ChangeLocale replaces that shared locale and raises
 * LocaleChanged.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using System.Threading;

namespace LocalizatorHelper
{
    /// <summary>
    /// Localized strings of the resources under GarmeRia.Resources, in the current locale.
    /// </summary>
    public static class ResourceManagerService
    {
        private const string ResourcesNamespace = "GarmeRia.Resources.";
        private static readonly Dictionary<string, ResourceManager> ResourceManagers = new Dictionary<string, ResourceManager>();

        public static event EventHandler LocaleChanged;

        /// <summary>
        /// Taken from whichever thread first touches this class, and kept until ChangeLocale
        /// replaces it.
        /// </summary>
        public static CultureInfo CurrentLocale { get; private set; } = Thread.CurrentThread.CurrentUICulture;

        /// <summary>
        /// Sets the locale of the strings and of the UI thread; a new locale raises LocaleChanged.
        /// </summary>
        public static void ChangeLocale(CultureInfo locale)
        {
            if (Equals(CurrentLocale, locale))
                return;

            CurrentLocale = locale;
            Thread.CurrentThread.CurrentUICulture = locale;
            // The sender is null because the class is static.
            LocaleChanged?.Invoke(null, EventArgs.Empty);
        }

        public static string GetResourceString(string resourceManagerName, string key)
        {
            ResourceManager resourceManager;
            // The lock covers only the cache lookup and insert; GetString runs outside it.
            lock (ResourceManagers)
            {
                if (!ResourceManagers.TryGetValue(resourceManagerName, out resourceManager))
                {
                    resourceManager = new ResourceManager(ResourcesNamespace + resourceManagerName, typeof(ResourceManagerService).Assembly);
                    ResourceManagers.Add(resourceManagerName, resourceManager);
                }
            }

            return resourceManager.GetString(key, CurrentLocale);
        }
    }
}
