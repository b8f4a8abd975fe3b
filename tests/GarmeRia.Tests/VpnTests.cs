using System;
using System.IO;
using GarmeRia.Classes;
using GarmeRia.Classes.AntibanSystem;
using GarmeRia.Classes.Enums;
using GarmeRia.Classes.Managers;
using GarmeRia.Tests.Helpers;
using Xunit;

namespace GarmeRia.Tests
{
    /// <summary>
    /// Runs VpnManager against the stand-ins for rasdial and powershell in stubs/vpn, which the test
    /// command puts on the path.
    /// </summary>
    [Collection(GarmeRiaCollection.Name)]
    public class VpnTests
    {
        [Fact]
        public void VpnConnectsToTheL2tpHostFromDnsAndTheMirrorSearchThenTakesTheFixedSite()
        {
            var state = Path.Combine(Path.GetTempPath(), "garmeria-vpn-" + Guid.NewGuid().ToString("N"));
            // The path tools read this variable to keep their connection state, so each run starts
            // from nothing.
            Environment.SetEnvironmentVariable("GARMERIA_VPN_STATE", state);
            // vpn1 has the lower SRV priority (10 against 20) and is listed second, so it is
            // chosen by priority, not by order.
            using (new DnsServer("--srv-host=_l2tp._udp.mirrors.example,vpn2.mirrors.test,1701,20,0", "--srv-host=_l2tp._udp.mirrors.example,vpn1.mirrors.test,1701,10,0"))
            {
                var vpnManager = new VpnManager();
                Assert.Equal(VpnStatus.Disabled, vpnManager.GetVpnState());

                Assert.Equal(VpnStatus.Enabled, vpnManager.ChangeVpnState());
                // The path rasdial records the host it connected to in a file named after the
                // connection.
                Assert.Equal("vpn1.mirrors.test", File.ReadAllText(Path.Combine(state, "connected-GarmeRia")).Trim());
                // With the VPN up, ChineseStrategy finds the fixed site.
                Assert.True(new AntibanSystem(new ChineseStrategy()).ActiveMirrorFound());
                Assert.Equal("https://www.bookmaker.example", Mirror.Instance.Url);

                // ChangeVpnState toggles: a second call disconnects.
                Assert.Equal(VpnStatus.Disabled, vpnManager.ChangeVpnState());
                Assert.Equal(VpnStatus.Disabled, vpnManager.GetVpnState());
            }
        }
    }
}
