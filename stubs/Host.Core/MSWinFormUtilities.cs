// Stand-in for the host program's WinForms controls: the icons that show a line weight or line style.
using Bentley.Internal.MicroStation;

namespace Bentley.MicroStation.WinForms.Controls
{
    public static class MSWinFormUtilities
    {
        /// <summary>The host icon of that name as a bitmap of that size (the stand-in has no icon images: blank).</summary>
        public static System.Drawing.Bitmap GetMSIconFromNameAsBitmap (string iconName, System.Drawing.Size size)
        {
            return new System.Drawing.Bitmap (size.Width, size.Height);
        }

        public static IconId GetIconIdByWeight (int weight)
        {
            return IconId.EL_Weight_0 + weight;
        }

        public static IconId GetIconIdByLineStyle (int lineStyle)
        {
            if ((int)LineStyleID.StyleByLevel == lineStyle)
                return IconId.EL_LineStyle_ByLevel;
            if ((int)LineStyleID.StyleByCell == lineStyle)
                return IconId.EL_LineStyle_ByCell;
            if (lineStyle >= 0 && lineStyle <= 7)
                return IconId.EL_LineStyle_Solid + lineStyle;
            return IconId.EL_LineStyle_LongDash;
        }
    }
}
