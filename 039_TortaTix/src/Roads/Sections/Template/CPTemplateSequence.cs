using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

using SysaNix;

namespace TortaTix.Roads.Sections.Template
{
    /// <summary>
	/// Specifies a template's sequence
	/// </summary>
	public class CPTemplateSequence : CPObject
	{
		#region Properties

		/// <summary>
		/// Gets or sets template's steps
		/// </summary>
		public BindingList<CPTemplateStep> Steps { get; set; }

		/// <summary>
		/// Gets or sets a value indicating if the <see cref="CPTemplateSequence">sequence</see> has
		/// been recently updated
		/// </summary>
		public bool Updated { get; set; }

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="CPTemplateSequence"/> class
		/// </summary>
		public CPTemplateSequence()
			: base(ObjectType.Undefined)
		{
			// Updated always starts false, including when a sequence is copied.
			this.Steps = new BindingList<CPTemplateStep>();
			this.Updated = false;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CPTemplateSequence"/> class based on the
		/// steps of the specified <see cref="CPTemplateSequence">template sequence</see>
		/// </summary>
		/// <param name="templateSequence">The <see cref="CPTemplateSequence">template 
		/// sequence</see> to use</param>
		public CPTemplateSequence(CPTemplateSequence templateSequence):base(ObjectType.Undefined)
		{
			// Copies the existing steps into a new list, so adding or removing steps later does
			// not affect the source sequence. The step objects themselves are shared.
			this.Steps = new BindingList<CPTemplateStep>(new List<CPTemplateStep>(templateSequence.Steps));
			this.Updated = false;
		}

		#endregion

		#region Serialize methods

		/// <summary>
		/// Restores this instance from the specified <see cref="BinaryReader">data stream</see>
		/// </summary>
		/// <param name="binStream">The <see cref="BinaryReader">data stream</see></param>
		public override void SerializeIn(System.IO.BinaryReader binStream)
		{
			base.SerializeIn(binStream);

			byte v = 1;
			if (this.Version >= 100) { v = binStream.ReadByte(); }

			if (v >= 1)
			{
				// Loading replaces any existing steps, and Updated is read after all of them,
				// matching the order written by SerializeOut.
				this.Steps = new BindingList<CPTemplateStep>();
				int count = binStream.ReadInt32();
				for (int i = 0; i < count; i++)
				{
					CPTemplateStep item = new CPTemplateStep();
					item.SerializeIn(binStream);
					this.Steps.Add(item);
				}
				this.Updated = binStream.ReadBoolean();
			}
		}

		/// <summary>
		/// Stores this instance to the specified <see cref="BinaryWriter">data stream</see>
		/// </summary>
		/// <param name="binStream">The <see cref="BinaryWriter">data stream</see></param>
		public override void SerializeOut(System.IO.BinaryWriter binStream)
		{
			this.Version = 100;
			base.SerializeOut(binStream);
			binStream.Write((byte)2);

			binStream.Write(this.Steps.Count);
			foreach (CPTemplateStep step in this.Steps)
			{
				step.SerializeOut(binStream);
			}
			binStream.Write(this.Updated);
		}

		#endregion

	}
}
