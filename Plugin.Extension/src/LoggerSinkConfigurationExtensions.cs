/*
 * Adds an IikoSink method to Serilog's sink configuration, so a logger sends its events to an
 * IikoSink, which renders each message with the given format provider.
 */
using System;
using Plugin.Extension.LogEventSinks;
using Serilog;
using Serilog.Configuration;
using Serilog.Core;

namespace Plugin.Extension
{
    public static class LoggerSinkConfigurationExtensions
    {
        public static LoggerConfiguration IikoSink(this LoggerSinkConfiguration loggerConfiguration, IFormatProvider formatProvider = null)
        {
            // The default null provider is passed into the sink as it is.
            return loggerConfiguration.Sink(new IikoSink(formatProvider));
        }
    }
}
