using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using GarmeRia.Classes;
using GarmeRia.Classes.AntibanSystem;
using GarmeRia.Classes.Helper;
using GarmeRia.Helper;
using GarmeRia.Tests.Helpers;
using Newtonsoft.Json.Linq;
using Xunit;

namespace GarmeRia.Tests
{
    [Collection(GarmeRiaCollection.Name)]
    public class MirrorSearchTests
    {
        [Fact]
        public void ActiveMirrorFoundTakesTheMirrorThatTheTcpMirrorServerGivesForTheHash()
        {
            // The tests' configuration puts the mirror host at 127.0.0.1; the port is the code's own.
            var listener = new TcpListener(IPAddress.Loopback, 3389);
            // Started before the search runs, so the connection on port 3389 finds a listener.
            listener.Start();
            string query = null;
            var server = Task.Run(() =>
            {
                using (var client = listener.AcceptTcpClient())
                {
                    var stream = client.GetStream();
                    var buffer = new byte[256];
                    // One Read: the query is expected to arrive whole, within 256 bytes.
                    query = Encoding.ASCII.GetString(buffer, 0, stream.Read(buffer, 0, buffer.Length));
                    var answer = Encoding.ASCII.GetBytes("https://mirror-found.test/");
                    stream.Write(answer, 0, answer.Length);
                }
            });
            try
            {
                Assert.True(new AntibanSystem(new CommonStrategy()).ActiveMirrorFound());

                // The answer's trailing slash is dropped before the URL is kept.
                Assert.Equal("https://mirror-found.test", Mirror.Instance.Url);
                // The query is the signing hash, a semicolon, then Zerkalo_v187, with no line
                // ending.
                Assert.Equal(AppSignHelper.Sign.Hash + ";Zerkalo_v187", query);
            }
            finally
            {
                // Both tests bind 3389; stopping here frees the port for the next one.
                listener.Stop();
            }
        }

        [Fact]
        public void GetUpdateUrlEndsWithNoUrlWhenTheMirrorServerSendsNothing()
        {
            // The listener's backlog takes the connection, and nothing is ever sent on it.
            var listener = new TcpListener(IPAddress.Loopback, 3389);
            listener.Start();
            try
            {
                // Run on its own task so that a search that never ends fails the test after 30
                // seconds instead of hanging it.
                var search = Task.Run(() => new AntibanSystem(new CommonStrategy()).GetUpdateUrl());

                Assert.True(search.Wait(TimeSpan.FromSeconds(30)));
                Assert.Null(search.Result);
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void ChineseStrategyWithNoSiteReachableGivesNoMirror()
        {
            // Mirror.Instance is shared, so the last assert holds only if a failed search leaves
            // Url null, whatever an earlier test set.
            Assert.Null(new ChineseStrategy().SearchActiveMirrorForRegion());
            Assert.False(new AntibanSystem(new ChineseStrategy()).ActiveMirrorFound());
            Assert.Null(Mirror.Instance.Url);
        }

        [Theory]
        [InlineData("hashplace.relay.test", "hash=hashplace;")]
        [InlineData("wild.relay.test", null)]
        public void FindValidServerTakesTheSrvHostNamedWithTheHashWhoseHeartbeatAnswers(string target, string txt)
        {
            // Both rows expect Hash + ".relay.test": with the TXT record the label "hashplace" is
            // replaced by the hash, and without it the host labelled "wild" gives the same.
            var records = txt == null
                ? new[] { "--srv-host=_winclient._tcp.lookup-records.example," + target + ",443,0,0" }
                : new[] { "--srv-host=_winclient._tcp.lookup-records.example," + target + ",443,0,0", "--txt-record=_winclient._tcp.lookup-records.example," + txt };
            using (new DnsServer(records))
            using (var proxy = new LoopbackServer(r => r.Host.EndsWith(".relay.test") ? (200, "OK") : (502, "")))
            {
                var defaultProxy = WebRequest.DefaultWebProxy;
                // Heartbeats go through the default proxy, so this loopback proxy decides which
                // hosts answer: any *.relay.test host gets 200 "OK", every other host 502.
                WebRequest.DefaultWebProxy = new WebProxy(proxy.Url);
                try
                {
                    Assert.Equal(AppSignHelper.Sign.Hash + ".relay.test", new AntibanSystem().FindValidServer());
                }
                finally
                {
                    // DefaultWebProxy is process-wide; restore it even when the assert fails.
                    WebRequest.DefaultWebProxy = defaultProxy;
                }
            }
        }

        [Fact]
        public void FindValidServerPassesOverAnSrvHostThatIsDownAndUnknownAndReportsIt()
        {
            // down.relay.example is not under .relay.test, so its heartbeat gets 502 and it must
            // be passed over and reported.
            using (new DnsServer("--srv-host=_winclient._tcp.lookup-records.example,up.relay.test,443,0,0", "--srv-host=_winclient._tcp.lookup-records.example,down.relay.example,443,0,0"))
            using (var proxy = new LoopbackServer(r => r.Host == "up.relay.test" ? (200, "OK") : (502, "")))
            using (var statistics = new LoopbackServer(r => (200, ""), https: true))
            {
                var defaultProxy = WebRequest.DefaultWebProxy;
                WebRequest.DefaultWebProxy = new WebProxy(proxy.Url);
                // Host problems are sent over https to this host.
                ServiceMessageManager.Host = "127.0.0.1:" + statistics.Port;
                try
                {
                    Assert.Equal("up.relay.test", new AntibanSystem().FindValidServer());
                }
                finally
                {
                    WebRequest.DefaultWebProxy = defaultProxy;
                    ServiceMessageManager.Host = null;
                }

                // Notices are read from the server's queue after the search; the unreachable host
                // is reported as a GoogleDns lookup with no IP addresses.
                var notice = statistics.Requests.Select(r => JObject.Parse(r.Body)).First(x => (string)x["Value"] == "down.relay.example");
                Assert.Equal("GoogleDns", (string)notice["Variables"]["DnsType"]);
                Assert.Equal("", (string)notice["Variables"]["IpAddresses"]);
            }
        }

        [Fact]
        public void FindValidServerWithNoRelayAnsweringGivesNullAndReportsTheProblems()
        {
            // Every host answers 200 with a body other than "OK", which counts as invalid content,
            // so no relay qualifies.
            using (var proxy = new LoopbackServer(r => (200, "under maintenance")))
            using (var statistics = new LoopbackServer(r => (200, ""), https: true))
            {
                var defaultProxy = WebRequest.DefaultWebProxy;
                WebRequest.DefaultWebProxy = new WebProxy(proxy.Url);
                ServiceMessageManager.Host = "127.0.0.1:" + statistics.Port;
                try
                {
                    Assert.Null(new AntibanSystem().FindValidServer());
                }
                finally
                {
                    WebRequest.DefaultWebProxy = defaultProxy;
                    ServiceMessageManager.Host = null;
                }

                // The hash-named signed relay is one of those tried and reported.
                var notice = statistics.Requests.Select(r => JObject.Parse(r.Body)).First(x => (string)x["Value"] == AppSignHelper.Sign.Hash + ".signed-relay.example");
                // The gate relay is tried too, under its own fixed label rather than the hash.
                Assert.Contains(proxy.Requests, r => r.Host == "01a8c220dc.gate-relay.example");
                Assert.Equal("Invalid content", (string)notice["Variables"]["Error"]);
            }
        }
    }
}
