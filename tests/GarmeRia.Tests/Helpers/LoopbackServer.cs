/*
 * Accepts connections on a system-chosen loopback port in a background loop and serves each one on
 * its own task. One request is read, recorded in Requests, passed to the handler and answered with
 * the handler's status and body before the connection closes. A CONNECT that the handler answers
 * with 200 gets 200, then the same connection switches to TLS and the request inside the tunnel is
 * served; any other status gives 502. All instances share one self-signed certificate made on
 * first use with openssl.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;

namespace GarmeRia.Tests.Helpers
{
    /// <summary>
    /// HTTP server on 127.0.0.1 for the tests: plain or TLS, and as a proxy it takes CONNECT and
    /// serves the tunnelled TLS requests itself, so a host name can be seen without resolving it.
    /// </summary>
    internal sealed class LoopbackServer : IDisposable
    {
        public sealed class Request
        {
            public string Method;
            public string Path;
            public string Host;
            public Dictionary<string, string> Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            public string Body;
        }

        /// <summary>
        /// Lazy, so openssl runs only when a TLS connection first needs the certificate, and only
        /// once per process.
        /// </summary>
        private static readonly Lazy<X509Certificate2> Certificate = new Lazy<X509Certificate2>(CreateCertificate);
        private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly Func<Request, (int Status, string Body)> _handler;
        private readonly bool _https;

        public LoopbackServer(Func<Request, (int Status, string Body)> handler, bool https = false)
        {
            _handler = handler;
            _https = https;
            // The callback is process-wide and accepts every server certificate, so clients in the
            // tests take the self-signed one; it stays set after Dispose.
            ServicePointManager.ServerCertificateValidationCallback = (s, c, ch, e) => true;
            _listener.Start();
            Task.Run(AcceptLoop);
        }

        public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;
        public string Url => (_https ? "https" : "http") + "://127.0.0.1:" + Port;
        public ConcurrentQueue<Request> Requests { get; } = new ConcurrentQueue<Request>();

        public void Dispose()
        {
            // Stopping the listener makes the pending accept throw, which ends AcceptLoop.
            _listener.Stop();
        }

        private async Task AcceptLoop()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = await _listener.AcceptTcpClientAsync();
                }
                catch (Exception)
                {
                    return;
                }
                // Not awaited, so one slow client does not hold up the next accept.
                var connection = Task.Run(() => Serve(client));
            }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    Stream stream = client.GetStream();
                    if (_https)
                        stream = Secure(stream);
                    // Keeps the host named by CONNECT so the request read inside the tunnel is
                    // recorded with it; a direct request is recorded with a null Host.
                    string tunnelHost = null;
                    while (true)
                    {
                        var request = ReadRequest(stream);
                        if (request.Method == "CONNECT")
                        {
                            request.Host = tunnelHost = request.Path.Split(':')[0];
                            Requests.Enqueue(request);
                            if (_handler(request).Status != 200)
                            {
                                Write(stream, "HTTP/1.1 502 Bad Gateway\r\nContent-Length: 0\r\nConnection: close\r\n\r\n");
                                return;
                            }
                            Write(stream, "HTTP/1.1 200 Connection established\r\n\r\n");
                            // The client starts its TLS handshake after the 200 line, so the
                            // stream is wrapped here and the loop reads the next request from
                            // inside the tunnel.
                            stream = Secure(stream);
                            continue;
                        }
                        request.Host = tunnelHost;
                        Requests.Enqueue(request);
                        var response = _handler(request);
                        var body = Encoding.UTF8.GetBytes(response.Body ?? "");
                        // Casting to HttpStatusCode gives the reason phrase from the enum name, so
                        // 500 is written as InternalServerError; a status with no enum name is
                        // written as its number.
                        Write(stream, "HTTP/1.1 " + response.Status + " " + (HttpStatusCode)response.Status + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
                        stream.Write(body, 0, body.Length);
                        stream.Flush();
                        return;
                    }
                }
                catch (Exception)
                {
                    // The client went away.
                }
            }
        }

        private static Stream Secure(Stream stream)
        {
            var ssl = new SslStream(stream);
            ssl.AuthenticateAsServer(Certificate.Value);
            return ssl;
        }

        private static void Write(Stream stream, string text)
        {
            var bytes = Encoding.ASCII.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
            stream.Flush();
        }

        private static Request ReadRequest(Stream stream)
        {
            var head = new StringBuilder();
            // Reads one byte at a time so nothing after the blank line that ends the headers is
            // taken, leaving the body or the TLS handshake for the next reader.
            while (!head.ToString().EndsWith("\r\n\r\n"))
            {
                var b = stream.ReadByte();
                if (b < 0)
                    throw new EndOfStreamException();
                head.Append((char)b);
            }

            // Each header is split at its first colon, so a value such as host:port keeps its own
            // colons, and a repeated header overwrites the earlier one.
            var lines = head.ToString().Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            var start = lines[0].Split(' ');
            var request = new Request { Method = start[0], Path = start[1] };
            for (int i = 1; i < lines.Length; i++)
            {
                var colon = lines[i].IndexOf(':');
                request.Headers[lines[i].Substring(0, colon).Trim()] = lines[i].Substring(colon + 1).Trim();
            }

            string length;
            var body = new byte[request.Headers.TryGetValue("Content-Length", out length) ? int.Parse(length) : 0];
            for (int read = 0; read < body.Length;)
                read += stream.Read(body, read, body.Length - read);
            request.Body = Encoding.UTF8.GetString(body);
            return request;
        }

        /// <summary>
        /// A self-signed certificate made with openssl, exported in the form that Mono reads.
        /// </summary>
        private static X509Certificate2 CreateCertificate()
        {
            var folder = Path.Combine(Path.GetTempPath(), "garmeria-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            Run("req -x509 -newkey rsa:2048 -nodes -days 2 -subj /CN=localhost -keyout key.pem -out cert.pem", folder);
            Run("pkcs12 -export -in cert.pem -inkey key.pem -out cert.pfx -passout pass: -keypbe PBE-SHA1-3DES -certpbe PBE-SHA1-3DES -macalg sha1", folder);
            return new X509Certificate2(Path.Combine(folder, "cert.pfx"), "");
        }

        private static void Run(string arguments, string folder)
        {
            using (var process = Process.Start(new ProcessStartInfo("openssl", arguments) { WorkingDirectory = folder, UseShellExecute = false, RedirectStandardError = true }))
            {
                // Standard error is read to the end before waiting, so openssl cannot block on a
                // full pipe.
                process.StandardError.ReadToEnd();
                process.WaitForExit();
            }
        }
    }
}
