/*
 * Ordered list of alignment vertices from which the alignment's curve list is laid out.
 * CalculateCurves walks each interior vertex with its two neighbours: the vertex's Calculate
 * produces its curves and tangent lengths, and the collection checks that adjacent tangents fit
 * between the vertices. It then adds the straight run before those curves and the curves
 * themselves, accumulating the progressive as it goes. A final straight run and an end-point
 * marker close the list. The HAlignment setter pushes the alignment onto every contained vertex,
 * and serialization writes a type code ahead of each vertex so reading can create the right
 * subclass.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using SysaNix;
using TortaTix.General;
using TortaTix.Point;
using TortaTix.BasicObjects;

namespace TortaTix.Roads.HorizontalAlignment
{
    public class CPPhiCollection : List<CPPhi>
    {
        #region Attributes
        private CPHAlignment hAlignment;
        #endregion

        #region Properties
        public CPHAlignment HAlignment
        {
            get { return hAlignment; }
            // Assigning rewrites the HAlignment of each vertex already in the list; this setter
            // does not reach vertices added afterwards.
            set
            {
                hAlignment = value;
                foreach (CPPhi phi in this)
                {
                    phi.HAlignment = hAlignment;
                }
            }
        }
        #endregion

        #region Methods
        #region Constructor & Destructor
        private CPPhiCollection() { }
        public CPPhiCollection(CPHAlignment alignment)
        {
            this.HAlignment = alignment;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Linear search; returns null when no vertex has that Guid.
        /// </summary>
        public CPPhi Get(Guid guid)
        {
            return this.Where(p => p.Guid == guid).FirstOrDefault();
        }
        /// <summary>
        /// The curve list is cleared before any check, so a failed run leaves it holding only what
        /// was added before the failure. Vertices must be processed in order, because the overlap
        /// test reads the previous vertex's OutgoingTangent as its own Calculate set it in the
        /// prior iteration.
        /// </summary>
        public bool CalculateCurves(double initialProgressive, ref string errorMessage)
        {
            HAlignment.Curves.Clear();
            if (initialProgressive == double.PositiveInfinity)
            {
                errorMessage = TortaTixStringTable.InvalidInitialStake;
                return false;
            }
            if (!this.IsValid(ref errorMessage)) return false;

            double currentProg = initialProgressive;

            // Only interior vertices are calculated; the first and last vertices serve as ends of
            // straight runs.
            for (int i = 1; i < this.Count - 1; i++)
            {
                CPPhi ph1 = this[i - 1];
                CPPhi ph2 = this[i];
                CPPhi ph3 = this[i + 1];
                CPCurveHCollection curves = ph2.Calculate(ph1, ph3, ref errorMessage);
                if (curves == null)
                {
                    string name = ph2.Name.Length == 0 ? TortaTixStringTable.EmptyName : ph2.Name;
                    // Prefixes the vertex's message with its list index and its name, or with the
                    // empty-name text when it has no name.
                    errorMessage = string.Format("PHI #{0} ({1}) - {2}", i, name, errorMessage);
                    return false;
                }

                double distPh1Ph2 = ph1.Position.GetDistance(ph2.Position);
                // Both tangents must fit on the segment between the two vertices; comparing at
                // three decimals absorbs tiny rounding differences. With a distance of 100,
                // tangents of 60 and 50 sum to 110 and fail.
                if (CPMath.Fix(ph1.OutgoingTangent + ph2.IncomingTangent, 3) > CPMath.Fix(distPh1Ph2, 3))
                {
                    string name1 = ph1.Name.Length == 0 ? TortaTixStringTable.EmptyName : ph1.Name;
                    string name2 = ph2.Name.Length == 0 ? TortaTixStringTable.EmptyName : ph2.Name;
                    errorMessage = string.Format(TortaTixStringTable.CurvesOverlapping, i, name1, i + 1, name2);
                    return false;
                }

                double distPh2Ph3 = ph2.Position.GetDistance(ph3.Position);
                // The next vertex has not been calculated yet, so only this vertex's outgoing
                // tangent is checked against that segment here. The full sum is tested in the next
                // iteration.
                if (CPMath.Fix(ph2.OutgoingTangent, 3) > CPMath.Fix(distPh2Ph3, 3))
                {
                    string name1 = ph3.Name.Length == 0 ? TortaTixStringTable.EmptyName : ph3.Name;
                    string name2 = ph2.Name.Length == 0 ? TortaTixStringTable.EmptyName : ph2.Name;
                    errorMessage = string.Format(TortaTixStringTable.CurvesOverlapping, i + 1, name2, i + 2, name1);
                    return false;
                }

                CPAzimuth azim = new CPAzimuth(ph1.Position, ph2.Position);
                // The straight run starts where the previous vertex's curves end, one outgoing
                // tangent past it, and stops one incoming tangent before this vertex.
                CPPoint3D tangentStart = new CPPoint3D(ph1.Position, (double)azim, ph1.OutgoingTangent);
                CPPoint3D tangentEnd = new CPPoint3D(ph2.Position, (double)azim.CounterAzimuth(), ph2.IncomingTangent);

                CPCurveHTangent tangent = new CPCurveHTangent(tangentStart.X, tangentStart.Y, tangentEnd.X, tangentEnd.Y, this.HAlignment);
                tangent.StartProgressive = currentProg;
                // Runs of 0.00015 or less are not added to the list, but their length still
                // advances the progressive.
                if (tangent.Length > 0.00015)
                {
                    HAlignment.Curves.Add(tangent);
                }
                currentProg += tangent.Length;
                // The vertex's start and end progressive values bracket its curves and are rounded
                // to three decimals, like the curve starts.
                ph2.StartProgressive = CPMath.Fix(currentProg, 3);
                foreach (CPCurveH curve in curves)
                {
                    curve.StartProgressive = CPMath.Fix(currentProg, 3);
                    curve.HAlignment = this.HAlignment;
                    HAlignment.Curves.Add(curve);
                    currentProg += curve.Length;
                }
                ph2.EndProgressive = CPMath.Fix(currentProg, 3);
            }

            // Closes the alignment with a straight run from the end of the last interior vertex's
            // curves to the final point. With exactly two vertices the loop never runs, so this
            // run starts from the first vertex, offset by its OutgoingTangent.
            CPAzimuth lastAzim = new CPAzimuth(this[Count - 2].Position, this[Count - 1].Position);
            CPPoint3D lastPoint1 = new CPPoint3D(this[this.Count - 2].Position, (double)lastAzim, this[this.Count - 2].OutgoingTangent);
            CPPoint3D lastPoint2 = new CPPoint3D(this[this.Count - 1].Position);
            CPCurveHTangent lastTangent = new CPCurveHTangent(lastPoint1.X, lastPoint1.Y, lastPoint2.X, lastPoint2.Y, this.HAlignment);
            lastTangent.StartProgressive = CPMath.Fix(currentProg, 3);
            HAlignment.Curves.Add(lastTangent);
            currentProg += lastTangent.Length;

            // The end marker carries the final progressive and the last vertex's name; the last
            // vertex's start and end progressive both take that same value.
            CPCurveHEndPoint lastPoint = new CPCurveHEndPoint(this.HAlignment);
            lastPoint.StartPoint = new CPPoint3D(lastPoint2);
            lastPoint.StartProgressive = CPMath.Fix(currentProg, 3);
            lastPoint.StartPointName = this[this.Count - 1].Name;
            lastPoint.Pih = this[this.Count - 1];
            this[this.Count - 1].StartProgressive = CPMath.Fix(currentProg, 3);
            this[this.Count - 1].EndProgressive = CPMath.Fix(currentProg, 3);
            this.HAlignment.Curves.Add(lastPoint);
            HAlignment.Curves.RenameStartPoints();
            return true;
        }
        /// <summary>
        /// Rejects fewer than two vertices, a first or last vertex that is not of Point type, and
        /// any coordinate equal to positive infinity. It also rejects any interior non-Point vertex
        /// that lies on one line with its two neighbours, since it would have no deflection to fit
        /// a curve into.
        /// </summary>
        private bool IsValid(ref string errorMessage)
        {

            if (this.Count < 2)
            {
                errorMessage = TortaTixStringTable.TwoPIsRequired;
                return false;
            }
            if (this[0].PihType != PihType.Point || this[this.Count - 1].PihType != PihType.Point)
            {
                errorMessage = TortaTixStringTable.FirstLastMustBePoint;
                return false;
            }
            for (int i = 0; i < this.Count; i++)
            {
                CPPhi phi = this[i];
                if (phi.X == double.PositiveInfinity || phi.Y == double.PositiveInfinity)
                {
                    errorMessage = string.Format(TortaTixStringTable.CoordinatesRequired, phi.Name);
                    return false;
                }
                if (i > 0 && i < this.Count - 1 && phi.PihType != PihType.Point)
                {
                    CPPhi ph1 = this[i - 1];
                    CPPhi ph2 = this[i + 1];
                    if (CPMath.Side(ph1.X, ph1.Y, phi.X, phi.Y, ph2.X, ph2.Y) == PointPosition.Aligned)
                    {
                        errorMessage = string.Format(TortaTixStringTable.PhisAligned, phi.Name);
                        return false;
                    }
                }
            }
            return true;
        }
        #endregion

        #region Serialization
        /// <summary>
        /// Appends to the current contents rather than replacing them. Each entry begins with the
        /// type code that SerializeOut writes, which is used only to choose the class. The vertex
        /// then reads its own data, which includes the type again. Each new vertex is built with
        /// this collection's alignment.
        /// </summary>
        public void SerializeIn(BinaryReader binStream)
        {
            int phiCount = binStream.ReadInt32();
            for (int i = 0; i < phiCount; i++)
            {
                PihType phiType = (PihType)binStream.ReadInt32();
                CPPhi phi = null;
                switch (phiType)
                {
                    case PihType.IncomingSpiral:
                    case PihType.OutgoingSpiral:
                        phi = new CPPhiSpiral(phiType, this.HAlignment);
                        break;
                    case PihType.CompoundCircular:
                        phi = new CPPhiCompoundCircular(this.HAlignment);
                        break;
                    case PihType.ECCE:
                    case PihType.CompoundRounded:
                        phi = new CPPhiRoundedSpiral(phiType, this.HAlignment);
                        break;
                    case PihType.ECE:
                    case PihType.ECEBacking:
                    case PihType.ECEParameter:
                        phi = new CPPhiTransition(phiType, this.HAlignment);
                        break;
                    case PihType.EE:
                        phi = new CPPhiVertexSpiral(this.HAlignment);
                        break;
                    case PihType.Point:
                        phi = new CPPhiPoint(this.HAlignment);
                        break;
                    case PihType.Circular:
                        phi = new CPPhiCircular(this.HAlignment);
                        break;
                    default:
                        throw new Exception("CPPhiCollection.SerializeIn: Not implemented for this type.");
                }
                phi.SerializeIn(binStream);
                this.Add(phi);
            }

        }
        public void SerializeOut(BinaryWriter binStream)
        {
            // The count and the per-vertex type codes must stay in step with what SerializeIn
            // reads.
            binStream.Write(this.Count);
            foreach (CPPhi phi in this)
            {
                binStream.Write((int)phi.PihType);
                phi.SerializeOut(binStream);
            }
        }
        #endregion
        #endregion
    }
}
