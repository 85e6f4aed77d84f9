// Replacement for Sentry.Serilog, which is not served: a Serilog sink that hands events on to the
// Sentry SDK (the Sentry package) with the options the caller sets.
using System;
using Sentry.Serilog;
using Serilog.Configuration;
using Serilog.Core;
using Serilog.Events;

namespace Sentry.Serilog
{
    public class SentrySerilogOptions : SentryOptions
    {
        /// <summary>
        /// Events at this level and above are kept as breadcrumbs.
        /// </summary>
        public LogEventLevel MinimumBreadcrumbLevel { get; set; }

        /// <summary>
        /// Events at this level and above are sent to Sentry.
        /// </summary>
        public LogEventLevel MinimumEventLevel { get; set; }
    }

    internal sealed class SentrySink : ILogEventSink, IDisposable
    {
        // Indexed by LogEventLevel, from Verbose to Fatal.
        private static readonly SentryLevel[] EventLevels =
        {
            SentryLevel.Debug, SentryLevel.Debug, SentryLevel.Info, SentryLevel.Warning, SentryLevel.Error, SentryLevel.Fatal
        };

        private static readonly BreadcrumbLevel[] BreadcrumbLevels =
        {
            BreadcrumbLevel.Debug, BreadcrumbLevel.Debug, BreadcrumbLevel.Info, BreadcrumbLevel.Warning, BreadcrumbLevel.Error, BreadcrumbLevel.Fatal
        };

        private readonly SentrySerilogOptions _options;
        private readonly IDisposable _sdk;

        public SentrySink(SentrySerilogOptions options)
        {
            _options = options;
            _sdk = SentrySdk.Init(options);
        }

        public void Emit(LogEvent logEvent)
        {
            var message = logEvent.RenderMessage();
            if (logEvent.Level >= _options.MinimumEventLevel)
                SentrySdk.CaptureEvent(new SentryEvent(logEvent.Exception) { Message = message, Level = EventLevels[(int)logEvent.Level] });
            // Added after the event is captured, so an event is not its own breadcrumb.
            if (logEvent.Level >= _options.MinimumBreadcrumbLevel)
                SentrySdk.AddBreadcrumb(message, level: BreadcrumbLevels[(int)logEvent.Level]);
        }

        /// <summary>
        /// Called when the logger is closed: disposing the SDK flushes what it still holds.
        /// </summary>
        public void Dispose()
        {
            _sdk.Dispose();
        }
    }
}

namespace Serilog
{
    public static class SentrySinkExtensions
    {
        public static LoggerConfiguration Sentry(this LoggerSinkConfiguration loggerConfiguration, Action<SentrySerilogOptions> configureOptions)
        {
            var options = new SentrySerilogOptions();
            configureOptions(options);
            return loggerConfiguration.Sink(new SentrySink(options));
        }
    }
}
