using System;
using Resto.Front.Api;

// Does the till's part: hands the plugin its log and the till's data, loads the plugin, and unloads
// it when Enter is pressed or input ends.
// Arguments: terminal name, restaurant name, department code.
PluginContext.Log = new ConsoleLog();
PluginContext.Operations = new ConsoleTill(args);

var plugin = new Plugin.EntryPoint();
Console.ReadLine();
plugin.Dispose();

/// <summary>
/// The till's log, written to the console with each line's level.
/// </summary>
internal sealed class ConsoleLog : ILog
{
    public void Info(string message) => Console.WriteLine("Info: " + message);

    public void Warn(string message) => Console.WriteLine("Warn: " + message);

    public void Error(string message) => Console.WriteLine("Error: " + message);

    public void Error(string message, Exception exception)
    {
        Error(message);
        Console.WriteLine(exception);
    }
}

/// <summary>
/// The till's data, made from the command line; what it has no input for is null.
/// </summary>
internal sealed class ConsoleTill : IOperationService
{
    private readonly Guid hostAgentId = Guid.NewGuid();
    private readonly Terminal terminal;
    private readonly Restaurant restaurant;

    public ConsoleTill(string[] args)
    {
        if (args.Length > 0)
            terminal = new Terminal { Id = Guid.NewGuid(), Name = args[0] };
        if (args.Length > 1)
            restaurant = new Restaurant { Name = args[1], DepartmentCode = args.Length > 2 ? args[2] : null };
    }

    public Guid GetHostAgentId() => hostAgentId;

    public Terminal GetHostTerminal() => terminal;

    public Restaurant GetHostRestaurant() => restaurant;

    public object GetHostDeliverySettings() => null;

    public object GetHostTerminalPointsOfSale() => null;

    public object GetHostTerminalSettings() => null;

    public object GetHostTerminalsGroup() => null;

    public object GetDeliverySection() => null;
}
