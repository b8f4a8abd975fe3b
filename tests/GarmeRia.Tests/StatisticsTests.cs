using System;
using System.Linq;
using GarmeRia.Classes.Helper;
using GarmeRia.Helper;
using GarmeRia.Tests.Helpers;
using Newtonsoft.Json.Linq;
using Xunit;

namespace GarmeRia.Tests
{
    [Collection(GarmeRiaCollection.Name)]
    public class StatisticsTests
    {
        private const string StatisticsPath = "/DordeVo/GarmeRiaServices/V1/api/Statistics";

        [Fact]
        public void SessionAndNoticesGoToTheStatisticsHostWithTheDeviceHashAndCookie()
        {
            // The statistics client speaks https, so the loopback server must too.
            using (var server = new LoopbackServer(r => (200, ""), https: true))
            {
                ServiceMessageManager.Host = "127.0.0.1:" + server.Port;
                try
                {
                    // Six calls, six requests in this order: open is a PUT, touch a POST to
                    // /Update, the two VPN notices and the host problem POSTs to /Notify, close a
                    // DELETE.
                    ServiceMessageManager.OpenSession();
                    ServiceMessageManager.TouchSession();
                    ServiceMessageManager.SendEnableVpn();
                    ServiceMessageManager.SendDisableVpn();
                    ServiceMessageManager.SendHostProblem("down.relay.test", new System.Collections.Generic.Dictionary<string, string> { { "Error", "Timeout" } });
                    ServiceMessageManager.CloseSession();
                }
                finally
                {
                    ServiceMessageManager.Host = null;
                }
                // With Host null nothing may be sent; the count of six above checks it.
                ServiceMessageManager.OpenSession();

                var requests = server.Requests.ToArray();
                Assert.Equal(new[]
                {
                    "PUT " + StatisticsPath, "POST " + StatisticsPath + "/Update", "POST " + StatisticsPath + "/Notify",
                    "POST " + StatisticsPath + "/Notify", "POST " + StatisticsPath + "/Notify", "DELETE " + StatisticsPath
                }, requests.Select(r => r.Method + " " + r.Path));
                Assert.All(requests, r =>
                {
                    Assert.Equal(AppSignHelper.Sign.Hash, (string)JObject.Parse(r.Body)["Hash"]);
                    // The cookie carries the hash in lower case, while the body keeps it as it is.
                    Assert.Equal("Xsession=" + AppSignHelper.Sign.Hash.ToLower() + ";", r.Headers["Cookie"]);
                });
                var bodies = requests.Select(r => JObject.Parse(r.Body)).ToArray();
                // The session's Host variable is the statistics host that received it.
                Assert.Equal("127.0.0.1:" + server.Port, (string)bodies[0]["Variables"]["Host"]);
                Assert.NotNull(bodies[1]["Variables"]["VpnStatus"]);
                Assert.Equal("VPN_Enable", (string)bodies[2]["ActionType"]);
                Assert.Equal("VPN_Disable", (string)bodies[3]["ActionType"]);
                Assert.Equal("down.relay.test", (string)bodies[4]["Value"]);
                Assert.Equal("Timeout", (string)bodies[4]["Variables"]["Error"]);
            }
        }

        [Fact]
        public void AnExceptionIsSentAsACrashReportWithItsInnerErrorAndStackLines()
        {
            Exception thrown;
            try
            {
                // Thrown rather than only constructed, so both exceptions carry stack traces and
                // the first frame is this test method.
                try
                {
                    throw new InvalidOperationException("inner");
                }
                catch (Exception ex)
                {
                    throw new ApplicationException("outer", ex);
                }
            }
            catch (Exception ex)
            {
                thrown = ex;
            }

            using (var server = new LoopbackServer(r => (200, ""), https: true))
            {
                ServiceMessageManager.Host = "127.0.0.1:" + server.Port;
                try
                {
                    CrashReportHelper.SendCrashReport(thrown);
                }
                finally
                {
                    ServiceMessageManager.Host = null;
                }

                LoopbackServer.Request request;
                // Requests is a queue; the crash report must be the first request.
                Assert.True(server.Requests.TryDequeue(out request));
                Assert.Equal("POST " + StatisticsPath + "/CrashReport", request.Method + " " + request.Path);
                var report = JObject.Parse(request.Body);
                // The crash report names its hash UserHash, not Hash as other messages do.
                Assert.Equal(AppSignHelper.Sign.Hash, (string)report["UserHash"]);
                Assert.Equal("System.ApplicationException", (string)report["Error"]["ClassName"]);
                Assert.Equal("inner", (string)report["Error"]["InnerError"]["Message"]);
                Assert.Equal(nameof(AnExceptionIsSentAsACrashReportWithItsInnerErrorAndStackLines), (string)report["Error"]["StackTrace"][0]["MethodName"]);
                Assert.Equal(Environment.ProcessorCount, (int)report["Environment"]["ProcessorCount"]);
            }
        }
    }
}
