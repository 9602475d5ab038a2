/*
 * Six equality comparers decide when two mean readings describe the same observation, for LINQ or
 * hashed set operations over CPMeanAngularReading and CPMeanLinearReading. Angular comparers match
 * station, backsight and foresight names. Linear comparers match station and foresight. The Eqp
 * variants also require equal equipment serial numbers, and the Line variants also accept a
 * reading taken in the opposite direction. Each class exposes a shared instance through Default,
 * created on first use. Every GetHashCode returns that instance's hash, so all readings get the
 * same hash and only Equals decides a match.
 */
using SysaNix;
using System.Collections.Generic;

namespace TortaTix.Surveying
{
    public class SightedPointAngleEqpComparer : IEqualityComparer<CPMeanAngularReading>
    {
        /// <summary>
        /// Shared instance, created on the first read of Default and returned on every later read.
        /// </summary>
        private static SightedPointAngleEqpComparer sightedPointComparer;
        public static SightedPointAngleEqpComparer Default
        {
            get
            {
                if (sightedPointComparer == null)
                {
                    sightedPointComparer = new SightedPointAngleEqpComparer();
                }
                return sightedPointComparer;
            }
        }

        /// <summary>
        /// Both readings need a non-null Equipment, because its SerialNumber is read without a
        /// check. Names are compared with string ==, so matching is ordinal and case-sensitive.
        /// </summary>
        public bool Equals(CPMeanAngularReading x, CPMeanAngularReading y)
        {
            return x.StationName == y.StationName && x.BackSightName == y.BackSightName
                   && x.ForeSightName == y.ForeSightName && x.Equipment.SerialNumber == y.Equipment.SerialNumber;
        }

        /// <summary>
        /// Returns the same value for every reading. This keeps the hash consistent with Equals,
        /// but it puts all readings in one bucket, so a lookup compares against each stored item.
        /// </summary>
        public int GetHashCode(CPMeanAngularReading obj)
        {
            return Default.GetHashCode();
        }
    }

    public class SightedPointAngleComparer : IEqualityComparer<CPMeanAngularReading>
    {
        private static SightedPointAngleComparer sightedPointComparer;
        
        public static SightedPointAngleComparer Default
        {
            get
            {
                if (sightedPointComparer == null)
                {
                    sightedPointComparer = new SightedPointAngleComparer();
                }
                return sightedPointComparer;
            }
        }

        /// <summary>
        /// Uses the same name test as the equipment variant but never reads Equipment. Readings
        /// from different instruments, or with a null Equipment, can therefore match.
        /// </summary>
        public bool Equals(CPMeanAngularReading x, CPMeanAngularReading y)
        {
            return x.StationName == y.StationName && x.BackSightName == y.BackSightName 
                   && x.ForeSightName == y.ForeSightName ;
        }

        public int GetHashCode(CPMeanAngularReading obj)
        {
            return Default.GetHashCode();
        }
    }

    public class SightedPointLinearEqpComparer : IEqualityComparer<CPMeanLinearReading>
    {
        private static SightedPointLinearEqpComparer sightedPointComparer;
        public static SightedPointLinearEqpComparer Default
        {
            get
            {
                if (sightedPointComparer == null)
                {
                    sightedPointComparer = new SightedPointLinearEqpComparer();
                }
                return sightedPointComparer;
            }
        }

        /// <summary>
        /// Backsight is not compared. Two linear readings from the same station to the same
        /// foresight match whatever backsight they carry, as long as their serial numbers agree.
        /// </summary>
        public bool Equals(CPMeanLinearReading x, CPMeanLinearReading y)
        {
            return  x.StationName == y.StationName && x.ForeSightName == y.ForeSightName && x.Equipment.SerialNumber == y.Equipment.SerialNumber;
        }

        public int GetHashCode(CPMeanLinearReading obj)
        {
            return Default.GetHashCode();
        }
    }

    public class SightedPointLinearComparer : IEqualityComparer<CPMeanLinearReading>
    {
        private static SightedPointLinearComparer sightedPointComparer;
        public static SightedPointLinearComparer Default
        {
            get
            {
                if (sightedPointComparer == null)
                {
                    sightedPointComparer = new SightedPointLinearComparer();
                }
                return sightedPointComparer;
            }
        }

        public bool Equals(CPMeanLinearReading x, CPMeanLinearReading y)
        {
            // Matches on station and foresight alone, with no equipment check.
            return  x.StationName == y.StationName && x.ForeSightName == y.ForeSightName;
        }

        public int GetHashCode(CPMeanLinearReading obj)
        {
            return Default.GetHashCode();
        }
    }

    public class SightedLineEqpComparer : IEqualityComparer<CPMeanLinearReading>
    {
        private static SightedLineEqpComparer sightedPointComparer;
        public static SightedLineEqpComparer Default
        {
            get
            {
                if (sightedPointComparer == null)
                {
                    sightedPointComparer = new SightedLineEqpComparer();
                }
                return sightedPointComparer;
            }
        }

        public bool Equals(CPMeanLinearReading x, CPMeanLinearReading y)
        {
            // Matches either the same direction or the reversed one: station A to foresight B
            // equals station B to foresight A. In both cases the serial numbers must agree.
            return (x.StationName == y.StationName && x.ForeSightName == y.ForeSightName && x.Equipment.SerialNumber == y.Equipment.SerialNumber) ||
                   (y.ForeSightName == x.StationName && y.StationName == x.ForeSightName && y.Equipment.SerialNumber == x.Equipment.SerialNumber);
        }

        public int GetHashCode(CPMeanLinearReading obj)
        {
            return Default.GetHashCode();
        }
    }

    public class SightedLineComparer : IEqualityComparer<CPMeanLinearReading>
    {
        private static SightedLineComparer sightedPointComparer;
        
        public static SightedLineComparer Default
        {
            get
            {
                if (sightedPointComparer == null)
                {
                    sightedPointComparer = new SightedLineComparer();
                }
                return sightedPointComparer;
            }
        }

        public bool Equals(CPMeanLinearReading x, CPMeanLinearReading y)
        {
            // Matches on names only, in either direction. A constant hash fits this test, because
            // a hash built from the ordered names would differ for A to B and B to A.
            return ( x.StationName == y.StationName && x.ForeSightName == y.ForeSightName) ||
                   ( x.StationName == y.ForeSightName && x.ForeSightName == y.StationName);
        }

        public int GetHashCode(CPMeanLinearReading obj)
        {
            return Default.GetHashCode();
        }
    }
}
