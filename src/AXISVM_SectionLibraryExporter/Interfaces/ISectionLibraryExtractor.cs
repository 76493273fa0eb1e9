/*
 * Builds a complete SectionLibrary synchronously, with no inputs.
 */
using AXISVM_SectionLibraryExporter.Models;

namespace AXISVM_SectionLibraryExporter.Interfaces;

public interface ISectionLibraryExtractor
{
    SectionLibrary Extract();
}
