/*
 * Holds one forward intersection: a station, a backsight and a foresight, each copied when the
 * object is built, plus the equipment, which is shared by reference. The base object is always
 * created with GeometricType.Undefined.
 */
using TortaTix.General;

namespace TortaTix.Surveying.Intersections
{
    public class CPFwdIntersection : CPGeomObject
    {
        #region Construtores
        public CPFwdIntersection() : base(GeometricType.Undefined)
        { }

        public CPFwdIntersection(CPSurveyStation stat, CPSurveySightedPointTS backsight,
            CPSurveySightedPointTS foresight, CPEquipment eqp) : base(GeometricType.Undefined)
        {
            Station = new CPSurveyStation(stat);
            // The copied station's sighted points are replaced by an empty collection, so the
            // intersection keeps none of the original station's observations.
            Station.SightedPoints = new CPSurveySightedPointTSCollection();
            BackSightPoint = new CPSurveySightedPointTS(backsight);
            ForeSightPoint = new CPSurveySightedPointTS(foresight);
            Equipment = eqp;
        }

        /// <summary>
        /// Copy constructor; Equipment is carried over by reference.
        /// </summary>
        public CPFwdIntersection(CPFwdIntersection fwd) : base(GeometricType.Undefined)
        {
            Station = new CPSurveyStation(fwd.Station);
            BackSightPoint = new CPSurveySightedPointTS(fwd.BackSightPoint);
            ForeSightPoint = new CPSurveySightedPointTS(fwd.ForeSightPoint);
            Equipment = fwd.Equipment;
        }
        #endregion

        #region Propriedades, Atributos e Campos
        public CPSurveyStation Station { get; set; }
        public CPSurveySightedPointTS BackSightPoint { get; set; }
        public CPSurveySightedPointTS ForeSightPoint { get; set; }

        public CPEquipment Equipment { get; set; }
        #endregion
    }
}
