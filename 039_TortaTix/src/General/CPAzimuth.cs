using System;
using SysaNix;
using TortaTix.Point;
using System.ComponentModel;

namespace TortaTix.General
{
    [TypeConverter(typeof(CPAzimuthConverter))]
	public class CPAzimuth : CPAngle
	{
        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public CPAzimuth()
            :
            base()
        {
        }

        /// <summary>
        /// Конструктор по значению азимута в радианах
        /// </summary>
        /// <param name="radian">Значение азимута в радианах</param>
        public CPAzimuth(double radian) :base(radian){}

        /// <summary>
        /// Конструктор вычисляет азимут в декартовой системе координат
        /// и нормирует его в диапазон от 0 до 2 * PI (360 градусов)
        /// </summary>
        /// <param name="dx">Приращение по оси OX</param>
        /// <param name="dy">Приращение по оси OY</param>
        public CPAzimuth(double dx, double dy):
            base()
        {
            AcceptSign = false;
            // Starts from the base constructor's value, PositiveInfinity, but every path below
            // assigns angle.
            double angle = Radian;

            if (dy != 0)
            {
                // Gives the acute angle from the OY (north) axis, measured clockwise, and the
                // quadrant is chosen from the signs below. Example: dx = 1, dy = 1 gives π/4.
                angle = Math.Atan(Math.Abs(dx / dy));
            }
            else
            {
                // dy == 0: due east (π/2) for dx > 0; the checks below turn dx <= 0 into 3π/2.
                angle = 0.5 * CPConstants.PI;
            }

            // The edges go to the first matching branch: dx = 0 with dy > 0 gives 2π, which
            // normalizes to 0.
            if (dy >= 0 && dx <= 0)
            {
                angle = 2 * CPConstants.PI - angle;
            }
            else if (dy <= 0 && dx <= 0)
            {
                angle += CPConstants.PI;
            }
            else if (dy <= 0 && dx > 0)
            {
                angle = CPConstants.PI - angle;
            }

            Radian = angle;
        }


        /// <summary>
        /// Конструктор вычисляет азимут в локальной декартовой системе координат
        /// и нормирует его в диапазон от 0 до 2 * PI (360 градусов)
        /// </summary>
        /// <param name="start">Начальная точка направления</param>
        /// <param name="end">Конечная точка направления</param>
        public CPAzimuth(CPPoint2D start, CPPoint2D end):
            this(end.X - start.X, end.Y - start.Y)
        {
        }


        /// <summary>
        /// Конструктор вычисляет азимут в локальной декартовой системе координат
        /// и нормирует его в диапазон от 0 до 2 * PI (360 градусов)
        /// </summary>
		/// <param name="startX"></param>
		/// <param name="startY"></param>
		/// <param name="endX"></param>
		/// <param name="endY"></param>
        public CPAzimuth(double startX, double startY, double endX, double endY):
            this(endX - startX, endY - startY)
        {
        }


		/// <summary>
		/// Конструктор-копия
		/// </summary>
		/// <param name="azim"></param>
		public CPAzimuth(CPAzimuth azim)
        {
			// Skips the CPAngle copy constructor and reads the private field directly.
			radian = azim.radian;
	        AcceptSign = azim.AcceptSign;
        }


        public CPAzimuth CounterAzimuth()
        {
            // A negative result wraps by normalization, e.g. π/4 gives 5π/4.
            return new CPAzimuth(Radian - CPConstants.PI);
        }


		/// <summary>
		/// Вычисление дополнительного угла из азимута
		/// </summary>
		/// <returns></returns>
        public CPAngle ToAngle()
        {
            CPAngle ang = new CPAngle();

            if (radian != double.PositiveInfinity)
            {
                // The same transform as CPAngle.ToAzimuth, in reverse: azimuth from north,
                // clockwise, back to an angle from OX, counter-clockwise.
                ang.Radian = (CPConstants.PI / 2) - radian;
            }
            return ang;
        }

        /// <summary>
        /// Проверяет значение азимута и возвращает строковое представление в формате:
        /// [Направление]+градусы+минуты+секунды
        /// </summary>
        /// <param name="bearingType"></param>
        /// <param name="precision"></param>
        /// <param name="angUnit"></param>
        /// <returns></returns>
        public string ToBearing(int bearingType, int precision, AngularUnit angUnit)
        {
            string sdir1 = "";
            string sdir2 = "";
            string str = "";

            // The cardinal directions are compared at 8 decimals, so azimuths within about 1e-8 of
            // them count as exact.
            double mradian = CPMath.Fix(radian, 8);
            if ((mradian == 0) || (mradian == CPMath.Fix(2.0 * CPConstants.PI, 8)))
            {
                // For an exact cardinal direction the angle text is zero and only the direction
                // strings carry the meaning.
                str = new CPAzimuth(0.0).ToString(precision, angUnit);
                sdir1 = TortaTixStringTable.IDS_S;
                sdir2 = TortaTixStringTable.IDS_N;
            }
            else if (Radian < CPConstants.PI / 2)
            {
                str = new CPAzimuth(Radian).ToString(precision, angUnit);
                sdir1 = TortaTixStringTable.IDS_SW;
                sdir2 = TortaTixStringTable.IDS_NE;
            }
            else if (mradian == CPMath.Fix(CPConstants.PI / 2, 8))
            {
                str = new CPAzimuth(0.0).ToString(precision, angUnit);
                sdir1 = TortaTixStringTable.IDS_W;
                sdir2 = TortaTixStringTable.IDS_E;
            }
            else if (Radian < CPConstants.PI)
            {
                str = new CPAzimuth(CPConstants.PI - Radian).ToString(precision, angUnit);
                sdir1 = TortaTixStringTable.IDS_NW;
                sdir2 = TortaTixStringTable.IDS_SE;
            }
            else if (mradian == CPMath.Fix(CPConstants.PI, 8))
            {
                str = new CPAzimuth(0.0).ToString(precision, angUnit);
                sdir1 = TortaTixStringTable.IDS_N;
                sdir2 = TortaTixStringTable.IDS_S;
            }
            else if (Radian < 3 * CPConstants.PI / 2)
            {
                str = new CPAzimuth(Radian - CPConstants.PI).ToString(precision, angUnit);
                sdir1 = TortaTixStringTable.IDS_NE;
                sdir2 = TortaTixStringTable.IDS_SW;
            }
            else if (mradian == CPMath.Fix(3 * CPConstants.PI / 2, 8))
            {
                str = new CPAzimuth(0.0).ToString(precision, angUnit);
                sdir1 = TortaTixStringTable.IDS_E;
                sdir2 = TortaTixStringTable.IDS_W;
            }
            else
            {
                str = new CPAzimuth(2.0 * CPConstants.PI - Radian).ToString(precision, angUnit);
                sdir1 = TortaTixStringTable.IDS_SE;
                sdir2 = TortaTixStringTable.IDS_NW;
            }

            string ret = "";
            // 1 puts the first direction before the angle, 2 puts the second after it, and any
            // other value puts both around it.
            if (bearingType == 1)
            {
                ret = sdir1 + str;
            }
            else if (bearingType == 2)
            {
                ret = str + sdir2;
            }
            else
            {
                ret = sdir1 + str + sdir2;
            }

            return ret;
        }

        public override string ToString()
        {
            TypeConverter info = TypeDescriptor.GetConverter(typeof(CPAzimuth));
            return info.ConvertToString(this);
        }

        /// <summary>
        /// Returns the number of the quadrant the azimuth resides into
        /// </summary>
        public override byte GetQuadrant()
        {
            if (radian == double.PositiveInfinity)
            {
                throw new Exception("Invalid value");
            }
            // Quarter-turn division: π/4 gives 1 and 3π/2 gives 4. A negative azimuth with
            // AcceptSign gives 0 or wraps as a byte.
            return ((byte)(Radian / (CPConstants.PI/2) + 1));
        }

        public int SignedCompareWith(CPAzimuth oAz, int precision = 5)
        {
            // OnLine gives 0, Right gives -1, Left gives 1.
            PointPosition relation = CompareWith(oAz, precision);
            if (relation == PointPosition.Aligned)
            {
                return 0;
            }
            else if (relation == PointPosition.Right)
            {
                return -1;
            }

            return 1;
        }


        /// <summary>
        /// По азимутам направлений AB и AC определяет положение точки C
        /// относительно прямой AB
        /// </summary>
        /// <param name="oAz">Исходный объект для сравнения</param>
		/// <param name="precision"></param>
        /// <returns>
        /// Значение перечисления PointPosition, указывающее на месторасположение текущего объекта
        /// относительно объекта, переданного в качестве аргумента
        /// </returns>
        public PointPosition CompareWith(CPAzimuth oAz, int precision = 5)
        {
            // The implicit conversion to double returns Radian.
            double AzR2 = (double)oAz;
            AzR2 = AzR2 - radian;
            // Brings the difference into [0, 2π] so that the half-turn test below decides the
            // side.
            while (AzR2 < 0)
            {
                AzR2 += 2 * CPConstants.PI;
            }
            while (AzR2 > 2 * CPConstants.PI)
            {
                AzR2 -= 2 * CPConstants.PI;
            }
            double dAzR2 = CPMath.Fix(AzR2, precision);

            // Both 0 and π count as collinear, so the same direction and the opposite direction
            // both give OnLine.
            if (dAzR2 == 0 || dAzR2 == CPMath.Fix(CPConstants.PI, precision) || 
                dAzR2 == CPMath.Fix(2 * CPConstants.PI, precision))
            {
                return PointPosition.Aligned;
            }
            if (AzR2 < 1 * CPConstants.PI)
            {
                return PointPosition.Right;
            }
            else
            {
                return PointPosition.Left;
            }
        }

        public static implicit operator double(CPAzimuth azi)
        {
            return azi.Radian;
        }

        /// <summary>
        /// An implicit conversion from double lets a plain number be used as an azimuth, normalized
        /// to [0, 2π).
        /// </summary>
        public static implicit operator CPAzimuth(double azi)
        {
            return new CPAzimuth(azi);
        }

        public static CPAzimuth operator +(CPAzimuth azi, double value)
        {
            return new CPAzimuth(azi.Radian + value);
        }

        public static CPAzimuth operator +(double value, CPAzimuth azi)
        {
            return new CPAzimuth(azi.Radian + value);
        }

        public static CPAzimuth operator -(CPAzimuth azi, double value)
        {
            return new CPAzimuth(azi.Radian - value);
        }

        public static CPAzimuth operator -(double value, CPAzimuth azi)
        {
            return new CPAzimuth(value - azi.Radian);
        }
    }
}
