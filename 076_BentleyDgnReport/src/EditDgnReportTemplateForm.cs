namespace Bentley.DgnReport
{
    using System;
    using System.Globalization;
    using System.Windows.Forms;

    using Bentley.EC.ReportingServices;
    using Bentley.ECObjects.Instance;
    using Bentley.ECObjects.Schema;

    /// <summary>
    /// Lets the user set the values of a report template: one row per property of the template's
    /// class. OK writes them to the template's instance; Cancel leaves it as it was.
    /// </summary>
    internal class EditDgnReportTemplateForm : Form
    {
        private readonly IECReportTemplate m_template;
        private readonly DataGridView m_grid = new DataGridView();

        public EditDgnReportTemplateForm(IECReportTemplate reportTemplate, string windowTitle)
        {
            m_template = reportTemplate;
            Text = windowTitle;
            m_grid.Dock = DockStyle.Fill;
            m_grid.AllowUserToAddRows = false;
            m_grid.Columns.Add("Property", "Property");
            m_grid.Columns.Add("Value", "Value");
            m_grid.Columns[0].ReadOnly = true;
            foreach (IECProperty property in reportTemplate.Instance.ClassDefinition)
            {
                IECPropertyValue value = reportTemplate.Instance[property.Name];
                m_grid.Rows.Add(property.Name, null == value || value.IsNull ? string.Empty : Convert.ToString(value.NativeValue, CultureInfo.CurrentCulture));
            }
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
            Controls.Add(m_grid);
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// Shows the form; the edited template on OK, null on Cancel.
        /// </summary>
        public IECReportTemplate EditDgnReportTemplate()
        {
            if (ShowDialog() != DialogResult.OK)
                return null;
            foreach (DataGridViewRow row in m_grid.Rows)
            {
                IECPropertyValue value = m_template.Instance[(string)row.Cells[0].Value];
                string text = Convert.ToString(row.Cells[1].Value, CultureInfo.CurrentCulture);
                IECPrimitiveType type = m_template.Instance.ClassDefinition[(string)row.Cells[0].Value].Type as IECPrimitiveType;
                if (string.IsNullOrEmpty(text) && (null == type || type.NativeCLRType != typeof(bool)))
                    m_template.Instance.RemoveValue(value);
                else if (null != type && type.NativeCLRType == typeof(bool))
                    value.NativeValue = bool.Parse(string.IsNullOrEmpty(text) ? bool.FalseString : text);
                else if (null != type && type.NativeCLRType == typeof(double))
                    value.NativeValue = double.Parse(text, CultureInfo.CurrentCulture);
                else
                    value.StringValue = text;
            }
            return m_template;
        }
    }
}
