/*
 * Checks an XML feed for a higher version and, when one is found, swaps the listed files into the
 * application folder. Update gets the feed address from the feed source and compares the root's
 * version attribute with the running version. It downloads every listed file into a fresh temp
 * folder, and only after all downloads finish does it move each file into place. Restart is a
 * separate call, made after a true result, that launches the program from the same IAppInfo
 * location.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Linq;
using com.evralin.AppUpdate.Configuration;

namespace com.evralin.AppUpdate
{
    /// <summary>
    /// Reads the feed, downloads a newer version into the application's folder and starts it again.
    /// </summary>
    public sealed class Updater
    {
        private readonly IFeedSource _feedSource;
        private readonly IAppInfo _appInfo;
        private readonly ILogger _logger;

        public Updater(IFeedSource feedSource, IAppInfo appInfo, ILogger logger)
        {
            _feedSource = feedSource;
            _appInfo = appInfo;
            _logger = logger;
        }

        /// <summary>
        /// True when the feed named a newer version and its files were put in place; errors are
        /// logged and give false.
        /// </summary>
        public bool Update(IProgress<ProgressInfo> progress)
        {
            try
            {
                // This address is also the base that each relative file name is resolved against
                // below.
                var feedUri = _feedSource.GetNextFeed().Uri;
                using (var client = new WebClient())
                {
                    var feed = XDocument.Parse(client.DownloadString(feedUri)).Root;
                    // Equal counts as current: a feed version of 2.1.0 against an installed 2.1.0
                    // returns false. A missing attribute casts to null, so the Version constructor
                    // throws and the catch returns false.
                    if (new Version((string)feed.Attribute("version")) <= _appInfo.Version)
                        return false;

                    var files = feed.Elements("file").Select(x => x.Value.Trim()).ToArray();
                    var downloadFolder = Path.Combine(Path.GetTempPath(), "AppUpdate-" + Guid.NewGuid().ToString("N"));
                    for (int i = 0; i < files.Length; i++)
                    {
                        // Reported before each download, so three files give 0, 1 and 2, and then
                        // 3 after the loop.
                        progress?.Report(new ProgressInfo(i, 0, files.Length));
                        var downloaded = Path.Combine(downloadFolder, files[i]);
                        Directory.CreateDirectory(Path.GetDirectoryName(downloaded));
                        client.DownloadFile(new Uri(feedUri, files[i]), downloaded);
                    }
                    progress?.Report(new ProgressInfo(files.Length, 0, files.Length));

                    foreach (var file in files)
                    {
                        // A running file cannot be overwritten, but it can be renamed.
                        var target = Path.Combine(_appInfo.AppLocation, file);
                        Directory.CreateDirectory(Path.GetDirectoryName(target));
                        if (File.Exists(target))
                        {
                            // File.Delete ignores a missing file. Clearing the previous backup
                            // lets File.Move succeed, because Move refuses an existing
                            // destination.
                            File.Delete(target + ".old");
                            File.Move(target, target + ".old");
                        }
                        File.Move(Path.Combine(downloadFolder, file), target);
                    }
                    Directory.Delete(downloadFolder, true);
                    return true;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Update failed", ex);
                return false;
            }
        }

        public void Restart()
        {
            Process.Start(Path.Combine(_appInfo.AppLocation, _appInfo.AppFileName), _appInfo.AppParams);
        }
    }
}
