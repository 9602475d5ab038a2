/*
 * Holds the chained elements of a horizontal alignment in station order, where each element ends
 * at the next element's start point and start progressive, and works out their geometry, stakes
 * and intersection-point groups. Validate must run first: it checks the order and start points,
 * derives missing radii or spiral parameters from neighbouring elements, checks each length
 * against the progressive gap, and writes lines, arcs, clothoids and incoming azimuths back onto
 * the elements. CalculateStakes and CalculateStake find the element that covers a progressive and
 * ask it for coordinates and azimuth. CalculatePhi groups runs of elements into intersection
 * points through the Search methods and sets each element's Pih, which FindCollectionByPih and the
 * lookups built on it rely on. Every element shares the HAlignment reference, and the binary
 * layout is a count followed by a type tag and the element's own data for each element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;

using SysaNix;
using TortaTix.Point;
using TortaTix.BasicObjects;
using TortaTix.General;

namespace TortaTix.Roads.HorizontalAlignment
{
    /// <summary>
    /// Lista de curvas horizontais encadeadas que compõem um alinhamento horizontal
    /// É utilizado pelo CPHAlignment. A primeira e a última curva não podem ser do tipo
    /// CPCurveHTangent pois indicam o ponto de início e fim da tangente externa.
    /// </summary>
    public class CPCurveHCollection : List<CPCurveH>
    {
        /// <summary>
        /// Alignment shared with every element; a null here is passed on to the elements as it is.
        /// </summary>
        private CPHAlignment hAlignment = null;
        public CPHAlignment HAlignment
        {
            get { return hAlignment; }
            // Re-points every element already in the list; elements added afterwards with Add are
            // not touched by this setter.
            set { hAlignment = value; foreach (CPCurveH curve in this) curve.HAlignment = hAlignment; }
        }

        /// <summary>
        /// Leaves HAlignment null; FindCollectionByPih uses it to build subsets that keep their
        /// elements' own alignment references.
        /// </summary>
        private CPCurveHCollection()
        {
            
        }


        public CPCurveHCollection(CPHAlignment alignment)
        {
            // The list is still empty here, so the setter's loop does nothing and only the field
            // is set.
            HAlignment = alignment;
        }


        /// <summary>
        /// Builds a copy of the list: each element is copied through CPCurveH.Copy and linked to
        /// this collection's alignment, which is the given one or, when that is null, the source's.
        /// </summary>
        public CPCurveHCollection(CPCurveHCollection curves, CPHAlignment alignment = null)
        {
            if (alignment != null)
                HAlignment = alignment;
            else
                HAlignment = curves.HAlignment;

            CPCurveH curveTemp;

            foreach (CPCurveH curve in curves)
            {
                // Copying each element means later edits to this collection, such as Validate
                // setting radii or arcs, do not reach the source list.
                curveTemp = CPCurveH.Copy(curve);
                curveTemp.HAlignment = HAlignment;
                Add(curveTemp);
            }
        }

        /// <summary>
        /// Soma os comprimentos das curvas
        /// </summary>
        /// <returns></returns>
        public double TotalLegth()
        {
            // An empty list yields 0.
            double result = 0;

            foreach(CPCurveH curve in this)
            {
                // An infinite length is taken as unknown, so the total is infinite as soon as one
                // element reports it; for example lengths 50, +inf, 30 give +inf.
                if (curve.Length == double.PositiveInfinity)
                    return double.PositiveInfinity;

                result += curve.Length;
            }

            return result;
        }


        public CPCurveH Get(Guid guid)
        {
            // Returns the first element with that Guid, or null when there is none.
            return this.Where(p => p.Guid == guid).FirstOrDefault();
        }


        /// <summary>
        /// Valida os raios, comprimentos e coordenadas começando pelo segundo elemento
        /// o primeiro é a partida do alinhamento horizontal;
        /// </summary>
        /// <param name="errorMsg"></param>
        /// <returns></returns>
        public bool Validate(ref string errorMsg)
        {
            // An empty list fails here too, because LastOrDefault returns null.
            CPCurveH lastCurve = this.LastOrDefault();

            if (lastCurve == null || lastCurve.CurveType != CurveHType.EndPoint)
            {
                errorMsg = TortaTixStringTable.LastCurveMustBeEndPoint;
                return false;
            }

            // Start progressives must rise strictly, so the first element may have any finite
            // value; two elements at the same station fail at the second one. Error messages use
            // 1-based positions.
            double lastProgressive = double.NegativeInfinity;

            for (int i = 0; i < Count; i++)
            {
                CPCurveH curve = this[i];

                // PositiveInfinity is the marker for a start progressive that was never entered.
                if (curve.StartProgressive == double.PositiveInfinity)
                {
                    errorMsg = string.Format(TortaTixStringTable.CurveStartProgressiveMissing , i + 1);
                    return false;
                }
                else if (curve.StartProgressive <= lastProgressive)
                {
                    errorMsg = string.Format(TortaTixStringTable.StartProgressiveBeGreaterThanPrevious, i + 1);
                    return false;
                }

                lastProgressive = curve.StartProgressive;

                if (!curve.StartPoint.IsValid())
                {
                    errorMsg = string.Format(TortaTixStringTable.StartPointNotValid, i + 1);
                    return false;
                }

            }

            // The second pass stops one short of the end, so every element has a next element
            // whose start point serves as its end; the final EndPoint is never switched on.
            for (int i = 0; i < Count - 1; i++)
            {
                CPCurveH curve, nextCurve;

                curve = this[i];
                nextCurve = this[i + 1];

                // Elements are handled in list order, and that order matters: a circular element
                // reads the IncomingAzimuth that this loop has just written on the tangent before
                // it.
                switch (curve.CurveType)
                {
                    ///////////////////////////////////////////////////////////////////////////////
                    /// TANGENTE
                    ///////////////////////////////////////////////////////////////////////////////
                    case CurveHType.Tangent:

                        ((CPCurveHTangent)curve).Line.StartPoint = new CPPoint3D(curve.StartPoint);
                        ((CPCurveHTangent)curve).Line.EndPoint = new CPPoint3D(nextCurve.StartPoint);
                        // The tangent's direction runs from its start point to the next element's
                        // start point; ValidateCircular later reads it as the incoming direction
                        // when it derives a radius.
                        curve.IncomingAzimuth = new CPAzimuth(curve.StartPoint, nextCurve.StartPoint);

                        break;

                    ///////////////////////////////////////////////////////////////////////////////
                    /// ENDPOINT
                    ///////////////////////////////////////////////////////////////////////////////
                    case CurveHType.EndPoint:

                        // An EndPoint reached here is not the last element, and only the last
                        // element may be an EndPoint.
                        errorMsg = string.Format(TortaTixStringTable.OnlyOneEndPoint , i + 2) ;

                        return false;

                    ///////////////////////////////////////////////////////////////////////////////
                    /// CIRCULAR
                    ///////////////////////////////////////////////////////////////////////////////
                    case CurveHType.Circular:

                        // ValidateCircular may set the radius and always rewrites the arc and the
                        // incoming azimuth when it succeeds.
                        if (!ValidateCircular(i, ref errorMsg))
                            return false;

                        break;
                    ///////////////////////////////////////////////////////////////////////////////
                    /// INCOMING OR OUTGOING SPIRAL
                    ///////////////////////////////////////////////////////////////////////////////
                    case CurveHType.IncomingSpiral:
                    // Both outer spiral kinds share one routine; ValidateSpiral picks the
                    // direction from ClothoidType rather than from CurveType.
                    case CurveHType.OutgoingSpiral:

                        if (!ValidateSpiral(i, ref errorMsg))
                            return false;
                        
                        break;

                    ///////////////////////////////////////////////////////////////////////////////
                    /// MIDDLE SPIRAL
                    ///////////////////////////////////////////////////////////////////////////////
                    case CurveHType.MiddleSpiral:

                        // A middle spiral also validates the circular element after it, and that
                        // element is validated again when the loop reaches it.
                        if (!ValidateMiddleSpiral(i, ref errorMsg))
                            return false;                       

                        break;
                }

            }


            // Reached only when every element passed its checks and has had its geometry
            // rewritten.
            return true;
        }


        /// <summary>
        /// Valida os dados da curva circular baseados na curva anterior e posterior
        /// </summary>
        /// <param name="index"></param>
        /// <param name="errorMsg"></param>
        /// <returns></returns>
        private bool ValidateCircular(int index, ref string errorMsg)
        {
            // At index 0 there is no previous element, so a missing radius cannot be derived there
            // and fails below.
            CPCurveH previousCurve = index == 0 ? null : this[index - 1];
            CPCurveHCircular thisCurve = (CPCurveHCircular)this[index];
            CPCurveH nextCurve = this[index + 1];

            // The chord runs from this start point to the next start point; its direction and
            // length drive both the radius derivation and the arc construction.
            CPAzimuth azimuth = new CPAzimuth(thisCurve.StartPoint, nextCurve.StartPoint);
            double chordLength = thisCurve.StartPoint.GetDistance(nextCurve.StartPoint);
            CPAzimuth azimuth1, azimuth2;
            double angleInters;

            // PositiveInfinity marks a missing radius. The sources tried in turn are an incoming
            // spiral before the arc, then an outgoing spiral after it, then the deflection between
            // the adjoining tangents.
            if (thisCurve.Radius == double.PositiveInfinity && previousCurve != null)
            {
                if (previousCurve.CurveType == CurveHType.IncomingSpiral)
                {
                    CPCurveHSpiral previousSpiral = (CPCurveHSpiral)previousCurve;

                    thisCurve.Radius = previousSpiral.R;
                }
                else if (nextCurve.CurveType == CurveHType.OutgoingSpiral)
                {
                    CPCurveHSpiral nextSpiral = (CPCurveHSpiral)nextCurve;

                    thisCurve.Radius = nextSpiral.R;
                }
                else
                {
                    azimuth1 = null;
                    azimuth2 = null;

                    if (previousCurve.CurveType == CurveHType.Tangent)
                    {
                        azimuth1 = new CPAzimuth(previousCurve.IncomingAzimuth);
                    }   

                    if (nextCurve.CurveType == CurveHType.Tangent)
                    {
                        // A tangent is never the last element, since Validate requires an EndPoint
                        // there, so index + 2 always exists when nextCurve is a tangent.
                        azimuth2 = new CPAzimuth(nextCurve.StartPoint, this[index + 2].StartPoint);
                    }   

                    angleInters = double.PositiveInfinity;

                    if (azimuth1 != null && azimuth2 != null)
                    {
                        // With tangents on both sides the deflection is the change in their
                        // directions; for example 0.2 and 0.7 rad give 0.5 rad.
                        angleInters = Math.Abs(azimuth2.Radian - azimuth1.Radian);                        
                    }
                    else if (azimuth1 != null)
                    {
                        // With only one tangent known, the chord makes half the deflection with
                        // it, so the gap is doubled: a tangent at 0.2 rad and a chord at 0.35 rad
                        // give 0.3 rad.
                        angleInters = Math.Abs(azimuth1.Radian - azimuth.Radian) * 2;
                    }
                    else if (azimuth2 != null)
                    {
                        angleInters = Math.Abs(azimuth.Radian - azimuth2.Radian) * 2;
                    }

                    if(angleInters > Math.PI)
                    {
                        // Folds the difference into 0 to π, so a jump across north such as 6.1 −
                        // 0.1 = 6.0 rad becomes about 0.283 rad.
                        angleInters = 2 * Math.PI - angleInters;
                    }

                    // A zero or unknown deflection leaves the radius at PositiveInfinity, and the
                    // check below then reports it as missing.
                    if (Math.Abs(angleInters) > 0 && !double.IsInfinity(angleInters))
                    {
                        // The arc length is the progressive gap, and radius equals length divided
                        // by angle: a 100 m gap with a 0.5 rad deflection gives R = 200 m.
                        thisCurve.Radius = (nextCurve.StartProgressive - thisCurve.StartProgressive) / Math.Abs(angleInters);
                    }                    
                    
                }
            }

            // A radius derived above stays on the element even when a later check in this method
            // fails.
            if (thisCurve.Radius == double.PositiveInfinity)
            {
                errorMsg = string.Format(TortaTixStringTable.MissingCircularRadius, index + 2);
                return false;
            }

            //Calcula o novo comprimento com base nas progressivas das curvas adjacentes
            double lengthByAngle = nextCurve.StartProgressive - thisCurve.StartProgressive;
            

            //Verifica se o novo comprimento é válido baseado na diferença de comprimentos obtida
            if (Math.Abs(thisCurve.Length - lengthByAngle) > 0.0025)
            {
                // The tolerance is 0.0025 in progressive units, and the message gives the 1-based
                // position and the actual difference.
                errorMsg = string.Format(TortaTixStringTable.DifferenceInLength, index +1, Math.Abs(thisCurve.Length - lengthByAngle));
                return false;
            }

            // From chord = 2R·sin(Δ/2): a 100 m chord with R = 100 m gives Δ = 2·asin(0.5) = π/3.
            double centralAngle = 2 * Math.Asin(chordLength / 2 / thisCurve.Radius);

            
            // The centre lies off the chord by π/2 − Δ/2, on the side that the curve sense points
            // to.
            CPAzimuth helperAzimuth = new CPAzimuth(azimuth);

            if (thisCurve.CurveSense == CurveHSense.Right)
            {
                ///Soma o azimute da corda com o semi-ângulo
                helperAzimuth += Math.PI / 2 - centralAngle / 2;
                // For a right-hand curve the start tangent is the chord direction minus Δ/2: a
                // chord at 1.0 rad with Δ = 0.4 rad gives a centre direction of 1.0 + π/2 − 0.2
                // and an incoming azimuth of 0.8 rad.
                thisCurve.IncomingAzimuth = new CPAzimuth(helperAzimuth - Math.PI / 2);
            }
            else
            {
                ///Subtrai o azimute da corda com o semi-ângulo
                helperAzimuth -= Math.PI / 2 - centralAngle / 2;
                thisCurve.IncomingAzimuth = new CPAzimuth(helperAzimuth + Math.PI / 2);
            }


            // The centre is built from the start point, the helper azimuth and the radius.
            CPPoint3D centerPoint = new CPPoint3D(thisCurve.StartPoint, (double)helperAzimuth, thisCurve.Radius);

            // Right-hand curves map to clockwise arcs and left-hand curves to counter-clockwise
            // ones.
            CPArc arc = new CPArc(centerPoint, thisCurve.StartPoint, nextCurve.StartPoint, thisCurve.Radius, thisCurve.CurveSense == CurveHSense.Right ? ArcSense.Clockwise : ArcSense.CounterClockwise);

            // The arc must land within 0.0025 of the next start point; a radius that does not
            // match the chord or the sense fails here.
            if (arc.EndPoint.GetDistance(nextCurve.StartPoint) > 0.0025)
            {
                errorMsg = string.Format(TortaTixStringTable.EndPointNoMatchNextCurve, index +1, arc.EndPoint.GetDistance(nextCurve.StartPoint));
                return false;
            }

            // The stored arc is changed only after every check has passed, so a failed validation
            // leaves the element's previous arc values in place.
            thisCurve.Arc.Sense = arc.Sense;
            thisCurve.Arc.Center = arc.Center;
			thisCurve.Arc.StartAngle = arc.StartAngle;
			thisCurve.Arc.EndAngle = arc.EndAngle;

            return true;
        }

        /// <summary>
        /// Valida os dados da espiral baseados na curva anterior e posterior
        /// </summary>
        /// <param name="index"></param>
        /// <param name="errorMsg"></param>
        /// <returns></returns>
        private bool ValidateSpiral(int index, ref string errorMsg)
        {   
            
            // For an outgoing spiral at index 0 there is no previous element, so the radius cannot
            // be borrowed from a preceding arc.
            CPCurveH previousCurve = index == 0 ? null : this[index - 1];
            CPCurveHSpiral thisCurve = (CPCurveHSpiral)this[index];
            CPCurveH nextCurve = this[index + 1];

            // The progressive gap is the spiral's length L, and the derivations below rely on the
            // clothoid relation A² = R·L.
            double helperLength = nextCurve.StartProgressive - thisCurve.StartProgressive;

            // With only A known, the radius comes from an adjoining arc that turns the same way
            // (the following arc for an incoming spiral, the preceding one for an outgoing
            // spiral); otherwise it comes from A²/L, so A = 100 with L = 50 gives R = 200.
            if (thisCurve.A != double.PositiveInfinity && thisCurve.R == double.PositiveInfinity)
            {
                if (thisCurve.CurveType == CurveHType.IncomingSpiral && nextCurve.CurveType == CurveHType.Circular && nextCurve.CurveSense == thisCurve.CurveSense)
                {
                    thisCurve.R = ((CPCurveHCircular)nextCurve).Radius;
                }
                else if (thisCurve.CurveType == CurveHType.OutgoingSpiral && previousCurve != null && previousCurve.CurveType == CurveHType.Circular && thisCurve.CurveSense == previousCurve.CurveSense)
                {
                    thisCurve.R = ((CPCurveHCircular)previousCurve).Radius;
                }
                else
                {
                    thisCurve.R = (thisCurve.A * thisCurve.A) / helperLength;
                }
            }
            else if (thisCurve.A == double.PositiveInfinity && thisCurve.R != double.PositiveInfinity)
            {
                thisCurve.A = Math.Sqrt(thisCurve.R * helperLength);
            }
            
            
            // When both are known nothing is derived here, and the length check below tests
            // whether they agree with each other.
            if (thisCurve.A == double.PositiveInfinity && thisCurve.R == double.PositiveInfinity)
            {
                errorMsg = string.Format(TortaTixStringTable.RadiusOrParmeterNeeded, index + 1);
                return false;
            }
            
            
            double newLength;

            //Calcula o novo comprimento com base no parâmetro e no raio da espiral
            newLength = (thisCurve.A * thisCurve.A) / thisCurve.R;

            ///Verifica se o novo comprimento é válido baseado na diferença de comprimentos obtida
            if (Math.Abs(helperLength - newLength) > 0.0025)
            {
                errorMsg = string.Format(TortaTixStringTable.DifferenceInLength, index+1, Math.Abs(helperLength - newLength));
                return false;
            }

            // The branch follows ClothoidType, not CurveType.
            if(thisCurve.ClothoidType == ClothoidType.Incoming)
            {
                // The clothoid is built forward from this start to the next start; curve sense
                // Left maps to ClothoidSense.Right here, whereas the outgoing branch keeps Left as
                // Left.
                CPClothoid clothoid = new CPClothoid(thisCurve.StartPoint, nextCurve.StartPoint, thisCurve.R, newLength, thisCurve.CurveSense == CurveHSense.Left ? ClothoidSense.Right : ClothoidSense.Left);

                //Verifica se o final do clotóide não coincide com a próxima curva
                if (clothoid.EndPoint.GetDistance(nextCurve.StartPoint) > 0.0025)
                {
                    errorMsg = string.Format(TortaTixStringTable.EndPointNoMatchNextCurve, index + 1, clothoid.EndPoint.GetDistance(nextCurve.StartPoint));
                    return false;
                }

                thisCurve.Clothoid.A = clothoid.A;
                thisCurve.Clothoid.R = clothoid.R;
                thisCurve.Clothoid.L = clothoid.L;
                thisCurve.Clothoid.StartPoint =  clothoid.StartPoint;
                thisCurve.Clothoid.Azimuth = clothoid.Azimuth;
                thisCurve.Clothoid.ClothoidSense = clothoid.ClothoidSense;
                thisCurve.Clothoid.ClothoidType = ClothoidType.Incoming;
                // The incoming azimuth is the clothoid's direction at its own start, which is this
                // element's start.
                thisCurve.IncomingAzimuth = new CPAzimuth(clothoid.Azimuth);
            }
            else
            {
                //Cria um clotóide ao inverso para ser utilizado como clotóide de saída
                CPClothoid clothoid = new CPClothoid(nextCurve.StartPoint, thisCurve.StartPoint, thisCurve.R, newLength, thisCurve.CurveSense == CurveHSense.Left ? ClothoidSense.Left : ClothoidSense.Right);

                // Because the clothoid runs backwards, its end point is compared with this
                // element's start point rather than the next element's.
                if (clothoid.EndPoint.GetDistance(thisCurve.StartPoint) > 0.0025)
                {
                    errorMsg = string.Format(TortaTixStringTable.EndPointNoMatchNextCurve, index + 1, clothoid.EndPoint.GetDistance(thisCurve.StartPoint));
                    return false;
                }

                thisCurve.Clothoid.A = clothoid.A;
                thisCurve.Clothoid.R = clothoid.R;
                thisCurve.Clothoid.L = clothoid.L;
                thisCurve.Clothoid.StartPoint = clothoid.StartPoint;
                // The stored azimuth is the reversed clothoid's output direction, which sits at
                // this element's start point.
                thisCurve.Clothoid.Azimuth = clothoid.OutputAzimuth;
                thisCurve.Clothoid.ClothoidSense = clothoid.ClothoidSense;
                thisCurve.Clothoid.ClothoidType = ClothoidType.Outgoing;
                // The clothoid was traced against the direction of travel, so its output azimuth
                // is reversed through CounterAzimuth to give the direction of travel at the start.
                thisCurve.IncomingAzimuth = clothoid.OutputAzimuth.CounterAzimuth();
            }

            return true;
        }


        /// <summary>
        /// Valida os dados da espiral baseados na curva anterior e posterior
        /// </summary>
        /// <param name="index"></param>
        /// <param name="errorMsg"></param>
        /// <returns></returns>
        private bool ValidateMiddleSpiral(int index, ref string errorMsg)
        {
            CPCurveH previousCurve = index == 0 ? null : this[index - 1];
            CPCurveHSpiral spiral = (CPCurveHSpiral)this[index];
            CPCurveH nextCurve = this[index + 1];
            // The progressive gap is the length of the middle spiral that the stations demand.
            double helperLength = nextCurve.StartProgressive - spiral.StartProgressive; 


            // A middle spiral links two arcs, so it cannot be first or sit next to anything other
            // than a circular element.
            if (previousCurve == null || previousCurve.CurveType != CurveHType.Circular || nextCurve.CurveType != CurveHType.Circular)
            {
                errorMsg = string.Format(TortaTixStringTable.MiddleSpiralMustInBetween, index + 1);
                return false;
            }

            if (previousCurve.CurveSense != nextCurve.CurveSense)
            {
                errorMsg = string.Format(TortaTixStringTable.MustHaveSameSense, index + 1);
                return false;
            }

            // Unlike the outer spirals, a middle spiral cannot derive A from its neighbours.
            if (spiral.A == double.PositiveInfinity)
            {
                errorMsg = string.Format(TortaTixStringTable.MiddleSpiralParameterMissing, index + 1);
                return false;
            }

            // The following arc is validated early so its radius is known before the radii are
            // compared; the preceding arc was already validated earlier in Validate's ordered
            // loop. Any failure here is reported with one message.
            if(!ValidateCircular(index + 1, ref errorMsg))
            {
                errorMsg = string.Format(TortaTixStringTable.UnableToDetermineRadius, index + 1);
                return false;
            }

            CPCurveHCircular previousCircular = (CPCurveHCircular)previousCurve;
            CPCurveHCircular nextCircular = (CPCurveHCircular)nextCurve;

            // Equal radii are rejected at 4 decimals because the spiral length A²/R_small −
            // A²/R_large would then be zero.
            if (CPMath.Fix(previousCircular.Radius , 4) == CPMath.Fix(nextCircular.Radius, 4))
            {
                errorMsg = string.Format(TortaTixStringTable.RadiusMustNotBeEqual, index + 1);
                return false;
            }

            double newLength;
            double Rcalc;
            //Define se o clotóide será de entrada ou saída
            if (previousCircular.Radius > nextCircular.Radius)
            {
                spiral.ClothoidType = ClothoidType.Incoming;
                spiral.R = nextCircular.Radius;

                // Rcalc is the full clothoid length from zero curvature down to the smaller
                // radius, and newLength is the length down to the larger radius; the middle spiral
                // is the stretch between them.
                Rcalc = (spiral.A * spiral.A) / nextCircular.Radius;
                newLength = (spiral.A * spiral.A) / previousCircular.Radius;
            }
            else
            {
                spiral.ClothoidType = ClothoidType.Outgoing;
                spiral.R = previousCircular.Radius;

                Rcalc = (spiral.A * spiral.A) / previousCircular.Radius;
                newLength = (spiral.A * spiral.A) / nextCircular.Radius;
            }


            ///Verifica se o novo comprimento é válido baseado na diferença de comprimentos obtida
            if (Math.Abs(helperLength - Rcalc + newLength) > 0.0025)
            {
                errorMsg = string.Format(TortaTixStringTable.DifferenceInLength, index + 1, Math.Abs(helperLength - Rcalc + newLength));
                return false;
            }

            //Cria o clotóide de ligação
            CPClothoid clothoid = CPClothoid.CreateMiddleClothoid(spiral.StartPoint, previousCircular.OutgoingAzimuth, spiral.ClothoidType, spiral.CurveSense == CurveHSense.Right ? ClothoidSense.Left : ClothoidSense.Right, spiral.R, spiral.A , newLength);

            spiral.Clothoid.A = clothoid.A ;
            spiral.Clothoid.L = clothoid.L ;
            spiral.Clothoid.R = clothoid.R ;
            // L1 and L2 come from CreateMiddleClothoid; SearchCircularSpiralCircular later reads
            // L1 to recover the start or end radius.
            spiral.Clothoid.L1 = clothoid.L1 ;
            spiral.Clothoid.L2 = clothoid.L2 ;
            spiral.Clothoid.ClothoidType = clothoid.ClothoidType ;
            spiral.Clothoid.ClothoidSense = clothoid.ClothoidSense;
            spiral.Clothoid.Azimuth = clothoid.Azimuth ;
            spiral.Clothoid.StartPoint = clothoid.StartPoint ;   


            return true;
        }


        /// <summary>
        /// Calcula os estacas de um trecho de uma Lista de Curvas Horizontais 
        /// </summary>
        /// <param name="stakeout"></param>
        /// <param name="startProgressive"></param>
        /// <param name="endProgressive"></param>
        /// <param name="interval"></param>
        /// <param name="addHorizontalNotables"></param>
        /// <param name="stakeType"></param>
        /// <returns></returns>
        public bool CalculateStakes(CPStakeout stakeout, double startProgressive, double endProgressive, double interval, bool addHorizontalNotables, CPStakeType stakeType, ref string errorMsg, bool fromSubdivision = false)
        {
            // PositiveInfinity for either bound means the alignment's own start or end; the end is
            // the last element's start plus its length.
            if (startProgressive == double.PositiveInfinity)
                startProgressive = this[0].StartProgressive;

            if (endProgressive == double.PositiveInfinity)
                endProgressive = this[Count - 1].StartProgressive + this[Count - 1].Length;

            // Progressives are fixed to the stakeout precision so that equality tests such as
            // progressive == curveStart can match despite floating error.
            double progressive = CPMath.Fix(startProgressive, CPConstants.DOUBLE_PRECISION_STAKEOUT);

            CPStakeType horizontalNotable = null;

            // A single notable stake type is created and shared by every notable stake added in
            // this call.
            if (addHorizontalNotables)
                horizontalNotable = stakeout.AddStakeType(StakeType.NotableHorizontal, Guid.Empty);

            /*
             * Este flag é utilizado para fazer com que o primeiro estaqueamento seja feito de acordo com o valor do intervalo 
             * apenas, para isso ele é setado com true para permitir a primeira definição de estaqueamento e logo depois é 
             * definido como false para permitir realizar o arredondamento no segundo estaqueamento onde se pretende acertar o valor
             * baseado no intervalo. 
             */
            bool flagFirstStake = true;

            for (int i = 0; i < this.Count; i++)
            {
                CPCurveH curveH = this[i];

                // Elements that end at or before the requested start are skipped.
                if (CPMath.Fix(curveH.StartProgressive + curveH.Length, CPConstants.DOUBLE_PRECISION_STAKEOUT) <= startProgressive)
                    continue;

                double curveStart = CPMath.Fix(curveH.StartProgressive, CPConstants.DOUBLE_PRECISION_STAKEOUT);
                double curveEnd = CPMath.Fix(curveH.StartProgressive + curveH.Length, CPConstants.DOUBLE_PRECISION_STAKEOUT);

                // Stakes cover [curveStart, curveEnd) up to endProgressive, so a stake exactly at
                // a curve's end is produced by the next element, as that element's start.
                while (progressive < curveEnd && progressive <= endProgressive)
                {
                    /// Verifica se a estaca já foi criada. Em caso positivo recupera a estaca
                    CPStake stake = stakeout.GetStake(progressive);

                    /// Caso não exista, calcula as coordenadas da estaca e adiciona ao esboço de estaqueamento
                    if (stake == null)
                    {
                        double x = double.PositiveInfinity;
                        double y = double.PositiveInfinity;
                        double az = double.PositiveInfinity;

                        // CalculateXY takes the distance measured from the element's own start,
                        // not the alignment progressive.
                        if (curveH.CalculateXY(CPMath.Fix(progressive - curveStart, CPConstants.DOUBLE_PRECISION_STAKEOUT), ref x, ref y, ref az) != CPStatus.OK)
                        {
                            errorMsg = string.Format(TortaTixStringTable.StakeCalulationError, i + 1);
                            return false;
                        }

                        // The new stake is created with no type; the requested type is added just
                        // below for both new and reused stakes.
                        stake = new CPStake(new CPPoint3D(x, y), new CPAzimuth(az), progressive, null);
                        stake.CurveH = curveH;
                        stakeout.InsertStake(stake);
                    }

                    stake.AddStakeType(stakeType);                    


                    /// Caso o parâmetro addHorizontalNotables seja true adiciona as estacas notáveis
                    if (progressive == curveStart)
                    {
                        if (addHorizontalNotables)
                        {
                            stake.AddStakeType(horizontalNotable);
                            stake.Description = curveH.StartPointName;
                        }
                            
                    }

                    if (flagFirstStake == true && fromSubdivision == false)
                    {
                        // The first step snaps to the next multiple of the interval: a start of
                        // 1013.4 with an interval of 20 leaves a remainder of 13.4, so the next
                        // stake is 1020. A start already on a multiple advances a whole interval.
                        var intervalCalc = CPMath.Fix(progressive % interval, CPConstants.DOUBLE_PRECISION_STAKEOUT);

                        progressive = progressive + CPMath.Fix(interval - intervalCalc, CPConstants.DOUBLE_PRECISION_STAKEOUT);

                        flagFirstStake = false;
                    }
                    else
                    {
                        // When fromSubdivision is true every step is a plain interval counted from
                        // the start, with no snapping.
                        progressive += CPMath.Fix(interval, CPConstants.DOUBLE_PRECISION_STAKEOUT);
                    }
                }

                // True only when stepping ran past the element end; when endProgressive stopped
                // the loop inside the element, no end notable is added.
                if (progressive >= curveEnd)
                {
                    if (addHorizontalNotables)
                    {
                        // An EndPoint has no end of its own to mark.
                        if (curveH.CurveType != CurveHType.EndPoint)
                        {
                            double xfinal = double.PositiveInfinity;
                            double yfinal = double.PositiveInfinity;
                            double azfinal = double.PositiveInfinity;

                            if (curveH.CalculateXY(CPMath.Fix(curveEnd - curveStart, CPConstants.DOUBLE_PRECISION_STAKEOUT), ref xfinal, ref yfinal, ref azfinal) != CPStatus.OK)
                            {
                                errorMsg = string.Format(TortaTixStringTable.StakeCalulationError, i + 1);
                                return false;
                            }

                            // A computed end within 0.0015 of the element's stored end point is
                            // snapped to it, so adjoining elements share the same coordinates.
                            if(new CPPoint3D(xfinal, yfinal).GetDistance(curveH.EndPoint) < 0.0015)
                            {
                                xfinal = curveH.EndPoint.X;
                                yfinal = curveH.EndPoint.Y;
                            }

                            CPStake stakeFinal = stakeout.GetStake(curveEnd);

                            if (stakeFinal == null)
                            {
                                // Only a new end stake receives the requested type; a stake reused
                                // from GetStake gets just the notable type.
                                stakeFinal = new CPStake(new CPPoint3D(xfinal, yfinal), new CPAzimuth(azfinal), curveEnd, stakeType);
                                stakeFinal.CurveH = curveH;
                            }
                                

                            stakeFinal.AddStakeType(horizontalNotable);

                            if (i == this.Count - 1)
                            {
                                stakeFinal.Description = curveH.StartPointName;
                            }
                            else
                            {
                                // The end of element i is the start of element i + 1, so it
                                // carries that element's start name; the last element falls back
                                // to its own.
                                stakeFinal.Description = this[i +1].StartPointName;
                            }

                            stakeout.AddStake(stakeFinal);
                        }
                    }
                }
            }

            return true;
        }


        /// <summary>
        /// Calcula uma estaca do alinhamento horizontal
        /// </summary>
        /// <param name="progressive"></param>
        /// <returns></returns>
        public CPStake CalculateStake(double progressive)
        {
            // Rounds the progressive the same way as CalculateStakes, so the two agree at element
            // boundaries.
            progressive = CPMath.Fix(progressive, CPConstants.DOUBLE_PRECISION_STAKEOUT);

            for(int i = 0; i < this.Count; i++)
            {
                CPCurveH curveH = this[i];

                double curveEnd = CPMath.Fix(curveH.StartProgressive + curveH.Length, CPConstants.DOUBLE_PRECISION_STAKEOUT);

                // Both bounds are inclusive, so a progressive exactly on a boundary goes first to
                // the earlier element; if CalculateXY fails there, the next element that also
                // covers it is tried.
                if (progressive >= CPMath.Fix(curveH.StartProgressive, CPConstants.DOUBLE_PRECISION_STAKEOUT) && progressive <= curveEnd)
                {
                    double x = double.PositiveInfinity;
                    double y = double.PositiveInfinity;
                    double az = double.PositiveInfinity;

                    if (curveH.CalculateXY(CPMath.Fix(progressive - curveH.StartProgressive, CPConstants.DOUBLE_PRECISION_STAKEOUT), ref x, ref y, ref az) == CPStatus.OK)
                    {


                        // The stake is not attached to any stakeout; it carries only the computed
                        // position, azimuth, progressive and element.
                        CPStake stake = new CPStake((CPStakeout)null);
                        stake.Position = new CPPoint3D(x, y);
                        stake.Azimuth = new CPAzimuth(az);
                        stake.Progressive = progressive;
                        stake.CurveH = curveH;

                        return stake;
                    }
                }
            }

            // Returns null when no element covers the progressive or every covering element failed
            // to compute.
            return null;
        }

        /// <summary>
        /// Calcula os PIHs de acordo com a lista de curvas
        /// </summary>
        /// <returns></returns>
        public CPPhiCollection CalculatePhi(ref string errorMsg)
        {
            // Each intersection point is named with its position in this collection at the time it
            // is added.
            CPPhiCollection phiCollection = new CPPhiCollection(this.HAlignment);

            CPCurveH thisCurve, previousCurve = null;            

            for (int i = 0; i < Count; i++)
            {
                // j keeps the first index of a group, while the Search methods may move i forward
                // over the elements they absorb.
                int j = i;
                
                thisCurve = this[i];

                // True only on the first pass, so the alignment's start always gets a point of its
                // own, in addition to whatever the first element's type adds below.
                if (phiCollection.Count == 0)
                {
                    CPPhiPoint newPih = new CPPhiPoint(thisCurve.StartPoint, HAlignment, string.Format( TortaTixStringTable.PHI_0, phiCollection.Count));
                    phiCollection.Add(newPih);
                    newPih.StartProgressive = thisCurve.StartProgressive;
                    newPih.EndProgressive = thisCurve.StartProgressive;
                }

                switch(thisCurve.CurveType)
                {
                    ////////////////////////////////////////////////////////////////////
                    /// TANGENTE
                    ////////////////////////////////////////////////////////////////////
                    case CurveHType.Tangent:

                        // A tangent following a tangent marks a change of direction with no curve,
                        // so its start becomes a point; it is not linked back through Pih, and
                        // point lookups find it by position instead.
                        if (previousCurve != null && previousCurve.CurveType == CurveHType.Tangent)
                        {
                            CPPhiPoint tangentPih = new CPPhiPoint(thisCurve.StartPoint, HAlignment, string.Format(TortaTixStringTable.PHI_0, phiCollection.Count));
                            phiCollection.Add(tangentPih);
                            tangentPih.StartProgressive = thisCurve.StartProgressive;
                            tangentPih.EndProgressive = thisCurve.StartProgressive;
                        }

                        break;

                    ////////////////////////////////////////////////////////////////////
                    /// ENDPOINT
                    ////////////////////////////////////////////////////////////////////
                    case CurveHType.EndPoint:

                        CPPhiPoint pih = new CPPhiPoint(thisCurve.StartPoint, HAlignment, string.Format(TortaTixStringTable.PHI_0, phiCollection.Count));
                        phiCollection.Add(pih);
                        // The end point is linked back to its element, unlike the tangent points.
                        this[j].Pih = pih;

                        pih.StartProgressive = thisCurve.StartProgressive;
                        pih.EndProgressive = thisCurve.StartProgressive;

                        break;

                    ////////////////////////////////////////////////////////////////////
                    /// CIRCULAR
                    ////////////////////////////////////////////////////////////////////
                    case CurveHType.Circular:

                        // After this call i is the last element of the group; every element from j
                        // to i gets this phi, and the for loop then steps past the group.
                        CPPhi circular = SearchCircularPattern(ref i);
                        circular.Name = string.Format(TortaTixStringTable.PHI_0, phiCollection.Count);
                        phiCollection.Add(circular);

                        for (int k = j; k <= i; k++)
                            this[k].Pih = circular;

                        circular.StartProgressive = this[j].StartProgressive;
                        // The group runs from the start of its first element to the end of its
                        // last one.
                        circular.EndProgressive = this[i].StartProgressive + this[i].Length;
                        
                        break;

                    ////////////////////////////////////////////////////////////////////
                    /// INCOMING SPIRAL
                    ////////////////////////////////////////////////////////////////////
                    case CurveHType.IncomingSpiral:

                        // Same handling as the circular case, starting from an incoming spiral.
                        CPPhi spiral = SearchSpiralPattern(ref i);
                        spiral.Name = string.Format(TortaTixStringTable.PHI_0, phiCollection.Count);
                        phiCollection.Add(spiral);

                        for (int k = j; k <= i; k++)
                            this[k].Pih = spiral;

                        spiral.StartProgressive = this[j].StartProgressive;
                        spiral.EndProgressive = this[i].StartProgressive + this[i].Length;

                        break;

                    ////////////////////////////////////////////////////////////////////
                    /// OUTGOING SPIRAL
                    ////////////////////////////////////////////////////////////////////
                    case CurveHType.OutgoingSpiral:

                        // An outgoing spiral reached here was not absorbed by a preceding pattern,
                        // so it gets a phi on its own and j equals i.
                        CPPhiSpiral outgoingSpiral = new CPPhiSpiral(PihType.OutgoingSpiral, (CPCurveHSpiral)thisCurve, HAlignment);
                        outgoingSpiral.Name = string.Format(TortaTixStringTable.PHI_0, phiCollection.Count);
                        phiCollection.Add(outgoingSpiral);

                        for (int k = j; k <= i; k++)
                            this[k].Pih = outgoingSpiral;

                        outgoingSpiral.StartProgressive = this[j].StartProgressive;
                        outgoingSpiral.EndProgressive = this[i].StartProgressive + this[i].Length;

                        break;


                    ////////////////////////////////////////////////////////////////////
                    /// MIDDLE SPIRAL
                    ////////////////////////////////////////////////////////////////////
                    case CurveHType.MiddleSpiral:

                        // A middle spiral is valid only inside a circular pattern that absorbs it;
                        // meeting one directly aborts the whole calculation and returns null.
                        errorMsg = TortaTixStringTable.ErrorCurve + " " + thisCurve.StartPointName + TortaTixStringTable.MiddleSpiralMustInBetween1;
                        return null;
                }

                // After a group this holds the group's first element, which is enough because only
                // a Tangent type is tested.
                previousCurve = thisCurve;
            }

            return phiCollection;
        }


        /// <summary>
        /// Procura os padrões circulares HorizontalCurve padão identificado:Circular ou Compound Circular
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        private CPPhi SearchCircularPattern(ref int index)
        {
            // index enters on a circular element and comes back on the last element the returned
            // phi covers.
            CPCurveHCircular thisCurve = (CPCurveHCircular)this[index];
            CPCurveH nextCurve = (index + 1 >= this.Count) ? null : this[index + 1];


            /// Verifica se o próximo elemento:
            ///  * não é nulo (não é o último elemento da coleção de curvas horizontais)
            ///  * Pertence ao mesmo pih
            ///  * Possui o mesmo sentido
            if (nextCurve != null && 
                thisCurve.CurveSense == nextCurve.CurveSense && 
                CPMath.Fix(thisCurve.OutgoingAzimuth.Radian, 4) == CPMath.Fix(nextCurve.IncomingAzimuth.Radian, 4))
            {
                /// Verifica se a próxima curva é do tipo Circular
                if(nextCurve.CurveType == CurveHType.Circular)
                {
                    // Two arcs that turn the same way with matching azimuths form a compound curve
                    // unless their central angles add up to π at 5 decimals; 1.2 + 1.9416 rad is
                    // treated as π and not grouped.
                    CPCurveHCircular nextCircular = (CPCurveHCircular)nextCurve;
                    /// Verifica se os azimutes de entrada e saída do mesmo sentido de rotação somados são
                    /// maiores que +-180°, sendo que caso sejam de rotação distintas os ângulos devem ser 
                    /// subtraídos
                    if (Math.Round(Math.Abs((thisCurve.CentralAngle.Radian + nextCircular.CentralAngle.Radian) - Math.PI), 5) > 0)
                    {
                        // Consumes the second arc.
                        index++;
                        return new CPPhiCompoundCircular(thisCurve, nextCircular, HAlignment);
                    }
                }
                else if (nextCurve.CurveType == CurveHType.OutgoingSpiral)
                {
                    CPCurveHSpiral nextSpiral = (CPCurveHSpiral)nextCurve;

                    // An arc followed by an outgoing spiral is grouped as a transition only when
                    // the spiral's R matches the arc radius at 4 decimals.
                    if (CPMath.Fix(thisCurve.Radius, 4) == CPMath.Fix(nextSpiral.R, 4))
                    {
                        index++;
                        // A transition with no incoming spiral: only the arc and its outgoing
                        // spiral, consuming two elements.
                        return new CPPhiTransition(null, thisCurve, nextSpiral, HAlignment);
                    }
                }
                else if (nextCurve.CurveType == CurveHType.MiddleSpiral)
                {   
                    // A match covers the arc, the middle spiral and the following arc, hence the
                    // step of two.
                    CPPhi phiNext = SearchCircularSpiralCircular(index);

                    if (phiNext != null)
                    {
                        index += 2;

                        return phiNext;
                    }
                    
                }
            }            


            // Fallback when nothing follows or nothing matches: a simple arc with index unchanged.
            return new CPPhiCircular(thisCurve, HAlignment);
        }


        /// <summary>
        /// Procura um padrão do tipo: circular+espiral de transição+circular onde os raios do clotóide são os próprios raios
        /// das curvas circulares
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        private CPPhi SearchCircularSpiralCircular(int index)
        {
            // Leaves index unchanged; the caller advances it when a phi is returned.
            CPCurveHCircular thisCurve = (CPCurveHCircular)this[index];
            CPCurveHSpiral middleClothoid = (CPCurveHSpiral)this[index + 1];
            CPCurveH nextCurve = (index + 2 >= this.Count) ? null : this[index + 2];
            
            //Verifica se a próxima curva é circular, e se tem o mesmo sentido e azimute de entrada/saída válido 
            if(nextCurve == null || nextCurve.CurveType != CurveHType.Circular || thisCurve.CurveSense != nextCurve.CurveSense || 
                CPMath.Fix(middleClothoid.OutgoingAzimuth.Radian , 4) != CPMath.Fix(nextCurve.IncomingAzimuth.Radian , 4))
                return null;

            CPCurveHCircular nextCircular = (CPCurveHCircular)nextCurve;
            double startRadius, endRadius;

            //Calcula os raios inicial e final do clotóide
            if (middleClothoid.ClothoidType == ClothoidType.Incoming)
            {
                startRadius = (middleClothoid.A * middleClothoid.A) / middleClothoid.L1;
                endRadius = middleClothoid.R;
            }
            else
            {
                startRadius = middleClothoid.R;
                endRadius = (middleClothoid.A * middleClothoid.A) / middleClothoid.L1;
            }

            //Verifica se os raios do clotóide são os próprios raios das curvas circulares
            if (CPMath.Fix(thisCurve.Radius, 4) == CPMath.Fix(startRadius, 4) && CPMath.Fix(endRadius, 4) == CPMath.Fix(nextCircular.Radius, 4))
                return new CPPhiRoundedSpiral(null, thisCurve, middleClothoid, nextCircular, null, HAlignment);

            return null;
        }

        /// <summary>
        /// Procura os padrões espirais HorizontalCurve padão identificado:spiral
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        private CPPhi SearchSpiralPattern(ref int index)
        {
            // index enters on an incoming spiral.
            CPCurveHSpiral thisCurve = (CPCurveHSpiral)this[index];
            CPCurveH nextCurve = (index + 1 >= this.Count) ? null : this[index + 1];


            /// Verifica se o próximo elemento:
            ///  * não é nulo (não é o último elemento da coleção de curvas horizontais)
            ///  * Pertence ao mesmo pih
            ///  * Possui o mesmo sentido
            if (nextCurve != null &&
                thisCurve.CurveSense == nextCurve.CurveSense &&
                CPMath.Fix(thisCurve.OutgoingAzimuth.Radian, 4) == CPMath.Fix(nextCurve.IncomingAzimuth.Radian, 4))
            {
                /// Verifica se a próxima curva é do tipo OutgoingSpiral
                if (nextCurve.CurveType == CurveHType.OutgoingSpiral)
                {
                    CPCurveHSpiral nextSpiral = (CPCurveHSpiral)nextCurve;

                    // An incoming spiral that runs straight into a matching outgoing spiral, with
                    // no arc between, forms a vertex spiral covering two elements.
                    if (CPMath.Fix(thisCurve.EndRadius, 4) == CPMath.Fix(nextSpiral.StartRadius, 4))
                    {
                        index++;
                        return new CPPhiVertexSpiral(thisCurve, nextSpiral, HAlignment);
                    }
                }
                else if (nextCurve.CurveType == CurveHType.Circular)
                {
                    CPCurveHCircular nextCircular = (CPCurveHCircular)nextCurve;

                    // When the arc's radius matches the spiral's R, the longer patterns are
                    // searched, and that search advances index itself.
                    if (CPMath.Fix(nextCircular.Radius, 4) == CPMath.Fix(thisCurve.R, 4))
                    {
                        CPPhi nextPhi = SearchSpiralCircularPattern(ref index);

                        return nextPhi;
                    }
                }
            }


            // Fallback: the incoming spiral alone, index unchanged.
            return new CPPhiSpiral(PihType.IncomingSpiral, thisCurve, HAlignment);
        }


        private CPPhi SearchSpiralCircularPattern(ref int index)
        {
            // Relies on the caller's checks: index is an incoming spiral and index + 1 is an arc
            // with a matching radius.
            CPCurveHSpiral thisCurve = (CPCurveHSpiral)this[index];
            CPCurveHCircular nextCircular = (CPCurveHCircular)this[index + 1];
            CPCurveH nextCurve = (index + 2 >= this.Count) ? null : this[index + 2];

            /// Verifica se o próximo elemento:            
            ///  * Tem o mesmo sentido
            ///  * Pertence ao mesmo pih
            ///  * Possui o mesmo sentido
            if (nextCurve != null &&
                nextCircular.CurveSense == nextCurve.CurveSense &&
                CPMath.Fix(nextCircular.OutgoingAzimuth.Radian, 4) == CPMath.Fix(nextCurve.IncomingAzimuth.Radian, 4))
            {
                /// Verifica se a próxima curva é do tipo OutgoingSpiral
                if (nextCurve.CurveType == CurveHType.OutgoingSpiral)
                {
                    CPCurveHSpiral nextSpiral = (CPCurveHSpiral)nextCurve;

                    // Spiral, arc, spiral: a full transition of three elements.
                    if (CPMath.Fix(nextCircular.Radius, 4) == CPMath.Fix(nextSpiral.R, 4))
                    {
                        index += 2;
                        return new CPPhiTransition(thisCurve, nextCircular, nextSpiral, HAlignment);
                    }
                }
                else if (nextCurve.CurveType == CurveHType.Circular)
                {
                    CPCurveHCircular nextCircular2 = (CPCurveHCircular)nextCurve;

                    // Spiral, arc, arc needs a closing outgoing spiral at index + 3 to be grouped;
                    // the radii of the two arcs are not compared here.
                    nextCurve = index + 3 >= this.Count ? null : this[index + 3];

                    /// Verifica se o próximo elemento:
                    ///  * o curvetype do próximo elemento é do tipo CurveHType.OutgoingSpiral
                    ///  * Tem o mesmo sentido
                    ///  * Pertence ao mesmo pih
                    ///  * Possui o mesmo sentido
                    if (nextCurve != null && nextCurve.CurveType == CurveHType.OutgoingSpiral &&
                        nextCurve.CurveSense == nextCircular2.CurveSense &&
                        CPMath.Fix(nextCircular2.OutgoingAzimuth.Radian, 4) == CPMath.Fix(nextCurve.IncomingAzimuth.Radian, 4))
                    {
                        CPCurveHSpiral nextSpiral2 = (CPCurveHSpiral)nextCurve;

                        if (CPMath.Fix(nextCircular2.Radius, 4) == CPMath.Fix(nextSpiral2.R, 4))
                        {
                            index += 3;
                            // The null middle spiral marks two arcs joined directly; the group
                            // covers four elements.
                            return new CPPhiRoundedSpiral(thisCurve, nextCircular, null, nextCircular2, nextSpiral2, HAlignment);
                        }
                    }
                }
                else if (nextCurve.CurveType == CurveHType.MiddleSpiral)
                {
                    CPCurveHSpiral nextSpiral = (CPCurveHSpiral)nextCurve;

                    // The middle spiral must start at the first arc's radius and, below, end at
                    // the second arc's radius.
                    if (CPMath.Fix(nextCircular.Radius, 4) == CPMath.Fix(nextSpiral.StartRadius, 4))
                    {
                        // Limitar o próximo elemento de análise 
                        // para quando o indice + 3 seja um elemento válido da lista geral de curvas em horizontal
                        nextCurve = index + 3 >= this.Count ? null : this[index + 3];

                        if (nextCurve != null && nextCurve.CurveType == CurveHType.Circular && nextCurve.CurveSense == nextSpiral.CurveSense &&
                            CPMath.Fix(nextSpiral.OutgoingAzimuth.Radian, 4) == CPMath.Fix(nextCurve.IncomingAzimuth.Radian, 4))
                        {
                            CPCurveHCircular nextCircular2 = (CPCurveHCircular)nextCurve;

                            if (CPMath.Fix(nextCircular2.Radius, 4) == CPMath.Fix(nextSpiral.EndRadius, 4))
                            {
                                nextCurve = index + 4 >= this.Count ? null : this[index + 4];

                                if (nextCurve != null && nextCurve.CurveType == CurveHType.OutgoingSpiral && nextCurve.CurveSense == nextCircular2.CurveSense &&
                                    CPMath.Fix(nextCircular2.OutgoingAzimuth.Radian, 4) == CPMath.Fix(nextCurve.IncomingAzimuth.Radian, 4))
                                {
                                    CPCurveHSpiral nextSpiral2 = (CPCurveHSpiral)nextCurve;

                                    if (CPMath.Fix(nextSpiral2.R, 4) == CPMath.Fix(nextCircular2.Radius, 4))
                                    {

                                        // Spiral, arc, middle spiral, arc, spiral: five elements.
                                        index += 4;
                                        return new CPPhiRoundedSpiral(thisCurve, nextCircular, nextSpiral, nextCircular2, nextSpiral2, HAlignment);
                                    }
                                }

                                // Without a matching closing spiral the group stops after the
                                // second arc, covering four elements.
                                index += 3;
                                return new CPPhiRoundedSpiral(thisCurve, nextCircular, nextSpiral, nextCircular2, null, HAlignment);
                            }
                        }
                    }
                }


            }

            // Fallback: the incoming spiral and its arc alone, covering two elements.
            index += 1;
            return new CPPhiTransition(thisCurve, nextCircular, null, HAlignment);
        }


        /// <summary>
        /// Renomeia os pontos de início de acordo com seu respectivo CurveType
        /// </summary>
        public void RenameStartPoints()
        {
            for(int i = 0; i < this.Count; i++)
            {
                CPCurveH thisCurve = this[i];

                // The first element and any EndPoint are always points; numbers are 1-based
                // positions in the list.
                if (i == 0 || thisCurve.CurveType == CurveHType.EndPoint )
                {
                    thisCurve.StartPointName = "PIH" + (i + 1);
                    continue;
                }
                else
                {
                    CPCurveH prevCurve = this[i - 1];

                    // Middle spirals are named like incoming or outgoing spirals according to
                    // their ClothoidType.
                    bool prevIsMiddle = prevCurve.CurveType == CurveHType.MiddleSpiral && ((CPCurveHSpiral)prevCurve).ClothoidType== ClothoidType.Incoming;
                    bool prevIsMiddleOutgoing = prevCurve.CurveType == CurveHType.MiddleSpiral && ((CPCurveHSpiral)prevCurve).ClothoidType== ClothoidType.Outgoing;
                    bool thisIsMiddle = thisCurve.CurveType == CurveHType.MiddleSpiral && ((CPCurveHSpiral)thisCurve).ClothoidType== ClothoidType.Incoming;
                    bool thisIsMiddleOutgoing = thisCurve.CurveType == CurveHType.MiddleSpiral && ((CPCurveHSpiral)thisCurve).ClothoidType== ClothoidType.Outgoing;
                    
                    ///Verifica o tipo da curva anterior
                    if(prevCurve.CurveType == CurveHType.Tangent)
                    {
                        //Verifica o tipo da curva atual
                        if(thisCurve.CurveType == CurveHType.Tangent)
                            thisCurve.StartPointName = "PIH" + (i + 1);
                        else if(thisCurve.CurveType == CurveHType.Circular)
                            thisCurve.StartPointName = "PC" + (i + 1);
                        else if(thisCurve.CurveType == CurveHType.IncomingSpiral || thisIsMiddle)
                            thisCurve.StartPointName = "TE" + (i + 1);
                        else if (thisCurve.CurveType == CurveHType.OutgoingSpiral || thisIsMiddleOutgoing)
                            thisCurve.StartPointName = "TS" + (i + 1);
                    }
                    else if(prevCurve.CurveType == CurveHType.Circular)
                    {
                        //Verifica o tipo da curva atual
                        if(thisCurve.CurveType == CurveHType.Tangent)
                            thisCurve.StartPointName = "PT" + (i + 1);
                        else if(thisCurve.CurveType == CurveHType.Circular)
                        {
                            // Two adjoining arcs are named by whether they turn the same way.
                            if(prevCurve.CurveSense == thisCurve.CurveSense)
                                thisCurve.StartPointName = "PCC" + (i + 1);
                            else
                                thisCurve.StartPointName = "PCR" + (i + 1);
                        }
                        else if(thisCurve.CurveType == CurveHType.IncomingSpiral || thisIsMiddle)
                        {
                            if(prevCurve.CurveSense == thisCurve.CurveSense)
                                thisCurve.StartPointName = "CE" + (i + 1);
                            else
                                thisCurve.StartPointName = "PTER" + (i + 1);
                        }
                        else if(thisCurve.CurveType == CurveHType.OutgoingSpiral || thisIsMiddleOutgoing)
                            thisCurve.StartPointName = "CE" + (i + 1);
                    }
                    else if(prevCurve.CurveType == CurveHType.IncomingSpiral || prevIsMiddle)
                    {
                        //Verifica o tipo da curva atual
                        if(thisCurve.CurveType == CurveHType.Tangent)
                            thisCurve.StartPointName = "ST" + (i + 1);
                        else if(thisCurve.CurveType == CurveHType.Circular)
                            thisCurve.StartPointName = "EC" + (i + 1);
                        else if(thisCurve.CurveType == CurveHType.OutgoingSpiral || thisIsMiddleOutgoing)
                            thisCurve.StartPointName = "EE" + (i + 1);
                        else if(thisCurve.CurveType == CurveHType.IncomingSpiral || thisIsMiddle)
                            thisCurve.StartPointName = "EE" + (i + 1);
                    }
                    else if(prevCurve.CurveType == CurveHType.OutgoingSpiral || prevIsMiddleOutgoing)
                    {
                        //Verifica o tipo da curva atual
                        if(thisCurve.CurveType == CurveHType.Tangent)
                        {
                            // A zero-length outgoing spiral is named as if the arc met the tangent
                            // directly.
                            if (((CPCurveHSpiral)prevCurve).Length > 0)
                                thisCurve.StartPointName = "ET" + (i + 1);
                            else
                                thisCurve.StartPointName = "PT" + (i + 1);
                        }
                        else if(thisCurve.CurveType == CurveHType.Circular)
                        {
                            // A previous element that matches no branch, such as an EndPoint,
                            // leaves the current name unchanged.
                            if(prevCurve.CurveSense == thisCurve.CurveSense)
                                thisCurve.StartPointName = "EPCC" + (i + 1);
                            else
                                thisCurve.StartPointName = "EPCR" + (i + 1);
                        }
                        else if(thisCurve.CurveType == CurveHType.IncomingSpiral || thisIsMiddle)
                        {
                            if(prevCurve.CurveSense == thisCurve.CurveSense)
                                thisCurve.StartPointName = "PEC" + (i + 1);
                            else
                                thisCurve.StartPointName = "PER" + (i + 1);
                        }
                        else if(thisCurve.CurveType == CurveHType.OutgoingSpiral || thisIsMiddleOutgoing)
                            thisCurve.StartPointName = "EE" + (i + 1);
                    }
                }
            }
        }

        /// <summary>
        /// Verifica qual curva pertence ao PIH recebido como parâmetro e 
        /// cria outra coleção de curvas horizontais com as curva retornadas
        /// </summary>
        /// <param name="phi"></param>
        /// <returns></returns>
        public CPCurveHCollection FindCollectionByPih(CPPhi phi)
        {
            IEnumerable<CPCurveH> _curvesH = null;

            try
            {
                // Matches elements whose Pih was set by CalculatePhi.
                _curvesH = this.Where((CPCurveH curve) => { return curve.Pih == phi; });
            }
            catch (System.Exception ex)
            {
                // An exception is shown in a message box and the method goes on to return null.
                System.Windows.Forms.MessageBox.Show(ex.Message, "CPCurveHCollection - FindCollectionByPih()");
            }
            
            if(_curvesH != null)
            {
                if (_curvesH.Count() > 0) 
                {
                    // The subset has no alignment and holds the same element objects as this list,
                    // not copies.
                    CPCurveHCollection _curvesHCollection = new CPCurveHCollection();
                    _curvesHCollection.AddRange(_curvesH);
                    return _curvesHCollection;
                }
            }

            // Returns null rather than an empty collection when nothing matches, and the lookups
            // below test for that null.
            return null;

        }



        public CPCurveH FindTangentByStartPosition(CPPoint3D position)
        {          
            // Returns the first tangent whose start lies within 0.00015 of the position.
            return this.Where(p => (p.CurveType == CurveHType.Tangent && p.StartPoint.GetDistance(position) < 0.00015)).FirstOrDefault();
        }


        public CPCurveH GetFirstCurve(CPPhi phi)
        {
            CPCurveHCollection collection = FindCollectionByPih(phi);

            // First and last follow list order, which is station order once Validate has passed.
            if (collection != null)
                return collection[0];

            return null;
        }

        public CPCurveH GetLastCurve(CPPhi phi)
        {
            CPCurveHCollection collection = FindCollectionByPih(phi);

            if (collection != null)
                return collection[collection.Count - 1];

            return null;
        }


        public double GetInitialProgressive(CPPhi phi)
        {
            // Point phis are not linked to elements through Pih, so they are found by the tangent
            // that starts at their position.
            if (phi.PihType == PihType.Point)
            {
                CPCurveH curve = FindTangentByStartPosition(phi.Position);

                if (curve != null)
                    return ((CPCurveHTangent)curve).StartProgressive;
            }
            else
            {
                CPCurveHCollection _curvesHCollection = FindCollectionByPih(phi);

                if (_curvesHCollection != null)
                    return _curvesHCollection[0].StartProgressive;
            }

            // PositiveInfinity is the same marker for an unknown progressive used throughout this
            // class.
            return double.PositiveInfinity;
        }

        public double GetFinalProgressive(CPPhi phi)
        {
            if (phi.PihType == PihType.Point)
            {
                CPCurveH curve = FindTangentByStartPosition(phi.Position);

                // A point has no length, so its final progressive equals its initial one.
                if (curve != null)
                    return ((CPCurveHTangent)curve).StartProgressive;
            }
            else
            {
                CPCurveHCollection _curvesHCollection = FindCollectionByPih(phi);

                if (_curvesHCollection != null)
                    return _curvesHCollection[_curvesHCollection.Count -1].StartProgressive + _curvesHCollection[_curvesHCollection.Count - 1].Length;
            }

            return double.PositiveInfinity;            
        }


        public bool IsValid()
        {
            // An empty list counts as valid.
            foreach(CPCurveH curve in this)
            {
                if(curve.StartPoint == null || 
                    !curve.StartPoint.IsValid() || 
                    curve.EndPoint == null || 
                    !curve.EndPoint.IsValid() ||
                    double.IsNaN(curve.Length) || 
                    double.IsInfinity(curve.Length))
                {
                    return false;
                }

                // An EndPoint only needs its points and length; every other element also needs
                // both azimuths.
                if (curve.CurveType != CurveHType.EndPoint)
                {
                    if (curve.IncomingAzimuth == null || !curve.IncomingAzimuth.IsValid() || curve.OutgoingAzimuth == null || !curve.OutgoingAzimuth.IsValid())
                        return false;
                }
            }

            return true;
        }

  
        public void SerializeIn(BinaryReader binStream)
        {
            // Elements read here are appended to whatever the list already holds, and each is
            // created with the current HAlignment.
            int countChild = binStream.ReadInt32();
            CurveHType curveType;
            CPCurveH child;

            for (int i = 0; i < countChild; i++)
            {

                // The type tag chooses the concrete class, and each element then reads its own
                // data from the stream.
                curveType = (CurveHType)binStream.ReadInt32();
                child = null;

                switch (curveType)
                {
                    case CurveHType.Tangent:
                        child = new CPCurveHTangent(HAlignment);

                        break;

                    case CurveHType.Circular:
                        child = new CPCurveHCircular(HAlignment);
                        break;

                    case CurveHType.IncomingSpiral:
                    case CurveHType.MiddleSpiral:
                    case CurveHType.OutgoingSpiral:
                        // All three spiral kinds share one class and keep their kind through the
                        // curveType argument.
                        child = new CPCurveHSpiral(curveType, HAlignment);
                        break;

                    case CurveHType.EndPoint:
                        child = new CPCurveHEndPoint(HAlignment);
                        break;
                    default:
                        // An unknown tag stops reading; elements added before it stay in the list.
                        throw new Exception("CPCurveHCollection.SerializeIn: Not implemented for this type.");
                }
                child.SerializeIn(binStream);
                this.Add(child);
            }
        }

        public void SerializeOut(BinaryWriter binStream)
        {
            // The layout is the Int32 count, then for each element its Int32 type tag followed by
            // its own data, as SerializeIn reads it.
            binStream.Write(this.Count);
            foreach (CPCurveH item in this)
            {
                binStream.Write((Int32)item.CurveType);
                item.SerializeOut(binStream);
            }
        }
    }
}
