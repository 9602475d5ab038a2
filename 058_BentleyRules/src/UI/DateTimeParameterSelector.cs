/*
 * Lets the user pick one day on a calendar and a time of day on an up-down picker, and writes the
 * combined DateTime into a rule parameter as the invariant string of DateTime.ToBinary.
 * SetParameterInfo must run before the dialog is shown. It reads any stored value through
 * TryGetStartingTime, falls back to the current time, and pushes the result into every control
 * through SetDates. After that, m_validatedDateTime is the one value the OK handler saves. A
 * calendar change rebuilds the DateTime and assigns it to the time picker, whose ValueChanged
 * handler updates that field and the label. GetLocalizedDisplayLabel reuses the same decoding, so
 * a stored value reads the same outside the dialog.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECSystem.Repository;
using System.Drawing;


namespace Bentley.Rules.UI
    {
    public class DateTimeParameterSelector : Form, IRuleParameterValueSelector
        {
        /// <summary>
        /// Parameter container read in SetParameterInfo. The OK handler may replace it by
        /// reference, and ParameterInstance hands it back to the caller.
        /// </summary>
        IECNamedValueContainer m_parameterStatement;
        /// <summary>
        /// The date and time the OK handler saves. SetDates and the time picker handler keep it in
        /// step with the controls.
        /// </summary>
        DateTime m_validatedDateTime;
        bool m_showAdvancedConfigurationOptions;

        private IContainer components;
        private MonthCalendar m_monthlyCalendar;
        private DateTimePicker m_timePicker;
        private Button m_cancelButton;
        private Button m_okButton;
        private Label m_selectedDateLabel;
        private Label m_labelForSelectedDate;

        public DateTimeParameterSelector ()
            {
            InitializeComponent ();
            }

        #region Private functions

        /// <summary>
        /// Decodes the stored value as a DateTime.ToBinary long, which packs the DateTimeKind
        /// together with the ticks. Local times encode as negative numbers, which is why a leading
        /// sign is allowed. It returns false with the current time when there is no starting value
        /// or the value does not parse as a long, so callers can tell a stored value from the
        /// fallback.
        /// </summary>
        static bool TryGetStartingTime (IECNamedValueContainer parameterStatement, out DateTime startingTime)
            {
            string startingValue = null;
            long longDateTime;

            //the start value is written out from internal representation to ticks
            if (ParameterSelectorHelper.TryGetStartingValue (parameterStatement, out startingValue) && long.TryParse (startingValue, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out longDateTime))
                {
                startingTime = DateTime.FromBinary (longDateTime);
                return true;
                }

            //default value is current time, this is in sync with the initialization value of the form used due to the designer
            startingTime = DateTime.Now;
            return false;
            }

        /// <summary>
        /// Sets the saved field first, so any picker or calendar handler raised by the next two
        /// assignments rebuilds the value from the same time of day. The label is refreshed last,
        /// in the current culture.
        /// </summary>
        void SetDates (DateTime date)
            {
            m_validatedDateTime = date;
            m_timePicker.Value = date;
            m_monthlyCalendar.SetDate (date);
            m_selectedDateLabel.Text = date.ToString (CultureInfo.CurrentCulture);
            }
        #endregion

        #region IRuleParameterValueSelector Members

        /// <summary>
        /// No repository connection is needed, because the value is chosen locally.
        /// </summary>
        public bool RequiresConnection
            {
            get
                {
                return false;
                }
            }

        /// <summary>
        /// Accepts every context type; only SupportsType limits which parameters this selector
        /// handles.
        /// </summary>
        public bool SupportsContextType (string parameterContextType)
            {
            return true;
            }

        /// <summary>
        /// Uses only the parameter statement; the connection, rule, context and assignment flag are
        /// not read. A missing or unreadable stored value leaves the dialog showing the current
        /// time.
        /// </summary>
        public void SetParameterInfo (RepositoryConnection connection, ECRule rule, IECNamedValueContainer parameterStatement, string parameterContextType, string parameterContext, string parameterTypeName, bool parameterRequiresAssignment)
            {
            DateTime startDateTime;

            //set the start value that must be formated as ticks
            TryGetStartingTime (parameterStatement, out startDateTime);

            SetDates(startDateTime);

            // Stored after the controls are filled, so the OK handler writes into this container.
            m_parameterStatement = parameterStatement;
            }

        public IECNamedValueContainer ParameterInstance
            {
            get
                {
                return m_parameterStatement;
                }
            }

        /// <summary>
        /// Matches only DateTime parameter type names.
        /// </summary>
        public bool SupportsType (string parameterType)
            {
            return RuleEditorHelper.TypeNameMatchesSupportedType (parameterType, new Type[] { typeof (DateTime) });
            }

        public bool ShowAdvancedConfigurationOptions
            {
            get
                {
                return m_showAdvancedConfigurationOptions;
                }
            set
                {
                m_showAdvancedConfigurationOptions = value;
                }
            }

        /// <summary>
        /// Returns the stored value formatted in the current culture. It returns null when nothing
        /// is stored or the value cannot be decoded, instead of showing the current-time fallback.
        /// </summary>
        public static string GetLocalizedDisplayLabel (IECNamedValueContainer parameter, int parameterId, string contextType, string typeName)
            {
            DateTime startDateTime;

            //set the start value that must be formated as ticks
            if (TryGetStartingTime (parameter, out startDateTime))
                return startDateTime.ToString (CultureInfo.CurrentCulture);

            return null;
            }

        #endregion

        #region Eventhandler

        private void m_dateTimePicker_ValueChanged (object sender, EventArgs e)
            {
            DateTime parsedDateTime = m_timePicker.Value;

            m_monthlyCalendar.SetDate (parsedDateTime);
            }

        /// <summary>
        /// Escape reaches this handler through the form's CancelButton. The handler sets Cancel
        /// explicitly and then closes.
        /// </summary>
        private void m_cancelButton_Click (object sender, EventArgs e)
            {
            DialogResult = DialogResult.Cancel;
            Close ();
            }

        /// <summary>
        /// Saves m_validatedDateTime as the invariant ToBinary string, with a current-culture
        /// display text. The result is OK only if TrySetParameterValue succeeds; otherwise the
        /// caller sees Cancel even though OK was pressed. Enter reaches this handler through
        /// AcceptButton.
        /// </summary>
        private void m_okButton_Click (object sender, EventArgs e)
            {
            //the return value is formated to be the internal representation
            if (ParameterSelectorHelper.TrySetParameterValue (ref m_parameterStatement, m_validatedDateTime.ToBinary().ToString(CultureInfo.InvariantCulture), m_validatedDateTime.ToString (CultureInfo.CurrentCulture)))
                DialogResult = DialogResult.OK;
            else
                DialogResult = DialogResult.Cancel;
            Close ();
            }

        /// <summary>
        /// Every time change lands here, including the one the calendar handler assigns. This makes
        /// the picker value the one that gets saved and shown in the label.
        /// </summary>
        private void m_timePicker_ValueChanged (object sender, EventArgs e)
            {
            m_validatedDateTime = m_timePicker.Value;
            m_selectedDateLabel.Text = m_validatedDateTime.ToString (CultureInfo.CurrentCulture);
            }

        /// <summary>
        /// Keeps the day from the calendar and the hour, minute and second from the saved value.
        /// For example, a time of 14:30:05 stays 14:30:05 when another day is clicked, but
        /// fractions of a second are not carried over. Setting the picker then raises its handler,
        /// which saves the result.
        /// </summary>
        private void m_monthlyCalendar_DateChanged (object sender, DateRangeEventArgs e)
            {
            DateTime date = m_monthlyCalendar.SelectionStart;

            //due to the selector you can only choose one day, the multiple date support from the standard monthly calendar
            //is disabled, because it is meaningless here
            m_timePicker.Value = new DateTime (date.Year, date.Month, date.Day, m_validatedDateTime.Hour, m_validatedDateTime.Minute, m_validatedDateTime.Second);
            }
        #endregion

        #region Designer

        /// <summary>
        /// Releases the designer container only when called from Dispose, not from a finalizer.
        /// </summary>
        protected override void Dispose (bool disposing)
            {
            if (disposing && (components != null))
                components.Dispose ();

            base.Dispose (disposing);
            }

        /// <summary>
        /// Resource entries supply text, sizes and positions; the lines below set behaviour and
        /// wire the event handlers.
        /// </summary>
        private void InitializeComponent ()
            {
            ComponentResourceManager resources = new ComponentResourceManager (typeof (DateTimeParameterSelector));
            this.m_monthlyCalendar = new MonthCalendar ();
            this.m_timePicker = new DateTimePicker ();
            this.m_cancelButton = new Button ();
            this.m_okButton = new Button ();
            this.m_selectedDateLabel = new Label ();
            this.m_labelForSelectedDate = new Label ();
            this.SuspendLayout ();
            //
            // m_monthlyCalendar
            //
            resources.ApplyResources (this.m_monthlyCalendar, "m_monthlyCalendar");
            this.m_monthlyCalendar.ForeColor = SystemColors.WindowText;
            // Allows one selectable day, so SelectionStart alone identifies the chosen date.
            this.m_monthlyCalendar.MaxSelectionCount = 1;
            this.m_monthlyCalendar.Name = "m_monthlyCalendar";
            this.m_monthlyCalendar.ShowToday = false;
            this.m_monthlyCalendar.ShowTodayCircle = false;
            this.m_monthlyCalendar.TitleBackColor = SystemColors.GradientActiveCaption;
            this.m_monthlyCalendar.DateChanged += new DateRangeEventHandler (this.m_monthlyCalendar_DateChanged);
            //
            // m_timePicker
            //
            resources.ApplyResources (this.m_timePicker, "m_timePicker");
            // Time format with up-down arrows shows and edits only the time part. Value still
            // carries the full date set by the calendar handler.
            this.m_timePicker.Format = DateTimePickerFormat.Time;
            this.m_timePicker.Name = "m_timePicker";
            this.m_timePicker.ShowUpDown = true;
            // Wires the handler that copies every picker change into the saved value and the
            // label.
            this.m_timePicker.ValueChanged += new EventHandler (this.m_timePicker_ValueChanged);
            //
            // m_cancelButton
            //
            resources.ApplyResources (this.m_cancelButton, "m_cancelButton");
            this.m_cancelButton.DialogResult = DialogResult.Cancel;
            this.m_cancelButton.Name = "m_cancelButton";
            this.m_cancelButton.UseVisualStyleBackColor = true;
            this.m_cancelButton.Click += new EventHandler (this.m_cancelButton_Click);
            //
            // m_okButton
            //
            resources.ApplyResources (this.m_okButton, "m_okButton");
            this.m_okButton.Name = "m_okButton";
            this.m_okButton.UseVisualStyleBackColor = true;
            this.m_okButton.Click += new EventHandler (this.m_okButton_Click);
            //
            // m_selectedDateLabel
            //
            resources.ApplyResources (this.m_selectedDateLabel, "m_selectedDateLabel");
            this.m_selectedDateLabel.BackColor = SystemColors.Control;
            this.m_selectedDateLabel.Name = "m_selectedDateLabel";
            //
            // m_labelForSelectedDate
            //
            resources.ApplyResources (this.m_labelForSelectedDate, "m_labelForSelectedDate");
            this.m_labelForSelectedDate.Name = "m_labelForSelectedDate";
            //
            // DateTimeParameterSelector
            //
            this.AcceptButton = this.m_okButton;
            resources.ApplyResources (this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.m_cancelButton;
            this.Controls.Add (this.m_labelForSelectedDate);
            this.Controls.Add (this.m_selectedDateLabel);
            this.Controls.Add (this.m_okButton);
            this.Controls.Add (this.m_cancelButton);
            this.Controls.Add (this.m_timePicker);
            this.Controls.Add (this.m_monthlyCalendar);
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.Name = "DateTimeParameterSelector";
            this.ShowIcon = false;
            // Layout resumes only after every control is added, so the controls are laid out once.
            this.ResumeLayout (false);
            this.PerformLayout ();
            }

        #endregion
        }
    }
