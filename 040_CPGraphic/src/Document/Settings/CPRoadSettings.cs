/*
 * Holds drawing options: staking notation, progressive unit, curve colour, visibility, colour and
 * size for notable and Pih markers, a label text style, and three nested settings objects for
 * stakeout, vertical and section, each created with this object as its parent. The constructor
 * either copies another instance, building fresh nested objects from the source's ones, or applies
 * fixed defaults. SerializeIn reads fields in the same order SerializeOut writes them.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;


using SysaNix;
using TortaTix.Point;
using TortaTix;

using CPGraphic.Font;

namespace CPGraphic.Document.Settings
{
    public class CPRoadSettings : CPObject
    {
        public CPSettings ParentSettings
        {
            get { return ((CPSettings)Parent); }
            set { Parent = value; }
        }

        public CPStakeoutSettings StakeoutSettings { get; set; }
        public CPVerticalSettings VerticalSettings { get; set; }
        public CPSectionSettings SectionSettings { get; set; }

        public StakingNotation StakingNotation { get; set; }
        public MeasurementSystem ProgressiveUnit { get; set; }
        public Color CurveColor { get; set; }

        public bool ShowNotable { get; set; }
        public Color NotableColor { get; set; }
        public double NotableLineSize { get; set; }

        public bool ShowPih { get; set; }
        public Color PihColor { get; set; }
        public double PihCircleSize { get; set; }

        public bool ShowLabel { get; set; }
        public CPTextProperties LabelFont { get; set; }

        /// <summary>
        /// ParentSettings is set first. With a source, scalar values are copied and LabelFont and
        /// the three nested settings are rebuilt from the source's objects; with null, fixed
        /// defaults are set and the nested settings are built with a null source. Either way every
        /// reference property ends up non-null, which SerializeIn relies on.
        /// </summary>
        public CPRoadSettings(CPSettings parentObject, CPRoadSettings settings=null) 
            : base(ObjectType.Undefined, 1)
        {
            ParentSettings = parentObject;

            if (settings!=null)
            {
                StakingNotation = settings.StakingNotation;
                ProgressiveUnit = settings.ProgressiveUnit;
                CurveColor = settings.CurveColor;
                ShowNotable = settings.ShowNotable;
                NotableColor = settings.NotableColor;
                NotableLineSize = settings.NotableLineSize;
                ShowPih = settings.ShowPih;
                PihColor = settings.PihColor;
                PihCircleSize = settings.PihCircleSize;
                ShowLabel = settings.ShowLabel;
                LabelFont = new CPTextProperties(settings.LabelFont);
                VerticalSettings = new CPVerticalSettings(this, settings.VerticalSettings);
                StakeoutSettings = new CPStakeoutSettings(this, settings.StakeoutSettings);
                SectionSettings = new CPSectionSettings(this, settings.SectionSettings);
            }
            else
            {
                StakingNotation = StakingNotation.Stake;
                ProgressiveUnit = MeasurementSystem.Metric;
                CurveColor = Color.Yellow;
                ShowNotable = true;
                NotableColor = Color.Fuchsia;
                NotableLineSize = 15;
                ShowPih = true;
                PihColor = Color.Red;
                PihCircleSize = 10;
                ShowLabel = true;
                LabelFont = new CPTextProperties("SIMPLEX", Color.White,0.7, 1, false, false, false, false);
                VerticalSettings = new CPVerticalSettings(this, null);
                StakeoutSettings = new CPStakeoutSettings(this, null);
                SectionSettings = new CPSectionSettings(this, null);
            }  
        }

        /// <summary>
        /// Reads only when Version is 1; otherwise the constructed values remain. Unlike the scalar
        /// fields, LabelFont and the nested settings are not recreated but filled in place, so they
        /// must already exist, as the constructor ensures.
        /// </summary>
        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);
            if (Version == 1)
            {
                StakingNotation = (StakingNotation)binStream.ReadInt32();
                ProgressiveUnit = (MeasurementSystem)binStream.ReadInt32();
                // Colours go through the SerializeColorIn and SerializeColorOut pair, so both
                // directions share one encoding.
                CurveColor = SerializeColorIn(binStream);
                ShowNotable = binStream.ReadBoolean();
                NotableColor = SerializeColorIn(binStream);
                NotableLineSize = binStream.ReadDouble();
                ShowPih = binStream.ReadBoolean();
                PihColor = SerializeColorIn(binStream);
                PihCircleSize = binStream.ReadDouble();
                ShowLabel = binStream.ReadBoolean();
                LabelFont.SerializeIn(binStream);
                VerticalSettings.SerializeIn(binStream, null);
                StakeoutSettings.SerializeIn(binStream);
                SectionSettings.SerializeIn(binStream, null);
            }
        }

        /// <summary>
        /// Writes fields in the order SerializeIn reads them, with the nested settings last in
        /// vertical, stakeout, section order; reordering either method breaks data written by the
        /// other.
        /// </summary>
        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);
            binStream.Write((int)StakingNotation);
            binStream.Write((int)ProgressiveUnit);
            SerializeColorOut(binStream, CurveColor);
            binStream.Write(ShowNotable);
            SerializeColorOut(binStream, NotableColor);
            binStream.Write(NotableLineSize);
            binStream.Write(ShowPih);
            SerializeColorOut(binStream, PihColor);
            binStream.Write(PihCircleSize);
            binStream.Write(ShowLabel);
            LabelFont.SerializeOut(binStream);
            VerticalSettings.SerializeOut(binStream);
            StakeoutSettings.SerializeOut(binStream);
            SectionSettings.SerializeOut(binStream);
        }
    }


}
