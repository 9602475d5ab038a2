/*
 * Gathers the values for a spiral–arc–spiral–arc–spiral curve fit from the dialog's edit boxes,
 * fills in missing spiral values and rejects incomplete or conflicting input. On OK,
 * buttonOk_Click resets every property to positive infinity or a new CPAngle, copies each
 * non-blank box into its property, then calls ValidateData. ValidateData completes the first
 * spiral, then the second, then the intermediate spiral, whose radius Ri depends on the derived R1
 * and R2. A failed check keeps the dialog open, so the properties hold completed values only after
 * an accepted OK.
 */
using System;
using System.Windows.Forms;


using SysaNix;
using TortaTix.General;
using Bentley.topoGRAPH.Dialogs.DlgBasic;

namespace Bentley.topoGRAPH.Dialogs.CurveFitting
{
	public partial class DlgCurveFittingSpCircSpCircSp : DlgParent
	{
		private double _A1;
		private double _R1;
		private double _L1;
		private CPAngle _CA1;

		private double _Ai;
		private double _Li;
		private CPAngle _CA2;

		private double _A2;
		private double _R2;
		private double _L2;
		private double _Ri;

		public double A1
		{
			get { return _A1; }
			set { _A1 = value; }
		}

		public double R1
		{
			get { return _R1; }
			set { _R1 = value; }
		}

		public double L1
		{
			get { return _L1; }
			set { _L1 = value; }
		}

		public CPAngle CA1
		{
			get { return _CA1; }
			set { _CA1 = value; }
		}

		public double Ai
		{
			get { return _Ai; }
			set { _Ai = value; }
		}

		public double Li
		{
			get { return _Li; }
			set { _Li = value; }
		}

		public CPAngle CA2
		{
			get { return _CA2; }
			set { _CA2 = value; }
		}

		public double A2
		{
			get { return _A2; }
			set { _A2 = value; }
		}

		public double R2
		{
			get { return _R2; }
			set { _R2 = value; }
		}

		public double L2
		{
			get { return _L2; }
			set { _L2 = value; }
		}

		public double Ri
		{
			get { return _Ri; }
			set { _Ri = value; }
		}

		public DlgCurveFittingSpCircSpCircSp()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
		}

		void DlgCurveFittingSpCircSpCircSp_Load(object sender, EventArgs e)
		{
		}

		void buttonOk_Click(object sender, EventArgs e)
		{
			// Positive infinity marks a blank box, and ValidateData treats infinity and zero alike
			// as a missing value.
			A1 = double.PositiveInfinity;
			R1 = double.PositiveInfinity;
			L1 = double.PositiveInfinity;
			CA1 = new CPAngle();

			Ai = double.PositiveInfinity;
			Li = double.PositiveInfinity;
			CA2 = new CPAngle();

			A2 = double.PositiveInfinity;
			R2 = double.PositiveInfinity;
			L2 = double.PositiveInfinity;

			// The blank test uses the box text rather than RealValue, so a box holding only spaces
			// counts as empty.
			if (editInA.Text.Trim().Length > 0)
			{
				A1 = editInA.RealValue;
			}
			if (editInR.Text.Trim().Length > 0)
			{
				R1 = editInR.RealValue;
			}
			if (editInL.Text.Trim().Length > 0)
			{
				L1 = editInL.RealValue;
			}
			if (editCA1.Text.Trim().Length > 0)
			{
				CA1 = editCA1.Value;
			}

			if (editIntermA.Text.Trim().Length > 0)
			{
				Ai = editIntermA.RealValue;
			}
			if (editIntermL.Text.Trim().Length > 0)
			{
				Li = editIntermL.RealValue;
			}
			if (editCA2.Text.Trim().Length > 0)
			{
				CA2 = editCA2.Value;
			}

			if (editOutA.Text.Trim().Length > 0)
			{
				A2 = editOutA.RealValue;
			}
			if (editOutR.Text.Trim().Length > 0)
			{
				R2 = editOutR.RealValue;
			}
			if (editOutL.Text.Trim().Length > 0)
			{
				L2 = editOutL.RealValue;
			}

			// Setting DialogResult to None cancels the close that the OK button's DialogResult
			// would otherwise cause, leaving the user's entries in place.
			if (!ValidateData())
			{
				DialogResult = DialogResult.None;
			}
		}

		/// <summary>
		/// Derives missing spiral values in place and returns false after showing a message when
		/// input is incomplete or conflicting. Each later block runs only while Msg is still empty,
		/// so only the first failure is reported.
		/// </summary>
		System.Boolean ValidateData()
		{
			System.String Msg = "";
			// At least one of the two angles must be finite and positive, or no other check runs.
			System.Double DeltaOne = CA1.Radian;
			System.Double DeltaTwo = CA2.Radian;
			//
			if ((DeltaOne == System.Double.PositiveInfinity) || (DeltaOne <= 0))
			{
				if ((DeltaTwo == System.Double.PositiveInfinity) || (DeltaTwo <= 0))
				{
					Msg = DialogsStringTable.InformOneAngle;
				}
			}
			//
			System.Int32 Data = 7;		//	binary value = 0111
			// Data is a bit set, 1 for A, 2 for R and 4 for L, and each missing value clears its
			// bit. For example, with A1 100, R1 200 and L1 blank, Data is 7 − 4 = 3.
			if (Msg.Length == 0)
			{
				//	create the check value for the first spiral
				if ((A1 == System.Double.PositiveInfinity) || (A1 == 0))
				{
					--Data;
				}
				if ((R1 == System.Double.PositiveInfinity) || (R1 == 0))
				{
					Data -= 2;
				}
				if ((L1 == System.Double.PositiveInfinity) || (L1 == 0))
				{
					Data -= 4;
				}
				//	 determine the data
				switch (Data)
				{
					case 3:
						// With the example values, L1 = 100·100/200 = 50.
						L1 = A1 * A1 / R1;
						break;
					case 5:
						R1 = A1 * A1 / L1;
						break;
					case 6:
						A1 = System.Math.Sqrt(R1 * L1);
						break;
					case 7:
						// All three values were given, so they are checked against each other
						// instead of derived.
						if (DlgCurveFittingSpCircCircSp.IncompatibleSpiralData(A1, R1, L1))
						{
							Msg = DialogsStringTable.IncompatibleData;
						}
						break;
					default:
						// Data 0, 1, 2 or 4 means two or more of A, R and L are missing.
						Msg = DialogsStringTable.IncompleteData;
						break;
				}
			}
			//
			if (Msg.Length == 0)
			{
				//	create the initial check value for the second spiral
				Data = 7;
				// Same bit scheme as the first spiral, applied to A2, R2 and L2.
				if ((A2 == System.Double.PositiveInfinity) || (A2 == 0))
				{
					--Data;
				}
				if ((R2 == System.Double.PositiveInfinity) || (R2 == 0))
				{
					Data -= 2;
				}
				if ((L2 == System.Double.PositiveInfinity) || (L2 == 0))
				{
					Data -= 4;
				}
				//	 determine the data
				switch (Data)
				{
					case 3:
						L2 = A2 * A2 / R2;
						break;
					case 5:
						R2 = A2 * A2 / L2;
						break;
					case 6:
						A2 = System.Math.Sqrt(R2 * L2);
						break;
					case 7:
						if (DlgCurveFittingSpCircCircSp.IncompatibleSpiralData(A2, R2, L2))
						{
							Msg = DialogsStringTable.IncompatibleData;
						}
						break;
					default:
						Msg = DialogsStringTable.IncompleteData;
						break;
				}
			}
			//
			if (Msg.Length == 0)
			{
				//	create the initial check value for the intermediate spiral
				Data = 3;
				// Only two bits are used here, 1 for Ai and 2 for Li, because the radius is never
				// entered.
				if ((Ai == System.Double.PositiveInfinity) || (Ai == 0))
				{
					--Data;
				}
				if ((Li == System.Double.PositiveInfinity) || (Li == 0))
				{
					Data -= 2;
				}
				// This runs after both outer spirals so R1 and R2 are already derived. The intermediate
				// spiral's radius is R1·R2/|R1−R2|, e.g. R1 300 and R2 200 give Ri 600.
				Ri = R1 * R2 / System.Math.Abs(R1 - R2);
				//	 determine the data
				switch (Data)
				{
					case 1:
						Li = Ai * Ai / Ri;
						break;
					case 2:
						// Only Li was given; for example, Li 60 and Ri 600 give Ai = √36000 ≈
						// 189.7.
						Ai = System.Math.Sqrt(Li * Ri);
						break;
					case 3:
						if (DlgCurveFittingSpCircCircSp.IncompatibleSpiralData(Ai, Ri, Li))
						{
							Msg = DialogsStringTable.IncompatibleData;
						}
						break;
					default:
						// Data 0 means both Ai and Li are missing.
						Msg = DialogsStringTable.IncompleteData;
						break;
				}
			}
			//
			if (Msg.Length > 0)
			{
				CPUserMessage.Show(Msg, MessageType.Message);
				return false;
			}

			return true;
		}
	}
}
