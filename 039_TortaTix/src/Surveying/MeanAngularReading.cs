using TortaTix.Surveying.Configurations;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TortaTix.Surveying
{
    /// <summary>
    /// Mean of repeated horizontal angle readings in radians for one backsight, occupied and
    /// foresight triple, with a standard error taken from the spread of the readings or from an
    /// equipment or parameter value.
    /// </summary>
    public class CPMeanAngularReading : CPAngularReading
    {
        /// <summary>
        /// Get or set horizontal angles arithmetic list.
        /// </summary>
        public List<double> HorizontalAngles { get; set; }

        /// <summary>
        /// Default constructor method.
        /// </summary>
        public CPMeanAngularReading() 
        {
            HorizontalAngles = new List<double>();
        }

        /// <summary>
        /// Constructor method.
        /// </summary>
        /// <param name="bsName">Backsight name.</param>
        /// <param name="occName">Occupied point name</param>
        /// <param name="fsName">Foresight point name</param>
        /// <param name="eqp">Equipment</param>
        public CPMeanAngularReading(string bsName, string occName, string fsName, CPEquipment eqp)
            : base(bsName, occName, fsName, eqp) 
        {
            HorizontalAngles = new List<double>();
        }

        /// <summary>
        /// Constructor method.
        /// </summary>
        /// <param name="bsName">Backsight name.</param>
        /// <param name="occName">Occupied point name</param>
        /// <param name="fsName">Foresight point name</param>
        public CPMeanAngularReading(string bsName, string occName, string fsName)
            : base(bsName, occName, fsName, null)
        {
            HorizontalAngles = new List<double>();
        }
        
        /// <summary>
        /// Method that returns number of angles in list.
        /// </summary>
        public int ObservationsNumber()
        { return HorizontalAngles.Count; }
         
        /// <summary>
        /// Calculates arithmetic mean of angular observationss.
        /// </summary>
        public TortaTix.General.CPAngle CalculateArithmeticMean(CPParametersLSM LsmParam)
        {
            int count = ObservationsNumber();
            
            // With no readings the angle is set to positive infinity and returned as is, so
            // callers must test for infinity before using it.
            if (count == 0)
            {
                HorizontalAngle.Radian = double.PositiveInfinity;
                return HorizontalAngle;
            }
            
            // Calculating mean angular value.
            double sum = 0.0;
            foreach (double aValue in HorizontalAngles)
            {
                double add = (double)aValue;
                sum = sum + add;
            }
            HorizontalAngle.Radian = sum / count;

            if (count > 1)
            {
                // The sample standard deviation is computed only when there are at least two
                // readings and, if parameters are given, at least MinimumReadingForSD of them.
                if (LsmParam == null || count >= LsmParam.MinimumReadingForSD)
                {
                    double sum2 = 0;
                    double sum3 = 0;

                    foreach (double aValue in HorizontalAngles)
                    {
                        double angle = (double)aValue;
                        sum2 = sum2 + (angle * 2);
                        sum3 = sum3 + (angle * angle);
                    }
                    // This expands sum((a - m)^2) / (n - 1) as n*m^2 - m*2*sum(a) + sum(a^2).
                    // Readings 1.0, 1.2 and 1.4 give m = 1.2 and a numerator of 4.32 - 8.64 + 4.40
                    // = 0.08, so the result is sqrt(0.04) = 0.2.
                    StandardError = System.Math.Sqrt(((count * HorizontalAngle.Radian * HorizontalAngle.Radian) -
                                                             (HorizontalAngle.Radian * sum2) + sum3) / (count - 1));
                }
            }

            if (LsmParam != null)
            {
                double equipmentHorizAngleSD;
                // When UseEquipmentSD is set, Equipment must not be null, or this line throws.
                if (LsmParam.UseEquipmentSD)
                    equipmentHorizAngleSD = Equipment.GetHorizontalAngleSD();
                else
                    // Arc seconds to radians.
                    equipmentHorizAngleSD = LsmParam.HorizontalAngleSD * 4.84813681109536e-06;

                // The fallback applies only while StandardError is still infinity, meaning no
                // sample deviation was computed here. This relies on the base class starting it at
                // infinity.
                if (StandardError == double.PositiveInfinity)
                {
                    if (count > 1)
                        StandardError = (2 * equipmentHorizAngleSD) / System.Math.Sqrt(count);
                    else
                        StandardError = equipmentHorizAngleSD;
                }
            }
            
            return HorizontalAngle;
        }
    }
    
    public class CPMeanAngularReadingCollection : List<CPMeanAngularReading>
    {
        /// <summary>
        /// Default constructor method.
        /// </summary>
        public CPMeanAngularReadingCollection() { }

        /// <summary>
        /// Finds a MeanAngularReading object in the collection.
        /// </summary>
        /// <param name="bsName">Backsight name.</param>
        /// <param name="occName">Occupied point name</param>
        /// <param name="fsName">Foresight point name</param>
        /// <return>Returns the MeanAngularReading.</return>
        public CPMeanAngularReading Find(string bsName, string occName, string fsName, CPEquipment eqp)
        {
            // Every stored reading must have a non-null Equipment, and eqp must also be non-null,
            // or the comparison throws.
            return this.FirstOrDefault(m => m.BackSightName == bsName &&
                                            m.StationName == occName &&
                                            m.ForeSightName == fsName &&
                                            m.Equipment.SerialNumber == eqp.SerialNumber);
            
        }
        
        /// <summary>
        /// Finds a CPMeanAngularReading object in the collection.
        /// </summary>
        /// <param name="bsName">Backsight name.</param>
        /// <param name="occName">Occupied point name</param>
        /// <param name="fsName">Foresight point name</param>
        /// <return>Returns the CPMeanAngularReading.</return>
        public CPMeanAngularReading Find(string bsName, string occName, string fsName)
        {
            return this.FirstOrDefault(m => m.BackSightName == bsName &&
                                            m.StationName == occName &&
                                            m.ForeSightName == fsName);
        }
    }
}
