/*
 * Builds MicroStation elements (text, lines and arcs) through the COM application, applies
 * templates and text styles to existing elements found by id, and stores an element id and style
 * name in a binary stream. The constructor that takes a graph document finds the model whose
 * annotation scale drives CurrentScale and PaperToWorld. The text builders follow one pattern:
 * make a rotation about Z (identity when the angle is exactly zero), create the text from an
 * optional template, then set font, size, colour, justification and level. The measuring helpers
 * change the active text height and width, measure, and then set the saved values back.
 * SerializeOut writes ElementId and StyleName after the base data, and SerializeIn reads them back
 * only when the base version is 1.
 */
using System;

using Bentley.MicroStation.InteropServices;
using Bentley.Interop.MicroStationDGN;

using Bentley.topoGRAPH;
using Bentley.topoGRAPH.Core;

using Bentley.Internal.MicroStation.Elements;
using Bentley.topoGRAPH.Support;

using Bentley.Geometry;

using CPPoint3DAlias = TortaTix.Point.CPPoint3D;
using Application = Bentley.Interop.MicroStationDGN.Application;
using Element = Bentley.Interop.MicroStationDGN.Element;
using TextStyle = Bentley.Interop.MicroStationDGN.TextStyle;
using Level = Bentley.Interop.MicroStationDGN.Level;
using MSElement = Bentley.Internal.MicroStation.Elements.Element;
using Utilities = Bentley.MicroStation.InteropServices.Utilities;

namespace Bentley.topoGRAPH.ObjectCreation
{
    /// <summary>
    /// Both constructors pass ObjectType.Undefined and 1 to the base; SerializeIn reads the fields
    /// below only when Version is 1.
    /// </summary>
    public class CPTGMicrostationObject : SysaNix.CPObject
    {
        /// <summary>
        /// Stored as ulong, so BinaryWriter.Write writes 8 bytes, and SerializeIn reads them back
        /// with ReadInt64 and casts, which keeps the same bits.
        /// </summary>
        public ulong ElementId { get; set; }
        public string StyleName { get; set; }
        /// <summary>
        /// Stays Unknown unless a derived class overrides it.
        /// </summary>
        public virtual topoGRAPH_CONSTRUCTIONDATATYPE ConstructionDataType => topoGRAPH_CONSTRUCTIONDATATYPE.Unknown;

        /// <summary>
        /// Reads Model on each access, so it throws a NullReferenceException while Model is null,
        /// for example after the parameterless constructor.
        /// </summary>
        public double CurrentScale { get { return this.Model.AnnotationScale; } }

        public CPGraphic.Document.CPGraphDoc DrawingDoc { get; set; }

        public ITGModel Model { get; set; }

        public string LevelName { get; set; }

        /// <summary>
        /// Captured from Utilities.ComApp when each instance is created; every helper below goes
        /// through it.
        /// </summary>
        protected Application comApp = Utilities.ComApp;

        /// <summary>
        /// Constructor with a style name and GraphDoc.
        /// </summary>
        /// <param name="styleName">Style name as defined in CPGraphDefs.Xml file.</param>
        /// <param name="graphDoc">CpGraphDoc object for this element.</param>
        protected CPTGMicrostationObject(string styleName, CPGraphic.Document.CPGraphDoc graphDoc)
            : base(SysaNix.ObjectType.Undefined, 1)
        {
            // With a null graphDoc nothing is assigned, so StyleName, DrawingDoc, Model and
            // LevelName keep their defaults (null).
            if (graphDoc != null)
            {
                StyleName = styleName;
                DrawingDoc = graphDoc;
                // The model is found by the graph document's ModelID through the application's
                // model manager; CurrentScale and PaperToWorld read from it.
                this.Model = TGApplicationBase.GetInstanceAs<TGApplication>().ModelManager.FindModel(DrawingDoc.ModelID);
                LevelName = string.Empty;
            }
        }

        /// <summary>
        /// Leaves DrawingDoc and Model null, so Model must be set before CurrentScale or
        /// PaperToWorld is used.
        /// </summary>
        protected CPTGMicrostationObject()
            : base(SysaNix.ObjectType.Undefined, 1)
        {
            StyleName = "";
            DrawingDoc = null;
            LevelName = string.Empty;
        }


        /// <summary>
        /// Create a text element without using CPText class.
        /// </summary>
        protected TextElement CreateTextElement(string textString, MsdFontType fontType, string fontName, Element textTemplate,
                                                  int textColor, double height, double width, Point3d textPosition, double rotation,
                                                  MsdTextJustification textJustification, Level level = null)
        {

            // A rotation of exactly 0.0 uses the identity matrix; any other value becomes a
            // rotation about axis index 2 (Z). The other text builders use the same switch.
            Matrix3d j;
            if (rotation == 0.0)
            {
                j = comApp.Matrix3dIdentity();
            }
            else
            {
                j = comApp.Matrix3dFromAxisAndRotationAngle(2, rotation);
            }
            Bentley.Interop.MicroStationDGN.Font font;

            // The font is looked up by both type and name, so a correct name with the wrong type
            // also falls back to the default below.
            font = comApp.ActiveDesignFile.Fonts.Find(fontType, fontName, null);

            if (font == null) //Default to INTL_ENGINEERING if we can't find the specified font
            {
                font = comApp.ActiveDesignFile.Fonts.Find(MsdFontType.msdFontTypeMicroStation, "INTL_ENGINEERING", null);
            }

            // The template supplies default symbology; the font, size and colour set next override
            // it.
            TextElement textEl = comApp.CreateTextElement1(textTemplate, textString, ref textPosition, ref j);
            textEl.TextStyle.Font = font;
            textEl.TextStyle.Height = height;
            textEl.TextStyle.Width = width;
            textEl.Color = textColor;


            textEl.TextStyle.Justification = textJustification;
            // For MicroStation and SHX fonts the text is set again with each degree sign replaced
            // by a caret, so "45°" becomes "45^"; other font types keep the original string.
            if (textEl.TextStyle.Font.Type == MsdFontType.msdFontTypeMicroStation || textEl.TextStyle.Font.Type == MsdFontType.msdFontTypeSHX)
                textEl.Text = textString.Replace('°', '^');

            if (level != null)
                textEl.Level = level;

            return textEl;
        }


        /// <summary>
        /// No template and no style overrides, so the element gets only what CreateTextElement1
        /// gives it by default; only the level can be changed here.
        /// </summary>
        protected TextElement CreateTextElement(string textString, Point3d textPosition, double rotation, Level level = null)
        {

            Matrix3d j;
            if (rotation == 0.0)
            {
                j = comApp.Matrix3dIdentity();
            }
            else
            {
                j = comApp.Matrix3dFromAxisAndRotationAngle(2, rotation);
            }

            TextElement textEl = comApp.CreateTextElement1(null, textString, ref textPosition, ref j);

            if (level != null)
                textEl.Level = level;

            return textEl;
        }



        /// <summary>
        /// Font, height, width and colour come from ts, but justification comes from the parameter
        /// and not from the style; unlike the template overloads, the degree sign is not replaced.
        /// </summary>
        protected TextElement CreateTextElementWithTextStyle(string textString, TextStyle ts, Point3d textPosition,
                                                  double rotation, MsdTextJustification textJustification, Level level = null)
        {

            Matrix3d j;
            if (rotation == 0.0)
            {
                j = comApp.Matrix3dIdentity();
            }
            else
            {
                j = comApp.Matrix3dFromAxisAndRotationAngle(2, rotation);
            }

            TextElement textEl = comApp.CreateTextElement1(null, textString, ref textPosition, ref j);
            textEl.TextStyle.Font = ts.Font;
            textEl.TextStyle.Height = ts.Height;
            textEl.TextStyle.Width = ts.Width;
            textEl.Color = ts.Color;


            textEl.TextStyle.Justification = textJustification;

            if (level != null)
                textEl.Level = level;

            return textEl;
        }



        /// <summary>
        /// Create a text element without using CPText class.
        /// </summary>
        protected TextElement CreateTextElement(string textString, Element textTemplate,
                                                 Point3d textPosition, double rotation,
                                                  MsdTextJustification textJustification, Level level = null)
        {
            // Same as the first overload, but font, size and colour come only from textTemplate;
            // only justification, the degree substitution and the level are set here.
            Matrix3d j;
            if (rotation == 0.0)
            {
                j = comApp.Matrix3dIdentity();
            }
            else
            {
                j = comApp.Matrix3dFromAxisAndRotationAngle(2, rotation);
            }

            TextElement textEl = comApp.CreateTextElement1(textTemplate, textString, ref textPosition, ref j);


            textEl.TextStyle.Justification = textJustification;

            if (textEl.TextStyle.Font.Type == MsdFontType.msdFontTypeMicroStation || textEl.TextStyle.Font.Type == MsdFontType.msdFontTypeSHX)
                textEl.Text = textString.Replace('°', '^');

            if (level != null)
                textEl.Level = level;

            return textEl;
        }
        /// <summary>
        /// Measures an existing element: the active text height and width are set to the element's
        /// own values during GetTotalTextSize, then put back.
        /// </summary>
        protected void GetTextDimensions(TextElement textEl, out double textLength, out double textHeight)
        {
            double currHeight = comApp.ActiveSettings.TextStyle.Height;
            double currWidth = comApp.ActiveSettings.TextStyle.Width;

            comApp.ActiveSettings.TextStyle.Height = textEl.TextStyle.Height;
            comApp.ActiveSettings.TextStyle.Width = textEl.TextStyle.Width;

            string fontname = textEl.TextStyle.Font.Name;
            double height = textEl.TextStyle.Height;
            double width = textEl.TextStyle.Width;

            // Length and height come back through the out parameters.
            textEl.GetTotalTextSize(out textLength, out textHeight);


            comApp.ActiveSettings.TextStyle.Height = currHeight;
            comApp.ActiveSettings.TextStyle.Width = currWidth;


        }

        /// <summary>
        /// Builds a temporary element with the first CreateTextElement overload only to measure it;
        /// it is returned to no caller, and no level is passed.
        /// </summary>
        protected void GetTextDimensions(string textString, MsdFontType fontType, string fontName, Element textTemplate,
                                                 int textColor, double height, double width, Point3d textPosition,
                                                 double rotation, MsdTextJustification textJustification, out double textLength, out double textHeight)
        {
            double currHeight = comApp.ActiveSettings.TextStyle.Height;
            double currWidth = comApp.ActiveSettings.TextStyle.Width;

            comApp.ActiveSettings.TextStyle.Height = height;
            comApp.ActiveSettings.TextStyle.Width = width;

            TextElement textEl = CreateTextElement(textString, fontType, fontName, textTemplate, textColor, height, width,
                                      textPosition, rotation, textJustification);

            textEl.GetTotalTextSize(out textLength, out textHeight);

            comApp.ActiveSettings.TextStyle.Height = currHeight;
            comApp.ActiveSettings.TextStyle.Width = currWidth;


        }




        /// <summary>
        /// Uses lineTemplate for symbology, unlike CreateLine1 and CreateLine2, which pass no
        /// template.
        /// </summary>
        protected LineElement CreateLineElement(Element lineTemplate, Point3d p1, Point3d p2)
        {
            LineElement le = comApp.CreateLineElement2(lineTemplate, ref p1, ref p2);
            return le;
        }


        /// <summary>
        /// Creates one element through every point in ptArray in order; LineTemplateName has no
        /// effect on the result.
        /// </summary>
        protected LineElement CreateLine1(string LineTemplateName, Point3d[] ptArray)
        {
            LineElement le = comApp.CreateLineElement1(null, ref ptArray);
            return le;
        }

        protected LineElement CreateLine2(string LineTemplateName, Point3d p1, Point3d p2)
        {
            LineElement le = comApp.CreateLineElement2(null, ref p1, ref p2);
            return le;
        }

        protected ArcElement CreateArc(string LineTemplateName, Point3d center, double primaryRadius, double secondaryRadius,
           ref Matrix3d matrixId, double startAngle, double sweepAngle)
        {
            // The orientation comes from matrixId, passed by reference, and the start and sweep
            // angles are passed as given.
            ArcElement ae = comApp.CreateArcElement2(null, ref center, primaryRadius, secondaryRadius,
                                                     ref matrixId, startAngle, sweepAngle);
            return ae;
        }


        protected TextElement CreateText(string TextStyleName, string Text, ref Point3d Origin, ref Matrix3d Rotation)
        {
            TextElement te = comApp.CreateTextElement1(null, Text, ref Origin, ref Rotation);
            // The text style is found by name in the active design file and replaces the element's
            // style.
            te.TextStyle = TextStyleHelper.GetTextStyle(comApp.ActiveDesignFile, TextStyleName);
            return te;
        }

        public void SetElementTemplateAndTextStyle(long elementId, ITGModel currentModel, string lineTemplateName, string textStyleName)
        {
            // The id is cast to ulong and looked up in the model's reference; the as-cast yields
            // null when the element is not a Cell.
            Cell cell = MSElement.FromElementID((ulong)elementId, currentModel.GetModelReference().DgnModelRefIntPtr) as Cell;
            TextStyle textStyle = null;

            // With a style name that is empty or not found, only the template is applied.
            if (textStyleName != "")
            {
                textStyle = Support.TextStyleHelper.GetTextStyle(comApp.ActiveDesignFile, textStyleName);
                if (textStyle != null)
                {
                    // When the style is found, its ID and the template are applied together, and
                    // the return skips the template-only path.
                    TGTemplateHelper.SetTextStyleAndTemplateToCell(lineTemplateName, (uint)textStyle.ID, cell);
                    return;
                }
            }
            // Reached when textStyleName is empty or names no style, so only the template is
            // applied.
            TGTemplateHelper.AttachAndApplyAnyToElement(lineTemplateName, cell);
        }

        public void SetTextStyle(long elementId, ITGModel currentModel, string textStyleName)
        {
            // The as-cast yields null when the element is not a Text element.
            Text text = MSElement.FromElementID((ulong)elementId, currentModel.GetModelReference().DgnModelRefIntPtr) as Text;

            // When the name is empty or no style is found, the method leaves the element
            // unchanged.
            if (textStyleName != "")
            {
                TextStyle textStyle = Support.TextStyleHelper.GetTextStyle(comApp.ActiveDesignFile, textStyleName);
                if (textStyle != null)
                {
                    text.SetTextStyleByID((uint)textStyle.ID);
                    return;
                }
            }
        }

        public void SetElementTemplate(long elementId, ITGModel currentModel, string lineTemplateName)
        {
            // Any element type is accepted here, unlike the Cell and Text lookups above.
            MSElement element = MSElement.FromElementID((ulong)elementId, currentModel.GetModelReference().DgnModelRefIntPtr);
            TGTemplateHelper.AttachAndApplyToIndividualElement(lineTemplateName, element);
        }

        /// <summary>
        /// Converts degrees to a DMatrix3d rotation matrix
        /// </summary>
        /// <param name="degrees">Angle to rotate about, in degrees.</param>
        protected DMatrix3d DegreesToRotMatrix(double degrees)
        {
            //Rotation in the XY plane only
            double theta = (degrees / 360.0) * 2.0 * Math.PI;
            // The angle in radians gives a Z-rotation; for 90 degrees theta is π/2 and the rows
            // are about (0,1,0), (-1,0,0) and (0,0,1). Cos(π/2) is a tiny nonzero double, not
            // exactly 0.
            return new DMatrix3d
                (
                Math.Cos(theta), Math.Sin(theta), 0,
                (-1.0) * Math.Sin(theta), Math.Cos(theta), 0,
                0, 0, 1
                );
        }

        /// <summary>
        /// Converts a size that is used for paper space to a size that is used for
        /// model space, eg text height.
        /// </summary>
        protected double PaperToWorld(double paperSize)
        {
            // With an annotation scale of 100, a paper size of 2.5 becomes 250 world units.
            return paperSize * this.CurrentScale;
        }

        /// <summary>
        /// Converts point data to a CPPoint3D based on the working units of the file.
        /// </summary>
        /// <param name="pt">Point data.</param>
        /// <param name="uorsPerMasterUnit">Working units of the document (eg uors /meter)</param>
        protected CPPoint3DAlias DPoint3dToCPPoint3DInMasterUnits(DPoint3d pt, double uorsPerMasterUnit)
        {
            // Each coordinate is divided by uorsPerMasterUnit; at 10000 uors per metre, X = 25000
            // becomes 2.5. A zero divisor gives infinity or NaN, with no exception.
            return new CPPoint3DAlias(pt.X / uorsPerMasterUnit, pt.Y / uorsPerMasterUnit, pt.Z / uorsPerMasterUnit);
        }

        /// <summary>
        /// Converts point data to a CPPoint3D based on the working units of the file.
        /// </summary>
        /// <param name="pt">Point data.</param>
        /// <param name="uorsPerMasterUnit">Working units of the document (eg uors /meter)</param>
        protected CPPoint3DAlias DPoint3dToCPPoint3DInMasterUnits(Point3d pt, double uorsPerMasterUnit)
        {
            // Same conversion for the COM Point3d type.
            return new CPPoint3DAlias(pt.X / uorsPerMasterUnit, pt.Y / uorsPerMasterUnit, pt.Z / uorsPerMasterUnit);
        }

        #region Persistence methods

        public override void SerializeIn(System.IO.BinaryReader binStream)
        {
            // The base data comes first, and it sets the Version checked next.
            base.SerializeIn(binStream);

            // For any version other than 1, ElementId and StyleName keep their current values and
            // nothing more is read.
            if (this.Version == 1)
            {
                ElementId = (ulong)binStream.ReadInt64();
                StyleName = binStream.ReadString();
            }
        }

        public override void SerializeOut(System.IO.BinaryWriter binStream)
        {
            base.SerializeOut(binStream);

            // Written for every version and in the same order SerializeIn reads them: ElementId
            // first, then StyleName.
            binStream.Write(ElementId);
            binStream.Write(StyleName);
        }

        #endregion
    }
}
