/*
 * Reads every cross-section of one AxisVM catalog table and turns each into a CrossSection model
 * tagged with the table's file name. ExtractFromTable walks the table by its 1-based IDs and asks
 * the shared connection's catalog for each section's data. It hands that data to
 * MapToCrossSection, which copies the dimensions and section properties and translates the process
 * through MapProcess.
 */
using AXISVM_SectionLibraryExporter.Models;
using AxisVM;
using AXISVM_SectionLibraryExporter.Interfaces;
using static AXISVM_SectionLibraryExporter.Models.Enums;

namespace AXISVM_SectionLibraryExporter.Services;

public class CrossSectionExtractor : ICrossSectionExtractor
{
    private readonly IAxisVMConnection _axisVMConnection;

    public CrossSectionExtractor(IAxisVMConnection axisVMConnection)
    {
        _axisVMConnection = axisVMConnection;
    }

    public List<CrossSection> ExtractFromTable(
        IAxisVMCrossSectionTable table,
        string tableFileName)
    {
        int sectionsCount = table.Count;
        var crossSections = new List<CrossSection>();
        AxisVMCrossSection cs = default!; // Must be declared outside of the loop to prevent COM errors.

        // An empty table (Count 0) skips the loop and yields an empty list; each call refills the
        // same cs variable.
        for (int i = 1; i <= sectionsCount; i++)
        {
            RTableCrossSectionID id = table[i];
            _axisVMConnection.Catalog.GetCrossSection_V154(id, ref cs);
            crossSections.Add(MapToCrossSection(cs, tableFileName));
        }

        return crossSections;
    }

    private CrossSection MapToCrossSection(AxisVMCrossSection cs, string parentTableFileName)
    {
        return new CrossSection
        {
            ParentTableFileName = parentTableFileName,
            Name = cs.Name,
            ManufacturingProcess = MapProcess(cs.Process),
            Height = cs.h,
            Width = cs.b,
            WebThickness = cs.tw,
            FlangeThickness = cs.tf,
            Ax = cs.aX,
            Ix = cs.Ix,
            Iy = cs.Iy,
            Iz = cs.Iz
        };
    }

    /// <summary>
    /// Any process other than rolled, welded or hot formed maps to Other.
    /// </summary>
    private ManufacturingProcess MapProcess(ECrossSectionProcess process) => process switch
    {
        ECrossSectionProcess.XC_ROLLED => ManufacturingProcess.Rolled,
        ECrossSectionProcess.XC_SOLDED => ManufacturingProcess.Welded,
        ECrossSectionProcess.XC_HOTFORMED => ManufacturingProcess.HotFormed,
        _ => ManufacturingProcess.Other
    };
}
