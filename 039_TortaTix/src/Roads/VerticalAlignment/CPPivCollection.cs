/*
 * Holds the ordered PIVs of one vertical alignment and turns them into its sequence of curves.
 * Calculate first runs IsValid, then walks the interior PIVs in order, asking each one for its
 * curves given its two neighbours. It fills the gaps between curves with straight gradients,
 * tracking in a running station and elevation where the last added piece ends, and closes with a
 * final gradient and an end point. The collection's alignment is passed to its PIVs when it is
 * set, copied or read back. The binary format is a count followed, for each PIV, by a type tag and
 * that PIV's own fields.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using System.IO;
using TortaTix.General;
using SysaNix;
using TortaTix.Point;


namespace TortaTix.Roads.VerticalAlignment
{
    public class CPPivCollection : List<CPPiv>
    {
        #region Properties
        private CPVAlignment vAlignment;
        public CPVAlignment VAlignment
        {
            get { return vAlignment; }
            // Setting the alignment pushes it to every PIV already held; PIVs added afterwards
            // through List.Add are not updated.
            set 
            { 
                vAlignment = value;
                foreach (var item in this)
                {
                    item.VAlignment = vAlignment;
                }
            }
        }
        #endregion

        #region Constructors
        private CPPivCollection()
        {
        }
        public CPPivCollection(CPVAlignment vAlignment)
        {
            this.VAlignment = vAlignment;
        }
        /// <summary>
        /// Deep copy: each PIV is copied with CPPiv.Copy and bound to the new alignment. When
        /// alignment is null, the source collection's alignment is used instead.
        /// </summary>
        public CPPivCollection(CPPivCollection pivs, CPVAlignment alignment)
        {
            if (alignment != null)
            {
                this.VAlignment = alignment;
            }
            else
            {
                this.VAlignment = pivs.VAlignment;
            }
            foreach (var piv in pivs)
            {
                CPPiv pivCopy = CPPiv.Copy(piv);
                // The setter ran while this list was still empty, so each copy has its alignment
                // set here.
                pivCopy.VAlignment = this.VAlignment;
                this.Add(pivCopy);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns the first PIV with the given Guid, or null when none matches.
        /// </summary>
        public CPPiv Get(Guid guid)
        {
            return this.Where(p => p.Guid == guid).FirstOrDefault();
        }
        public bool Calculate(CPCurveVCollection verticalCurves, ref string errorMessage)
        {
            // The output is cleared up front, so a false return leaves it holding either nothing
            // or only the curves built before the failing PIV.
            verticalCurves.Clear();
            if (! this.IsValid(ref errorMessage))
            {
                return false;
            }
            double station = this[0].Station;
            double elevation = this[0].Elevation;
            // Only interior PIVs produce curves, because IsValid requires the first and last PIVs
            // to be plain points.
            for (int cont = 1; cont < this.Count-1; cont++)
            {
                CPPiv prev = this[cont - 1];
                CPPiv current = this[cont];
                CPPiv next = this[cont + 1];

                // An infinite station or elevation stops the calculation without setting
                // errorMessage.
                if (current.Station == double.PositiveInfinity || current.Elevation == double.PositiveInfinity)
                {
                    return false;
                }
                CPCurveVCollection parabolaCurves = current.Calculate(prev, next, ref errorMessage);
                // A null result means this PIV failed; the PIV's name is placed before its own
                // message.
                if (parabolaCurves == null)
                {
                    errorMessage = String.Format(TortaTixStringTable.PIV + " {0} - {1}" ,
                        current.Name, errorMessage);
                    return false;
                }
                // A point PIV returns no curves, so only the straight gradient from the running
                // position up to the PIV is added.
                if (current.PivType == PivType.Point)
                {
                    CPCurveVGradient vGradient = new CPCurveVGradient(station, elevation, current.Station, current.Elevation, VAlignment);
                    verticalCurves.Add(vGradient);
                }
                else
                {
                    // If the running position is already more than 0.00015 past the first curve's
                    // start, the curves overlap: a previous curve ending at 120.0 and a next one
                    // starting at 119.9 fail here.
                    if (station - parabolaCurves[0].StartStation > 0.00015)
                    {
                        errorMessage = string.Format("{0} - {1}: "+ TortaTixStringTable.OverlappingCurves, prev.Name, current.Name);
                        return false;
                    }
                   
                    CPCurveVGradient vGradient = new CPCurveVGradient(station, elevation,
                                parabolaCurves[0].StartStation, parabolaCurves[0].StartElevation, VAlignment);
                    // Gradients of 0.00015 or less are dropped, so back-to-back curves are not
                    // separated by a zero-length piece.
                    if(vGradient.Length>0.00015)
                    {
                        verticalCurves.Add(vGradient);
                    }
                    foreach (var vCurv in parabolaCurves)
                    {
                        verticalCurves.Add(vCurv);
                    }
                }
                // The next gap starts where the last added piece ends.
                station = verticalCurves[verticalCurves.Count - 1].EndStation;
                elevation = verticalCurves[verticalCurves.Count - 1].EndElevation;
            }

            CPPiv last = this[this.Count - 1];
            // A closing gradient is added only when the last PIV lies beyond the point where the
            // last curve ended.
            if (last.Station > station)
            {
                CPCurveVGradient vGradient = new CPCurveVGradient(station, elevation,
                           last.Station, last.Elevation, VAlignment);
                verticalCurves.Add(vGradient);
            }
            // The end point takes the incoming gradient stored on the last PIV.
            CPCurveVEndPoint ep = new CPCurveVEndPoint(last.Station, last.Elevation, last.IncomingGradient, VAlignment);
            verticalCurves.Add(ep);
            verticalCurves.RenameStartPoints();
            return true;
        }

        /// <summary>
        /// Checks, in this order: the PIV count, the first and last stations against the stakeout
        /// range, and the types of the first and last PIVs. Then, for each PIV, it checks its own
        /// data, its type-specific parameters, its station order and whether it is aligned with the
        /// two PIVs before it. The first failure sets errorMessage and returns false.
        /// </summary>
        private bool IsValid(ref string errorMessage)
        {
            if (this.Count < 2)
            {
                errorMessage = TortaTixStringTable.TwoPIVsRequired;
                return false;
            }
            if (this[0].Station < this.vAlignment.Stakeout.GetFirstStakeProgressive())
            {
                errorMessage = string.Format(TortaTixStringTable.FirsrPIVStationGreaterThanZero
                    , CPFormatter.FormatValue(vAlignment.Stakeout.InitialProgressive,3));
                return false;
            }
            // An unset (infinite) last station skips the upper range check.
            if (this[this.Count-1].Station != double.PositiveInfinity 
                && this[this.Count-1].Station > this.vAlignment.Stakeout.GetLastStakeProgressive())
            {
                errorMessage = string.Format(TortaTixStringTable.LastPIVStationLessThan
                    , CPFormatter.FormatValue(vAlignment.Stakeout.GetLastStakeProgressive(), 3));
                return false;
            }
            if (this[0].PivType != PivType.Point || this[this.Count - 1].PivType != PivType.Point)
            {
                errorMessage = TortaTixStringTable.FirstLastPIVMustBePoint;
                return false;
            }
            for (int cont = 0; cont < this.Count; cont++)
            {
                CPPiv piv = this[cont];
                if (!piv.IsValid())
                {
                    errorMessage = string.Format(TortaTixStringTable.PIVElevationStationRequired, piv.Name);
                    return false;
                }
                switch (piv.PivType)
                {
                    case PivType.Circular:
                        // These checks use as-casts, so an object whose class does not match its
                        // type tag skips its parameter check.
                        CPPivCircular circularPiv = piv as CPPivCircular;
                        if (circularPiv != null)
                        {
                            if (circularPiv.Value == double.PositiveInfinity)
                            {
                                errorMessage = string.Format(TortaTixStringTable.RadiusOrParmeterNeeded, piv.Name);
                                return false;
                            }
                        }
                        break;
                    case PivType.Parabola:
                        CPPivParabola parabolaPiv = piv as CPPivParabola;
                        if (parabolaPiv != null)
                        {
                            if (parabolaPiv.Value == double.PositiveInfinity)
                            {
                                errorMessage = string.Format(TortaTixStringTable.parameterMustBeValid, piv.Name);
                                return false;
                            }
                        }
                        break;
                    case PivType.CompoundParabola:
                        CPPivCompParabola piv2 = piv as CPPivCompParabola;
                        if (piv2 != null)
                        {
                            if (piv2.L1 == double.PositiveInfinity || piv2.L2 == double.PositiveInfinity)
                            {
                                errorMessage = string.Format(TortaTixStringTable.parameterMustBeValid, piv.Name);
                                return false;
                            }
                        }
                        break;
                    case PivType.ParabolaOverPoint:
                        // For ParabolaOverPoint, Value is the station of the required point and
                        // MandatoryElevation is its elevation, as CPPivParabola.Calculate uses
                        // them.
                        CPPivParabola parabolaPoint = piv as CPPivParabola;
                        if (parabolaPoint != null)
                        {
                            if (parabolaPoint.MandatoryElevation == double.PositiveInfinity || parabolaPoint.Value == double.PositiveInfinity)
                            {
                                errorMessage = string.Format(TortaTixStringTable.parameterMustBeValid, piv.Name);
                                return false;
                            }
                        }
                        break;
                    default:
                        break;
                }
                if (cont > 0)
                {
                    CPPiv prev = this[cont - 1];
                    // Stations must rise strictly, which keeps the gradient denominators used here
                    // and in each PIV's Calculate from being zero.
                    if ( piv.Station <= prev.Station)
                    {
                        errorMessage = string.Format(TortaTixStringTable.PIVStationGreaterThanPrevious, piv.Name);
                        return false;
                    }
                    if (cont > 1)
                    {
                        CPPiv prev2 = this[cont - 2];
                        double gradPrev = (prev.Elevation - prev2.Elevation) / (prev.Station - prev2.Station);
                        double gradCurr= (piv.Elevation - prev.Elevation)/ (piv.Station -prev.Station);
                        // Three PIVs count as aligned when the difference between their two
                        // gradients, fixed to four decimals, is zero. For example, 0.0200 and
                        // 0.02004 differ by 0.00004, which fixes to 0, leaving the middle PIV with
                        // no deflection.
                        double tempGrad = CPMath.Fix(Math.Abs(gradPrev - gradCurr), 4);
                        if (tempGrad == 0)
                        {
                            errorMessage = String.Format(TortaTixStringTable.PvisAligned, prev2.Name, prev.Name, piv.Name);
                            return false;
                        }
                    }
                }
            }
            return true;
        }
        #endregion

        #region Serialization

        public void SerializeIn(BinaryReader binStream)
        {
            // Reads a count, then for each PIV a type tag that picks the class to create with this
            // collection's alignment, before that PIV reads its own fields. Entries are appended
            // after any already present, and an unknown tag throws.
            int count = binStream.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                PivType pivType = (PivType)binStream.ReadInt32();
                CPPiv newPiv = null;
                switch (pivType)
                {
                    case PivType.Circular:
                        newPiv = new CPPivCircular(this.vAlignment);
                        break;
                    case PivType.CompoundParabola:
                        newPiv = new CPPivCompParabola(this.vAlignment);
                        break;
                    case PivType.Parabola:
                    // Both parabola kinds share CPPivParabola, which keeps the tag as its PivType.
                    case PivType.ParabolaOverPoint:
                        newPiv = new CPPivParabola(pivType, this.vAlignment);
                        break;
                    case PivType.Point:
                        newPiv = new CPPivPoint(this.vAlignment);
                        break;
                    default:
                        throw new Exception("CPPivCollection.SerializeIn: Not implemented for this type.");
                }
                newPiv.SerializeIn(binStream);
                this.Add(newPiv);
            }
        }
        public void SerializeOut(BinaryWriter binStream)
        {
            // Each PIV's type tag is written before it so that SerializeIn can create the right
            // class; the two methods must stay in step.
            binStream.Write(this.Count);
            foreach (var piv in this)
            {
                binStream.Write((int)piv.PivType);
                piv.SerializeOut(binStream);
            }
        }
        #endregion 

    }
}
