/*
 * Contract for one asynchronous run of the whole export session.
 */
namespace AXISVM_SectionLibraryExporter.Interfaces;

public interface IApplication
{
    Task RunAsync();
}
