/*
 * Holds the ordered vertical curves of one profile and turns them into stakeout data and PIV
 * lists. Elevation lookup and PIV building walk the list front to back and look at each curve's
 * neighbour, so the curves are expected to follow each other by station. CalculateGrade is the
 * main path: it wipes what an earlier run left in the alignment's stakeout for one carriageway
 * side, requires at least two curves, tags a stake at every curve start, then writes an elevation
 * onto each axis, subdivision and notable stake. The owning alignment is shared with every
 * contained curve.
 */
using TortaTix.Roads.HorizontalAlignment;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace TortaTix.Roads.VerticalAlignment
{
    public class CPCurveVCollection : List<CPCurveV>
    {
        /// <summary>
        /// Owning vertical alignment; its Stakeout and Guid are used by every stakeout step below.
        /// </summary>
        private CPVAlignment vAlignment;

        public CPVAlignment VAlignment
        {
            get { return vAlignment; }
            // Assigning a new alignment also repoints every curve already in the list, so curves
            // and collection never disagree about their owner.
            set
            {
                vAlignment = value;
                foreach (CPCurveV curve in this)
                {
                    curve.VAlignment = vAlignment;
                }
            }
        }

        /// <summary>
        /// Leaves the alignment null; only the public constructors set it.
        /// </summary>
        private CPCurveVCollection() { }

        public CPCurveVCollection(CPVAlignment alignment)
        {
            vAlignment = alignment;
        }

        /// <summary>
        /// Deep copy: each curve is duplicated through CPCurveV.Copy and then repointed to the
        /// chosen alignment, which is the given one or, when null, the source collection's.
        /// </summary>
        public CPCurveVCollection(CPCurveVCollection curves, CPVAlignment alignment = null)
        {
            if (alignment != null)
            {
                vAlignment = alignment;
            }
            else
            {
                vAlignment = curves.VAlignment;
            }
            CPCurveV curve;
            foreach (CPCurveV curveV in curves)
            {
                curve = CPCurveV.Copy(curveV);
                curve.VAlignment = vAlignment;
                Add(curve);
            }
        }

        /// <summary>
        /// Returns false with errorMessage set when there are fewer than two curves or a curve
        /// start has no stake and none can be calculated. Stakeout data from an earlier run for
        /// this side is cleared even when the call then fails.
        /// </summary>
        public bool CalculateGrade(ref string errorMessage, CarriagewaySide side)
        {
            // Must run first so a repeated call does not leave stale notable stakes, grades or
            // superelevation and widening data behind.
            RemoveInfoFromStakeout(side);

            if (!IsValid(ref errorMessage))
            {
                return false;
            }
            else
            {
                CPStakeType stakeType = AddNotableVerticalStakeType(side);
                if (!AddVerticalNotableStakes(stakeType, ref errorMessage)) { return false; }

                // Grades go onto axis stakes, subdivision stakes and the notable stakes just
                // added; stakes of other types keep no grade.
                CPStakeTypeCollection stakeTypes = VAlignment.Stakeout.FindStakeType(StakeType.Axis);
                stakeTypes.AddRange(VAlignment.Stakeout.FindStakeType(StakeType.Subdivision));
                stakeTypes.Add(stakeType);
                CPStakeCollection stakes = VAlignment.Stakeout.GetStakes(stakeTypes);
                foreach (CPStake stake in stakes)
                {
                    double? value = this.GetElevationAt((double)stake.Progressive);
                    // Stakes outside the profile get null from GetElevationAt and are left without
                    // a grade.
                    if (value.HasValue) stake.SetGrade(this.VAlignment.Guid, (double)value, side);
                }
                return true;
            }
        }

        /// <summary>
        /// Returns the elevation from the first curve whose end station is not before the
        /// progressive, so a station shared by two curves is taken from the earlier one. Returns
        /// null when the progressive is beyond every curve or before the first curve's start.
        /// </summary>
        public double? GetElevationAt(double progressive)
        {
            for (int i = 0; i < this.Count; i++)
            {
                // A progressive before the first curve's start is outside the profile.
                if (!(this[i].EndStation < progressive))
                {
                    if (i == 0 && progressive < this[i].StartStation) return null;
                    double elevation = this[i].GetElevationAt(progressive);
                    return elevation;
                }
            }
            return null;
        }

        /// <summary>
        /// Removes the notable vertical, superelevation and widening stake types this alignment
        /// added on the given side, then clears grade info for that side. Superelevation and
        /// widening data are cleared for the whole alignment whatever the side.
        /// </summary>
        private void RemoveInfoFromStakeout(CarriagewaySide side)
        {
            CPStakeout stakeout = VAlignment.Stakeout;

            //Borro la información que ha colocado este algoritmo, si ya lo ha ejecutado antes.
            if (side == CarriagewaySide.Left)
            {
                stakeout.RemoveStakeType(StakeType.SingleOrLeftNotableVertical, VAlignment.Guid);
                stakeout.RemoveStakeType(StakeType.LeftCWSuperelevation, VAlignment.Guid);
                stakeout.RemoveStakeType(StakeType.LeftCWWidening, VAlignment.Guid);
            }
            else
            {
                stakeout.RemoveStakeType(StakeType.RightNotableVertical, VAlignment.Guid);
                stakeout.RemoveStakeType(StakeType.RightCWSuperelevation, VAlignment.Guid);
                stakeout.RemoveStakeType(StakeType.RightCWWidening, VAlignment.Guid);
            }

            stakeout.ClearGradeInfo(VAlignment.Guid, side);
            stakeout.ClearSuperElevationData(VAlignment);
            stakeout.ClearWideningData(VAlignment);
        }

        /// <summary>
        /// Left side uses the SingleOrLeftNotableVertical type, any other side uses
        /// RightNotableVertical; RemoveInfoFromStakeout removes the same pair.
        /// </summary>
        private CPStakeType AddNotableVerticalStakeType(CarriagewaySide side)
        {
            //Añado el stake para los pivs de enlace;
            if (side == CarriagewaySide.Left)
            {
                return VAlignment.Stakeout.AddStakeType(StakeType.SingleOrLeftNotableVertical, VAlignment.Guid);
            }
            else
            {
                return VAlignment.Stakeout.AddStakeType(StakeType.RightNotableVertical, VAlignment.Guid);
            }
        }

        /// <summary>
        /// For each curve, finds the stake at its start station, or builds one from the horizontal
        /// alignment and inserts it, then tags it with the notable type and appends the curve's
        /// start point name to its description.
        /// </summary>
        private bool AddVerticalNotableStakes(CPStakeType typeNotable, ref string errorMessage)
        {
            for (int i = 0; i < Count; i++)
            {
                CPCurveV iCurve = this[i];
                CPStake stakePiv = VAlignment.Stakeout.GetStake(iCurve.StartStation);
                if (stakePiv == null)
                {
                    stakePiv = this.VAlignment.Stakeout.HAlignment.Curves.CalculateStake(iCurve.StartStation);
                    if (stakePiv == null)
                    {
                        errorMessage = string.Format(TortaTixStringTable.ErrorIinsertingStake,
                            SysaNix.CPFormatter.FormatValue(iCurve.StartStation, 3));
                        return false;
                    }
                    VAlignment.Stakeout.InsertStake(stakePiv);
                }
                stakePiv.AddStakeType(typeNotable);
                string stakepivDescription = "";
                // Reads the tail of the description as long as the name. For example "Stake 3 -
                // PIV2" with name "PIV2" yields "PIV2", so a rerun does not append the name twice.
                if (stakePiv.Description.Contains(" - ")
                    && stakePiv.Description.Length > iCurve.StartPointName.Length)
                {
                    // Comprueba si ya tiene el nombre puesto
                    stakepivDescription = stakePiv.Description.Substring
                        (stakePiv.Description.Length - iCurve.StartPointName.Length, iCurve.StartPointName.Length);
                }
                if (stakepivDescription != iCurve.StartPointName)
                {
                    // The separator is only put between two non-empty parts; an empty description
                    // simply becomes the name.
                    if (stakePiv.Description.Length > 0 && iCurve.StartPointName.Length > 0)
                        stakePiv.Description += " - ";
                    stakePiv.Description += iCurve.StartPointName;
                }
            }
            return true;
        }

        /// <summary>
        /// Names each curve's start point by the kind of change there, suffixed with its one-based
        /// position. For example, a parabola at index 2 following a gradient gets PCV plus "3". The
        /// first curve and end points always get the literal "PIV" prefix; a gradient after an end
        /// point keeps its old name.
        /// </summary>
        public void RenameStartPoints()
        {
            for (int i = 0; i < Count; i++)
            {
                CPCurveV iCurve = this[i];
                if (i == 0 || iCurve.CurveType == CurveVType.EndPoint)
                {
                    iCurve.StartPointName = "PIV" + (i + 1);
                    continue;
                }
                CPCurveV previousCurve = this[i - 1];
                if (iCurve.CurveType == CurveVType.Gradient)
                {
                    if (previousCurve.CurveType == CurveVType.Gradient)
                    {
                        iCurve.StartPointName = TortaTixStringTable.PIV + (i + 1);
                    }
                    else if (previousCurve.CurveType == CurveVType.Circular
                        || previousCurve.CurveType == CurveVType.Parabola)
                    {
                        iCurve.StartPointName = TortaTixStringTable.PTV + (i + 1);
                    }
                }
                else if (iCurve.CurveType == CurveVType.Parabola || iCurve.CurveType == CurveVType.Circular)
                {
                    if (previousCurve.CurveType == CurveVType.Gradient)
                        iCurve.StartPointName = TortaTixStringTable.PCV + (i + 1);
                    if (previousCurve.CurveType == CurveVType.Circular
                        || previousCurve.CurveType == CurveVType.Parabola)
                        iCurve.StartPointName = TortaTixStringTable.PCCV + (i + 1);
                }
            }
        }

        private bool IsValid(ref string errorMessage)
        {
            if (this.Count < 2)
            {
                errorMessage = TortaTixStringTable.TwoCurvesRequired;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds the PIV list for the profile. The first curve always yields a point PIV at its
        /// start. Circular curves and parabolas yield one PIV each, except that two consecutive
        /// parabolas bending the same way may merge into one compound PIV. A gradient yields a
        /// point at its end only when it is last or is followed by another gradient, since a
        /// following curve supplies its own PIV. End points yield a point at their end. Names run
        /// PIV1, PIV2 and so on in list order.
        /// </summary>
        public CPPivCollection CalculatePiv(ref string errorMessage)
        {
            CPPivCollection pivs = new CPPivCollection(VAlignment);
            for (int i = 0; i < this.Count; i++)
            {
                CPCurveV curve = this[i];
                CPCurveV nextCurve = null;
                if (i < this.Count - 1) nextCurve = this[i + 1];
                if (i == 0)
                {
                    CPPivPoint newPiv = new CPPivPoint(curve.StartStation, curve.StartElevation, this.VAlignment);
                    newPiv.Name = string.Format(TortaTixStringTable.PIV + "{0}", pivs.Count + 1);
                    pivs.Add(newPiv);
                }
                if (curve.CurveType == CurveVType.Circular)
                {
                    CPPivCircular newPiv = new CPPivCircular((CPCurveVCircular)curve, this.VAlignment);
                    newPiv.Name = string.Format(TortaTixStringTable.PIV + "{0}", pivs.Count + 1);
                    pivs.Add(newPiv);
                }
                else if (curve.CurveType == CurveVType.Parabola)
                {
                    CPCurveVParabola iParabola = (CPCurveVParabola)curve;

                    //Si el siguiente tambien es una parábola, entonces la parábola compuesta
                    if (nextCurve != null && nextCurve.CurveType == CurveVType.Parabola)
                    {
                        CPCurveVParabola nextParabola = (CPCurveVParabola)nextCurve;
                        //También tienen que ser cóncavas o convexas del mismo sentido
                        if (iParabola.Parabola.A * nextParabola.Parabola.A > 0)
                        {
                            //Compruebo si es una parábola compuesta
                            double inclination1 = TortaTix.General.CPGeomUtil.RampToAzimuth(iParabola.IncomingGradient);
                            double inclination2 = TortaTix.General.CPGeomUtil.RampToAzimuth(nextParabola.OutgoingGradient);
                            double xPoint = 0, yPoint = 0;
                            // Intersects the incoming tangent at the first parabola's start with
                            // the outgoing tangent at the second parabola's end; the gradients go
                            // through RampToAzimuth for the line intersection.
                            TortaTix.General.CPIntersections.LinexLineIntersection(
                                iParabola.StartStation, iParabola.StartElevation, inclination1,
                                nextParabola.EndStation, nextParabola.EndElevation, inclination2,
                                ref xPoint, ref yPoint);
                            // The pair counts as compound only when the tangents meet within
                            // 0.0015 of the station where the two parabolas join.
                            if (Math.Abs(xPoint - iParabola.EndStation) <= 0.0015)
                            {
                                CPPivCompParabola newPiv = new CPPivCompParabola(iParabola, nextParabola, this.VAlignment);
                                newPiv.Name = string.Format(TortaTixStringTable.PIV + "{0}", pivs.Count + 1);
                                pivs.Add(newPiv);
                                // Skips the second parabola, which the compound PIV already
                                // covers.
                                i++;
                                continue;
                            }
                        }
                    }
                    //Si no es una parábola compuesta
                    CPPivParabola parabolaPiv = new CPPivParabola(iParabola, this.VAlignment);
                    parabolaPiv.Name = string.Format(TortaTixStringTable.PIV + "{0}", pivs.Count + 1);
                    pivs.Add(parabolaPiv);
                }
                else if (curve.CurveType == CurveVType.Gradient)
                {
                    if (nextCurve != null && nextCurve.CurveType != CurveVType.Gradient) continue;
                    CPPivPoint newPiv = new CPPivPoint(curve.EndStation, curve.EndElevation, this.VAlignment);
                    newPiv.Name = string.Format(TortaTixStringTable.PIV + "{0}", pivs.Count + 1);
                    pivs.Add(newPiv);
                }
                else if (curve.CurveType == CurveVType.EndPoint)
                {
                    CPPivPoint newPiv = new CPPivPoint(curve.EndStation, curve.EndElevation, this.VAlignment);
                    newPiv.Name = string.Format(TortaTixStringTable.PIV + "{0}", pivs.Count + 1);
                    pivs.Add(newPiv);
                }
            }
            return pivs;
        }

        /// <summary>
        /// Returns the first curve with the given Guid, or null when none matches.
        /// </summary>
        public CPCurveV Get(Guid guid)
        {
            return this.Where(p => p.Guid == guid).FirstOrDefault();
        }

        /// <summary>
        /// Reads the layout written by SerializeOut: a count, then for each curve its type as an
        /// Int32 followed by that curve's own data. Curves are appended to whatever the list
        /// already holds and bound to the current alignment.
        /// </summary>
        public void SerializeIn(BinaryReader binStream, CPPivCollection pivs)
        {
            int count = binStream.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                CurveVType type = (CurveVType)binStream.ReadInt32();
                CPCurveV curveV = null;
                switch (type)
                {
                    case CurveVType.Gradient:
                        curveV = new CPCurveVGradient(this.vAlignment);
                        break;
                    case CurveVType.Circular:
                        curveV = new CPCurveVCircular(this.vAlignment);
                        break;
                    case CurveVType.Parabola:
                        curveV = new CPCurveVParabola(this.vAlignment);
                        break;
                    case CurveVType.EndPoint:
                        curveV = new CPCurveVEndPoint(this.vAlignment);
                        break;
                }
                curveV.SerializeIn(binStream, pivs);
                Add(curveV);
            }
        }

        /// <summary>
        /// Writes the count, then each curve's type code before its data so SerializeIn can pick
        /// the right class.
        /// </summary>
        public void SerializeOut(BinaryWriter binStream)
        {
            binStream.Write(Count);
            foreach (CPCurveV curveV in this)
            {
                binStream.Write((int)curveV.CurveType);
                curveV.SerializeOut(binStream);
            }
        }
    }
}
