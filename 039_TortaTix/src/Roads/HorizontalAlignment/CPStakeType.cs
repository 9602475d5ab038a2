using System;
using System.IO;
using SysaNix;

namespace TortaTix.Roads.HorizontalAlignment
{
    /// <summary>
    /// Stake type
    /// </summary>
    public class CPStakeType : CPObject
	{
        #region Public properties
        /// <summary>
        /// Type of stake
        /// </summary>
        public StakeType StakeType { get; private set; }
        /// <summary>
        /// GUID based on the horizontal type
        /// </summary>
        public Guid GuidType { get; private set; }
        #endregion

        #region Constructor
        /// <summary>
        /// Default constructor
        /// </summary>
        public CPStakeType(): base(SysaNix.ObjectType.Undefined, 1)
		{
			// Axis with an empty GUID is the only combination the typed constructors accept
			// without a horizontal type, so the default instance is already valid before
			// SerializeIn overwrites it.
			StakeType = StakeType.Axis;
            GuidType = Guid.Empty;
		}
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="type">
        /// <seealso cref="StakeType"/> Type of stake
        /// </param>
        /// <param name="guidType">Horizontal type ID</param>
        public CPStakeType(StakeType type, Guid guidType) : base(SysaNix.ObjectType.Undefined, 1)
		{
            // Axis and NotableHorizontal never refer to a horizontal type; every other stake type
            // must name one, so the GUID rule depends on the type.
            if (type == StakeType.Axis || type == StakeType.NotableHorizontal)
            {
                if (guidType != Guid.Empty)
                    throw new Exception("GUID must be emtpy for " + type.ToString());

                GuidType = Guid.Empty;
            }
            else
            {
                if (guidType == Guid.Empty)
                    throw new Exception("GUID cannot be emtpy for " + type.ToString());

                GuidType = guidType;
            }

			StakeType = type;
		}
        /// <summary>
        /// Constructor for Axis and NotableHorizontal stake types
        /// </summary>
        /// <param name="type">
        /// <seealso cref="StakeType"/> Axis and NotableHorizontal
        /// </param>
        public CPStakeType(StakeType type) : base(SysaNix.ObjectType.Undefined, 1)
        {
            // Only the two types that take no GUID are allowed here; any other type would be left
            // with an empty GUID it is not allowed to have.
            if (type != StakeType.Axis && type != StakeType.NotableHorizontal)
                throw new Exception("Invaid type");

			StakeType = type;
            GuidType = Guid.Empty;
		}
        #endregion

        #region Serialization
        /// <summary>
        /// Serialize in
        /// </summary>
        /// <param name="binStream"><seealso cref="BinaryReader"/></param>
        public override void SerializeIn(BinaryReader binStream)
		{
			base.SerializeIn(binStream);

			// Fields are read only for version 1; any other version leaves the defaults (Axis,
			// empty GUID) in place.
			if (Version == 1)
			{
				StakeType = (StakeType)binStream.ReadInt32();
                // The GUID is stored as its string form, so a malformed string in the stream makes
                // the Guid constructor throw.
                GuidType = new Guid(binStream.ReadString());
			}
		}
        /// <summary>
        /// Serialize out
        /// </summary>
        /// <param name="binStream">
        /// <seealso cref="BinaryWriter"/>
        /// </param>
        public override void SerializeOut(BinaryWriter binStream)
		{
			base.SerializeOut (binStream);

			binStream.Write((int)StakeType);
            // Written as text to match the string read in SerializeIn; an empty GUID is written
            // too, so every record has the same shape.
            binStream.Write(GuidType.ToString());
		}
        #endregion
    }
}
