/*
 * Builds one SectionTable from an indexed AxisVM table, given its localized names and an optional
 * progress callback.
 */
using AxisVM;
using AXISVM_SectionLibraryExporter.Models;
using static AXISVM_SectionLibraryExporter.Models.Enums;

namespace AXISVM_SectionLibraryExporter.Interfaces;

public interface ITableInfoExtractor
{
    SectionTable ExtractTableInfo(IAxisVMCrossSectionTables tables, int tableIndex, Dictionary<SupportedLanguage, string> localizedNames, Action<string, int> progressCallback = null);
}
