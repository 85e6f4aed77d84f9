using System;
using System.Collections.Generic;
using Resto.Front.Api;

namespace Plugin.Tests
{
    /// <summary>
    /// The till's part: a log that records what it is given, and the till's data.
    /// </summary>
    public sealed class Till : ILog, IOperationService
    {
        public readonly List<(string Level, string Message, Exception Exception)> Lines = new List<(string, string, Exception)>();

        public Func<Restaurant> Restaurant = () => new Restaurant { Name = "Cafe on Main", DepartmentCode = "D-001" };

        public void Info(string message) => Lines.Add(("Info", message, null));

        public void Warn(string message) => Lines.Add(("Warn", message, null));

        public void Error(string message) => Lines.Add(("Error", message, null));

        public void Error(string message, Exception exception) => Lines.Add(("Error", message, exception));

        public Guid GetHostAgentId() => Guid.Empty;

        public Terminal GetHostTerminal() => new Terminal { Id = Guid.NewGuid(), Name = "Till 1" };

        public Restaurant GetHostRestaurant() => Restaurant();

        public object GetHostDeliverySettings() => null;

        public object GetHostTerminalPointsOfSale() => null;

        public object GetHostTerminalSettings() => null;

        public object GetHostTerminalsGroup() => null;

        public object GetDeliverySection() => null;

        /// <summary>
        /// Hands this till to the plugin, as the till does before it loads it.
        /// </summary>
        public Till Attach()
        {
            PluginContext.Log = this;
            PluginContext.Operations = this;
            return this;
        }
    }
}
