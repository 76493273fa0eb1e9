/*
 * Looks up the display names of a cross-section shape, keyed by language.
 */
using static AXISVM_SectionLibraryExporter.Models.Enums;

namespace AXISVM_SectionLibraryExporter.Interfaces;

public interface IShapeTranslationService
{
    Dictionary<SupportedLanguage, string> GetLocalizedShapeNames(CrossSectionShape shape);
}
