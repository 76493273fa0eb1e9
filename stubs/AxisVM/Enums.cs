// Stand-in for AxisVM's COM API (namespace AxisVM): the enumerations the exporter uses.
namespace AxisVM;

public enum ELongBoolean { B_FALSE, B_TRUE }

public enum ELanguage
{
    LANGUAGE_BRAZILIAN, LANGUAGE_DUTCH, LANGUAGE_ENGLISH, LANGUAGE_FRENCH, LANGUAGE_GERMAN,
    LANGUAGE_HUNGARIAN, LANGUAGE_ITALIAN, LANGUAGE_POLISH, LANGUAGE_ROMANIAN
}

public enum ECrossSectionProcess { XC_ROLLED, XC_SOLDED, XC_HOTFORMED, XC_OTHER }

public enum ECrossSectionShapeEx
{
    css_Rectangular, css_Angular, css_Round, css_Lipped, css_I_shaped, css_WedgedI, css_Gurtung,
    css_Angle, css_DoubleAngles, css_UShaped, css_DoubleUClosed, css_DoubleUOpened, css_CShaped,
    css_JShaped, css_SShaped, css_ZShaped, css_HSQ, css_SFB, css_IFB, css_Other
}

public enum ECrossSectionRegion { cssr_Europe, cssr_America, cssr_Asia, cssr_Other }
