/*
 * Checks how IikoSink maps Serilog levels onto the till's log: Error and Fatal go to Error and
 * keep the exception, Information goes to Info, and Warning and Debug go to Warn.
 */
using System;
using System.Globalization;
using Plugin.Extension;
using Serilog;
using Xunit;

namespace Plugin.Tests
{
    public class IikoSinkTests
    {
        [Fact]
        public void EachLevelGoesToItsCallOfTheTillsLog()
        {
            var till = new Till().Attach();
            var failure = new InvalidOperationException("failure");
            var logger = new LoggerConfiguration().MinimumLevel.Verbose()
                .WriteTo.IikoSink(new NumberFormatInfo { NumberDecimalSeparator = "," })
                .CreateLogger();

            // With a comma as the decimal separator, 1.5m renders as "1,5".
            logger.Error(failure, "error {Sum}", 1.5m);
            logger.Error("error");
            logger.Information("information");
            // The till's Warn takes no exception, so this failure is not recorded.
            logger.Warning(failure, "warning");
            logger.Debug("debug");
            logger.Fatal(failure, "fatal");

            Assert.Equal(new[]
            {
                ("Error", "error 1,5", failure),
                ("Error", "error", null),
                ("Info", "information", null),
                ("Warn", "warning", null),
                ("Warn", "debug", null),
                ("Error", "fatal", (Exception)failure)
            }, till.Lines);
        }
    }
}
