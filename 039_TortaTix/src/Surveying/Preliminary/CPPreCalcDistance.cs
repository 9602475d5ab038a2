/*
 * Holds one row of precomputed distance results between a station and a foresight, with every
 * value kept as text rather than as a number. It can be created empty, from given values or as a
 * copy of another row.
 */
using SysaNix;

namespace TortaTix.Surveying.Preliminary
{
    public class CPPreCalcDistance : CPObject
    {
        #region Construtores
        /// <summary>
        /// Names start empty and every value starts as "-" rather than null or an empty string.
        /// </summary>
        public CPPreCalcDistance() : base()
        {
            DistStation = "";
            DistForeSight = "";
            Distance = "-";                    
            DistPartialMean = "-";             
            DistDiffFromMean = "-";            
            DistBackForeSightMean = "-";       
            DistBackForeSightDiff = "-";       
            DistStdDeviation = "-";            
        }

        /// <summary>
        /// Takes the station and foresight first and the standard deviation last; the values are
        /// stored as given, with no parsing or checks.
        /// </summary>
        public CPPreCalcDistance(string station, string fore, string distance, string partialMean,
                                 string diffFromMean, string backForeSightMean, 
                                 string backForeSightDiff, string standardDeviation) : base()
        {
            Distance = distance;           
            DistStation = station;         
            DistForeSight = fore;          
            DistPartialMean = partialMean; 
            DistDiffFromMean = diffFromMean;       
            DistBackForeSightMean = backForeSightMean; 
            DistBackForeSightDiff = backForeSightDiff; 
            DistStdDeviation = standardDeviation;
        }

        /// <summary>
        /// Every property is a string, and strings are immutable, so the copy is fully independent
        /// of calc.
        /// </summary>
        public CPPreCalcDistance(CPPreCalcDistance calc) : base()
        {
            Distance = calc.Distance;
            DistStation = calc.DistStation;
            DistForeSight = calc.DistForeSight;
            DistPartialMean = calc.DistPartialMean;
            DistDiffFromMean = calc.DistDiffFromMean;
            DistBackForeSightMean = calc.DistBackForeSightMean;
            DistBackForeSightDiff = calc.DistBackForeSightDiff;
            DistStdDeviation = calc.DistStdDeviation;
        } 
        #endregion

        #region Propriedades, Atributos e Campos
        public string DistStation { get; set; }
        public string DistForeSight { get; set; }
        public string Distance { get; set; }
        public string DistPartialMean { get; set; }
        public string DistDiffFromMean { get; set; }
        public string DistBackForeSightMean { get; set; }
        public string DistBackForeSightDiff { get; set; }
        public string DistStdDeviation { get; set; }
        #endregion
    }
}
