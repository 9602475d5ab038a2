using System;
using System.ComponentModel;

using SysaNix;
using TortaTix.Roads.HorizontalAlignment;
 

namespace TortaTix.Roads.Sections.Template
{
	/// <summary>
	/// Specifies a typical sequence of a template's point
	/// </summary>
	public class CPTemplateStep : CPObject
	{

		#region Fields

		[Browsable(false)]
		private double prog;

		[Browsable(false)]
		private string stakeName;

		[Browsable(false)]
		private string templateName;

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the progressive
		/// </summary>
		public double? Progressive
		{
			// The value comes from Stake, not from prog. The setter stores into prog, which this
			// getter never reads, so setting Progressive has no visible effect on what it returns.
			get
			{
				// Both a null stake and an infinite stake progressive count as no value.
				if ((this.Stake != null) && (this.Stake.Progressive != double.PositiveInfinity))
					return this.Stake.Progressive;

				return null;
			}
			set
			{
				if (!(value.HasValue)) this.prog = double.PositiveInfinity;
				else this.prog = (double)value;
			}
		}

		/// <summary>
		/// Gets or sets the staking notation
		/// </summary>
		[Browsable(false)]
		private StakingNotation StakeNotation { get; set; }

		/// <summary>
		/// Gets or sets the stakeout interval
		/// </summary>
		[Browsable(false)]
		private double StakeoutInterval { get; set; }

		/// <summary>
		/// Gets or sets the stake name
		/// </summary>
		public string StakeName
		{
			get
			{
				// The name is derived each time from the progressive and the notation, so the
				// value passed to the setter is never returned.
				if (this.Progressive == null) return "";
				return CPStakeFormatter.ToString(Progressive.Value, this.StakeNotation, this.StakeoutInterval);
			}
			set
			{
				stakeName = value;
			}
		}

		/// <summary>
		/// Gets or sets the template's name
		/// </summary>
		public string TemplateName
		{
			get
			{
				// As with StakeName, the getter ignores the stored field and reads the template's
				// name.
				if (this.Template != null)
					return Template.Name;
				else
					return "";
			}
			set
			{
				templateName = value;
			}
		}

		/// <summary>
		/// Gets a value indicating if the current instance is valid
		/// </summary>
		[Browsable(false)]
		public bool IsValid
		{
			get
			{
				// A step is valid only when it has a finite stake progressive and a template whose
				// name is not empty.
				if (this.Progressive.HasValue && this.StakeName != "" && this.TemplateName != "")
					return true;
				else
					return false;
			}
		}

		/// <summary>
		/// Gets or sets the associated <see cref="CPTemplate">template</see>
		/// </summary>
		[Browsable(false)]
		public CPTemplate Template { get; set; }

		/// <summary>
		/// Gets or sets the associated <see cref="CPStake">stake</see>
		/// </summary>
		[Browsable(false)]
		public CPStake Stake { get; set; }

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="CPTemplateStep"/> class
		/// </summary>
		public CPTemplateStep()
			: base(ObjectType.Undefined)
		{
			this.prog = double.PositiveInfinity;
			this.Template = null;
			this.Stake = null;
			// Default notation is kilometres with a 20 interval; these only affect how StakeName
			// is formatted.
			this.StakeNotation = StakingNotation.Km1;
			this.StakeoutInterval = 20;
			this.stakeName = "";
			this.templateName = "";
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CPTemplateStep"/> class
		/// </summary>
		/// <param name="not">The staking notations</param>
		/// <param name="interval">The stakeout interval</param>
		public CPTemplateStep(StakingNotation not, double interval)
			: base(ObjectType.Undefined)
		{
			this.prog = double.PositiveInfinity;
			this.Template = null;
			this.Stake = null;
			this.StakeNotation = not;
			this.StakeoutInterval = interval;
			this.stakeName = "";
			this.templateName = "";
		}

		#endregion

		#region Methods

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
				// Only the progressive and a template name are restored, into placeholder objects.
				// The template here is not the library's instance and holds nothing but its name,
				// so a caller has to look it up by name, for example with CPTemplateLib.Find.
				this.Stake = new CPStake((CPStakeout)null);
				this.Stake.Progressive = binStream.ReadDouble();
				this.Template = new CPTemplate();
				this.Template.Name = binStream.ReadString();
				this.TemplateName = this.Template.Name;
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

			// A missing stake or progressive is written as positive infinity, which Progressive
			// then reports as no value after a reload.
			if ((this.Stake == null) || (this.Stake.Progressive == null))
				binStream.Write(double.PositiveInfinity);
			else
				binStream.Write(this.Stake.Progressive.Value);
			binStream.Write(this.TemplateName);
		}

		#endregion

	}
}
