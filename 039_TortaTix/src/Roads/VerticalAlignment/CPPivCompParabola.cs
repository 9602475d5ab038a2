/*
 * Models a PIV joined by a compound vertical curve: two parabolas, with horizontal lengths L1
 * before the PIV and L2 after it, meeting at the PIV's station. Calculate is called from
 * CPPivCollection.Calculate with the neighbouring PIVs. It derives both gradients, the junction
 * point and the gradient the two parabolas share there, and returns the two curves in order. A
 * further constructor rebuilds the PIV from two existing parabolas.
 */
using System.IO;
using TortaTix.Point;
using TortaTix.General;
using TortaTix.BasicObjects;


namespace TortaTix.Roads.VerticalAlignment
{
    public class CPPivCompParabola : CPPiv
    {
      #region Properties

      public double L1 { get; set; }
		public double L2 { get; set; }

        #endregion

        #region Constructors
        public CPPivCompParabola(CPVAlignment alignment)
            : base(PivType.CompoundParabola, alignment)
        {
            // PositiveInfinity means unset; CPPivCollection.IsValid rejects this PIV while either
            // length is still infinite.
            L1 = double.PositiveInfinity;
            L2 = double.PositiveInfinity;
        }
        public CPPivCompParabola(double station, double elevation, double length1
            , double length2, CPVAlignment alignment)
            : base(PivType.CompoundParabola, station, elevation, alignment)
        {
            L1 = length1;
            L2 = length2;
        }
        public CPPivCompParabola(CPPivCompParabola piv)
            : base(piv)
        {
            L1 = piv.L1;
            L2 = piv.L2;
        }
        /// <summary>
        /// Locates the PIV where the first parabola's incoming tangent through its start meets the
        /// second parabola's outgoing tangent through its end, and takes both horizontal lengths.
        /// With an unset gradient, the position falls back to the first start or to (0,0), and L1
        /// and L2 stay unassigned.
        /// </summary>
        public CPPivCompParabola(CPCurveVParabola initialParabola, CPCurveVParabola endParabola
            , CPVAlignment alignment)
            : base(PivType.CompoundParabola, alignment)
        {
            IncomingGradient = initialParabola.IncomingGradient;
            OutgoingGradient = endParabola.OutgoingGradient;

            double station = 0;
            double elevation = 0;
             if (IncomingGradient == double.PositiveInfinity || OutgoingGradient == double.PositiveInfinity)
             {
                 if (initialParabola.StartStation != double.PositiveInfinity && initialParabola.StartElevation != double.PositiveInfinity)
                 {
                     station = initialParabola.StartStation;
                     elevation = initialParabola.StartElevation;
                 }
                 this.position = new CPPoint3D(station, elevation);
                 return;
             }
            double initialCAngle = CPGeomUtil.RampToAzimuth(IncomingGradient);
            double endCAngle = CPGeomUtil.RampToAzimuth(OutgoingGradient);
            
            CPIntersections.LinexLineIntersection(  initialParabola.StartStation, initialParabola.StartElevation
                , initialCAngle, endParabola.EndStation, endParabola.EndElevation, endCAngle, ref station, ref elevation);
			position =new CPPoint3D( station, elevation);

            L1 = initialParabola.HorizontalLength;
            L2 = endParabola.HorizontalLength;
        }

        #endregion

        #region Methods

        public override CPCurveVCollection Calculate(CPPiv previousPiv, CPPiv nextPiv, ref string errorMsg)
		{
            
			IncomingGradient = (this.Elevation - previousPiv.Elevation) / (this.Station - previousPiv.Station);
			OutgoingGradient = (nextPiv.Elevation - this.Elevation) / (nextPiv.Station - this.Station);

			double l1Squared = L1 * L1;

			double df14 = IncomingGradient - OutgoingGradient;

			// ag is the drop of the junction below the PIV, L1·L2·(gIn−gOut)/(2(L1+L2)); for L1 =
			// 40, L2 = 60, gIn = 0.03 and gOut = −0.02 it is 0.6.
			double ag = L1 * L2 * df14 / (2 * (L1 + L2));

			double df11 = ag / (L1 * L1);

			// The first curve starts on the incoming tangent L1 before the PIV, which is 1.2 below
			// the PIV in the example.
			double pc_x = this.position.X - (L1 );
			double pc_y = this.position.Y + (( - 1 * L1) * IncomingGradient);

			double pt_x = this.position.X;
			// Because df11 is ag/L1², this reduces to the PIV elevation minus ag, so the junction
			// sits at the PIV station, 0.6 below it.
			double pt_y = (L1 * IncomingGradient) + pc_y - (l1Squared * df11);

			double ppc_y = this.position.Y + (L2 * OutgoingGradient);

			// df23 and df24 are the elevations at the midpoints of the two tangent legs. The slope
			// between them over (L1+L2)/2 is the gradient both parabolas share at the junction: 0
			// in the example, since both midpoints are 0.6 below the PIV.
			double df23 = pc_y + (IncomingGradient * (L1 / 2));
			double df24 = ppc_y - (OutgoingGradient * (L2 / 2));

			double g3 = (df24 - df23) / ((L1 / 2) + (L2 / 2));
			CPPoint3D point1 = new CPPoint3D(pc_x, pc_y);
			CPPoint3D point2 = new CPPoint3D(pt_x, pt_y);
            // The first parabola runs from gIn to g3 over L1 from the start, and the second from
            // g3 to gOut over L2 from the junction.
            CPParabola p1 = new CPParabola(point1,IncomingGradient,g3,ParabolaParamType.HorizontalLength,L1,null);
            CPParabola p2 = new CPParabola(point2, g3, OutgoingGradient, ParabolaParamType.HorizontalLength, L2, null);
            CPCurveVParabola curve1 = new CPCurveVParabola(point1, p1,VAlignment);
            CPCurveVParabola curve2 = new CPCurveVParabola(point2, p2, VAlignment);
            
            CPCurveVCollection result = new CPCurveVCollection(VAlignment);
            curve1.Piv = this;
            curve2.Piv = this;
            result.Add(curve1);
            result.Add(curve2);
            return result;

		}



        /// <summary>
        /// Adds nothing to the base text, so L1 and L2 are not shown.
        /// </summary>
        public override string ToString()
        {
            return base.ToString();
        }
        #endregion
        #region Serialization
        /// <summary>
        /// Base fields first, then L1 and L2 as doubles, the order SerializeOut writes them.
        /// </summary>
        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);
            L1 = binStream.ReadDouble();
            L2 = binStream.ReadDouble();
        }

        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);
            binStream.Write(L1);
            binStream.Write(L2);
        }
        #endregion
    };
}
