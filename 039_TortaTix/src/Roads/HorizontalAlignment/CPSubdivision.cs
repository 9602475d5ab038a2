using System.IO;
using SysaNix;

namespace TortaTix.Roads.HorizontalAlignment
{
    /// <summary>
    /// Horizontal alignment subdivision
    /// </summary>
    public class CPSubdivision: CPNameable
	{
        #region Public properties
        /// <summary>
        /// Initial progressive
        /// </summary>
        public double InitialProgressive { get; set; }
        /// <summary>
        /// End progressive
        /// </summary>
        public double EndProgressive { get; set; }
        /// <summary>
        /// Interval between stakes
        /// </summary>
        public double Interval { get; set; }
        /// <summary>
        /// Subdivision is visible?
        /// </summary>
        public bool Visible { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Default constructor
        /// </summary>
        public CPSubdivision() : base(SysaNix.ObjectType.Undefined, "", "", 1)
		{
			InitialProgressive = 0.0;
			EndProgressive = 0.0;
			Interval = 0.0;
			// A default subdivision starts hidden with a zero range and interval, while the
			// parameterised constructor makes it visible.
			Visible = false;
		}
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name">Name of subdivision</param>
        /// <param name="description">Description of subdivision</param>
        /// <param name="init">Initial progressive</param>
        /// <param name="end">End progressive</param>
        /// <param name="interval">Interval</param>
        public CPSubdivision(string name, string description, double init, double end, double interval) : base(name, description)
		{
			InitialProgressive = init;
			EndProgressive = end;
			Interval = interval;
			// No check is made that init is not greater than end or that the interval is positive;
			// callers must supply a meaningful range.
			Visible = true;
		}
        #endregion

        #region Serialization
        /// <summary>
        /// Serialize in
        /// </summary>
        /// <param name="binStream"><seealso cref="BinaryReader"/></param>
        public override void SerializeIn(BinaryReader binStream)
		{
			base.SerializeIn (binStream);

			// Fields are read only for version 1; any other version keeps the values already set.
			if (Version == 1)
			{
				InitialProgressive = binStream.ReadDouble();
				EndProgressive = binStream.ReadDouble();
				Interval = binStream.ReadDouble();
				Visible = binStream.ReadBoolean();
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

			// Field order must match the reads in SerializeIn: start, end, interval, visibility.
			binStream.Write(InitialProgressive);
			binStream.Write(EndProgressive);
			binStream.Write(Interval);
			binStream.Write(Visible);
		}
        #endregion
    }
}
