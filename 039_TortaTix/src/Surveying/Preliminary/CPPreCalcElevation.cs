/*
 * Holds one row of precomputed elevation-difference results between a station and a foresight,
 * each value kept as text. It can be created empty, from given values or as a copy of another row.
 */
using SysaNix;

namespace TortaTix.Surveying.Preliminary
{
    public class CPPreCalcElevation : CPObject
    {
        #region Construtores
        /// <summary>
        /// Names start empty and each value starts as "-" rather than null or an empty string.
        /// </summary>
        public CPPreCalcElevation() : base()
        {
            ElevDiffStation = "";
            ElevDiffForeSight = "";
            ElevDiff = "-";
            ElevDiffPartialMean = "-";
            ElevDiffDiffFromMean = "-";
            ElevDiffBackForeSightMean = "-";
            ElevDiffBackForeSightDiff = "-";
            ElevDiffStdDeviation = "-";

        }

        /// <summary>
        /// Parameters run station, foresight, difference, then the statistics, ending with the
        /// standard deviation; values are stored as given, with no parsing or checks.
        /// </summary>
        public CPPreCalcElevation(string station, string fore, string elevDiff, string partialMean,
                                  string diffFromMean, string backForeSightMean,
                                  string backForeSightDiff, string stdDeviation) : base()
        {
            ElevDiff = elevDiff;
            ElevDiffStation = station;
            ElevDiffForeSight = fore;
            ElevDiffPartialMean = partialMean;
            ElevDiffDiffFromMean = diffFromMean;
            ElevDiffBackForeSightMean = backForeSightMean;
            ElevDiffBackForeSightDiff = backForeSightDiff;
            ElevDiffStdDeviation = stdDeviation;

        }

        /// <summary>
        /// Every property is a string, and strings are immutable, so the copy stays independent of
        /// calc.
        /// </summary>
        public CPPreCalcElevation(CPPreCalcElevation calc) : base()
        {
            ElevDiff = calc.ElevDiff;
            ElevDiffStation = calc.ElevDiffStation;
            ElevDiffForeSight = calc.ElevDiffForeSight;
            ElevDiffPartialMean = calc.ElevDiffPartialMean;
            ElevDiffDiffFromMean = calc.ElevDiffDiffFromMean;
            ElevDiffBackForeSightMean = calc.ElevDiffBackForeSightMean;
            ElevDiffBackForeSightDiff = calc.ElevDiffBackForeSightDiff;
            ElevDiffStdDeviation = calc.ElevDiffStdDeviation;
        }
        #endregion

        #region Propriedades, Atributos e Campos
        public string ElevDiffStation { get; set; }
        public string ElevDiffForeSight { get; set; }
        public string ElevDiff { get; set; }
        public string ElevDiffPartialMean { get; set; }
        public string ElevDiffDiffFromMean { get; set; }
        public string ElevDiffBackForeSightMean { get; set; }
        public string ElevDiffBackForeSightDiff { get; set; }
        public string ElevDiffStdDeviation { get; set; }
        #endregion
    }
}
