/*
 * Runs one export session against AxisVM. It connects, resolves the extractor and exporter from
 * the service provider, builds the section library and writes it to a timestamped JSON file. Each
 * stage logs its own failure and ends the run. The finally block disconnects on every path,
 * including a failed connection.
 */
using AXISVM_SectionLibraryExporter.Interfaces;
using AXISVM_SectionLibraryExporter.Models;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System;

namespace AXISVM_SectionLibraryExporter.App;

public class Application : IApplication
{
    private readonly IAxisVMConnectionManager _axisVMConnectionManager;
    private readonly ILogger<Application> _logger;
    private readonly IServiceProvider _serviceProvider;

    /// <summary>
    /// Resolved in RunAsync only after Connect succeeds, so these stay null until then.
    /// </summary>
    private IExporter _exporter;
    private ISectionLibraryExtractor _extractor;

    public Application(IAxisVMConnectionManager axisVMConnectionManager, ILogger<Application> logger, IServiceProvider serviceProvider)
    {
        _axisVMConnectionManager = axisVMConnectionManager;
        _logger = logger;
        _serviceProvider = serviceProvider;
    }

    public async Task RunAsync()
    {
        try
        {
            // First connect to AxisVM
            if (!_axisVMConnectionManager.Connect(30))
            {
                _logger.LogError("Failed to connect to AxisVM");
                return;
            }

            
            _extractor = _serviceProvider.GetRequiredService<ISectionLibraryExtractor>();
            _exporter = _serviceProvider.GetRequiredService<IExporter>();

            
            // Then execute the section extraction
            SectionLibrary library;
            try
            {
                Console.WriteLine("Starting AxisVM Section Extraction...");
                library = _extractor.Extract();
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Error during extraction");
                return;
            }

            try
            {
                Console.WriteLine("Starting export process...");
                // ExportDate is set when the library object is created, so the name carries that
                // local time. The dashed format keeps colons out of the file name.
                var outputPath = $"section_library_export_{library.ExportDate:yyyy-MM-dd_HH-mm-ss}.json"; 
                await _exporter.ExportAsync(library, outputPath);
                Console.WriteLine($"Export completed: {outputPath}");
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Error during export");
                return;
            }

            Console.WriteLine("Section extraction completed successfully");
        }
        catch (Exception ex)
        {
            // Catches failures outside the inner blocks, such as Connect throwing or a service
            // missing from the container.
            _logger.LogError(ex, "Unexpected error in application");
        }
        finally
        {
            _axisVMConnectionManager.Disconnect();
        }
    }
}
