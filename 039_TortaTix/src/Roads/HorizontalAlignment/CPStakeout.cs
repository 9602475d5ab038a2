namespace TortaTix.Roads.HorizontalAlignment
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using SysaNix;
    using TortaTix;
    using TortaTix.General;
    using TortaTix.Point;
    using TortaTix.Roads.Super;
    using TortaTix.Roads.VerticalAlignment;

    /// <summary>
    /// The stakeout object class. Make possible to calculate points from a geometrical model. It calculates a point (stake)
    /// each  specified interval
    /// </summary>
    public class CPStakeout : CPGeomNameableObject
    {
        /// <summary>
        /// The alignment is held as the base Parent, so this returns null whenever the parent is
        /// not a CPHAlignment.
        /// </summary>
        public CPHAlignment HAlignment
        {
            get { return this.Parent as CPHAlignment; }
            set { this.Parent = value; }
        }

        /// <summary>
        /// Gets or sets the author of the stakes document
        /// </summary>
        public string Author { get; set; }

        /// <summary>
        /// Gets or sets the date of the stakes calculation
        /// </summary>
        public DateTime Date { get; set; }

        /// <summary>
        /// Gets or sets the interval between each stake
        /// </summary>
        public double StakeoutInterval { get; set; }

        /// <summary>
        /// Gets or sets whether the stakeout interval is fixed all along the alignment 
        /// </summary>
        public bool FixedInterval { get; set; }

        /// <summary>
        /// Gets the alignment initial progressive. Infinity by default.
        /// </summary>
        public double AlignmentInitialProgressive { get; set; }

        /// <summary>
        /// Gets or sets the initial progressive of the stakeout
        /// </summary>
        public double InitialProgressive { get; set; }

        /// <summary>
        /// The event handler that occurs when a stake is inserted due to an alignment update
        /// </summary>
        public event StakesInsertedEventHandler StakesInserted;

        /// <summary>
        /// Delegate to call when stakes are inserted
        /// </summary>
        /// <param name="stakes">the inserted stakes</param>
        public delegate void StakesInsertedEventHandler(List<CPStake> stakes);

        /// <summary>
        /// Gets or sets the stakes collection
        /// </summary>
        private CPStakeCollection Stakes { get; set; }

        /// <summary>
        /// Gets the vertical aligns collection list
        /// </summary>
        public CPVAlignmentCollection VerticalAlignCollection { get; private set; }

        /// <summary>
        /// Gets the subdivisions list
        /// </summary>
        public List<CPSubdivision> SubDivisions { get; private set; }

        /// <summary>
        /// Gets the list of insertions associated with the stakeout
        /// </summary>
        public BindingList<CPInsertion> Insertions { get; set; }

        /// <summary>
        /// Gets the stake types collection
        /// </summary>
        private CPStakeTypeCollection StakeTypes { get; set; }

        /// <summary>
        /// Gets the alignment current profile
        /// </summary>
        public Guid GuidProfile { get; set; }

        /// <summary>
        /// Gets or sets if the horizontal component is visible
        /// </summary>
        public bool ShowHorizontal { get; set; }     

        /// <summary>
        /// Gets or sets if the vertical component is visible
        /// </summary>
        public bool ShowVertical { get; set; }    
      
        /// <summary>
        /// Gets or sets if the subdivision component is visible
        /// </summary>
        public bool ShowSubdivision { get; set; }

        /// <summary>
        /// Gets or sets if the superelevation component is visible
        /// </summary>
        public bool ShowSuperelevation { get; set; }

        /// <summary>
        /// Gets or sets if the widening component is visible
        /// </summary>
        public bool ShowWidening { get; set; }

        /// <summary>
        /// Gets the stakes scale factor in X axis
        /// </summary>
        public double ScaleFactorX { get; set; }

        /// <summary>
        /// Gets the stakes scale factor in Z axis
        /// </summary>
        public double ScaleFactorZ { get; set; }

        /// <summary>
        /// Gets the world reference 
        /// </summary>
        public double ReferenceZ { get; set; }

        /// <summary>
        /// Gets the world reference 
        /// </summary>
        public double ReferenceX { get; set; }

        /// <summary>
        /// Gets a factor for distorting X axis. This is used when there is scale
        /// </summary>
        public double DistortFactor { get; set; }

        /// <summary>
        /// Gets the paper to world scale factor. This is the scale of the print
        /// </summary>
        public double paperToWorldZ { get; set; }

        /// <summary>
        /// Gets the paper to world scale factor. This is the scale of the print
        /// </summary>
        public double PaperToWorldX { get; set; }

        /// <summary>
        /// Gets or sets the side of the carriageway which can be seen when cross-sections are shown
        /// </summary>
        public CarriagewaySide ViewCarriagewaySide { get; set; }

        /// <summary>
        /// Constructor 
        /// </summary>
        /// <param name="name"> the name of the alignment </param>
        /// <param name="description"> the description of the alignment </param>
        public CPStakeout(
            CPHAlignment hAlignment,
            string name = "Default StakeOut Name",
            string description = "Default StakeOut Description")
            : base(GeometricType.Stakeout, name, description)
        {
            this.Author = "";
            this.Date = DateTime.Now;
            this.HAlignment = hAlignment;
            this.StakeoutInterval = 20.0;
            // PositiveInfinity means "not set" for progressives here; CalculateStakes and
            // Subdivide swap it for the alignment or stake limits.
            this.AlignmentInitialProgressive = double.PositiveInfinity;
            this.FixedInterval = false;
            this.InitialProgressive = double.PositiveInfinity;

            this.Stakes = new CPStakeCollection(this);
            this.VerticalAlignCollection = new CPVAlignmentCollection(this);
            this.SubDivisions = new List<CPSubdivision>();
            this.Insertions = new BindingList<CPInsertion>();
            this.StakeTypes = new CPStakeTypeCollection();
            this.GuidProfile = Guid.NewGuid();

            // Initial values of visibles properties
            this.ShowHorizontal = true;
            this.ShowVertical = true;
            this.ShowSubdivision = true;
            this.ShowSuperelevation = true;
            this.ShowWidening = true;
            this.ViewCarriagewaySide = CarriagewaySide.Left;

            //Visualization parameters
            this.ScaleFactorX = 1.0;
            this.ScaleFactorZ = 1.0;
            this.ReferenceX = 0.0;
            this.ReferenceZ = 0.0;
            this.DistortFactor = 1.0;
            // These stay infinite until SetConversionProperties is called; the other factors start
            // at a neutral 1 and 0.
            this.paperToWorldZ = double.PositiveInfinity;
            this.PaperToWorldX = double.PositiveInfinity;
        }

        /// <summary>
        /// Copy Constructor
        /// </summary>
        /// <param name="stakeout"> the stake out to copy from </param>
        public CPStakeout(CPStakeout stakeout, CPHAlignment hAlignment = null)
            : base(GeometricType.Stakeout, stakeout.Name, stakeout.Description)
        {
            // A given alignment wins over the source's, so a copied stakeout can be attached to a
            // copied alignment.
            if (hAlignment != null)
            {
                this.HAlignment = hAlignment;
            }
            else
            {
                this.HAlignment = stakeout.HAlignment;
            }
            
            this.Date = stakeout.Date;
            this.Author = stakeout.Author;
            this.StakeoutInterval = stakeout.StakeoutInterval;
            this.InitialProgressive = stakeout.InitialProgressive;
            this.AlignmentInitialProgressive = stakeout.AlignmentInitialProgressive;
            this.FixedInterval = stakeout.FixedInterval;

            // Stakes, vertical alignments and stake types get new collections, but the subdivision
            // and insertion lists below hold the same instances as the source.
            this.Stakes = new CPStakeCollection(stakeout.Stakes, this);
            this.VerticalAlignCollection = new CPVAlignmentCollection(stakeout.VerticalAlignCollection, this);

            this.SubDivisions = new List<CPSubdivision>();
            foreach (CPSubdivision subdivision in stakeout.SubDivisions)
            {   
                this.SubDivisions.Add(subdivision);
            }

            this.Insertions = new BindingList<CPInsertion>();
            foreach (CPInsertion insertion in stakeout.Insertions)
            {
                this.Insertions.Add(insertion);
            }

            this.StakeTypes = new CPStakeTypeCollection(stakeout.StakeTypes);
            this.ViewCarriagewaySide = stakeout.ViewCarriagewaySide;

            //Visualization parameters
            this.ScaleFactorX = 1.0;
            this.ScaleFactorZ = 1.0;
            this.ReferenceX = 0.0;
            this.ReferenceZ = 0.0;
            this.DistortFactor = 1.0;
            this.paperToWorldZ = double.PositiveInfinity;
            this.PaperToWorldX = double.PositiveInfinity;
        }

        /// <summary>
        /// Sets the conversion properties from screen to world
        /// </summary>
        /// <param name="scaleFactorX"> the horizontal scale factor </param>
        /// <param name="scalefactorZ"> the vertical scale factor </param>
        /// <param name="refX"> the X reference </param>
        /// <param name="refZ"> the Z reference </param>
        public void SetConversionProperties(double scaleFactorX, double scalefactorZ, double refX, double refZ)
        {
            // The inputs are scale denominators. For example, scaleFactorX 500 and scalefactorZ
            // 100 give PaperToWorldX 0.5, paperToWorldZ 0.1, ScaleFactorX 2, ScaleFactorZ 10 and
            // DistortFactor 5.
            this.PaperToWorldX = scaleFactorX / 1000.0;
            this.paperToWorldZ = scalefactorZ / 1000.0;
            this.DistortFactor = scaleFactorX / scalefactorZ;
            this.ScaleFactorX = 1000.0 / scaleFactorX;
            this.ScaleFactorZ = 1000.0 / scalefactorZ;
            this.ReferenceX = refX;
            this.ReferenceZ = refZ;
        }

        /// <summary>
        /// Returns the foreColor of a stake (In order to responds to restrictions).
        /// </summary>
        /// <param name="stake"></param>
        /// <returns></returns>
        public Color GetStakeForeColor(CPStake stake)
        {
            // The branch order sets the priority when a stake has several types. A stake with none
            // of these types, such as a plain axis stake, gets Color.Empty.
            Color color = Color.Empty;

            // Insertion types are keyed on this stakeout's own Guid, the same key InsertStakes
            // uses.
            if (stake.HasStakeType(StakeType.Insertion, Guid))
            {
                color = Color.DarkSalmon;
            }
            else if (stake.HasStakeType(StakeType.NotableHorizontal, System.Guid.Empty))
            {
                color = Color.Gray;
            }
            else if (stake.HasStakeType(StakeType.RightNotableVertical, System.Guid.Empty)
                || stake.HasStakeType(StakeType.SingleOrLeftNotableVertical, System.Guid.Empty))
            {
                color = Color.Green;
            }
            else if (stake.HasStakeType(StakeType.Subdivision, System.Guid.Empty))
            {
                color = Color.DeepSkyBlue;
            }
            else if (stake.HasStakeType(StakeType.LeftCWSuperelevation, System.Guid.Empty)
                || stake.HasStakeType(StakeType.RightCWSuperelevation, System.Guid.Empty))
            {
                color = Color.OrangeRed;
            }
            else if (stake.HasStakeType(StakeType.LeftCWWidening, System.Guid.Empty)
                || stake.HasStakeType(StakeType.RightCWWidening, System.Guid.Empty))
            {
                color = Color.MediumVioletRed;
            }

            return color;
        }

        /// <summary>
        /// Calculates the index of the stake for a given progressive
        /// </summary>
        /// <param name="progressive"> progressive passed </param>
        /// <returns> the index of the list with the progressive we are looking for. If it is not contained in the list
        /// it returns the to-be index </returns>
        public int FindStakeoutIndex(double progressive)
        {
            // Both sides are rounded to 3 decimals, so values that differ only past the third
            // decimal count as equal.
            double newProgressive = CPMath.Fix(progressive, 3.0);

            // The search assumes stakes are in ascending order. It starts at 1, so index 0 is only
            // returned through i - 1. With stakes 0, 20, 40: 25 gives 1, 40 gives 2, 50 gives 2,
            // and -5 gives 0.
            for (int i = 1; i < Stakes.Count; i++)
            {
                if (CPMath.Fix(Stakes[i].Progressive.Value, 3.0) == newProgressive)
                {
                    return i;
                }

                if (CPMath.Fix(Stakes[i].Progressive.Value, 3.0) > newProgressive)
                {
                    return i - 1;
                }
            }

            // A value beyond the last stake maps to the last index. An empty collection gives -1.
            return Stakes.Count - 1;
        }

        /// <summary>
        /// Gets the first stake progressive
        /// </summary>
        /// <returns> the first stake progressive </returns>
        public double GetFirstStakeProgressive()
        {
            if (this.Stakes.Count > 0)
            {
                return this.Stakes[0].Progressive.Value;
            }

            // Infinity is the "none" value, the same one used for unset progressives.
            return double.PositiveInfinity;
        }

        /// <summary>
        /// Gets the last stake progressive
        /// </summary>
        /// <returns> the last stake progressive </returns>
        public double GetLastStakeProgressive()
        {
            int count = this.Stakes.Count;

            if (count > 0)
            {
                return this.Stakes[count - 1].Progressive.Value;
            }

            return double.PositiveInfinity;
        }

        /// <summary>
        /// Calculates the XY coordinates and angle at a given progressive
        /// </summary>
        /// <param name="lookProgressive">the progressive we are looking for </param>
        /// <param name="dX">the X result </param>
        /// <param name="dY">the Y result </param>
        /// <returns>true if we found the progressive. The X and Y are the results in this case </returns>
        public CPStatus FindXYFromProgressive(double lookProgressive, ref double dX, ref double dY)
        {
            double progressive = 0.0;

            // Curves are taken in order, and the first one whose end lies past the value is used.
            // A value exactly at the end of the last curve is not found.
            foreach (CPCurveH curveH in this.HAlignment.Curves)
            {
                progressive = curveH.StartProgressive + curveH.Length;

                if (progressive > lookProgressive)
                {
                    double azimuth = 0.0;
                    // This equals lookProgressive - StartProgressive. For example, start 100,
                    // length 50 and look 120 give 50 - (150 - 120) = 20.
                    double pkRelative = curveH.Length - (progressive - lookProgressive);

                    return curveH.CalculateXY(pkRelative, ref dX, ref dY, ref azimuth);
                }
            }

            return CPStatus.Invalid_parameter;
        }

        /// <summary>
        /// Subdivides the stakes after the stakes have been calculated.
        /// </summary>
        /// <param name="subdivision"> the subdivision's general information </param>
        /// <param name="errorMsg"> an error message </param>
        /// <returns> true is the subdivion was created correctly </returns>
        public bool Subdivide(CPSubdivision subdivision, ref string errorMsg)
        {
            if (this.Stakes.Count <= 0)
            {
                errorMsg = TortaTixStringTable.StakesNotCalculated;
                return false;
            }

            double iniPk = subdivision.InitialProgressive;
            double endPk = subdivision.EndProgressive;

            // Unset limits fall back to the first and last existing stakes, so a default
            // subdivision covers the whole calculated range.
            if (iniPk == double.PositiveInfinity)
            {
                iniPk = this.Stakes[0].Progressive.Value;
            }

            if (endPk == double.PositiveInfinity)
            {
                endPk = this.Stakes[Stakes.Count - 1].Progressive.Value;
            }
            

            // Subdivisions may only refine the range already staked; they never extend it.
            if ((iniPk < this.Stakes[0].Progressive) || (endPk > this.Stakes[Stakes.Count - 1].Progressive))
            {
                errorMsg = TortaTixStringTable.InvalidInterval;
                return false;
            }

            // Add type to subDivision
            CPStakeType stakeType = this.AddStakeType(StakeType.Subdivision, subdivision.Guid);

            // And insert the calculated stakes only in the interval between startProgressive and endProgressive
            if (!this.HAlignment.Curves.CalculateStakes(this, iniPk, endPk, subdivision.Interval, false, stakeType, ref errorMsg, true))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Inserts a stakeout at a specified position and at the progressive passed as a parameter
        /// </summary>
        /// <param name="progressive">the given progressive </param>
        /// <param name="insertIndex">index for insertion </param>
        /// <param name="newStakeout">the newly stake inserted </param>
        /// <returns>CPStatus with the result </returns>
        public CPStatus InsertStakeoutAtProgressive(double progressive, int insertIndex, out CPStake newStakeout)
        {
            // The out value stays null on every path; the new stake only goes into the collection.
            newStakeout = null;

            // Find horizontal element where the progressive lies.
            CPCurveH curveH = this.HAlignment.GetCurveHAtProgressive(progressive);

            // If curveH is not null then get calculate the stake
            if (curveH != null)
            {
                CPPoint3D point = new CPPoint3D();
                // Despite the name, this is the distance from the start of the element, which is
                // what CalculateXY takes.
                double pkAbsolute = progressive - curveH.StartProgressive;
                double dX = 0.0;
                double dY = 0.0;
                double azimuth = 0.0;

                // calculate the stakeout
                if (curveH.CalculateXY(pkAbsolute, ref dX, ref dY, ref azimuth) == CPStatus.OK)
                {
                    point.X = dX;
                    point.Y = dY;

                    // Create a stake
                    CPStake stake = new CPStake(point, azimuth, progressive, null, "", "");
                    stake.CurveH = curveH;
                    stake.Parent = this;

                    // and insert it in the stakes list
                    this.Stakes.Insert(stake);

                    return CPStatus.OK;
                }               
            }

            return CPStatus.Invalid_parameter;
        }

        /// <summary>
        /// Gets the status of the stakeout
        /// </summary>
        /// <returns> Status of the stakeout </returns>
        public override GeometricObjectStatus GetGeomStatus()
        {
            if (this.Stakes.Count <= 0)
            {
                return GeometricObjectStatus.NotReady;
            }

            return GeometricObjectStatus.ObjectOk;
        }

        /// <summary>
        /// Calculates the stakes along the horizontal alignment with a specific interval
        /// </summary>
        /// <param name="startProgressive"> intial progressive </param>
        /// <param name="endProgressive"> Final Progressive </param>
        /// <param name="stakeoutInterval"> Interval between each stake </param>
        /// <param name="errorMsg"> If false, it will contain the error message </param>
        /// <returns> true if it calculated without problems </returns>
        public bool CalculateStakes(double startProgressive, double endProgressive, double stakeoutInterval, ref string errorMsg)
        {
            if (this.HAlignment == null)
            {
                // A missing alignment throws, unlike the parameter problems below, which return
                // false with errorMsg.
                throw new Exception("HAlignment property cannot be null");
            }

            // verify parameters
            if (stakeoutInterval <= 0)
            {
                errorMsg = TortaTixStringTable.InvalidInterval;
                return false;
            }

            if (startProgressive == double.PositiveInfinity)
            {
                // This default needs at least one curve in the alignment.
                startProgressive = this.HAlignment.Curves[0].StartProgressive;
            }

            if (endProgressive == double.PositiveInfinity)
            {
                endProgressive = this.HAlignment.GetCurvesHTotalProgressive();
            }

            if ((endProgressive <= startProgressive) || (stakeoutInterval <= 0))
            {
                errorMsg = TortaTixStringTable.InvalidInterval;
                return false;
            }

            // Calculate the stakes            
            CPStakeType stakeType = this.AddStakeType(StakeType.Axis, Guid.Empty);

            if (!this.HAlignment.Curves.CalculateStakes(this, startProgressive, endProgressive, stakeoutInterval, true, stakeType, ref errorMsg, false))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Gets the names of the existing vertical alignments associated with the stakeout
        /// </summary>
        /// <returns> the list of vertical alignment names </returns>
        public List<string> ExistingVAlignmentNames()
        {
            List<string> listOfVAlignNames = new List<string>();

            foreach (CPVAlignment vertAlign in this.VerticalAlignCollection)
            {
                listOfVAlignNames.Add(vertAlign.Name);
            }

            return listOfVAlignNames;
        }

        /// <summary>
        /// Gets a subdivision object by giving its guid
        /// </summary>
        /// <param name="guid"> the guid of the existing subdivision in the list </param>
        /// <returns> the desired subdivision </returns>
        public CPSubdivision GetSubdivision(Guid guid)
        {
            foreach (CPSubdivision subdivision in this.SubDivisions)
            {
                if (subdivision.Guid.CompareTo(guid) == 0)
                {
                    return subdivision;
                }
            }

            return null;
        }

        /// <summary>
        /// Function that sets the existing stakes
        /// </summary>
        /// <param name="stakes">Stakes</param>
        public void SetStakes(ref CPStakeCollection stakes)
        {
            // The caller's collection is stored by reference, not copied.
            this.Stakes = stakes; 
        }

        /// <summary>
        /// Function that returns the collection of stakes fo some specific stake types
        /// </summary>
        /// <param name="types"> types to search of </param>
        /// <returns> the stake collection </returns>
        public CPStakeCollection GetStakes(CPStakeTypeCollection types)
        {
            return this.Stakes.Get(types);
        }

        /// <summary>
        /// Function that returns the collection of stakes
        /// </summary>        
        /// <returns> the stake collection </returns>
        public CPStakeCollection GetStakes()
        {   
            // This is a new collection holding the same stake objects. Adding to or removing from
            // it leaves this stakeout unchanged, but changes to a stake are shared.
            CPStakeCollection stakes = new CPStakeCollection(this);
            
            foreach (CPStake stake in this.Stakes)
            {
                stakes.Add(stake);
            }

            return stakes;
        }

        /// <summary>
        /// Gets a stakes collection filtering by those that have types of vertical alignment and types of the horizontal alignment
        /// </summary>
        /// <param name="guidVerticalAlignment"> the guid of the vertical alignment </param>
        /// <param name="side"> the side of the vertical profile </param>
        /// <returns> the collection of filtered stakes </returns>
        public CPStakeCollection GetStakesVerticalAlignment(Guid guidVerticalAlignment, CarriagewaySide side)
        {
            CPStakeTypeCollection types = new CPStakeTypeCollection();

            // Add types
            types.Add(new CPStakeType(StakeType.Axis));
            types.Add(new CPStakeType(StakeType.NotableHorizontal));

            if (side == CarriagewaySide.Left)
            {
                types.Add(new CPStakeType(StakeType.SingleOrLeftNotableVertical, guidVerticalAlignment));
                types.Add(new CPStakeType(StakeType.LeftCWSuperelevation, guidVerticalAlignment));
                types.Add(new CPStakeType(StakeType.LeftCWWidening, guidVerticalAlignment));
            }
            else
            {
                types.Add(new CPStakeType(StakeType.RightNotableVertical, guidVerticalAlignment));
                types.Add(new CPStakeType(StakeType.RightCWSuperelevation, guidVerticalAlignment));
                types.Add(new CPStakeType(StakeType.RightCWWidening, guidVerticalAlignment));
            }

            // Subdivisions belong to no profile or side, so all of them are always included.
            foreach (CPSubdivision subdivision in this.SubDivisions)
            {
                types.Add(new CPStakeType(StakeType.Subdivision, subdivision.Guid));
            }

            // Return a sublist
            return GetStakes(types);
        }

        /// <summary>
        /// Gets exactly a stake at a certain progressive
        /// </summary>
        /// <param name="progressive">the progessive where the stake is to be found</param>
        /// <returns>the stake found. Null if no stake was found</returns>
        public CPStake GetStake(double progressive)
        {
            return this.Stakes.Get(progressive);
        }

        /// <summary>
        /// Add a specific type. It recalculates the alignment stakes
        /// </summary>
        /// <param name="type"> Stake Type to be added </param>
        /// <param name="guidType">the guid of the element associated with the type</param>
        /// <returns> The stake type added </returns>
        public CPStakeType AddStakeType(StakeType type, Guid guidType)
        {
            // The method is idempotent: there is at most one registered instance per type and Guid
            // pair, and stakes share it.
            CPStakeType stakeType = StakeTypes.Find(type, guidType);

            if (stakeType == null)
            {
                stakeType = new CPStakeType(type, guidType);
                StakeTypes.Add(stakeType);
            }

            return stakeType;
        }

        /// <summary>
        /// Finds a specific stake type
        /// </summary>
        /// <param name="type"> the type desired to find </param>
        /// <param name="guidType">the guid of the element associated with the type</param>
        /// <returns> the stake type finded </returns>
        public CPStakeType FindStakeType(StakeType type, Guid guidType)
        {
            CPStakeType stakeType = StakeTypes.Find(type, guidType);
            return stakeType;
        }

        /// <summary>
        /// Finds a specific stake types searchinf a specific type 
        /// </summary>
        /// <param name="type"> the type searched </param>
        /// <returns>the collection of stake types with the desired type </returns>
        public CPStakeTypeCollection FindStakeType(StakeType type)
        {
            CPStakeTypeCollection stakeTypeCollection = new CPStakeTypeCollection();

            foreach (CPStakeType stakeType in StakeTypes)
            {
                if (stakeType.StakeType == type)
                {
                    stakeTypeCollection.Add(stakeType);
                }
            }

            return stakeTypeCollection;
        }

        /// <summary>
        /// Removes a stake type passed as a parameter and return its seach result
        /// </summary>
        /// <param name="type"> What stake type to search for </param>
        /// <param name="guidType">the guid of the element associated with the type</param>
        public void RemoveStakeType(StakeType type, Guid guidType)
        {
            // Stakes lose the type only when it was registered here. An unknown pair leaves the
            // stakes untouched.
            CPStakeType stakeType = StakeTypes.Remove(type, guidType);

            if (stakeType != null)
            {
                Stakes.RemoveStakeType(type, guidType);
            }
        }

        /// <summary>
        /// Adds the stakes into the collection
        /// </summary>
        /// <param name="stake">the stake to be added </param>
        public void AddStake(CPStake stake)
        {
            // all stakes must have at least one type
            if (!stake.HasStakeType())
            {
                throw new Exception("At least one type is required in the stake");
            }

            // all the stakes types must be already set in the StakesOut
            foreach (CPStakeType type in stake.StakeTypes)
            {
                if (!StakeTypes.Contains(type))
                {
                    throw new Exception("At least one type is required in the stake");
                }
            }

            // all the stakes must have an unique progressive
            if (Stakes.Get(stake.Progressive.Value) != null)
            {
                throw new Exception("There is already a stake with the same progressive");
            }

            // all stakes must referer to the stakeout
            stake.Stakeout = this;

            // finally insert the stake
            Stakes.Add(stake);
        }

        /// <summary>
        /// Insert a stake in the stakes list
        /// </summary>
        /// <param name="stake">the stake to be inserted </param>
        public void InsertStake(CPStake stake)
        {
            // if a stake exists with the same progressive, do nothing
            if (this.Stakes.Get(stake.Progressive.Value) != null)
            {
                return;
            }

            // if not then simply add it
            this.Stakes.Insert(stake);
        }

        /// <summary>
        /// For each stakes, assigns its corresponding the horizontal element
        /// </summary>
        public void SetCurveHToStakes()
        {
            int stakeIndex = 0;

            for (int j = 0; j < HAlignment.Curves.Count; j++)
            {
                CPCurveH curveH = HAlignment.Curves[j];

                CPMath.Fix(curveH.StartProgressive, 3.0);

                // Stakes and curves are both walked in ascending order in a single pass. A stake
                // exactly at a curve's end is assigned to that curve, not the next. Stakes past
                // the last curve keep their previous CurveH.
                double pkFinal = CPMath.Fix(curveH.StartProgressive + curveH.Length, 3.0);

                for (; stakeIndex < Stakes.Count; stakeIndex++)
                {
                    var progressive = CPMath.Fix(Stakes[stakeIndex].Progressive.Value, 3.0);
                    if (progressive > pkFinal)
                    {
                        break;
                    }

                    Stakes[stakeIndex].CurveH = curveH;
                }
            }
        }
        
        /// <summary>
        /// Clears the grade info of all the stakes, for a specific vertical alignment guid and an specific carriageway side
        /// </summary>
        /// <param name="guidVerticalAlignment"></param>
        public void ClearGradeInfo(Guid guidVerticalAlignment, CarriagewaySide side)
        {
            foreach (CPStake stake in Stakes)
            {
                stake.ClearGrade(guidVerticalAlignment, side);
            }
        }

        /// <summary>
        /// Removes the grade info of all the stakes, for a specific vertical alignment guid
        /// </summary>
        /// <param name="guidVerticalAlignment"></param>
        public void RemoveGradeInfo(Guid guidVerticalAlignment)
        {
            foreach (CPStake stake in Stakes)
            {
                stake.RemoveGrade(guidVerticalAlignment);
            }
        }

        /// <summary>
        /// Deserialize the object from template file
        /// </summary>
        /// <param name="binStream">Binary stream to read from</param>
        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);

            // Streams older than Version 100 have no format byte and are read as format 3.
            byte fileFormat = 3;

            if (Version >= 100)
            {
                fileFormat = binStream.ReadByte();
            }

            // The read order must match SerializeOut field for field.
            if (Version >= 1)
            {
                Author = binStream.ReadString();
                Date = new DateTime(binStream.ReadInt64());
                StakeoutInterval = binStream.ReadDouble();
                InitialProgressive = binStream.ReadDouble();
                AlignmentInitialProgressive = binStream.ReadDouble();
                FixedInterval = binStream.ReadBoolean();

                StakeTypes = new CPStakeTypeCollection();
                StakeTypes.SerializeIn(binStream);

                Stakes = new CPStakeCollection(this);
                Stakes.SerializeIn(binStream);

                VerticalAlignCollection = new CPVAlignmentCollection(this);
                VerticalAlignCollection.SerializeIn(binStream);

                //Read the guid of the horizontal alignment (it is in the deserialization of the hAlignment) we only read
                //the file pointer forward
                Guid guid = new Guid(binStream.ReadString());

                //Read the subdivisions
                this.SubDivisions = new List<CPSubdivision>();

                int count = binStream.ReadInt32();

                for (int i = 0; i < count; i++)
                {
                    CPSubdivision subdivision = new CPSubdivision();
                    subdivision.SerializeIn(binStream);
                    this.SubDivisions.Add(subdivision);
                }

                this.ViewCarriagewaySide = (CarriagewaySide)binStream.ReadInt32();

                // Insertions exist only from format 4 on. Older streams leave the list as it was.
                if (fileFormat >= 4)
                {
                    count = binStream.ReadInt32();

                    for (int i = 0; i < count; i++)
                    {
                        CPInsertion item = new CPInsertion();
                        item.SerializeIn(binStream);
                        // Items are appended to the existing list, not put into a fresh one.
                        this.Insertions.Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// Serialization of the object to a template file
        /// </summary>
        /// <param name="binStream">Binary format to write to</param>
        public override void SerializeOut(BinaryWriter binStream)
        {
            // Version must be 100 or more before the base writes it, so that SerializeIn expects
            // the format byte that follows.
            this.Version = 100;
            base.SerializeOut(binStream);

            // always write the latest file format
            binStream.Write((byte)4);

            binStream.Write(this.Author);
            binStream.Write(this.Date.Ticks);
            binStream.Write(this.StakeoutInterval);
            binStream.Write(this.InitialProgressive);
            binStream.Write(this.AlignmentInitialProgressive);
            binStream.Write(this.FixedInterval);

            this.StakeTypes.SerializeOut(binStream);
            Stakes.SerializeOut(binStream);
            VerticalAlignCollection.SerializeOut(binStream);

            //As we do not deserialize the axis, but just save a reference to it,
            //it is necessary to save the guid
            binStream.Write(this.HAlignment.Guid.ToString());

            binStream.Write(this.SubDivisions.Count);

            foreach (CPSubdivision subdivision in this.SubDivisions)
            {
                subdivision.SerializeOut(binStream);
            }

            binStream.Write((int)this.ViewCarriagewaySide);

            binStream.Write(this.Insertions.Count);
            foreach (CPInsertion item in this.Insertions)
            {
                item.SerializeOut(binStream);
            }
        }

        /// <summary>
        /// Inserts the superelevation stakes into the stakeout
        /// </summary>
        /// <param name="vAlignment">the vertical alignment to calculate from</param>
        public void InsertCalculatedSuperelevationStakes(CPVAlignment vAlignment)
        {
            // First remove the stake types
            RemoveStakeType(StakeType.LeftCWSuperelevation, vAlignment.Guid);
            RemoveStakeType(StakeType.RightCWSuperelevation, vAlignment.Guid);

            List<CPStake> newStakes = new List<CPStake>();

            // Create the stake types
            CPStakeType stakeType = null;

            // The stakes collection must not be empty here; Stakes[0] is read without a count
            // check.
            if (!this.Stakes[0].Progressive.HasValue ||
                !this.Stakes[this.Stakes.Count - 1].Progressive.HasValue)
            {
                return;
            }

            // Only points within the staked range, rounded to 3 decimals, are inserted. Others are
            // skipped silently.
            double iniProgressive = CPMath.Fix(this.Stakes[0].Progressive.Value, 3.0);
            double endProgressive = CPMath.Fix(this.Stakes[this.Stakes.Count - 1].Progressive.Value, 3.0);

            if (vAlignment.ViewCarriagewaySide == CarriagewaySide.Left)
            {
                stakeType = AddStakeType(StakeType.LeftCWSuperelevation, vAlignment.Guid);

                foreach (CPSuper super in HAlignment.SuperElevWidening.LeftCWData.Superelevations)
                {
                    double superProgressive = CPMath.Fix(super.Progressive, 3.0);

                    if (superProgressive < iniProgressive ||
                        superProgressive > endProgressive)
                    {
                        continue;
                    }

                    // If a stake already exists at that progressive, it is reused and only gains
                    // the type, so newStakes can hold stakes that existed before.
                    CPStake newStake = TryToInsertStake(super.Progressive, stakeType);
                    newStakes.Add(newStake);

                    // Find grade information
                    var grade = vAlignment.GetGradeElevationAt(newStake.Progressive.Value, CarriagewaySide.Left);
                    if (grade != null)
                    {
                        newStake.SetGrade(vAlignment.Guid, grade.Value, CarriagewaySide.Left);
                    }
                }
            }
            else
            {
                stakeType = AddStakeType(StakeType.RightCWSuperelevation, vAlignment.Guid);

                foreach (CPSuper super in HAlignment.SuperElevWidening.RightCWData.Superelevations)
                {
                    double superProgressive = CPMath.Fix(super.Progressive, 3.0);

                    if (superProgressive < iniProgressive ||
                        superProgressive > endProgressive)
                    {
                        continue;
                    }

                    CPStake newStake = TryToInsertStake(super.Progressive, stakeType);
                    newStakes.Add(newStake);

                    // Find grade information
                    var grade = vAlignment.GetGradeElevationAt(newStake.Progressive.Value, CarriagewaySide.Right);
                    if (grade != null)
                    {
                        newStake.SetGrade(vAlignment.Guid, grade.Value, CarriagewaySide.Right);
                    }
                }
            }

            // Raise event
            if (this.StakesInserted != null)
            {
                this.StakesInserted(newStakes);
            }
        }

        /// <summary>
        /// Inserts the widening stakes into the alignment
        /// </summary>
        /// <param name="vAlignment">the vertical alignment to calculate from</param>
        public void InsertCalculatedWideningStakes(CPVAlignment vAlignment)
        {
            // Check if there is data
            if ((vAlignment.ViewCarriagewaySide == CarriagewaySide.Left &&
                (HAlignment.SuperElevWidening.LeftCWData.Widenings == null ||
                HAlignment.SuperElevWidening.LeftCWData.Widenings.Count == 0)) ||
                (vAlignment.ViewCarriagewaySide != CarriagewaySide.Left &&
                (HAlignment.SuperElevWidening.RightCWData.Widenings == null ||
                HAlignment.SuperElevWidening.RightCWData.Widenings.Count == 0)))
            {
                return;
            }

            // First remove the stake types
            RemoveStakeType(StakeType.LeftCWWidening, vAlignment.Guid);
            RemoveStakeType(StakeType.RightCWWidening, vAlignment.Guid);

            List<CPStake> newStakes = new List<CPStake>();

            // Create the stake types
            CPStakeType stakeType = null;
            // Unlike the superelevation version, there is no check on the first and last stakes'
            // progressives here.
            double iniProgressive = CPMath.Fix(this.Stakes[0].Progressive.Value, 3.0);
            double endProgressive = CPMath.Fix(this.Stakes[this.Stakes.Count - 1].Progressive.Value, 3.0);

            if (vAlignment.ViewCarriagewaySide == CarriagewaySide.Left)
            {
                stakeType = AddStakeType(StakeType.LeftCWWidening, vAlignment.Guid);

                foreach (CPSuper super in HAlignment.SuperElevWidening.LeftCWData.Widenings)
                {
                    double superProgressive = CPMath.Fix(super.Progressive, 3.0);

                    if (superProgressive < iniProgressive ||
                        superProgressive > endProgressive)
                    {
                        continue;
                    }

                    CPStake newStake = TryToInsertStake(super.Progressive, stakeType);
                    newStakes.Add(newStake);

                    // Find grade information
                    var grade = vAlignment.GetGradeElevationAt(newStake.Progressive.Value, CarriagewaySide.Left);
                    if (grade != null)
                    {
                        newStake.SetGrade(vAlignment.Guid, grade.Value, CarriagewaySide.Left);
                    }
                }
            }
            else
            {
                stakeType = AddStakeType(StakeType.RightCWWidening, vAlignment.Guid);

                foreach (CPSuper super in HAlignment.SuperElevWidening.RightCWData.Widenings)
                {
                    double superProgressive = CPMath.Fix(super.Progressive, 3.0);

                    if (superProgressive < iniProgressive ||
                        superProgressive > endProgressive)
                    {
                        continue;
                    }

                    CPStake newStake = TryToInsertStake(super.Progressive, stakeType);
                    newStakes.Add(newStake);

                    // Find grade information
                    var grade = vAlignment.GetGradeElevationAt(newStake.Progressive.Value, CarriagewaySide.Right);
                    if (grade != null)
                    {
                        newStake.SetGrade(vAlignment.Guid, grade.Value, CarriagewaySide.Right);
                    }
                }
            }

            // Raise event
            if (this.StakesInserted != null)
            {
                this.StakesInserted(newStakes);
            }
        }

        /// <summary>
        /// This returns the existing stake at the exact progressive or calculates and inserts a new
        /// one, then adds the type to it in both cases.
        /// </summary>
        private CPStake TryToInsertStake(double progressive, CPStakeType stakeType)
        {
            // Try to find a stake at the progressive
            CPStake stake = GetStake(progressive);

            // If not found then create a new one
            if (stake == null)
            {
                // Stakes built here get their position from the alignment curves and skip the type
                // and uniqueness checks in AddStake.
                stake = HAlignment.Curves.CalculateStake(progressive);

                // and insert it
                InsertStake(stake);
            }

            // add the new type
            stake.AddStakeType(stakeType);

            return stake;
        }

        /// <summary>
        /// This clears the side viewed by vAlignment and removes the superelevation entry once both
        /// carriageways are empty. LeftCW is read without a null check, while RightCW may be null.
        /// </summary>
        public void ClearSuperElevationData(CPVAlignment vAlignment)
        {
            // find the stakes that have super elevation information for the stake out
            foreach (CPStake stake in this.Stakes)
            {
                // Clear the left or right superelevation
                if (vAlignment.ViewCarriagewaySide == CarriagewaySide.Left)
                {
                    stake.ClearLeftRightSuperElevation(CarriagewaySide.Left, vAlignment.Guid);
                }
                else
                {
                    stake.ClearLeftRightSuperElevation(CarriagewaySide.Right, vAlignment.Guid);
                }

                var superElevation = stake.GetSuperelevation(vAlignment.Guid);

                if (superElevation != null)
                {
                    // If left and right are empty then remove the superelevation
                    bool isLeftNull = superElevation.LeftCW.Left == null && superElevation.LeftCW.Right == null;

                    bool isRightNull = superElevation.RightCW == null ||
                        (superElevation.RightCW.Left == null && superElevation.RightCW.Right == null);

                    if (isLeftNull && isRightNull)
                    {
                        stake.RemoveSuperelevation(vAlignment.Guid);
                    }
                }
            }
        }

        /// <summary>
        /// This follows the same rules as ClearSuperElevationData, applied to widening.
        /// </summary>
        public void ClearWideningData(CPVAlignment vAlignment)
        {
            // find the stakes that have widening information for the stake out
            foreach (CPStake stake in this.Stakes)
            {
                // Clear the left or right widening
                if (vAlignment.ViewCarriagewaySide == CarriagewaySide.Left)
                {
                    stake.ClearLeftRightWidening(CarriagewaySide.Left, vAlignment.Guid);
                }
                else
                {
                    stake.ClearLeftRightWidening(CarriagewaySide.Right, vAlignment.Guid);
                }

                var widening = stake.GetWidening(vAlignment.Guid);

                if (widening != null)
                {
                    // If left and right are empty then remove the widening
                    bool isLeftNull = widening.LeftCW.Left == null && widening.LeftCW.Right == null;

                    bool isRightNull = widening.RightCW == null ||
                        (widening.RightCW.Left == null && widening.RightCW.Right == null);

                    if (isLeftNull && isRightNull)
                    {
                        stake.RemoveWidening(vAlignment.Guid);
                    }
                }
            }
        }

        /// <summary>
        /// Clears the insertion data
        /// </summary>
        /// <param name="notInList">The stakes that are no longer inserted</param>
        /// <returns>True if the stakeout was updated</returns>
        public bool ClearInsertionData(CPStakeCollection notInList)
        {
            bool result = false;

            // clear the stakes
            foreach (var stake in notInList)
            {
                Stakes.Remove(stake);
                // The result is true whenever notInList is non-empty, whether or not each stake
                // was found.
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Inserts the stakes corresponding to Insertion
        /// </summary>
        public bool InsertStakes()
        {
            bool result = true;

            foreach (var insertion in Insertions)
            {
                // The type uses this stakeout's Guid, so GetStakeForeColor shows these stakes as
                // insertions. The Progressive value must be set for every insertion.
                var stakeType = new CPStakeType(StakeType.Insertion, Guid);
                var stake = TryToInsertStake(insertion.Progressive.Value, stakeType);

                if (result && stake == null)
                {
                    result = false;
                }
            }

            return result;
        }
    }
}
