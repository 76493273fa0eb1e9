// Stand-in for AxisVM's COM API (namespace AxisVM): the cross-section catalog, read from the catalog file.
namespace AxisVM;

public interface IAxisVMCatalog
{
    void GetAllTables(ref AxisVMCrossSectionTables? tables);
    void GetTableCrossSections(int tableId, out IAxisVMCrossSectionTable table);
    void GetCrossSection_V154(RTableCrossSectionID id, ref AxisVMCrossSection crossSection);
}

public class AxisVMCatalog : IAxisVMCatalog
{
    internal List<CatalogTable> Tables { get; }
    internal IAxisVMSettings Settings { get; }

    internal AxisVMCatalog(List<CatalogTable> tables, IAxisVMSettings settings)
    {
        Tables = tables;
        Settings = settings;
    }

    public void GetAllTables(ref AxisVMCrossSectionTables? tables) => tables = new AxisVMCrossSectionTables(this);

    public void GetTableCrossSections(int tableId, out IAxisVMCrossSectionTable table) =>
        table = new AxisVMCrossSectionTable(tableId, Tables[tableId - 1].Sections.Count);

    public void GetCrossSection_V154(RTableCrossSectionID id, ref AxisVMCrossSection crossSection) =>
        crossSection = Tables[id.TableId - 1].Sections[id.Index - 1];
}

/// <summary>The catalog file: { "tables": [ ... ] }, enums by name.</summary>
internal class CatalogFile
{
    public List<CatalogTable> Tables { get; set; } = [];
}

internal class CatalogTable
{
    public string FileName { get; set; } = "";
    public string Manufacturer { get; set; } = "";
    public ECrossSectionShapeEx Shape { get; set; }
    public ECrossSectionRegion Region { get; set; }
    public Dictionary<ELanguage, string> Names { get; set; } = [];
    public List<AxisVMCrossSection> Sections { get; set; } = [];
}
