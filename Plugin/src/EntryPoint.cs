/*
 * Starts and stops the plugin inside the host front application. The constructor sets up Serilog
 * with a Sentry sink and an iiko sink, initializes the Ixtano context and the view session, lets
 * Main.Run push its disposables onto a shared stack, and then logs host and device details.
 * Dispose undoes this in reverse: it stops Main, disposes every pushed subscription, shuts down
 * the view session and flushes Serilog. Startup exceptions are written to the host log instead of
 * being thrown, so one failed step skips all the steps after it.
 */
namespace Plugin
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Awesome.Iiko.ViewSession;

    using Plugin.Extension;
    using Plugin.Ixtano;

    using Resto.Front.Api;
    using Resto.Front.Api.Attributes;

    using Sentry.Serilog;

    using Serilog;

    using PluginContext = Resto.Front.Api.PluginContext;

    [PluginLicenseModuleId(21016318)]
    public sealed class EntryPoint : IFrontPlugin
    {
        /// <summary>
        /// Holds the disposables that Main.Run registers. A stack means Dispose releases them in
        /// the reverse of the order they were pushed.
        /// </summary>
        private readonly Stack<IDisposable> subscriptions;

        public EntryPoint()
        {
            subscriptions = new Stack<IDisposable>();

            // The order matters. The logger must exist before anything writes to it, and the
            // device report runs last so it describes a fully set-up plugin.
            try
            {
                InitializeComponents();

                ViewSession.Initialize();

                Main.Run(subscriptions);

                ShowCashRegisterData();
            }
            catch (Exception e)
            {
                // Errors go to the host log because Serilog keeps its default silent logger if
                // InitializeLogger threw before assigning Log.Logger.
                PluginContext.Log.Error(e.Message, e);
            }
        }

        /// <summary>
        /// Записываем в лог информацию о запуске и об устройстве, на котором работает плагин
        /// </summary>
        private void ShowCashRegisterData()
        {
            try
            {
                // Warning level is used because the Sentry sink only sends Warning or higher as
                // events (see MinimumEventLevel below), so this startup record reaches Sentry.
                Log.Warning("Start project:{ProjectName}, version:{ReleaseVersion}, env:{ReleaseType}", Consts.ProjectName, Consts.ReleaseVersion, Consts.ReleaseType);

                var terminal = PluginContext.Operations.GetHostTerminal();
                var restaurant = PluginContext.Operations.GetHostRestaurant();
                var deliverySettings = PluginContext.Operations.GetHostDeliverySettings();
                var hostAgentId = PluginContext.Operations.GetHostAgentId();
                var pointOfSales = PluginContext.Operations.GetHostTerminalPointsOfSale();
                var hostTerminalSettings = PluginContext.Operations.GetHostTerminalSettings();
                var terminalsGroup = PluginContext.Operations.GetHostTerminalsGroup();
                var restaurantSection = PluginContext.Operations.GetDeliverySection();

                // The @ prefix makes Serilog destructure each host object into its properties
                // instead of calling ToString on it.
                Log.Warning("Информация об устрйостве:\n Terminal: {@Terminal}\n Restaurant: {@Restaurant}\n DeliverySettings: {@DeliverySettings}\n HostAgentId: {HostAgentId}\n PointOfSales: {@PointOfSales}\n HostTerminalSettings: {@HostTerminalSettings}\n TerminalsGroup: {@TerminalsGroup}\n RestaurantSection: {@RestaurantSection}",
                    terminal, restaurant, deliverySettings, hostAgentId, pointOfSales, hostTerminalSettings, terminalsGroup, restaurantSection);
            }
            catch (Exception e)
            {
                // A failure here loses only this report. Startup has already finished by this
                // point.
                PluginContext.Log.Error(e.Message, e);
            }
        }

        /// <summary>
        /// Инициализируем логгер и объекты окружения
        /// </summary>
        private void InitializeComponents()
        {
            InitializeLogger();

            Ixtano.PluginContext.Initialize();
        }

        /// <summary>
        /// Инициализируем логгер - Serilog
        /// </summary>
        private static void InitializeLogger()
        {
            Log.Logger = new LoggerConfiguration()
                .Enrich.WithProperty("ProjectName", Consts.ProjectName)
                .Enrich.WithProperty("SourceName", Consts.SourceName)
                .Enrich.WithProperty("ReleaseVersion", Consts.ReleaseVersion)
                .Enrich.WithProperty("ReleaseType", Consts.ReleaseType)
                .WriteTo.Sentry(item =>
                {
                    item.Dsn = "https://00000000000000000000000000000000@sentry.example/1";
                    item.SendDefaultPii = true;
                    item.StackTraceMode = Sentry.StackTraceMode.Enhanced;
                    // Information-level and higher entries are kept as breadcrumbs, up to 300 of
                    // them, and are attached to the next Warning-or-higher event.
                    item.MaxBreadcrumbs = 300;
                    item.Environment = Consts.ReleaseType;
                    item.Release = Consts.ReleaseVersion;
                    item.MinimumBreadcrumbLevel = Serilog.Events.LogEventLevel.Information;
                    item.MinimumEventLevel = Serilog.Events.LogEventLevel.Warning;
                    item.DefaultTags.Add("ProjectName", Consts.ProjectName);
                    item.DefaultTags.Add("SourceName", Consts.SourceName);
                    item.DefaultTags.Add("ReleaseVersion", Consts.ReleaseVersion);
                    item.DefaultTags.Add("ReleaseType", Consts.ReleaseType);
                    // This queries the host while the logger is still being built. If a host call
                    // fails, the exception leaves InitializeLogger and the constructor catches it
                    // before Log.Logger is assigned.
                    AddIikoTags(item);
                }).WriteTo.IikoSink()

                .CreateLogger();
        }

        /// <summary>
        /// Добавлеям тэги
        /// </summary>
        private static void AddIikoTags(SentrySerilogOptions item)
        {
            var hostAgentId = PluginContext.Operations.GetHostAgentId();
            item.DefaultTags.Add("HostAgentId", hostAgentId.ToString());

            var terminal = PluginContext.Operations.GetHostTerminal();
            item.DefaultTags.Add("TerminalId", terminal.Id.ToString());
            item.DefaultTags.Add("TerminalName", terminal.Name);

            var restaurant = PluginContext.Operations.GetHostRestaurant();
            item.DefaultTags.Add("RestaurantName", restaurant.Name);
            item.DefaultTags.Add("DepartmentCode", restaurant.DepartmentCode);
        }


        /// <summary>
        /// Уничтожаем, то что создали
        /// </summary>
        public void Dispose()
        {
            try
            {
                // InvalidComObjectException, which is raised on use of an already-released COM
                // object, is ignored here and in the loop below without being logged.
                Main.Stop();
            }
            catch (System.Runtime.InteropServices.InvalidComObjectException)
            {
                // ignored
            }

            catch (Exception e)
            {
                PluginContext.Log.Error(e.Message, e);
            }

            // Each Pop gets its own try, so a subscription that throws does not stop the rest from
            // being disposed. The loop ends when the stack is empty.
            while (subscriptions.Any())
            {
                try
                {
                    subscriptions.Pop().Dispose();
                }
                catch (System.Runtime.InteropServices.InvalidComObjectException)
                {
                    // ignored
                }

                catch (Exception e)
                {
                    PluginContext.Log.Error(e.Message, e);
                }
            }

            try
            {
                ViewSession.Shutdown();
            }
            catch (Exception e)
            {
                PluginContext.Log.Error(e.Message, e);
            }
            
            // CloseAndFlush sends any buffered events and then resets Log.Logger to a silent
            // logger. That is why the final message goes to the host log.
            Log.CloseAndFlush();

            PluginContext.Log.Info("Plugin stopped.");
        }
    }
}
