/*
 * Loads per-language shape names once, from shape_translations.json in the application base
 * directory, when the service is constructed, and serves lookups from that in-memory map. Loading
 * checks every shape and every language and logs warnings for gaps, printing a success line only
 * when nothing is missing. Any read or parse failure is logged and leaves an empty map, so every
 * later lookup warns and returns an empty dictionary.
 */
using AXISVM_SectionLibraryExporter.Interfaces;
using static AXISVM_SectionLibraryExporter.Models.Enums;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System.IO;

namespace AXISVM_SectionLibraryExporter.Services;

public class ShapeTranslationService : IShapeTranslationService
{
    private readonly Dictionary<CrossSectionShape, Dictionary<SupportedLanguage, string>> _translations;
    private readonly ILogger<ShapeTranslationService> _logger;

    public ShapeTranslationService(ILogger<ShapeTranslationService> logger)
    {
        _logger = logger;
        _translations = LoadTranslations();
    }

    public Dictionary<SupportedLanguage, string> GetLocalizedShapeNames(CrossSectionShape shape)
    {
        if (_translations.TryGetValue(shape, out var translations))
        {
            // Returns the stored dictionary itself, not a copy, so a caller that changes it also
            // changes later lookups.
            return translations;
        }

        _logger.LogWarning("No translations found for shape: {Shape}", shape);
        return new Dictionary<SupportedLanguage, string>();
    }

    private Dictionary<CrossSectionShape, Dictionary<SupportedLanguage, string>> LoadTranslations()
    {
        try
        {
            var filePath = Path.Combine(AppContext.BaseDirectory, "shape_translations.json");
            var json = File.ReadAllText(filePath);

            // A literal null document yields an empty map instead of a null reference.
            var translations = JsonConvert.DeserializeObject<Dictionary<CrossSectionShape, Dictionary<SupportedLanguage, string>>>(json)
                ?? new Dictionary<CrossSectionShape, Dictionary<SupportedLanguage, string>>();

            var allShapes = Enum.GetValues<CrossSectionShape>();
            var allLanguages = Enum.GetValues<SupportedLanguage>();

            var missingShapes = allShapes.Where(s => !translations.ContainsKey(s)).ToList();
            var hasIncompleteTranslations = false;

            if (missingShapes.Any())
            {
                _logger.LogWarning("Missing translations for shapes: {Shapes}", string.Join(", ", missingShapes));
                hasIncompleteTranslations = true;
            }

            // Only shapes present in the file are checked for languages; shapes missing entirely
            // were reported above.
            foreach (var (shape, langDict) in translations)
            {
                var missingLanguages = allLanguages.Where(l => !langDict.ContainsKey(l)).ToList();
                if (missingLanguages.Any())
                {
                    _logger.LogWarning("Shape '{Shape}' missing languages: {Languages}", shape, string.Join(", ", missingLanguages));
                    hasIncompleteTranslations = true;
                }
            }

            // Warnings alone never stop loading, so incomplete translations are still returned and
            // used.
            if (!hasIncompleteTranslations)
            {
                Console.WriteLine($"Shape translations loaded successfully ({translations.Count} shapes)");
            }

            return translations;
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Failed to load shape translations");
            return new Dictionary<CrossSectionShape, Dictionary<SupportedLanguage, string>>();
        }
    }
}
