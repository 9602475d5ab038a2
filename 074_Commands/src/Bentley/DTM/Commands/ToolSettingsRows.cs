using System.Windows.Forms;

namespace Bentley.DTM.Commands
{
  /// <summary>
  /// Lays out the analysis commands' tool settings forms: one row a setting, its localized label on the left.
  /// </summary>
  internal static class ToolSettingsRows
    {
    internal static TableLayoutPanel Create(Form form)
      {
      TableLayoutPanel table = new TableLayoutPanel();
      table.ColumnCount = 2;
      table.AutoSize = true;
      table.Dock = DockStyle.Fill;
      form.AutoSize = true;
      form.AutoSizeMode = AutoSizeMode.GrowAndShrink;
      form.FormBorderStyle = FormBorderStyle.FixedToolWindow;
      form.Controls.Add(table);
      return table;
      }

    internal static T Add<T>(TableLayoutPanel table, string labelKey, T control) where T : Control
      {
      Label label = new Label();
      label.AutoSize = true;
      label.Anchor = AnchorStyles.Left;
      label.Text = StringLocalizer.Instance.GetLocalizedString(labelKey);
      table.Controls.Add(label);
      table.Controls.Add(control);
      return control;
      }

    internal static TextBox AddText(TableLayoutPanel table, string labelKey, bool readOnly)
      {
      TextBox box = new TextBox();
      box.ReadOnly = readOnly;
      return Add(table, labelKey, box);
      }

    internal static CheckBox AddCheck(TableLayoutPanel table, string labelKey, bool check)
      {
      CheckBox box = new CheckBox();
      box.Checked = check;
      return Add(table, labelKey, box);
      }

    /// <summary>
    /// A depth typed in master units; text that is not a number reads as 0.
    /// </summary>
    internal static double ReadDepth(TextBox box)
      {
      double depth;
      if (!double.TryParse(box.Text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.CurrentCulture, out depth))
        return 0;
      return depth;
      }
    }
}
