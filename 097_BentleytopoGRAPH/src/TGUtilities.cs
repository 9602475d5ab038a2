/*
 * Gathers static helpers that sit between topoGRAPH's drawing documents and the MicroStation COM
 * and internal APIs. They create points and text, measure text, split line and arc elements, chain
 * boundary elements, find a chain's orientation and area, rebuild lot blocks from stored element
 * data, and format numbers and angles with a '.' decimal separator. Most methods go through the
 * shared static comApp handle, and several also look up the current drawing through
 * AppCfg.Instance.CurrentProjectDoc or a model through TGApplication's model manager. Chaining is
 * a pipeline: CreateComplexStringElement feeds bound elements to AddElementToSequence, holds back
 * those that do not yet link, and retries them with AddPendingToSequence. GetTraverseSense and
 * GetElementSequenceArea then read such ordered lists. Many helpers change the elements they are
 * given in place, by reversing their direction or flattening their vertices, so callers see those
 * changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SysaNix;
using TortaTix;
using TortaTix.Point;
using TortaTix.BasicObjects;
using CPGraphic.Style;
using CPGraphic.Document;
using Bentley.topoGRAPH.Core;
using System.IO;
using TortaTix.GeoReferencing;
using Bentley.topoGRAPH.Support;
using CPGraphic.Document.Settings;
using Bentley.topoGRAPH.ObjectCreation;
using TortaTix.General;
using BMU = Bentley.MicroStation.InteropServices.Utilities;
using Bentley.Interop.MicroStationDGN;
using Bentley.topoGRAPH.COGO;
using Bentley.Internal.MicroStation;
using LTE = Bentley.Internal.MicroStation.Elements;
using BE = Bentley.Internal.MicroStation.Elements;
using Bentley.topoGRAPH.LotPlan;

namespace Bentley.topoGRAPH
{
    /// <summary>
    /// Every member is static and is called directly on the class; the only stored state is the
    /// comApp field.
    /// </summary>
    static class TGUtilities
    {


        /// <summary>
        /// Create a common point with SmartLine style (PointElementSettings and PointDescription) and add the
        /// respective PointElement to the design file.
        /// </summary>
        /// <param name="graphDoc"></param>
        /// <param name="pointName"></param>
        /// <param name="cpP3d"></param>
        /// <param name="pointDescription"></param>
        /// <returns></returns>
        public static CPTGPoint CreateCustomTGPoint(CPGraphDoc graphDoc, string pointName, CPPoint3D cpP3d, string pointDescription = "")
        {
            // The application singleton supplies the model manager. The model is found by the
            // drawing's ModelID and is needed both to build the point object and to create the
            // point in the design file.
            TGApplication tgApp = TGApplication.GetInstanceAs<TGApplication>();
            ITGModel iModel = tgApp.ModelManager.FindModel(graphDoc.ModelID);
            // An empty name is replaced by the drawing's running point counter, which is read
            // before the increment. With the counter at 17, the point is named "17" and the
            // counter moves to 18.
            if (pointName == "")
                pointName = (graphDoc.PointNumberCounter++).ToString();

            // The drawing's current point style decides how the point looks. It is converted to
            // element settings here, and its name is stored on the point object below.
            CPStylePointStyle customPointStyle = (CPStylePointStyle)graphDoc.Settings.DrawingSettings.StyleCollection.GetCurrentStyle(StyleType.PointStyle);
            Bentley.topoGRAPH.Support.PointElementSettings pointElementSettings = customPointStyle.ToPointElementSettings();
            CPPoint point = new CPPoint(cpP3d);
            PointElementData pointElementData = new PointElementData
            {
                X = point.Origin.X,
                Y = point.Origin.Y,
                Z = point.Origin.Z,
                Name = pointName,
                Description = pointDescription
            };
            // The drawing given to the point object is looked up again from the model reference ID
            // rather than taken from graphDoc directly.
            CPTGPoint tgPoint = new CPTGPoint( AppCfg.Instance.CurrentProjectDoc.GetDrawing(iModel.GetModelReference().ID) ,
                                                    point, pointElementSettings, pointElementData, iModel, customPointStyle.Name);

            // The point is created in the design file through COGOUtil before DrawPoint runs. It
            // uses the same coordinates, as a COM Point3d, and the same style.
            COGOUtil.CreateCustomPoint(iModel, tgPoint, comApp.Point3dFromXYZ(cpP3d.X, cpP3d.Y, cpP3d.Z), customPointStyle);

            tgPoint.DrawPoint();

            return tgPoint;

        }


        /// <summary>
        /// Builds a text element at textPosition with an explicit font, colour, height, width and
        /// justification. The element is returned to the caller and is not added to a model here.
        /// </summary>
        public static Bentley.Interop.MicroStationDGN.TextElement CreateTextElement(string textString, Bentley.Interop.MicroStationDGN.MsdFontType fontType, string fontName,
                Bentley.Interop.MicroStationDGN.Element textTemplate, int textColor, double height, double width, Bentley.Interop.MicroStationDGN.Point3d textPosition, double rotation,
             Bentley.Interop.MicroStationDGN.MsdTextJustification textJustification, Bentley.Interop.MicroStationDGN.Level level = null)
        {
            Bentley.Interop.MicroStationDGN.Matrix3d matrix;

            // A zero rotation uses the identity matrix. Any other value rotates about the Z axis,
            // so the text stays in the XY plane.
            if (rotation == 0)
                matrix = comApp.Matrix3dIdentity();
            else
                matrix = comApp.Matrix3dFromAxisAndRotationAngle(MsdRotationAxis.msdAxisZ, rotation);


            // The font is looked up by type and name in the active design file. When it is not
            // found, a fixed TrueType font name is tried instead.
            Bentley.Interop.MicroStationDGN.Font font = comApp.ActiveDesignFile.Fonts.Find(fontType, fontName, null);

            if (font == null)
                font = comApp.ActiveDesignFile.Fonts.Find(MsdFontType.msdFontTypeWindowsTrueType, "INTL_ENGINEERINGi", null);


            // textTemplate may supply the remaining symbology. The explicit style values set next
            // then override font, height, width, colour and justification.
            Bentley.Interop.MicroStationDGN.TextElement textElement = comApp.CreateTextElement1(textTemplate, textString, ref textPosition, ref matrix);

            textElement.TextStyle.Font = font;
            textElement.TextStyle.Height = height;
            textElement.TextStyle.Width = width;
            textElement.Color = textColor;
            textElement.TextStyle.Justification = textJustification;

            // This check reads the font actually assigned, which may be the fallback, not the
            // requested fontType. For MicroStation and SHX fonts every degree sign is replaced
            // with a caret, so "45°30" becomes "45^30".
            if (textElement.TextStyle.Font.Type == MsdFontType.msdFontTypeMicroStation ||
                   textElement.TextStyle.Font.Type == MsdFontType.msdFontTypeSHX)
            {
                textElement.Text = textString.Replace('°', '^');
            }
      


            // A null level leaves the level the element was created with.
            if (level != null)
                textElement.Level = level;

            return textElement;



        }

        /// <summary>
        /// Lighter overload that sets no font, size or colour, so those come from the template or
        /// from creation. It handles only justification, the degree sign and the level.
        /// </summary>
        public static Bentley.Interop.MicroStationDGN.TextElement CreateTextElement(string textString, Bentley.Interop.MicroStationDGN.MsdFontType fontType, 
            Bentley.Interop.MicroStationDGN.Element textTemplate, Bentley.Interop.MicroStationDGN.Point3d textPosition, double rotation,
         Bentley.Interop.MicroStationDGN.MsdTextJustification textJustification, Bentley.Interop.MicroStationDGN.Level level = null)
        {
            Bentley.Interop.MicroStationDGN.Matrix3d matrix;

            if (rotation == 0)
                matrix = comApp.Matrix3dIdentity();
            else
                matrix = comApp.Matrix3dFromAxisAndRotationAngle(MsdRotationAxis.msdAxisZ, rotation);


            Bentley.Interop.MicroStationDGN.TextElement textElement = comApp.CreateTextElement1(textTemplate, textString, ref textPosition, ref matrix);

            textElement.TextStyle.Justification = textJustification;

            // Unlike the overload above, this test uses the requested fontType parameter, because
            // no font is assigned to the element here.
            if (fontType == Bentley.Interop.MicroStationDGN.MsdFontType.msdFontTypeMicroStation ||
                fontType == Bentley.Interop.MicroStationDGN.MsdFontType.msdFontTypeSHX)
            {
                textElement.Text = textString.Replace('°', '^');
            }

            if (level != null)
                textElement.Level = level;

            return textElement;
        }


        /// <summary>
        /// Copies font, height, width and colour from the given text style onto a new element
        /// created without a template. Justification and the optional level are also set, but the
        /// degree sign is left unchanged whatever the font.
        /// </summary>
        public static Bentley.Interop.MicroStationDGN.TextElement CreateTextElementWithTextStyle(string textString, Bentley.Interop.MicroStationDGN.TextStyle ts, Bentley.Interop.MicroStationDGN.Point3d textPosition,
        double rotation, Bentley.Interop.MicroStationDGN.MsdTextJustification textJustification, Bentley.Interop.MicroStationDGN.Level level = null)
        {
            Bentley.Interop.MicroStationDGN.Matrix3d matrix;

            if (rotation == 0)
                matrix = comApp.Matrix3dIdentity();
            else
                matrix = comApp.Matrix3dFromAxisAndRotationAngle(MsdRotationAxis.msdAxisZ, rotation);


            Bentley.Interop.MicroStationDGN.TextElement textElement = comApp.CreateTextElement1(null, textString, ref textPosition, ref matrix);

            textElement.TextStyle.Font = ts.Font;
            textElement.TextStyle.Height = ts.Height;
            textElement.TextStyle.Width = ts.Width;
            textElement.Color = ts.Color;
            textElement.TextStyle.Justification = textJustification;

            if (level != null)
                textElement.Level = level;

            return textElement;
        }


        /// <summary>
        /// Measures the full size of a text element's text. The active text style is switched to
        /// the element's height, width, font and justification for the call and restored right
        /// after, so the active settings end up as they were.
        /// </summary>
        public static void GetTextDimensions(Bentley.Interop.MicroStationDGN.TextElement textEl, out double textLength, out double textHeight)
        {
            // Saves the four active settings that are overwritten below, so they can be put back
            // after measuring.
            double th = comApp.ActiveSettings.TextStyle.Height;
            double tw = comApp.ActiveSettings.TextStyle.Width;
            Bentley.Interop.MicroStationDGN.Font font = comApp.ActiveSettings.TextStyle.Font;
            Bentley.Interop.MicroStationDGN.MsdTextJustification justi = comApp.ActiveSettings.TextStyle.Justification;

            comApp.ActiveSettings.TextStyle.Height = textEl.TextStyle.Height;
            comApp.ActiveSettings.TextStyle.Width = textEl.TextStyle.Width;
            comApp.ActiveSettings.TextStyle.Font = textEl.TextStyle.Font;
            comApp.ActiveSettings.TextStyle.Justification = textEl.TextStyle.Justification;
            // The out values come straight from GetTotalTextSize while the active style matches
            // the element.
            textEl.GetTotalTextSize(out textLength, out textHeight);

            comApp.ActiveSettings.TextStyle.Height = th;
            comApp.ActiveSettings.TextStyle.Width = tw;
            comApp.ActiveSettings.TextStyle.Font = font;
            comApp.ActiveSettings.TextStyle.Justification = justi;
        }

        /// <summary>
        /// Returns a new single-segment line covering the segment of a line or line string nearest
        /// the cursor. A plain two-point line skips the search and uses segment 0, its only
        /// segment.
        /// </summary>
        public static Bentley.Interop.MicroStationDGN.Element GetCursorLineFromLineElement(Bentley.Interop.MicroStationDGN.Element selectedElement,
            Bentley.Interop.MicroStationDGN.Point3d cursorPoint)
        {
            int index = 0;

            Bentley.Interop.MicroStationDGN.LineElement curLineEle = selectedElement.AsLineElement();
            if (curLineEle.VerticesCount > 2)
            {
                index = curLineEle.GetClosestSegment(ref cursorPoint);
            }

            // Segment indices start at 0 while get_Vertex starts at 1, hence the +1. For example,
            // closest segment 2 gives vertices 3 and 4 as its start and end.
            int nextIndex = index + 1;

            Bentley.Interop.MicroStationDGN.Point3d startVertex = curLineEle.get_Vertex(index + 1);
            Bentley.Interop.MicroStationDGN.Point3d endVertex = curLineEle.get_Vertex(nextIndex + 1);
            Bentley.Interop.MicroStationDGN.LineElement aux = comApp.CreateLineElement2(null, ref startVertex, ref endVertex);

            return aux;

        }

        /// <summary>
        /// Reverse an element sequence (only chainable ones)
        /// if the last element is just one chainelement object
        /// return it reversed
        /// </summary>
        /// <param name="rcvSequence"></param>
        /// <returns></returns>
        public static void ReverseTraverseSense(ref List<Element> rcvSequence)
        {
            // Works on a copy so the list can be cleared and refilled. The first element stays
            // first and the rest are appended from last to second, each reversed in place: A, B,
            // C, D becomes A', D', C', B', the same loop walked the other way from the same start.
            // The list must hold at least one element, since tmp[0] is read unconditionally.
            List<Element> tmp = new List<Element>(rcvSequence);

            rcvSequence.Clear();

            Element curElement = tmp[0];
            curElement.AsChainableElement().Reverse();
            rcvSequence.Add(curElement);

            for (int i = tmp.Count - 1;  i > 0; --i)
            {
                curElement = tmp[i];
                curElement.AsChainableElement().Reverse();
                rcvSequence.Add(curElement);
            }
        }

        /// <summary>
        /// Searches the first lot plan of the drawing for a lot whose ElementId equals eleId, and
        /// the first match in block-then-lot order wins. On a match the block and lot positions
        /// come back through the ref parameters; otherwise both are set to -1 and false is
        /// returned.
        /// </summary>
        public static bool IsLotElement(Bentley.Internal.MicroStation.ModelReference modelReference, ulong eleId, ref int blockIdx, ref int lotIdx)
        {
            
            CPGraphDoc graphDoc = AppCfg.Instance.CurrentProjectDoc.GetDrawing(modelReference.ID);

            CPLotBlockCollection lbc = graphDoc.LotPlans[0].Blocks;

            for (int i = 0; i < lbc.Count; i++)
            {
                CPLotBlock lb = lbc[i];
                for (int j = 0; j < lb.Lots.Count; ++j)
                {
                    CPLot lot = lb.Lots[j];
                    if (lot.ElementId == eleId)
                    {
                        blockIdx = i;
                        lotIdx = j;
                        return true;
                    }
                }

            }
            blockIdx = -1;
            lotIdx = -1;
            return false;
        }

        /// <summary>
        /// Removes the lot at the given positions from the first lot plan, as found by
        /// IsLotElement. Both indices must be in range, so the -1 values from a failed search must
        /// not be passed here.
        /// </summary>
        public static void HandleLotDelete(Bentley.Internal.MicroStation.ModelReference modelReference, int blockIdx, int lotIdx)
        {
            CPGraphDoc graphDoc = AppCfg.Instance.CurrentProjectDoc.GetDrawing(modelReference.ID);

            graphDoc.LotPlans[0].Blocks[blockIdx].Lots.RemoveAt(lotIdx);

        }

        /// <summary>
        /// Rebuilds the first lot plan's blocks from the construction data stored on each lot
        /// element of the model, which is found by the drawing's name. Each lot carries its block
        /// index, and blocks are created on demand so that a block's position in the list matches
        /// that index.
        /// </summary>
        public static void BuildLotBlocksFromXAttributes(CPGraphDoc graphDoc)
        {
            ITGModel iModel = TGApplication.GetInstanceAs<TGApplication>().ModelManager.FindModel(graphDoc.Name);
            List<ulong> tgLots = iModel.Elements.GetAllTgLots();
            foreach (ulong id in tgLots)
            {
                // The element's stored bytes are read into a CPTGLot, whose Lot holds the block
                // index and block name used below.
                byte[] bytes = TGXAttribute.ReadConstructionData(iModel, id);
                CPTGLot tgLot = new CPTGLot();
                tgLot.ReadFromMemory(bytes);

                int blocksCount = graphDoc.LotPlans[0].Blocks.Count;
                int bloxIdx = tgLot.Lot.BlockIdx;
                CPLotBlock lotBlock = null;
                // A block already at that index is reused. If it was made as a placeholder for an
                // earlier lot, it now receives its real name.
                if (bloxIdx < blocksCount)
                {
                    lotBlock = graphDoc.LotPlans[0].Blocks[bloxIdx];
                    if (lotBlock.Name == "§_placeHolder_§")
                    {
                        lotBlock.Name = tgLot.Lot.BlockName;
                    }
                }
                else
                {
                    // Missing blocks are filled with placeholders. For example, with 2 blocks and
                    // a lot at block index 4, placeholders go at 2 and 3 and the new named block
                    // at 4; a later lot with index 3 then renames the placeholder at 3.
                    for (int i = blocksCount; i < bloxIdx; ++i)
                    {
                        CPLotBlock auxLotBlox = new CPLotBlock("§_placeHolder_§", "");
                        graphDoc.LotPlans[0].Blocks.Add(auxLotBlox);
                    }
                    lotBlock = new CPLotBlock(tgLot.Lot.BlockName, "");
                    graphDoc.LotPlans[0].Blocks.Add(lotBlock);
                }

                lotBlock.Lots.Add(tgLot.Lot);

            }
        }

        /// <summary>
        /// Returns the names, without extension, of files in path that match pattern, without
        /// searching subfolders. Any exception is written to the console and the list gathered so
        /// far is returned, which is empty if the directory listing itself failed.
        /// </summary>
        public static List<string> GetFileNames(string path, string pattern)
        {
            List<string> lst = new List<string>();
            try
            {
                string[] files = Directory.GetFiles(path, pattern);
                if (files.Length > 0)
                {
                    foreach (string file in files)
                    {
                        FileInfo fileInfo = new FileInfo(file);
                        lst.Add(Path.GetFileNameWithoutExtension(fileInfo.Name));
                    }
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine("TGUtilities.GetFileNames() - " + e.Message);
            }
            return lst;
        }

#region Microstation Elements Methods

        /// <summary>
        /// Set Text element the style given TextStyleName
        /// </summary>
        /// <param name="elementId"></param>
        /// <param name="currentModel"></param>
        /// <param name="textStyleName"></param>
        public static void SetTextStyle(long elementId, ITGModel currentModel, string textStyleName)
        {
            // The element is fetched by ID from the model's reference and treated as internal
            // Text.
            Bentley.Internal.MicroStation.Elements.Text txt = Bentley.Internal.MicroStation.Elements.Element.FromElementID((ulong)elementId,
                                                currentModel.GetModelReference().DgnModelRefIntPtr) as Bentley.Internal.MicroStation.Elements.Text;

            // An empty style name, or one not found in the active design file, leaves the
            // element's style untouched.
            if (textStyleName != "")
            {
                Bentley.Interop.MicroStationDGN.TextStyle stl = TextStyleHelper.GetTextStyle(comApp.ActiveDesignFile, textStyleName);
                if (stl != null)
                {
                    txt.SetTextStyleByID((uint)stl.ID);
                }
            }
        }

        /// <summary>
        /// Set the template of a Element with this elementId
        /// </summary>
        /// <param name="elementId"></param>
        /// <param name="currentModel"></param>
        /// <param name="lineTemplateName"></param>
        public static void SetElementTemplate(long elementId, ITGModel currentModel, string lineTemplateName)
        {
            // Fetches the element by ID from the model's reference and passes it, with the
            // template name, to TGTemplateHelper.
            Bentley.Internal.MicroStation.Elements.Element ele = Bentley.Internal.MicroStation.Elements.Element.FromElementID((ulong)elementId,
                                                currentModel.GetModelReference().DgnModelRefIntPtr);
            TGTemplateHelper.AttachAndApplyToIndividualElement(lineTemplateName, ele);
        }

        /// <summary>
        /// Find a PointElement by coordinates and return its Name
        /// </summary>
        /// <param name="p3d"></param>
        /// <returns></returns>
        public static string GetPointName(Point3d p3d)
        {
            // Converts the COM point and defers to the CPPoint3D overload.
            return GetPointName(p3d.ToCPPoint3D());
        }

        /// <summary>
        /// Find a PointElement by CPPoint3D and return its Name
        /// </summary>
        /// <param name="p3d"></param>
        /// <returns></returns>
        public static string GetPointName(CPPoint3D p3d)
        {
            string ret = "";
            // The search runs in the project's current model, not in a model passed in.
            ITGModel iModel = TGApplication.GetInstanceAs<TGApplication>().ProjectControl.CurrentModel;
            ITGElements iElements = iModel as ITGElements;
            // Searches within 0.002 of the given point. An ID of -1 means no point was found and
            // gives an empty name.
            int pEleId = iElements.GetClosestPointElement(p3d, 0.002);
            if (pEleId != -1)
            {
                // The point's stored construction data gives the ID of its separate name text
                // element. That text, read from the active model reference, is the name returned.
                CPTGPoint pt = TGXAttribute.ReadConstructionDataIntoObject<CPTGPoint>(iModel, (ulong)pEleId);
                TextElement te = comApp.ActiveModelReference.GetElementByID((long)pt.NameElementId) as TextElement;
                ret = te.Text;
            }

            return ret;
        }



#endregion

#region Just Formatting Methods:

        /// <summary>
        /// Format a double number up to Topo Precision setting
        /// </summary>
        /// <param name="value"></param>
        /// <param name="nPrec"></param>
        /// <returns></returns>
        public static string GetDimensionString(double value, int nPrec) {

            // Builds a format with nPrec decimal places: 3 gives "{0:0.000}", so 12.3456 prints
            // "12.346". The custom NumberFormatInfo fixes the separator to '.' whatever the
            // current culture.
            string format = "{0:0." + new string('0', nPrec) + "}";
            System.Globalization.NumberFormatInfo decimalSep = new System.Globalization.NumberFormatInfo();
            decimalSep.NumberDecimalSeparator = ".";

            // Positive infinity yields an empty string, which GetFormatedM2Area uses to skip its
            // unit suffix.
            if (value == double.PositiveInfinity)
                return "";
            return String.Format(decimalSep, format, value);
        }

        /// <summary>
        /// Return M2 Area formatted with a precision. If input value is infinite return empty string
        /// </summary>
        /// <param name="areaVal"></param>
        /// <param name="precision"></param>
        /// <returns></returns>
        public static string GetFormatedM2Area(double areaVal, int precision) 
        {
            // For example, 150.27 with precision 1 gives "150.3 m2.".
            string ret = GetDimensionString(areaVal, precision);
            if (ret.Length == 0)
                return ret;
            return ret + " m2.";
        }

        /// <summary>
        /// Both overloads defer to CPAzimuth.ToString; the second passes the precision type's
        /// numeric value as the precision.
        /// </summary>
        public static string GetFormattedAzimuth(CPAzimuth azim, int precision, AngularUnit unit)
        {
            return azim.ToString(precision, unit);
        }

        public static string GetFormattedAzimuth(CPAzimuth azim, AziPrecisionType type)
        {
            return azim.ToString((int)type);
        }

        public static string GetFormattedDistance(double dist, int precision)
        {
            // Same fixed '.' formatting as GetDimensionString, but with no infinity check.
            string format = "{0:0." + new string('0', precision) + "}";
            System.Globalization.NumberFormatInfo decimalSep = new System.Globalization.NumberFormatInfo();
            decimalSep.NumberDecimalSeparator = ".";

            return String.Format(decimalSep, format, dist);
        }

        public static string GetFormattedUTMCoord(double coordVal, int precision)
        {
            // Formats a UTM coordinate exactly as GetFormattedDistance formats a distance.
            string format = "{0:0." + new string('0', precision) + "}";
            System.Globalization.NumberFormatInfo decimalSep = new System.Globalization.NumberFormatInfo();
            decimalSep.NumberDecimalSeparator = ".";

            return String.Format(decimalSep, format, coordVal);
        }


        /// <summary>
        /// Turns a signed angle into an unsigned degree string plus a hemisphere letter. With ch
        /// set to 'E' the sign picks " S" or " N"; any other ch picks " W" or " E". Radian is
        /// replaced by its absolute value before formatting.
        /// </summary>
        public static string GetFormattedGeodeticCoord(CPAngle coordVal, char ch, int precision)
        {
            string stuff = "";
            string format = "";
            if (ch == 'E')
            {
                // The sign has to be read before Radian is made absolute on the next line, or
                // every value would look positive.
                stuff = coordVal.Radian < 0 ? " S" : " N";
                coordVal.Radian = Math.Abs(coordVal.Radian);
                format = coordVal.ToString(precision, AngularUnit.Degree);
            }
            else
            {
                stuff = coordVal.Radian < 0 ? " W" : " E";
                coordVal.Radian = Math.Abs(coordVal.Radian);
                format = coordVal.ToString(precision, AngularUnit.Degree);
            }

            return format + stuff;
        }

        /// <summary>
        /// Uses the same sign handling as above, but the sign becomes a leading "-" instead of a
        /// letter. Each degree, minute and second mark in the formatted text is then replaced with
        /// ", ".
        /// </summary>
        public static string GetFormattedGeodeticCoord1(CPAngle coordVal, char ch, int precision)
        {
            string stuff = "";
            string format = "";
            if (ch == 'E')
            {
                // As above, the sign is captured before the absolute value overwrites Radian.
                stuff = coordVal.Radian < 0 ? "-" : "";
                coordVal.Radian = Math.Abs(coordVal.Radian);
                format = coordVal.ToString(precision, AngularUnit.Degree);
            }
            else
            {
                stuff = coordVal.Radian < 0 ? "-" : "";
                coordVal.Radian = Math.Abs(coordVal.Radian);
                format = coordVal.ToString(precision, AngularUnit.Degree);
            }

            format = format.Replace("°", ", ");
            format = format.Replace("\'", ", ");
            format = format.Replace("\"", ", ");

            return stuff + format;
        }

#endregion

        /// <summary>
        /// Shared COM application handle, taken once when the class is first used. Most helpers
        /// here call through it.
        /// </summary>
        private static Bentley.Interop.MicroStationDGN.Application comApp = MicroStation.InteropServices.Utilities.ComApp;

        public static Bentley.Interop.MicroStationDGN.LineStyle GetLineStyle(CPGraphDoc drawDoc, string name, Bentley.Interop.MicroStationDGN.Level level)
        {
            RgbColorValue rgbColor = new RgbColorValue();
            Weight weight = new Weight();
            ITGModel model = Bentley.topoGRAPH.Core.TGApplicationBase.GetInstanceAs<TGApplication>().ModelManager.FindModel(drawDoc.Name);
            Bentley.Internal.MicroStation.LineStyle lineStyle_TG = new Bentley.Internal.MicroStation.LineStyle(model.GetModelReference(), "0");
            Bentley.Internal.MicroStation.Level level_TG = new Bentley.Internal.MicroStation.Level(model.GetModelReference());

            TGTemplateHelper.GetTGElementTemplateParams(name, model.GetModelReference(), out rgbColor, lineStyle_TG, out weight, level_TG);

            return null;

        }
        
        /// <summary>
        /// Returns the first line style in the active design file whose name equals name exactly
        /// (case-sensitive), or null when none does.
        /// </summary>
        public static Bentley.Interop.MicroStationDGN.LineStyle GetLineStyleByName(string name)
        {
            foreach (Bentley.Interop.MicroStationDGN.LineStyle lineStyleCurrent in comApp.ActiveDesignFile.LineStyles)
            {
                if (lineStyleCurrent.Name == name)
                {
                    return lineStyleCurrent;
                }
            }
            return null;

        }

        /// <summary>
        /// Gathers the drawing's sheet styles. A null style collection gives an empty list, and the
        /// type test below keeps only SheetStyle entries before the cast.
        /// </summary>
        public static List<CPStyleSheetStyle> ReadSheetStyles(CPGraphDoc CurrentDrawingDoc)
        {
            List<CPStyleSheetStyle> ret = new List<CPStyleSheetStyle>() { };
            if (CurrentDrawingDoc.Settings.DrawingSettings.StyleCollection != null)
            {
                List<CPStyle> styles = CurrentDrawingDoc.Settings.DrawingSettings.StyleCollection.GetStyleCollection(CPGraphic.Style.StyleType.SheetStyle);
                foreach (CPStyle style in styles)
                {
                    if (style.StyleType == StyleType.SheetStyle)
                    {
                        ret.Add((CPStyleSheetStyle)style);
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Reads the object type recorded in the element's stored attribute data, in the model
        /// found by the drawing's name.
        /// </summary>
        public static CPGraphic.GraphObject.GraphType GetTGObjectType(CPGraphDoc graphDoc, Bentley.Interop.MicroStationDGN.Element element)
        {
        
            ITGModel model = TGApplication.GetInstanceAs<TGApplication>().ModelManager.FindModel(graphDoc.Name);
            CPGraphic.GraphObject.GraphType type = TGXAttribute.ReadTypeElement(model, (ulong)element.ID);

            return type;
        }

        /// <summary>
        /// Traverse is BUILD from all the element in a given bound collection
        /// So we know the elements in the ECParcel
        /// </summary>
        /// <param name="bounds"></param>
        /// <returns></returns>
        public static ParcelSense GetTraverseSense(CPBoundElementCollection bounds)
        {
            // Looks up each bound's element in the active model reference. An ElementID of 0 stops
            // the walk at once with Invalid, before any lookup.
            List<Element> lst = new List<Element>();

            foreach (CPBoundElement bound in bounds)
            {
                if (bound.ElementID == 0)
                    return ParcelSense.Invalid;
                Element ele = comApp.ActiveModelReference.GetElementByID((long)bound.ElementID);
                lst.Add(ele);
            }
            return GetTraverseSense(lst);
        }

        /// <summary>
        /// Decides whether a closed chain of elements runs clockwise or counter-clockwise, using
        /// only X and Y, from a list of its vertices. The vertex list it builds must not end up
        /// empty.
        /// </summary>
        public static ParcelSense GetTraverseSense(List<Element> elementList)
        {
            double sizeX, sizeY;

            List<Point3d> traverseVertices = new List<Point3d>();


            // A single shape or line string is read directly. Any other single element is sampled
            // as a chainable element below.
            if (elementList.Count == 1 && (elementList[0] is ShapeElement || elementList[0] is LineElement))
            {
                Element element = elementList[0];
                if (element is ShapeElement)
                {
                    ShapeElement se = element as ShapeElement;
                    for (int i = 0; i < se.VerticesCount; ++i)
                        traverseVertices.Add(se.get_Vertex(i + 1));
                }
                if (element is LineElement)
                {
                    LineElement le = element as LineElement;
                    for (int i = 0; i < le.VerticesCount; ++i)
                        traverseVertices.Add(le.get_Vertex(i + 1));

                }
            }
            else
            {
                // For several elements, or a single element that is neither a shape nor a line,
                // points from each element are appended in list order. The elements therefore need
                // to be chained end to start already, as AddElementToSequence leaves them.
                Application app = MicroStation.InteropServices.Utilities.ComApp;
                Point3d lastEndPoint = app.Point3dFromXYZ(double.PositiveInfinity, double.PositiveInfinity, 0.0);

                for (int i = 0; i < elementList.Count; ++i)
                {
                    Element tmpElement = elementList[i];

                    List<Point3d> curPointList = new List<Point3d>(); ;
                    if (tmpElement is LineElement)
                    {
                        LineElement le = tmpElement as LineElement;
                        // Line strings contribute their vertices as they are.
                        curPointList = le.GetVertices().ToList();
                    }
                    else
                    {
                        // chainable element, sample points along it up to its end point
                        ChainableElement curChainEle = tmpElement.AsChainableElement();
                        double length = curChainEle.Length;
                        // Other chainable elements, such as arcs, are sampled every 1.0 unit of
                        // length from their start, followed by their end point. An arc 2.5 long
                        // gives points at 0, 1 and 2 and then its end.
                        for (double dw = 0.0; dw < length; ++dw)
                        {
                            curPointList.Add(curChainEle.PointAtDistance(dw));
                        }
                        curPointList.Add(curChainEle.EndPoint);
                    }


                    if (curPointList != null)
                    {
                        // Once at least two vertices are collected, a start point within squared
                        // XY distance 0.00001 of the last vertex is dropped so the joint is not
                        // repeated.
                        if (traverseVertices.Count > 1)
                        {
                            Point3d firstPoint = curPointList[0];
                            Point3d lastPoint = traverseVertices[traverseVertices.Count - 1];
                            if (app.Point3dDistanceSquaredXY(ref firstPoint, ref lastPoint) < 0.00001)
                                curPointList.RemoveAt(0);
                        }
                        traverseVertices.AddRange(curPointList);
                        lastEndPoint = curPointList[curPointList.Count - 1];
                    }

                }

                // The last end point is added once more. A repeated point adds a zero term to the
                // sum below, so it does not change the result.
                if (lastEndPoint.IsValid())
                    traverseVertices.Add(lastEndPoint);
            }


            sizeY = 0.0;

            int traverseSize = traverseVertices.Count;
            // The polygon is closed by repeating the first vertex when the last one differs from
            // it in X or Y.
            if ((traverseVertices[0].X != traverseVertices[traverseSize - 1].X) || (traverseVertices[0].Y != traverseVertices[traverseSize - 1].Y))
                traverseVertices.Add(traverseVertices[0]);

            // Sums (x_i − x_{i−1})·(y_i + y_{i−1}) over all edges, which is minus twice the signed
            // area. For the square (0,0),(1,0),(1,1),(0,1),(0,0) the terms are 0, 0, −2 and 0, so
            // the sum is −2 and the result is CounterClockwise.
            for (int i = 1; i < traverseVertices.Count; i++)
            {
                sizeX = (traverseVertices[i].X - traverseVertices[i - 1].X) * (traverseVertices[i].Y + traverseVertices[i - 1].Y);
                sizeY = sizeY + sizeX;
            }

            // A zero sum, as from collinear points, gives Invalid. A negative sum means
            // counter-clockwise and a positive one clockwise.
            if (sizeY == 0)
                return ParcelSense.Invalid;
            else if (sizeY < 0)
                return ParcelSense.CounterClockwise;
            else
                return ParcelSense.Clockwise;
        }

        /// <summary>
        /// Add an element to a chained sequence, reversing elements where needed
        /// so that they link end to start.
        /// If it cant be linked, return false.
        /// </summary>
        /// <param name="sequence"></param>
        /// <param name="element"></param>
        /// <returns></returns>
        public static bool AddElementToSequence(List<Element> sequence, Element element)
        {
            // End points match when Point3dEqualTolerance holds at 0.00001, with Z set to 0 so
            // only plan position counts. When nothing matches, false is returned and no element is
            // reversed or added.
            double eps = 0.00001;
            bool isEleAdded = true;
            // An empty sequence accepts any element unchanged.
            if (sequence.Count == 0)
            {
                sequence.Add(element);
            }
            else
            {
                // With one element in the sequence, either element may be reversed, and
                // end-to-start is tested first so no flip happens when none is needed. If the
                // first runs A→B and the new one A→C, the starts match, so the first becomes B→A
                // and A→C is appended. If the new one runs C→A, both are reversed, giving B→A then
                // A→C.
                if (sequence.Count == 1)
                {
                    Point3d stoP1 = sequence[0].AsChainableElement().StartPoint;
                    Point3d endP1 = sequence[0].AsChainableElement().EndPoint;
                    Point3d stoP2 = element.AsChainableElement().StartPoint;
                    Point3d endP2 = element.AsChainableElement().EndPoint;
                    stoP1.Z = stoP2.Z = endP1.Z = endP2.Z = 0;

                    if (comApp.Point3dEqualTolerance(ref endP1, ref stoP2, eps))
                    {
                        sequence.Add(element);
                    }
                    else if (comApp.Point3dEqualTolerance(ref endP1, ref endP2, eps))
                    {
                        element.AsChainableElement().Reverse();
                        sequence.Add(element);
                    }
                    else if (comApp.Point3dEqualTolerance(ref stoP1, ref stoP2, eps))
                    {
                        Element tempEle = sequence[0];
                        tempEle.AsChainableElement().Reverse();
                        sequence.Add(element);
                    }
                    else if (comApp.Point3dEqualTolerance(ref stoP1, ref endP2, eps))
                    {
                        Element tempEle = sequence[0];
                        tempEle.AsChainableElement().Reverse();
                        element.AsChainableElement().Reverse();
                        sequence.Add(element);
                    }
                    else
                        isEleAdded = false;
                }
                else   // sequenceLst.Count > 1
                {
                    // With two or more elements, only the new element may be flipped, because
                    // reversing the first would break its link to the second. The new element must
                    // join the last element's end.
                    Point3d endP1 = sequence[sequence.Count - 1].AsChainableElement().EndPoint;
                    Point3d stoP2 = element.AsChainableElement().StartPoint;
                    Point3d endP2 = element.AsChainableElement().EndPoint;
                    endP1.Z = stoP2.Z = endP2.Z = 0;

                    if (comApp.Point3dEqualTolerance(ref endP1, ref stoP2, eps))
                    {
                        sequence.Add(element);
                    }
                    else if (comApp.Point3dEqualTolerance(ref endP1, ref endP2, eps))
                    {
                        element.AsChainableElement().Reverse();
                        sequence.Add(element);
                    }
                    else
                        isEleAdded = false;
                }
            }

            return isEleAdded;
        }

        /// <summary>
        /// Add the elements held back because they did not touch the tail of the sequence, each
        /// once the chain has grown to meet it. Those that never do are left in the pending list.
        /// </summary>
        /// <param name="sequence"></param>
        /// <param name="pending"></param>
        public static void AddPendingToSequence(List<Element> sequence, List<Element> pending)
        {
            // Each pass adds at most one element and then restarts the scan, because RemoveAt
            // shifts later indices and a newly added element may let earlier ones link. It stops
            // when pending is empty or a full pass adds nothing, so it ends after at most one pass
            // per pending element plus one.
            bool added = true;
            while (added && pending.Count > 0)
            {
                added = false;
                for (int i = 0; i < pending.Count; ++i)
                {
                    if (TGUtilities.AddElementToSequence(sequence, pending[i]))
                    {
                        pending.RemoveAt(i);
                        added = true;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Create a complex string element with all the element in the bounds collection
        /// But ordered as a chain
        /// If an element is not chainable, returns null.
        /// </summary>
        /// <param name="bounds"></param>
        /// <returns></returns>
        public static ComplexStringElement CreateComplexStringElement(CPBoundElementCollection bounds)
        {
            // Orders the bounds' elements into a chain and builds a complex string from them.
            // canComplete becomes true when a non-chainable element is met, and null is then
            // returned.
            List<Element> eleList = new List<Element>();
            List<ChainableElement> chainList = new List<ChainableElement>();
            bool canComplete = false;
            List<Element> sequenceList = new List<Element>() { };
            List<Element> pendingList = new List<Element>();

            foreach (CPBoundElement bound in bounds)
            {
                Element ele = comApp.ActiveModelReference.GetElementByID((long)bound.ElementID);
                if (ele.IsChainableElement())
                {
                    // An element that does not touch the current tail is held back and retried
                    // once the chain has grown.
                    if (!TGUtilities.AddElementToSequence(sequenceList, ele))
                        pendingList.Add(ele);
                }
                else
                {
                    canComplete = true;
                    break;
                }
            }

            if (!canComplete)
            {
                // Elements still pending after this retry are left out of the complex string.
                TGUtilities.AddPendingToSequence(sequenceList, pendingList);

                foreach (Element el in sequenceList)
                {
                    chainList.Add(el.AsChainableElement());
                }

                // The chainable views of the ordered elements, with any reversals already applied
                // in place, go into the new complex string element.
                return MicroStation.InteropServices.Utilities.ComApp.CreateComplexStringElement1(chainList.ToArray());
            }
            else
                return null;
        }

        /// <summary>
        /// Pass a array of Points3d, and point
        /// Return the point in the line which is closest to given point
        /// And the one around this closest point
        /// </summary>
        /// <param name="pointArray"></param>
        /// <param name="pPoint"></param>
        /// <param name="closestP1"></param>
        /// <param name="closestP2"></param>
        public static void GetTwoClosesPoint(Point3d[] pointArray, Point3d pPoint, out Point3d closestP1, out Point3d closestP2)
        {

            // Returns, through closestP1 and closestP2, the end points of the segment nearest
            // pPoint. The array must hold at least two points.
            int closest_P1_Index = -1;
            int closest_P2_Index = -1;


            // Two points already form the only segment and are used as given.
            if (pointArray.Length == 2)
            {
                closest_P1_Index = 0;
                closest_P2_Index = 1;
            }
            else
            {
                // Order Points by distance to the first one
                List<TrimmingPoint> list = new List<TrimmingPoint>();
                // Each point is wrapped with its distance from the first point; list.Sort then
                // uses TrimmingPoint's own ordering.
                CPPoint3D first = new CPPoint3D(pointArray[0].X, pointArray[0].Y, pointArray[0].Z);
                for (int i = 0; i < pointArray.Length; i++)
                {
                    CPPoint3D _cpp3D = new CPPoint3D(pointArray[i].X, pointArray[i].Y, pointArray[i].Z);
                    TrimmingPoint tp = new TrimmingPoint(_cpp3D, first.GetDistance(_cpp3D), 1);

                    list.Add(tp);
                }

                // And Order this list.
                list.Sort();

                // The sorted points overwrite pointArray, so the caller's array comes back
                // reordered.
                for (int i = 0; i < list.Count; i++)
                {
                    TrimmingPoint tp = list[i];
                    pointArray[i] = MicroStation.InteropServices.Utilities.ComApp.Point3dFromXYZ(tp.pi.X, tp.pi.Y, tp.pi.Z);
                }

                // A temporary line string through the reordered points gives the nearest segment.
                // Its index i and i+1 name that segment's two vertices in the array.
                LineElement line = MicroStation.InteropServices.Utilities.ComApp.CreateLineElement1(null, ref pointArray);
                int index = line.GetClosestSegment(ref pPoint);
                closest_P1_Index = index;
                closest_P2_Index = index+1;
            }

            closestP1 = pointArray[closest_P1_Index];
            closestP2 = pointArray[closest_P2_Index];
        }

        /// <summary>
        /// This function divides a line element in two from a given point3d
        /// 
        /// </summary>
        /// <param name="line"></param>
        /// <param name="elemPart1"></param>
        /// <param name="elemPart2"></param>
        /// <param name="atPoint"></param>
        public static void DivideLineElememt(LineElement line, ref Element elemPart1, ref Element elemPart2, Point3d atPoint)
        {

            // Splits a line at atPoint into two new elements that use the original as template,
            // leaving the original unchanged. For line strings the split falls on the segment
            // nearest atPoint, and atPoint becomes the shared end of both parts.
            int indxPivot;
            List<Point3d> pointList;
            if(line.VerticesCount > 2)
            {

                Point3d[] pointArray;
                indxPivot = line.GetClosestSegment(ref atPoint);


                // First part: vertices up to the closest segment, ending at the given point
                pointList = new List<Point3d>();

                // For example, with four vertices and nearest segment 1 (second to third vertex),
                // part one gets vertices 1 and 2 and then atPoint. Part two gets atPoint and then
                // vertices 3 and 4.
                for (int i = 0; i <= indxPivot; ++i )
                {
                    pointList.Add( line.get_Vertex(i+1) );
                }
                pointList.Add(atPoint);
                pointArray = pointList.ToArray();

                elemPart1 = comApp.CreateLineElement1(line, ref pointArray);


                // Second part: from the given point to the last vertex
                pointList = new List<Point3d>();
                pointList.Add(atPoint);


                for (int i = indxPivot +1  ; i < line.VerticesCount ; ++i)
                {
                    pointList.Add(line.get_Vertex(i + 1));
                }

                pointArray = pointList.ToArray();

                elemPart2 = comApp.CreateLineElement1(line, ref pointArray);
            }
            else
            {
                // A two-point line is split straight into start→atPoint and atPoint→end.
                Point3d startPoint = line.StartPoint;
                Point3d endPoint = line.EndPoint;
                elemPart1 = comApp.CreateLineElement2(line, ref startPoint, ref atPoint);
                elemPart2 = comApp.CreateLineElement2(line, ref atPoint, ref endPoint);
            }
        }

        /// <summary>
        /// Splits an arc at atPoint into start→atPoint and atPoint→end. Both parts share the
        /// original centre and use the arc as template.
        /// </summary>
        public static void DivideArcElememt(ArcElement arc, ref Element elemPart1, ref Element elemPart2, Point3d atPoint)
        {
            elemPart1 = comApp.CreateArcElement1(arc, arc.StartPoint, arc.CenterPoint, atPoint);
            elemPart2 = comApp.CreateArcElement1(arc, atPoint, arc.CenterPoint, arc.EndPoint);
        }

        public static void DivideCurveElememt(CurveElement curve, ref Element elemPart1, ref Element elemPart2, Point3d atPoint)
        {

        }

        /// <summary>
        /// Receives a list of elements, and returns its area
        /// Just by calculating the area of a complex shape element with all its elements
        /// after flattening their vertices to Z = 0
        /// 
        /// </summary>
        /// <param name="receivedList"></param>
        /// <returns></returns>
        public static double GetElementSequenceArea(List<Element> receivedList) {

            // Flattening changes the given elements themselves, so the caller's elements end up at
            // Z = 0. The area is that of an unfilled complex shape built from the elements in list
            // order.
            List<Element> flattenedList = FlattenListElement(receivedList);

            ChainableElement[] chain = new ChainableElement[flattenedList.Count];
            
            for(int i = 0; i < flattenedList.Count; ++i)
            {
                chain[i] = flattenedList[i].AsChainableElement();
            }

            ComplexShapeElement cmple = comApp.CreateComplexShapeElement1(ref chain, MsdFillMode.msdFillModeNotFilled);

            return cmple.Area();

        }

        /// <summary>
        /// Uses the same flattening and chain building as GetElementSequenceArea but returns the
        /// shape itself instead of its area.
        /// </summary>
        public static ComplexShapeElement ComplexShapeElementFromElementList(List<Element> receivedList)
        {
            List<Element> flattenedList = FlattenListElement(receivedList);

            ChainableElement[] chain = new ChainableElement[flattenedList.Count];

            for (int i = 0; i < flattenedList.Count; ++i)
            {
                chain[i] = flattenedList[i].AsChainableElement();
            }

            return comApp.CreateComplexShapeElement1(ref chain, MsdFillMode.msdFillModeNotFilled);

        }

        /// <summary>
        /// The test is inclusive. For example, 2.0 and 2.000005 differ by 0.000005, which is within
        /// the default 0.00001, so the result is true.
        /// </summary>
        public static bool EqualsWithinTolerance(double val1, double val2, double tolerance = 0.00001)
        {
            return Math.Abs(val1 - val2) <= tolerance;
        }


        
        /// <summary>
        /// Receive a list of elements, and return a list of elements
        /// Just by setting the Z of every vertex of the vertex list elements to 0
        /// </summary>
        /// <param name="eleList"></param>
        /// <returns></returns>
        public static List<Element> FlattenListElement(List<Element> eleList)
        {
            // The returned list holds the same element objects as eleList, in the same order. Only
            // vertex-list elements are changed, each vertex being rebuilt from its X and Y with Z
            // = 0.
            List<Element> ret = new List<Element>();
            for (int i = 0; i < eleList.Count; ++i)
            {
                Element tempEle = eleList[i];
                if (tempEle.IsVertexList())
                {

                    VertexList vlEle = tempEle.AsVertexList();
                    // The vertices are read once up front, then written back one at a time through
                    // ModifyVertex.
                    Point3d[] vert = vlEle.GetVertices();
                    for (int j = 0; j < vlEle.VerticesCount; ++j)
                    {
                        Point3d normVert = comApp.Point3dFromXY(vert[j].X, vert[j].Y);
                        vlEle.ModifyVertex(j, ref normVert);
                    }
                }
                ret.Add(tempEle);
            }

            return ret;
        }




    }
}
