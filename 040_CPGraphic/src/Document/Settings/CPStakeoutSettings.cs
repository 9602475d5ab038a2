/*
 * Holds the display options for road stakeout drawing. These are colors for stakes, stakeout,
 * vertical and profile elements, flags for showing stakes and labels, a stake interval, a stake
 * line size and a label text style. The object hangs under a CPRoadSettings node, and the
 * constructor either sets defaults or copies another instance. SerializeOut writes those values in
 * one fixed order, and SerializeIn reads that order back only for layout version 1.
 */
using System;
using System.IO;
using SysaNix;
using TortaTix.General;
using CPGraphic.Font;
using CPGraphic.Symbol;
using CPGraphic.Attribute;

namespace CPGraphic.Document.Settings
{
    public class CPStakeoutSettings : CPObject
    {
        /// <summary>
        /// The getter casts Parent, so it assumes the parent given to the constructor is a
        /// CPRoadSettings.
        /// </summary>
        public CPRoadSettings ParentSettings
        {
            get { return (CPRoadSettings)this.Parent; }
            set { this.Parent = value; }
        }

        public System.Drawing.Color StakesColor { get; set; }
        public bool ShowStakes { get; set; }
        public System.Drawing.Color StakeoutColor { get; set; }
        public int Interval { get; set; }
        public double StakeLineSize { get; set; }
        public System.Drawing.Color VerticalColor { get; set; }
        public System.Drawing.Color ProfileAxisColor { get; set; }
        public System.Drawing.Color ProfileColor { get; set; }
        public System.Drawing.Color ProfileCallLinesColor { get; set; }
        public bool ShowLabel { get; set; }
        public CPTextProperties LabelFont { get; set; }
        public System.Drawing.Color LabelColor { get; set; }
        public CPAngle LabelRotation { get; set; }
       
        public string FontName { get; set; }
        public bool FontBold { get; set; }
        public bool FontItalic { get; set; }
        public bool FontUnderline { get; set; }
        public bool FontStriked { get; set; }
        public double LabelHeight { get; set; }
        public double LabelWidth { get; set; }
        public GraphLabelHorizAlignment LabelAlignmentHoriz { get; set; }
        public GraphLabelVertAlignment LabelAlignmentVert { get; set; }
        public double LabelDisplacementX { get; set; }
        public double LabelDisplacementY { get; set; }

        public CPStakeoutSettings(CPRoadSettings parentSettings, CPStakeoutSettings settings = null) : base(ObjectType.Undefined)
        {
            this.ParentSettings = parentSettings;

            if (settings == null)
            {
                //defaults
                this.StakesColor = System.Drawing.Color.White;
                this.StakeoutColor = System.Drawing.Color.Yellow;
                this.ShowStakes = true;
                // The stake interval defaults to 1 and the stake line size to 2.5.
                this.Interval = 1;
                this.StakeLineSize = 2.5;
                this.VerticalColor = System.Drawing.Color.Yellow;
                this.ProfileAxisColor = System.Drawing.Color.White;
                this.ProfileColor = System.Drawing.Color.Green;
                this.ProfileCallLinesColor = System.Drawing.Color.White;
                this.ShowLabel = true;
                // SerializeIn reads into the existing LabelFont in place, so both constructor
                // branches must allocate it.
                this.LabelFont = new CPTextProperties("SIMPLEX", System.Drawing.Color.White, 0.7,1, false, false, false, false);
            }
            else
            {
                // Colors, flags and numbers are value copies; LabelFont is copied through the
                // CPTextProperties constructor instead of sharing the source's object.
                this.StakesColor = settings.StakesColor;
                this.StakeoutColor = settings.StakeoutColor;
                this.ShowStakes = settings.ShowStakes;
                this.Interval = settings.Interval;
                this.StakeLineSize = settings.StakeLineSize;
                this.VerticalColor = settings.VerticalColor;
                this.ProfileAxisColor = settings.ProfileAxisColor;
                this.ProfileColor = settings.ProfileColor;
                this.ProfileCallLinesColor = settings.ProfileCallLinesColor;
                this.ShowLabel = settings.ShowLabel;
                this.LabelFont = new CPTextProperties(settings.LabelFont);
            }
        }
        
        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);

            // Any stamped version other than 1 leaves every field at its current value.
            if (this.Version == 1)
            {
                // Colors go through the inherited SerializeColorIn and SerializeColorOut helpers,
                // so their byte encoding is decided in the base class.
                this.StakesColor = this.SerializeColorIn(binStream);
                this.ShowStakes = binStream.ReadBoolean();
                this.StakeoutColor = this.SerializeColorIn(binStream);
                this.Interval = binStream.ReadInt32();
                this.StakeLineSize = binStream.ReadDouble();
                this.VerticalColor = this.SerializeColorIn(binStream);
                this.ProfileAxisColor = this.SerializeColorIn(binStream);
                this.ProfileColor = this.SerializeColorIn(binStream);
                this.ProfileCallLinesColor = this.SerializeColorIn(binStream);
                this.ShowLabel = binStream.ReadBoolean();
                this.LabelFont.SerializeIn(binStream);
            }
        }

        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);

            // Must mirror the version 1 read order field for field: a color, a boolean, a color,
            // an int, a double, four colors, a boolean, and then the label style.
            this.SerializeColorOut(binStream, this.StakesColor);
            binStream.Write(this.ShowStakes);
            this.SerializeColorOut(binStream, this.StakeoutColor);
            binStream.Write(this.Interval);
            binStream.Write(this.StakeLineSize);
            this.SerializeColorOut(binStream, this.VerticalColor);
            this.SerializeColorOut(binStream, this.ProfileAxisColor);
            this.SerializeColorOut(binStream, this.ProfileColor);
            this.SerializeColorOut(binStream, this.ProfileCallLinesColor);
            binStream.Write(this.ShowLabel);
            this.LabelFont.SerializeOut(binStream);
        }
    }
}
