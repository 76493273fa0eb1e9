/*
 * Adds connect and disconnect control to the read-only AxisVM connection view.
 */
using AxisVM;

namespace AXISVM_SectionLibraryExporter.Interfaces;

public interface IAxisVMConnectionManager : IAxisVMConnection
{
    bool Connect(int maxWaitTimeSeconds = 30);
    void Disconnect();
}
