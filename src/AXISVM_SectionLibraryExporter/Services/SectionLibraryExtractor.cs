using AxisVM;
using AXISVM_SectionLibraryExporter.Interfaces;
using AXISVM_SectionLibraryExporter.Models;
using static AXISVM_SectionLibraryExporter.Models.Enums;
using Microsoft.Extensions.Logging;

namespace AXISVM_SectionLibraryExporter.Services
{
    public class SectionLibraryExtractor : ISectionLibraryExtractor
    {
        private readonly ILogger<SectionLibraryExtractor> _logger;
        private readonly IAxisVMConnection _axisVMConnection;
        private readonly ITableInfoExtractor _tableInfoExtractor;
        private readonly IShapeTranslationService _shapeTranslationService;
        private readonly ITableNameProvider _tableNameProvider;
        private AxisVMCatalog _catalog;

        public SectionLibraryExtractor(
            ILogger<SectionLibraryExtractor> logger,
            IAxisVMConnection axisVMConnection,
            ITableInfoExtractor tableInfoExtractor,
            IShapeTranslationService shapeTranslationService,
            ITableNameProvider tableNameProvider)
        {
            _logger = logger;
            _axisVMConnection = axisVMConnection;
            _tableInfoExtractor = tableInfoExtractor;
            _shapeTranslationService = shapeTranslationService;
            _tableNameProvider = tableNameProvider;
            // Reading Application throws if AxisVM is not connected, so Connect must succeed
            // before this extractor is resolved.
            _catalog = _axisVMConnection.Application.Catalog;
        }

        public SectionLibrary Extract()
        {
            try
            {
                Console.WriteLine("Starting section library extraction");
                // Names are gathered first. That pass switches the program language and restores
                // it, so the table list read next uses the user's language.
                var allLocalizedTableNames = _tableNameProvider.GetLocalizedTableNames();

                // Use 10 retries with 100ms delay to handle GetAllTables() returning null
                AxisVMCrossSectionTables axisvmSectionTables = _tableNameProvider.GetTablesSafe();

                Console.WriteLine($"Found {axisvmSectionTables.Count} tables to process\n");

                var sectionTables = ExtractAllTables(axisvmSectionTables, allLocalizedTableNames);
                Console.WriteLine($"\nExtraction complete: {sectionTables.Count} tables processed");

                var shapeGroups = GroupTablesByShape(sectionTables);
                Console.WriteLine($"Grouped into {shapeGroups.Count} shape categories\n");

                return new SectionLibrary
                {
                    Version = new LibraryVersion(),
                    SectionShapeGroups = shapeGroups
                };
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Failed to extract section library");
                throw;
            }
        }

        private List<SectionTable> ExtractAllTables(
            IAxisVMCrossSectionTables axisvmSectionTables,
            Dictionary<string, Dictionary<SupportedLanguage, string>> allLocalizedTableNames)
        {
            var sectionTables = new List<SectionTable>();
            int totalExtracted = 0;
            int totalTables = axisvmSectionTables.Count;

            for (int tableNum = 1; tableNum <= axisvmSectionTables.Count; tableNum++)
            {
                try
                {
                    string fileName = axisvmSectionTables.get_FileName(tableNum);

                    // Tables whose file name was not collected in any language are skipped with a
                    // warning.
                    if (!allLocalizedTableNames.TryGetValue(fileName, out var localizedNames))
                    {
                        _logger.LogWarning("No localized names found for table {FileName}", fileName);
                        continue;
                    }

                    var tableInfo = _tableInfoExtractor.ExtractTableInfo(
                        axisvmSectionTables,
                        tableNum,
                        localizedNames,
                        progressCallback: (tableName, sectionCount) =>
                        {
                            // totalExtracted is captured by the callback and keeps growing across
                            // tables, so the display shows a running total.
                            totalExtracted += sectionCount;
                            // Integer percentage: table 5 of 40 gives 500 / 40 = 12%. With zero
                            // tables the loop never runs, so there is no division by zero.
                            var progress = (tableNum * 100) / totalTables;
                            // Longer names become 27 characters plus "...", which is 30 characters
                            // and matches the -30 padding below.
                            var shortTableName = tableName.Length > 30
                                ? tableName.Substring(0, 27) + "..."
                                : tableName;

                            // \r rewrites the same console line. The completion message in Extract
                            // starts with \n to leave it.
                            Console.Write($"\r[{tableNum,3}/{totalTables}] ({progress,3}%) {shortTableName,-30} | Sections: {totalExtracted,5}");
                        });

                    if (tableInfo == null)
                    {
                        _logger.LogWarning("Failed to extract table {TableIndex}", tableNum);
                        continue;
                    }

                    sectionTables.Add(tableInfo);
                }
                catch (Exception ex)
                {
                    // A failing table is logged and skipped, so one bad table does not abort the
                    // whole extraction.
                    _logger.LogWarning(ex, "Failed to extract table {TableIndex}", tableNum);
                }
            }

            return sectionTables;
        }

        private List<SectionShapeGroup> GroupTablesByShape(List<SectionTable> sectionTables)
        {
            // GroupBy keeps groups in the order each shape first appears in sectionTables.
            var groups = sectionTables
                .GroupBy(t => t.Shape)
                .ToList();

            var sectionShapeGroups = new List<SectionShapeGroup>();
            foreach (var shapeGroup in groups)
            {
                sectionShapeGroups.Add(new SectionShapeGroup
                {
                    Shape = shapeGroup.Key,
                    LocalizedNames = _shapeTranslationService.GetLocalizedShapeNames(shapeGroup.Key),
                    SectionTables = shapeGroup.ToList()
                });
            }

            return sectionShapeGroups;
        }
    }
}
