using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.IO;

using SysaNix;
using CPEngineControl;
using CPEngineControl.Drawable;
using TortaTix.General;
using TortaTix.Point;
using CPGraphic.Attribute;
using CPGraphic.Font;
using CPGraphic.Layer;
using CPGraphic.Style;


namespace CPGraphic.GraphObject
{
    /// <summary>
    /// Represents a graph label.
    /// </summary>
    public class CPGraphLabel : CPExtendedGraphObject
    {
        /// <summary>
        /// Gets or sets a value of the label type
        /// </summary>
        public LabelType LabelType { get; set; }
        /// <summary>
        /// Gets or sets the start X coordinate of the label text.
        /// </summary>
        public double labelStartXPos { get; set; }
        /// <summary>
        /// Gets or sets the start Y coordinate of the label text.
        /// </summary>
        public double labelStartYPos { get; set; }
        /// <summary>
        /// Gets or sets the end X coordinate of the label text.
        /// </summary>
        public double labelEndXPos { get; set; }
        /// <summary>
        /// Gets or sets the end Y coordinate of the label text.
        /// </summary>
        public double labelEndYPos { get; set; }

        /// <summary>
        /// Gets or sets the String value.
        /// </summary>
        public string Value { get; set; }

	  /// <summary>
     /// Gets or sets wether the label is visible.
     /// </summary>
     public override bool Visible
      {
         get
         {
            // Attribute labels show or hide with the matching flag on their parent, which these
            // cases expect to be a CPGraphPoint. Only plain labels use the base visibility, and
            // any other type is always visible.
            switch (LabelType)
            {
               case LabelType.Label:
                  return base.Visible;
               case LabelType.NameAttribute:
                  return ((CPGraphPoint)Parent).ShowName;
               case LabelType.DescriptionAttribute:
                  return ((CPGraphPoint)Parent).ShowDescription;
               case LabelType.ElevationAttribute:
                  return ((CPGraphPoint)Parent).ShowElevation;
               default:
                  return true;
            }
         }
      }

        /// <summary>
        /// Gets the TextSize (size of the label)
        /// </summary>
        public double TextSize
        {
            // selectedFont is only assigned in PopulateDrawableCollection, so this needs that
            // method to have run with a vector font first.
            get { return selectedFont.WordSize; }
        }

        #region Public Properties
          /// <summary>
        /// Get or Set the label LineColor.
        /// </summary>
        public Color LabelColor
        {
            // A label has a single attribute slot, index 0, which holds all its text settings.
            get { return GetLabelColor(0); }
            set { SetLabelColor(0, value); }
        }

        /// <summary>
        /// Gets or sets the label rotation angle.
        /// </summary>
        public new CPAngle LabelRotation
        {
            get { return GetLabelRotation(0); }
            set { SetLabelRotation(0, value); }
        }

        /// <summary>
        /// Gets or sets the label Font type name.
        /// </summary>
        public string FontName
        {
            get { return GetLabelFontName(0); }
            set { SetLabelFontName(0, value); }
        }

        /// <summary>
        /// Gets or sets wether the label Font must be bold.
        /// </summary>
        public bool FontBold
        {
            get { return GetLabelBold(0); }
            set { SetLabelBold(0, value); }
        }

        /// <summary>
        /// Gets or sets wether the label Font must be italic.
        /// </summary>
        public bool FontItalic
        {
            get { return GetLabelItalic(0); }
            set { SetLabelItalic(0, value); }
        }

        /// <summary>
        /// Gets or sets wether the label Font must be underlined.
        /// </summary>
        public bool FontUnderline
        {
            get { return GetLabelUnderline(0); }
            set { SetLabelUnderline(0, value); }
        }

        /// <summary>
        /// Gets or sets wether the label Font must be striked.
        /// </summary>
        public bool FontStriked
        {
            get { return GetLabelStriked(0); }
            set { SetLabelStriked(0, value); }
        }

        /// <summary>
        /// Gets or sets the label Height.
        /// </summary>
        public double LabelHeight
        {
            get { return GetLabelHeight(0); }
            set { SetLabelHeight(0, value); }
        }

        /// <summary>
        /// Gets or sets the label Width (0=proprotional).
        /// </summary>
        public double LabelWidth
        {
            get { return GetLabelWidth(0); }
            set { SetLabelWidth(0, value); }
        }

        /// <summary>
        /// Gets or sets the label TextAlignment.
        /// </summary>
        public TextAlignment LabelAlignment
        {
            get { return GetLabelAlignment(0); }
            set { SetLabelAlignment(0, value); }
        }

        /// <summary>
        /// Gets or sets the label X Displacement (easting X coordinate).
        /// </summary>
        public double LabelDisplacementX
        {
            get { return GetLabelDisplacementX(0); }
            set { SetLabelDisplacementX(0, value); }
        }

        /// <summary>
        /// Gets or sets the label Y Displacement (northing Y coordinate).
        /// </summary>
        public double LabelDisplacementY
        {
            get { return GetLabelDisplacementY(0); }
            set { SetLabelDisplacementY(0, value); }
           }
        #endregion

        #region private fields
        private CPFontVector selectedFont;
        #endregion

        #region Constructors

        /// <summary>
        /// Creates a new instance of the CPGraphLabel class.
        /// </summary>
        /// <param name="layer">
        /// The CPLayer where the graphlabel will be instantiated.
        /// </param>
        /// <param name="style">
        /// The CPStyle the graphlabel will have.
        /// </param>
        /// <param name="text">
        /// A string representing the text of the graphlabel.
        /// </param>
        /// <param name="addToLayer">
        /// If set to true, the graph object will be added to the 
        /// layer(indicated by the layer parameter).
        /// </param>
        public CPGraphLabel(CPLayer layer = null, CPStyle style = null,
            CPPoint3D origin = null, string text = "", bool addToLayer = true)
            : base(layer, style, GraphType.Label, addToLayer)
        {
            // The origin is copied, so later changes to the caller's point do not move the label;
            // a missing origin defaults to (0, 0, 0).
            if (origin == null)
            {
                PtOrigin = new CPPoint3D(0, 0, 0);
            }
            else
            {
                PtOrigin = new CPPoint3D(origin);
            }

            // A null text is stored as an empty string so Value is never null after construction.
            if (text == null)
            {
                Value = String.Empty;
            }
            else
            {
                Value = text;
            }

            LabelType = LabelType.Label;
        }

        /// <summary>
        /// Creates an new instance of CPGraphLabel from
        /// another CPGraphLabel.
        /// </summary>
        /// <param name="graphLabel">
        /// The CPGraphLabel where all parameters will be 
        /// copied.
        /// </param>
        public CPGraphLabel(CPGraphLabel graphLabel)
            : base(graphLabel)
        {
            Value = graphLabel.Value;
            LabelType = graphLabel.LabelType;
            // The origin is copied, so the copy and the source can be moved separately.
            PtOrigin = new CPPoint3D(graphLabel.PtOrigin);
        }

        #endregion

        #region Public CPExtendedGraphObject Methods

        /// <summary>
        /// Populates the drawable objects
        /// collection with all drawables
        /// that the graph label has.
        /// </summary>
        /// <param name="filter">A CPObjectFilter.</param>
        /// <param name="isLink">
        /// True if this graphobject is used as link, False otherwise.
        /// </param>
        /// <returns>A CPDrawableCollections owing all CPDrawables</returns>
        public override CPDrawableCollection PopulateDrawableCollection(CPObjectFilter filter,
            bool isLink)
        {
            // The collection is rebuilt from scratch on every call.
            DrawableCollection.Clear();
            CPAttributeLabel labelAttribute = GetLabelAttribute(0);
            
            // Only vector fonts are drawn here; for any other font type an empty collection is
            // returned and selectedFont keeps its previous value.
            if (labelAttribute.FontType != FontType.Vector)
            {
                return DrawableCollection;
            }

            selectedFont = labelAttribute.FontVector;
            if (selectedFont != null)
            {
                bool isPlan = false;

                // With no filter the label is drawn as in plan view.
                if (filter != null)
                {
                    isPlan = filter.IsPlan;
                }
                else
                {
                    isPlan = true;
                }

                Color drawColor = labelAttribute.Color;

                // The layer colour wins over the block colour; the block colour is used only when
                // there is a block and the label follows it.
                if (this.FollowLayer)
                {
                    drawColor = this.Layer.Color;
                }
                else if (this.Block != null && this.FollowBlock)
                {
                    drawColor = this.Block.LineColor;
                }

                DrawableCollection.AddDrawableFormat(DrawableType.Begin, this);
                DrawableCollection.AddDrawableFormat(DrawableType.SetColor, drawColor);
                DrawableCollection.AddDrawableFormat(DrawableType.SetThickness, 1.0);


                // The font adds the glyph drawables to this label; bounds are recalculated only
                // when that succeeds.
                if (selectedFont.GetDrawableString(this, labelAttribute, isPlan, isLink) == CPStatus.OK)
                {
                    CalculateMaxMin();
                }

                if (isLink)
                {
                    DrawableCollection.AddDrawableFormat(DrawableType.AlphaColor,
                        GraphDoc.Settings.DrawingSettings.AlphaColorForLinks);
                }

                // The polygon end marker is added whether or not the string step succeeded.
                DrawableCollection.AddDrawable(DrawableType.End);

            }

            return DrawableCollection;
        }

        #endregion
        
        public override Collection<CPPoint3D> GetPoints()
        {
            // Uses the font chosen by the last PopulateDrawableCollection run, so that method must
            // have run with a vector font first.
            return selectedFont.GetPoints(this);
        }

        #region Other Public Methods

        public override void RotateObject(double rotRadian)
        {
            // This overload sets the text angle to the given value instead of adding to it.
            LabelRotation = new CPAngle(rotRadian);
            base.RotateObject(rotRadian);
        }

        public override void RotateObject(double rotRadian, CPPoint3D rotOrigin)
        {
            PtOrigin = PtOrigin.Rotate(rotRadian, rotOrigin, AxisId.zAxis);
            // The given angle is added to the current text angle, so text rotated around an
            // outside point keeps its direction relative to the moved origin.
            double curRot = LabelRotation.Radian;
            curRot += rotRadian;
            LabelRotation = new CPAngle(curRot);

            base.RotateObject(rotRadian, rotOrigin);
        }

        /// <summary>
        /// Calculates all Graphic Points .
        /// </summary>
        /// <param name="filter">The CPObjectFilter.</param>
        /// <returns>A List of CPBlips for the label.</returns>
        protected override List<CPBlip> CalculateBlips(CPObjectFilter filter)
        {
            CPAttributeLabel labelAttribute = GetLabelAttribute(0);

            List<CPBlip> blipList = new List<CPBlip>();

            double x = PtOrigin.X + labelAttribute.DisplacementXWorld;
            double y = PtOrigin.Y + labelAttribute.DisplacementYWorld;

            double newPointX = labelStartXPos;
            double newPointY = labelStartYPos;

            CPMath.Rotate2DPoint(x, y, ref newPointX, ref newPointY, LabelRotation.Radian);
            blipList.Add(new CPBlip(this, newPointX, newPointY, PtOrigin.Z,
                CPBlipType.None));

            newPointX = labelEndXPos;
            newPointY = labelEndYPos;

            CPMath.Rotate2DPoint(x, y, ref newPointX, ref newPointY, LabelRotation.Radian);
            blipList.Add(new CPBlip(this, newPointX, newPointY, PtOrigin.Z,
                CPBlipType.None));

            newPointX = labelStartXPos;
            newPointY = labelEndYPos;

            CPMath.Rotate2DPoint(x, y, ref newPointX, ref newPointY, LabelRotation.Radian);
            blipList.Add(new CPBlip(this, newPointX, newPointY, PtOrigin.Z,
                CPBlipType.None));

            newPointX = labelEndXPos;
            newPointY = labelStartYPos;

            CPMath.Rotate2DPoint(x, y, ref newPointX, ref newPointY, LabelRotation.Radian);
            blipList.Add(new CPBlip(this, newPointX, newPointY, PtOrigin.Z,
                CPBlipType.None));

            return blipList;
        }

        public override string ToString()
        {
            return " Label[" + Value + "] ";
        }

        #endregion

        #region SerializeIn/Out

        public override void SerializeIn(BinaryReader binStream)
        {
            // The base reads first and sets Version; the text, type and origin follow only for
            // version 1.
            base.SerializeIn(binStream);
            if (Version == 1)
            {

                Value = binStream.ReadString();

                // The label type is stored as a 32-bit integer and cast back to the enum without a
                // range check.
                LabelType = (LabelType)binStream.ReadInt32();

                PtOrigin = new CPPoint3D();
                PtOrigin.SerializeIn(binStream);
            }

        }

        public override void SerializeOut(BinaryWriter binStream)
        {

            base.SerializeOut(binStream);

            // Order must match SerializeIn: text, type as Int32, then origin.
            binStream.Write(Value);
            binStream.Write((int)LabelType);
            PtOrigin.SerializeOut(binStream);

        }

        #endregion
    }
}
