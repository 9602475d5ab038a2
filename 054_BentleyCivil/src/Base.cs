/*
 * Collects shared constants, along with two helpers that move text between .NET strings and
 * zero-terminated single-byte arrays and a thin wrapper over the Windows LoadLibrary call. Most
 * constants are compile-time int codes grouped by the setting they select, while the angle
 * conversion factors are static readonly fields computed once at type initialisation from pi. The
 * two conversion helpers mirror each other: one appends a terminating zero byte, the other stops
 * reading at the first zero byte. Nothing here holds mutable state.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Bentley.Civil
{
    namespace BCSystem
    {
		namespace Base
		{
			public class Base		
			{
				// ---------------------------------------
				// 			CONSTANTS
				// ---------------------------------------
				// ---------------------------------------
				// BOOLEAN DEFINITIONS
				// ---------------------------------------
				public const int TRUE = 1;
				public const int FALSE = 0;
					
				/// <summary>
				/// These are static readonly rather than const because Math.Atan is not a constant
				/// expression. Static initializers run in textual order, so dc_pi must stay above
				/// every field that uses it; moved below, those fields would read it as 0.
				/// </summary>
				public static readonly double dc_pi      = 4*System.Math.Atan(1.0);
				public static readonly double dc_2pi     = 2*dc_pi;
				/// <summary>
				/// Multiplying radians by this gives degrees: pi times 180/pi gives 180.
				/// </summary>
				public static readonly double dc_180overpi = 180/dc_pi;
				public static readonly double dc_piover180 = dc_pi/180;
				public static readonly double dc_piover2  = dc_pi/2;
				public static readonly double dc_piover3  = dc_pi/3;
				public static readonly double dc_piover4  = dc_pi/4;
				public static readonly double dc_piover6  = dc_pi/6;
				/// <summary>
				/// One iang unit is 1/360000 of a degree here; for example 360000 units times
				/// pi/180/360000 gives pi/180, one degree in radians.
				/// </summary>
				public static readonly double dc_iang_to_rad = dc_pi/180/360000;
				/// <summary>
				/// Inverse of dc_iang_to_rad, since 6.48E7 equals 180 times 360000; pi radians
				/// times 6.48E7/pi gives 6.48E7 iang units, which is 180 degrees.
				/// </summary>
				public static readonly double dc_rad_to_iang = 6.48E7/dc_pi;
				/// <summary>
				/// Same magnitude as dc_iang_to_rad with the sign flipped, so a miang value
				/// converts to radians of the opposite sign.
				/// </summary>
				public static readonly double dc_miang_to_rad = (-1)*(dc_pi/180)/360000;
				// ---------------------------------------
				// FORMULAS USED FOR SPIRAL ALGORITHM
				// ---------------------------------------
				public const int BCMath_GEOPAKSPIRALFORMULA	=	1;
				public const int BCMath_GEOMACAOSPIRALFORMULA = 2;
				// ---------------------------------------
				// ROUNDING CONSTANTS
				// ---------------------------------------
				public const int BC_ROUND_UP = 1;
				public const int BC_ROUND_DOWN = 2;
				public const int BC_ROUND_NEAREST = 3;
				// ---------------------------------------
				// ALIGNMENT GET/SET DIRECTION STRING LENGTH
				// ---------------------------------------
				public const int BC_MAXDIRECTIONSTRINGLENGTH = 32;
				// ---------------------------------------
				// FILENAME STRING LENGTHS
				// ---------------------------------------
				public const int MAXFILELENGTH = 256;
				public const int MAXDIRLENGTH = 256;
				public const int MAXDEVICELENGTH = 256;
				public const int MAXNAMELENGTH = 256;
				public const int MAXEXTENSIONLENGTH = 256;
				// ---------------------------------------
				//		ENUMERATIONS FOR UNITS
				// ---------------------------------------
				//		Angle Format
				// ---------------------------------------
				public const int BC_ANGLE_FORMAT_D = 1;
				public const int BC_ANGLE_FORMAT_DM = 2;
				public const int BC_ANGLE_FORMAT_DMS = 3;
				public const int BC_ANGLE_FORMAT_GRADIAN = 4;
				public const int BC_ANGLE_FORMAT_RADIAN = 5;
				public const string BC_SYMBOL_MINUTE = "'";
				public const string BC_SYMBOL_SECOND = "\"";
				public const string BC_SYMBOL_DEGREE_DASH = "-";
				public const string BC_SYMBOL_DEGREE_CIRCLE = "°";
				public const string BC_SYMBOL_DEGREE_HAT = "^";
				// ---------------------------------------
				//		Direction Format
				// ---------------------------------------
				public const int BC_DIRECTION_FORMAT_CONVENTIONAL = 1;
				public const int BC_DIRECTION_FORMAT_AZIMUTH = 2;
				public const int BC_DIRECTION_FORMAT_BEARING = 3;
				public const int BC_DIRECTION_FORMAT_AZIMUTHORBEARING = 4;
				public const int BC_DIRECTION_FORMAT_SOUTH_AZIMUTH = 5;
				public const int BC_DIRECTION_FORMAT_NORTH_BEARING = 6;
				// ---------------------------------------
				//		Cardinal Direction
				// ---------------------------------------
				public const int BC_CARDINAL_NORTH = 1;
				public const int BC_CARDINAL_EAST = 2;
				public const int BC_CARDINAL_SOUTH = 3;
				public const int BC_CARDINAL_WEST = 4;
				// ---------------------------------------
				//		Station Format
				// ---------------------------------------
				public const int BC_STATION_FORMAT_PLUS_0	= 0;
				public const int BC_STATION_FORMAT_PLUS_2 = 2;
				public const int BC_STATION_FORMAT_PLUS_3 = 3;
				// ---------------------------------------
				//		Angle Options
				// ---------------------------------------
				public const int BC_ANGLEOPTIONS_TRUNCATION = 2;
				public const int BC_ANGLEOPTIONS_LEADINGZEROS = 4;
				public const int BC_ANGLEOPTIONS_ZEROTO2PI = 8;
				public const int BC_ANGLEOPTIONS_NODMSSPACES = 16;
				public const int BC_ANGLEOPTIONS_NOBEARINGSPACES = 32;
				public const int BC_ANGLEOPTIONS_LEADINGPLUS = 64;
				// ---------------------------------------
				//		Unit Angle
				// ---------------------------------------
				public const int BC_UNIT_ANGLE_DEGREE = 3;
				public const int BC_UNIT_ANGLE_GRADIAN = 4;
				public const int BC_UNIT_ANGLE_RADIANS = 5;
				// ---------------------------------------
				//		Unit Direction Mode
				// ---------------------------------------
				public const int BC_UNIT_DIRMODE_CONVENTIONAL = 1;
				public const int BC_UNIT_DIRMODE_AZIMUTH = 2;
				public const int BC_UNIT_DIRMODE_BEARING = 3;
				public const int BC_UNIT_DIRMODE_SOUTH_AZIMUTH = 5;
				public const int BC_UNIT_DIRMODE_NORTH_BEARING = 6;
				// ---------------------------------------
				//		Unit Curve Radius Style
				// ---------------------------------------
				public const int BC_UNIT_CURVERADIUS_RADIUS = 1;
				public const int BC_UNIT_CURVERADIUS_DEGREEARC = 2;
				public const int BC_UNIT_CURVERADIUS_DEGREECHORD = 3;
				// ---------------------------------------
				//		Unit Slope Type
				// ---------------------------------------
				public const int BC_UNIT_SLOPE_RUNRISE = 1;
				public const int BC_UNIT_SLOPE_RISERUN = 2;
				public const int BC_UNIT_SLOPE_PERCENT = 3;
				public const int BC_UNIT_SLOPE_DECIMAL = 4;
				public const int BC_UNIT_SLOPE_PERMILLE = 5;
				// ---------------------------------------
				//		Unit Station Series Format
				// ---------------------------------------
				public const int BC_STATIONSERIESFORMAT_NONE = 0;
				public const int BC_STATIONSERIESFORMAT_SSX_PXX = 1; 
				public const int BC_STATIONSERIESFORMAT_XXX_PXX = 2;
				public const int BC_STATIONSERIESFORMAT_XXXPXX = 3;
				public const int BC_STATIONSERIESFORMAT_XXXPXXPX = 4;
				public const int BC_STATIONSERIESFORMAT_XXXPXXPXX = 5; 
				public const int BC_STATIONSERIESFORMAT_XXXPXXPXXX = 6;
				public const int BC_STATIONSERIESFORMAT_XXXPXXPXXXX = 7;
				public const int BC_STATIONSERIESFORMAT_PXX = 8;
				public const int BC_STATIONSERIESFORMAT_PXXPX = 9;
				public const int BC_STATIONSERIESFORMAT_PXXPXX = 10;
				public const int BC_STATIONSERIESFORMAT_PXXPXXX = 11;
				public const int BC_STATIONSERIESFORMAT_PXXPXXXX = 12; 
				public const int BC_STATIONSERIESFORMAT_SSX_PXXX = 13;
				public const int BC_STATIONSERIESFORMAT_XXX_PXXX = 14; 
				public const int BC_STATIONSERIESFORMAT_XXXPXXX = 15;
				public const int BC_STATIONSERIESFORMAT_XXXPXXXPX = 16;
				public const int BC_STATIONSERIESFORMAT_XXXPXXXPXX = 17;
				public const int BC_STATIONSERIESFORMAT_XXXPXXXPXXX = 18;
				public const int BC_STATIONSERIESFORMAT_XXXPXXXPXXXX = 19;
				public const int BC_STATIONSERIESFORMAT_PXXX = 20; 
				public const int BC_STATIONSERIESFORMAT_PXXXPX = 21;
				public const int BC_STATIONSERIESFORMAT_PXXXPXX = 22;
				public const int BC_STATIONSERIESFORMAT_PXXXPXXX = 23;
				public const int BC_STATIONSERIESFORMAT_PXXXPXXXX = 24; 
				public const int BC_STATIONSERIESFORMAT_XXXXX = 25;
				public const int BC_STATIONSERIESFORMAT_XXXXXPX = 26;
				public const int BC_STATIONSERIESFORMAT_XXXXXPXX = 27;
				public const int BC_STATIONSERIESFORMAT_XXXXXPXXX = 28;
				public const int BC_STATIONSERIESFORMAT_XXXXXPXXXX = 29;
				// ---------------------------------------
				//		Unit Coordinate Format
				// ---------------------------------------
				public const int BC_COORDINATE_FORMAT_XY = 0;
				public const int BC_COORDINATE_FORMAT_YX = 1;
				public const int BC_COORDINATE_FORMAT_EN = 2;
				public const int BC_COORDINATE_FORMAT_NE = 3;
				public const int BC_COORDINATE_FORMAT_WS = 4;
				public const int BC_COORDINATE_FORMAT_SW = 5;
				// ---------------------------------------
				//		Unit Ratio Format
				// ---------------------------------------
				public const int BC_RATIO_FORMAT_1X = 0;
				public const int BC_RATIO_FORMAT_X1 = 1;
				public const int BC_RATIO_FORMAT_DECIMAL = 2;
				// ---------------------------------------
				//		Unit Station Equation Format
				// ---------------------------------------
				public const int BC_STATIONEQUATION_FORMAT_NAME = 0;
				public const int BC_STATIONEQUATION_FORMAT_INDEX = 1;
				// ---------------------------------------
				//		Elevation Default 
				// ---------------------------------------
				public const float BC_NOELEVATION = 3.4028235E+38f;
				// ---------------------------------------
				// 		Search Constants
				// ---------------------------------------
				public const int POLYGON_EDGE = 2;
				public const int POLYGON_OUTSIDE = 0;
				public const int POLYGON_INSIDE = 1;
				public const int POLYGON_ERROR = -1;

				/// <summary>
				/// dc_mm_per_in is the exact 25.4 millimetres per inch, and dc_360000 is the same
				/// divisor used in dc_iang_to_rad.
				/// </summary>
				public const double dc_onehalf = .5;
				public const double dc_zero = 0.0;
				public const double dc_30 = 30.0;
				public const double dc_60 = 60.0;
				public const double dc_90 = 90.0;
				public const double dc_180 = 180.0;
				public const double dc_270 = 270.0;
				public const double dc_360 = 360.0;
				public const double dc_1 = 1.0;
				public const double dc_m1 = -1.0;
				public const double dc_2 = 2.0;
				public const double dc_3 = 3.0;
				public const double dc_4 = 4.0;
				public const double dc_5 = 5.0;
				public const double dc_10 = 10.0;
				public const double dc_100 = 100.0;
				public const double dc_750 = 750.0;
				public const double dc_1000 = 1000.0;
				public const double dc_10000 = 10000.0;
				public const double dc_100000 = 100000.0;
				public const double dc_p1 = .1;
				public const double dc_p01 = .01;
				public const double dc_p001 = .001;
				public const double dc_p0001 = .0001;
				public const double dc_mm_per_in = 25.4;
				public const double dc_360000 = 360000.0;

				// convert a string to a byte array
				public static byte[] StringToByteArray(string inString)
				{
					// Each char is cast to byte, keeping only its low 8 bits, so only characters
					// up to U+00FF survive unchanged. The array ends with a terminating zero, so
					// native code finds where the text ends. A null string throws, and an empty
					// string gives just the zero.
					byte [] outByteArray = new byte[inString.Length + 1];
					for(int i = 0; i < inString.Length; i++)
					{
						// For example 'é' (U+00E9) becomes 0xE9, while '€' (U+20AC) is cut to 0xAC
						// and cannot be read back.
						outByteArray[i] = (byte)inString[i];
					}

					return outByteArray;
				}

				// convert a byte array to a string
				public static string ByteArrayToString(byte[] inByteArray)
				{
					// Inverse of StringToByteArray: each byte widens to the char with the same
					// code, 0 to 255.
					StringBuilder outString = new StringBuilder();
					for(int i = 0; i < inByteArray.Length; i++)
					{
						// Stops at the first zero byte and ignores anything after it; an array
						// with no zero is read to its end, an empty array gives an empty string,
						// and a null array throws.
						if (inByteArray[i] == 0)
							break;
						else
							outString.Append((char)inByteArray[i]);
					}

					return outString.ToString();
				}
				/// <summary>
				/// With the default ANSI character set and no ExactSpelling, the marshaler binds
				/// this to LoadLibraryA and converts dllName to the ANSI code page.
				/// </summary>
				[DllImport("kernel32.dll", EntryPoint="LoadLibrary",
					 CallingConvention=CallingConvention.StdCall)] static extern IntPtr do_LoadLibrary (string dllName);
				/// <summary>
				/// Returns the module handle, or IntPtr.Zero when Windows cannot load the module;
				/// no exception is thrown, and SetLastError is not set on the import, so the error
				/// code is not kept.
				/// </summary>
				static public IntPtr LoadLibrary(string dllName) {
					return do_LoadLibrary(dllName);
				}
			};
		}
	}
}
