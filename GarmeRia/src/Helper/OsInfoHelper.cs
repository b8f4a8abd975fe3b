using System;

namespace GarmeRia.Helper
{
    public static class OsInfoHelper
    {
        public static string Name
        {
            get { return Environment.OSVersion.VersionString; }
        }

        /// <summary>
        /// Windows XP and Server 2003 are version 5.x.
        /// </summary>
        public static bool IsWindowsXp()
        {
            return Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major == 5;
        }
    }
}
