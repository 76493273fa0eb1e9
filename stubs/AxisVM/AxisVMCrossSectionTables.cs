// Stand-in for AxisVM's COM API (namespace AxisVM): section tables and sections, 1-based as in AxisVM.
namespace AxisVM;

public interface IAxisVMCrossSectionTables
{
    int Count { get; }
    RCrossSectionTable this[int index] { get; }
    string get_FileName(int index);
    string get_PrgTableName(int index);
    string get_DocTableName(int index);
    string get_Manufacturer(int index);
}

public record struct RCrossSectionTable(int Id, ECrossSectionShapeEx CrossSectionShape, ECrossSectionRegion CrossSectionRegion);

public class AxisVMCrossSectionTables : IAxisVMCrossSectionTables
{
    private readonly AxisVMCatalog _catalog;

    internal AxisVMCrossSectionTables(AxisVMCatalog catalog) => _catalog = catalog;

    private CatalogTable Table(int index) => _catalog.Tables[index - 1];

    public int Count => _catalog.Tables.Count;
    public RCrossSectionTable this[int index] => new(index, Table(index).Shape, Table(index).Region);
    public string get_FileName(int index) => Table(index).FileName;

    /// <summary>The table's name in the ProgramLanguage that Settings holds.</summary>
    public string get_PrgTableName(int index) => Table(index).Names[_catalog.Settings.ProgramLanguage];

    /// <summary>The documentation follows the program language here.</summary>
    public string get_DocTableName(int index) => get_PrgTableName(index);
    public string get_Manufacturer(int index) => Table(index).Manufacturer;
}

public interface IAxisVMCrossSectionTable
{
    int Count { get; }
    RTableCrossSectionID this[int index] { get; }
}

public record struct RTableCrossSectionID(int TableId, int Index);

public class AxisVMCrossSectionTable(int tableId, int count) : IAxisVMCrossSectionTable
{
    public int Count => count;
    public RTableCrossSectionID this[int index] => new(tableId, index);
}

public class AxisVMCrossSection
{
    public string Name { get; set; } = "";
    public ECrossSectionProcess Process { get; set; }
    public double h { get; set; }
    public double b { get; set; }
    public double tw { get; set; }
    public double tf { get; set; }
    public double aX { get; set; }
    public double Ix { get; set; }
    public double Iy { get; set; }
    public double Iz { get; set; }
}
