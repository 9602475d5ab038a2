using System;
using System.Globalization;
using System.Windows.Forms;
using Bentley.ECObjects.Instance;

namespace Bentley.GeoCoordinates
    {
    /// <summary>
    /// Edits the values of a reprojection settings instance in place: one row per property, a check box for the
    /// flags (integer 0/1), a text box for the numbers.
    /// </summary>
    public class ReprojectionSettingsPanel : UserControl
        {
        private readonly IECInstance m_settings;
        private readonly TableLayoutPanel m_table;

        public ReprojectionSettingsPanel (IECInstance settings)
            {
            m_settings = settings;
            m_table = new TableLayoutPanel ();
            m_table.Dock = DockStyle.Fill;
            m_table.ColumnCount = 2;
            m_table.AutoScroll = true;
            foreach (IECPropertyValue value in settings)
                {
                Label label = new Label ();
                label.Text = GeoCoordinateLocalization.GetLocalizedString (value.AccessString);
                label.AutoSize = true;
                m_table.Controls.Add (label);
                m_table.Controls.Add (CreateEditor (value));
                }
            Controls.Add (m_table);
            }

        public IECInstance Settings { get { return m_settings; } }

        private static bool IsFlag (IECPropertyValue value)
            {
            string name = value.AccessString;
            return name.StartsWith ("Scale") || name.StartsWith ("Rotate") || name == "PostStrokeLinear" || name == "ReprojectElevation";
            }

        private static Control CreateEditor (IECPropertyValue value)
            {
            if (IsFlag (value))
                {
                CheckBox check = new CheckBox ();
                check.Checked = !value.IsNull && 0 != value.IntValue;
                check.CheckedChanged += delegate { value.IntValue = check.Checked ? 1 : 0; };
                return check;
                }
            TextBox text = new TextBox ();
            bool isDouble = value.NativeValue is double;
            text.Text = value.IsNull ? "" : (isDouble ? value.DoubleValue.ToString (CultureInfo.CurrentCulture) : value.IntValue.ToString (CultureInfo.CurrentCulture));
            text.Validating += delegate (object sender, System.ComponentModel.CancelEventArgs e)
                {
                double number;
                if (!double.TryParse (text.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out number))
                    {
                    e.Cancel = true;
                    return;
                    }
                if (isDouble)
                    value.DoubleValue = number;
                else
                    value.IntValue = (int) number;
                };
            return text;
            }
        }
    }
