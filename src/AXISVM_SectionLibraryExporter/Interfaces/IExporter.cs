/*
 * Writes a finished section library to a given file path, asynchronously.
 */
using AXISVM_SectionLibraryExporter.Models;

namespace AXISVM_SectionLibraryExporter.Interfaces;

public interface IExporter
{
    Task ExportAsync(SectionLibrary library, string filePath);
}
