/*
 * Stores a style's attributes as numbered slots and resolves them for drawing, filling any
 * property a slot leaves unset from a chain of parent styles. Each typed getter checks the slot's
 * attribute type, builds a new attribute from the stored one and the owning drawing settings, and
 * then, if that attribute is not complete and a parent exists, asks the parent's getter for the
 * same slot and copies over each property whose check reports it unset. Because the parent's
 * getter resolves through its own parent in the same way, inheritance reaches up a chain of any
 * depth. SetAttribute keeps the slots and the drawing settings' attribute container in step, and
 * the two disk methods write and read the style's fields in one fixed order.
 */
using System;

using System.IO;
using System.Reflection;
using System.Collections.Generic;

using SysaNix;

using CPGraphic.Attribute;
using CPGraphic.Document.Settings;

namespace CPGraphic.Style
{
    /// <summary>
    /// Class that defines the common properties and behaviours for all the CPStyle classes.
    /// </summary>
    public partial class CPStyle : CPNameable
    {
        #region Class variables

        /// <summary>
        /// Holds this style's own attributes by slot order. GetAttribute returns null for a slot
        /// with no attribute, and SetAttribute hands back the attribute it displaced. The
        /// constructor creates it, and the getters, SetAttribute and both disk methods all go
        /// through it.
        /// </summary>
        private CPAttributeCollection attributeCollection = null;

        #endregion

        #region Class properties

        /// <summary>
        /// This property gets or sets the drawing settings that this style belongs to.
        /// </summary>
        public CPDrawingSettings DrawingSettings 
        {
            // The drawing settings are kept in the inherited Parent reference and cast back on
            // each read, so Parent must hold a CPDrawingSettings or this getter throws an invalid
            // cast exception.
            get { return (CPDrawingSettings)Parent; }
            // Private, so a style is tied to its drawing settings only through the constructor;
            // the getters, SetAttribute and SerializeIn all reach the attribute container through
            // this value.
            private set { Parent = value; } 
        }

        /// <summary>
        /// This property gets or sets the style type.
        /// </summary>
        public StyleType StyleType { get; set; }

        /// <summary>
        /// This property gets or sets the parent style.
        /// </summary>
        public CPStyle ParentStyle { get; set; }

        /// <summary>
        /// This property gets or sets the value that determines if this is a default style.
        /// </summary>
        public bool IsDefaultStyle { get; set; }

        /// <summary>
        /// This property gets or sets the value that determines if this is the current style.
        /// </summary>
        public bool IsCurrentStyle { get; set; }

        #endregion

        #region Class constructors

        /// <summary>
        /// Protected constructor for the CPStyle class.
        /// </summary>
        /// <param name="type">Style type.</param>
        /// <param name="name">Style's name.</param>
        /// <param name="description">Style's description.</param>
        /// <param name="drawingSettings">Drawing settings.</param>
        protected CPStyle(StyleType type, string name, string description, CPDrawingSettings drawingSettings)
            : base (ObjectType.Style, name, description)
        {
            // The settings are stored before the collection is created. A new style starts with no
            // parent and is neither the default nor the current style, so every getter first
            // answers from this style's own slots alone.
            StyleType = type;
            DrawingSettings = drawingSettings;
            this.attributeCollection = new CPAttributeCollection();
            ParentStyle = null;
            IsDefaultStyle = false;
            IsCurrentStyle = false;
        }
        #endregion

        #region Class methods

        /// <summary>
        /// Type of the attribute at an order; each style overrides it with its own order enum.
        /// </summary>
        public virtual AttributeType GetAttributeTypeAt(int order)
        {
            // In this base version an empty slot raises IndexOutOfRangeException, so a getter's
            // null branch below can be reached only when an override reports a type for a slot
            // that holds no attribute.
            CPAttribute attribute = attributeCollection.GetAttribute(order);
            if (attribute == null)
                throw new IndexOutOfRangeException();
            return attribute.AttributeType;
        }

        /// <summary>
        /// This method returns a color only attribute for a specific view.
        /// </summary>
        /// <param name="index">View index</param>
        /// <returns> A color only attribute.</returns>
        public CPAttributeColorOnly GetColorOnlyAttribute(Int32 index) 
        {
            // The type check runs before the cast on the next line, so asking for the wrong kind
            // raises a plain "Wrong attribute type" exception rather than an invalid cast.
            if (GetAttributeTypeAt(index) != AttributeType.ColorOnly) { throw new Exception("Wrong attribute type"); }

            CPAttributeColorOnly attribute = (CPAttributeColorOnly)this.attributeCollection.GetAttribute(index);

            // A stored attribute is resolved against the parent. An empty slot falls through to
            // the parent's attribute, or fails with AttributeNotFilled when there is no parent.
            if (attribute != null)
            {
                // Builds a new attribute from the stored one and the drawing settings, so any
                // inherited values below are written to this new instance and not to the reference
                // held in the collection.
                attribute = new CPAttributeColorOnly(attribute, DrawingSettings);

                // Complete() false means at least one property is unset. With no parent, the
                // incomplete attribute is returned as it is.
                if (attribute.Complete() == false && ParentStyle != null)
                {
                    // Recurses on the parent with the same slot index, so the parent must report
                    // the same attribute type there or its own check throws. The parent chain must
                    // end, since each level calls the next one.
                    CPAttributeColorOnly att = ParentStyle.GetColorOnlyAttribute(index);

                    // A null parent result is reported as Not_consistent instead of being read
                    // from.
                    if (att == null) { throw new CPException(CPStatus.Not_consistent, MethodBase.GetCurrentMethod()); }

                    // Only an unset color is taken from the parent; a color this style sets itself
                    // always wins.
                    if (attribute.ColorOK() == false) { attribute.Color = att.Color; }
                }
            }
            else
            {
                if (ParentStyle != null)
                {
                    CPAttributeColorOnly att = ParentStyle.GetColorOnlyAttribute(index);

                    if (att == null) { throw new CPException(CPStatus.Not_consistent, MethodBase.GetCurrentMethod()); }

                    // The parent's fully resolved attribute is returned whole, so an empty slot
                    // here behaves as if this style did not define the slot at all.
                    return att;
                }
                else { throw new CPException(CPStatus.AttributeNotFilled, MethodBase.GetCurrentMethod()); }
            }

            return attribute;
        }

        /// <summary>
        /// This method returns a background attribute for a specific view.
        /// </summary>
        /// <param name="index">View index</param>
        /// <returns> A background attribute.</returns>
        public CPAttributeBackground GetBackgroundAttribute(Int32 index) 
        {
            // Same resolution as the color-only getter, except that an empty slot always throws
            // AttributeNotFilled, even when a parent exists.
            if (GetAttributeTypeAt(index) != AttributeType.Background) { throw new Exception("Wrong attribute type"); }

            CPAttributeBackground attribute = (CPAttributeBackground)this.attributeCollection.GetAttribute(index);

            if (attribute != null)
            {
                attribute = new CPAttributeBackground(attribute, DrawingSettings);

                // Inherits Color and TurnedOn separately, so a child can override one and keep the
                // parent's other.
                if (attribute.Complete() == false && ParentStyle != null)
                {
                    CPAttributeBackground att = ParentStyle.GetBackgroundAttribute(index);

                    if (att == null) { throw new CPException(CPStatus.Not_consistent, MethodBase.GetCurrentMethod()); }

                    if (attribute.ColorOK() == false) { attribute.Color = att.Color; }
                    if (attribute.TurnedOnOK() == false) { attribute.TurnedOn = att.TurnedOn; }
                }
            }
            else { throw new CPException(CPStatus.AttributeNotFilled, MethodBase.GetCurrentMethod()); }

            return attribute;
        }

        /// <summary>
        /// This method returns a crosshatch attribute for a specific view.
        /// </summary>
        /// <param name="index">View index</param>
        /// <returns> A crosshatch attribute.</returns>
        public CPAttributeCrosshatch GetCrosshatchAttribute(Int32 index) 
        {
            // An empty crosshatch slot throws AttributeNotFilled and is never answered by the
            // parent style.
            if (GetAttributeTypeAt(index) != AttributeType.Crosshatch) { throw new Exception("Wrong attribute type"); }

            CPAttributeCrosshatch attribute = (CPAttributeCrosshatch)this.attributeCollection.GetAttribute(index);

            if (attribute != null)
            {
                attribute = new CPAttributeCrosshatch(attribute, DrawingSettings);

                if (attribute.Complete() == false && ParentStyle != null)
                {
                    CPAttributeCrosshatch att = ParentStyle.GetCrosshatchAttribute(index);

                    if (att == null) { throw new CPException(CPStatus.Not_consistent, MethodBase.GetCurrentMethod()); }

                    // Each of the four crosshatch properties is taken from the parent only if this
                    // style leaves it unset. For example, a child that sets only Angle keeps its
                    // own Angle and gets the border flag, hatch flag and Distance from the
                    // parent's resolved attribute.
                    if (attribute.TurnedOnBorderOK() == false) { attribute.TurnedOnBorder = att.TurnedOnBorder; }
                    if (attribute.TurnedOnHatchOK() == false) { attribute.TurnedOnHatch = att.TurnedOnHatch; }
                    if (attribute.DistanceOK() == false) { attribute.Distance = att.Distance; }
                    if (attribute.AngleOK() == false) { attribute.Angle = att.Angle; }
                }
            }
            else { throw new CPException(CPStatus.AttributeNotFilled, MethodBase.GetCurrentMethod()); }

            return attribute;
        }

        /// <summary>
        /// This method returns a label attribute for a specific view.
        /// </summary>
        /// <param name="index">View index</param>
        /// <returns> A label attribute.</returns>
        public CPAttributeLabel GetLabelAttribute(Int32 index) 
        {
            // Label slots must be filled on this style; a parent only fills the unset properties
            // of an attribute that is present.
            if (GetAttributeTypeAt(index) != AttributeType.Label) { throw new Exception("Wrong attribute type"); }

            CPAttributeLabel attribute = (CPAttributeLabel)this.attributeCollection.GetAttribute(index);

            if (attribute != null)
            {
                attribute = new CPAttributeLabel(attribute, DrawingSettings);

                if (attribute.Complete() == false && ParentStyle != null)
                {
                    CPAttributeLabel att = ParentStyle.GetLabelAttribute(index);

                    if (att == null) { throw new CPException(CPStatus.Not_consistent, MethodBase.GetCurrentMethod()); }

                    // Every label property from color through pitch is checked on its own, so a
                    // label that sets only Height and Bold inherits the remaining seventeen
                    // properties from the parent's resolved label.
                    if (attribute.ColorOK() == false) { attribute.Color = att.Color; }
                    if (attribute.FontNameOK() == false) { attribute.FontName = att.FontName; }
                    if (attribute.AlignmentOK() == false) { attribute.Alignment = att.Alignment; }
                    if (attribute.RotationOK() == false) { attribute.Rotation = att.Rotation; }
                    if (attribute.HeightOK() == false) { attribute.Height = att.Height; }
                    if (attribute.WidthOK() == false) { attribute.Width = att.Width; }
                    if (attribute.BoldOK() == false) { attribute.Bold = att.Bold; }
                    if (attribute.ItalicOK() == false) { attribute.Italic = att.Italic; }
                    if (attribute.UnderlineOK() == false) { attribute.Underline = att.Underline; }
                    if (attribute.ScaleXOK() == false) { attribute.ScaleX = att.ScaleX; }
                    if (attribute.ScaleYOK() == false) { attribute.ScaleY = att.ScaleY; }
                    if (attribute.DisplacementXOK() == false) { attribute.DisplacementX = att.DisplacementX; }
                    if (attribute.DisplacementYOK() == false) { attribute.DisplacementY = att.DisplacementY; }
                    if (attribute.WeightOK() == false) { attribute.Weight = att.Weight; }
                    if (attribute.MipLevelOK() == false) { attribute.Miplevels = att.Miplevels; }
                    if (attribute.CharSetOK() == false) { attribute.CharSet = att.CharSet; }
                    if (attribute.OutputOK() == false) { attribute.Output = att.Output; }
                    if (attribute.QualityOK() == false) { attribute.Quality = att.Quality; }
                    if (attribute.PitchOK() == false) { attribute.Pitch = att.Pitch; }
                }
            }
            else { throw new CPException(CPStatus.AttributeNotFilled, MethodBase.GetCurrentMethod()); }

            return attribute;
        }

        /// <summary>
        /// This method returns a label style attribute for a specific view.
        /// </summary>
        /// <param name="index">View index</param>
        /// <returns> A label style attribute.</returns>
        public CPAttributeLabelStyle GetLabelStyleAttribute(Int32 index) 
        {
            // Unlike the other getters, this one does no parent lookup at all: the returned
            // attribute carries only what this style stores, even when it is incomplete.
            if (GetAttributeTypeAt(index) != AttributeType.LabelStyle) { throw new Exception("Wrong attribute type"); }

            CPAttributeLabelStyle attribute = (CPAttributeLabelStyle)this.attributeCollection.GetAttribute(index);

            // The new instance is built from the stored attribute and the drawing settings, as in
            // the other getters, before it is returned.
            if (attribute != null) { attribute = new CPAttributeLabelStyle(attribute, DrawingSettings); }
            else { throw new CPException(CPStatus.AttributeNotFilled, MethodBase.GetCurrentMethod()); }

            return attribute;
        }

        /// <summary>
        /// This method returns a table attribute for a specific view.
        /// </summary>
        /// <param name="index">View index</param>
        /// <returns> A table attribute.</returns>
        public CPAttributeTable GetTableAttribute(Int32 index) 
        {
            // An empty table slot throws AttributeNotFilled and does not fall back to the parent.
            if (GetAttributeTypeAt(index) != AttributeType.Table) { throw new Exception("Wrong attribute type"); }

            CPAttributeTable attribute = (CPAttributeTable)this.attributeCollection.GetAttribute(index);

            if (attribute != null)
            {
                attribute = new CPAttributeTable(attribute, DrawingSettings);

                if (attribute.Complete() == false && ParentStyle != null)
                {
                    CPAttributeTable att = ParentStyle.GetTableAttribute(index);

                    if (att == null) { throw new CPException(CPStatus.Not_consistent, MethodBase.GetCurrentMethod()); }

                    if (attribute.TopMarginOK() == false) { attribute.TopMargin = att.TopMargin; }
                    // This check is named ButtonMarginOK while the value copied is BottomMargin,
                    // so a renaming of either member must keep this pair together.
                    if (attribute.ButtonMarginOK() == false) { attribute.BottomMargin = att.BottomMargin; }
                    if (attribute.RightMarginOK() == false) { attribute.RightMargin = att.RightMargin; }
                    if (attribute.LeftMarginOK() == false) { attribute.LeftMargin = att.LeftMargin; }
                    // Rotation is inherited on its own, apart from the four margins.
                    if (attribute.RotationOK() == false) { attribute.Rotation = att.Rotation; }
                }
            }
            else { throw new CPException(CPStatus.AttributeNotFilled, MethodBase.GetCurrentMethod()); }

            return attribute;
        }

        /// <summary>
        /// This method returns a graphic scale attribute for a specific view.
        /// </summary>
        /// <param name="index">View index</param>
        /// <returns> A graphic scale attribute.</returns>
        public CPAttributeGraphicScale GetGraphicScaleAttribute(Int32 index) 
        {
            // Resolves like the color-only getter: a present attribute is completed from the
            // parent, and an empty slot returns the parent's attribute whole.
            if (GetAttributeTypeAt(index) != AttributeType.GraphicScale) { throw new Exception("Wrong attribute type"); }

            CPAttributeGraphicScale attribute = (CPAttributeGraphicScale)this.attributeCollection.GetAttribute(index);

            if (attribute != null)
            {
                attribute = new CPAttributeGraphicScale(attribute, DrawingSettings);

                if (attribute.Complete() == false && ParentStyle != null)
                {
                    CPAttributeGraphicScale att = ParentStyle.GetGraphicScaleAttribute(index);

                    if (att == null) { throw new CPException(CPStatus.Not_consistent, MethodBase.GetCurrentMethod()); }

                    // Color, Fill, Height, Width and Rotation are each inherited only when unset
                    // here.
                    if (attribute.ColorOK() == false) { attribute.Color = att.Color; }
                    if (attribute.FillOK() == false) { attribute.Fill = att.Fill; }
                    if (attribute.HeightOK() == false) { attribute.Height = att.Height; }
                    if (attribute.WidthOK() == false) { attribute.Width = att.Width; }
                    if (attribute.RotationOK() == false) { attribute.Rotation = att.Rotation; }
                }
            }
            else
            {
                // An empty slot with a parent answers with the parent's resolved graphic scale.
                // Without a parent it throws AttributeNotFilled.
                if (ParentStyle != null)
                {
                    CPAttributeGraphicScale att = ParentStyle.GetGraphicScaleAttribute(index);

                    if (att == null) { throw new CPException(CPStatus.Not_consistent, MethodBase.GetCurrentMethod()); }

                    return att;
                }
                else { throw new CPException(CPStatus.AttributeNotFilled, MethodBase.GetCurrentMethod()); }
            }

            return attribute;
        }

        /// <summary>
        /// This method returns a line attribute for a specific view.
        /// </summary>
        /// <param name="index">View index.</param>
        /// <returns> A line attribute.</returns>
        public CPAttributeLine GetLineAttribute(Int32 index) 
        {
            // Line slots use the full fallback: a present attribute is completed from the parent,
            // and an empty slot is answered entirely by the parent.
            if (GetAttributeTypeAt(index) != AttributeType.Line) { throw new Exception("Wrong attribute type"); }

            CPAttributeLine attribute = (CPAttributeLine)this.attributeCollection.GetAttribute(index);

            if (attribute != null)
            {
                attribute = new CPAttributeLine(attribute, DrawingSettings);

                if (attribute.Complete() == false && ParentStyle != null)
                {
                    CPAttributeLine att = ParentStyle.GetLineAttribute(index);

                    if (att == null) { throw new CPException(CPStatus.Not_consistent, MethodBase.GetCurrentMethod()); }

                    // For example, a child line with a color set but no pattern and no thickness
                    // keeps its own color and takes PatternLine and Thickness from the parent; if
                    // the parent also lacks them, they come from the grandparent through the
                    // parent's own call.
                    if (attribute.ColorOK() == false) { attribute.Color = att.Color; }
                    if (attribute.PatternOK() == false) { attribute.PatternLine = att.PatternLine; }
                    if (attribute.ThicknessOK() == false) { attribute.Thickness = att.Thickness; }
                }
            }
            else
            {
                // With no attribute here, the parent's resolved line is returned directly, and
                // without a parent the call throws AttributeNotFilled.
                if (ParentStyle != null)
                {
                    CPAttributeLine att = ParentStyle.GetLineAttribute(index);

                    if (att == null) { throw new CPException(CPStatus.Not_consistent, MethodBase.GetCurrentMethod()); }

                    return att;
                }
                else { throw new CPException(CPStatus.AttributeNotFilled, MethodBase.GetCurrentMethod()); }
            }

            return attribute; 
        }

        /// <summary>
        /// This method returns a Line style attribute for a specific view.
        /// </summary>
        /// <param name="index">View index</param>
        /// <returns> A line style attribute.</returns>
        public CPAttributeLineStyle GetLineStyleAttribute(Int32 index) 
        {
            // A line style slot has a single inheritable property, ElementTemplate. An empty slot
            // falls back to the parent as line slots do.
            if (GetAttributeTypeAt(index) != AttributeType.LineStyle) { throw new Exception("Wrong attribute type"); }

            CPAttributeLineStyle attribute = (CPAttributeLineStyle)this.attributeCollection.GetAttribute(index);

            if (attribute != null)
            {
                attribute = new CPAttributeLineStyle(attribute, DrawingSettings);

                if (attribute.Complete() == false && ParentStyle != null)
                {
                    CPAttributeLineStyle att = ParentStyle.GetLineStyleAttribute(index);

                    if (att == null) { throw new CPException(CPStatus.Not_consistent, MethodBase.GetCurrentMethod()); }

                    // ElementTemplate is the only property filled in here, so Complete() being
                    // false can lead to no more than this one copy.
                    if (attribute.ElementTemplateOK() == false) { attribute.ElementTemplate = att.ElementTemplate; }
                }
            }
            else
            {
                if (ParentStyle != null)
                {
                    CPAttributeLineStyle att = ParentStyle.GetLineStyleAttribute(index);

                    if (att == null) { throw new CPException(CPStatus.Not_consistent, MethodBase.GetCurrentMethod()); }

                    return att;
                }
                else { throw new CPException(CPStatus.AttributeNotFilled, MethodBase.GetCurrentMethod()); }
            }

            return attribute; 
        }

        /// <summary>
        /// This method returns a point attribute for a specific view.
        /// </summary>
        /// <param name="index">View index</param>
        /// <returns> A point attribute.</returns>
        public CPAttributePoint GetPointAttribute(Int32 index) 
        {
            // Point slots must be filled on this style; an empty slot throws AttributeNotFilled
            // even when a parent exists.
            if (GetAttributeTypeAt(index) != AttributeType.Point) { throw new Exception("Wrong attribute type"); }

            CPAttributePoint attribute = (CPAttributePoint)this.attributeCollection.GetAttribute(index);

            if (attribute != null)
            {
                attribute = new CPAttributePoint(attribute, DrawingSettings);

                if (attribute.Complete() == false && ParentStyle != null)
                {
                    CPAttributePoint att = ParentStyle.GetPointAttribute(index);

                    if (att == null) { throw new CPException(CPStatus.Not_consistent, MethodBase.GetCurrentMethod()); }

                    // The six point properties are inherited one by one, so a point may set only
                    // its symbol and take color, rotation, scale, decimals and separator from the
                    // parent.
                    if (attribute.ColorOK() == false) { attribute.Color = att.Color; }
                    if (attribute.SymbolOK() == false) { attribute.Symbol = att.Symbol; }
                    if (attribute.SymbolRotationOK() == false) { attribute.SymbolRotation = att.SymbolRotation; }
                    if (attribute.SymbolScaleOK() == false) { attribute.SymbolScale = att.SymbolScale; }
                    if (attribute.DecimalsOK() == false) { attribute.Decimals = att.Decimals; }
                    if (attribute.SeparatorOK() == false) { attribute.Separator = att.Separator; }
                }
            }
            else { throw new CPException(CPStatus.AttributeNotFilled, MethodBase.GetCurrentMethod()); }

            return attribute;
        }

        /// <summary>
        /// This method returns a point style attribute for a specific view.
        /// </summary>
        /// <param name="index">View index</param>
        /// <returns> A point style attribute.</returns>
        public CPAttributePointStyle GetPointStyleAttribute(Int32 index)
        {
            // An empty point style slot throws AttributeNotFilled; only a present attribute is
            // completed from the parent.
            if (GetAttributeTypeAt(index) != AttributeType.PointStyle) { throw new Exception("Wrong attribute type"); }

            CPAttributePointStyle attribute = (CPAttributePointStyle)this.attributeCollection.GetAttribute(index);

            if (attribute != null)
            {
                attribute = new CPAttributePointStyle(attribute, DrawingSettings);

                if (attribute.Complete() == false && ParentStyle != null)
                {
                    CPAttributePointStyle att = ParentStyle.GetPointStyleAttribute(index);

                    if (att == null) { throw new CPException(CPStatus.Not_consistent, MethodBase.GetCurrentMethod()); }

                    if (attribute.ColorOK() == false) { attribute.Color = att.Color; }
                    if (attribute.SymbolOK() == false) { attribute.Symbol = att.Symbol; }
                    if (attribute.SymbolRotationOK() == false) { attribute.SymbolRotation = att.SymbolRotation; }
                    if (attribute.SymbolScaleOK() == false) { attribute.SymbolScale = att.SymbolScale; }
                    if (attribute.DecimalsOK() == false) { attribute.Decimals = att.Decimals; }
                    if (attribute.SeparatorOK() == false) { attribute.Separator = att.Separator; }
                    // Beyond the point properties, the three show flags for name, elevation and
                    // description are also inherited when unset.
                    if (attribute.ShowNameOK() == false) { attribute.ShowName = att.ShowName; }
                    if (attribute.ShowElevationOK() == false) { attribute.ShowElevation = att.ShowElevation; }
                    if (attribute.ShowDescriptionOK() == false) { attribute.ShowDescription = att.ShowDescription; }
                }
            }
            else { throw new CPException(CPStatus.AttributeNotFilled, MethodBase.GetCurrentMethod()); }

            return attribute;
        }

        /// <summary>
        /// This method returns a sheet attribute for a specific view.
        /// </summary>
        /// <param name="index">View index</param>
        /// <returns> A sheet attribute.</returns>
        public CPAttributeSheet GetSheetAttribute(Int32 index) 
        {
            // Sheet slots must be filled on this style; the parent supplies only the unset size,
            // rotation and mesh properties.
            if (GetAttributeTypeAt(index) != AttributeType.Sheet) { throw new Exception("Wrong attribute type"); }

            CPAttributeSheet attribute = (CPAttributeSheet)this.attributeCollection.GetAttribute(index);

            if (attribute != null)
            {
                attribute = new CPAttributeSheet(attribute, DrawingSettings);

                if (attribute.Complete() == false && ParentStyle != null)
                {
                    CPAttributeSheet att = ParentStyle.GetSheetAttribute(index);

                    if (att == null) { throw new CPException(CPStatus.Not_consistent, MethodBase.GetCurrentMethod()); }

                    if (attribute.HeightOK() == false) { attribute.Height = att.Height; }
                    if (attribute.WidthOK() == false) { attribute.Width = att.Width; }
                    if (attribute.RotationOK() == false) { attribute.Rotation = att.Rotation; }
                    if (attribute.MeshTypeOK() == false) { attribute.MeshType = att.MeshType; }
                    if (attribute.MeshCrossSizeOK() == false) { attribute.MeshCrossSize = att.MeshCrossSize; }
                }
            }
            else { throw new CPException(CPStatus.AttributeNotFilled, MethodBase.GetCurrentMethod()); }

            return attribute;
        }

        /// <summary>
        /// This method returns a ramp attribute for a specific view.
        /// </summary>
        /// <param name="index">View index</param>
        /// <returns> A ramp attribute.</returns>
        public CPAttributeRamp GetRampAttribute(Int32 index) 
        {
            // Ramp slots use the full fallback, like line slots: they are completed from the
            // parent when present and taken whole from the parent when empty.
            if (GetAttributeTypeAt(index) != AttributeType.Ramp) { throw new Exception("Wrong attribute type"); }

            CPAttributeRamp attribute = (CPAttributeRamp)this.attributeCollection.GetAttribute(index);

            if (attribute != null)
            {
                attribute = new CPAttributeRamp(attribute, DrawingSettings);

                if (attribute.Complete() == false && ParentStyle != null)
                {
                    CPAttributeRamp att = ParentStyle.GetRampAttribute(index);

                    if (att == null) { throw new CPException(CPStatus.Not_consistent, MethodBase.GetCurrentMethod()); }

                    // The ramp type, both trace percentages, the distance and the two fix flags
                    // are each inherited on their own.
                    if (attribute.RampTypeOK() == false) { attribute.RampType = att.RampType; }
                    if (attribute.MajorTracePercentOK() == false) { attribute.MajorTracePercent = att.MajorTracePercent; }
                    if (attribute.MinorTracePercentOK() == false) { attribute.MinorTracePercent = att.MinorTracePercent; }
                    if (attribute.DistanceOK() == false) { attribute.Distance = att.Distance; }
                    if (attribute.FixCrossLinesOK() == false) { attribute.FixCrossLines = att.FixCrossLines; }
                    if (attribute.FixBigSpacesOK() == false) { attribute.FixBigSpaces = att.FixBigSpaces; }
                }
            }
            else
            {
                // An empty ramp slot returns the parent's resolved ramp, or throws
                // AttributeNotFilled when the style has no parent.
                if (ParentStyle != null)
                {
                    CPAttributeRamp att = ParentStyle.GetRampAttribute(index);

                    if (att == null) { throw new CPException(CPStatus.Not_consistent, MethodBase.GetCurrentMethod()); }

                    return att;
                }
                else { throw new CPException(CPStatus.AttributeNotFilled, MethodBase.GetCurrentMethod()); }
            }

            return attribute;
        }

        /// <summary>
        /// This method returns an image attribute for a specific view.
        /// </summary>
        /// <param name="index">View index</param>
        /// <returns> An image attribute.</returns>
        public CPAttributeImage GetImageAttribute(Int32 index) 
        {
            // Image slots use the full fallback: unset ShowFrame, ShowPhotoCameraPosition and
            // Alpha come from the parent, and an empty slot returns the parent's image attribute.
            if (GetAttributeTypeAt(index) != AttributeType.Image) { throw new Exception("Wrong attribute type"); }

            CPAttributeImage attribute = (CPAttributeImage)this.attributeCollection.GetAttribute(index);

            if (attribute != null)
            {
                attribute = new CPAttributeImage(attribute, DrawingSettings);

                if (attribute.Complete() == false && ParentStyle != null)
                {
                    CPAttributeImage att = ParentStyle.GetImageAttribute(index);

                    if (att == null) { throw new CPException(CPStatus.Not_consistent, MethodBase.GetCurrentMethod()); }

                    if (attribute.ShowFrameOK() == false) { attribute.ShowFrame = att.ShowFrame; }
                    if (attribute.ShowPhotoCameraPositionOK() == false) { attribute.ShowPhotoCameraPosition = att.ShowPhotoCameraPosition; }
                    if (attribute.AlphaOK() == false) { attribute.Alpha = att.Alpha; }
                }
            }
            else
            {
                // With no image attribute here, the parent's resolved one is returned unchanged.
                if (ParentStyle != null)
                {
                    CPAttributeImage att = ParentStyle.GetImageAttribute(index);

                    if (att == null) { throw new CPException(CPStatus.Not_consistent, MethodBase.GetCurrentMethod()); }

                    return att;
                }
                else { throw new CPException(CPStatus.AttributeNotFilled, MethodBase.GetCurrentMethod()); }
            }

            return attribute;
        }

        /// <summary>
        /// This method returns a spline attribute for a specific view.
        /// </summary>
        /// <param name="index">View index</param>
        /// <returns> A spline attribute.</returns>
        public CPAttributeSpline GetSplineAttribute(Int32 index) 
        {
            // Spline slots use the full fallback as well, for type, tension and smoothing.
            if (GetAttributeTypeAt(index) != AttributeType.Spline) { throw new Exception("Wrong attribute type"); }

            CPAttributeSpline attribute = (CPAttributeSpline)this.attributeCollection.GetAttribute(index);

            if (attribute != null)
            {
                attribute = new CPAttributeSpline(attribute, DrawingSettings);

                if (attribute.Complete() == false && ParentStyle != null)
                {
                    CPAttributeSpline att = ParentStyle.GetSplineAttribute(index);

                    if (att == null) { throw new CPException(CPStatus.Not_consistent, MethodBase.GetCurrentMethod()); }

                    // The check is named RSplineTypeOK while the value copied is SplineType; both
                    // refer to the same spline type property in this pairing.
                    if (attribute.RSplineTypeOK() == false) { attribute.SplineType = att.SplineType; }
                    if (attribute.TensionOK() == false) { attribute.Tension = att.Tension; }
                    if (attribute.SmoothingOK() == false) { attribute.Smoothing = att.Smoothing; }
                }
            }
            else
            {
                // An empty spline slot is answered by the parent's resolved spline, or throws
                // AttributeNotFilled without a parent.
                if (ParentStyle != null)
                {
                    CPAttributeSpline att = ParentStyle.GetSplineAttribute(index);

                    if (att == null) { throw new CPException(CPStatus.Not_consistent, MethodBase.GetCurrentMethod()); }

                    return att;
                }
                else { throw new CPException(CPStatus.AttributeNotFilled, MethodBase.GetCurrentMethod()); }
            }

            return attribute;
        }

        /// <summary>
        /// This method sets de attribute in the especified view index.
        /// </summary>
        /// <param name="attribute">Attribute to be set in the specified index.</param>
        /// <param name="order">View index.</param>
        public void SetAttribute(CPAttribute attribute, Int32 order)
        {
            // Passing null is allowed and clears the slot. The type check runs only for a real
            // attribute, so clearing never looks up the slot's type.
            if (attribute != null)
            { 
                if (attribute.AttributeType != GetAttributeTypeAt(order)) { throw new Exception("Wrong attribute type"); }
            }

            // The new attribute is registered in the drawing settings' container first, and the
            // slot then stores whatever instance Add returns, not necessarily the object passed
            // in.
            if (attribute != null) { attribute = DrawingSettings.AttributeContainer.Add(attribute); }

            // The collection returns the attribute that previously held this slot, or null when
            // the slot was empty.
            CPAttribute att = attributeCollection.SetAttribute(order, attribute);
            
            // The displaced attribute is taken out of the container after the new one is in place,
            // so each replacement pairs one Add with one Remove.
            if (att != null) { DrawingSettings.AttributeContainer.Remove(att); }
        }

        #region Disk methods

        /// <summary>
        /// This method reads the content of the object from a binary file.
        /// </summary>
        /// <param name="binStream">Binary file from where the object will be read.</param>
        public override void SerializeIn(BinaryReader binStream)
        {
            // The base class reads its own fields first, including the Version checked next, so
            // the read order matches SerializeOut.
            base.SerializeIn(binStream);

            // Only version 1 data carries style fields; for any other version just the base fields
            // are read and the style keeps its constructor defaults.
            if (Version == 1)
            {
                // The fields are read in the same order SerializeOut writes them: type as Int32,
                // default flag, current flag, parent Guid string, then the attribute slots.
                StyleType = (StyleType)binStream.ReadInt32();
                IsDefaultStyle = binStream.ReadBoolean();
                IsCurrentStyle = binStream.ReadBoolean();
                // Only the parent's Guid is read here. ParentStyle itself is not set by this
                // method, and a style written without a parent reads back Guid.Empty.
                ParentGuid = new Guid(binStream.ReadString());

                // The slots are rebuilt through the container's AttributeMap, so DrawingSettings
                // must already be set, as the constructor does, before this is called.
                attributeCollection.SerializeIn(binStream, DrawingSettings.AttributeContainer.AttributeMap);
            }
        }

        /// <summary>
        /// This method writes the content of the object into a binary file.
        /// </summary>
        /// <param name="binStream">Binary file where the object will be saved.</param>
        public override void SerializeOut(BinaryWriter binStream)
        {
            // The base class writes its fields first, matching the read order in SerializeIn.
            base.SerializeOut(binStream);

            // StyleType is written as Int32 so SerializeIn can cast it straight back.
            binStream.Write((Int32)StyleType);
            binStream.Write(IsDefaultStyle);
            binStream.Write(IsCurrentStyle);
            // A style with no parent writes Guid.Empty as text, so the Guid string read back is
            // always present and always parseable.
            if (ParentStyle == null) { binStream.Write(Guid.Empty.ToString()); }
            else { binStream.Write(ParentStyle.Guid.ToString()); }
            // Only this style's own slots are written. Values inherited from the parent are
            // resolved at read time by the getters and are never saved here.
            attributeCollection.SerializeOut(binStream);
        }

        #endregion
        #endregion
    }
}
