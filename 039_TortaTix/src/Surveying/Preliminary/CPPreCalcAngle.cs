/*
 * Holds one row of precomputed angle data: the station, backsight and foresight names, the read
 * angle and its difference as CPAngle values, and the mean and standard deviation as text.
 */
using SysaNix;
using TortaTix.General;

namespace TortaTix.Surveying.Preliminary
{
    public class CPPreCalcAngle : CPObject 
    {
        #region Construtores
        /// <summary>
        /// Leaves every property at its default, so the strings are null here, not "-" as in the
        /// distance and elevation rows.
        /// </summary>
        public CPPreCalcAngle() : base()
        {
        }

        public CPPreCalcAngle(string station, string back, string fore, CPAngle readAngle,
            string meanAngle, CPAngle diffAngle, string angleStdDeviation) : base()
        {
            AngleStation = station;
            AngleBackSight = back;
            AngleForeSight = fore;
            ReadAngle = readAngle;
            MeanAngle = meanAngle;
            DiffAngle = diffAngle;
            AngleStdDeviation = angleStdDeviation;

        }

        /// <summary>
        /// Assigns each of the seven properties from calc as it stands.
        /// </summary>
        public CPPreCalcAngle(CPPreCalcAngle calc) : base()
        {
            AngleStation = calc.AngleStation;
            AngleBackSight = calc.AngleBackSight;
            AngleForeSight = calc.AngleForeSight;
            ReadAngle = calc.ReadAngle;
            MeanAngle = calc.MeanAngle;
            DiffAngle = calc.DiffAngle;
            AngleStdDeviation = calc.AngleStdDeviation;
        }
        #endregion

        #region Propriedades, Atributos e Campos
        public string AngleStation { get; set; }
        public string AngleBackSight { get; set; }
        public string AngleForeSight { get; set; }
        public CPAngle ReadAngle { get; set; }
        public string MeanAngle { get; set; }
        public CPAngle DiffAngle { get; set; }
        public string AngleStdDeviation { get; set; } 
        #endregion
    }
}
