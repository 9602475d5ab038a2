/*
 * Builds MicroStation text and line elements through the COM application object in comApp, and
 * measures text. CreateTextElement is the shared builder: the second GetTextDimensions overload
 * calls it to make a temporary element and measure it, while the first overload measures an
 * existing one. Both measuring overloads set the active text height and width to the element's
 * values before GetTotalTextSize and put the saved values back afterwards.
 */
using Bentley.Interop.MicroStationDGN;
using Bentley.MicroStation.InteropServices;
using Bentley.ECObjects.Instance;

namespace Bentley.topoGRAPH.ObjectCreation
{
    public class CPTGObject
    {
        /// <summary>
        /// Fetched once per instance; every method below reaches the active design file and
        /// settings through it.
        /// </summary>
        Bentley.Interop.MicroStationDGN.Application comApp = Bentley.MicroStation.InteropServices.Utilities.ComApp;
        
        public CPTGObject()
        {
        }
        
        protected Bentley.Interop.MicroStationDGN.TextElement CreateTextElement(string textString, Bentley.Interop.MicroStationDGN.MsdFontType fontType, 
            string fontName, Bentley.Interop.MicroStationDGN.Element textTemplate,
                int textColor, double height, double width, Bentley.Interop.MicroStationDGN.Point3d textPosition,
                    double rotation, Bentley.Interop.MicroStationDGN.MsdTextJustification textJustification)
        {

            Matrix3d rotationMatrix;
            
            // A rotation of exactly 0 gives the identity matrix; any other value becomes a turn
            // about the Z axis, so text is rotated only in the XY plane.
            if (rotation == 0)
                rotationMatrix = comApp.Matrix3dIdentity();
            else
            {
                rotationMatrix = comApp.Matrix3dFromAxisAndRotationAngle(MsdRotationAxis.msdRotationAxisZ, rotation);
                            
            }
            Font font = comApp.ActiveDesignFile.Fonts.Find(fontType,
                fontName, null);
            // If the requested font is not found in the active design file, the MicroStation font
            // INTL_ENGINEERING is used instead.
            if (font == null)
                font = comApp.ActiveDesignFile.Fonts.Find(MsdFontType.msdFontTypeMicroStation, "INTL_ENGINEERING", null);

            TextElement textEl = comApp.CreateTextElement1(textTemplate,
                textString, ref textPosition, ref rotationMatrix);
            // The template supplies the starting properties; these lines then override font, size,
            // colour and justification with the passed values.
            textEl.TextStyle.Font = font;
            textEl.TextStyle.Height = height;
            textEl.TextStyle.Width = width;
            textEl.Color = textColor;
            textEl.TextStyle.Justification = textJustification;

            return textEl;
        }
        protected void GetTextDimensions(TextElement textEl, out double textLength, out double textHeight)
        {
            
            // The active height and width are saved, set to the element's own values while
            // GetTotalTextSize runs, then restored.
            double rememberHeight = comApp.ActiveSettings.TextStyle.Height;
            double rememberWidth = comApp.ActiveSettings.TextStyle.Width;
            comApp.ActiveSettings.TextStyle.Height = textEl.TextStyle.Height;
            comApp.ActiveSettings.TextStyle.Width = textEl.TextStyle.Width;
            string name = textEl.TextStyle.Font.Name;
            double heightTemp = textEl.TextStyle.Height;
            double widthTemp = textEl.TextStyle.Width;
           
            textEl.GetTotalTextSize(out textLength, out textHeight);
            comApp.ActiveSettings.TextStyle.Height = rememberHeight;
            comApp.ActiveSettings.TextStyle.Width = rememberWidth;
        }

        protected void GetTextDimensions(string textString, Bentley.Interop.MicroStationDGN.MsdFontType fontType,
            string fontName, Bentley.Interop.MicroStationDGN.Element textTemplate, 
                int textColor, double height, double width, Bentley.Interop.MicroStationDGN.Point3d textPosition, 
                    double rotation, Bentley.Interop.MicroStationDGN.MsdTextJustification textJustification, 
                        out double textLength, out double textHeight)
        {
            
            double rememberHeight = comApp.ActiveSettings.TextStyle.Height;
            double rememberWidth = comApp.ActiveSettings.TextStyle.Width;
            // Here the active size comes from the arguments rather than an element; the element
            // built below serves only for measuring and is not returned.
            comApp.ActiveSettings.TextStyle.Height = height;
            comApp.ActiveSettings.TextStyle.Width = width;
            TextElement textEl = CreateTextElement(textString, fontType, fontName, textTemplate, 
                textColor, height, width, textPosition, rotation, textJustification);
            textEl.GetTotalTextSize(out textLength, out textHeight);
            comApp.ActiveSettings.TextStyle.Height = rememberHeight;
            comApp.ActiveSettings.TextStyle.Width = rememberWidth;
        }
       
        protected Bentley.Interop.MicroStationDGN.LineElement CreateLineElement(Bentley.Interop.MicroStationDGN.Element lineTemplate, Bentley.Interop.MicroStationDGN.Point3d p1, Bentley.Interop.MicroStationDGN.Point3d p2)
        {
            // The points are passed by ref because the COM call takes them that way; other line
            // properties come from lineTemplate.
            return comApp.CreateLineElement2(lineTemplate,ref p1 ,ref p2);
        }
    }
}
