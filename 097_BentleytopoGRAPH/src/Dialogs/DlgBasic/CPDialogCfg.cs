using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace Bentley.topoGRAPH.Dialogs.DlgBasic
{
	//-------------------------------------------------------------------------------

    /// <summary>
    /// Stored position, size and state of a dialog.
    /// </summary>
    public class CPDialogCfg : SysaNix.CPObject
	{
		//-------------------------------------------------------------------------------

        /// <summary>
        /// Location of the form.
        /// </summary>
		/// <value>The location.</value>
		public Point Location { get; set; }
		//-------------------------------------------------------------------------------

        /// <summary>
        /// Size of the form.
        /// </summary>
		/// <value>The size.</value>
		public Size Size { get; set; }
		//-------------------------------------------------------------------------------

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
		/// <value>The name.</value>
		public string Name { get; set; }
		//-------------------------------------------------------------------------------

        /// <summary>
        /// Gets or sets the start position.
        /// </summary>
		/// <value>The start position.</value>
		public long StartPosition { get; set; }
		//-------------------------------------------------------------------------------

        /// <summary>
        /// The state of the form.
        /// </summary>
		/// <value>The state.</value>
		public FormWindowState State { get; set; }
		//-------------------------------------------------------------------------------

		/// <summary>
		/// Initializes a new instance of the <see cref="CPDialogCfg"/> class.
		/// </summary>
		public CPDialogCfg() : base(SysaNix.ObjectType.Undefined, 1)
		{

		}
		//-------------------------------------------------------------------------------

		/// <summary>
		/// Initializes a new instance of the <see cref="CPDialogCfg"/> class.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="location">The location.</param>
		/// <param name="size">The size.</param>
		/// <param name="state">The state.</param>
		public CPDialogCfg(string name, Point location, Size size, FormWindowState state) : base(SysaNix.ObjectType.Undefined, 1)
        {
            this.Name = name;
            this.Location = new Point(location.X, location.Y);
            this.Size = new Size(size.Width, size.Height);
            this.State = state;
        }
		//-------------------------------------------------------------------------------

		/// <summary>
		/// Seralize a standard stream.
		/// </summary>
		/// <param name="binStream">The bin stream.</param>
		public override void SerializeIn(BinaryReader binStream)
        {
            // Taken before the base header is read, so it marks where this record starts in the
            // stream.
            this.StartPosition = binStream.BaseStream.Position;
            base.SerializeIn(binStream);

            // For any other version, Name, Location, Size and State keep their defaults.
            if (base.Version == 1)
            {
                // These fields must be read in the same order that SerializeOut writes them: name,
                // X, Y, width, height, state.
                this.Name = binStream.ReadString();
                var x = binStream.ReadInt32();
                var y = binStream.ReadInt32();
                var cx = binStream.ReadInt32();
                var cy = binStream.ReadInt32();

                // State is read before the four values above become Location and Size. It is
                // stored as the enum's integer value, for example Maximized is 2.
                this.State = (FormWindowState)binStream.ReadInt32();
                this.Location = new Point(x, y);
                this.Size = new Size(cx, cy);
            }
        }
		//-------------------------------------------------------------------------------

		/// <summary>
		/// Serialize out to a standard stream.
		/// </summary>
		/// <param name="binStream">The bin stream.</param>
		public override void SerializeOut(BinaryWriter binStream)
        {
            // The base header goes first because SerializeIn reads it first and then checks its
            // version.
            base.SerializeOut(binStream);

            // BinaryWriter writes the name with a length prefix and each number as 4 bytes.
            // Changing the order or the types breaks existing saved data unless the version is
            // raised.
            binStream.Write(this.Name);
            binStream.Write(this.Location.X);
            binStream.Write(this.Location.Y);

            binStream.Write(this.Size.Width);
            binStream.Write(this.Size.Height);

            binStream.Write((Int32)this.State);
        }
        //-------------------------------------------------------------------------------
    }
}
