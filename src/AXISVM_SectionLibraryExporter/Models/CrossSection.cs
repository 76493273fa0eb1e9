/*
 * Describes one catalog cross-section: parent table file, name, manufacturing process, four
 * dimensions and the properties Ax, Ix, Iy and Iz. Every member is required, so an initializer
 * must set all of them.
 */
using static AXISVM_SectionLibraryExporter.Models.Enums;

namespace AXISVM_SectionLibraryExporter.Models;

public class CrossSection
{
    public required string ParentTableFileName { get; set; }
    public required string Name { get; set; }
    public required ManufacturingProcess ManufacturingProcess { get; set; }

    public required double Height { get; set; }
    public required double Width { get; set; }
    public required double WebThickness { get; set; }
    public required double FlangeThickness { get; set; }

    public required double Ax { get; set; }
    public required double Ix { get; set; }
    public required double Iy { get; set; }
    public required double Iz { get; set; }
}
