/*
 * Pairs a left carriageway and its super platform with an optional right carriageway and right
 * platform, using null when there is no right side. The copy constructor clones each part and
 * keeps null right parts null. In serialization the left parts are written unconditionally, while
 * each right part is preceded by a boolean that says whether it follows.
 */
using System;
using SysaNix;
using System.IO;

namespace TortaTix.Roads.Super
{
    public class CPSuperElevation : CPObject
    {
        /// <summary>
        /// Created by both constructors and read into in place by SerializeIn, which therefore
        /// needs it to be non-null.
        /// </summary>
        public CPCarriageway LeftCW { get; set; }
        public CPCarriageway RightCW { get; set; }
        public CPSuperPlatform LeftCWSuperPlatform { get; set; }
        public CPSuperPlatform RightCWSuperPlatform { get; set; }

        /// <summary>
        /// A new instance has only a left side; both right parts are null until they are set or
        /// read from a stream.
        /// </summary>
        public CPSuperElevation()
            : base()
        {
            Version = 1;

            LeftCW = new CPCarriageway();
            RightCW = null;
            LeftCWSuperPlatform = new CPSuperPlatform();
            RightCWSuperPlatform = null;

        }

        public CPSuperElevation(CPSuperElevation super)
            : base()
        {
            Version = 1;

            LeftCW = new CPCarriageway(super.LeftCW);
            // The right-side copies are made only when the source has a right side.
            RightCW = super.RightCW != null ? new CPCarriageway(super.RightCW) : null;
            LeftCWSuperPlatform = new CPSuperPlatform(super.LeftCWSuperPlatform);
            RightCWSuperPlatform = super.RightCWSuperPlatform != null ? new CPSuperPlatform(super.RightCWSuperPlatform) : null;
        }

        #region CPObject

        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);

            if (Version == 1)
            {
                LeftCW.SerializeIn(binStream);

                // The flag is true only when SerializeOut wrote a right carriageway, so a false
                // flag means no carriageway data follows.
                if (binStream.ReadBoolean())
                {
                    RightCW = new CPCarriageway();
                    RightCW.SerializeIn(binStream);
                }
                else
                {
                    RightCW = null;
                }

                // Read before the second flag because SerializeOut writes the left platform
                // between the two right-side blocks.
                LeftCWSuperPlatform.SerializeIn(binStream);

                if (binStream.ReadBoolean())
                {
                    RightCWSuperPlatform = new CPSuperPlatform();
                    RightCWSuperPlatform.SerializeIn(binStream);
                }
                else
                {
                    RightCWSuperPlatform = null;
                }
            }
        }

        /// <summary>
        /// Write order: base data, left carriageway, flag and right carriageway, left platform,
        /// flag and right platform; SerializeIn depends on this exact sequence.
        /// </summary>
        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);

            LeftCW.SerializeOut(binStream);

            if (RightCW != null)
            {
                binStream.Write(true);
                RightCW.SerializeOut(binStream);
            }
            else
            {
                binStream.Write(false);
            }

            LeftCWSuperPlatform.SerializeOut(binStream);

            if (RightCWSuperPlatform != null)
            {
                binStream.Write(true);
                RightCWSuperPlatform.SerializeOut(binStream);
            }
            else
            {
                binStream.Write(false);
            }
        }

        #endregion
    }
}
