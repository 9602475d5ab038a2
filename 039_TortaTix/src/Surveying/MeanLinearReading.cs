/*
 * Collects repeated distance and height-difference observations between a station and a foresight
 * and reduces them to mean values with standard errors. Observations arrive through Add, which can
 * also add to running weighted sums. CalculateDistanceMean and CalculateDeltaElevationMean then
 * set HorizontalDistance, DeltaElevation and their errors. When no sample deviation can be
 * produced, they fall back to the weighted sums. Positive infinity marks a missing value in both
 * inputs and results. CPMeanLinearReadingCollection finds readings by station, foresight and
 * instrument, or by line in either direction.
 */
using TortaTix.Surveying.Configurations;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TortaTix.Surveying
{
    public class CPMeanLinearReading : CPLinearReading
    {
        /// <summary>
        /// Get or set horizontal distances arithmetic list.
        /// </summary>
        public List<double> HorizontalDistances { get; set; }

        /// <summary>
        /// Get or set vertical distances arithmetic list.
        /// </summary>
        public List<double> DeltaElevations { get; set; }
        /// <summary>
        /// Running sums fed by Add: the dividend adds up pnDistxDist and the divisor adds up
        /// pnDist, so their ratio is a weighted mean. Both start at zero.
        /// </summary>
        public double DistWeightedMeanDividend { get; set; }
        public double DistWeightedMeanDivisor { get; set; }
        public double DeltaWeightedMeanDividend { get; set; }
        public double DeltaWeightedMeanDivisor { get; set; }
        /// <summary>
        /// Backed by fields that start as empty lists, so these stay non-null unless a caller
        /// assigns null.
        /// </summary>
        public List<int> IdDistanciasHorizontais
        {
          get { return idDistanciasHorizontais; }
          set { idDistanciasHorizontais = value; }
        }
        public List<int> IdDesniveis
        {
          get { return idDesniveis; }
          set { idDesniveis = value; }
        }

        private List<int> idDesniveis = new List<int>();
        private List<int> idDistanciasHorizontais = new List<int>();

        /// <summary>
        /// Constructor method.
        /// </summary>
        /// <param name="occName">Occupied point name</param>
        /// <param name="fsName">Foresight point name</param>
        /// <param name="eqp">Equipment</param>
        public CPMeanLinearReading(string occName, string fsName, CPEquipment eqp) : base(occName, fsName, eqp)
        {
            // This overload starts the lists and weighted sums empty and does not assign
            // TypeOfSight.
            HorizontalDistances = new List<double>();
            DeltaElevations = new List<double>();
            DistWeightedMeanDividend = 0;
            DistWeightedMeanDivisor = 0;
            DeltaWeightedMeanDividend = 0;
            DeltaWeightedMeanDivisor = 0;
        }

        /// <summary>
        /// Constructor method.
        /// </summary>
        /// <param name="occName">Occupied point name</param>
        /// <param name="fsName">Foresight point name</param>
        /// <param name="eqp">Equipment</param>
        public CPMeanLinearReading(string occName, string fsName, CPEquipment eqp, SightType typeOfSight)
          : base(occName, fsName, eqp)
        {
          TypeOfSight = typeOfSight;
          HorizontalDistances = new List<double>();
          DeltaElevations = new List<double>();
          DistWeightedMeanDividend = 0;
          DistWeightedMeanDivisor = 0;
          DeltaWeightedMeanDividend = 0;
          DeltaWeightedMeanDivisor = 0;
        }

        /// <summary>
        /// Constructor method.
        /// </summary>
        /// <param name="occName">Occupied point name</param>
        /// <param name="fsName">Foresight point name</param>
        public CPMeanLinearReading(string occName, string fsName, SightType typeOfSight)
          : base(occName, fsName, null)
        {
          TypeOfSight = typeOfSight;
          HorizontalDistances = new List<double>();
          DeltaElevations = new List<double>();
          DistWeightedMeanDividend = 0;
          DistWeightedMeanDivisor = 0;
          DeltaWeightedMeanDividend = 0;
          DeltaWeightedMeanDivisor = 0;
        }

        /// <summary>
        /// Method that add distances and elevations do the lists.
        /// </summary>
        public void Add(double horizDistance, double deltaElev,
                        double pnDist = double.PositiveInfinity, double pnDistxDist = double.PositiveInfinity, 
                        double pnDelta = double.PositiveInfinity, double pnDeltaxDelta = double.PositiveInfinity)
        {
            // Positive infinity means "not supplied", so a call can add just a distance or just a
            // height difference. The weighted sums change only when the weight argument is
            // supplied. For example, pnDist 3 with pnDistxDist 42 adds 42 to the dividend and 3 to
            // the divisor.
            if (horizDistance != double.PositiveInfinity)
                this.HorizontalDistances.Add(horizDistance);
            if (deltaElev != double.PositiveInfinity)
                this.DeltaElevations.Add(deltaElev);
            if (pnDist != double.PositiveInfinity)
            {
                DistWeightedMeanDividend += pnDistxDist;
                DistWeightedMeanDivisor += pnDist;
            }
            if (pnDelta != double.PositiveInfinity)
            {
                DeltaWeightedMeanDividend += pnDeltaxDelta;
                DeltaWeightedMeanDivisor += pnDelta;
            }
        }

        /// <summary>
        /// Calculate horizontal distance mean.
        /// </summary>
        public void CalculateDistanceMean(CPParametersLSM LsmParam, bool weighted = false)
        {
            // Reset first, so a reading with no usable distances reports infinity rather than a
            // previous mean.
            HorizontalDistance = double.PositiveInfinity;
            double sum = 0.0;
            int count = 0;

            foreach (double aValue in HorizontalDistances)
            {
                double add = aValue;
                // Infinite entries are skipped and not counted, so they affect neither the sum nor
                // the divisor.
                if (add != double.PositiveInfinity)
                {
                    sum = sum + add;
                    count++;
                }
            }
            if (count > 0)
                HorizontalDistance = sum / count;

            // With a single value only the mean is updated, and DistanceStandardError keeps its
            // previous value.
            if (count > 1)
            {
                // Marked unknown until a sample deviation or a weighted error replaces it.
                DistanceStandardError = double.PositiveInfinity;
                // Without parameters, any count above one is enough. With parameters, at least
                // MinimumReadingForSD valid values are needed.
                if (LsmParam == null || count >= LsmParam.MinimumReadingForSD)
                {
                    double doubledSum = 0.0;
                    double sumOfSquares = 0.0;
                    foreach (double aValue in HorizontalDistances)
                    {
                        double dist = aValue;
                        if (dist != double.PositiveInfinity)
                        {
                            doubledSum = doubledSum + (dist * 2);
                            sumOfSquares = sumOfSquares + (dist * dist);
                        }

                    }
                    // n·m² − m·Σ2x + Σx² equals Σ(x−m)², so this is the sample variance. For 10
                    // and 12: m = 11, Σ2x = 44 and Σx² = 244, giving (242 − 484 + 244) / 1 = 2 and
                    // a standard error of about 1.414.
                    double variance = ((count * HorizontalDistance * HorizontalDistance) -
                                                    (HorizontalDistance * doubledSum) +
                                                    sumOfSquares) / (count - 1);
                    // Rounding can push a sum near zero slightly below zero. In that case the
                    // error stays infinite instead of taking the square root of a negative number.
                    DistanceStandardError = variance < 0 ? double.PositiveInfinity : System.Math.Sqrt(variance);
                }
                // Fallback when no sample deviation was produced. The weighted mean replaces the
                // arithmetic mean, and 1/√(sum of weights) becomes its error. Weights 1 and 3 on
                // distances 10 and 14 give 52 / 4 = 13 with an error of 0.5. This needs parameters
                // and a non-zero dividend.
                if (DistanceStandardError == double.PositiveInfinity && LsmParam != null &&
                   DistWeightedMeanDividend != 0)
                {
                    HorizontalDistance = DistWeightedMeanDividend / DistWeightedMeanDivisor;
                    DistanceStandardError = (1 / System.Math.Sqrt(DistWeightedMeanDivisor));
                }
            }
        }

        /// <summary>
        /// Calculate elevation distance mean.
        /// </summary>
        public void CalculateDeltaElevationMean(CPParametersLSM LsmParam, bool weighted = false)
        {
            // Follows CalculateDistanceMean step for step on DeltaElevations. It sets
            // DeltaElevation and DeltaElevStandardError and uses the Delta weighted sums for its
            // fallback.
            DeltaElevation = double.PositiveInfinity;
            double sum = 0.0;
            int count = 0;

            foreach (double aValue in DeltaElevations)
            {
                double add = aValue;
                if (add != double.PositiveInfinity)
                {
                    sum = sum + add;
                    count++;
                }
            }
            if (count > 0)
                DeltaElevation = sum / count;

            if (count > 1 )
            {
                DeltaElevStandardError = double.PositiveInfinity;
                if ( LsmParam == null || count >= LsmParam.MinimumReadingForSD)
                {
                    double doubledSum = 0.0;
                    double sumOfSquares = 0.0;
                    foreach (double aValue in DeltaElevations)
                    {
                        double delta = aValue;
                        if (delta != double.PositiveInfinity)
                        {
                            doubledSum = doubledSum + (delta * 2);
                            sumOfSquares = sumOfSquares + (delta * delta);
                        }
                    }
                    double variance= ((count * DeltaElevation * DeltaElevation) -
                                                    (DeltaElevation * doubledSum) +
                                                    sumOfSquares) / (count - 1);
                    DeltaElevStandardError = variance < 0 ? double.PositiveInfinity : System.Math.Sqrt(variance);
                }

                if (DeltaElevStandardError == double.PositiveInfinity && LsmParam != null &&
                   DeltaWeightedMeanDividend != 0)
                {
                    DeltaElevation = DeltaWeightedMeanDividend / DeltaWeightedMeanDivisor;
                    DeltaElevStandardError = (1 / System.Math.Sqrt(DeltaWeightedMeanDivisor));
                }
            }
        }
    }
    
    public class CPMeanLinearReadingCollection : List<CPMeanLinearReading>
    {
        /// <summary>
        /// Default constructor method.
        /// </summary>
        public CPMeanLinearReadingCollection() { }

        /// <summary>
        /// Finds a MeanLinear object in the collection.
        /// </summary>
        /// <param name="occName">Occupied point name</param>
        /// <param name="fsName">Foresight point name</param>
        /// <return>Returns the MeanLinear.</return>
        public CPMeanLinearReading Find(string occName, string fsName, CPEquipment eqp)
        {
            // Returns the first match in list order, or null. eqp and the Equipment of every
            // stored reading must be non-null, because serial numbers are read directly.
            return this.FirstOrDefault(m => m.StationName == occName &&
                                            m.ForeSightName == fsName &&
                                            m.Equipment.SerialNumber == eqp.SerialNumber);
        }

        /// <summary>
        /// Finds a MeanLinear object in the collection.
        /// </summary>
        /// <param name="occName">Occupied point name</param>
        /// <param name="fsName">Foresight point name</param>
        /// <return>Returns the MeanLinear.</return>
        public CPMeanLinearReading FindLine(string occName, string fsName)
        {
            // Ignores direction and equipment. It returns the first reading between the two points
            // taken from either end, or null when none exists.
            return this.FirstOrDefault(m => (m.StationName == occName && m.ForeSightName == fsName) ||
                                            (m.StationName == fsName && m.ForeSightName == occName));
        }
    }
}
