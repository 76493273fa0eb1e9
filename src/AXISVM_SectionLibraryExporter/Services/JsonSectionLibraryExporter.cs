/*
 * Exports a section library by serializing it to JSON with the injected serializer and writing the
 * text to the given path with the injected file writer, printing progress to the console.
 */
using AXISVM_SectionLibraryExporter.Interfaces;
using AXISVM_SectionLibraryExporter.Models;
using Microsoft.Extensions.Logging;

namespace AXISVM_SectionLibraryExporter.Services;

public class JsonSectionLibraryExporter : IExporter
{
    private readonly IJsonSerializer _serializer;
    private readonly IFileWriter _fileWriter;
    private readonly ILogger<JsonSectionLibraryExporter> _logger;

    public JsonSectionLibraryExporter(
        IJsonSerializer serializer,
        IFileWriter fileWriter,
        ILogger<JsonSectionLibraryExporter> logger)
    {
        _serializer = serializer;
        _fileWriter = fileWriter;
        _logger = logger;
    }

    public async Task ExportAsync(SectionLibrary library, string filePath)
    {
        try
        {
            Console.WriteLine($"Starting JSON export to: {filePath}");

            string json = _serializer.Serialize(library);

            // Write directly to the specified file path
            await _fileWriter.WriteAllTextAsync(filePath, json);

            // The count printed is of shape groups, not of individual sections.
            Console.WriteLine($"Successfully exported {library.SectionShapeGroups.Count} section shapes.");
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Failed to export section library to {FilePath}", filePath);
            // The failure is logged with the path and then rethrown, so callers still see the
            // original exception.
            throw;
        }
    }
}
