/*
 * Builds the program's sign once, in the static constructor, from a hash of system drive volume
 * data and the entry-assembly version. The volume data comes from the Win32 GetVolumeInformation
 * call on C:\. Its serial number, maximum component length and return value are joined as text and
 * hashed with SHA-1 into uppercase hex. Other code reads the result through Sign.
 */
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using com.evralin.api.dordevo.punter.to;
using com.evralin.api.dordevo.punter.to.impl;
using GarmeRia.Configuration.Helper;
using Sign = com.evralin.api.dordevo.punter.to.impl.Sign;

namespace GarmeRia.Helper
{
    public class AppSignHelper
    {
        #region Win32Api

        [DllImport("kernel32.dll")]
        private static extern int GetVolumeInformation(
            string strPathName,
            StringBuilder strVolumeNameBuffer,
            int lngVolumeNameSize,
            out int lngVolumeSerialNumber,
            out int lngMaximumComponentLength,
            out int lngFileSystemFlags,
            StringBuilder strFileSystemNameBuffer,
            int lngFileSystemNameSize
        );

        #endregion

        public static string AlgorithmName { get; private set; } = "Zerkalo_v187";
        public static ISign Sign { get; private set; }

        static AppSignHelper()
        {
            InitSign();
        }

        private static void InitSign()
        {
            var hash = GetVolumeInformation();
            var version = AppHelper.GetCurrentVersion().ToString();
            Sign = new Sign(hash, version);
        }

        private static string GetVolumeInformation()
        {
            StringBuilder volumeName = new StringBuilder(256);

            int serialNumber;
            int maxFileComponentLength;
            int fileSystemFlags;
            StringBuilder fileSystemName = new StringBuilder(256);
            int returnValue = GetVolumeInformation(@"C:\", volumeName, 256, out serialNumber,
                out maxFileComponentLength, out fileSystemFlags, fileSystemName, 256);

            // The numbers are joined with no separators, so serial 123, length 255 and return
            // value 1 give the string 1232551 before hashing.
            return GetHash(serialNumber + maxFileComponentLength.ToString() + returnValue);
        }

        private static string GetHash(string inputString)
        {
            var data = SHA1.Create().ComputeHash(Encoding.UTF8.GetBytes(inputString));
            var sb = new StringBuilder();
            foreach (byte b in data)
            {
                // X2 writes each byte as two uppercase hex digits, so the 20-byte SHA-1 digest
                // becomes 40 characters.
                sb.Append(b.ToString("X2"));
            }
            return sb.ToString();
        }
    }
}
