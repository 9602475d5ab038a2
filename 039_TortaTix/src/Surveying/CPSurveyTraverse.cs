/*
 * Holds one survey traverse of a fieldbook: its ordered points, start and finish references,
 * closure errors and tolerances, adjustment parameters, and the statistics a calculation leaves
 * behind. The Set methods fill the point list from field data in order. SetSequencePoints creates
 * the points, SetAngularReadings and SetLinearReadings copy the mean readings onto them, and
 * SetStartFinish puts known coordinates on the ends. The angular and linear Set methods report a
 * missing reading with a warning and return false. CPSurveyTraverseCollection keeps the traverses
 * of one fieldbook and sets each traverse added through it to have that fieldbook as Parent. Both
 * classes write and read themselves field by field with BinaryWriter and BinaryReader, so the two
 * directions must keep the same order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OpenTK;
using System.IO;

using SysaNix;
using TortaTix.Surveying.Configurations;
using TortaTix.Equation;
using TortaTix;

namespace TortaTix.Surveying
{
    /// <summary>
    /// A traverse whose Parent is the owning fieldbook. Computed doubles start at positive
    /// infinity, counts at zero and the Failed flags at true, and keep those values until something
    /// assigns them.
    /// </summary>
    public class CPSurveyTraverse : CPNameable
    {
        #region Properties

        //Fold
        public DateTime Date { get; set; }
        public string Author { get; set; }
        /// <summary>
        /// Ordered along the traverse; the Set methods match readings by the names of neighbouring
        /// points in this list.
        /// </summary>
        public CPSurveyTraversePointCollection Points { get; set; }
        public CPTraverseStartFinish References { get; set; }
        public CPClosureError Errors { get; set; }
        public CPAbntErro AbntErrors { get; set; }
        public CPClosureTolerance Tolerances { get; set; }
        public CPParametersABNT ABNTParameters { get; set; }
        public CPGeoReferenceFrame Georreference { get; set; }
        public CPParametersLSM LSMParameters { get; set; }

        //Calculated
        public double Perimeter { get; set; }
        public double AdjustedPerimeter { get; set; }
        public double Area { get; set; }
        public double AdjustedArea { get; set; }
        public int NumberOfAngles { get; set; }
        public int NumberOfSides { get; set; }
        public int PlanimetricDegreeOfFreedom { get; set; }
        public int AltimetricalDegreeOfFreedom { get; set; }
        public int PlanimetricSignificanceLevel { get; set; }
        public int AltimetricalSignificanceLevel { get; set; }
        public double PlanimetricLowerTail { get; set; }
        public double PlanimetricUpperTail { get; set; }
        public double AltimetricalLowerTail { get; set; }
        public double AltimetricalUpperTail { get; set; }
        public bool PlanimetricFailed { get; set; }
        public bool AltimetricalFailed { get; set; }
        public double PlanimetricReferenceVariance { get; set; }
        public double AltimetricalReferenceVariance { get; set; }
        public double PlanimetricChiSquared { get; set; }
        public double AltimetricalChiSquared { get; set; }
        public Matrix AltimetricalResiduals { get; set; }
        public Matrix PlanimetricResiduals { get; set; }
        public Matrix PlanimetricMVCMatrix { get; set; }
        public Matrix AltimetricalMVCMatrix { get; set; }
        public bool TraverseCalculated { get; set; }

        //Additional
        public bool IsABNT { get; set; }
        public bool IsUTM { get; set; }
        public bool IsLeastSquare { get; set; }
        public bool DistributeAltMisclosure { get; set; }
        public bool DistributeAngMisclosure { get; set; }

        /// <summary>
        /// Hidden from property grids. The getter casts Parent: it yields null when Parent is null
        /// and throws InvalidCastException when Parent holds another type.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public CPSurveyFieldbook Fieldbook
        {
            get { return (CPSurveyFieldbook)Parent; }
            set { Parent = value; } 
        }
        #endregion Fold

        #region Constructors
        /// <summary>
        /// Gives the scalar results the same defaults that ResetErrors restores. The four matrices
        /// get zero rows and columns so SerializeOut can write them before any calculation. Date is
        /// not set here and stays at default(DateTime).
        /// </summary>
        public CPSurveyTraverse(string name = "", string description = "") : base (name, description)
        {
            Author = "";
            Description = description;
            Points = new CPSurveyTraversePointCollection();
            References = new CPTraverseStartFinish("no name", "no description");
            Tolerances = new CPClosureTolerance();
            Errors = new CPClosureError();
            AbntErrors = new CPAbntErro();
            Perimeter = double.PositiveInfinity;
            AdjustedPerimeter = double.PositiveInfinity;
            Area = double.PositiveInfinity;
            AdjustedArea = double.PositiveInfinity;
            NumberOfAngles = 0;
            NumberOfSides = 0;
            PlanimetricDegreeOfFreedom = 0;
            AltimetricalDegreeOfFreedom = 0;
            PlanimetricSignificanceLevel = 0;
            AltimetricalSignificanceLevel = 0;
            PlanimetricLowerTail = double.PositiveInfinity;
            PlanimetricUpperTail = double.PositiveInfinity;
            AltimetricalLowerTail = double.PositiveInfinity;
            AltimetricalUpperTail = double.PositiveInfinity;
            PlanimetricFailed = true;
            AltimetricalFailed = true;
            IsABNT = false;
            IsUTM = false;
            IsLeastSquare = false;
            DistributeAltMisclosure = false;
            DistributeAngMisclosure = false;
            ABNTParameters = new CPParametersABNT("no name", "no description");
            Georreference = new CPGeoReferenceFrame();
            LSMParameters = new CPParametersLSM("no name", "no description");
            PlanimetricReferenceVariance = double.PositiveInfinity;
            AltimetricalReferenceVariance = double.PositiveInfinity;
            PlanimetricChiSquared = double.PositiveInfinity;
            AltimetricalChiSquared = double.PositiveInfinity;
            AltimetricalResiduals = new Matrix(0, 0);
            PlanimetricResiduals = new Matrix(0, 0);
            PlanimetricMVCMatrix = new Matrix(0, 0);
            AltimetricalMVCMatrix = new Matrix(0, 0);
            TraverseCalculated = false;
        }

        /// <summary>
        /// Deep copy. The date keeps only its year, month and day. The four matrices get the same
        /// dimensions and values as the source, built with new Matrix(rows, cols).
        /// </summary>
        public CPSurveyTraverse(CPSurveyTraverse trv) : base(trv)
        {
            Date = new DateTime(trv.Date.Year, trv.Date.Month, trv.Date.Day);
            Author = trv.Author;
            // Each nested object is rebuilt through its own copy constructor rather than shared by
            // reference with trv.
            Points = new CPSurveyTraversePointCollection(trv.Points);
            References = new CPTraverseStartFinish(trv.References);
            Tolerances = new CPClosureTolerance(trv.Tolerances);
            Errors = new CPClosureError(trv.Errors);
            AbntErrors = new CPAbntErro(trv.AbntErrors);
            Perimeter = trv.Perimeter;
            AdjustedPerimeter = trv.AdjustedPerimeter;
            Area = trv.Area;
            AdjustedArea = trv.AdjustedArea;
            NumberOfAngles = trv.NumberOfAngles;
            NumberOfSides = trv.NumberOfSides;
            PlanimetricDegreeOfFreedom = trv.PlanimetricDegreeOfFreedom;
            AltimetricalDegreeOfFreedom = trv.AltimetricalDegreeOfFreedom;
            PlanimetricSignificanceLevel = trv.PlanimetricSignificanceLevel;
            AltimetricalSignificanceLevel = trv.AltimetricalSignificanceLevel;
            PlanimetricLowerTail = trv.PlanimetricLowerTail;
            PlanimetricUpperTail = trv.PlanimetricUpperTail;
            AltimetricalLowerTail = trv.AltimetricalLowerTail;
            AltimetricalUpperTail = trv.AltimetricalUpperTail;
            PlanimetricFailed = trv.PlanimetricFailed;
            AltimetricalFailed = trv.AltimetricalFailed;
            IsABNT = trv.IsABNT;
            IsUTM = trv.IsUTM;
            IsLeastSquare = trv.IsLeastSquare;
            DistributeAltMisclosure = trv.DistributeAltMisclosure;
            DistributeAngMisclosure = trv.DistributeAngMisclosure;
            ABNTParameters = new CPParametersABNT(trv.ABNTParameters);
            Georreference = new CPGeoReferenceFrame(trv.Georreference);
            LSMParameters = new CPParametersLSM(trv.LSMParameters);
            PlanimetricReferenceVariance = trv.PlanimetricReferenceVariance;
            AltimetricalReferenceVariance = trv.AltimetricalReferenceVariance;
            PlanimetricChiSquared = trv.PlanimetricChiSquared;
            AltimetricalChiSquared = trv.AltimetricalChiSquared;
            AltimetricalResiduals = CopyMatrix(trv.AltimetricalResiduals);
            PlanimetricResiduals = CopyMatrix(trv.PlanimetricResiduals);
            PlanimetricMVCMatrix = CopyMatrix(trv.PlanimetricMVCMatrix);
            AltimetricalMVCMatrix = CopyMatrix(trv.AltimetricalMVCMatrix);
            TraverseCalculated = trv.TraverseCalculated;
        }

        /// <summary>
        /// Copies element by element into a new matrix of the same size; a 0 by 0 source gives a 0
        /// by 0 copy.
        /// </summary>
        private static Matrix CopyMatrix(Matrix source)
        {
            var copy = new Matrix(source.NoRows, source.NoCols);
            for (int i = 0; i < source.NoRows; i++)
                for (int j = 0; j < source.NoCols; j++)
                    copy[i, j] = source[i, j];
            return copy;
        }
        #endregion Fold

        #region Methods
        /// <summary>
        /// Clears Points, then adds one point per station, named by the station's Occupied value,
        /// with an empty description and a new CPPoint3D. Angles, distances and coordinates on the
        /// old points are discarded. Always returns true.
        /// </summary>
        public bool SetSequencePoints(CPStationInfoCollection SequencePoints)
        {
            Points.Clear();
            CPSurveyTraversePoint traversePoint;
            foreach(CPStationInfo station in SequencePoints)
            {
                traversePoint = new CPSurveyTraversePoint(station.Occupied, "", new TortaTix.Point.CPPoint3D());
                Points.Add(traversePoint);
            }
            return true;
        }
        /// <summary>
        /// Gives each point a horizontal angle, looked up in angArray by the triple backsight,
        /// point, foresight. The backsight starts as the start reference and afterwards is the
        /// previous point. The foresight is the next point, or the finish reference for the last
        /// point. On a failed lookup it returns false, and the points before it keep the angles
        /// already set.
        /// </summary>
        public bool SetAngularReadings(CPMeanAngularReadingCollection angArray, CPTraverseStartFinish startFinish)
        {
            String readingsStation = startFinish.StartRef.Name;
            String readingsForeSight = "";


            for(int k = 0; k < Points.Count; k++)
            {
                var current = Points[k];

                // When the start and finish stations share a name and so do their references, the
                // loop stops at the last point and leaves its angle as it was.
                if (k < Points.Count - 1) readingsForeSight = Points[k + 1].Name;
                else if(k == Points.Count - 1 && startFinish.Start.Name == startFinish.Finish.Name && startFinish.StartRef.Name == startFinish.FinishRef.Name)
                {
                    break;
                }
                else
                {
                    readingsForeSight = startFinish.FinishRef.Name;
                    // With an empty finish reference name the last point's angle is left unset,
                    // and the method still returns true.
                    if (readingsForeSight.Length == 0) break;
                }

                // First try the reading taken in traverse order. A clockwise reading is stored as
                // it is; a counterclockwise one is replaced by GetReplementary of its angle.
                var tmp = angArray.Find(readingsStation, current.Name, readingsForeSight);
                if(tmp != null)
                {
                    if (tmp.TypeOfReading == ReadingType.Counterclockwise) current.HorizontalAngle.Radian = tmp.HorizontalAngle.GetReplementary();
                    else if(tmp.TypeOfReading == ReadingType.Clockwise) current.HorizontalAngle = tmp.HorizontalAngle;
                }
                else if((tmp = angArray.Find(readingsForeSight, current.Name, readingsStation)) != null)
                {
                    if (tmp.TypeOfReading == ReadingType.Clockwise) current.HorizontalAngle.Radian =    tmp.HorizontalAngle.GetReplementary();
                    else if(tmp.TypeOfReading == ReadingType.Counterclockwise) current.HorizontalAngle = tmp.HorizontalAngle;
                }
                else
                {
                    // Positive infinity marks the angle as missing; the warning names the triple
                    // searched in traverse order.
                    current.HorizontalAngle.Radian = double.PositiveInfinity;
                    CPUserMessage.Show(TortaTixStringTable.Angle + string.Format(" {0}-{1}-{2} ", readingsStation, current.Name, readingsForeSight) + TortaTixStringTable.NotFound, MessageType.Warning);
                    return false;
                }

                // Runs for any found reading. If its TypeOfReading is neither clockwise nor
                // counterclockwise, the angle keeps its previous value but the standard error is
                // still copied.
                current.HorizAngleStandardError = tmp.StandardError;

                // The current point becomes the backsight for the next point.
                readingsStation = current.Name;
            }
            return true;
        }
        /// <summary>
        /// For each leg, stores on the leg's first point the reading's horizontal distance, height
        /// difference and their standard errors; the last point gets no leg data. Points must not
        /// be empty, because Points[0] is read before the loop and an empty list throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public bool SetLinearReadings(CPMeanLinearReadingCollection linearArray)
        {
            var previous = Points[0];
            
            for(int k = 1; k < Points.Count; k++)
            {
                var current = Points[k];
                
                // The line found may have been measured from either end. When it was measured from
                // current back to previous, the height difference changes sign: a reading from B
                // to A of +1.20 stores -1.20 on A for leg A to B.
                var tmp = linearArray.FindLine(previous.Name, current.Name);
                
                if (tmp != null)
                {
                    //Horizontal Distance
                    previous.HorizontalDistance = tmp.HorizontalDistance;
                    //Delta Elevation
                    if (tmp.StationName == current.Name && tmp.ForeSightName == previous.Name)
                    {
                        previous.ElevDifference = -tmp.DeltaElevation;
                    }
                    else
                    {
                        previous.ElevDifference = tmp.DeltaElevation;
                    }
                    //Statistics
                    previous.DistanceStandardError = tmp.DistanceStandardError;
                    previous.DeltaElevStandardError = tmp.DeltaElevStandardError;
                    //Updates
                    previous = current;
                }
                else
                {
                    // Returns at the first missing leg; earlier legs keep the values just written.
                    CPUserMessage.Show(TortaTixStringTable.Distance + string.Format(" {0}-{1} ", previous.Name, current.Name) + TortaTixStringTable.NotFound, MessageType.Warning);
                    return false;
                }
            }


            return true;
        }
        /// <summary>
        /// Returns false without changing anything unless the first point is named like the start
        /// station; CompareTo uses the current culture. Finish coordinates are copied only when the
        /// last point's name matches. Otherwise the last point is left as it is and true is still
        /// returned. With a single point, the same point is checked as both first and last.
        /// </summary>
        public bool SetStartFinish(CPTraverseStartFinish startFinish)
        {
            var traversePoint = Points[0];
            if (traversePoint.Name.CompareTo(startFinish.Start.Name) != 0) return false;
            traversePoint.Point = new TortaTix.Point.CPPoint3D(startFinish.StartPoint);
            traversePoint = Points[Points.Count - 1];
            if (traversePoint.Name.CompareTo(startFinish.Finish.Name) == 0) traversePoint.Point = new TortaTix.Point.CPPoint3D(startFinish.FinishPoint);
            return true;
        }
        /// <summary>
        /// Puts the scalar results, flags and parameter objects back to their constructor values,
        /// resets the error and tolerance objects, and also clears Author. Date, Points, References
        /// and TraverseCalculated are left untouched. The four matrices are not replaced;
        /// Initialize is called on each.
        /// </summary>
        public void ResetErrors()
        {
            Author = "";
            Perimeter = double.PositiveInfinity;
            AdjustedPerimeter = double.PositiveInfinity;
            Area = double.PositiveInfinity;
            AdjustedArea = double.PositiveInfinity;
            NumberOfAngles = 0;
            NumberOfSides = 0;
            PlanimetricDegreeOfFreedom = 0;
            AltimetricalDegreeOfFreedom = 0;
            PlanimetricSignificanceLevel = 0;
            AltimetricalSignificanceLevel = 0;
            PlanimetricLowerTail = double.PositiveInfinity;
            PlanimetricUpperTail = double.PositiveInfinity;
            AltimetricalLowerTail = double.PositiveInfinity;
            AltimetricalUpperTail= double.PositiveInfinity;
            PlanimetricFailed = true;
            AltimetricalFailed = true;
            Perimeter = double.PositiveInfinity;
            AdjustedPerimeter = double.PositiveInfinity;
            Errors.ResetError();
            AbntErrors.ResetError();
            Tolerances.ResetTolerance();
            ABNTParameters = new CPParametersABNT("no name", "no description");
            Georreference = new CPGeoReferenceFrame();
            LSMParameters = new CPParametersLSM("no name", "no description");
            IsABNT = false;
            IsUTM = false;
            IsLeastSquare = false;
            DistributeAltMisclosure = false;
            DistributeAngMisclosure = false;
            PlanimetricReferenceVariance = double.PositiveInfinity;
            AltimetricalReferenceVariance = double.PositiveInfinity;
            PlanimetricChiSquared = double.PositiveInfinity;
            AltimetricalChiSquared = double.PositiveInfinity;
            AltimetricalResiduals.Initialize();
            PlanimetricResiduals.Initialize();
            PlanimetricMVCMatrix.Initialize();
            AltimetricalMVCMatrix.Initialize();
        }
        /// <summary>
        /// Returns the coordinates of the named point, or null when no point has that name; names
        /// are matched with ==, so the match is ordinal and case sensitive.
        /// </summary>
        public TortaTix.Point.CPPoint3D Find(string pointName)
        {
            var pt = Points.Find(pointName);
            if (pt != null) return pt.Point;
            return null;
        }
        #endregion Fold

        #region Binary serialization methods
        /// <summary>
        /// Reads fields in exactly the order SerializeOut writes them. Points.SerializeIn appends,
        /// so the traverse should start with an empty Points list, as one from the default
        /// constructor does. Date is rebuilt from its tick count, so its DateTimeKind comes back as
        /// Unspecified.
        /// </summary>
        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);
            var chunk = binStream.ReadInt64();
            Date = new DateTime(chunk);
            Author = binStream.ReadString();
            Points.SerializeIn(binStream);
            References.SerializeIn(binStream);
            Errors.SerializeIn(binStream);
            AbntErrors.SerializeIn(binStream);
            Tolerances.SerializeIn(binStream);
            Perimeter = binStream.ReadDouble();
            AdjustedPerimeter = binStream.ReadDouble();
            Area = binStream.ReadDouble();
            AdjustedArea = binStream.ReadDouble();
            NumberOfAngles = binStream.ReadInt32();
            NumberOfSides = binStream.ReadInt32();
            PlanimetricDegreeOfFreedom = binStream.ReadInt32();
            AltimetricalDegreeOfFreedom = binStream.ReadInt32();
            PlanimetricSignificanceLevel = binStream.ReadInt32();
            AltimetricalSignificanceLevel = binStream.ReadInt32();
            PlanimetricLowerTail = binStream.ReadDouble();
            PlanimetricUpperTail = binStream.ReadDouble();
            AltimetricalLowerTail = binStream.ReadDouble();
            AltimetricalUpperTail = binStream.ReadDouble();
            PlanimetricFailed = binStream.ReadBoolean();
            AltimetricalFailed = binStream.ReadBoolean();
            IsABNT = binStream.ReadBoolean();
            IsUTM = binStream.ReadBoolean();
            IsLeastSquare = binStream.ReadBoolean();
            DistributeAltMisclosure = binStream.ReadBoolean();
            DistributeAngMisclosure = binStream.ReadBoolean();
            ABNTParameters.SerializeIn(binStream);
            Georreference.SerializeIn(binStream);
            LSMParameters.SerializeIn(binStream);
            PlanimetricReferenceVariance = binStream.ReadDouble();
            AltimetricalReferenceVariance = binStream.ReadDouble();
            PlanimetricChiSquared = binStream.ReadDouble();
            AltimetricalChiSquared = binStream.ReadDouble();
            // Each matrix is preceded by its row and column counts. They size a new matrix before
            // that matrix's own SerializeIn reads the elements.
            var rows = binStream.ReadInt32();
            var cols = binStream.ReadInt32();
            AltimetricalResiduals = new Matrix(rows, cols);
            AltimetricalResiduals.SerializeIn(binStream);

            rows = binStream.ReadInt32();
            cols = binStream.ReadInt32();
            PlanimetricResiduals = new Matrix(rows, cols);
            PlanimetricResiduals.SerializeIn(binStream);

            rows = binStream.ReadInt32();
            cols = binStream.ReadInt32();
            PlanimetricMVCMatrix = new Matrix(rows, cols);
            PlanimetricMVCMatrix.SerializeIn(binStream);
            
            rows = binStream.ReadInt32();
            cols = binStream.ReadInt32();
            AltimetricalMVCMatrix = new Matrix(rows, cols);
            AltimetricalMVCMatrix.SerializeIn(binStream);
            TraverseCalculated = binStream.ReadBoolean();
            
        }
        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);
            // Only Ticks is written, so the Kind of Date does not survive a round trip.
            binStream.Write(Date.Ticks);
            binStream.Write(Author);
            Points.SerializeOut(binStream);
            References.SerializeOut(binStream);
            Errors.SerializeOut(binStream);
            AbntErrors.SerializeOut(binStream);
            Tolerances.SerializeOut(binStream);
            binStream.Write(Perimeter);
            binStream.Write(AdjustedPerimeter);
            binStream.Write(Area);
            binStream.Write(AdjustedArea);
            binStream.Write(NumberOfAngles);
            binStream.Write(NumberOfSides);
            binStream.Write(PlanimetricDegreeOfFreedom);
            binStream.Write(AltimetricalDegreeOfFreedom);
            binStream.Write(PlanimetricSignificanceLevel);
            binStream.Write(AltimetricalSignificanceLevel);
            binStream.Write(PlanimetricLowerTail);
            binStream.Write(PlanimetricUpperTail);
            binStream.Write(AltimetricalLowerTail);
            binStream.Write(AltimetricalUpperTail);
            binStream.Write(PlanimetricFailed);
            binStream.Write(AltimetricalFailed);
            binStream.Write(IsABNT);
            binStream.Write(IsUTM);
            binStream.Write(IsLeastSquare);
            binStream.Write(DistributeAltMisclosure);
            binStream.Write(DistributeAngMisclosure);
            ABNTParameters.SerializeOut(binStream);
            Georreference.SerializeOut(binStream);
            LSMParameters.SerializeOut(binStream);
            binStream.Write(PlanimetricReferenceVariance);
            binStream.Write(AltimetricalReferenceVariance);
            binStream.Write(PlanimetricChiSquared);
            binStream.Write(AltimetricalChiSquared);
            // Rows and columns go before each matrix's data so that SerializeIn can size the
            // matrix before reading it.
            binStream.Write(AltimetricalResiduals.NoRows);
            binStream.Write(AltimetricalResiduals.NoCols);
            AltimetricalResiduals.SerializeOut(binStream);
            binStream.Write(PlanimetricResiduals.NoRows);
            binStream.Write(PlanimetricResiduals.NoCols);
            PlanimetricResiduals.SerializeOut(binStream);
            binStream.Write(PlanimetricMVCMatrix.NoRows);
            binStream.Write(PlanimetricMVCMatrix.NoCols);
            PlanimetricMVCMatrix.SerializeOut(binStream);
            binStream.Write(AltimetricalMVCMatrix.NoRows);
            binStream.Write(AltimetricalMVCMatrix.NoCols);
            AltimetricalMVCMatrix.SerializeOut(binStream);
            // TraverseCalculated is written last; any new field has to be added at the matching
            // position in SerializeIn.
            binStream.Write(TraverseCalculated);
        }
        #endregion Fold
    }
    /// <summary>
    /// Holds the traverses of one fieldbook. Add is declared with new, so it sets Parent only when
    /// called through this type. A call made through a List&lt;CPSurveyTraverse&gt; reference goes
    /// straight to the base Add.
    /// </summary>
    public class CPSurveyTraverseCollection : List<CPSurveyTraverse>
    {
        public CPSurveyFieldbook Fieldbook { get; private set; }

        /// <summary>
        /// A null parent throws NullReferenceException, and Fieldbook has a private setter used
        /// only here, so Fieldbook is never null.
        /// </summary>
        public CPSurveyTraverseCollection(CPSurveyFieldbook parent)
        {
            if (parent == null)
            {
                throw new NullReferenceException();
            }

            Fieldbook = parent;
        }

        public CPSurveyTraverse Get(Guid guid)
        {
            return this.FirstOrDefault(t => t.Guid == guid);
        }
        public CPSurveyTraverse Find(string traverseName)
        {
            return this.FirstOrDefault(t => t.Name == traverseName);
        }

        public new void Add(CPSurveyTraverse traverse)
        {
            base.Add(traverse);
            traverse.Parent = Fieldbook;
        }
        /// <summary>
        /// Returns false when a traverse with an equal Name (ordinal, case sensitive) is already
        /// present. Otherwise it adds the traverse through Add, which sets its Parent.
        /// </summary>
        public bool AddTraverse(CPSurveyTraverse traverse)
        {
            foreach(var tr in this)
            {
                if (tr.Name == traverse.Name) return false;
            }
            Add(traverse);
            return true;
        }
        /// <summary>
        /// Only the upper bound of idx is checked, and a negative idx makes the indexer throw
        /// ArgumentOutOfRangeException. The assignment goes through the indexer, so newTrav's
        /// Parent is not set here.
        /// </summary>
        public bool ReplaceTraverse(int idx, CPSurveyTraverse oldTrav, CPSurveyTraverse newTrav)
        {
            if(idx > Count - 1) return false;
            this[idx] = newTrav;
            return true;
        }
        /// <summary>
        /// Returns false when the traverse is not in the list; otherwise base.Remove deletes its
        /// first occurrence.
        /// </summary>
        public bool RemoveTraverse(CPSurveyTraverse traverse)
        {
            var found = false;
            foreach (var tr in this)
            {
                if (tr == traverse)
                {
                    found = true;
                    break;
                }
            }
            if (found)
            {
                base.Remove(traverse);
                return true;
            }
            return false;
        }
        

        /// <summary>
        /// Reads a count and then that many traverses, each built with the default constructor and
        /// parented to Fieldbook. They are appended after any traverses already in the list.
        /// </summary>
        public void SerializeIn(BinaryReader binaryStream)
        {

            var count = binaryStream.ReadInt32();
            
            for (int i = 0; i < count; i++)
            {
                CPSurveyTraverse traverse = new CPSurveyTraverse(); 
                traverse.SerializeIn(binaryStream);
                traverse.Parent = Fieldbook;
                Add(traverse);
            }

        }
        /// <summary>
        /// The count goes first so that SerializeIn knows how many traverses follow.
        /// </summary>
        public void SerializeOut(BinaryWriter binaryStream)
        {
            binaryStream.Write(Count);

            foreach (CPSurveyTraverse traverse in this)
            {
                traverse.SerializeOut(binaryStream);
            }
        }
    }

}
