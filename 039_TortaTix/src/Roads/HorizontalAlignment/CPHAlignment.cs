namespace TortaTix.Roads.HorizontalAlignment
{
    using SysaNix;
    using TortaTix.General;
    using TortaTix.Roads.Super;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;

    /// <summary>
    /// The geomatical representation of a plan horizontal alignment, this class
    /// contains all the needed objects to describe a plan alignment: CPCurveH,
    /// CPPhi and CPStakeout.
    /// 
    /// It is able to serialize all its contents. 
    /// </summary>
    public class CPHAlignment : CPGeomObject
    {
        /// <summary>
        /// Get or set the DualCarriageway status.
        /// </summary>
        public bool DualCarriageway
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the AxisDisplacement.
        /// </summary>
        [TypeConverter(typeof(CPDimensionConverter))]
        public double SingleAxisDisplacement
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the LeftAxisDisplacement.
        /// </summary>
        [TypeConverter(typeof(CPDimensionConverter))]
        public double LeftAxisDisplacement
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the RightAxisDisplacement.
        /// </summary>
        [TypeConverter(typeof(CPDimensionConverter))]
        public double RightAxisDisplacement
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the CPCurveCollection which contains the horizontal curves of this
        /// horizontal alignment.
        /// </summary>
        public CPCurveHCollection Curves
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the CPPhiCollection which contains the horizontal phi of this horizontal
        /// alignment.
        /// </summary>
        public CPPhiCollection Phis
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the CPStakeoutCollection which contains the stakeouts of this horizontal
        /// alignment.
        /// </summary>
        public CPStakeoutCollection Stakeouts
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the CPSuperElevWidening used to handle the super elevation and the 
        /// widening of this horizontal alignment.
        /// </summary>
        public CPSuperElevWidening SuperElevWidening
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the IsImported status.
        /// </summary>
        public bool IsImported
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the initial progressive.
        /// </summary>
        public double InitialProgressive
        {
            get;
            set;
        }

        /// <summary>
        /// Constructor used to instantiate a new CPHAlignment object.
        /// </summary>
        public CPHAlignment() : base(GeometricType.HorizontalAlignment, 1)
        {
            #region Properties initialization

            DualCarriageway = false;
            SingleAxisDisplacement = 0.0;
            LeftAxisDisplacement = 0.0;
            RightAxisDisplacement = 0.0;
            // Each collection gets this alignment as its owner.
            Curves = new CPCurveHCollection(this);
            Phis = new CPPhiCollection(this);
            Stakeouts = new CPStakeoutCollection(this);
            SuperElevWidening = new CPSuperElevWidening(this);
            IsImported = false;
            InitialProgressive = 0.0;

            #endregion
        }

        /// <summary>
        /// Returns the total length of the CPCurveHCollection of this horizontal alignment.
        /// </summary>
        /// <returns>
        /// The total length of the CPCurveHCollection of this horizontal alignment.
        /// </returns>
        public double GetCurvesHTotalProgressive()
        {
            // The end progressive is the sum of all curve lengths shifted by the starting station.
            // Example: curves of 100 and 50 with an initial progressive of 1000 give 1150.
            return Curves.TotalLegth() + InitialProgressive;
        }
        
        /// <summary>
        /// Gets the correct horizontal CPCurveH for a specified curve.
        /// </summary>
        /// <returns> The CPCurveH or null. </returns>
        public CPCurveH GetCurveHAtProgressive(double searchProgressive)
        {
            // A station before the start, or on an empty alignment, yields null.
            if (Curves.Count == 0 || searchProgressive < InitialProgressive)
            {
                return null;
            }

            // search correct horizontal curve
	        foreach (CPCurveH c in Curves)
            {
                // The check is inclusive, so a station on a shared boundary belongs to the earlier
                // curve. A station past the last end yields null.
                if (searchProgressive <= (c.StartProgressive + c.Length))    
                {
                    return c;
                }
	        }

            return null;
        }        

        /// <summary>
        /// Clears all phis, curves and stakeouts.
        /// </summary>
        public void ClearAll()
        {
            // Clearing resets the alignment to its defaults, while the displacements and
            // SuperElevWidening stay as they are.
            Phis.Clear();
            Curves.Clear();
            Stakeouts.Clear();
            IsImported = false;
            InitialProgressive = 0.0;
        }

        /// <summary>
        /// Writes all Stakeout names to a string list. This is used for backwards
        /// capability.
        /// </summary>
        /// <returns> The existing stakeout names. </returns>
        public List<string> ExistingStakeoutNames()
        {
            List<string> names = new List<string>();

            foreach (CPStakeout stake in this.Stakeouts)
            {
                names.Add(stake.Name);
            }

            return names;
        }

        /// <summary>
        /// This method is used for data serialization from a binary input stream.
        /// </summary>
        /// <param name="binStream">
        /// The BinaryReader object containing the binary input stream to be used for
        /// serialization.
        /// </param>
        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);

            // Version 1
            if (Version >= 1)
            {
                #region Serialize object

                // The read order must match SerializeOut: flags, displacements, phis, curves,
                // stakeouts, super elevation, then the import state.
                DualCarriageway = binStream.ReadBoolean();
                SingleAxisDisplacement = binStream.ReadDouble();
                LeftAxisDisplacement = binStream.ReadDouble();
                RightAxisDisplacement = binStream.ReadDouble();

                // New collections are created before reading, so loaded data never merges with
                // existing items.
                Phis = new CPPhiCollection(this);
                Phis.SerializeIn(binStream);

                Curves = new CPCurveHCollection(this);
                Curves.SerializeIn(binStream);

                Stakeouts = new CPStakeoutCollection(this);
                Stakeouts.SerializeIn(binStream);

                SuperElevWidening = new CPSuperElevWidening(this);
                SuperElevWidening.SerializeIn(binStream);

                IsImported = binStream.ReadBoolean();
                InitialProgressive = binStream.ReadDouble();
                #endregion
            }
        }

        /// <summary>
        /// This method is used for data serialization to a binary output stream.
        /// </summary>
        /// <param name="binStream">
        /// The BinaryWriter object containing the binary output stream to be used for
        /// serialization.
        /// </param>
        public override void SerializeOut(BinaryWriter binStream)
        {
            // The version is set before the base writes its header, so the stream is stamped with
            // it.
            Version = 2;
            base.SerializeOut(binStream);
            
            #region Serialize object

            binStream.Write(DualCarriageway);
            binStream.Write(SingleAxisDisplacement);
            binStream.Write(LeftAxisDisplacement);
            binStream.Write(RightAxisDisplacement);

            Phis.SerializeOut(binStream);
            Curves.SerializeOut(binStream);
            Stakeouts.SerializeOut(binStream);
            SuperElevWidening.SerializeOut(binStream);
            // The back reference is set after writing and does not affect the output.
            SuperElevWidening.HAlignment = this;

            binStream.Write(IsImported);
            binStream.Write(InitialProgressive);
            #endregion
        }

    }
}
