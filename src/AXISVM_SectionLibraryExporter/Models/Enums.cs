using System.ComponentModel;

namespace AXISVM_SectionLibraryExporter.Models;

/// <summary>
/// Contains all enumeration types used throughout the section library
/// </summary>
public class Enums
{
    /// <summary>
    /// Defines all supported cross-section shapes for structural steel sections
    /// </summary>
    public enum CrossSectionShape
    {
        // Basic Rectangular
        Rectangular,

        // Standard Shapes
        Box,
        /// <summary>
        /// The numbering is implicit, so inserting or reordering members shifts the integer values
        /// of all later shapes.
        /// </summary>
        Circle,
        Pipe,

        I_shape,

        WedgedI,

        T_shape, //"Gurt" is t_Shape

        L_shape,

        DoubleL,

        U_shape,

        DoubleUClosed,

        DoubleUOpened,

        C_shape,

        J_shape,

        S_shape,

        Z_shape,

        // Welded Shapes
        HSQ,
        SFB,
        IFB
    }

    /// <summary>
    /// Description holds the display text, so ColdFormed displays as "Cold Formed".
    /// </summary>
    public enum ManufacturingProcess
    {
        [Description("Rolled")]
        Rolled,
        [Description("Welded")]
        Welded,
        [Description("Cold Formed")]
        ColdFormed,
        [Description("Hot Formed")]
        HotFormed,
        [Description("Other")]
        Other
    }

    /// <summary>
    /// Every language is expected for each shape in shape_translations.json; a gap only logs a
    /// warning.
    /// </summary>
    public enum SupportedLanguage
    {
        Brazilian,
        Dutch,
        English,
        French,
        German,
        Hungarian,
        Italian,
        Polish,
        Romanian
    }

}
