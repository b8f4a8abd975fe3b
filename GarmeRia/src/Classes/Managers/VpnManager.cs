/*
 * Reads, toggles and creates a Windows L2TP VPN entry by running rasdial and PowerShell as hidden
 * child processes and checking their exit codes and output. ChangeVpnState reads the state before
 * and after switching, and EnableVpn creates the entry from a DNS-published host only when it is
 * missing.
 */
using System;
using System.Diagnostics;
using System.Linq;
using GarmeRia.Classes.Enums;
using GarmeRia.Classes.Helper;

namespace GarmeRia.Classes.Managers
{
    /// <summary>
    /// GarmeRia's L2TP connection through Windows' own VPN client: rasdial dials and hangs up,
    /// the VPN cmdlets create the entry.
    /// </summary>
    public class VpnManager
    {
        private const string ConnectionName = "GarmeRia";

        /// <summary>
        /// rasdial without arguments lists the connections that are up.
        /// </summary>
        public VpnStatus GetVpnState()
        {
            try
            {
                string output;
                // A nonzero exit code, or an exception such as the program failing to start, gives
                // Undefined rather than Disabled.
                if (Run("rasdial", "", out output) != 0)
                    return VpnStatus.Undefined;

                // Lines are trimmed so "GarmeRia\r" still matches, but only an exact name counts.
                return output.Split('\n').Any(x => x.Trim() == ConnectionName) ? VpnStatus.Enabled : VpnStatus.Disabled;
            }
            catch (Exception)
            {
                return VpnStatus.Undefined;
            }
        }

        /// <summary>
        /// Turns the connection off when it is up, on otherwise, and gives the state after that.
        /// </summary>
        public VpnStatus ChangeVpnState()
        {
            if (GetVpnState() == VpnStatus.Enabled)
                DisableVpn();
            else
                EnableVpn();

            // The state is read again, so a failed dial or hang-up shows up here.
            return GetVpnState();
        }

        public void EnableVpn()
        {
            string output;
            // A nonzero exit here means no entry of this name, so one is created only then.
            if (Run("powershell", "-NoProfile -Command Get-VpnConnection -Name " + ConnectionName, out output) != 0)
            {
                // The lowest PRIORITY wins, and ties go to the lowest WEIGHT; with no host,
                // nothing is created or dialed.
                var host = DnsMirrorsHelper.GetVpnHostsFromDns().OrderBy(x => x.PRIORITY).ThenBy(x => x.WEIGHT).FirstOrDefault();
                if (host == null)
                    return;

                // The trailing dot of the DNS name is removed, e.g. "vpn.example.com." becomes
                // "vpn.example.com".
                Run("powershell", "-NoProfile -Command Add-VpnConnection -Name " + ConnectionName + " -ServerAddress " + host.TARGET.Trim('.')
                    + " -TunnelType L2tp -Force", out output);
            }

            Run("rasdial", ConnectionName, out output);
        }

        public void DisableVpn()
        {
            string output;
            Run("rasdial", ConnectionName + " /disconnect", out output);
        }

        private static int Run(string fileName, string arguments, out string output)
        {
            var startInfo = new ProcessStartInfo(fileName, arguments)
            {
                UseShellExecute = false,
                CreateNoWindow = true,
                RedirectStandardOutput = true
            };

            using (var process = Process.Start(startInfo))
            {
                // Output is read to the end before waiting, so a full pipe cannot stall the child.
                output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return process.ExitCode;
            }
        }
    }
}
