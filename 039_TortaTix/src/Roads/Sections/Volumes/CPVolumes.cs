#region Using directives

using SysaNix;
using TortaTix.Roads.HorizontalAlignment;
using TortaTix.Point;
using System;
using System.ComponentModel;

#endregion

namespace TortaTix.Roads.Sections.Volumes
{
    /// <summary>
    /// Macro volume calculation and result
    /// </summary>
    public class CPVolumes : CPNameable
    {
        #region Propeties

        /// <summary>
        /// Gets or sets the associated <see cref="CPSections"/>
        /// </summary>
        public CPSections Sections { get; set; }

        /// <summary>
        /// Gets the stakes that govern <see cref="CPSections"/>
        /// </summary>
        public CPStakeCollection GetStakes
        {
            // Throws if Sections or its Stakeout is null.
            get { return this.Sections.Stakeout.GetStakes(); }
        }

        /// <summary>
        /// Gets or sets the macro zone calculation areas
        /// </summary>
        public BindingList<CPStakeAreas> StakeAreas { get; set; }

        /// <summary>
        /// Gets or sets the name of the calculation's user
        /// </summary>
        public string Author { get; set; }

        /// <summary>
        /// Gets or sets the calculation results creation date
        /// </summary>
        public DateTime Date { get; set; }

        /// <summary>
        /// Gets or sets the calculation type
        /// </summary>
        public CalculationType Type { get; set; }

        /// <summary>
        /// Gets or sets the calculation method
        /// </summary>
        public CalculationMethod Method { get; set; }

        /// <summary>
        /// Gets or sets the first calculation's profile
        /// </summary>
        public ProfileType FirstProfile { get; set; }

        /// <summary>
        /// Gets or sets the second calculation's profile
        /// </summary>
        public ProfileType SecondProfile { get; set; }

        /// <summary>
        /// Gets or sets the first calculation's measurement
        /// </summary>
        public int FirstMeasurement { get; set; }

        /// <summary>
        /// Gets or sets the second calculation's measurement
        /// </summary>
        public int SecondMeasurement { get; set; }

        /// <summary>
        /// Gets or sets the first file's layer
        /// </summary>
        public string FirstGeoLayer { get; set; }
                
        /// <summary>
        /// Gets or sets the second file's layer
        /// </summary>
        public string SecondGeoLayer { get; set; }

        /// <summary>
        /// Gets or sets cut volume for all stakeout intervals
        /// </summary>
        public double[] VolumeCut { get; set; }

        /// <summary>
        /// Gets or sets fill volume for all stakeout intervals
        /// </summary>
        public double[] VolumeFill { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of <see cref="CPVolumes"/>
        /// </summary>
        /// <param name="sections">The associated <see cref="CPSections"/></param>
        /// <param name="name">The calculation name</param>
        /// <param name="description">The calculation description</param>
        public CPVolumes(CPSections sections, string name = "", string description = "")
            : base(name, description)
        {
            this.Sections = sections;
            // Date is saved as ticks and restored as-is, so the time part survives a round trip.
            this.Date = DateTime.Today;
            this.Author = "";
            this.StakeAreas = new BindingList<CPStakeAreas>();

            this.Type = CalculationType.Profiles;
            this.Method = CalculationMethod.SemiAddition;
            this.FirstProfile = ProfileType.NaturalTerrain;
            this.SecondProfile = ProfileType.Project;
            this.FirstMeasurement = 0;
            this.SecondMeasurement = 0;
            this.FirstGeoLayer = "";
            this.SecondGeoLayer = "";
            // The cut and fill totals hold five slots, matching the five per-stake arrays in
            // CPStakeAreas. The loops in serialization are fixed at 5.
            this.VolumeCut = new double[5];
            this.VolumeFill = new double[5];
        }

        #endregion

        #region Methods

        /// <summary>
        /// Set current values being displayed
        /// </summary>
        /// <param name="index">Current measure</param>
        public void SetCurrentValues(int index)
        {
            // Index must be 0 to 4 because every stake area holds arrays of five; any other index
            // throws from the first area, and an empty StakeAreas list does nothing.
            foreach (CPStakeAreas sa in this.StakeAreas)
            {
                sa.SetCurrentValues(index);
            }
        }

        /// <summary>
        /// Restores this instance from the specified <see cref="BinaryReader">data stream</see>
        /// </summary>
        /// <param name="binStream">The <see cref="BinaryReader">data stream</see></param>
        public override void SerializeIn(System.IO.BinaryReader binStream)
        {
            base.SerializeIn(binStream);

            // Only Version 1 is read. Unlike the template classes, this class has no sub-version
            // byte, and SerializeOut does not set Version, so it writes whatever Version the
            // instance holds.
            if (this.Version == 1)
            {
                this.Author = binStream.ReadString();

                long dt = binStream.ReadInt64();
                this.Date = new DateTime(dt);

                this.Type = (CalculationType)binStream.ReadInt32();
                this.Method = (CalculationMethod)binStream.ReadInt32();
                this.FirstProfile = (ProfileType)binStream.ReadInt32();
                this.SecondProfile = (ProfileType)binStream.ReadInt32();
                this.FirstMeasurement = binStream.ReadInt32();
                this.SecondMeasurement = binStream.ReadInt32();
                this.FirstGeoLayer = binStream.ReadString();
                this.SecondGeoLayer = binStream.ReadString();

                this.VolumeCut = new double[5];
                this.VolumeFill = new double[5];
                for (int i = 0; i < 5; i++)
                {
                    this.VolumeCut[i] = binStream.ReadDouble();
                    this.VolumeFill[i] = binStream.ReadDouble();
                }

                this.StakeAreas = new BindingList<CPStakeAreas>();
                int nsa = binStream.ReadInt32();
                for (int i = 0; i < nsa; i++)
                {
                    // The areas are restored with kilometres and a 20 interval rather than the
                    // notation that was in use before saving, so StakeName can format differently
                    // after a reload.
                    CPStakeAreas stakeArea = new CPStakeAreas(StakingNotation.Km1, 20);
                    stakeArea.SerializeIn(binStream);
                    this.StakeAreas.Add(stakeArea);
                }

            }
        }

        /// <summary>
        /// Stores this instance to the specified <see cref="BinaryWriter">data stream</see>
        /// </summary>
        /// <param name="binStream">The <see cref="BinaryWriter">data stream</see></param>
        public override void SerializeOut(System.IO.BinaryWriter binStream)
        {
            base.SerializeOut(binStream);

            binStream.Write(this.Author);
            binStream.Write(Date.Ticks);

            binStream.Write((int)Type);
            binStream.Write((int)Method);
            binStream.Write((int)FirstProfile);
            binStream.Write((int)SecondProfile);
            binStream.Write(FirstMeasurement);
            binStream.Write(SecondMeasurement);
            binStream.Write(FirstGeoLayer);
            binStream.Write(SecondGeoLayer);
            // Cut and fill are interleaved per slot, and SerializeIn reads them in the same order.
            for (int i = 0; i < 5; i++)
            {
                binStream.Write(this.VolumeCut[i]);
                binStream.Write(this.VolumeFill[i]);
            }
            binStream.Write(StakeAreas.Count);

            foreach (CPStakeAreas sa in StakeAreas)
            {
                sa.SerializeOut(binStream);
            }
        }

        #endregion
    }
}
