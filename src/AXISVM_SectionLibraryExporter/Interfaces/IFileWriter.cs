/*
 * Writes a whole string to a file path asynchronously.
 */
namespace AXISVM_SectionLibraryExporter.Interfaces;

public interface IFileWriter
{
    Task WriteAllTextAsync(string path, string content);
}
