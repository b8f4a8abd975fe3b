using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GarmeRia.Configuration.Helper;
using GarmeRia.Extenstions;
using GarmeRia.Helper;
using Xunit;

namespace GarmeRia.Tests
{
    public class RulesTests
    {
        [Fact]
        public async Task WaitAnyWithResultGivesTheFirstPassingResultOrNull()
        {
            // A null result and a faulted task come first and must be passed over, not end the
            // wait; only the delayed URL passes.
            var tasks = new List<Task<string>> { Task.FromResult<string>(null), Task.FromException<string>(new InvalidOperationException()), Task.Delay(100).ContinueWith(t => "https://mirror.test") };
            var none = new List<Task<string>> { Task.FromResult(" "), Task.FromResult<string>(null) };

            Assert.Equal("https://mirror.test", await tasks.WaitAnyWithResult(x => !string.IsNullOrWhiteSpace(x)));
            Assert.Null(none.WaitAnyWithResult(x => !string.IsNullOrWhiteSpace(x)));
        }

        [Fact]
        public void UrlBuilderRules()
        {
            // Port 443 gives https; any other port, 8443 included, gives http.
            Assert.Equal("https://mirror.test", UrlBuilder.BuildMirrorUrl("mirror.test", 443));
            Assert.Equal("http://mirror.test", UrlBuilder.BuildMirrorUrl("mirror.test", 8443));
            // The update feed lies at a fixed path under the mirror URL.
            Assert.Equal("https://mirror.test/GarmeRiaUpdates/feed.xml", UrlBuilder.BuildUpdateAppUrl("https://mirror.test"));
            Assert.Equal("https://relay.test/DordeVo/GarmeRiaServices/V1/api/Statistics", UrlBuilder.BuildGarmeRiaServiceStatisticsUrl("relay.test"));
            // A host and path with no scheme is rejected, and null gives false instead of
            // throwing.
            Assert.False(UrlBuilder.IsCorrectUrl("mirror.test/bets"));
            Assert.False(UrlBuilder.IsCorrectUrl(null));
        }

        [Fact]
        public void ArgsHelperMatchesWholeArgumentsIgnoringCase()
        {
            // A match needs the whole argument, in any case; "=1" appended is no match, and a null
            // array gives false.
            Assert.True(ArgsHelper.ParamExists(new[] { "-x", "--DO-NOT-UPDATE-AT-STARTUP" }, ArgsHelper.DoNotUpdateAtStartupArg));
            Assert.False(ArgsHelper.ParamExists(new[] { "--do-not-update-at-startup=1" }, ArgsHelper.DoNotUpdateAtStartupArg));
            Assert.False(ArgsHelper.ParamExists(null, ArgsHelper.DoNotUpdateAtStartupArg));
        }
    }
}
