using Bentley.MicroStation.WinForms;

namespace Bentley.DTM.Commands
{
  /// <summary>
  /// Tool settings of the watershed command: the depth of the ponds, and the area of the last watershed.
  /// </summary>
  internal unsafe class WaterShedForm : Adapter
    {
    private System.Windows.Forms.TextBox m_pondDepth, m_area;

    internal WaterShedForm(IFormChanged* formChanged)
      {
      Text = StringLocalizer.Instance.GetLocalizedString("TITLE_WaterShed");
      System.Windows.Forms.TableLayoutPanel table = ToolSettingsRows.Create(this);
      m_pondDepth = ToolSettingsRows.AddText(table, "LABEL_PondDepth", false);
      m_pondDepth.Text = "0";
      m_area = ToolSettingsRows.AddText(table, "LABEL_Area", true);
      }

    internal string DisplayArea { get { return m_area.Text; } set { m_area.Text = value; } }

    /// <summary>
    /// The pond depth in master units.
    /// </summary>
    internal double GetPondDepth { get { return ToolSettingsRows.ReadDepth(m_pondDepth); } }
    }
}
