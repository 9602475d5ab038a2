/*
 * Edits an angle that is stored in radians but shown in degrees, grades or radians, depending on
 * AngularUnit and Decimals. SetValue stores a value and formats the text. KeyPress limits typing
 * to digits, backspace and one decimal separator. Leave parses typed text in the current unit back
 * to radians and reformats it. Enter switches a degree display to the lowercase format. Positive
 * infinity marks "no value" and shows as empty text.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using SysaNix;
using System.Diagnostics;
using TortaTix.General;
using Janus.Windows.GridEX.EditControls;

namespace CPControls
{
	/// <summary>
	/// Editierfeld für CPAngle
	/// </summary>
	public class CPAngleEditBox : EditBox
	{
		/// <summary>
		/// alte Wert gibt es in der Janus EditBox leider protected im Konstruktor, 
		/// wird bei SetValue auf den neuen Wert gesetzt
		/// </summary>
		private double oldRadianValue;
		/// <summary>
		/// This single instance is changed in place and never replaced, so the object returned by
		/// Value reflects every later edit.
		/// </summary>
		private CPAngle angle;
		/// <summary>
		/// The text FormatValue last showed; Leave keeps the stored angle while the box still shows it.
		/// </summary>
		private string shownText = "";
		[Browsable(false)]
		public CPAngle Value
		{
			get { return angle; }
		}
		public AngularUnit AngularUnit
		{
			get; set;
		}
		public int Decimals
		{
			get; set; 
		}

		public CPAngleEditBox()
		{
			InitializeComponent();
			AngularUnit = AngularUnit.Degree;
			angle = new CPAngle();
			Decimals = 0;
		}
		private void InitializeComponent()
		{
			SuspendLayout();
			OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
			TextAlignment = Janus.Windows.GridEX.TextAlignment.Far;
			VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
			Enter += new EventHandler(CPAngleEditBox_Enter);
			KeyPress += new KeyPressEventHandler(CPAngleEditBox_KeyPress);
			Leave += new EventHandler(CPAngleEditBox_Leave);
			ResumeLayout(false);
			PerformLayout();
		}
		public void SetValue(CPAngle value)
		{
			// Both null and positive infinity become the empty-value marker.
			if (value==null || value.Radian == double.PositiveInfinity)
			{
                angle.Radian = double.PositiveInfinity; 
			}
			else
			{
                angle.Radian = value.Radian;
            }
			oldRadianValue = angle.Radian;
			FormatValue();
		}
		public void SetValue(double radian)
		{
			if(radian == double.PositiveInfinity)
			{
				angle.Radian = double.PositiveInfinity; 
			}
			else
			{
				angle.Radian = radian;
            }
			oldRadianValue = angle.Radian;
			FormatValue();
		}
		private void FormatValue(bool enter=false)
		{
			if (angle.Radian==double.PositiveInfinity)
			{
				this.Text = shownText = "";
                return;
            }
			string format = "";
			if (AngularUnit == AngularUnit.Degree)
			{
				if (enter) format = "d";
				else format = "D";
			}
			else if (AngularUnit == AngularUnit.Grade) format = "G";
			else format = "R";
			// For example, Degree with Decimals 2 outside Enter gives the format "D2", and
			// Decimals 0 leaves the format as just the letter.
			if(Decimals>0) format += Decimals.ToString();
            this.Text = shownText = angle.ToString(format);
        }
		private void CPAngleEditBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			Trace.WriteLine(string.Format("KeyPress: Char={0}", e.KeyChar));
			var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
			var separator = culture.NumberFormat.CurrencyDecimalSeparator;
			// The separator comes from the current culture's currency settings. Char 8 is
			// backspace. A second separator is rejected once the text already contains one.
			if ( ((e.KeyChar >= '0') && (e.KeyChar <= '9')) || (e.KeyChar == 8)
				 || ((e.KeyChar.ToString() == separator) && (!this.Text.Contains(separator))) )
			{
				//Zahlen und Dezimaltrennzeichen werden akzeptiert
                e.Handled = false;
			}
			else
			{
				//alles andere: nichts im eingabefeld
				e.Handled = true;
			}
		}
		private void CPAngleEditBox_Leave(object sender, EventArgs e)
		{
			if (this.Text.Length == 0)
			{
				// Empty text clears the angle without reformatting, so the box stays empty.
				angle.Radian = double.PositiveInfinity;
                return;
			}
			// Text left as shown (a mere focus change) keeps the angle at its full precision.
			if (this.Text == shownText)
			{
				this.FormatValue();
				return;
			}
			double value;
			try 
			{
				// This parses with the current culture. Any failure falls back to infinity, which
				// clears the angle. For example, typing "90" in Degree mode stores
				// DegreeToRadian(90).
				value = Convert.ToDouble(this.Text);
            }
			catch (Exception) 
			{
				value = double.PositiveInfinity;
			}
			if (value==double.PositiveInfinity)
			{
				angle.Radian = value;
			}
			//umrechnen in das geforderte Winkelmaß
			else if (AngularUnit == AngularUnit.Degree)
			{
				angle.Radian = CPAngle.DegreeToRadian(value);
			}
			else if (AngularUnit == AngularUnit.Grade)
			{
				angle.Radian = CPAngle.GradeToRadian(value);
			}
			else 
			{
				angle.Radian = value;
			}
			this.FormatValue();
		}
		private void CPAngleEditBox_Enter(object sender, EventArgs e)
		{
            // Only the degree unit has a separate entry format; other units keep their text on
            // Enter.
            if (AngularUnit == AngularUnit.Degree)
            {
                FormatValue(true);
            }
		}
		
	}
}
