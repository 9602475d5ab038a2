/*
 * Stores the left and right values at one Progressive position and serializes these three doubles
 * after the base class's data. When Version is 1, they are read back in the same order.
 */
using System;
using SysaNix;
using System.IO;

namespace TortaTix.Roads.Super
{
    public class CPSuper : CPNameable
    {
        public double Progressive { get; set; }

        public double Left { get; set; }

        public double Right { get; set; }

        public CPSuper()
            : base()
        {
        }

        /// <summary>
        /// Copies only the three values; base-class state such as Name comes from base() and is not
        /// taken from the source.
        /// </summary>
        public CPSuper(CPSuper super)
            : base()
        {
            Progressive = super.Progressive;
            Left = super.Left;
            Right = super.Right;
        }

        public CPSuper(double progressive, double leftVal, double rightVal)
            : base()
        {
            Progressive = progressive;
            Left = leftVal;
            Right = rightVal;
        }

        #region CPObject

        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);

            if (Version == 1)
            {
                Progressive = binStream.ReadDouble();
                Left = binStream.ReadDouble();
                Right = binStream.ReadDouble();
            }
        }

        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);

            binStream.Write(Progressive);
            binStream.Write(Left);
            binStream.Write(Right);
        }

        #endregion
    }
}
