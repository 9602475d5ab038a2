using System;
using System.IO;
using TortaTix.Roads.HorizontalAlignment;
using TortaTix.General;
using TortaTix.Roads.Sections;
using TortaTix.Roads.Sections.Template;
using System.Linq;
using SysaNix;

namespace TortaTix.Roads.VerticalAlignment
{
    /// <summary>
    /// Vertical grade line of a stakeout, holding PIVs and vertical curves for the left or single
    /// carriageway and, separately, for the right carriageway. The parent stakeout is stored in the
    /// base Parent property.
    /// </summary>
    public class CPVAlignment : CPGeomNameableObject
    {
        /// <summary>
        /// Author of the vertical alignment
        /// </summary>
        public string Author { get; set; }

        /// <summary>
        /// Date of file creation
        /// </summary>
        public DateTime Date { get; set; }

        /// <summary>
        /// Stakeout
        /// </summary>
        public CPStakeout Stakeout
        {
            get
            {
                // The cast throws if Parent holds an object of another type, so only a stakeout
                // should be assigned as parent.
                return (CPStakeout)this.Parent;
            }
            set
            {
                this.Parent = value;
            }
        }
        /// <summary>
        /// PIVs defined in this Alignment for the Left OR Single carriageway
        /// </summary>
        public CPPivCollection LeftOrSinglePivs { get; set; }

        /// <summary>
        /// Vertical Curves defined in this Alignment for the Left OR Single carriageway
        /// </summary>
        public CPCurveVCollection LeftOrSingleCurves { get; set; }

        /// <summary>
        /// PIV defined in this Alignment for the Right carriageway
        /// </summary>
        public CPPivCollection RightPivs { get; set; }

        /// <summary>
        /// Vertical Curves defined in this Alignment for the Right carriageway
        /// </summary>
        public CPCurveVCollection RightCurves { get; set; }

        #region Conversion Properties

        /// <summary>
        /// Scale Factor used for world to render X conversion
        /// </summary>
        public double ScaleFactorX { get; set; }

        /// <summary>
        /// Scale Factor used for world to render Z conversion
        /// </summary>
        public double ScaleFactorZ { get; set; }

        /// <summary>
        /// Zero reference Z used for world to render Z conversion
        /// </summary>
        public double ReferenceZ { get; set; }

        /// <summary>
        /// Zero reference X used for world to render X conversion
        /// </summary>
        public double ReferenceX { get; set; }

        /// <summary>
        /// Factor by which the paper to world resizing is distorted. (should prefer to use 1)
        /// </summary>
        public double DistortFactor { get; set; }

        /// <summary>
        /// Render Z to world delta Z conversion factor
        /// </summary>
        public double PaperToWorldZ { get; set; }

        /// <summary>
        /// Render X to world delta X conversion factor
        /// </summary>
        public double PaperToWorldX { get; set; }
        #endregion Conversion Properties

        /// <summary>
        /// Sections definition of the current Alignment
        /// </summary>
        public CPSections Sections { get; set; }

        /// <summary>
        /// Template Sequence
        /// </summary>
        public CPTemplateSequence TemplateSequence { get; set; }

        /// <summary>
        /// Current Carriageway Side
        /// </summary>
        public CarriagewaySide ViewCarriagewaySide { get; set; }

        /// <summary>
        /// Default constructor.
        /// PIV and curve collections are initialized as
        /// empty lists, sections are left unset.
        /// </summary>
        /// <param name="stakeout"> Parent Stakeout </param>
        /// <param name="name"> Vertical Alignment name </param>
        /// <param name="description"> Vertical Alignment description </param>
        public CPVAlignment(CPStakeout stakeout,
                            string name = "Default Vertical Alignment name",
                            string description = "Default Vertical Alignment description")
            : base(GeometricType.VerticalAlignment, name, description)
        {
            this.Author = "";

            // The stakeout must be set before the collections below are built, because every
            // collection is created with this alignment as its owner.
            this.Stakeout = stakeout;

            this.LeftOrSinglePivs = new CPPivCollection(this);

            this.LeftOrSingleCurves = new CPCurveVCollection(this);

            this.RightPivs = new CPPivCollection(this);

            this.RightCurves = new CPCurveVCollection(this);

            // Sections stay null until loaded or assigned, so every reader of Sections must check
            // for null.
            this.Sections = null;

            this.TemplateSequence = new CPTemplateSequence();

            this.ViewCarriagewaySide = CarriagewaySide.Left;

            this.ScaleFactorX = 1;
            this.ScaleFactorZ = 1;
            this.ReferenceX = 0;
            this.ReferenceZ = 0;
            this.DistortFactor = 1;
            // Positive infinity marks the paper-to-world factors as unset until
            // SetConversionProperties is called.
            this.PaperToWorldZ = Double.PositiveInfinity;
            this.PaperToWorldX = Double.PositiveInfinity;
        }

        /// <summary>
        /// Parameter copy constructor
        /// </summary>
        /// <param name="vAlignment"> Vertical Alignment to be copied </param>
        /// <param name="stakeout"> If not null, use this Stakeout instead </param>
        public CPVAlignment(CPVAlignment vAlignment,
                            CPStakeout stakeout = null)
            : base(vAlignment)
        {
            this.Author = vAlignment.Author;
            this.Date = vAlignment.Date;

            // A null stakeout argument keeps the copy under the same parent as the source
            // alignment.
            if (null == stakeout)
                this.Stakeout = vAlignment.Stakeout;
            else
                this.Stakeout = stakeout;

            // Each collection is rebuilt with this alignment as its owner, so the copy and the
            // source share no PIV or curve lists.
            this.LeftOrSinglePivs = new CPPivCollection(vAlignment.LeftOrSinglePivs, this);

            this.LeftOrSingleCurves = new CPCurveVCollection(vAlignment.LeftOrSingleCurves, this);

            this.RightPivs = new CPPivCollection(vAlignment.RightPivs, this);

            this.RightCurves = new CPCurveVCollection(vAlignment.RightCurves, this);

            if (null != vAlignment.Sections)
                this.Sections = new CPSections(vAlignment.Sections);
            else
                this.Sections = null;

            this.TemplateSequence = new CPTemplateSequence(vAlignment.TemplateSequence);

            // The view side and the conversion factors are not copied; the copy starts with the
            // same defaults as a new alignment.
            this.ViewCarriagewaySide = CarriagewaySide.Left;

            this.ScaleFactorX = 1;
            this.ScaleFactorZ = 1;
            this.ReferenceX = 0;
            this.ReferenceZ = 0;
            this.DistortFactor = 1;
            this.PaperToWorldZ = Double.PositiveInfinity;
            this.PaperToWorldX = Double.PositiveInfinity;
        }

        /// <summary>
        /// Set conversion parameters from world to render reference frame
        /// </summary>
        /// <param name="scaleFactorX"> Scale Factor International Microns/X</param>
        /// <param name="scaleFactorZ"> Scale Factor International Microns/Z </param>
        /// <param name="refX"> Reference X </param>
        /// <param name="refZ"> Reference Z </param>
        public void SetConversionProperties(double scaleFactorX, double scaleFactorZ, double refX, double refZ)
        {
            // The scale factors are read as world units per 1000 render units. For example, a
            // horizontal scale of 500 gives PaperToWorldX = 0.5 and ScaleFactorX = 2.
            this.PaperToWorldX = scaleFactorX / 1000;
            this.PaperToWorldZ = scaleFactorZ / 1000;
            // This is the horizontal-to-vertical exaggeration. X = 1000 and Z = 100 give 10. A
            // zero scaleFactorZ makes it infinite.
            this.DistortFactor = scaleFactorX / scaleFactorZ;

            // ScaleFactorX is the reciprocal of PaperToWorldX, so the two conversions are inverse
            // to each other.
            this.ScaleFactorX = 1000 / scaleFactorX;
            this.ScaleFactorZ = 1000 / scaleFactorZ;

            this.ReferenceX = refX;
            this.ReferenceZ = refZ;
        }

        /// <summary>
        /// Check if all stakes of this alignment have a terrain elevation
        /// </summary>
        /// <returns> True if every stake has an elevation </returns>
        public Boolean CheckTerrainElevation(CarriagewaySide side)
        {
            // Only stakes tied to this alignment's Guid on the requested side are checked.
            CPStakeCollection stakes = Stakeout.GetStakesVerticalAlignment(this.Guid, side);
            for (int i = 0; i < stakes.Count; i++)
            {
                CPStake stk = stakes[i];
                // Positive infinity is the marker for a stake with no terrain elevation.
                if (stk.Position.Z == Double.PositiveInfinity)
                {
                    return false;
                }
            }
            // An empty stake list also returns true.
            return true;
        }

        /// <summary>
        /// Calculate the maximum and minimum elevation between a starting and final progressive distance
        /// </summary>
        /// <param name="startProgressive"> Starting progressive. </param>
        /// <param name="endProgressive"> Final progressive. </param>
        /// <param name="progressiveStep"> Progressive step. </param>
        /// <param name="maxElevation"> Maximum elevation (Output Parameter). </param>
        /// <param name="minElevation"> Minimum elevation (Output Parameter). </param>
        /// <param name="side"> Carriageway side. </param>
        public void GetGradeElevationMaxMin(double startProgressive, double endProgressive, double progressiveStep, out double maxElevation, out double minElevation, CarriagewaySide side)
        {
            // When no sampled elevation is found, max stays negative infinity and min stays
            // positive infinity, so callers can detect an empty range.
            maxElevation = Double.NegativeInfinity;
            minElevation = Double.PositiveInfinity;

            // Any side other than Left reads the right carriageway curves.
            CPCurveVCollection curves = (side == CarriagewaySide.Left) ? this.LeftOrSingleCurves : this.RightCurves;
            double elevation;

            // The step must be positive, or the loop never ends. The end is included only when it
            // falls exactly on a step; for example, 0 to 25 with step 10 samples 0, 10 and 20.
            for (double progressive = startProgressive; progressive <= endProgressive; progressive += progressiveStep)
            {
                double? elev = curves.GetElevationAt(progressive);
                if (elev != null)
                {
                    elevation = elev.Value;
                    // An infinite elevation leaves the maximum unchanged. The minimum gets no such
                    // guard, because infinity can never lower it.
                    maxElevation = Math.Max(maxElevation, elevation == Double.PositiveInfinity ? maxElevation : elevation);
                    minElevation = Math.Min(minElevation, elevation);
                }
            }
        }

        /// <summary>
        /// Get elevation at vertical alignment.
        /// </summary>
        /// <param name="progressive"> Progressive of element. </param>
        /// <param name="side"> CarriagewaySide </param>
        /// <returns> Grade elevation at given progressive, null if it wasn't found. </returns>
        public double? GetGradeElevationAt(double progressive, CarriagewaySide side)
        {
            // Any side other than Left is treated as the right carriageway.
            if (side == CarriagewaySide.Left)
            {
                CPCurveVCollection curves = this.LeftOrSingleCurves;
                return curves.GetElevationAt(progressive);
            }
            else
            {
                CPCurveVCollection curves = this.RightCurves;
                return curves.GetElevationAt(progressive);
            }
        }

        /// <summary>
        /// Find the index of the Alignment's Vertical Curve at a Progressive
        /// </summary>
        /// <param name="progressiveAt"> Progressive Distance to looked for </param>
        /// <param name="idx"> Output index </param>
        /// <returns> CPSuccess if found, else return CPSearchItem + CPProgNotFound </returns>
        public CPStatus GetVCurveIdxAt(double progressiveAt, ref int idx)
        {
            // Only the left or single carriageway is searched, whatever side is being viewed.
            CPCurveVCollection curves = this.LeftOrSingleCurves;
            CPCurveV crv;
            double progressive;

            if (curves.Count < 1)
            {
                return CPStatus.SearchItem + (int)CPTerm.CPNotFoundCurveInAlignment;
            }

            // The search accumulates horizontal lengths from the first curve's start station
            // instead of reading each curve's own stations. The returned index is that of the
            // first curve whose cumulative end is at or past progressiveAt.
            progressive = curves[0].StartStation;

            for (int i = 0; i < curves.Count; i++)
            {
                crv = curves[i];

                // Null entries are skipped and add no length to the running total.
                if (null != crv)
                {
                    // A progressive before the first start station still matches index 0, because
                    // only the upper end is compared.
                    if (progressive + crv.HorizontalLength >= progressiveAt)
                    {
                        idx = i;
                        return CPStatus.OK;
                    }
                    progressive += crv.HorizontalLength;
                }
            }

            return CPStatus.SearchItem + (int)CPTerm.CPProgNotFound;
        }

        /// <summary>
        /// The starting progressive of the Curves on the given side
        /// </summary>
        /// <returns> The start progressive </returns>
        public double? GetInitialProgressive(CarriagewaySide side)
        {
            CPCurveV Curve;

            if (side == CarriagewaySide.Left)
            {
                Curve = this.LeftOrSingleCurves.FirstOrDefault();
            }
            else
            {
                Curve = this.RightCurves.FirstOrDefault();
            }

            if (Curve == null)
            {
                return null;
            }
            // An infinite start station means the station has not been computed, and it is
            // reported as null, the same as having no curves.
            if (Curve.StartStation == Double.PositiveInfinity)
            {
                return null;
            }

            return Curve.StartStation;
        }

        /// <summary>
        /// Ending Progressive of the Curves on the given side
        /// </summary>
        /// <returns> End Progressive </returns>
        public double? GetFinalProgressive(CarriagewaySide side)
        {
            CPCurveV Curve;

            if (side == CarriagewaySide.Left)
            {
                Curve = this.LeftOrSingleCurves.LastOrDefault();
            }
            else
            {
                Curve = this.RightCurves.LastOrDefault();
            }

            if (Curve == null)
            {
                return null;
            }

            // An infinite end station is treated as unset, the same as a missing curve.
            if (Curve.EndStation == Double.PositiveInfinity)
            {
                return null;
            }

            return Curve.EndStation;
        }

        /// <summary>
        /// Serialize the current object from a BinaryReader
        /// </summary>
        /// <param name="binStream"> BinaryReader </param>
        override public void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);

            // For version 0, nothing beyond the base fields is read, and the current property
            // values are kept.
            if (this.Version >= 1)
            {
                this.Author = binStream.ReadString();
                this.Date = new DateTime(binStream.ReadInt64());

                // The PIVs must be read before their curves, because the curves are read against
                // that PIV collection.
                this.LeftOrSinglePivs = new CPPivCollection(this);
                this.LeftOrSinglePivs.SerializeIn(binStream);

                this.LeftOrSingleCurves = new CPCurveVCollection(this);
                this.LeftOrSingleCurves.SerializeIn(binStream, this.LeftOrSinglePivs);

                this.RightPivs = new CPPivCollection(this);
                this.RightPivs.SerializeIn(binStream);

                this.RightCurves = new CPCurveVCollection(this);
                this.RightCurves.SerializeIn(binStream, this.RightPivs);

                // A boolean flag precedes Sections, and SerializeOut writes the same flag.
                if (binStream.ReadBoolean())
                {
                    this.Sections = new CPSections(this);
                    Sections.SerializeIn(binStream);
                }
                else
                {
                    this.Sections = null;
                }
                // TemplateSequence is read into the existing instance, so it must not be null
                // here.
                this.TemplateSequence.SerializeIn(binStream);
            }
        }

        /// <summary>
        /// Serialize the current object to a BinaryWriter
        /// </summary>
        /// <param name="binStream"> BinaryWriter </param>
        override public void SerializeOut(BinaryWriter binStream)
        {
            // The version is set before the base write, so the saved header always records version
            // 2.
            this.Version = 2;
            base.SerializeOut(binStream);

            // The field order here must match SerializeIn exactly.
            binStream.Write(this.Author);
            // The date is stored as ticks, and the DateTimeKind is not kept.
            binStream.Write(this.Date.Ticks);
            
            this.LeftOrSinglePivs.SerializeOut(binStream);
            this.LeftOrSingleCurves.SerializeOut(binStream);

            this.RightPivs.SerializeOut(binStream);
            this.RightCurves.SerializeOut(binStream);

            if (this.Sections == null)
            {
                binStream.Write(false);
            }
            else
            {
                binStream.Write(true);
                Sections.SerializeOut(binStream);
            }
            this.TemplateSequence.SerializeOut(binStream);
        }
    }
}
