/*
 * Runs dnsmasq in the foreground for the lifetime of the object, bound to one loopback address on
 * port 53, with no upstream resolvers and no hosts file, so it answers only from the records
 * passed in. The constructor returns only after a TCP connection to that port succeeds, and
 * Dispose kills the process and waits for it to exit.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Net.Sockets;
using System.Threading;

namespace GarmeRia.Tests.Helpers
{
    /// <summary>
    /// dnsmasq on 127.0.0.2:53, the address that the tests' configuration gives GarmeRia's
    /// resolvers, answering the given records and refusing every other name.
    /// </summary>
    internal sealed class DnsServer : IDisposable
    {
        public const string Address = "127.0.0.2";
        private readonly Process _process;

        /// <param name="records">dnsmasq options such as "--srv-host=name,target,port".</param>
        public DnsServer(params string[] records)
        {
            var arguments = "--no-daemon --no-resolv --no-hosts --bind-interfaces --pid-file --user=root --port=53 --listen-address=" + Address + " "
                + string.Join(" ", records.Select(x => "\"" + x + "\""));
            _process = Process.Start(new ProcessStartInfo("dnsmasq", arguments) { UseShellExecute = false, RedirectStandardError = true });
            // Standard error is read asynchronously so dnsmasq cannot block on a full pipe; the
            // lines themselves are dropped.
            _process.ErrorDataReceived += (s, e) => { };
            _process.BeginErrorReadLine();
            WaitUntilListening();
        }

        public void Dispose()
        {
            _process.Kill();
            _process.WaitForExit();
            _process.Dispose();
        }

        private void WaitUntilListening()
        {
            // Tries up to 50 times, 100 ms apart, about five seconds in all, before giving up.
            for (int i = 0; i < 50; i++)
            {
                try
                {
                    using (var client = new TcpClient(Address, 53))
                        return;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            throw new InvalidOperationException("dnsmasq did not start");
        }
    }
}
