namespace TortaTix.Roads.HorizontalAlignment
{
    using SysaNix;
    using TortaTix.General;
    using TortaTix.Point;
    using System;
    using System.ComponentModel;
    using System.IO;

    /// <summary>
    /// A CPInsertion is an CPObject used to set the position of a stakeout on a specified horizontal curve.
    /// </summary>
    public class CPInsertion : CPObject
    {
        /// <summary> 
        /// Returns the Progressive of the CPInsertion.
        /// </summary>
        /// <returns>
        /// The Progressive of the CPInsertion, null if the value
        /// has not been set.
        /// </returns>
        public double? Progressive
        {
            get;
            set;
        }

        /// <summary>
        /// Returns the name of the CPInsertion.
        /// </summary>
        /// <returns> The name of the CPInsertion. </returns>
        public string StakeName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the notation type of this stake.
        /// </summary>
        [Browsable(false)]
        private StakingNotation StakeNotation
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the stakeout interval of this stake.
        /// </summary>
        [Browsable(false)]
        private double StakeoutInterval
        {
            get;
            set;
        }

        /// <summary>
        /// A constructor to instantiate a new CPInsertion.
        /// </summary>
        public CPInsertion()
            : base(ObjectType.Geometric, 1)
        {
            // The defaults apply to every loaded insertion, because notation and interval are
            // never serialized.
            StakeNotation = StakingNotation.Km3;
            StakeoutInterval = 20.0;
        }

        /// <summary>
        /// A constructor to instantiate a new CPInsertion.
        /// </summary>
        /// <param name="not"> The stakingnotation. </param>
        /// <param name="interval"> The stakeoutinterval. </param>
        public CPInsertion(StakingNotation not, double interval)
            : base(ObjectType.Geometric, 1)
        {
            StakeNotation = not;
            StakeoutInterval = interval;
        }

        /// <summary>
        /// A constructor to instantiate a new CPInsertion.
        /// </summary>
        /// <param name="insert"> The Insertion to copy. </param>
        public CPInsertion(CPInsertion insert)
            : base(ObjectType.Geometric, 1)
        {
            // Copying a private field of another instance is allowed inside the class, so the copy
            // keeps notation and interval too.
            StakeName = insert.StakeName;
            Progressive = insert.Progressive;
            StakeNotation = insert.StakeNotation;
            StakeoutInterval = insert.StakeoutInterval;
        }

        /// <summary>
        /// Sets the properties of this stake.
        /// </summary>
        public void SetStakeProperties(StakingNotation not, double interval)
        {
            StakeNotation = not;
            StakeoutInterval = interval;
        }

        /// <summary>
        /// This method is used for data serialization from a binary input stream.
        /// </summary>
        /// <param name="binStream">
        /// The BinaryReader object containing the binary input stream to be used for
        /// serialization.
        /// </param>
        public override void SerializeIn(BinaryReader binStream)
        {
            // Call the base's serialization method
            base.SerializeIn(binStream);

            // Version 1
            if (Version == 1)
            {
                // Read all fields
                StakeName = binStream.ReadString();
                // Positive infinity is read back as null, so an infinite progressive cannot
                // round-trip as a value.
                double value = binStream.ReadDouble();
                // Nullable double: positive infinity indicates Null (optimizes serializing)
                if (value == Double.PositiveInfinity)
                {
                    Progressive = null;
                }
                else
                {
                    Progressive = value;
                }
            }
        }

        /// <summary>
        /// This method is used for data serialization to a binary output stream.
        /// </summary>
        /// <param name="binStream">
        /// The BinaryWriter object containing the binary output stream to be used for
        /// serialization.
        /// </param>
        public override void SerializeOut(BinaryWriter binStream)
        {
            // Call the base's serialization method
            base.SerializeOut(binStream);

            // Write all fields
            binStream.Write(StakeName);
            // Nullable double: positive infinity indicates Null (optimizes serializing)
            if (!Progressive.HasValue)
            {
                // Positive infinity marks a missing progressive, and SerializeIn reads it back as
                // null.
                binStream.Write(Double.PositiveInfinity);
            }
            else
            {
                binStream.Write(Progressive.Value);
            }
        }
    }
}
