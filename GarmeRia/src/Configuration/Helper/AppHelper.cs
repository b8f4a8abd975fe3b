/*
 * Reads the entry assembly's version and splits the entry assembly's file path into a folder and a
 * file name.
 */
using System;
using System.Reflection;
using System.IO;

namespace GarmeRia.Configuration.Helper
{
    public static class AppHelper
    {
        public static Version GetCurrentVersion()
        {
            return Assembly.GetEntryAssembly().GetName().Version;
        }

        public static string GetAppLocation()
        {
            return Path.GetDirectoryName(GetAppAssemblyLocation());
        }

        public static string GetAppFileName()
        {
            return Path.GetFileName(GetAppAssemblyLocation());
        }

        /// <summary>
        /// Both path getters use this one path, so for C:\App\Run.exe the folder is C:\App and the
        /// file name is Run.exe.
        /// </summary>
        private static string GetAppAssemblyLocation()
        {
            return Assembly.GetEntryAssembly().Location;
        }
    }
}
