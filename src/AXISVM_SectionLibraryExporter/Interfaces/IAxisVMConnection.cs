/*
 * Read-only view of a live AxisVM session and its main objects.
 */
using AxisVM;

namespace AXISVM_SectionLibraryExporter.Interfaces;

public interface IAxisVMConnection
{
    bool IsConnected { get; }
    IAxisVMApplication Application { get; }
    IAxisVMSettings Settings { get; }
    IAxisVMCatalog Catalog { get; }
}
