/*
 * Builds the SectionTable for one index of the AxisVM tables collection. It fetches that table's
 * cross-sections from the shared connection's catalog by id and converts them with the table's
 * file name. It then reports the document name and section count through the optional callback.
 * Finally it maps shape and region into the export model, dropping the cssr_ prefix from the
 * region name.
 */
using AXISVM_SectionLibraryExporter.Interfaces;
using AXISVM_SectionLibraryExporter.Models;
using AxisVM;

namespace AXISVM_SectionLibraryExporter.Services;

class TableInfoExtractor : ITableInfoExtractor
{
    private readonly ICrossSectionExtractor _crossSectionExtractor;
    private readonly IAxisVMConnectionManager _axisVMConnection;

    /// <summary>
    /// Maps each supported AxisVM shape to the export enum; for example, css_Lipped becomes Pipe
    /// and css_Angular becomes Box. Each of the 19 export shapes appears exactly once.
    /// </summary>
    private readonly Dictionary<ECrossSectionShapeEx, Enums.CrossSectionShape> _supportedShapes = new()
        {
            // Rolled/Processed
            { ECrossSectionShapeEx.css_Rectangular, Enums.CrossSectionShape.Rectangular },
            { ECrossSectionShapeEx.css_Angular, Enums.CrossSectionShape.Box },
            { ECrossSectionShapeEx.css_Round, Enums.CrossSectionShape.Circle },
            { ECrossSectionShapeEx.css_Lipped, Enums.CrossSectionShape.Pipe },
            { ECrossSectionShapeEx.css_I_shaped, Enums.CrossSectionShape.I_shape },
            { ECrossSectionShapeEx.css_WedgedI, Enums.CrossSectionShape.WedgedI },
            { ECrossSectionShapeEx.css_Gurtung, Enums.CrossSectionShape.T_shape },
            { ECrossSectionShapeEx.css_Angle, Enums.CrossSectionShape.L_shape },
            { ECrossSectionShapeEx.css_DoubleAngles, Enums.CrossSectionShape.DoubleL },
            { ECrossSectionShapeEx.css_UShaped, Enums.CrossSectionShape.U_shape },
            { ECrossSectionShapeEx.css_DoubleUClosed, Enums.CrossSectionShape.DoubleUClosed},
            { ECrossSectionShapeEx.css_DoubleUOpened, Enums.CrossSectionShape.DoubleUOpened},
            { ECrossSectionShapeEx.css_CShaped, Enums.CrossSectionShape.C_shape },
            { ECrossSectionShapeEx.css_JShaped, Enums.CrossSectionShape.J_shape },
            { ECrossSectionShapeEx.css_SShaped, Enums.CrossSectionShape.S_shape },
            { ECrossSectionShapeEx.css_ZShaped, Enums.CrossSectionShape.Z_shape },
            
            // Welded
            { ECrossSectionShapeEx.css_HSQ, Enums.CrossSectionShape.HSQ },
            { ECrossSectionShapeEx.css_SFB, Enums.CrossSectionShape.SFB },
            { ECrossSectionShapeEx.css_IFB, Enums.CrossSectionShape.IFB }
        };


    public TableInfoExtractor(ICrossSectionExtractor crossSectionExtractor, IAxisVMConnectionManager axisVMConnection)
    {
        _crossSectionExtractor = crossSectionExtractor;
        _axisVMConnection = axisVMConnection;
    }

    public SectionTable ExtractTableInfo(AxisVM.IAxisVMCrossSectionTables tables, int tableIndex, Dictionary<Enums.SupportedLanguage, string> localizedNames, Action<string, int> progressCallback = null)
    {
        // Supplies the id the catalog needs; the collection is also read by index for names,
        // manufacturer, shape and region.
        var coreTableInfo = tables[tableIndex];

        // Extract Cross Sections
        _axisVMConnection.Catalog.GetTableCrossSections(coreTableInfo.Id, out var crossSectionTable);
        // Both names are read by index and turned to strings. The document name only feeds the
        // progress callback, while the file name is stored as TableFileName and passed to the
        // cross-section extractor.
        var docTableName = tables.get_DocTableName(tableIndex).ToString();
        var fileName = tables.get_FileName(tableIndex).ToString();

        var crossSections = _crossSectionExtractor.ExtractFromTable(crossSectionTable, fileName);

        // Progress is reported before the shape lookup below. A table whose shape is not in the
        // map is therefore still reported, even though building it then throws
        // KeyNotFoundException.
        progressCallback?.Invoke(docTableName, crossSections.Count );


        // Assemble the SectionTable
        return new SectionTable
        {
            TableFileName = fileName,
            LocalizedTableNames = localizedNames,
            Shape = _supportedShapes[tables[tableIndex].CrossSectionShape],
            GeographicalRegion = tables[tableIndex].CrossSectionRegion.ToString().Replace("cssr_", ""),
            Manufacturer = tables.get_Manufacturer(tableIndex).ToString(),
            CrossSections = crossSections
        };
    }
}
