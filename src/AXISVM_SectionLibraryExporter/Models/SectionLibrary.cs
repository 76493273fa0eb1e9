/*
 * Holds the data model of the export. A versioned library groups tables by shape, and each table
 * holds its cross-sections and per-language names. A new LibraryVersion defaults to the current
 * version, while Newtonsoft.Json uses the int constructor so a stored number is kept as read.
 */
namespace AXISVM_SectionLibraryExporter.Models;

public class LibraryVersion
{
    public const int CURRENT_VERSION = 2;

    public int VersionNumber { get; set; }

    public LibraryVersion()
    {
        VersionNumber = CURRENT_VERSION;
    }

    [Newtonsoft.Json.JsonConstructor]
    public LibraryVersion(int versionNumber)
    {
        VersionNumber = versionNumber;
    }

    public override string ToString() => VersionNumber.ToString();
}

public class SectionLibrary
{
    public required LibraryVersion Version { get; set; }
    /// <summary>
    /// This property is get-only and set to local time at construction. It cannot be assigned in an
    /// initializer, so it marks when the object was built.
    /// </summary>
    public DateTime ExportDate { get; } = DateTime.Now;
    public required List<SectionShapeGroup> SectionShapeGroups { get; set; } = [];
}

public class SectionShapeGroup
{
    public required Enums.CrossSectionShape Shape { get; set; }
    public required Dictionary<Enums.SupportedLanguage, string> LocalizedNames { get; set; } = [];
    public required List<SectionTable> SectionTables { get; set; } = [];
}

public class SectionTable
{
    public required string TableFileName { get; set; }
    public required Enums.CrossSectionShape Shape { get; set; }
    public required string GeographicalRegion { get; set; }
    public required string Manufacturer { get; set; }
    public required Dictionary<Enums.SupportedLanguage, string> LocalizedTableNames { get; set; } = [];
    public required List<CrossSection> CrossSections { get; set; } = [];
}
