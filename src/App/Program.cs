/*
 * Entry point that builds a generic host, registers the exporter's services and limits logging to
 * warnings and errors on the console. It then resolves the application and blocks until RunAsync
 * completes. The AxisVM connection is one shared instance, and disposing the host at the end of
 * Main disposes it, which disconnects from AxisVM.
 */
using AXISVM_SectionLibraryExporter.App;
using AXISVM_SectionLibraryExporter.Interfaces;
using AXISVM_SectionLibraryExporter.Services;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace AXISVM_SectionLibraryExporter;

class Program
{
    static void Main(string[] args)
    {
        // Configure the host with dependency injection
        using var host = Host.CreateDefaultBuilder(args)
            .ConfigureServices((context, services) =>
            {
                // Core services (singleton for AxisVM connection)
                services.AddSingleton<AxisVMConnection>();
                // Both interfaces resolve to the same AxisVMConnection, so the code that connects
                // and the code that reads the catalog share one COM instance.
                services.AddSingleton<IAxisVMConnection>(sp => sp.GetRequiredService<AxisVMConnection>());
                services.AddSingleton<IAxisVMConnectionManager>(sp => sp.GetRequiredService<AxisVMConnection>());

                // Other services
                services.AddSingleton<IShapeTranslationService, ShapeTranslationService>();
                // Transient services are created on each resolution, but they all receive that
                // single connection.
                services.AddTransient<ITableNameProvider, AxisVMTableNameProvider>();
                services.AddTransient<ITableInfoExtractor, TableInfoExtractor>();
                services.AddTransient<ICrossSectionExtractor, CrossSectionExtractor>();
                services.AddTransient<ISectionLibraryExtractor, SectionLibraryExtractor>();
                services.AddTransient<IJsonSerializer, NewtonsoftJsonSerializer>();
                services.AddTransient<IFileWriter, FileSystemWriter>();
                services.AddTransient<IExporter, JsonSectionLibraryExporter>();

                // Application
                services.AddTransient<IApplication, Application>();
            })
            .ConfigureLogging(logging =>
            {
                logging.ClearProviders();
                logging.AddConsole();
                // Progress messages go through Console.WriteLine directly, so they still show
                // while Information-level logs are filtered out.
                logging.SetMinimumLevel(LogLevel.Warning);
            })
            .Build();

        // Run the application
        var app = host.Services.GetRequiredService<IApplication>();
        app.RunAsync().GetAwaiter().GetResult();
    }
}
