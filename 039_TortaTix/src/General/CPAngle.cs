/*
 * Models a plane angle held in radians, with positive infinity marking a missing value, and
 * converts it to and from grades, packed degree-minute-second numbers (D.MMSS) and text. Writes
 * through Radian, Grade or Degree go through SetRadian and Normalize, which fold the value into
 * 0..2π unless AcceptSign allows a negative result. The copy constructor and SerializeIn write the
 * field directly and skip that step. GetGMS splits radians into degrees, minutes and seconds for
 * RadianToDegree and the string formatters, while ToString() goes through the CPAngleConverter
 * attached to the class.
 */
using System;
using System.IO;
using SysaNix;
using TortaTix.Point;
using System.ComponentModel;
using System.Globalization;
using System.Threading;

namespace TortaTix.General
{
    /// <summary>
    /// Описывает понятие угла
    /// </summary>
	[TypeConverter(typeof(CPAngleConverter))]
    public class CPAngle : CPObject
    {
        // Угол в радианах
        protected double radian = double.PositiveInfinity;

		/// <summary>
		/// Допускается ли отрицательное значение угла
		/// </summary>
		public bool AcceptSign { get; set; }

        /// <summary>
        /// The setter keeps positive infinity as the invalid marker and normalizes anything else,
        /// so a read can differ from the write: 7 reads back as about 0.717, and −π/2 as 1.5π when
        /// AcceptSign is false.
        /// </summary>
        public double Radian
        {
            get { return radian; }
            set { SetRadian(value); }
        }

        /// <summary>
        /// Значение азимута в гонах
        /// </summary>
        public double Grade
        {
            get { return RadianToGrade(Radian); }
            // Grades become radians at 200 grades per π, so 100 gives π/2, and are then normalized
            // like Radian.
            set { SetRadian(GradeToRadian(value)); }
        }

        /// <summary>
        /// Azimuth value in degree, minute, second
        /// </summary>
        public double Degree
        {
            // Degree reads and writes the packed D.MMSS form, not decimal degrees: 30°15'20.5"
            // reads back as 30.15205, and writing 30.15205 stores that angle.
            get { return RadianToDegree(Radian); }
            set { SetRadian(DegreeToRadian(value)); }
        }

        /// <summary>
        /// Divides by the same RADTODEGREE factor that the string constructor multiplies decimal
        /// degrees by, so this yields plain decimal degrees; an invalid angle yields infinity.
        /// </summary>
        public double DecimalDegree { get { return Radian / CPConstants.RADTODEGREE; } }

        /// <summary>
        /// Конструктор
        /// </summary>
        public CPAngle():
        base(ObjectType.Geometric, 1)
        {
            AcceptSign = false;
            // Assigning infinity through the setter keeps the invalid marker, so a default angle
            // reports IsValid false until a value is set.
            Radian = double.PositiveInfinity;
        }
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="radian"></param>
        public CPAngle(double radian):
            base(ObjectType.Geometric, 1)
        {
            // AcceptSign is set before Radian so that normalization sees false and folds negative
            // input into 0..2π, e.g. −π/2 becomes 1.5π.
            AcceptSign = false;
            Radian = radian;
        }
        /// <summary>
        /// Конструктор вычисляет угол в декартовой прямоугольной системе координат
        /// относительно оси OX
        /// </summary>
        /// <param name="dx">Приращение по оси OX</param>
        /// <param name="dy">Приращение по оси OY</param>
        public CPAngle(double dx, double dy):
            base(ObjectType.Geometric, 1)
        {
            // The starting value 1.5π is kept only when dx is 0 and dy is negative, pointing down
            // the OY axis.
            double angle = 1.5 * CPConstants.PI;

            if (dx > 0)
            {
                // In the right half-plane Atan already gives the direction, between −π/2 and π/2;
                // a negative result is lifted by 2π below, so (1, −1) gives 1.75π.
                angle = Math.Atan(dy / dx);
            }
            else if (dx < 0)
            {
                angle = Math.Atan(dy / dx);
                // In the left half-plane Atan points the opposite way, so π is added: (−1, 1)
                // gives −π/4 + π = 0.75π.
                angle += CPConstants.PI;
            }
            else if (dy >= 0)
            {
                // On the OY axis with dy ≥ 0, including the zero vector (0, 0), the angle is π/2.
                angle = 0.5 * CPConstants.PI;
            }

            if (angle < 0)
            {
                angle += 2 * CPConstants.PI;
            }

            AcceptSign = false;
            Radian = angle;
        }
        /// <summary>
        /// Конструктор вычисляет угол по координатам начальной и конечной точек
        /// направления
        /// </summary>
        /// <param name="start">Начальная точка направления</param>
        /// <param name="end">Конечная точка направления</param>
        public CPAngle(CPPoint2D start, CPPoint2D end):
            this(end.X - start.X, end.Y - start.Y)
        {
        }
        /// <summary>
        /// Конструктор-копия
        /// </summary>
        public CPAngle(CPAngle angle):
            base(ObjectType.Geometric, 1)
        {
            AcceptSign = angle.AcceptSign;
            // The field is copied directly, so no normalization runs and the source value is kept
            // even if it lies outside 0..2π.
            radian = angle.Radian;
        }
        /// <summary>
        /// Конвертирует строковое представление угла в угол в радианах
        /// </summary>
        /// <param name="Gmsds">Строковое значение угла</param>
        /// <param name="bDegree">
        /// Если истина, то строковое представление интерпретируется
        /// как значение угла в градусах
        /// </param>
        public CPAngle(string Gmsds, bool bDegree = true) :
            base(ObjectType.Geometric, 1)
        {
            // A null string leaves radian at its field initializer, positive infinity.
            if (Gmsds == null)
            {
                return;
            }
            // Spaces are removed before the empty check, so a string of only spaces also gives an
            // invalid angle.
            string str = Gmsds.Replace(" ", "");
            if (str.Length == 0)
            {
                Radian = double.PositiveInfinity;
                return;
            }
            if (bDegree)
            {
                // Degree text needs both a ° and a ' mark: for 30°15'20.5" the splits give v1 =
                // [30, 15'20.5"] and v2 = [15, 20.5"], and a missing mark makes the index 1 access
                // throw.
                string[] v1 = str.Split('°');
                string[] v2 = v1[1].Split('\'');

                double deg = Convert.ToDouble(v1[0], CultureInfo.InvariantCulture);
                // The sign is taken from the degree part alone and applied to the whole sum, so
                // -30°15'00" means −(30 + 15/60) degrees.
                double scalef = (deg < 0) ? -1 : 1;
                deg = Math.Abs(deg);
                double min = Convert.ToDouble(v2[0], CultureInfo.InvariantCulture);
                v2[1] = v2[1].Replace("\"", "");
                // Only the seconds accept a comma as decimal separator; it is turned into a dot
                // for invariant parsing.
                v2[1] = v2[1].Replace(',', '.');
                double sec = Convert.ToDouble(v2[1], CultureInfo.InvariantCulture);
                // With 30, 15 and 20.5 this is (20.5/60 + 15)/60 + 30 ≈ 30.25569 decimal degrees,
                // times RADTODEGREE; the setter then normalizes.
                Radian = scalef * ((sec / 60 + min) / 60 + deg) * CPConstants.RADTODEGREE;
            }
            else
            {
                // Non-degree text is parsed from the original string under the current thread
                // culture and scaled by GR_IN_RAD.
                double g = Convert.ToDouble(Gmsds, Thread.CurrentThread.CurrentCulture);
                Radian = g * CPConstants.GR_IN_RAD;
            }
        }

        /// <summary>
        /// Unpacks a D.MMSS number into decimal degrees: 30.1520 gives minsec 15.200001, min 15,
        /// sec about 20.0001, and a result of about 30.25556.
        /// </summary>
        public static double GmsToDecimal(double Gmsds)
        {
            double intPart = (int)Gmsds;
            // The small bias is added before truncating the minutes so that a fraction such as .15
            // held as 0.14999… still yields 15 minutes, not 14; it adds about 0.0001 to the
            // seconds.
            double degmsErrCompens = 0.000001;
            // Мин + сек
            double minsec = (Gmsds - intPart) * 100 + degmsErrCompens;
            // Минуты
            double min = (int)minsec;
            // Секунды
            double sec = (minsec - min) * 100;
            return ((sec / 60 + min) / 60 + intPart);
        }

        public static double GmsToRadian(double Gmsds)
        {
            // Applies the same RADTODEGREE factor the string constructor uses for decimal degrees.
            return GmsToDecimal(Gmsds) * CPConstants.RADTODEGREE;
        }

        /// <summary>
        /// Возвращает величину горизонтального угла, образованного 
        /// двумя направлениями
        /// </summary>
        /// <param name="ang1">Первая сторона угла</param>
        /// <param name="ang2">Вторая сторона угла</param>
        /// <returns />
        public static double GetDeltaAngle(CPAngle ang1, CPAngle ang2)
        {
            double deltaAngleRads = 0;

            // When one side is below π/2 and the other above 1.5π the pair straddles zero, so 2π
            // is added to the smaller one: 350° and 10° give 10 + 360 − 350 = 20°.
            if (ang2.Radian < (Math.PI / 2) && ang1.Radian > (1.5 * Math.PI))
            {
                deltaAngleRads = Math.Abs(ang2.Radian + 2 * Math.PI - ang1.Radian);
            }
            else if (ang1.Radian < (Math.PI / 2) && ang2.Radian > (1.5 * Math.PI))
            {
                deltaAngleRads = Math.Abs(ang1.Radian + 2 * Math.PI - ang2.Radian);
            }
            else
            {
                // Otherwise the plain absolute difference is returned, so argument order does not
                // matter and 10° against 200° gives 190°.
                deltaAngleRads = Math.Abs(ang1.Radian - ang2.Radian);
            }

            return deltaAngleRads;
        }

        public CPAzimuth ToAzimuth()
        {
            CPAzimuth az = new CPAzimuth();

            // An invalid angle yields an azimuth left in its default, invalid state.
            if (radian != double.PositiveInfinity)
            {
                // Angles here count from OX, while azimuths, as CPAzimuth(dx, dy) builds them,
                // count clockwise from OY, hence π/2 − angle: 0 becomes π/2 and π/2 becomes 0,
                // with negatives folded by SetRadian.
                az.SetRadian(CPConstants.PI / 2 - radian);
            }
            return az;
        }
        /// <summary>
        /// Находит значение возможного дополнения до 90 градусов
        /// </summary>
        /// <returns>Значение дополнительного угла</returns>
        public double GetComplementary()
        {
            // An angle beyond π/2 has no complement and yields infinity, as does the infinite
            // invalid marker; 30° gives 60°.
            if (Radian > (Math.PI / 2))
            {
                return double.PositiveInfinity;
            }
            else
            {
                return (Math.PI / 2 - Radian);
            }
        }
        /// <summary>
        /// Находит значение возможного дополнения до 180 градусов
        /// </summary>
        /// <remarks>
        /// Не путать с дополнением до 90, которое называется ДОПОЛНИТЕЛЬНЫМ,
        /// 180 - это ВНЕШНЕЕ ДОПОЛНЕНИЕ.
        /// </remarks>
        /// <returns>Значение искомого угла</returns>
        public double GetSupplementary()
        {
            // Above π there is no supplement and infinity is returned, also for the invalid
            // marker; 120° gives 60°.
            if (Radian > Math.PI)
            {
                return double.PositiveInfinity;
            }
            else
            {
                return (Math.PI - Radian);
            }
        }
        /// <summary>
        /// Находит значение возможного дополнения до 360 градусов
        /// </summary>
        /// <returns>Значеине искомого угла</returns>
        public double GetReplementary()
        {
            // Values set through Radian are already below 2π after Normalize, so this branch is
            // reached by the invalid marker; otherwise 90° gives 270°.
            if (Radian > (2 * Math.PI))
            {
                return double.PositiveInfinity;
            }
            else
            {
                return ((2 * Math.PI) - Radian);
            }
        }

        public bool IsValid()
        {
            // Only positive infinity counts as a missing value.
            return radian != double.PositiveInfinity;
        }

        /// <summary>
        /// Returns the number of the quadrant the angle resides into
        /// </summary>
        public virtual byte GetQuadrant()
        {
            // Asking for the quadrant of a missing angle throws rather than returning a number.
            if (radian == double.PositiveInfinity)
            {
                throw new Exception("Invalid value");
            }
            // Quadrants are half-open ranges of π/2 from 0, so exactly π/2 falls into quadrant 2.
            if ((Radian >= 0) && (Radian < (Math.PI / 2)))
            {
                return (1);
            }
            if ((Radian >= (Math.PI / 2)) && (Radian < (Math.PI)))
            {
                return (2);
            }
            if ((Radian >= (Math.PI)) && (Radian < (1.5 * Math.PI)))
            {
                return (3);
            }
            if ((Radian >= (1.5 * Math.PI)) && (Radian < (2 * Math.PI)))
            {
                return (4);
            }
            // A value matching no range, such as a negative angle kept when AcceptSign is true,
            // falls back to quadrant 1.
            return 1;
        }
        /// <summary>
        /// Convert complete angle string to simple angle string
        /// </summary>
        /// <param name="complete">Complete angle string in format
        /// aaa°bb'cc.cccc"
        /// </param>
        ///<returns>Simple angle string in format aaaa.bbcccc</returns>
        public static string CompleteToSimple(string complete)
        {
            if (complete == null)
            {
                return null;
            }

            // Сначала убираем пробелы
            string str = complete.Replace(" ", "");

            // Commas and dots are dropped only when a degree, minute or second mark is present, so
            // in marked text they vanish while plain numbers keep their separator.
            if (complete.Contains("°") ||
                complete.Contains("'") ||
                complete.Contains("\"")
                )
            {
                // ... и разделитель тысяч и будем надеяться, что пользователь не хулиганит и
                // все сложные углы вводит в нормальном формате
                str = str.Replace(",", "");
                str = str.Replace(".", "");
            }

            str = str.Replace("'", "");
            str = str.Replace("\"", "");
            NumberFormatInfo info = Thread.CurrentThread.CurrentCulture.NumberFormat;
            // The degree mark becomes the current culture's decimal separator, turning 30°15'20.5"
            // into 30.15205 with '.' as separator, the packed form DegreeToRadian reads.
            str = str.Replace("°", info.NumberDecimalSeparator);

            return str;
        }
        public override bool Equals(object external)
        {
            // Equality compares the packed DMS values from Degree, so two invalid angles, both
            // infinite there, compare equal.
            return this.Degree == ((CPAngle)external).Degree;
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        /// <summary>
        /// Вычисление ПРЯМОГО горизонтального угла по азимутам направлений
        /// </summary>
        /// <param name="Az1">Azimuth of backsight</param>
        /// <param name="Az2">Azimuth of foresight</param>
        /// <returns>Вычисленный угол</returns>
        static public CPAngle CalculateHorizontalAngle(
            double Az1,
            double Az2
            )
        {
            // Adds π to the foresight minus backsight difference and wraps it once into 0..2π:
            // backsight 90° and foresight 180° give 180 + 180 − 90 = 270°.
            double horAngle = Az2 + CPConstants.PI - Az1;
            if (horAngle < 0)
            {
                horAngle += 2.0 * CPConstants.PI;
            }
            else if (horAngle > 2.0 * CPConstants.PI)
            {
                horAngle -= 2.0 * CPConstants.PI;
            }
            // The constructor normalizes again, so a result of exactly 2π becomes 0.
            CPAngle angle = new CPAngle(horAngle);
            return angle;
        }

        public static double GradeToRadian(double grades)
        {
            // 100 grades give π/2.
            return grades * CPConstants.PI / 200.0;
        }
        static private double RadianToGrade(double radian)
        {
            // Inverse of GradeToRadian, used by the Grade getter.
            return (radian * 200.0 / CPConstants.PI);
        }
        // Represent double value in absolute DMS view:
        // angle degree with 8 valuable digits and precision of 0.0001 second
        public static double DegreeToRadian(double gmsValue)
        {
            // Infinity passes through so the invalid marker survives Degree assignments.
            if (gmsValue == double.PositiveInfinity)
            {
                return gmsValue;
            }
            // The sign is split off, the packed value is decoded in absolute form, and the sign is
            // reapplied to the result.
            double scalef = (gmsValue < 0) ? -1 : 1;
            gmsValue = Math.Abs(gmsValue);
            if (gmsValue > 360)
            {
                gmsValue = Math.IEEERemainder(gmsValue, 360);
            }
            // Degrees
            double deg = (short)gmsValue;
            // Min + sec
            double minsec = CPMath.Fix((gmsValue - deg) * 100.0, 10);
            // Minuts
            double min = (short)minsec;
            // Seconds
            double sec = (gmsValue - deg - min / 100.0) * 10000.0;
            // Seconds or minutes of 60 or more carry over: 30.1575 gives min 15 and sec 75, which
            // becomes 16 minutes and 15 seconds.
            if (sec >= 60)
            {
                min++;
                sec -= 60;
            }
            if (min >= 60)
            {
                deg++;
                min -= 60;
            }
            if (deg > 360)
            {
                deg = Math.IEEERemainder(deg, 360);
            }
            // Convert to radians
            double ConvFactor = CPConstants.PI / 180.0;
            // Recombines deg + min/60 + sec/3600 degrees at π/180 per degree; 30°15'20.5" yields
            // about 0.52806 rad.
            double ret = scalef * (deg * ConvFactor + min * ConvFactor / 60.0 + sec * ConvFactor / 3600.0);
            return ret;
        }

        public static double RadianToDegree(double radian)
        {
            if (radian == double.PositiveInfinity)
            {
                return radian;
            }
            int deg = 0, min = 0;
            double sec = 0;
            // Seconds are left unrounded (decimals −1); GetGMS returns false only for infinity,
            // which is handled above.
            if (GetGMS(radian, out deg, out min, out sec, -1))
            {
                // Packed DMS: 30°15'20.5" gives 30 + 0.15 + 0.00205 = 30.15205. For a negative
                // angle the sign is applied to the whole packed value.
                double s = (radian < 0) ? -1 : 1;
                return s * (Math.Abs(deg) + min/100.0 + sec/10000.0);
            }
            else
            {
                return double.PositiveInfinity;
            }
        }
        /// <summary>
        /// Извлекает отдельные компоненты значения азимута из нормализованного значения
        /// азимута в радианах. При этом к значению secDecimals применима
        /// операция CPMath.Fix(seconds, decimals)
        /// </summary>
        /// <param name="degrees">Градусы</param>
        /// <param name="minutes">Минуты</param>
        /// <param name="seconds">Секунды</param>
        /// <param name="radian">Значение азимута в радианах</param>
        /// <param name="decimals">
        /// Количество десятичных цифр у вычисляемой величины secDecimals 
        /// при вызове CPMath.Fix()
        /// </param>
        private static bool GetGMS(
            double radian,
            out int degrees,
            out int minutes,
            out double seconds,
            int decimals = -1)
        {
            // Outputs are zeroed first so callers get defined values even when false is returned
            // for the invalid marker.
            degrees = minutes = 0;
            seconds = 0;
            if (radian == double.PositiveInfinity)
            {
                return false;
            }

            double scalef = (radian < 0) ? -1 : 1;
            // Works on the absolute value in degrees: 0.5 rad is about 28.6479°, giving 28°, 38'
            // and about 52.4".
            double tmp_d = Math.Abs(radian) * 360.0 / (2.0 * CPConstants.PI);

            degrees = (int)tmp_d;
            tmp_d = (tmp_d - degrees) * 60;

            minutes = (int)tmp_d;
            seconds = (tmp_d - minutes) * 60;

            // The carry checks run after CPMath.Fix, so any seconds value of 60 or more that it
            // leaves is still carried into minutes.
            if (decimals >= 0)
            {
                seconds = CPMath.Fix(seconds, decimals);
            }

            if (seconds >= 60)
            {
                minutes = minutes + 1;
                seconds = seconds - 60;
            }

            if (minutes >= 60)
            {
                degrees = degrees + 1;
                minutes = minutes - 60;
            }
            // Degrees above 360, or exactly 360 with leftover minutes or seconds, drop a full
            // turn; exactly 360°00'00" is kept.
            if (degrees > 360 || (degrees == 360 && ((minutes > 0) || (seconds > 0))))
            {
                degrees = degrees - 360;
            }
            // Only degrees carry the sign, so an angle between −1° and 0 comes out with degrees 0
            // and no sign; RadianToDegree and the degree formatters test radian < 0 themselves for
            // that reason.
            if (scalef == -1)
            {
                degrees = degrees * (-1);
            }
            return true;
        }
        public override string ToString()
        {
            // Formats through the converter named in the TypeConverter attribute, so unit and
            // precision follow that converter's settings, by default grades at precision 2.
            TypeConverter info = TypeDescriptor.GetConverter(typeof(CPAngle));
            return info.ConvertToString(this);
        }
        /// <summary>
        /// Представление азимута в суммах градусов, минут, пример: 34°00
        /// </summary>
        /// <param name="type">0 - только градусы, 1 - градусы и минуты</param>
        /// <returns>Сформированное строковое представление</returns>
        public string ToString(int type)
        {
            double dec = DecimalDegree;
            int deg, min;
            double sec;
            if (GetGMS(radian, out deg, out min, out sec))
            {
                // Rounds to the nearest minute: more than 30 seconds bumps the minute, and a
                // resulting 60 carries into degrees, so 29°59'45" prints as 30°00'.
                if (sec > 30)
                {
                    min++;
                }

                if (min > 59)
                {
                    deg++;
                    min -= 60;
                }

                string t_deg = string.Format("{0}", deg);
                string t_min = string.Format("{0:d2}", min);

                // Type 0 drops the minutes after the carry; any other type prints them with two
                // digits.
                if (type == 0)
                {
                    return t_deg + '°';
                }
                else
                {
                    return t_deg + '°' + t_min + "'";
                }
            }
            else
            {
                // An invalid angle gives empty text.
                return "";
            }
        }
        /// <summary>
        /// Производит форматирование значения азимута в строку
        /// согласно полю AngularUnit и формату, имеющему вид Ppp, где P - буква, задающая
        /// форматируемую систему единиц, а pp - точность в количестве знаков после запятой
        /// </summary>
        /// <param name="precision">Количество знаков после запятой</param>
        /// <param name="AngularUnit"></param>
        /// <returns>Методом вычисленное строковое представление азимута</returns>
        public string ToString(
			int precision,
			AngularUnit AngularUnit = AngularUnit.Degree)
		{
            // Units other than Degree and Grade fall back to 'D' and print as DMS; the result is a
            // format such as "G2" for the string overload.
            char chAngularUnit = 'D';
            string value = string.Empty;
            switch (AngularUnit)
            {
                case AngularUnit.Degree:
                    chAngularUnit = 'D';
                    break;
                case AngularUnit.Grade:
                    chAngularUnit = 'G';
                    break;
                default:
                    break;
            }
            value = ToString(string.Format("{0}{1}", chAngularUnit, precision));
            return value;
        }
        public string ToString(string format)
        {
            if (radian == double.PositiveInfinity)
            {
                return "";
            }

            if (format == null || format == "")
            {
                // An empty format means radians with 0 decimals.
                format = "R";
            }

            int precision = 0;
            // Everything after the first character is the precision, parsed as decimal: "D3" gives
            // 3, while a non-numeric suffix makes Convert.ToInt32 throw.
            if (format.Length > 1)
            {
                String s = format.Substring(1, format.Length - 1);
                precision = Convert.ToInt32(s, 10);
            }
            // The letter picks the output: D for DMS text, d for packed D.MMSS, G for grades, R
            // for radians; any other letter throws FormatException.
            switch (format[0])
            {
                 case 'D':
                    return (ToDegreeString(precision));
                 case 'd':
                    return (ToSimpleDegreeString(precision));
                 case 'G':
                    return (ToGradeString(precision));
                 case 'R':
                    return (ToRadianString(precision));
                 default:
                    throw new FormatException("Invalid format string.");
            }
        }

        private string ToRadianString(int decimals)
        {
            // Fixed-point format with the given decimals under the current culture, e.g. "{0:f3}".
            string format = "{0:f" + decimals.ToString() + "}";
            return string.Format(format, radian);
        }

        private string ToGradeString(int decimals)
        {
			// Grade output gets four more decimals than asked for: precision 2 gives "{0:f6}", so
			// π/2 prints as 100.000000.
			string format = "{0:f" + (decimals + 4).ToString() + "}";
			return string.Format(
				format,
				radian * 200.0 / CPConstants.PI);
        }

        private string ToDegreeString(int decimals)
        {
            int deg,min;
            double sec;
            // The seconds come back already passed through CPMath.Fix with the requested decimals.
            if (GetGMS(radian, out deg, out min, out sec, decimals))
            {
                string str_deg = string.Format("{0}", deg);
                string str_min = string.Format("{0:d2}", min);

                // Sec
                string format = "{0:00";
                // Seconds are padded to two integer digits plus the requested decimals: decimals 1
                // gives "{0:00.0}", so 30°15'20.5" prints as 30°15'20.5".
                if (decimals == 0)
                {
                    format += "}";
                }
                else
                {
                    string str = new String('0', decimals);
                    format += "." + str + "}";
                }
                string str_sec = string.Format(format, sec);

                // GetGMS loses the sign when degrees are 0, so an angle such as −0°30' needs the
                // minus added here.
                if (deg == 0 && radian < 0)
                {
                    str_deg = "-" + str_deg;
                }

                // Character 34 is the double quote used as the seconds mark.
                return str_deg + '°' + str_min + "'" + str_sec + Convert.ToChar(34);
            }
            else
            {
                // Only the invalid marker reaches this branch, and ToString(string) returns early
                // for it.
                throw new Exception("Invalid value");
            }
        }
        private string ToSimpleDegreeString(int decimals)
        {
            int deg, min;
            double sec;
            if (GetGMS(radian, out deg, out min, out sec, decimals))
            {
                // Get the value in simple degree view
                double degree = ((radian < 0) ? -1 : 1) * (Math.Abs(deg) + min / 100.0 + sec / 10000.0);
                // Convert it into string
                string format = "{0:f" + (decimals+4).ToString() + "}";
                // The packed value gets four decimals for MMSS plus the seconds' own decimals:
                // with decimals 1, 30.15205 prints as "30.15205".
                return string.Format(format, degree);
            }
            else
            {
                throw new Exception("Invalid value");
            }
        }
        /// <summary>
        /// Checks marked DMS text: only digits, the decimal separator, °, ' and " may appear; °
        /// must precede every other mark, ' must sit exactly three characters after it, " exactly
        /// three after ' (or more once a separator follows '), and no digit may follow ". For
        /// 30°15'20" the marks sit at 2, 5 and 8, so it passes.
        /// </summary>
        public static bool CheckFormat(string Text)
        {
            // Brief format description
            // Degrees[mm]
            // Minutes[mm]
            // Seconds[mm]'

            int Index1 = -1, Index2 = -1, Index3 = -1, Index4 = -1;

            NumberFormatInfo info = Thread.CurrentThread.CurrentCulture.NumberFormat;
            // Only the first character of the current culture's decimal separator is accepted.
            char dp = info.NumberDecimalSeparator[0];

            for (int i = 0; i < Text.Length; i++)
            {
                // Is everything allright?
                if (Text[i] < '0' || Text[i] > '9')
                {
                    if (Text[i] != dp && Text[i] != '\"' && Text[i] != '\''
                        && Text[i] != '°')
                    {
                        return false;
                    }
                }
                // Degrees
                if (Text[i] == '°')
                {
                    // Getting degree symbol
                    if (Index1 > -1 || Index2 > -1 || Index3 > -1 || Index4 > -1)
                    {
                        return false;
                    }

                    else
                    {
                        Index1 = i;

                    }
                }

                // Minutes
                else if (Text[i] == '\'')
                {
                    // Getting minutes symbol
                    if ((Index1 == -1) || (Index2 > -1) || (Index3 > -1) || (Index4 > -1))
                    {
                        return false;
                    }
                    else if ((i - Index1) != 3)
                    {
                        return false;
                    }

                    else
                    {
                        Index2 = i;

                    }
                }

                // Seconds
                else if (Text[i] == '\"')
                {
                    // Getting seconds symbol
                    if ((Index1 == -1) || (Index2 == -1) || (Index3 > -1))
                    {
                        return false;
                    }
                    else if ((i - Index2) < 3)
                    {
                        return false;
                    }
                    else if ((Index4==-1) && ((i - Index2) > 3))
                    {
                        return false;
                    }

                    else
                    {
                        Index3 = i;
                    }
                }
                // Decimal separator in seconds
                else if (Text[i] == dp && Index2 > -1)
                {
                    Index4 = i;
                }
                // Decimal digits
                else if ((Text[i] >= '0') && (Text[i] <= '9'))
                {
                    // Getting decimal value
                    if (Index3 > -1)
                    {
                        return false;
                    }
                    else if ((Index1 > -1) && (Index2 == -1) && (Index4 == -1) && ((i - Index1) > 4))
                    {
                        return false;
                    }
                    else if ((Index1 > -1) && (Index2 > -1)  && (Index4 == -1) && ((i - Index2) > 2))
                    {

                        return false;
                    }
                }
            }

            return true;
        }

        private void SetRadian(double radian)
        {
        
            // Positive infinity is stored untouched as the missing-value marker; every other value
            // goes through Normalize.
            if (radian == double.PositiveInfinity)
            {
                this.radian = double.PositiveInfinity;
            }
            else
            {
                this.radian = radian;
                Normalize();
            }
        }

		/// <summary>
		/// Приведение размера угла к диапазону от 0 до 2 * PI
		/// </summary>
		public void Normalize(int precision = 16)
		{
			if (this.Radian == double.PositiveInfinity)
				return;
			// A value that CPMath.Fix brings within a tiny threshold of zero becomes exactly 0, so
			// a minute negative value does not turn into 2π when AcceptSign is false.
			if (Math.Abs(CPMath.Fix(this.Radian, precision)) < 2.220446049250313E-16)
			{
				radian = 0;
				return;
			}
			double Scalef = (this.radian < 0) ? -1 : 1;
			// 1. Убираем знак
			double tmp_radian = Math.Abs(this.radian);
			// 2. Округляем до заданной точности
			tmp_radian = CPMath.Fix(tmp_radian, precision);
			// Magnitudes of a full turn or more are folded with %, e.g. 7 becomes about 0.717.
			if (tmp_radian >= 2 * CPConstants.PI)
				tmp_radian = tmp_radian % (2 * CPConstants.PI);
			// Возвращаем знак и записываем новое значение в радианах
			this.radian = Scalef * tmp_radian;
			// Without AcceptSign a negative result is shifted by one turn, so −π/2 becomes 1.5π;
			// with it the sign stays and the range is −2π..2π.
			if (AcceptSign == false)
			{
				if (Scalef < 0)
				{
					this.radian += 2 * CPConstants.PI;
				}
			}
        }

        /// <summary>
        /// Each operator builds its result through CPAngle(double), so AcceptSign is false on it
        /// and the value is normalized into 0..2π whatever the operands allowed: 350° + 20° gives
        /// 10°.
        /// </summary>
        public static CPAngle operator +(CPAngle ang, double value)
        {
            return new CPAngle(ang.Radian + value);
        }

        public static CPAngle operator +(double value, CPAngle ang)
        {
            return new CPAngle(ang.Radian + value);
        }

		public static CPAngle operator +(CPAngle ang1, CPAngle ang2)
        {
            // Reuses the double overload with the second angle's radians.
            return ang1 + ang2.Radian;
        }

        public static CPAngle operator -(CPAngle ang, double value)
        {
            return new CPAngle(ang.Radian - value);
        }

        public static CPAngle operator -(double value, CPAngle ang)
        {
            // The angle is subtracted from the number, so 0 − 30° gives 330°.
            return new CPAngle(value - ang.Radian);
        }

        public static CPAngle operator -(CPAngle ang1, CPAngle ang2)
        {
            return ang1 - ang2.Radian;
        }

		#region Serializable
        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);
            
			// The fields are read only for version 1, after the base data and in the order
			// SerializeOut writes them; other versions keep the current values, and the radian is
			// stored as read, without normalizing.
			if (Version == 1)
            {
                radian = binStream.ReadDouble();
                AcceptSign = binStream.ReadBoolean();
            }
        }

        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);

            // The order must match SerializeIn, radian then AcceptSign; an invalid angle is
            // written as infinity.
            binStream.Write(radian);
            binStream.Write(AcceptSign);
        }
        #endregion Serializable
    }
}
