/*
 * Converts one AxisVM cross-section table, named by its file name, into CrossSection models.
 */
using AxisVM;
using AXISVM_SectionLibraryExporter.Models;

namespace AXISVM_SectionLibraryExporter.Interfaces;

public interface ICrossSectionExtractor
{
    List<CrossSection> ExtractFromTable(IAxisVMCrossSectionTable table, string tableFileName);
}
