/*
 * Resolves the display settings of a drawing element by laying per-object attribute overrides over
 * a shared style, and moves, rotates and scales its point drawables. Each typed Get…Attribute
 * method builds a result for an attribute index from the private override collection and fills any
 * unset field from Style. Each protected setter reads that resolved attribute, changes one field,
 * marks that field's flag and passes the whole object to SetAttribute, which registers it with its
 * drawing settings' container and unregisters the entry it replaces. TransformPoints chains
 * RotatePoints, ScalePoints and TranslatePoints about the block origin. SerializeIn must read
 * exactly what SerializeOut writes, in the same order: three flags, the style Guid as text, then
 * an attribute count or -1, followed by the attributes.
 */
#region

using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using SysaNix;
using CPEngineControl;
using CPEngineControl.Drawable;
using TortaTix;
using TortaTix.BasicObjects;
using TortaTix.General;
using TortaTix.Point;
using CPGraphic.Attribute;
using CPGraphic.Layer;
using CPGraphic.Document;
using CPGraphic.Document.Settings;
using CPGraphic.Font;
using CPGraphic.Pattern;
using CPGraphic.Style;
using CPGraphic.Symbol;
using Color = System.Drawing.Color;

#endregion

namespace CPGraphic.GraphObject
{
    /// <summary>
    /// Derived element types are expected to override PopulateDrawableCollection and
    /// GetBoundaryPoints. The versions here return an empty drawable collection and a
    /// Missing_implementation status.
    /// </summary>
    public class CPExtendedGraphObject : CPGraphObject
    {
        #region Constructor

        /// <summary>
        /// A new element on layer drawn with style: it starts with no attribute overrides and no
        /// drawables, so every display value comes from the style until one is set.
        /// </summary>
        public CPExtendedGraphObject(CPLayer layer, CPStyle style, GraphType graphType, bool addToLayer = true)
            : base(layer, graphType, addToLayer)
        {
            Style = style;
            AttributeCollection = new CPAttributeCollection();
            DrawableCollection = new CPDrawableCollection();
            // A new element starts as the owner of its geometry object. The copy constructor and
            // SerializeIn take this flag from their source instead.
            OwnGeomObject = true;
        }

        /// <summary>
        /// Builds a copy that shares the source's Style, Parent, Owner and Layer references. It
        /// gets its own attribute collection and an empty drawable collection, and is detached from
        /// any block.
        /// </summary>
        public CPExtendedGraphObject(CPExtendedGraphObject obj) : base(obj)
        {
            FollowLayer = obj.FollowLayer;
            FollowBlock = obj.FollowBlock;
            // SetPoint writes coordinates into the extent points this object already holds, so the
            // copy's extents get the source's values without sharing the source's point objects.
            PtMax.SetPoint(obj.PtMax.X, obj.PtMax.Y, obj.PtMax.Z);
            PtMin.SetPoint(obj.PtMin.X, obj.PtMin.Y, obj.PtMin.Z);
            // A source without overrides still yields an empty collection, so the getters and
            // SetAttribute always have a collection to work with.
            if (obj.AttributeCollection != null)
            {
                // The overrides are rebuilt against the drawing settings of this object's
                // GraphDoc, as it stands after the base constructor has run.
                AttributeCollection = new CPAttributeCollection(obj.AttributeCollection, GraphDoc.Settings.DrawingSettings);
            }
            else
            {
                AttributeCollection = new CPAttributeCollection();
            }
            // Drawables are not carried over. The copy has none until PopulateDrawableCollection
            // is run for it.
            DrawableCollection = new CPDrawableCollection();
            Style = obj.Style;
            Parent = obj.Parent;
            Owner = obj.Owner;
            OwnGeomObject = obj.OwnGeomObject;
            // Block is cleared even when the source sat inside a block. Until a block is assigned,
            // TransformPoints on the copy works about (0, 0, 0) and GetFollowColor ignores
            // FollowBlock.
            Block = null;
            GraphType = obj.GraphType;
            Layer = obj.Layer;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Written by SerializeOut and restored by SerializeIn. No other code here reads it.
        /// </summary>
        public bool OwnGeomObject { get; set; }

        /// <summary>
        /// Per-object overrides, keyed by the attribute index each Get…Attribute method takes. An
        /// entry can leave fields unset; those are filled from Style when the entry is read.
        /// </summary>
        CPAttributeCollection AttributeCollection { get; set; }

        /// <summary>
        /// When set, it supplies the origin for TransformPoints and the colour for GetFollowColor
        /// when FollowBlock is on. A block of type Symbol stops SerializeOut from writing the
        /// overrides.
        /// </summary>
        public CPGraphBlock Block { get; set; }

        /// <summary>
        /// Only takes effect in GetFollowColor when Block is also set, and FollowLayer is checked
        /// before it.
        /// </summary>
        public bool FollowBlock { get; set; }

        /// <summary>
        /// When true, GetFollowColor returns the layer's colour, regardless of Block or
        /// FollowBlock.
        /// </summary>
        public bool FollowLayer { get; set; }

        public CPGraphObjCollection ObjCollection { get; set; }

        /// <summary>
        /// Fallback for every attribute field this object leaves unset. It is saved by Guid and
        /// looked up in the document's style collection on load. When it is null, each getter reads
        /// the stored override at its index directly.
        /// </summary>
        public CPStyle Style { get; set; }

        #endregion

        #region EventHandler

        /// <summary>
        /// The base version throws away any drawables built earlier and returns the same collection
        /// object, now empty. The filter and isLink arguments are not used here.
        /// </summary>
        public override CPDrawableCollection PopulateDrawableCollection(CPObjectFilter filter, bool isLink)
        {
            DrawableCollection.Clear();
            return DrawableCollection;
        }

        /// <summary>
        /// Shifts every blip in the list in place by transPoint, on X, Y and Z; the list itself is
        /// not replaced. Example: blip (1, 2, 0) with transPoint (10, -2, 5) becomes (11, 0, 5). A
        /// null transPoint changes nothing and returns Invalid_pointer.
        /// </summary>
        protected CPStatus TranslateBlips(ref List<CPBlip> blips, CPPoint3D transPoint)
        {
            if (transPoint != null)
            {
                foreach (CPBlip blip in blips)
                {
                    blip.X += transPoint.X;
                    blip.Y += transPoint.Y;
                    blip.Z += transPoint.Z;
                }
                return CPStatus.OK;
            }
            return CPStatus.Invalid_pointer;
        }

        #region Attribute

        #region Label

        /// <summary>
        /// Resolves the label attribute at index in one of four ways. With no style, it returns a
        /// new attribute built from the stored override. With a complete override, it returns a new
        /// attribute built from that override. With a partial override, it returns that new
        /// attribute with each unset field taken from the style. With no usable override, it
        /// returns the style's own attribute. Fill-ins are written onto the newly built object, not
        /// onto the stored entry.
        /// </summary>
        public CPAttributeLabel GetLabelAttribute(int index)
        {
            // Without a style there is nothing to fall back on, so the entry at index is read
            // directly. This path skips the ContainsKey and null checks used below, and the result
            // may still have unset fields.
            if (Style == null)
            {
                return new CPAttributeLabel((CPAttributeLabel)AttributeCollection.Attributes[index], null);
            }

            // Fetched up front because both the partial-merge path and the no-override path need
            // it.
            CPAttributeLabel styleAttribute = Style.GetLabelAttribute(index);

            // An override counts only if the key exists and its value is not null. A null entry
            // behaves like a missing one and falls through to the style.
            if (AttributeCollection != null && AttributeCollection.Attributes.ContainsKey(index) && AttributeCollection.Attributes[index] != null)
            {
                CPAttributeLabel graphAttribute = new CPAttributeLabel((CPAttributeLabel) AttributeCollection.Attributes[index], null);

                // A fully set override needs nothing from the style, so it is returned even when
                // the style has no label attribute at this index.
                if (graphAttribute.Complete())
                {
                    return graphAttribute;
                }

                // A partial override cannot be completed without a style attribute, so the lookup
                // fails with Invalid_pointer rather than returning half-filled settings.
                if (styleAttribute == null)
                {
                    throw new CPException(CPStatus.Invalid_pointer, MethodBase.GetCurrentMethod());
                }

                // Each field is checked on its own. For example, an override that sets only Color
                // and Height keeps those two values and takes font name, alignment, rotation,
                // width and the font details from the style.
                if (!graphAttribute.ColorOK())
                {
                    graphAttribute.Color = styleAttribute.Color;
                }
                if (!graphAttribute.FontNameOK())
                {
                    graphAttribute.FontName = styleAttribute.FontName;
                }
                if (!graphAttribute.AlignmentOK())
                {
                    graphAttribute.Alignment = styleAttribute.Alignment;
                }
                if (!graphAttribute.RotationOK())
                {
                    graphAttribute.Rotation = styleAttribute.Rotation;
                }
                if (!graphAttribute.HeightOK())
                {
                    graphAttribute.Height = styleAttribute.Height;
                }
                if (!graphAttribute.WidthOK())
                {
                    graphAttribute.Width = styleAttribute.Width;
                }
                if (!graphAttribute.BoldOK())
                {
                    graphAttribute.Bold = styleAttribute.Bold;
                }
                if (!graphAttribute.ItalicOK())
                {
                    graphAttribute.Italic = styleAttribute.Italic;
                }
                if (!graphAttribute.UnderlineOK())
                {
                    graphAttribute.Underline = styleAttribute.Underline;
                }
                if (!graphAttribute.ScaleXOK())
                {
                    graphAttribute.ScaleX = styleAttribute.ScaleX;
                }
                if (!graphAttribute.ScaleYOK())
                {
                    graphAttribute.ScaleY = styleAttribute.ScaleY;
                }
                if (!graphAttribute.DisplacementXOK())
                {
                    graphAttribute.DisplacementX = styleAttribute.DisplacementX;
                }
                if (!graphAttribute.DisplacementYOK())
                {
                    graphAttribute.DisplacementY = styleAttribute.DisplacementY;
                }
                if (!graphAttribute.WeightOK())
                {
                    graphAttribute.Weight = styleAttribute.Weight;
                }
                // The check is named MipLevelOK while the field filled is Miplevels; both refer to
                // the same setting.
                if (!graphAttribute.MipLevelOK())
                {
                    graphAttribute.Miplevels = styleAttribute.Miplevels;
                }
                if (!graphAttribute.CharSetOK())
                {
                    graphAttribute.CharSet = styleAttribute.CharSet;
                }
                if (!graphAttribute.OutputOK())
                {
                    graphAttribute.Output = styleAttribute.Output;
                }
                if (!graphAttribute.QualityOK())
                {
                    graphAttribute.Quality = styleAttribute.Quality;
                }
                if (!graphAttribute.PitchOK())
                {
                    graphAttribute.Pitch = styleAttribute.Pitch;
                }

                // The merged object mixes override and style values. It is a return value only;
                // nothing here stores it back into the collection.
                return graphAttribute;
            }

            // With no usable override the style must supply the attribute; otherwise
            // Invalid_pointer is thrown.
            if (styleAttribute == null)
            {
                throw new CPException(CPStatus.Invalid_pointer, MethodBase.GetCurrentMethod());
            }

            // Returned as the style lookup gave it, with no new attribute built from it.
            return styleAttribute;
        }

        #endregion

        #region Point

        /// <summary>
        /// Point attributes are resolved with the same four-way logic as GetLabelAttribute. In the
        /// partial-merge case, colour, symbol, symbol rotation, symbol scale, decimals and
        /// separator can each come from the style on their own.
        /// </summary>
        public CPAttributePoint GetPointAttribute(int index)
        {
            if (Style == null)
            {
                // Style-less path: the stored entry at index is read as is, without the key check
                // used on the style path.
                return new CPAttributePoint((CPAttributePoint)AttributeCollection.Attributes[index], null);
            }

            CPAttributePoint styleAttribute = Style.GetPointAttribute(index);

            if (AttributeCollection != null && AttributeCollection.Attributes.ContainsKey(index) && AttributeCollection.Attributes[index] != null)
            {
                CPAttributePoint graphAttribute = new CPAttributePoint((CPAttributePoint)AttributeCollection.Attributes[index], null);

                if (graphAttribute.Complete())
                {
                    return graphAttribute;
                }

                // A partial point override with no style attribute at this index fails with
                // Invalid_pointer.
                if (styleAttribute == null)
                {
                    throw new CPException(CPStatus.Invalid_pointer, MethodBase.GetCurrentMethod());
                }


                if (!graphAttribute.ColorOK())
                {
                    graphAttribute.Color = styleAttribute.Color;
                }

                // The symbol is filled separately from its rotation and scale. An override that
                // sets only SymbolScale = 2 therefore keeps the style's symbol and draws it at
                // twice the scale.
                if (!graphAttribute.SymbolOK())
                {
                    graphAttribute.Symbol = styleAttribute.Symbol;
                }
                if (!graphAttribute.SymbolRotationOK())
                {
                    graphAttribute.SymbolRotation = styleAttribute.SymbolRotation;
                }
                if (!graphAttribute.SymbolScaleOK())
                {
                    graphAttribute.SymbolScale = styleAttribute.SymbolScale;
                }
                if (!graphAttribute.DecimalsOK())
                {
                    graphAttribute.Decimals = styleAttribute.Decimals;
                }
                if (!graphAttribute.SeparatorOK())
                {
                    graphAttribute.Separator = styleAttribute.Separator;
                }

                // Returns the merged copy. A later setter call stores it, flagging only the field
                // that setter changed.
                return graphAttribute;
            }
            if (styleAttribute == null)
            {
                throw new CPException(CPStatus.Invalid_pointer, MethodBase.GetCurrentMethod());
            }

            // No override at this index: the style's point attribute is returned unchanged.
            return styleAttribute;
        }

        #endregion

        #region Line

        /// <summary>
        /// Line attributes are resolved the same way. A partial override borrows colour, pattern
        /// and thickness from the style independently, so an override that sets only Thickness =
        /// 0.5 keeps the style's colour and pattern.
        /// </summary>
        public CPAttributeLine GetLineAttribute(int index)
        {
            if (Style == null)
            {
                // Style-less path: the stored line entry is used directly, and any field it leaves
                // unset stays unset.
                return new CPAttributeLine((CPAttributeLine)AttributeCollection.Attributes[index], null);
            }

            CPAttributeLine styleAttribute = Style.GetLineAttribute(index);

            if (AttributeCollection != null && AttributeCollection.Attributes.ContainsKey(index) && AttributeCollection.Attributes[index] != null)
            {
                CPAttributeLine graphAttribute = new CPAttributeLine((CPAttributeLine)AttributeCollection.Attributes[index], null);

                if (graphAttribute.Complete())
                {
                    return graphAttribute;
                }

                // Throws Invalid_pointer when an incomplete line override has no style attribute
                // to complete it.
                if (styleAttribute == null)
                {
                    throw new CPException(CPStatus.Invalid_pointer, MethodBase.GetCurrentMethod());
                }

                if (!graphAttribute.ColorOK())
                {
                    graphAttribute.Color = styleAttribute.Color;
                }
                // PatternOK guards the PatternLine field, the same field SetLinePattern flags with
                // the Pattern flag.
                if (!graphAttribute.PatternOK())
                {
                    graphAttribute.PatternLine = styleAttribute.PatternLine;
                }
                if (!graphAttribute.ThicknessOK())
                {
                    graphAttribute.Thickness = styleAttribute.Thickness;
                }

                return graphAttribute;
            }
            // No override: the style's line attribute is required, else Invalid_pointer is thrown.
            if (styleAttribute == null)
            {
                throw new CPException(CPStatus.Invalid_pointer, MethodBase.GetCurrentMethod());
            }

            return styleAttribute;
        }

        #endregion

        #region Table

        /// <summary>
        /// Table attributes follow the same resolution. Margins, rotation and the grid,
        /// column-title and coordinate-table switches are each filled from the style when the
        /// override leaves them unset.
        /// </summary>
        public CPAttributeTable GetTableAttribute(int index)
        {
            if (Style == null)
            {
                // Style-less path: the stored table entry at index is read directly.
                return new CPAttributeTable((CPAttributeTable)AttributeCollection.Attributes[index], null);
            }

            CPAttributeTable styleAttribute = Style.GetTableAttribute(index);

            if (AttributeCollection != null && AttributeCollection.Attributes.ContainsKey(index) && AttributeCollection.Attributes[index] != null)
            {
                CPAttributeTable graphAttribute = new CPAttributeTable((CPAttributeTable)AttributeCollection.Attributes[index], null);

                if (graphAttribute.Complete())
                {
                    return graphAttribute;
                }

                // An incomplete table override without a style attribute fails here with
                // Invalid_pointer.
                if (styleAttribute == null)
                {
                    throw new CPException(CPStatus.Invalid_pointer, MethodBase.GetCurrentMethod());
                }

                if (!graphAttribute.TopMarginOK())
                {
                    graphAttribute.TopMargin = styleAttribute.TopMargin;
                }
                // ButtonMarginOK is the check that guards BottomMargin, the field
                // SetTableBottomMargin flags.
                if (!graphAttribute.ButtonMarginOK())
                {
                    graphAttribute.BottomMargin = styleAttribute.BottomMargin;
                }
                if (!graphAttribute.LeftMarginOK())
                {
                    graphAttribute.LeftMargin = styleAttribute.LeftMargin;
                }
                if (!graphAttribute.RightMarginOK())
                {
                    graphAttribute.RightMargin = styleAttribute.RightMargin;
                }
                if (!graphAttribute.RotationOK())
                {
                    graphAttribute.Rotation = styleAttribute.Rotation;
                }
                if (!graphAttribute.ShowGridOK())
                {
                    graphAttribute.ShowGrid = styleAttribute.ShowGrid;
                }
                if (!graphAttribute.ShowColumnTitleOK())
                {
                    graphAttribute.ShowColumnTitle = styleAttribute.ShowColumnTitle;
                }
                // IsCoordTable is filled like any other switch, so a table can inherit the style's
                // coordinate-table setting.
                if (!graphAttribute.IsCoordTableOK())
                {
                    graphAttribute.IsCoordTable = styleAttribute.IsCoordTable;
                }

                return graphAttribute;
            }
            // No usable override: the style's table attribute is returned, or Invalid_pointer is
            // thrown when there is none.
            if (styleAttribute == null)
            {
                throw new CPException(CPStatus.Invalid_pointer, MethodBase.GetCurrentMethod());
            }

            return styleAttribute;
        }

        #endregion

        #region Sheet

        /// <summary>
        /// Sheet attributes are resolved like the others. Size, mesh cross size, rotation, mesh
        /// type, the four label switches, the two label texts and the mesh switch are filled one by
        /// one from the style when the override leaves them unset.
        /// </summary>
        public CPAttributeSheet GetSheetAttribute(int index)
        {
            if (Style == null)
            {
                // Style-less path: the stored sheet entry is used as it is.
                return new CPAttributeSheet((CPAttributeSheet)AttributeCollection.Attributes[index], null);
            }

            CPAttributeSheet styleAttribute = Style.GetSheetAttribute(index);

            if (AttributeCollection != null && AttributeCollection.Attributes.ContainsKey(index) && AttributeCollection.Attributes[index] != null)
            {
                CPAttributeSheet graphAttribute = new CPAttributeSheet((CPAttributeSheet)AttributeCollection.Attributes[index], null);

                if (graphAttribute.Complete())
                {
                    return graphAttribute;
                }

                // An incomplete sheet override with no style attribute throws Invalid_pointer.
                if (styleAttribute == null)
                {
                    throw new CPException(CPStatus.Invalid_pointer, MethodBase.GetCurrentMethod());
                }

                if (!graphAttribute.WidthOK())
                {
                    graphAttribute.Width = styleAttribute.Width;
                }
                if (!graphAttribute.HeightOK())
                {
                    graphAttribute.Height = styleAttribute.Height;
                }
                if (!graphAttribute.MeshCrossSizeOK())
                {
                    graphAttribute.MeshCrossSize = styleAttribute.MeshCrossSize;
                }
                if (!graphAttribute.RotationOK())
                {
                    graphAttribute.Rotation = styleAttribute.Rotation;
                }
                if (!graphAttribute.MeshTypeOK())
                {
                    graphAttribute.MeshType = styleAttribute.MeshType;
                }
                if (!graphAttribute.ShowTopLabelOK())
                {
                    graphAttribute.ShowTopLabel = styleAttribute.ShowTopLabel;
                }
                // ShowButtonLabelOK guards ShowBottomLabel, the field SetSheetShowBottomLabel
                // flags.
                if (!graphAttribute.ShowButtonLabelOK())
                {
                    graphAttribute.ShowBottomLabel = styleAttribute.ShowBottomLabel;
                }
                if (!graphAttribute.ShowLeftLabelOK())
                {
                    graphAttribute.ShowLeftLabel = styleAttribute.ShowLeftLabel;
                }
                if (!graphAttribute.ShowRightLabelOK())
                {
                    graphAttribute.ShowRightLabel = styleAttribute.ShowRightLabel;
                }
                // The label texts are inherited like the numeric fields, so an override that sets
                // only the horizontal label keeps the style's vertical label.
                if (!graphAttribute.HorizontalLabelOK())
                {
                    graphAttribute.HorizontalLabel = styleAttribute.HorizontalLabel;
                }
                if (!graphAttribute.VerticalLabelOK())
                {
                    graphAttribute.VerticalLabel = styleAttribute.VerticalLabel;
                }
                if (!graphAttribute.ShowMeshOK())
                {
                    graphAttribute.ShowMesh = styleAttribute.ShowMesh;
                }

                return graphAttribute;
            }
            // No override at this index: the style's sheet attribute is required.
            if (styleAttribute == null)
            {
                throw new CPException(CPStatus.Invalid_pointer, MethodBase.GetCurrentMethod());
            }

            return styleAttribute;
        }

        #endregion

        #region CrossHatch

        /// <summary>
        /// Crosshatch attributes are resolved the same way. The hatch switch, border switch, line
        /// distance and angle each come from the style when the override leaves them unset.
        /// </summary>
        public CPAttributeCrosshatch GetCrosshatchAttribute(int index)
        {
            if (Style == null)
            {
                // Style-less path: the stored crosshatch entry at index is read directly.
                return new CPAttributeCrosshatch((CPAttributeCrosshatch)AttributeCollection.Attributes[index], null);
            }

            CPAttributeCrosshatch styleAttribute = Style.GetCrosshatchAttribute(index);

            if (AttributeCollection != null && AttributeCollection.Attributes.ContainsKey(index) && AttributeCollection.Attributes[index] != null)
            {
                CPAttributeCrosshatch graphAttribute = new CPAttributeCrosshatch((CPAttributeCrosshatch)AttributeCollection.Attributes[index], null);

                if (graphAttribute.Complete())
                {
                    return graphAttribute;
                }

                // An incomplete crosshatch override with no style attribute throws
                // Invalid_pointer.
                if (styleAttribute == null)
                {
                    throw new CPException(CPStatus.Invalid_pointer, MethodBase.GetCurrentMethod());
                }

                if (!graphAttribute.TurnedOnHatchOK())
                {
                    graphAttribute.TurnedOnHatch = styleAttribute.TurnedOnHatch;
                }
                if (!graphAttribute.TurnedOnBorderOK())
                {
                    graphAttribute.TurnedOnBorder = styleAttribute.TurnedOnBorder;
                }
                if (!graphAttribute.DistanceOK())
                {
                    graphAttribute.Distance = styleAttribute.Distance;
                }
                // Angle is held in radians, since SetCrosshatchAngle stores angle.Radian.
                if (!graphAttribute.AngleOK())
                {
                    graphAttribute.Angle = styleAttribute.Angle;
                }

                return graphAttribute;
            }
            // No override: the style's crosshatch attribute is required, else Invalid_pointer is
            // thrown.
            if (styleAttribute == null)
            {
                throw new CPException(CPStatus.Invalid_pointer, MethodBase.GetCurrentMethod());
            }

            return styleAttribute;
        }

        #endregion

        #region Background

        /// <summary>
        /// Background attributes have two fields, colour and on/off. A partial override takes the
        /// missing one from the style.
        /// </summary>
        public CPAttributeBackground GetBackgroundAttribute(int index)
        {
            if (Style == null)
            {
                // Style-less path: the stored background entry is used as is.
                return new CPAttributeBackground((CPAttributeBackground)AttributeCollection.Attributes[index], null);
            }

            CPAttributeBackground styleAttribute = Style.GetBackgroundAttribute(index);

            if (AttributeCollection != null && AttributeCollection.Attributes.ContainsKey(index) && AttributeCollection.Attributes[index] != null)
            {
                CPAttributeBackground graphAttribute = new CPAttributeBackground((CPAttributeBackground)AttributeCollection.Attributes[index], null);

                if (graphAttribute.Complete())
                {
                    return graphAttribute;
                }

                // An incomplete background override without a style attribute throws
                // Invalid_pointer.
                if (styleAttribute == null)
                {
                    throw new CPException(CPStatus.Invalid_pointer, MethodBase.GetCurrentMethod());
                }

                if (!graphAttribute.ColorOK())
                {
                    graphAttribute.Color = styleAttribute.Color;
                }
                if (!graphAttribute.TurnedOnOK())
                {
                    graphAttribute.TurnedOn = styleAttribute.TurnedOn;
                }

                return graphAttribute;
            }
            // No override: the style's background attribute is returned, or Invalid_pointer is
            // thrown.
            if (styleAttribute == null)
            {
                throw new CPException(CPStatus.Invalid_pointer, MethodBase.GetCurrentMethod());
            }

            return styleAttribute;
        }

        #endregion

        #region GraphicScale

        /// <summary>
        /// Graphic-scale attributes are resolved the same way: colour, fill, height, width and
        /// rotation are each filled from the style when unset.
        /// </summary>
        public CPAttributeGraphicScale GetGraphicScaleAttribute(int index)
        {
            if (Style == null)
            {
                // Style-less path: the stored graphic-scale entry at index is read directly.
                return new CPAttributeGraphicScale((CPAttributeGraphicScale)AttributeCollection.Attributes[index], null);
            }

            CPAttributeGraphicScale styleAttribute = Style.GetGraphicScaleAttribute(index);

            if (AttributeCollection != null && AttributeCollection.Attributes.ContainsKey(index) && AttributeCollection.Attributes[index] != null)
            {
                CPAttributeGraphicScale graphAttribute = new CPAttributeGraphicScale((CPAttributeGraphicScale)AttributeCollection.Attributes[index], null);

                if (graphAttribute.Complete())
                {
                    return graphAttribute;
                }

                // An incomplete graphic-scale override with no style attribute throws
                // Invalid_pointer.
                if (styleAttribute == null)
                {
                    throw new CPException(CPStatus.Invalid_pointer, MethodBase.GetCurrentMethod());
                }

                if (!graphAttribute.ColorOK())
                {
                    graphAttribute.Color = styleAttribute.Color;
                }
                if (!graphAttribute.FillOK())
                {
                    graphAttribute.Fill = styleAttribute.Fill;
                }
                if (!graphAttribute.HeightOK())
                {
                    graphAttribute.Height = styleAttribute.Height;
                }
                if (!graphAttribute.WidthOK())
                {
                    graphAttribute.Width = styleAttribute.Width;
                }
                if (!graphAttribute.RotationOK())
                {
                    graphAttribute.Rotation = styleAttribute.Rotation;
                }

                return graphAttribute;
            }
            // No override: the style's graphic-scale attribute is required.
            if (styleAttribute == null)
            {
                throw new CPException(CPStatus.Invalid_pointer, MethodBase.GetCurrentMethod());
            }

            return styleAttribute;
        }

        #endregion

        #region Ramp

        /// <summary>
        /// Ramp attributes are resolved the same way. Ramp type, major and minor trace percentages,
        /// distance and the three switches each fall back to the style separately.
        /// </summary>
        public CPAttributeRamp GetRampAttribute(int index)
        {
            if (Style == null)
            {
                // Style-less path: the stored ramp entry is used directly.
                return new CPAttributeRamp((CPAttributeRamp)AttributeCollection.Attributes[index], null);
            }

            CPAttributeRamp styleAttribute = Style.GetRampAttribute(index);

            if (AttributeCollection != null && AttributeCollection.Attributes.ContainsKey(index) && AttributeCollection.Attributes[index] != null)
            {
                CPAttributeRamp graphAttribute = new CPAttributeRamp((CPAttributeRamp)AttributeCollection.Attributes[index], null);

                if (graphAttribute.Complete())
                {
                    return graphAttribute;
                }

                // An incomplete ramp override with no style attribute throws Invalid_pointer.
                if (styleAttribute == null)
                {
                    throw new CPException(CPStatus.Invalid_pointer, MethodBase.GetCurrentMethod());
                }

                if (!graphAttribute.RampTypeOK())
                {
                    graphAttribute.RampType = styleAttribute.RampType;
                }
                // The two trace percentages are filled independently. An override that sets only
                // MajorTracePercent = 40 still takes MinorTracePercent from the style.
                if (!graphAttribute.MajorTracePercentOK())
                {

                    graphAttribute.MajorTracePercent = styleAttribute.MajorTracePercent;
                }
                if (!graphAttribute.MinorTracePercentOK())
                {
                    graphAttribute.MinorTracePercent = styleAttribute.MinorTracePercent;
                }
                if (!graphAttribute.DistanceOK())
                {
                    graphAttribute.Distance = styleAttribute.Distance;
                }
                if (!graphAttribute.FixCrossLinesOK())
                {
                    graphAttribute.FixCrossLines = styleAttribute.FixCrossLines;
                }
                if (!graphAttribute.FixBigSpacesOK())
                {
                    graphAttribute.FixBigSpaces = styleAttribute.FixBigSpaces;
                }
                if (!graphAttribute.InvertFooterOK())
                {
                    graphAttribute.InvertFooter = styleAttribute.InvertFooter;
                }

                return graphAttribute;
            }
            // No override: the style's ramp attribute is required, else Invalid_pointer is thrown.
            if (styleAttribute == null)
            {
                throw new CPException(CPStatus.Invalid_pointer, MethodBase.GetCurrentMethod());
            }

            return styleAttribute;
        }

        #endregion

        #region Image

        /// <summary>
        /// Image attributes are resolved the same way: frame switch, camera-position switch, alpha
        /// and distance each fall back to the style when unset.
        /// </summary>
        public CPAttributeImage GetImageAttribute(int index)
        {
            if (Style == null)
            {
                // Style-less path: the stored image entry at index is read directly.
                return new CPAttributeImage((CPAttributeImage)AttributeCollection.Attributes[index], null);
            }

            CPAttributeImage styleAttribute = Style.GetImageAttribute(index);

            if (AttributeCollection != null && AttributeCollection.Attributes.ContainsKey(index) && AttributeCollection.Attributes[index] != null)
            {
                CPAttributeImage graphAttribute = new CPAttributeImage((CPAttributeImage)AttributeCollection.Attributes[index], null);

                if (graphAttribute.Complete())
                {
                    return graphAttribute;
                }

                // An incomplete image override with no style attribute throws Invalid_pointer.
                if (styleAttribute == null)
                {
                    throw new CPException(CPStatus.Invalid_pointer, MethodBase.GetCurrentMethod());
                }

                if (!graphAttribute.ShowFrameOK())
                {
                    graphAttribute.ShowFrame = styleAttribute.ShowFrame;
                }
                if (!graphAttribute.ShowPhotoCameraPositionOK())
                {
                    graphAttribute.ShowPhotoCameraPosition = styleAttribute.ShowPhotoCameraPosition;
                }
                if (!graphAttribute.AlphaOK())
                {
                    graphAttribute.Alpha = styleAttribute.Alpha;
                }
                if (!graphAttribute.DistanceOK())
                {
                    graphAttribute.Distance = styleAttribute.Distance;
                }

                return graphAttribute;
            }
            // No override: the style's image attribute is required.
            if (styleAttribute == null)
            {
                throw new CPException(CPStatus.Invalid_pointer, MethodBase.GetCurrentMethod());
            }

            return styleAttribute;
        }

        #endregion

        #region Spline

        /// <summary>
        /// Spline attributes are resolved the same way: spline type, tension and smoothing each
        /// fall back to the style when unset.
        /// </summary>
        public CPAttributeSpline GetSplineAttribute(int index)
        {
            if (Style == null)
            {
                // Style-less path: the stored spline entry is used as is.
                return new CPAttributeSpline((CPAttributeSpline)AttributeCollection.Attributes[index], null);
            }

            CPAttributeSpline styleAttribute = Style.GetSplineAttribute(index);

            if (AttributeCollection != null && AttributeCollection.Attributes.ContainsKey(index) && AttributeCollection.Attributes[index] != null)
            {
                CPAttributeSpline graphAttribute = new CPAttributeSpline((CPAttributeSpline)AttributeCollection.Attributes[index], null);

                if (graphAttribute.Complete())
                {
                    return graphAttribute;
                }

                // An incomplete spline override with no style attribute throws Invalid_pointer.
                if (styleAttribute == null)
                {
                    throw new CPException(CPStatus.Invalid_pointer, MethodBase.GetCurrentMethod());
                }

                // RSplineTypeOK is the check that guards SplineType, the field SetSplineType flags
                // with the Type flag.
                if (!graphAttribute.RSplineTypeOK())
                {
                    graphAttribute.SplineType = styleAttribute.SplineType;
                }
                if (!graphAttribute.TensionOK())
                {
                    graphAttribute.Tension = styleAttribute.Tension;
                }
                if (!graphAttribute.SmoothingOK())
                {
                    graphAttribute.Smoothing = styleAttribute.Smoothing;
                }

                return graphAttribute;
            }
            // No override: the style's spline attribute is required, else Invalid_pointer is
            // thrown.
            if (styleAttribute == null)
            {
                throw new CPException(CPStatus.Invalid_pointer, MethodBase.GetCurrentMethod());
            }

            return styleAttribute;
        }

        #endregion

        #region Set

        /// <summary>
        /// Stores attribute as the override at order and unregisters the entry it replaces. A
        /// non-null attribute is first added to its own drawing settings' attribute container, and
        /// the object Add returns is what gets stored, so the instance kept may not be the
        /// caller's. A null attribute skips registration and is passed to the collection as is.
        /// </summary>
        public void SetAttribute(CPAttribute attribute, int order)
        {
            if (attribute != null)
            {
                attribute = attribute.DrawingSettings.AttributeContainer.Add(attribute);
            }
            CPAttribute oldAttribute = AttributeCollection.SetAttribute(order, attribute);
            // The collection hands back the previous entry at order, or null when there was none.
            // Only a real previous entry is removed, and it is removed from its own container,
            // which need not be the new attribute's container.
            if (oldAttribute != null)
            {
                oldAttribute.DrawingSettings.AttributeContainer.Remove(oldAttribute);
            }
        }

        #region Background

        /// <summary>
        /// The value getters return resolved values, so they throw whatever their Get…Attribute
        /// method throws, such as Invalid_pointer when neither an override nor the style supplies
        /// the attribute.
        /// </summary>
        protected Color GetBackgroundColor(int index)
        {
            return GetBackgroundAttribute(index).Color;
        }

        /// <summary>
        /// The setters all follow one pattern. Each reads the resolved attribute, changes one
        /// field, sets that field's flag and stores the whole object with SetAttribute. Fields
        /// filled from the style during the read go into the stored object too, but only the
        /// changed field is flagged.
        /// </summary>
        protected void SetBackgroundColor(int index, Color color)
        {
            CPAttributeBackground graphAttribute = GetBackgroundAttribute(index);
            graphAttribute.Color = color;
            graphAttribute[AttributeBackgroundFlagType.Color] = true;
            SetAttribute(graphAttribute, index);
        }

        protected bool GetBackgroundOn(int index)
        {
            return GetBackgroundAttribute(index).TurnedOn;
        }

        /// <summary>
        /// The TurnedOn flag is set for false as well as true, so switching the background off is
        /// recorded as an explicit per-object choice.
        /// </summary>
        protected void SetBackgroundOn(int index, bool on)
        {
            CPAttributeBackground graphAttribute = GetBackgroundAttribute(index);
            graphAttribute.TurnedOn = on;
            graphAttribute[AttributeBackgroundFlagType.TurnedOn] = true;
            SetAttribute(graphAttribute, index);
        }

        #endregion

        #region CrossHatch

        /// <summary>
        /// Reads the resolved border switch for the crosshatch at index.
        /// </summary>
        protected bool GetCrosshatchShowBorder(int index)
        {
            return GetCrosshatchAttribute(index).TurnedOnBorder;
        }

        /// <summary>
        /// Passing false still flags the border field, so the object records hiding the border as
        /// its own setting.
        /// </summary>
        protected void SetCrosshatchShowBorder(int index, bool show)
        {
            CPAttributeCrosshatch graphAttribute = GetCrosshatchAttribute(index);
            graphAttribute.TurnedOnBorder = show;
            graphAttribute[AttributeCrosshatchFlagType.TurnedOnBorder] = true;
            SetAttribute(graphAttribute, index);
        }

        protected bool GetCrosshatchShowHatch(int index)
        {
            return GetCrosshatchAttribute(index).TurnedOnHatch;
        }

        /// <summary>
        /// Like the border setter, false is flagged as set and stored as the object's own hatch
        /// switch.
        /// </summary>
        protected void SetCrosshatchShowHatch(int index, bool show)
        {
            CPAttributeCrosshatch graphAttribute = GetCrosshatchAttribute(index);
            graphAttribute.TurnedOnHatch = show;
            graphAttribute[AttributeCrosshatchFlagType.TurnedOnHatch] = true;
            SetAttribute(graphAttribute, index);
        }

        protected double GetCrosshatchDistance(int index)
        {
            return GetCrosshatchAttribute(index).Distance;
        }

        /// <summary>
        /// No range check is made here. A zero or negative distance goes straight into the
        /// override.
        /// </summary>
        protected void SetCrosshatchDistance(int index, double distance)
        {
            CPAttributeCrosshatch graphAttribute = GetCrosshatchAttribute(index);
            graphAttribute.Distance = distance;
            graphAttribute[AttributeCrosshatchFlagType.Distance] = true;
            SetAttribute(graphAttribute, index);
        }

        /// <summary>
        /// The stored radians are wrapped in a new CPAngle on each call, so changing the returned
        /// angle does not change the attribute.
        /// </summary>
        protected CPAngle GetCrosshatchAngle(int index)
        {
            return new CPAngle(GetCrosshatchAttribute(index).Angle);
        }

        /// <summary>
        /// Only the radian value of angle is kept, matching the radians the getter reads back.
        /// </summary>
        protected void SetCrosshatchAngle(int index, CPAngle angle)
        {
            CPAttributeCrosshatch graphAttribute = GetCrosshatchAttribute(index);
            graphAttribute.Angle = angle.Radian;
            graphAttribute[AttributeCrosshatchFlagType.Angle] = true;
            SetAttribute(graphAttribute, index);
        }

        #endregion

        #region Graphic Scale

        protected Color GetGraphicScaleColor(int index)
        {
            return GetGraphicScaleAttribute(index).Color;
        }

        /// <summary>
        /// Stores an explicit colour for the graphic scale at index, flagging only Color.
        /// </summary>
        protected void SetGraphicScaleColor(int index, Color color)
        {
            CPAttributeGraphicScale graphAttribute = GetGraphicScaleAttribute(index);
            graphAttribute.Color = color;
            graphAttribute[AttributeGraphicScaleFlagType.Color] = true;
            SetAttribute(graphAttribute, index);
        }

        protected bool GetGraphicScaleFill(int index)
        {
            return GetGraphicScaleAttribute(index).Fill;
        }

        /// <summary>
        /// The fill switch is flagged for both values, so false is kept as an override.
        /// </summary>
        protected void SetGraphicScaleFill(int index, bool fill)
        {
            CPAttributeGraphicScale graphAttribute = GetGraphicScaleAttribute(index);
            graphAttribute.Fill = fill;
            graphAttribute[AttributeGraphicScaleFlagType.Fill] = true;
            SetAttribute(graphAttribute, index);
        }

        protected double GetGraphicScaleWidth(int index)
        {
            return GetGraphicScaleAttribute(index).Width;
        }

        /// <summary>
        /// Width is stored as given, with no conversion to world units, unlike the label width
        /// setter.
        /// </summary>
        protected void SetGraphicScaleWidth(int index, double width)
        {
            CPAttributeGraphicScale graphAttribute = GetGraphicScaleAttribute(index);
            graphAttribute.Width = width;
            graphAttribute[AttributeGraphicScaleFlagType.Width] = true;
            SetAttribute(graphAttribute, index);
        }

        protected double GetGraphicScaleHeight(int index)
        {
            return GetGraphicScaleAttribute(index).Height;
        }

        /// <summary>
        /// Height is stored as given. Unlike SetLabelHeight, no world-unit value is derived here.
        /// </summary>
        protected void SetGraphicScaleHeight(int index, double height)
        {
            CPAttributeGraphicScale graphAttribute = GetGraphicScaleAttribute(index);
            graphAttribute.Height = height;
            graphAttribute[AttributeGraphicScaleFlagType.Height] = true;
            SetAttribute(graphAttribute, index);
        }

        /// <summary>
        /// Reads the graphic-scale Rotation, kept in radians, as a new CPAngle.
        /// </summary>
        protected CPAngle GetGraphScaleRotation(int index)
        {
            return new CPAngle(GetGraphicScaleAttribute(index).Rotation);
        }

        /// <summary>
        /// Stores rotation.Radian, so the getter returns the same angle in radians.
        /// </summary>
        protected void SetGraphScaleRotation(int index, CPAngle rotation)
        {
            CPAttributeGraphicScale graphAttribute = GetGraphicScaleAttribute(index);
            graphAttribute.Rotation = rotation.Radian;
            graphAttribute[AttributeGraphicScaleFlagType.Rotation] = true;
            SetAttribute(graphAttribute, index);
        }

        #endregion

        #region Image

        /// <summary>
        /// Alpha is kept as a float in the attribute and widened to double on the way out.
        /// </summary>
        protected double GetImageAlpha(int index)
        {
            return GetImageAttribute(index).Alpha;
        }

        /// <summary>
        /// alpha is narrowed to float on store. For example, 0.1 comes back from GetImageAlpha as
        /// about 0.100000001, the float nearest 0.1 widened to double.
        /// </summary>
        protected void SetImageAlpha(int index, double alpha)
        {
            CPAttributeImage graphAttribute = GetImageAttribute(index);
            graphAttribute.Alpha = (float) alpha;
            graphAttribute[AttributeImageFlagType.Alpha] = true;
            SetAttribute(graphAttribute, index);
        }

        protected double GetImageDistance(int index)
        {
            return GetImageAttribute(index).Distance;
        }

        /// <summary>
        /// distance is narrowed to float like alpha. Very large or very precise values lose digits;
        /// for example, 123456789.0 is stored as 123456792.
        /// </summary>
        protected void SetImageDistance(int index, double distance)
        {
            CPAttributeImage graphAttribute = GetImageAttribute(index);
            graphAttribute.Distance = (float) distance;
            graphAttribute[AttributeImageFlagType.Distance] = true;
            SetAttribute(graphAttribute, index);
        }

        protected bool GetImageShowCameraPosition(int index)
        {
            return GetImageAttribute(index).ShowPhotoCameraPosition;
        }

        /// <summary>
        /// Stores the camera-position switch for the image at index; false is flagged and kept as
        /// well.
        /// </summary>
        protected void SetImageShowCameraPosition(int index, bool show)
        {
            CPAttributeImage graphAttribute = GetImageAttribute(index);
            graphAttribute.ShowPhotoCameraPosition = show;
            graphAttribute[AttributeImageFlagType.ShowPhotoCameraPosition] = true;
            SetAttribute(graphAttribute, index);
        }

        protected bool GetImageShowFrame(int index)
        {
            return GetImageAttribute(index).ShowFrame;
        }

        /// <summary>
        /// Stores the frame switch for the image at index, flagging it regardless of the value.
        /// </summary>
        protected void SetImageShowFrame(int index, bool show)
        {
            CPAttributeImage graphAttribute = GetImageAttribute(index);
            graphAttribute.ShowFrame = show;
            graphAttribute[AttributeImageFlagType.ShowFrame] = true;
            SetAttribute(graphAttribute, index);
        }

        #endregion

        #region Label

        /// <summary>
        /// Returns the label colour after the override-over-style merge.
        /// </summary>
        protected Color GetLabelColor(int index)
        {
            return GetLabelAttribute(index).Color;
        }

        /// <summary>
        /// Stores an explicit label colour, flagging only Color; other label fields in the stored
        /// object carry whatever the merge produced.
        /// </summary>
        protected void SetLabelColor(int index, Color color)
        {
            CPAttributeLabel graphAttribute = GetLabelAttribute(index);
            graphAttribute.Color = color;
            graphAttribute[AttributeLabelFlagType.Color] = true;
            SetAttribute(graphAttribute, index);
        }

        /// <summary>
        /// Label rotation is kept in radians and returned wrapped in a new CPAngle.
        /// </summary>
        protected CPAngle GetLabelRotation(int index)
        {
            return new CPAngle(GetLabelAttribute(index).Rotation);
        }

        /// <summary>
        /// Stores rotation.Radian as the label rotation.
        /// </summary>
        protected void SetLabelRotation(int index, CPAngle rotation)
        {
            CPAttributeLabel graphAttribute = GetLabelAttribute(index);
            graphAttribute.Rotation = rotation.Radian;
            graphAttribute[AttributeLabelFlagType.Rotation] = true;
            SetAttribute(graphAttribute, index);
        }

        protected string GetLabelFontName(int index)
        {
            return GetLabelAttribute(index).FontName;
        }

        /// <summary>
        /// fontName is stored as given, with no validation in this method.
        /// </summary>
        protected void SetLabelFontName(int index, string fontName)
        {
            CPAttributeLabel graphAttribute = GetLabelAttribute(index);
            graphAttribute.FontName = fontName;
            graphAttribute[AttributeLabelFlagType.FontName] = true;
            SetAttribute(graphAttribute, index);
        }

        protected bool GetLabelBold(int index)
        {
            return GetLabelAttribute(index).Bold;
        }

        /// <summary>
        /// Bold is flagged for both values, so false becomes an explicit override.
        /// </summary>
        protected void SetLabelBold(int index, bool bold)
        {
            CPAttributeLabel graphAttribute = GetLabelAttribute(index);
            graphAttribute.Bold = bold;
            graphAttribute[AttributeLabelFlagType.Bold] = true;
            SetAttribute(graphAttribute, index);
        }

        protected bool GetLabelItalic(int index)
        {
            return GetLabelAttribute(index).Italic;
        }

        /// <summary>
        /// Italic is flagged for both values and kept as an override.
        /// </summary>
        protected void SetLabelItalic(int index, bool italic)
        {
            CPAttributeLabel graphAttribute = GetLabelAttribute(index);
            graphAttribute.Italic = italic;
            graphAttribute[AttributeLabelFlagType.Italic] = true;
            SetAttribute(graphAttribute, index);
        }

        protected bool GetLabelUnderline(int index)
        {
            return GetLabelAttribute(index).Underline;
        }

        /// <summary>
        /// Underline is flagged for both values and kept as an override.
        /// </summary>
        protected void SetLabelUnderline(int index, bool underline)
        {
            CPAttributeLabel graphAttribute = GetLabelAttribute(index);
            graphAttribute.Underline = underline;
            graphAttribute[AttributeLabelFlagType.Underline] = true;
            SetAttribute(graphAttribute, index);
        }

        protected bool GetLabelStriked(int index)
        {
            return GetLabelAttribute(index).Striked;
        }

        /// <summary>
        /// Striked is stored and flagged like the other font switches.
        /// </summary>
        protected void SetLabelStriked(int index, bool striked)
        {
            CPAttributeLabel graphAttribute = GetLabelAttribute(index);
            graphAttribute.Striked = striked;
            graphAttribute[AttributeLabelFlagType.Striked] = true;
            SetAttribute(graphAttribute, index);
        }

        protected double GetLabelHeight(int index)
        {
            return GetLabelAttribute(index).Height;
        }

        /// <summary>
        /// Keeps both the height as given and a world-space value: height divided by 1000, times
        /// the document's current scale. For example, height 2.5 at scale 500 gives HeightWorld
        /// 1.25. The world value is computed only here, so a later change of CurrentScale does not
        /// update a stored height.
        /// </summary>
        protected void SetLabelHeight(int index, double height)
        {
            CPAttributeLabel graphAttribute = GetLabelAttribute(index);
            graphAttribute.Height = height;
            graphAttribute[AttributeLabelFlagType.Height] = true;
            graphAttribute.HeightWorld = (height / 1000) * GraphDoc.CurrentScale;
            SetAttribute(graphAttribute, index);
        }

        protected double GetLabelWidth(int index)
        {
            return GetLabelAttribute(index).Width;
        }

        /// <summary>
        /// Uses the same conversion as the height setter. For example, width 3 at scale 250 gives
        /// WidthWorld 0.75.
        /// </summary>
        protected void SetLabelWidth(int index, double width)
        {
            CPAttributeLabel graphAttribute = GetLabelAttribute(index);
            graphAttribute.Width = width;
            graphAttribute[AttributeLabelFlagType.Width] = true;
            graphAttribute.WidthWorld = (width / 1000) * GraphDoc.CurrentScale;
            SetAttribute(graphAttribute, index);
        }

        protected TextAlignment GetLabelAlignment(int index)
        {
            return GetLabelAttribute(index).Alignment;
        }

        /// <summary>
        /// Stores the alignment value unchanged and flags only Alignment.
        /// </summary>
        protected void SetLabelAlignment(int index, TextAlignment alignment)
        {
            CPAttributeLabel graphAttribute = GetLabelAttribute(index);
            graphAttribute.Alignment = alignment;
            graphAttribute[AttributeLabelFlagType.Alignment] = true;
            SetAttribute(graphAttribute, index);
        }

        protected double GetLabelDisplacementX(int index)
        {
            return GetLabelAttribute(index).DisplacementX;
        }

        /// <summary>
        /// The X displacement gets the same world conversion and keeps its sign. For example, -4 at
        /// scale 1000 gives DisplacementXWorld -4.
        /// </summary>
        protected void SetLabelDisplacementX(int index, double displacement)
        {
            CPAttributeLabel graphAttribute = GetLabelAttribute(index);
            graphAttribute.DisplacementX = displacement;
            graphAttribute[AttributeLabelFlagType.DisplacementX] = true;
            graphAttribute.DisplacementXWorld = (displacement / 1000) * GraphDoc.CurrentScale;
            SetAttribute(graphAttribute, index);
        }

        protected double GetLabelDisplacementY(int index)
        {
            return GetLabelAttribute(index).DisplacementY;
        }

        /// <summary>
        /// The Y displacement gets the same conversion. For example, 10 at scale 200 gives
        /// DisplacementYWorld 2.
        /// </summary>
        protected void SetLabelDisplacementY(int index, double displacement)
        {
            CPAttributeLabel graphAttribute = GetLabelAttribute(index);
            graphAttribute.DisplacementY = displacement;
            graphAttribute[AttributeLabelFlagType.DisplacementY] = true;
            graphAttribute.DisplacementYWorld = (displacement / 1000) * GraphDoc.CurrentScale;
            SetAttribute(graphAttribute, index);
        }
        #endregion

        #region Line

        /// <summary>
        /// Returns the line colour after merging the override with the style.
        /// </summary>
        protected Color GetLineColor(int index)
        {
            return GetLineAttribute(index).Color;
        }

        /// <summary>
        /// Stores an explicit line colour, flagging only Color.
        /// </summary>
        protected void SetLineColor(int index, Color color)
        {
            CPAttributeLine graphAttribute = GetLineAttribute(index);
            graphAttribute.Color = color;
            graphAttribute[AttributeLineFlagType.Color] = true;
            SetAttribute(graphAttribute, index);
        }

        protected CPPatternLine GetLinePattern(int index)
        {
            return GetLineAttribute(index).PatternLine;
        }

        /// <summary>
        /// The flag used is Pattern, the one GetLineAttribute checks through PatternOK before it
        /// fills PatternLine from the style.
        /// </summary>
        protected void SetLinePattern(int index, CPPatternLine pattern)
        {
            CPAttributeLine graphAttribute = GetLineAttribute(index);
            graphAttribute.PatternLine = pattern;
            graphAttribute[AttributeLineFlagType.Pattern] = true;
            SetAttribute(graphAttribute, index);
        }

        protected double GetLineThickness(int index)
        {
            return GetLineAttribute(index).Thickness;
        }

        /// <summary>
        /// thickness is stored as given; no range check is made here.
        /// </summary>
        protected void SetLineThickness(int index, double thickness)
        {
            CPAttributeLine graphAttribute = GetLineAttribute(index);
            graphAttribute.Thickness = thickness;
            graphAttribute[AttributeLineFlagType.Thickness] = true;
            SetAttribute(graphAttribute, index);
        }
        #endregion

        #region Point

        /// <summary>
        /// Returns the point colour after the merge.
        /// </summary>
        protected Color GetPointColor(int index)
        {
            return GetPointAttribute(index).Color;
        }

        /// <summary>
        /// Stores an explicit point colour, flagging only Color.
        /// </summary>
        protected void SetPointColor(int index, Color color)
        {
            CPAttributePoint graphAttribute = GetPointAttribute(index);
            graphAttribute.Color = color;
            graphAttribute[AttributePointFlagType.Color] = true;
            SetAttribute(graphAttribute, index);
        }

        protected CPSymbol GetPointSymbol(int index)
        {
            return GetPointAttribute(index).Symbol;
        }

        /// <summary>
        /// Replaces the symbol while keeping the resolved symbol rotation and scale.
        /// </summary>
        protected void SetPointSymbol(int index, CPSymbol symbol)
        {
            CPAttributePoint graphAttribute = GetPointAttribute(index);
            graphAttribute.Symbol = symbol;
            graphAttribute[AttributePointFlagType.Symbol] = true;
            SetAttribute(graphAttribute, index);
        }

        protected double GetPointSymbolScale(int index)
        {
            return GetPointAttribute(index).SymbolScale;
        }

        /// <summary>
        /// scale is stored as given. A value of 2 doubles the symbol size only as far as the
        /// drawing code applies SymbolScale.
        /// </summary>
        protected void SetPointSymbolScale(int index, double scale)
        {
            CPAttributePoint graphAttribute = GetPointAttribute(index);
            graphAttribute.SymbolScale = scale;
            graphAttribute[AttributePointFlagType.SymbolScale] = true;
            SetAttribute(graphAttribute, index);
        }

        protected CPAngle GetPointSymbolRotation(int index)
        {
            return new CPAngle(GetPointAttribute(index).SymbolRotation);
        }

        /// <summary>
        /// Stores rotation.Radian, so the symbol rotation round-trips in radians through
        /// GetPointSymbolRotation.
        /// </summary>
        protected void SetPointSymbolRotation(int index, CPAngle rotation)
        {
            CPAttributePoint graphAttribute = GetPointAttribute(index);
            graphAttribute.SymbolRotation = rotation.Radian;
            graphAttribute[AttributePointFlagType.SymbolRotation] = true;
            SetAttribute(graphAttribute, index);
        }

        protected int GetPointDecimals(int index)
        {
            return GetPointAttribute(index).Decimals;
        }

        /// <summary>
        /// decimals is cast to byte. In the default unchecked context, 300 becomes 44 and -1
        /// becomes 255.
        /// </summary>
        protected void SetPointDecimals(int index, int decimals)
        {
            CPAttributePoint graphAttribute = GetPointAttribute(index);
            graphAttribute.Decimals = (byte) decimals;
            graphAttribute[AttributePointFlagType.Decimals] = true;
            SetAttribute(graphAttribute, index);
        }

        protected bool GetPointSeparator(int index)
        {
            return GetPointAttribute(index).Separator;
        }

        /// <summary>
        /// The separator switch is flagged for both values and kept as an override.
        /// </summary>
        protected void SetPointSeparator(int index, bool separator)
        {
            CPAttributePoint graphAttribute = GetPointAttribute(index);
            graphAttribute.Separator = separator;
            graphAttribute[AttributePointFlagType.Separator] = true;
            SetAttribute(graphAttribute, index);
        }

        protected bool GetPointShowSymbol(int index)
        {
            return GetPointAttribute(index).ShowSymbol;
        }

        /// <summary>
        /// ShowSymbol and the three switches after it are set and flagged the same way; their
        /// getters return what the resolved attribute holds.
        /// </summary>
        protected void SetPointShowSymbol(int index, bool show)
        {
            CPAttributePoint graphAttribute = GetPointAttribute(index);
            graphAttribute.ShowSymbol = show;
            graphAttribute[AttributePointFlagType.ShowSymbol] = true;
            SetAttribute(graphAttribute, index);
        }

        protected bool GetPointShowName(int index)
        {
            return GetPointAttribute(index).ShowName;
        }

        /// <summary>
        /// Stores the name-display switch for the point at index.
        /// </summary>
        protected void SetPointShowName(int index, bool show)
        {
            CPAttributePoint graphAttribute = GetPointAttribute(index);
            graphAttribute.ShowName = show;
            graphAttribute[AttributePointFlagType.ShowName] = true;
            SetAttribute(graphAttribute, index);
        }

        protected bool GetPointShowDescription(int index)
        {
            return GetPointAttribute(index).ShowDescription;
        }

        /// <summary>
        /// Stores the description-display switch for the point at index.
        /// </summary>
        protected void SetPointShowDescription(int index, bool show)
        {
            CPAttributePoint graphAttribute = GetPointAttribute(index);
            graphAttribute.ShowDescription = show;
            graphAttribute[AttributePointFlagType.ShowDescription] = true;
            SetAttribute(graphAttribute, index);
        }

        protected bool GetPointShowElevation(int index)
        {
            return GetPointAttribute(index).ShowElevation;
        }

        /// <summary>
        /// Stores the elevation-display switch for the point at index.
        /// </summary>
        protected void SetPointShowElevation(int index, bool show)
        {
            CPAttributePoint graphAttribute = GetPointAttribute(index);
            graphAttribute.ShowElevation = show;
            graphAttribute[AttributePointFlagType.ShowElevation] = true;
            SetAttribute(graphAttribute, index);
        }

        #endregion

        #region Ramp

        protected RampType GetRampType(int index)
        {
            return GetRampAttribute(index).RampType;
        }

        /// <summary>
        /// Stores the ramp type and flags only RampType.
        /// </summary>
        protected void SetRampType(int index, RampType type)
        {
            CPAttributeRamp graphAttribute = GetRampAttribute(index);
            graphAttribute.RampType = type;
            graphAttribute[AttributeRampFlagType.RampType] = true;
            SetAttribute(graphAttribute, index);
        }

        protected double GetRampMajorTracePercent(int index)
        {
            return GetRampAttribute(index).MajorTracePercent;
        }

        /// <summary>
        /// percent is stored as given, with no clamp to 0–100, so 150 is kept as 150.
        /// </summary>
        protected void SetRampMajorTracePercent(int index, double percent)
        {
            CPAttributeRamp graphAttribute = GetRampAttribute(index);
            graphAttribute.MajorTracePercent = percent;
            graphAttribute[AttributeRampFlagType.MajorTracePercent] = true;
            SetAttribute(graphAttribute, index);
        }

        protected double GetRampMinorTracePercent(int index)
        {
            return GetRampAttribute(index).MinorTracePercent;
        }

        /// <summary>
        /// Same as the major setter, for the minor trace percentage, which is filled from the style
        /// independently.
        /// </summary>
        protected void SetRampMinorTracePercent(int index, double percent)
        {
            CPAttributeRamp graphAttribute = GetRampAttribute(index);
            graphAttribute.MinorTracePercent = percent;
            graphAttribute[AttributeRampFlagType.MinorTracePercent] = true;
            SetAttribute(graphAttribute, index);
        }

        protected double GetRampDistance(int index)
        {
            return GetRampAttribute(index).Distance;
        }

        /// <summary>
        /// distance is stored as given; zero or negative values pass through.
        /// </summary>
        protected void SetRampDistance(int index, double distance)
        {
            CPAttributeRamp graphAttribute = GetRampAttribute(index);
            graphAttribute.Distance = distance;
            graphAttribute[AttributeRampFlagType.Distance] = true;
            SetAttribute(graphAttribute, index);
        }

        protected bool GetRampFixCrossLines(int index)
        {
            return GetRampAttribute(index).FixCrossLines;
        }

        /// <summary>
        /// The switch is flagged for both values and kept as an override.
        /// </summary>
        protected void SetRampFixCrossLines(int index, bool fix)
        {
            CPAttributeRamp graphAttribute = GetRampAttribute(index);
            graphAttribute.FixCrossLines = fix;
            graphAttribute[AttributeRampFlagType.FixCrossLines] = true;
            SetAttribute(graphAttribute, index);
        }

        protected bool GetRampFixBigSpaces(int index)
        {
            return GetRampAttribute(index).FixBigSpaces;
        }

        /// <summary>
        /// Stored and flagged like FixCrossLines.
        /// </summary>
        protected void SetRampFixBigSpaces(int index, bool fix)
        {
            CPAttributeRamp graphAttribute = GetRampAttribute(index);
            graphAttribute.FixBigSpaces = fix;
            graphAttribute[AttributeRampFlagType.FixBigSpaces] = true;
            SetAttribute(graphAttribute, index);
        }

        protected bool GetRampInvertFooter(int index)
        {
            return GetRampAttribute(index).InvertFooter;
        }

        /// <summary>
        /// Stored and flagged like the other ramp switches.
        /// </summary>
        protected void SetRampInvertFooter(int index, bool invert)
        {
            CPAttributeRamp graphAttribute = GetRampAttribute(index);
            graphAttribute.InvertFooter = invert;
            graphAttribute[AttributeRampFlagType.InvertFooter] = true;
            SetAttribute(graphAttribute, index);
        }

        #endregion

        #region Sheet

        /// <summary>
        /// Sheet rotation is kept in radians and returned as a new CPAngle.
        /// </summary>
        protected CPAngle GetSheetRotation(int index)
        {
            return new CPAngle(GetSheetAttribute(index).Rotation);
        }

        /// <summary>
        /// Stores rotation.Radian as the sheet rotation.
        /// </summary>
        protected void SetSheetRotation(int index, CPAngle rotation)
        {
            CPAttributeSheet graphAttribute = GetSheetAttribute(index);
            graphAttribute.Rotation = rotation.Radian;
            graphAttribute[AttributeSheetFlagType.Rotation] = true;
            SetAttribute(graphAttribute, index);
        }

        protected SheetMeshType GetSheetMeshType(int index)
        {
            return GetSheetAttribute(index).MeshType;
        }

        /// <summary>
        /// Stores the mesh type and flags only MeshType.
        /// </summary>
        protected void SetSheetMeshType(int index, SheetMeshType meshType)
        {
            CPAttributeSheet graphAttribute = GetSheetAttribute(index);
            graphAttribute.MeshType = meshType;
            graphAttribute[AttributeSheetFlagType.MeshType] = true;
            SetAttribute(graphAttribute, index);
        }

        protected double GetSheetMeshCrossSize(int index)
        {
            return GetSheetAttribute(index).MeshCrossSize;
        }

        /// <summary>
        /// size is stored as given; no range check is made here.
        /// </summary>
        protected void SetSheetMeshCrossSize(int index, double size)
        {
            CPAttributeSheet graphAttribute = GetSheetAttribute(index);
            graphAttribute.MeshCrossSize = size;
            graphAttribute[AttributeSheetFlagType.MeshCrossSize] = true;
            SetAttribute(graphAttribute, index);
        }

        protected bool GetSheetShowTopLabel(int index)
        {
            return GetSheetAttribute(index).ShowTopLabel;
        }

        /// <summary>
        /// The four label switches are each flagged for both values, so false is kept as an
        /// explicit choice.
        /// </summary>
        protected void SetSheetShowTopLabel(int index, bool show)
        {
            CPAttributeSheet graphAttribute = GetSheetAttribute(index);
            graphAttribute.ShowTopLabel = show;
            graphAttribute[AttributeSheetFlagType.ShowTopLabel] = true;
            SetAttribute(graphAttribute, index);
        }

        protected bool GetSheetShowBottomLabel(int index)
        {
            return GetSheetAttribute(index).ShowBottomLabel;
        }

        protected void SetSheetShowBottomLabel(int index, bool show)
        {
            CPAttributeSheet graphAttribute = GetSheetAttribute(index);
            graphAttribute.ShowBottomLabel = show;
            graphAttribute[AttributeSheetFlagType.ShowBottomLabel] = true;
            SetAttribute(graphAttribute, index);
        }

        protected bool GetSheetShowLeftLabel(int index)
        {
            return GetSheetAttribute(index).ShowLeftLabel;
        }

        protected void SetSheetShowLeftLabel(int index, bool show)
        {
            CPAttributeSheet graphAttribute = GetSheetAttribute(index);
            graphAttribute.ShowLeftLabel = show;
            graphAttribute[AttributeSheetFlagType.ShowLeftLabel] = true;
            SetAttribute(graphAttribute, index);
        }

        protected bool GetSheetShowRightLabel(int index)
        {
            return GetSheetAttribute(index).ShowRightLabel;
        }

        protected void SetSheetShowRightLabel(int index, bool show)
        {
            CPAttributeSheet graphAttribute = GetSheetAttribute(index);
            graphAttribute.ShowRightLabel = show;
            graphAttribute[AttributeSheetFlagType.ShowRightLabel] = true;
            SetAttribute(graphAttribute, index);
        }

        protected string GetSheetHorizontalLabel(int index)
        {
            return GetSheetAttribute(index).HorizontalLabel;
        }

        /// <summary>
        /// prompt becomes the horizontal label text and is stored as given.
        /// </summary>
        protected void SetSheetHorizontalLabel(int index, string prompt)
        {
            CPAttributeSheet graphAttribute = GetSheetAttribute(index);
            graphAttribute.HorizontalLabel = prompt;
            graphAttribute[AttributeSheetFlagType.HorizontalLabel] = true;
            SetAttribute(graphAttribute, index);
        }

        protected string GetSheetVerticalLabel(int index)
        {
            return GetSheetAttribute(index).VerticalLabel;
        }

        /// <summary>
        /// prompt becomes the vertical label text and is stored as given.
        /// </summary>
        protected void SetSheetVerticalLabel(int index, string prompt)
        {
            CPAttributeSheet graphAttribute = GetSheetAttribute(index);
            graphAttribute.VerticalLabel = prompt;
            graphAttribute[AttributeSheetFlagType.VerticalLabel] = true;
            SetAttribute(graphAttribute, index);
        }

        protected bool GetSheetShowMesh(int index)
        {
            return GetSheetAttribute(index).ShowMesh;
        }

        /// <summary>
        /// The mesh switch is flagged for both values and kept as an override.
        /// </summary>
        protected void SetSheetShowMesh(int index, bool show)
        {
            CPAttributeSheet graphAttribute = GetSheetAttribute(index);
            graphAttribute.ShowMesh = show;
            graphAttribute[AttributeSheetFlagType.ShowMesh] = true;
            SetAttribute(graphAttribute, index);
        }

        #endregion

        #region Spline

        protected SplineType GetSplineType(int index)
        {
            return GetSplineAttribute(index).SplineType;
        }

        /// <summary>
        /// Stores the spline type under the Type flag, which GetSplineAttribute checks through
        /// RSplineTypeOK.
        /// </summary>
        protected void SetSplineType(int index, SplineType type)
        {
            CPAttributeSpline graphAttribute = GetSplineAttribute(index);
            graphAttribute.SplineType = type;
            graphAttribute[AttributeSplineFlagType.Type] = true;
            SetAttribute(graphAttribute, index);
        }

        protected int GetSplineSmoothing(int index)
        {
            return GetSplineAttribute(index).Smoothing;
        }

        /// <summary>
        /// smoothing is stored as an int as given; no range check is made here.
        /// </summary>
        protected void SetSplineSmoothing(int index, int smoothing)
        {
            CPAttributeSpline graphAttribute = GetSplineAttribute(index);
            graphAttribute.Smoothing = smoothing;
            graphAttribute[AttributeSplineFlagType.Smoothing] = true;
            SetAttribute(graphAttribute, index);
        }

        protected int GetSplineTension(int index)
        {
            return GetSplineAttribute(index).Tension;

        }

        /// <summary>
        /// tension is stored as an int as given; no range check is made here.
        /// </summary>
        protected void SetSplineTension(int index, int tension)
        {
            CPAttributeSpline graphAttribute = GetSplineAttribute(index);
            graphAttribute.Tension = tension;
            graphAttribute[AttributeSplineFlagType.Tension] = true;
            SetAttribute(graphAttribute, index);
        }

        #endregion

        #region Table

        protected CPAngle GetTableRotation(int index)
        {
            return new CPAngle(GetTableAttribute(index).Rotation);
        }

        /// <summary>
        /// Stores rotation.Radian as the table rotation.
        /// </summary>
        protected void SetTableRotation(int index, CPAngle rotation)
        {
            CPAttributeTable graphAttribute = GetTableAttribute(index);
            graphAttribute.Rotation = rotation.Radian;
            graphAttribute[AttributeTableFlagType.Rotation] = true;
            SetAttribute(graphAttribute, index);
        }

        protected bool GetTableShowGrid(int index)
        {
            return GetTableAttribute(index).ShowGrid;
        }

        /// <summary>
        /// The grid switch is flagged for both values and kept as an override.
        /// </summary>
        protected void SetTableShowGrid(int index, bool show)
        {
            CPAttributeTable graphAttribute = GetTableAttribute(index);
            graphAttribute.ShowGrid = show;
            graphAttribute[AttributeTableFlagType.ShowGrid] = true;
            SetAttribute(graphAttribute, index);
        }

        protected bool GetTableShowColumnTitle(int index)
        {
            return GetTableAttribute(index).ShowColumnTitle;
        }

        /// <summary>
        /// The column-title switch is flagged for both values and kept as an override.
        /// </summary>
        protected void SetTableShowColumnTitle(int index, bool show)
        {
            CPAttributeTable graphAttribute = GetTableAttribute(index);
            graphAttribute.ShowColumnTitle = show;
            graphAttribute[AttributeTableFlagType.ShowColumnTitle] = true;
            SetAttribute(graphAttribute, index);
        }

        protected bool GetTableIsCoordTable(int index)
        {
            return GetTableAttribute(index).IsCoordTable;
        }

        /// <summary>
        /// Marks the table at index as a coordinate table or not, flagging IsCoordTable.
        /// </summary>
        protected void SetTableIsCoordTable(int index, bool IsCoord)
        {
            CPAttributeTable graphAttribute = GetTableAttribute(index);
            graphAttribute.IsCoordTable = IsCoord;
            graphAttribute[AttributeTableFlagType.IsCoordTable] = true;
            SetAttribute(graphAttribute, index);
        }

        protected double GetTableTopMargin(int index)
        {
            return GetTableAttribute(index).TopMargin;
        }

        /// <summary>
        /// The four margin setters store the value as given and flag only their own margin, so
        /// setting the top margin leaves the resolved bottom, left and right margins in the stored
        /// object unflagged.
        /// </summary>
        protected void SetTableTopMargin(int index, double margin)
        {
            CPAttributeTable graphAttribute = GetTableAttribute(index);
            graphAttribute.TopMargin = margin;
            graphAttribute[AttributeTableFlagType.TopMargin] = true;
            SetAttribute(graphAttribute, index);
        }

        protected double GetTableBottomMargin(int index)
        {
            return GetTableAttribute(index).BottomMargin;
        }

        /// <summary>
        /// Flags BottomMargin, the field that GetTableAttribute guards with ButtonMarginOK.
        /// </summary>
        protected void SetTableBottomMargin(int index, double margin)
        {
            CPAttributeTable graphAttribute = GetTableAttribute(index);
            graphAttribute.BottomMargin = margin;
            graphAttribute[AttributeTableFlagType.BottomMargin] = true;
            SetAttribute(graphAttribute, index);
        }

        protected double GetTableLeftMargin(int index)
        {
            return GetTableAttribute(index).LeftMargin;
        }

        protected void SetTableLeftMargin(int index, double margin)
        {
            CPAttributeTable graphAttribute = GetTableAttribute(index);
            graphAttribute.LeftMargin = margin;
            graphAttribute[AttributeTableFlagType.LeftMargin] = true;
            SetAttribute(graphAttribute, index);
        }

        protected double GetTableRightMargin(int index)
        {
            return GetTableAttribute(index).RightMargin;
        }

        protected void SetTableRightMargin(int index, double margin)
        {
            CPAttributeTable graphAttribute = GetTableAttribute(index);
            graphAttribute.RightMargin = margin;
            graphAttribute[AttributeTableFlagType.RightMargin] = true;
            SetAttribute(graphAttribute, index);
        }

        #endregion

        #endregion

        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// Tells the caller whether the colour comes from somewhere other than the element.
        /// FollowLayer takes the layer's colour first; otherwise a block with FollowBlock set gives
        /// its LineColor. When neither applies it returns false, and color keeps the value the
        /// caller passed in.
        /// </summary>
        protected bool GetFollowColor(ref Color color)
        {
            if (FollowLayer)
            {
                color = Layer.Color;
                return true;
            }
            if (Block != null && FollowBlock)
            {
                color = Block.LineColor;
                return true;
            }
            return false;
        }


        /// <summary>
        /// Classifies Parent by testing for a geometric object first, then a graph object, then a
        /// graph document; the first match wins. A null Parent, or any other type, gives Unknown.
        /// </summary>
        public virtual TagType GetParentType()
        {
            CPGeomObject geomParent = Parent as CPGeomObject;

            if (geomParent != null)
            {
                return TagType.Geometric;
            }
            else
            {
                CPGraphObject graphParent = Parent as CPGraphObject;

                if (graphParent != null)
                {
                    return TagType.Graphic;
                }
                else 
                {
                    CPGraphDoc docParent = Parent as CPGraphDoc;

                    if (docParent != null)
                    {
                        return TagType.GraphDoc;
                    }
                    else
                    {
                        return TagType.Unknown;
                    }
                }   
            }
        }

        /// <summary>
        /// Reports the stored lower extent from PtMin without recomputing it, so the values are
        /// whatever was last written there.
        /// </summary>
        public virtual void GetMinPoint(ref double dx, ref double dy, ref double dz)
        {
            dx = PtMin.X;
            dy = PtMin.Y;
            dz = PtMin.Z;
        }

        /// <summary>
        /// Reports the stored upper extent from PtMax without recomputing it.
        /// </summary>
        public virtual void GetMaxPoint(ref double dx, ref double dy, ref double dz)
        {
            dx = PtMax.X;
            dy = PtMax.Y;
            dz = PtMax.Z;
        }

        /// <summary>
        /// The base version leaves collection untouched and reports Missing_implementation, so
        /// callers must check the status before using the collection.
        /// </summary>
        public virtual CPStatus GetBoundaryPoints(CPPoint3DCollection collection)
        {
            return CPStatus.Missing_implementation;
        }

        /// <summary>
        /// Scales point drawables about originPoint in X and Y only. For example, point (12, 4)
        /// with origin (10, 0) and dScale 2 becomes (14, 8). A null origin changes nothing and
        /// returns Invalid_pointer.
        /// </summary>
        public CPStatus ScalePoints(CPDrawableCollection collection, double dScale, CPPoint3D originPoint)
        {
            if (originPoint != null)
            {
                foreach (CPDrawable drawable in collection)
                {
                    // Drawables that are not points are skipped, and Z is never changed.
                    if (drawable is CPDrawablePoint)
                    {
                        CPDrawablePoint drawablePoint = (CPDrawablePoint)drawable;
                        double x = drawablePoint.X - originPoint.X;
                        double y = drawablePoint.Y - originPoint.Y;
                        x *= dScale;
                        y *= dScale;
                        drawablePoint.X = x + originPoint.X;
                        drawablePoint.Y = y + originPoint.Y;
                    }
                }
                return CPStatus.OK;
            }
            return CPStatus.Invalid_pointer;
        }

        /// <summary>
        /// Rotates point drawables in the XY plane by dRotation radians about originPoint,
        /// counter-clockwise for positive angles. For example, (11, 0) about (10, 0) by π/2 becomes
        /// about (10, 1). Z is left unchanged.
        /// </summary>
        public CPStatus RotatePoints(CPDrawableCollection collection, double dRotation, CPPoint3D originPoint)
        {
            // A zero angle leaves every point as it is and returns Invalid_pointer instead of OK.
            // TransformPoints only calls this method with a non-zero angle.
            if (dRotation != 0)
            {
                // A null originPoint is allowed here; the rotation then happens about (0, 0, 0).
                CPPoint3D origin = new CPPoint3D(0, 0, 0);
                if (originPoint != null)
                {
                    origin.SetPoint(originPoint.X, originPoint.Y, originPoint.Z);
                }
                // Sine and cosine are computed once for the whole collection, not once per point.
                double dRSin = Math.Sin(dRotation);
                double dRCos = Math.Cos(dRotation);

                foreach (CPDrawable drawable in collection)
                {
                    if (drawable is CPDrawablePoint)
                    {
                        CPDrawablePoint drawablePoint = (CPDrawablePoint)drawable;
                        double x = drawablePoint.X - origin.X;
                        double y = drawablePoint.Y - origin.Y;
                        // Both new coordinates come from x and y saved before either is written,
                        // so the Y formula never sees the rotated X.
                        drawablePoint.X = x * dRCos - y * dRSin + origin.X;
                        drawablePoint.Y = x * dRSin + y * dRCos + origin.Y;
                    }
                }
                return CPStatus.OK;
            }
            return CPStatus.Invalid_pointer;
        }

        /// <summary>
        /// Adds transPoint to every point drawable on X, Y and Z. A null transPoint changes nothing
        /// and returns Invalid_pointer.
        /// </summary>
        public CPStatus TranslatePoints(CPDrawableCollection collection, CPPoint3D transPoint)
        {

            if (transPoint != null)
            {
                foreach (CPDrawable drawable in collection)
                {
                    if (drawable is CPDrawablePoint)
                    {
                        CPDrawablePoint drawablePoint = (CPDrawablePoint)drawable;
                        drawablePoint.X += transPoint.X;
                        drawablePoint.Y += transPoint.Y;
                        drawablePoint.Z += transPoint.Z;
                    }
                }
                return CPStatus.OK;
            }
            return CPStatus.Invalid_pointer;
        }

        /// <summary>
        /// Rotates, then scales, then translates the point drawables, with rotation and scale both
        /// about the block origin. For example, point (1, 0) with origin (0, 0), rotation π/2,
        /// scale 2 and transPoint (5, 5) goes to (0, 1), then (0, 2), then (5, 7). The ref
        /// arguments are read but never changed.
        /// </summary>
        public CPStatus TransformPoints(CPDrawableCollection collection, 
                                        CPPoint3D transPoint, 
                                        ref double dRotation, 
                                        ref double dScale)
        {
            CPStatus eStatus = CPStatus.OK;
            // Without a block the origin stays at (0, 0, 0). A block supplies its PtOrigin
            // instead.
            CPPoint3D ptOrg = new CPPoint3D(0, 0, 0);
            if (Block != null)
            {
                CPGraphBlock block = Block;
                ptOrg.SetPoint(block.PtOrigin.X, block.PtOrigin.Y, block.PtOrigin.Z);
            }

            // Each step runs only while the status is still OK, so a failing step stops the ones
            // after it and its status is returned.
            if (eStatus == CPStatus.OK && dRotation != 0)
            {
                // Each call gets its own new point built from ptOrg, so a step cannot alter the
                // origin the next step uses.
                eStatus = RotatePoints(collection, dRotation, new CPPoint3D(ptOrg));
            }
            // A scale of exactly 1 skips the pass. Any other value, including 0 or a negative
            // value, is applied.
            if (eStatus == CPStatus.OK && dScale != 1)
            {
                eStatus = ScalePoints(collection, dScale, new CPPoint3D(ptOrg));
            }
            // Translation is skipped for a null transPoint and when transPoint != PtOrigin is
            // false.
            if (eStatus == CPStatus.OK && transPoint != null && transPoint != PtOrigin)
            {
                // Only X and Y are tested. A transPoint such as (0, 0, 3) is therefore not
                // applied, although TranslatePoints would also move Z.
                if (transPoint.X != 0 || transPoint.Y != 0)
                {
                    eStatus = TranslatePoints(collection, transPoint);
                }
            }
            return eStatus;
        }

        /// <summary>
        /// Passes the filter to CalculateBlips and returns its list unchanged.
        /// </summary>
        public override List<CPBlip> GetBlips(CPObjectFilter filter)
        {
            List<CPBlip> blips = CalculateBlips(filter);
            return blips;
        }

        /// <summary>
        /// Reads the fields written by SerializeOut, in the same order, after the base class has
        /// read its own part. Fields are read only when Version is 1; for any other version these
        /// properties keep their current values.
        /// </summary>
        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);
            if (Version == 1)
            {
                OwnGeomObject = binStream.ReadBoolean();
                FollowBlock = binStream.ReadBoolean();
                FollowLayer = binStream.ReadBoolean();
                // The style is stored as Guid text; a string that is not a valid Guid makes the
                // Guid constructor throw a FormatException.
                Guid styleGuid = new Guid(binStream.ReadString());
                // The style is looked up only when there is a document and the Guid is not empty.
                // Otherwise Style ends up null and the getters rely on the overrides alone.
                if (GraphDoc != null && styleGuid.CompareTo(Guid.Empty) != 0)
                {
                    Style = GraphDoc.StyleCollection.GetStyle(styleGuid);
                }
                else
                {
                    Style = null;
                }
                // A count of -1 is the marker SerializeOut writes when it saved no overrides. Any
                // other value means an attribute block follows in the stream.
                int attrCount = binStream.ReadInt32();
                // Existing overrides are discarded before reading, so a load never merges with
                // entries already in memory.
                AttributeCollection = new CPAttributeCollection();
                if (attrCount != -1)
                {
                    // The count itself is not passed on; the collection reads its own data and
                    // resolves shared attributes through the document container's AttributeMap.
                    AttributeCollection.SerializeIn(binStream, GraphDoc.AttributeContainer.AttributeMap);
                }
            }
        }

        /// <summary>
        /// Writes the graph object into stream
        /// </summary>
        /// <param name="binStream"></param>
        public override void SerializeOut(BinaryWriter binStream)
        {
            // The fields must stay in this order because SerializeIn reads them back in the same
            // sequence.
            base.SerializeOut(binStream);
            binStream.Write(OwnGeomObject);
            binStream.Write(FollowBlock);
            binStream.Write(FollowLayer);
            // Without a style, the empty Guid is written so that the reader always finds a Guid
            // string at this position.
            if (Style != null)
            {
                binStream.Write(Style.Guid.ToString());
            }
            else
            {
                binStream.Write(Guid.Empty.ToString());
            }
            // Overrides are written only when there are some, the element is not itself a block,
            // and it is not inside a symbol-type block. For example, an element in a symbol block
            // with three overrides still writes -1, and its overrides are not saved.
            if (AttributeCollection != null && AttributeCollection.Attributes.Count > 0 &&
                GraphType != GraphType.Block && (Block == null || Block.BlockType != GraphBlockType.Symbol))
            {
                binStream.Write(AttributeCollection.Attributes.Count);
                AttributeCollection.SerializeOut(binStream);
            }
            else
            {
                // The -1 marker tells SerializeIn that no attribute data follows.
                binStream.Write(-1);
            }
        }
        #endregion

    }

}
