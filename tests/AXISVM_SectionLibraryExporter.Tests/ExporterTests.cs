using AxisVM;
using AXISVM_SectionLibraryExporter.App;
using AXISVM_SectionLibraryExporter.Services;
using Microsoft.Extensions.Logging.Abstractions;
using Newtonsoft.Json.Linq;
using Xunit;
using static AXISVM_SectionLibraryExporter.Models.Enums;

namespace AXISVM_SectionLibraryExporter.Tests;

/// <summary>
/// Each test runs the program's own code on test_catalog.json through the AxisVM stand-in,
/// in a temporary working folder. One class, so that the tests never share the folder or AXISVM_CATALOG at once.
/// </summary>
public class ExporterTests : IDisposable
{
    /// <summary>
    /// Saved so that Dispose can return to it, since the current directory belongs to the whole
    /// process.
    /// </summary>
    private readonly string _originalDirectory = Directory.GetCurrentDirectory();
    /// <summary>
    /// Each test instance gets a new, uniquely named folder under the system temp path.
    /// </summary>
    private readonly string _workDirectory = Directory.CreateTempSubdirectory("axisvm_export_").FullName;

    public ExporterTests()
    {
        Environment.SetEnvironmentVariable("AXISVM_CATALOG", Path.Combine(AppContext.BaseDirectory, "test_catalog.json"));
        // The export is written to the current directory, which the tests then search as ".".
        Directory.SetCurrentDirectory(_workDirectory);
    }

    public void Dispose()
    {
        // Leaves the folder before it is deleted recursively, together with everything the test
        // wrote.
        Directory.SetCurrentDirectory(_originalDirectory);
        Environment.SetEnvironmentVariable("AXISVM_CATALOG", null);
        Directory.Delete(_workDirectory, true);
    }

    /// <summary>
    /// Calls Main through reflection, so the real startup path runs; MethodInfo.Invoke wraps
    /// anything Main throws in a TargetInvocationException, which fails the test.
    /// </summary>
    private static void RunProgram() =>
        typeof(Application).Assembly.EntryPoint!.Invoke(null, [Array.Empty<string>()]);

    private static AxisVMConnection Connect()
    {
        var connection = new AxisVMConnection(NullLogger<AxisVMConnection>.Instance);
        // Fails the test at once if the connection cannot be made, for example when the catalog
        // does not load.
        Assert.True(connection.Connect(1));
        return connection;
    }

    [Fact]
    public void Export_WritesSupportedTablesGroupedByShape()
    {
        RunProgram();

        // Assert.Single fails unless exactly one export file exists, and it returns that file's
        // path.
        var export = JObject.Parse(File.ReadAllText(Assert.Single(Directory.GetFiles(".", "section_library_export_*.json"))));
        var groups = (JArray)export["sectionShapeGroups"]!;
        // The groups must be exactly I_shape and then Box; any other group, or another order,
        // fails.
        Assert.Equal(["I_shape", "Box"], groups.Select(g => (string)g["shape"]!));
        // Nine, one for each member of ELanguage.
        Assert.Equal(9, ((JObject)groups[0]["localizedNames"]!).Count);
        Assert.Equal("Kastenprofil", (string)groups[1]["localizedNames"]!["german"]!);
        // A table with this file name must not appear in any group.
        Assert.DoesNotContain("MISC.xsc", groups.SelectMany(g => g["sectionTables"]!).Select(t => (string)t["tableFileName"]!));

        // Single also requires that the I_shape group holds exactly one table.
        var table = groups[0]["sectionTables"]!.Single();
        Assert.Equal("HEA.xsc", (string)table["tableFileName"]!);
        Assert.Equal("Europe", (string)table["geographicalRegion"]!);
        Assert.Equal("America", (string)groups[1]["sectionTables"]![0]!["geographicalRegion"]!);
        Assert.Equal("Nordstahl", (string)table["manufacturer"]!);
        Assert.Equal(9, ((JObject)table["localizedTableNames"]!).Count);
        Assert.Equal("HEA szelvények", (string)table["localizedTableNames"]!["hungarian"]!);

        // The second section of HEA.xsc.
        var welded = table["crossSections"]![1]!;
        Assert.Equal("WI 300", (string)welded["name"]!);
        Assert.Equal("Welded", (string)welded["manufacturingProcess"]!);
        // The values are compared in the order of the key list, so height must be 300, width 200,
        // and so on.
        Assert.Equal([300, 200, 8, 12, 7008, 277504, 113600000, 16010000],
            new[] { "height", "width", "webThickness", "flangeThickness", "ax", "ix", "iy", "iz" }.Select(k => (double)welded[k]!));
    }

    [Fact]
    public void Export_WithMissingCatalog_WritesNoFile()
    {
        Environment.SetEnvironmentVariable("AXISVM_CATALOG", Path.Combine(_workDirectory, "missing.json"));

        // The program must handle the failed start itself, because an exception escaping Main
        // would fail the test here.
        RunProgram();

        Assert.Empty(Directory.GetFiles(".", "section_library_export_*.json"));
    }

    [Fact]
    public void GetLocalizedTableNames_SetsProgramLanguageBack()
    {
        using var connection = Connect();
        connection.Settings.ProgramLanguage = ELanguage.LANGUAGE_HUNGARIAN;

        new AxisVMTableNameProvider(connection, NullLogger<AxisVMTableNameProvider>.Instance).GetLocalizedTableNames();

        Assert.Equal(ELanguage.LANGUAGE_HUNGARIAN, connection.Settings.ProgramLanguage);
    }

    [Fact]
    public void ExtractFromTable_MapsEachProcess()
    {
        using var connection = Connect();
        // A ref argument must be assigned before the call, so it starts as null.
        AxisVMCrossSectionTables? tables = null;
        connection.Catalog.GetAllTables(ref tables);
        var extractor = new CrossSectionExtractor(connection);

        var processes = new[] { 1, 2 }.SelectMany(i =>
        {
            connection.Catalog.GetTableCrossSections(tables![i].Id, out var table);
            return extractor.ExtractFromTable(table, tables.get_FileName(i));
        }).Select(cs => cs.ManufacturingProcess);

        // Together the two tables must yield exactly four sections, and they must come out in this
        // order.
        Assert.Equal([ManufacturingProcess.Rolled, ManufacturingProcess.Welded, ManufacturingProcess.HotFormed, ManufacturingProcess.Other], processes);
    }
}
