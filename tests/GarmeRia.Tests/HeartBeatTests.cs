/*
 * Checks the heartbeat probe that IsProxyHostAvaliableWithSheme runs against an address, and how
 * Mirror builds its page address from the device hash. Local LoopbackServer instances answer with
 * a chosen status and body, and a port freed just before use gives a refused connection. The
 * collection attribute runs these tests in the shared GarmeRia fixture.
 */
using System.Net;
using System.Net.Sockets;
using GarmeRia.Classes;
using GarmeRia.Helper;
using GarmeRia.Tests.Helpers;
using Xunit;

namespace GarmeRia.Tests
{
    [Collection(GarmeRiaCollection.Name)]
    public class HeartBeatTests
    {
        [Fact]
        public void DeviceSignatureIsSha1HexAndEveryRequestCarriesItAsTheSessionCookie()
        {
            using (var server = new LoopbackServer(r => (200, "OK")))
            {
                // Forty upper-case hex digits is the length of a SHA-1 hash; the cookie below
                // carries the same hash lower-cased.
                Assert.Matches("^[0-9A-F]{40}$", AppSignHelper.Sign.Hash);

                var info = server.Url.IsProxyHostAvaliableWithSheme();

                Assert.True(info.IsAvaliable);
                Assert.Null(info.Error);
                LoopbackServer.Request request;
                Assert.True(server.Requests.TryDequeue(out request));
                Assert.Equal("/heartbeat.html", request.Path);
                Assert.Equal("Xsession=" + AppSignHelper.Sign.Hash.ToLower() + ";", request.Headers["Cookie"]);
            }
        }

        [Fact]
        public void HeartbeatNamesWhatWentWrong()
        {
            using (var wrongContent = new LoopbackServer(r => (200, "maintenance")))
            using (var serverError = new LoopbackServer(r => (500, "OK")))
            {
                var content = wrongContent.Url.IsProxyHostAvaliableWithSheme();
                var status = serverError.Url.IsProxyHostAvaliableWithSheme();

                Assert.False(content.IsAvaliable);
                Assert.Equal("Invalid content", content.Error);
                Assert.False(status.IsAvaliable);
                Assert.Equal("ProtocolError", status.Error);
            }

            // Port 0 lets the system choose a free port, and stopping the listener at once leaves
            // a port where nothing listens, so the probe is refused.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var closedPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var refused = ("http://127.0.0.1:" + closedPort).IsProxyHostAvaliableWithSheme();

            Assert.False(refused.IsAvaliable);
            Assert.Equal("ConnectFailure", refused.Error);
        }

        [Fact]
        public void MirrorUrlJoinsTheDeviceHashAndAnInvalidAddressClearsIt()
        {
            var hash = AppSignHelper.Sign.Hash;

            // The hash is appended with ? when the address has no query and with & when it already
            // has one, and an address without a scheme clears both Url and NavigateUri.
            Mirror.Instance.Url = "https://mirror.test/bets";
            Assert.Equal("https://mirror.test/bets?mirrordevicehash=" + hash, Mirror.Instance.NavigateUri.OriginalString);

            Mirror.Instance.Url = "https://mirror.test/?lang=en";
            Assert.Equal("https://mirror.test/?lang=en&mirrordevicehash=" + hash, Mirror.Instance.NavigateUri.OriginalString);

            Mirror.Instance.Url = "mirror.test";
            Assert.Null(Mirror.Instance.Url);
            Assert.Null(Mirror.Instance.NavigateUri);
        }
    }
}
