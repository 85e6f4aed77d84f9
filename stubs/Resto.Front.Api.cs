// Stand-in for the till's plugin API (Resto.Front.Api), which ships with iikoFront and is not
// served. It holds only the members the plugin calls: whoever loads the plugin (the till, the
// example, a test) hands in its own log and operations. It checks and grants no licence.
using System;

namespace Resto.Front.Api
{
    /// <summary>
    /// A plugin the till creates when it loads it and disposes when it unloads it.
    /// </summary>
    public interface IFrontPlugin : IDisposable
    {
    }

    /// <summary>
    /// What the till hands to its plugins.
    /// </summary>
    public static class PluginContext
    {
        public static ILog Log { get; set; }

        public static IOperationService Operations { get; set; }
    }

    /// <summary>
    /// The till's log.
    /// </summary>
    public interface ILog
    {
        void Info(string message);

        void Warn(string message);

        void Error(string message);

        void Error(string message, Exception exception);
    }

    /// <summary>
    /// The till's data about the device the plugin runs on.
    /// </summary>
    public interface IOperationService
    {
        Guid GetHostAgentId();

        Terminal GetHostTerminal();

        Restaurant GetHostRestaurant();

        object GetHostDeliverySettings();

        object GetHostTerminalPointsOfSale();

        object GetHostTerminalSettings();

        object GetHostTerminalsGroup();

        object GetDeliverySection();
    }

    public class Terminal
    {
        public Guid Id { get; set; }

        public string Name { get; set; }
    }

    public class Restaurant
    {
        public string Name { get; set; }

        public string DepartmentCode { get; set; }
    }
}

namespace Resto.Front.Api.Attributes
{
    /// <summary>
    /// Names the licence module the till checks for the plugin. The stand-in checks nothing.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class PluginLicenseModuleIdAttribute : Attribute
    {
        public PluginLicenseModuleIdAttribute(int moduleId)
        {
        }
    }
}
