/*
 * Supplies per-language table names keyed by a string, and obtains the AxisVM cross-section tables
 * collection.
 */
using AxisVM;
using static AXISVM_SectionLibraryExporter.Models.Enums;

namespace AXISVM_SectionLibraryExporter.Interfaces;

public interface ITableNameProvider
{
    Dictionary<string, Dictionary<SupportedLanguage, string>> GetLocalizedTableNames();
    AxisVMCrossSectionTables GetTablesSafe(int maxRetries = 10, int delayMs = 100);
}
