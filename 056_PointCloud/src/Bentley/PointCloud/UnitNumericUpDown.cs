/*
 * Provides an up-down control whose Value is a length in meters, bounded by Minimum and Maximum,
 * while its text shows and accepts that length in the attached model's units. ModelReference
 * supplies uorPerMeter and uorPerMaster. UpdateEditText turns Value into UORs for
 * CoordinateFormatter, and ParseEditText turns typed text back into meters. The arrow buttons step
 * by one master unit, or ten once a press has been held long enough. BeginInit and EndInit nest
 * through suppress_validation, which lifts the range check in Value and holds off text refreshes
 * until the outermost EndInit.
 */
using System;
using Bentley.Ustn;
using System.Windows.Forms;

namespace Bentley.PointCloud
{
    #region Global

    /// <summary>
    /// Inherited up-down controls that handles MicroStation's units.
    /// </summary>
    public class UnitNumericUpDown : UpDownBase, System.ComponentModel.ISupportInitialize
    {

        #region Construction
        public UnitNumericUpDown()
        {
            // If any assignment throws, the finally block disposes the control. uorPerMeter and
            // uorPerMaster stay 0 until ModelReference is set.
            bool complet = false;
            try
            {
                modelReference = null;
                suppress_validation = 0;
                maximum = 100.0;
                minimum = 0.0;
                startTime = 0;
                complet = true;
            }
            finally
            {
                if (!complet)
                {
                    Dispose(true);
                }
            }
        }
        #endregion

        #region Fields
        /// <summary>
        /// Depth of nested BeginInit calls; while it is above 0, Value skips its range check and
        /// UpdateEditText does nothing.
        /// </summary>
        private int suppress_validation;
        private double maximum;
        private double minimum;
        private double dvalue;
        private double uorPerMeter;
        private double uorPerMaster;
        private int startTime;
        #endregion

        #region Events

        public event EventHandler ValueChanged;
        #endregion

        #region Properties

        private Bentley.Internal.MicroStation.ModelReference modelReference;
        /// <summary>
        /// Set the model attached to the up down control
        /// </summary>
        public unsafe Bentley.Internal.MicroStation.ModelReference ModelReference
        {
            // value must not be null, since both factors are read through its DgnModelRefPtr; the
            // text is not refreshed here.
            set
            {
                modelReference = value;

                uorPerMeter = Module1.mdlModelRef_getUorPerMeter((DgnModelRef*)value.DgnModelRefPtr);
                uorPerMaster = Module1.mdlModelRef_getUorPerMaster((DgnModelRef*)modelReference.DgnModelRefPtr);
            }
            get
            {
                return modelReference;
            }
        }

        public double Maximum
        {
            get
            {
                return maximum;
            }
            // maximum is stored before Value is pulled down, so the new value passes the range
            // check: with 0..100 and Value 80, setting Maximum to 50 gives Value 50 and raises
            // ValueChanged.
            set
            {
                maximum = value;

                if (minimum > value)
                {
                    minimum = value;
                }
                if (dvalue > value)
                {
                    Value = value;
                }
            }
        }

        public double Minimum
        {
            get
            {
                return minimum;
            }
            // Mirrors Maximum: raising Minimum to 20 while Value is 5 lifts Value to 20, and a
            // smaller maximum is raised to match.
            set
            {
                minimum = value;

                if (maximum < value)
                {
                    maximum = value;
                }
                if (dvalue < value)
                {
                    Value = value;
                }
            }
        }

        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
            }
        }

        public double Value
        {
            get
            {
                return dvalue;
            }
            set
            {
                // Outside BeginInit/EndInit an out-of-range value throws; inside, any value is
                // stored. An equal value does nothing, so ValueChanged and the text refresh follow
                // only real changes.
                if (suppress_validation <= 0)
                {
                    if (value < minimum || value > maximum)
                    {
                        throw new System.ArgumentException("MyNumericUpDown.Value must be within the specified Minimum and Maximum values", "value");
                    }
                }

                if (value != dvalue)
                {
                    dvalue = value;
                    OnValueChanged(EventArgs.Empty);
                    UpdateEditText();
                }
            }
        }
        #endregion
        #region Methods

        /// <summary>
        /// Signals the object that initialization is starting.
        /// </summary>
        public virtual void BeginInit()
        {
            suppress_validation = suppress_validation + 1;
        }

        /// <summary>
        /// Decrease the value of the control.
        /// </summary>
        public override void DownButton()
        {
            // Pending typed text is read first so the step starts from what the user sees;
            // Math.Max clamps instead of throwing, so 0.3 minus a step of 0.5 with Minimum 0 gives
            // 0.
            if (UserEdit)
                ParseEditText();

            Value = Math.Max(minimum, dvalue - GetCurrentIncrement());
        }

        /// <summary>
        /// Signals the object that initialization is complete.
        /// </summary>
        public virtual void EndInit()
        {
            int i = suppress_validation - 1;
            suppress_validation = i;
            if (i == 0)
            {
                UpdateEditText();
            }
        }

        /// <summary>
        /// Increase the value of the control.
        /// </summary>
        public override void UpButton()
        {
            if (UserEdit)
                ParseEditText();

            Value = Math.Min(maximum, GetCurrentIncrement() + dvalue);
        }
        #endregion

        #region Protected methods
        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Releasing the mouse or a key restarts timing, so the next press steps by one master
            // unit again.
            startTime = 0;
            base.OnMouseUp(e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            startTime = 0;
            base.OnKeyUp(e);
        }

        protected override void OnTextBoxKeyPress(Object source, KeyPressEventArgs e)
        {
			// With Ctrl or Alt held, nothing happens here, not even the base handling.
			if ((System.Windows.Forms.Control.ModifierKeys & ~(System.Windows.Forms.Keys.Shift)) == 0)
            {
                string acceptedChars = "\b.:0123456789";

                // The minus sign is allowed only when Minimum is negative; any other key not in
                // the list is marked handled and does not reach the text.
                if (minimum < 0)
                {
                    acceptedChars = "\b-.:0123456789";
                }

                if (acceptedChars.IndexOf(e.KeyChar) < 0)
                {
                    e.Handled = true;
                }

                base.OnTextBoxKeyPress(source, e);
            }
        }

        protected virtual void OnValueChanged(EventArgs e)
        {
            EventHandler eh = ValueChanged;
            if (eh != null)
            {
                eh(this, e);
            }
        }

        /// <summary>
        /// Refresh the text display:
        /// </summary>
        protected override void UpdateEditText()
        {
            if (suppress_validation <= 0)
            {
                if (UserEdit)
                {
                    ParseEditText();
                }

                // Multiplying by uorPerMeter gives UORs: Value 2.0 with uorPerMeter 1000 formats
                // 2000 UORs. ChangingText marks the next assignment as programmatic rather than a
                // user edit.
                double dDoit = Value * uorPerMeter;
                ChangingText = true;
                Text = Bentley.MicroStation.WinForms.ECPropertyPane.CoordinateFormatter.CoordinateToString(dDoit, modelReference, -1, false);
            }
        }

        #endregion
        #region Private methods

        /// <summary>
        /// Reads the typed text (in the model's master units) back into Value, in meters, kept within Minimum and
        /// Maximum; text that is not a number leaves Value as it was.
        /// </summary>
        private void ParseEditText()
        {
            try
            {
                // Without a model the text is read as a plain number of master units; with
                // uorPerMaster 500 and uorPerMeter 1000, "4" gives 2000 UORs and then 2.0 meters,
                // clamped into range. While uorPerMeter is still 0, the assignment is skipped.
                double uors = null == modelReference ? double.Parse(Text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.CurrentCulture) * uorPerMaster : modelReference.ParseCoordinate(Text, false);
                if (0 != uorPerMeter)
                    Value = Math.Max(minimum, Math.Min(maximum, uors / uorPerMeter));
            }
            catch (FormatException)
            {
            }
            finally
            {
                // Cleared even when the text was bad, so that text is not parsed again and the
                // next UpdateEditText shows Value instead.
                UserEdit = false;
            }
        }

        /// <summary>
        /// Get the action distance
        /// </summary>
        private double GetCurrentIncrement()
        {
            // Timing starts at the first step and is reset by OnMouseUp and OnKeyUp, so each press
            // and hold is timed from its start.
            if (startTime == 0)
            {
                startTime = Module1.clock();
            }

            if (Module1.clock() - startTime < 3000 /* 3 secondes*/)
            {
                // One master unit in meters: with uorPerMaster 500 and uorPerMeter 1000 the step
                // is 0.5, and after 3000 clock units of holding it becomes 5.
                return uorPerMaster / uorPerMeter;
            }
            else
            {
                return uorPerMaster / uorPerMeter * 10;
            }
        }
        #endregion

        #region Events related

        #region Focus related

        protected override void OnLostFocus(EventArgs e)
        {
            // Typed text is committed and then reformatted, so a valid entry is redisplayed in the
            // model's format and a bad one is replaced by Value.
            ParseEditText();
            UpdateEditText();
        }

        protected override void ValidateEditText()
        {
            ParseEditText();
            UpdateEditText();
        }
        #endregion
        #endregion
    }
    #endregion
}
