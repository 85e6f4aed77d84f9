/*
 * Checks the plugin's load and unload through the lines a Till records: loading writes a start
 * line and then the till's data, unloading ends with "Plugin stopped." and closes the global
 * logger, and a failure while the logger is set up is logged as one error. Each test first
 * attaches a fresh Till to the static PluginContext.
 */
using System;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Plugin.Tests
{
    public class EntryPointTests
    {
        [Fact]
        public void LoadingWritesTheStartLineThenTheTillsData()
        {
            var till = new Till().Attach();

            using (new EntryPoint())
            {
                Assert.Equal(2, till.Lines.Count);
                Assert.Equal(("Warn", "Start project:\"iiko-ixtano\", version:\"0.5.14.1\", env:\"dev\"", null), till.Lines[0]);
                Assert.Equal("Warn", till.Lines[1].Level);
                Assert.Contains("\"Till 1\"", till.Lines[1].Message);
                Assert.Contains("\"D-001\"", till.Lines[1].Message);
            }
        }

        [Fact]
        public void UnloadingEndsWithPluginStoppedAndClosesTheLogger()
        {
            var till = new Till().Attach();

            new EntryPoint().Dispose();
            var count = till.Lines.Count;
            // This line does not reach the till, which shows that the logger was closed on unload.
            Serilog.Log.Warning("after unload");

            Assert.Equal(count, till.Lines.Count);
            Assert.Equal(("Info", "Plugin stopped.", null), till.Lines.Last());
        }

        [Fact]
        public void AFailureWhileTheLoggerIsSetUpIsLoggedAndTheRestIsSkipped()
        {
            var failure = new InvalidOperationException("no restaurant");
            var till = new Till { Restaurant = () => throw failure }.Attach();

            var plugin = new EntryPoint();
            Assert.Equal(new[] { ("Error", "no restaurant", (Exception)failure) }, till.Lines);

            plugin.Dispose();
            Assert.Equal(("Info", "Plugin stopped.", null), till.Lines.Last());
            Assert.Equal(2, till.Lines.Count);
        }
    }
}
