/*
 * Draws one surveyed point with up to three text labels (name, description, elevation) and an
 * optional symbol, and stores it in the document's binary stream. The position lives in PtOrigin,
 * and the three CPGraphLabel children take that origin and have this object as Parent. Display
 * settings are not kept in fields here but go through inherited accessors: label attribute slots
 * 0, 1 and 2 hold name, description and elevation, and point attribute slot 3 holds the point
 * itself. PopulateDrawableCollection rebuilds the drawing list from scratch on each call, copies
 * PtOrigin into each shown label first, and recalculates the extents at the end.
 */
using System;
using System.IO;
using System.Drawing;
using System.Collections.Generic;

using CPGraphic.Font;
using CPGraphic.Layer;
using CPGraphic.Style;
using CPGraphic.Symbol;
using CPGraphic.Document;
using CPGraphic.Attribute;
using CPGraphic.GraphObject;
using CPEngineControl.Drawable;

using SysaNix;

using TortaTix.Point;

namespace CPGraphic.GraphObject
{
    /// <summary>
    /// Esta clase manipula la grafica un punto de levantamiento previamente geodesico
    /// </summary>
    public class CPGraphPoint : CPExtendedGraphObject
    {
        /// <summary>
        /// Both constructors and SerializeIn create all three labels and give each this point as
        /// Parent. Name and Description read and write the label Value directly.
        /// </summary>
        public CPGraphLabel LabelName { set; get; }
        public CPGraphLabel LabelDescription { set; get; }
        public CPGraphLabel LabelElevation { set; get; }

        public String Name { get { return LabelName.Value; } set { LabelName.Value = value; } }
        public String Description { get { return LabelDescription.Value; } set { LabelDescription.Value = value; } }

        /// <summary>
        /// Formats the Z of PtOrigin with ElevationDecimals. The setter discards its value, so only
        /// Elevation changes the height.
        /// </summary>
        public string ElevationStr
        {
            get { return SysaNix.CPFormatter.FormatValue(PtOrigin.Z, ElevationDecimals); }
            set { }
        }

        /// <summary>
        /// A Z of positive infinity means no elevation and reads back as an empty string. The
        /// setter parses with the current culture and stores 0 when parsing fails, so "abc" gives Z
        /// = 0, not infinity.
        /// </summary>
        public String Elevation { get { if (PtOrigin.Z != double.PositiveInfinity) return PtOrigin.Z.ToString(); else return ""; } set { Double elevation = 0; Double.TryParse(value, out elevation); PtOrigin.Z = elevation; } }

        /// <summary>
        /// Every point-level flag and symbol setting goes through point attribute slot 3.
        /// PopulateDrawableCollection reads colour and symbol from that same slot.
        /// </summary>
        public bool ShowDescription { get { return GetPointShowDescription(3); } set { SetPointShowDescription(3, value); } }
        public bool ShowElevation { get { return GetPointShowElevation(3); } set { SetPointShowElevation(3, value); } }
        public bool ShowName { get { return GetPointShowName(3); } set { SetPointShowName(3, value); } }
        public bool ShowSymbol { get { return GetPointShowSymbol(3); } set { SetPointShowSymbol(3, value); } }
        public int ElevationDecimals { get { return GetPointDecimals(3); } set { SetPointDecimals(3, value); } }
        public bool ElevationSeparator { get { return GetPointSeparator(3); } set { SetPointSeparator(3, value); } }
        public CPSymbol Symbol { get { return GetPointSymbol(3); } set { SetPointSymbol(3, value); } }
        public Color SymbolColor { get { return GetPointColor(3); } set { SetPointColor(3, value); } }
        public double SymbolScale { get { return GetPointSymbolScale(3); } set { SetPointSymbolScale(3, value); } }
        public TortaTix.General.CPAngle SymbolRotation { get { return GetPointSymbolRotation(3); } set { SetPointSymbolRotation(3, value); } }

        /// <summary>
        /// Name label styling uses label attribute slot 0; description uses slot 1 and elevation
        /// slot 2 below. These match the slots passed to GetLabelAttribute when drawing.
        /// </summary>
        public Color NameLabelColor { get { return GetLabelColor(0); } set { SetLabelColor(0, value); } }
        public TortaTix.General.CPAngle NameLabelRotation { get { return GetLabelRotation(0); } set { SetLabelRotation(0, value); } }

        public String NameFontName { get { return GetLabelFontName(0); } set { SetLabelFontName(0, value); } }
        public bool NameFontBold { get { return GetLabelBold(0); } set { SetLabelBold(0, value); } }
        public bool NameFontItalic { get { return GetLabelItalic(0); } set { SetLabelItalic(0, value); } }
        public bool NameFontUnderline { get { return GetLabelUnderline(0); } set { SetLabelUnderline(0, value); } }
        public bool NameFontStriked { get { return GetLabelStriked(0); } set { SetLabelStriked(0, value); } }

        public Double NameLabelHeight { get { return GetLabelHeight(0); } set { SetLabelHeight(0, value); } }
        public Double NameLabelWidth { get { return GetLabelWidth(0); } set { SetLabelWidth(0, value); } }
        public TextAlignment NameLabelAlignment { get { return GetLabelAlignment(0); } set { SetLabelAlignment(0, value); } }
        public Double NameLabelDisplacementX { get { return GetLabelDisplacementX(0); } set { SetLabelDisplacementX(0, value); } }
        public Double NameLabelDisplacementY { get { return GetLabelDisplacementY(0); } set { SetLabelDisplacementY(0, value); } }

        public Color DescriptionLabelColor { get { return GetLabelColor(1); } set { SetLabelColor(1, value); } }
        public TortaTix.General.CPAngle DescriptionLabelRotation { get { return GetLabelRotation(1); } set { SetLabelRotation(1, value); } }

        public String DescriptionFontName { get { return GetLabelFontName(1); } set { SetLabelFontName(1, value); } }
        public bool DescriptionFontBold { get { return GetLabelBold(1); } set { SetLabelBold(1, value); } }
        public bool DescriptionFontItalic { get { return GetLabelItalic(1); } set { SetLabelItalic(1, value); } }
        public bool DescriptionFontUnderline { get { return GetLabelUnderline(1); } set { SetLabelUnderline(1, value); } }
        public bool DescriptionFontStriked { get { return GetLabelStriked(1); } set { SetLabelStriked(1, value); } }

        public Double DescriptionLabelHeight { get { return GetLabelHeight(1); } set { SetLabelHeight(1, value); } }
        public Double DescriptionLabelWidth { get { return GetLabelWidth(1); } set { SetLabelWidth(1, value); } }
        public TextAlignment DescriptionLabelAlignment { get { return GetLabelAlignment(1); } set { SetLabelAlignment(1, value); } }
        public Double DescriptionLabelDisplacementX { get { return GetLabelDisplacementX(1); } set { SetLabelDisplacementX(1, value); } }
        public Double DescriptionLabelDisplacementY { get { return GetLabelDisplacementY(1); } set { SetLabelDisplacementY(1, value); } }

        public Color ElevationLabelColor { get { return GetLabelColor(2); } set { SetLabelColor(2, value); } }
        public TortaTix.General.CPAngle ElevationLabelRotation { get { return GetLabelRotation(2); } set { SetLabelRotation(2, value); } }

        public String ElevationFontName { get { return GetLabelFontName(2); } set { SetLabelFontName(2, value); } }
        public bool ElevationFontBold { get { return GetLabelBold(2); } set { SetLabelBold(2, value); } }
        public bool ElevationFontItalic { get { return GetLabelItalic(2); } set { SetLabelItalic(2, value); } }
        public bool ElevationFontUnderline { get { return GetLabelUnderline(2); } set { SetLabelUnderline(2, value); } }
        public bool ElevationFontStriked { get { return GetLabelStriked(2); } set { SetLabelStriked(2, value); } }

        public Double ElevationLabelHeight { get { return GetLabelHeight(2); } set { SetLabelHeight(2, value); } }
        public Double ElevationLabelWidth { get { return GetLabelWidth(2); } set { SetLabelWidth(2, value); } }
        public TextAlignment ElevationLabelAlignment { get { return GetLabelAlignment(2); } set { SetLabelAlignment(2, value); } }
        public Double ElevationLabelDisplacementX { get { return GetLabelDisplacementX(2); } set { SetLabelDisplacementX(2, value); } }
        public Double ElevationLabelDisplacementY { get { return GetLabelDisplacementY(2); } set { SetLabelDisplacementY(2, value); } }

        /// <summary>
        /// All three labels start at the same origin object and are built with a null style. The
        /// elevation label gets text only when origin is non-null and IsValid3D holds; otherwise
        /// its text is null until PopulateDrawableCollection rewrites it while ShowElevation is on.
        /// </summary>
        public CPGraphPoint(CPLayer layer = null, CPStyle style = null, CPPoint3D origin = null, string name = null,
            string description = null, bool bAddToLayer = true)
            : base(layer, style, GraphType.Point, bAddToLayer)
        {
            LabelName = new CPGraphLabel(Layer, null, origin, name, false);
            LabelName.LabelType = LabelType.NameAttribute;
            LabelName.Parent = this;

            LabelDescription = new CPGraphLabel(Layer, null, origin, description, false);
            LabelDescription.LabelType = LabelType.DescriptionAttribute;
            LabelDescription.Parent = this;

            String elevation = null;
            // PtOrigin may be null here. Drawing, blips and SerializeOut read its coordinates
            // directly, so a point that is drawn or saved needs an origin.
            this.PtOrigin = origin;
            if (origin != null && origin.IsValid3D())
                elevation = origin.Z.ToString();

            LabelElevation = new CPGraphLabel(Layer, null, origin, elevation, false);
            LabelElevation.LabelType = LabelType.ElevationAttribute;
            LabelElevation.Parent = this;
        }

        /// <summary>
        /// The labels are copied so the two points can be edited separately. PtOrigin is cloned
        /// here.
        /// </summary>
        public CPGraphPoint(CPGraphPoint point)
            : base(point)
        {
            // Each copied label has its Parent set to the new point rather than to the source
            // point.
            LabelName = new CPGraphLabel(point.LabelName);
            LabelName.Parent = this;
            LabelDescription = new CPGraphLabel(point.LabelDescription);
            LabelDescription.Parent = this;
            LabelElevation = new CPGraphLabel(point.LabelElevation);
            LabelElevation.Parent = this;

            // GeometricType is assigned from the source after the CPPoint3D copy is made. A null
            // origin stays null.
            this.PtOrigin = point.PtOrigin != null ? new CPPoint3D(point.PtOrigin) { GeometricType = point.PtOrigin.GeometricType } : null;
        }

        public override CPDrawableCollection PopulateDrawableCollection(CPObjectFilter filter, bool isLink)
        {
            DrawableCollection.Clear();

            // The colour comes from point attribute slot 3 when it exists, otherwise from line
            // attribute slot 4, otherwise green. GetFollowColor then gets the chance to replace it
            // through the ref argument.
            CPAttributePoint pointAttr = GetPointAttribute(3);

            Color color = Color.Green;
            if (pointAttr != null)
                color = pointAttr.Color;
            else
            {
                CPAttributeLine lineAttr = null;
                if ((lineAttr = GetLineAttribute(4)) != null)
                    color = lineAttr.Color;
            }

            GetFollowColor(ref color);

            DrawableCollection.AddDrawableFormat(DrawableType.GroupStart, this);

            // Name and description are drawn only when their text is non-empty and their flag is
            // on. Each label is moved to the current PtOrigin and receives its attribute as its
            // own slot 0 before it builds drawables, which are then appended inside this group.
            if (LabelName.Value.Length > 0 && ShowName)
            {
                LabelName.PtOrigin = this.PtOrigin;
                CPAttributeLabel nameLabel = GetLabelAttribute(0);
                LabelName.SetAttribute(nameLabel, 0);
                LabelName.PopulateDrawableCollection(filter, isLink);
                DrawableCollection.AddRange(LabelName.DrawableCollection);
            }

            if (LabelDescription.Value.Length > 0 && ShowDescription)
            {
                LabelDescription.PtOrigin = this.PtOrigin;
                CPAttributeLabel descriptionLabel = GetLabelAttribute(1);
                LabelDescription.SetAttribute(descriptionLabel, 0);
                LabelDescription.PopulateDrawableCollection(filter, isLink);
                DrawableCollection.AddRange(LabelDescription.DrawableCollection);
            }

            // An infinite Z (no elevation) is drawn at height 0 and labelled as a formatted 0. The
            // stored PtOrigin.Z is not changed.
            Double z = PtOrigin.Z;
            if (z == double.PositiveInfinity)
                z = 0;

            if (ShowElevation)
            {
                LabelElevation.PtOrigin = this.PtOrigin;
                CPAttributeLabel elevationLabel = GetLabelAttribute(2);
                LabelElevation.SetAttribute(elevationLabel, 0);
                String elevation = CPFormatter.FormatValue(z, ElevationDecimals);
                // Without the separator flag, the culture's decimal separator becomes a space:
                // under a culture using '.', a formatted "12.35" is shown as "12 35".
                if (!ElevationSeparator)
                    elevation = elevation.Replace(System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator, " ");
                LabelElevation.Value = elevation;
                LabelElevation.PopulateDrawableCollection(filter, isLink);
                DrawableCollection.AddRange(LabelElevation.DrawableCollection);
            }

            // Begin…End wraps the pixel, the symbol and the optional link alpha.
            // GroupStart…GroupEnd wraps that block together with the labels added above.
            DrawableCollection.AddDrawableFormat(DrawableType.Begin, this);
            DrawableCollection.AddDrawableFormat(DrawableType.SetColor, color);
            DrawableCollection.AddDrawable(DrawableType.Pixel);
            DrawableCollection.AddDrawablePoint(PtOrigin.X, PtOrigin.Y, z);
            DrawableCollection.AddDrawable(DrawableType.PixelEnd);

            if (ShowSymbol)
            {
                // Symbol name, scale and rotation come from point attribute slot 3. Rotation is
                // converted from radians to degrees, so π/2 becomes 90.
                DrawableCollection.AddDrawableSymbol(pointAttr.Symbol.Name, PtOrigin.X, PtOrigin.Y, z,
                    pointAttr.SymbolScale, pointAttr.SymbolRotation * 180 / Math.PI);
            }


            // Drawings shown as links get the alpha colour from the document's drawing settings.
            if (isLink)
                DrawableCollection.AddDrawableFormat(DrawableType.AlphaColor, GraphDoc.Settings.DrawingSettings.AlphaColorForLinks);

            DrawableCollection.AddDrawable(DrawableType.End);
            DrawableCollection.AddDrawable(DrawableType.GroupEnd);

            // Extents are recalculated after every rebuild so that they follow the current
            // PtOrigin.
            CalculateMaxMin();
            return DrawableCollection;
        }

        public override System.Collections.ObjectModel.Collection<CPPoint3D> GetPoints()
        {
            System.Collections.ObjectModel.Collection<CPPoint3D> pointsCollection = new System.Collections.ObjectModel.Collection<CPPoint3D>();
            // Returns the origin object itself in a one-element collection, not a copy.
            pointsCollection.Add(this.PtOrigin);
            return pointsCollection;
        }

        public override bool AcceptSnapType(SnapType type)
        {
            if (type == SnapType.Point)
                return true;

            return false;
        }

        /// <summary>
        /// Point snaps return a copy of the origin, so changing the result does not move this
        /// point. Other snap types fall through to the base class.
        /// </summary>
        public override CPPoint3D GetSnapPoint(SnapType snapType, CPPoint3D cursorPosition, CPPoint3D origin = null)
        {
            if (snapType == SnapType.Point)
                return (new CPPoint3D(this.PtOrigin));

            return base.GetSnapPoint(snapType, cursorPosition, origin);
        }

        protected override List<CPEngineControl.CPBlip> CalculateBlips(CPObjectFilter filter)
        {
            List<CPEngineControl.CPBlip> blips = new List<CPEngineControl.CPBlip>();
            // Adds a single blip at the origin. Unlike drawing, an infinite Z is passed unchanged.
            blips.Add(new CPEngineControl.CPBlip(this, PtOrigin.X, PtOrigin.Y, PtOrigin.Z, CPEngineControl.CPBlipType.None));
            return blips;
        }

        public override string ToString()
        {
            return ("ShowSymbol:" + ShowSymbol.ToString() + "\n" +
                    "this.LabelName:" + this.LabelName.ToString() + "\n" +
                    "this.LabelDescription:" + this.LabelDescription.ToString() + "\n" +
                    "LabelQuota:" + this.LabelElevation.ToString() + "\n");
        }

        /// <summary>
        /// Only when Version is 1 are the labels, ShowSymbol and origin read, in the order
        /// SerializeOut writes them. Labels are rebuilt empty and then filled from the stream.
        /// ShowSymbol is applied through slot 3 after the base data is read, so it overrides that
        /// slot's flag.
        /// </summary>
        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);

            if (Version == 1)
            {
                LabelName = new CPGraphLabel(Layer, null, null, "", false);
                LabelName.SerializeIn(binStream);
                LabelName.Parent = this;
                LabelDescription = new CPGraphLabel(Layer, null, null, "", false);
                LabelDescription.SerializeIn(binStream);
                LabelDescription.Parent = this;
                LabelElevation = new CPGraphLabel(Layer, null, null, "", false);
                LabelElevation.SerializeIn(binStream);
                LabelElevation.Parent = this;

                ShowSymbol = binStream.ReadBoolean();
                PtOrigin = new CPPoint3D();
                PtOrigin.SerializeIn(binStream);
            }
        }

        /// <summary>
        /// Must stay in step with SerializeIn: base data, then the name, description and elevation
        /// labels, then the ShowSymbol flag, then the origin.
        /// </summary>
        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);
            LabelName.SerializeOut(binStream);
            LabelDescription.SerializeOut(binStream);
            LabelElevation.SerializeOut(binStream);
            binStream.Write(ShowSymbol);
            PtOrigin.SerializeOut(binStream);
        }
    }
}
