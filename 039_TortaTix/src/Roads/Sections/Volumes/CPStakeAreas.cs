using System;
using SysaNix;
using TortaTix.Roads.HorizontalAlignment;
using TortaTix.Point;
using System.ComponentModel;

namespace TortaTix.Roads.Sections.Volumes
{
    /// <summary>
    /// Area for macro volume calculation
    /// </summary>
    public class CPStakeAreas : CPObject
    {
        #region Fields

        [Browsable(false)]
        private StakingNotation Notation { get; set; }

        [Browsable(false)]
        private double Interval { get; set; }

        #endregion

        #region Propeties

        /// <summary>
        /// Gets the related <see cref="CPStake"/>
        /// </summary>
        [Browsable(false)]
        public CPStake Stake { get; set; }

        /// <summary>
        /// Gets the stake's name
        /// </summary>
        public string StakeName
        {
            get { return CPStakeFormatter.ToString(Progressive, this.Notation, this.Interval); }
        }

        /// <summary>
        /// Gets the stake's progressive
        /// </summary>
        public double Progressive
        {
            // Throws if the stake has no progressive; the stake created in the constructor starts
            // without one until one is assigned or loaded.
            get { return this.Stake.Progressive.Value; }
        }

        /// <summary>
        /// Gets or sets the cut area for the stake
        /// </summary>
        public double AreaCut { get; set; }

        /// <summary>
        /// Gets or sets the fill area for the stake
        /// </summary>
        public double AreaFill { get; set; }

        /// <summary>
        /// Gets or sets the distance to the next stake
        /// </summary>
        public double Distance { get; set; }

        /// <summary>
        /// Gets or sets the cut volume between the current stake and the next
        /// </summary>
        public double VolumeCut { get; set; }

        /// <summary>
        /// Gets or sets the fill volume between the current stake and the next
        /// </summary>
        public double VolumeFill { get; set; }

        #endregion

        #region Propeties for all measurements

        /// <summary>
        /// Gets or sets arrayof fill areas for all stakeout intervals
        /// </summary>
        [Browsable(false)]
        public double[] AllAreasFill { get; set; }

        /// <summary>
        /// Gets or sets arrayof cut areas for all stakeout intervals
        /// </summary>
        [Browsable(false)]
        public double[] AllAreasCut { get; set; }

        /// <summary>
        /// Gets or sets arrayof fill volumes for all stakeout intervals
        /// </summary>
        [Browsable(false)]
        public double[] AllVolumesFill { get; set; }

        /// <summary>
        /// Gets or sets arrayof cut volumes for all stakeout intervals
        /// </summary>
        [Browsable(false)]
        public double[] AllVolumesCut { get; set; }

        /// <summary>
        /// Gets or sets the accumulate between the current and all stakes behind
        /// </summary>
        [Browsable(false)]
        public double AccumulateCutVolume { get; set; }

        /// <summary>
        /// Gets or sets the accumulate between the current and all stakes behind
        /// </summary>
        [Browsable(false)]
        public double AccumulateFillVolume { get; set; }

        /// <summary>
        /// Gets or sets the centroid
        /// </summary>
        [Browsable(false)]
        public CPPoint3D Centroid { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CPStakeAreas"/>
        /// </summary>
        /// <param name="notation">Notation used in staking</param>
        /// <param name="interval">Interval used in staking</param>
        public CPStakeAreas(StakingNotation notation, double interval)
            : base(ObjectType.Undefined)
        {
            this.Notation = notation;
            this.Interval = interval;
            this.Stake = new CPStake((CPStakeout)null);
            this.Distance = 0;

            this.AllAreasCut = new double[5];
            this.AllAreasFill = new double[5];
            this.AllVolumesCut = new double[5];
            this.AllVolumesFill = new double[5];
            // Arrays from new are already zero; this loop changes nothing.
            for (int i = 0; i < 5; i++)
            {
                this.AllAreasCut[i] = 0;
                this.AllAreasFill[i] = 0;
                this.AllVolumesCut[i] = 0;
                this.AllVolumesFill[i] = 0;
            }

            // Repeats the assignments at the top of the constructor and has no further effect.
            this.Notation = notation;
            this.Interval = interval;
            this.Centroid = new CPPoint3D();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Set current values being displayed
        /// </summary>
        /// <param name="index">Current measure</param>
        public void SetCurrentValues(int index)
        {
            // Copies one of the five slots into the single values shown in the display; the index
            // must be 0 to 4.
            this.AreaFill = this.AllAreasFill[index];
            this.AreaCut = this.AllAreasCut[index];
            this.VolumeFill = this.AllVolumesFill[index];
            this.VolumeCut = this.AllVolumesCut[index];
        }

        /// <summary>
        /// Restores this instance from the specified <see cref="BinaryReader">data stream</see>
        /// </summary>
        /// <param name="binStream">The <see cref="BinaryReader">data stream</see></param>
        public override void SerializeIn(System.IO.BinaryReader binStream)
        {
            base.SerializeIn(binStream);

            byte v = 1;
            if (this.Version >= 100) { v = binStream.ReadByte(); }

            if (v >= 1)
            {
                this.Stake = new CPStake((CPStakeout)null);
                this.Stake.Name = binStream.ReadString();
                this.Stake.Progressive = binStream.ReadDouble();
                this.Distance = binStream.ReadDouble();

                this.AllAreasCut = new double[5];
                this.AllAreasFill = new double[5];
                this.AllVolumesCut = new double[5];
                this.AllVolumesFill = new double[5];
                for (int i = 0; i < 5; i++)
                {
                    this.AllAreasCut[i] = binStream.ReadDouble();
                    this.AllAreasFill[i] = binStream.ReadDouble();
                    this.AllVolumesCut[i] = binStream.ReadDouble();
                    this.AllVolumesFill[i] = binStream.ReadDouble();
                }
            }
            // Accumulated volumes exist only from sub-version 2 on. Older streams leave them at
            // their current values, which are zero on a fresh instance.
            if (v >= 2)
            {
                this.AccumulateCutVolume = binStream.ReadDouble();
                this.AccumulateFillVolume = binStream.ReadDouble();
            }
        }

        /// <summary>
        /// Stores this instance to the specified <see cref="BinaryWriter">data stream</see>
        /// </summary>
        /// <param name="binStream">The <see cref="BinaryWriter">data stream</see></param>
        public override void SerializeOut(System.IO.BinaryWriter binStream)
        {
            // Writes sub-version 2 so that the accumulated volumes at the end are read back.
            this.Version = 100;
            base.SerializeOut(binStream);

            binStream.Write((byte)2);
            binStream.Write(this.Stake.Name);
            // Throws if the progressive was never set, so every area must have a stake progressive
            // before it is saved.
            binStream.Write(this.Stake.Progressive.Value);
            binStream.Write(this.Distance);
            for (int i = 0; i < 5; i++)
            {
                binStream.Write(this.AllAreasCut[i]);
                binStream.Write(this.AllAreasFill[i]);
                binStream.Write(this.AllVolumesCut[i]);
                binStream.Write(this.AllVolumesFill[i]);
            }
            binStream.Write(this.AccumulateCutVolume);
            binStream.Write(this.AccumulateFillVolume);
        }

        #endregion
    }
}
