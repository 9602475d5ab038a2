/*
 * Gathers shared constants: an infinite FAR sentinel with helpers to make and test it, finite
 * integer sentinels, and multiples of pi. It also holds imperial and metric conversion ratios,
 * angle scales in radians, coordinate index numbers, small tolerances in metres and two space-name
 * strings.
 */
using System;

namespace SysaNix 
{
    public static class CPConstants
    {
        public const double MAX_ANGLE_DEVIATION = 4.848136995860841e-06;
        public const Int32 DOUBLE_PRECISION = 4;
        public const Int32 DOUBLE_PRECISION_STAKEOUT = 3;
        public const double FAR = Double.PositiveInfinity;
        public const char DEFAULT_COMMENT_CHAR = '#';
        
        public const long LFAR = 9999999999L;
        public const long LIFAR = 999999999L;
        public const int IFAR = 999999;
        public const double ELEVATIONFAR = 0.0;

        /// <summary>
        /// Exact equality works because FAR is infinity itself; the finite sentinels LFAR, LIFAR,
        /// IFAR and ELEVATIONFAR are not recognised here.
        /// </summary>
        public static bool IsFar(double value)
        {
            return (value == Double.PositiveInfinity);
        }

        public static double GetFARValue()
        {
            return (Double.PositiveInfinity);
        }
        public const double PI = 3.1415926535897932384;
        /// <summary>
        /// MPI is PI/2, TPI is 3*PI/2 and DPI is 2*PI; for example, PI + MPI gives 4.712..., the
        /// TPI value.
        /// </summary>
        public const double MPI = 1.5707963267948966192;
        public const double TPI = 4.71238898038469;//margem positiva maior, positive bigger error margin
        public const double DPI = 6.2831853071795864769;

        public const Int32 INCHES_PER_FEET = 12;
        public const Int32 INCHES_PER_YARD = 36;
        /// <summary>
        /// 63360 equals 5280 feet times 12 inches, so the inch, foot and mile values agree.
        /// </summary>
        public const Int32 INCHES_PER_MILES = 63360;
        
        public const Int32 FEETS_PER_YARD = 3;
        public const Int32 FEETS_PER_MILE = 5280;

        public const Int32 YARDS_PER_MILE = 1760;
        
        public const Int32 SQYD_PER_SQMI = 3097600; //1760*1760
        /// <summary>
        /// 640 acres per square mile times 4840 square yards per acre gives 3097600, matching
        /// SQYD_PER_SQMI.
        /// </summary>
        public const Int32 ACRE_PER_SQMI = 640;
        public const Int32 SQYD_PER_ACRE = 4840;

        public const double MILLIMETERS_PER_INCHE = 25.4;
        public const double CENTIMETERSFORINCHE = 2.54;
        public const double METERSFORINCHE = 0.0254;
        public const double METERSFORFEET = 0.3048;
        public const double METERSFORYARD = 0.9144;
        public const double METERSFORMILE = 1609.344;
        public const double SQMFORSQFT = 0.09290304;
        public const double SQMFORSQYD = 0.8361273407936096;
        public const double SQMFORACRE = 4046.8564453125;
        public const double SQMFORSQMI = 2589988.0;
        public const double CUMFORCUIN =  0.00001638706453377381;
        public const double CUMFORCUFT = 0.02831684611737728;
        public const double CUMFORCUYS = 0.7645548582077026;


        public const double RADTODEGREE = 0.0174532925199432958;
        /// <summary>
        /// GR_IN_RAD is 2*PI/400, one grade in radians; SECONDTORAD is PI/648000, one arc second in
        /// radians.
        /// </summary>
        public const double GR_IN_RAD = 0.0157079632679489662;
        public const double SECONDTORAD = 0.000004848136811095360;

        public const Int32 COORDX_NUMBER = 0;
        public const Int32 COORDY_NUMBER = 1;
        public const Int32 COORDZ_NUMBER = 2;

        public const double ERRO_LIN_MAX = .0025; //erro aceitavel na medida linear = 2.5 mm
        public const double COMP_LIN_MIN = .00015; // menor comprimento de medida na haste do bastao
        public const double DIST_MIN = .0015; // distancia minima entre medidas = 1.5 mm

        public const string STR_MODEL_SPACE= "*Model_Space";
        public const string STR_PAPER_SPACE = "*Paper_Space";

		public const double MAX_AZIMUTH_ERROR = 0.00000062832;
    }
}
