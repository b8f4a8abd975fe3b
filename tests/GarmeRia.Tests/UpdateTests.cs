using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using com.evralin.AppUpdate;
using com.evralin.AppUpdate.Configuration;
using GarmeRia.Classes;
using GarmeRia.Configuration;
using GarmeRia.Configuration.Helper;
using GarmeRia.Helper;
using GarmeRia.Tests.Helpers;
using NLog;
using NLog.Config;
using NLog.Targets;
using Xunit;

namespace GarmeRia.Tests
{
    [Collection(GarmeRiaCollection.Name)]
    public class UpdateTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own folder and
        /// progress list.
        /// </summary>
        private readonly AppFolder _app = new AppFolder();
        private readonly List<ProgressInfo> _progress = new List<ProgressInfo>();

        /// <summary>
        /// The application to update: a temporary folder, so that nothing of the test host is
        /// replaced or started again.
        /// </summary>
        private sealed class AppFolder : IAppInfo
        {
            /// <summary>
            /// A new GUID each time keeps folders from separate runs and tests apart.
            /// </summary>
            public string AppLocation { get; } = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "garmeria-app-" + Guid.NewGuid().ToString("N"))).FullName;
            public string AppFileName => "GarmeRia.exe";
            public string AppParams => ArgsHelper.DoNotUpdateAtStartupArg;
            public Version Version => new Version(1, 0, 0, 0);
        }

        private sealed class ProgressLog : IProgress<ProgressInfo>
        {
            private readonly List<ProgressInfo> _reports;
            public ProgressLog(List<ProgressInfo> reports) { _reports = reports; }
            public void Report(ProgressInfo value) { _reports.Add(value); }
        }

        private bool Update(LoopbackServer feedServer)
        {
            // Mirror.Instance is shared, so the feed URL is set afresh on each call: server URL
            // plus /GarmeRiaUpdates/feed.xml.
            Mirror.Instance.UpdateUrl = UrlBuilder.BuildUpdateAppUrl(feedServer.Url);
            // The installed file holds its version as text, so a replaced file is told apart by
            // its content.
            File.WriteAllText(Path.Combine(_app.AppLocation, _app.AppFileName), "1.0.0.0");
            return new Updater(new FeedSource(), _app, new LoggerAdapter(Log.Instance)).Update(new ProgressLog(_progress));
        }

        [Fact]
        public void ANewerVersionIsDownloadedWithProgressAndPutInPlace()
        {
            using (var server = new LoopbackServer(r => r.Path == "/GarmeRiaUpdates/feed.xml" ? (200, "<feed version=\"1.1.0.0\"><file>GarmeRia.exe</file><file>ru/GarmeRia.resources.dll</file></feed>")
                : r.Path.StartsWith("/GarmeRiaUpdates/") ? (200, "1.1.0.0 " + r.Path) : (404, "")))
            {
                Assert.True(Update(server));

                Assert.Equal("1.1.0.0 /GarmeRiaUpdates/GarmeRia.exe", File.ReadAllText(Path.Combine(_app.AppLocation, "GarmeRia.exe")));
                Assert.Equal("1.1.0.0 /GarmeRiaUpdates/ru/GarmeRia.resources.dll", File.ReadAllText(Path.Combine(_app.AppLocation, "ru", "GarmeRia.resources.dll")));
                // One report before the downloads and one after each of the two files: 0, 1, 2,
                // all out of a maximum of 2.
                Assert.Equal(new[] { 0.0, 1.0, 2.0 }, _progress.Select(p => p.Value));
                Assert.All(_progress, p => Assert.Equal(2.0, p.Maximum));
            }
        }

        [Fact]
        public void TheSameVersionDownloadsNothing()
        {
            using (var server = new LoopbackServer(r => (200, "<feed version=\"1.0.0.0\"><file>GarmeRia.exe</file></feed>")))
            {
                Assert.False(Update(server));

                // Only the feed is fetched when its version equals the installed 1.0.0.0.
                Assert.Single(server.Requests);
                Assert.Empty(_progress);
                Assert.Equal("1.0.0.0", File.ReadAllText(Path.Combine(_app.AppLocation, "GarmeRia.exe")));
            }
        }

        [Fact]
        public void AnUnreachableFeedIsLoggedAndEndsWithoutAnUpdate()
        {
            var memory = new MemoryTarget("memory") { Layout = "${message}" };
            var configuration = new LoggingConfiguration();
            configuration.AddRule(LogLevel.Error, LogLevel.Fatal, memory);
            // Logging is global; only Error and above reach the memory target.
            LogManager.Configuration = configuration;
            var server = new LoopbackServer(r => (200, ""));
            // Disposed before use, so its URL points at a closed port and the feed request fails
            // with a WebException.
            server.Dispose();

            Assert.False(Update(server));

            Assert.Contains(memory.Logs, x => x.StartsWith("Update failed:System.Net.WebException"));
            Assert.Equal("1.0.0.0", File.ReadAllText(Path.Combine(_app.AppLocation, "GarmeRia.exe")));
        }
    }
}
