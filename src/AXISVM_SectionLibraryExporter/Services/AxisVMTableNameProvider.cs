/*
 * Builds, for each cross-section table file, its program table name in every mapped language by
 * temporarily switching AxisVM's program language. GetLocalizedTableNames sets each language
 * through the shared connection's Settings and reads the full table list with GetTablesSafe. It
 * records each table's name under its file name and then restores the language that was set
 * before. GetTablesSafe retries the catalog call until it yields a table collection. Both need an
 * active connection, since Settings and Catalog throw otherwise.
 */
using AXISVM_SectionLibraryExporter.Interfaces;
using static AXISVM_SectionLibraryExporter.Models.Enums;
using AxisVM;
using Microsoft.Extensions.Logging;

namespace AXISVM_SectionLibraryExporter.Services
{
    public class AxisVMTableNameProvider : ITableNameProvider
    {
        private readonly IAxisVMConnection _connection;
        private readonly ILogger<AxisVMTableNameProvider> _logger;
        /// <summary>
        /// Each entry is one language pass in GetLocalizedTableNames; a language missing here never
        /// appears in the result.
        /// </summary>
        private readonly Dictionary<SupportedLanguage, ELanguage> _languageMap = new()
        {
            { SupportedLanguage.Brazilian, ELanguage.LANGUAGE_BRAZILIAN },
            { SupportedLanguage.Dutch, ELanguage.LANGUAGE_DUTCH },
            { SupportedLanguage.English, ELanguage.LANGUAGE_ENGLISH },
            { SupportedLanguage.French, ELanguage.LANGUAGE_FRENCH },
            { SupportedLanguage.German, ELanguage.LANGUAGE_GERMAN },
            { SupportedLanguage.Hungarian, ELanguage.LANGUAGE_HUNGARIAN },
            { SupportedLanguage.Italian, ELanguage.LANGUAGE_ITALIAN },
            { SupportedLanguage.Polish, ELanguage.LANGUAGE_POLISH },
            { SupportedLanguage.Romanian, ELanguage.LANGUAGE_ROMANIAN }
        };

        public AxisVMTableNameProvider(IAxisVMConnection connection, ILogger<AxisVMTableNameProvider> logger)
        {
            _connection = connection;
            _logger = logger;
        }

        public Dictionary<string, Dictionary<SupportedLanguage, string>> GetLocalizedTableNames()
        {
            var result = new Dictionary<string, Dictionary<SupportedLanguage, string>>();
            // Read before the try, so if it throws because there is no connection, nothing has
            // been changed yet and the exception propagates.
            ELanguage originalLang = _connection.Settings.ProgramLanguage;

            try
            {
                Console.WriteLine("Loading localized table names in advance...");

                foreach (var (lang, axisLang) in _languageMap)
                {
                    try
                    {
                        _connection.Settings.ProgramLanguage = axisLang;
                        AxisVMCrossSectionTables tables = GetTablesSafe();

                        // Table collections are 1-based, so indices run from 1 to Count; entries
                        // are keyed by file name, so a file name seen in several language passes
                        // collects all its names in one inner dictionary.
                        for (int i = 1; i <= tables.Count; i++)
                        {
                            string fileName = tables.get_FileName(i);
                            string name = tables.get_PrgTableName(i);

                            if (!result.ContainsKey(fileName))
                            {
                                result[fileName] = new Dictionary<SupportedLanguage, string>();
                            }

                            result[fileName][lang] = name;
                        }
                    }
                    catch (Exception langEx)
                    {
                        // A failing language is skipped, so inner dictionaries can lack that
                        // language's key while the other languages are still collected.
                        _logger.LogWarning(langEx, "Failed to collect table names for language: {Language}", lang);
                    }
                }
            }
            finally
            {
                // Restores the earlier language even if an exception escapes the loop.
                _connection.Settings.ProgramLanguage = originalLang;
            }

            return result;
        }

        public AxisVMCrossSectionTables GetTablesSafe(int maxRetries = 10, int delayMs = 100)
        {
            AxisVMCrossSectionTables? tables = null;
            for (int attempt = 0; attempt < maxRetries; attempt++)
            {
                // The collection comes back through the ref argument. With the defaults there are
                // up to 10 attempts separated by 100 ms sleeps, about one second, before throwing;
                // a maxRetries of 0 throws at once.
                _connection.Catalog.GetAllTables(ref tables);
                if (tables != null) return tables;
                System.Threading.Thread.Sleep(delayMs);
            }

            throw new InvalidOperationException(
                $"Failed to retrieve AxisVMCrossSectionTables from IAxisVMCatalog after {maxRetries} attempts." +
                $"\nDelay between attempts: {delayMs} ms.");
        }
    }
}
