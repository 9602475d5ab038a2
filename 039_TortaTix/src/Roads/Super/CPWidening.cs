namespace TortaTix.Roads.Super
{
    using System;
    using SysaNix;
    using System.IO;

    /// <summary>
    /// Defines a widening in as a carriageway with an extra non-widened carriageway inside to overlap with platform
    /// </summary>
    public class CPWidening : CPObject
    {
        public CPWidening()
            : base(ObjectType.Geometric, 1)
        {
            // LeftCW always exists after construction; RightCW is optional and starts as null.
            LeftCW = new CPCarriageway();
            RightCW = null;
        }

        /// <summary>
        /// Gets or Sets the left Carriageway
        /// </summary>
        public CPCarriageway LeftCW { get; set; }
        /// <summary>
        /// Gets or Sets the right Carriageway
        /// </summary>
        public CPCarriageway RightCW { get; set; }
        #region Serialization

        /// <summary>
        /// Read operation.
        /// </summary>
        /// <param name="binStream">Binary sream to the file to write in, positioned o the right WritePos through a Seek operation</param>
        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);
            if (Version == 1)
            {
                // LeftCW is read with no presence flag. RightCW is preceded by a boolean flag.
                LeftCW.SerializeIn(binStream);
                if (binStream.ReadBoolean())
                {
                    RightCW = new CPCarriageway();
                    RightCW.SerializeIn(binStream);
                }
                else
                {
                    // Reset to null so that a reused instance does not keep an earlier right
                    // carriageway.
                    RightCW = null;
                }
            }
        }

        /// <summary>
        /// Write operation. 
        /// </summary>
        /// <param name="binStream">Binary stream to the file to write in, positioned on the right WritePos through a Seek 
        /// operation</param>
        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);
            // LeftCW is written unconditionally, so it must not be null here. The flag written for
            // RightCW must stay in step with SerializeIn.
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
        }

        #endregion
    }
}
