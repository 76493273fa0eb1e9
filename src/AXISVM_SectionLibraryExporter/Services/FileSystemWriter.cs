/*
 * Writes text to a path asynchronously by delegating to File.WriteAllTextAsync.
 */
using AXISVM_SectionLibraryExporter.Interfaces;

namespace AXISVM_SectionLibraryExporter.Services;

public class FileSystemWriter : IFileWriter
{
    public Task WriteAllTextAsync(string path, string content) =>
        System.IO.File.WriteAllTextAsync(path, content);
}
