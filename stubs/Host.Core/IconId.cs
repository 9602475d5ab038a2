// Stand-in for the host program: a kind of value for an icon of the host's icon resources, by id.

namespace Bentley.MicroStation
{
    public enum IconId
    {
        ColorByLevel = 1,
        ColorByCell,
        Dgn__Default_Color__16_,
        EL_LineStyle_Solid,
        EL_LineStyle_Dotted,
        EL_LineStyle_Dashed,
        EL_LineStyle_LongDash,
        EL_LineStyle_Dot_Dash,
        EL_LineStyle_CenterText,
        EL_LineStyle_PhantomText,
        EL_LineStyle_Dash_Triple_Dot,
        EL_LineStyle_LongDash_ShortDash,
        EL_LineStyle_ByLevel,
        EL_LineStyle_ByCell,
        EL_Weight_0 = 100,
    }
}
