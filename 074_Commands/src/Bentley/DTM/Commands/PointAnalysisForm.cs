using Bentley.MicroStation.WinForms;

namespace Bentley.DTM.Commands
{
  /// <summary>
  /// Tool settings of the point analysis command: what to show, and the analysed point's X, Y, Z and slope.
  /// </summary>
  internal unsafe class PointAnalysisForm : Adapter
    {
    private System.Windows.Forms.CheckBox m_showTriangle, m_showContour, m_showSlope;
    private System.Windows.Forms.TextBox m_x, m_y, m_z, m_slope;

    internal PointAnalysisForm(IFormChanged* formChanged)
      {
      Text = StringLocalizer.Instance.GetLocalizedString("TITLE_PointAnalysis");
      System.Windows.Forms.TableLayoutPanel table = ToolSettingsRows.Create(this);
      m_showTriangle = ToolSettingsRows.AddCheck(table, "LABEL_ShowTriangle", true);
      m_showContour = ToolSettingsRows.AddCheck(table, "LABEL_ShowContour", true);
      m_showSlope = ToolSettingsRows.AddCheck(table, "LABEL_ShowSlope", true);
      m_x = ToolSettingsRows.AddText(table, "LABEL_X", true);
      m_y = ToolSettingsRows.AddText(table, "LABEL_Y", true);
      m_z = ToolSettingsRows.AddText(table, "LABEL_Z", true);
      m_slope = ToolSettingsRows.AddText(table, "LABEL_Slope", true);
      }

    internal bool IsShowTriangle { get { return m_showTriangle.Checked; } }
    internal bool IsShowContour { get { return m_showContour.Checked; } }
    internal bool IsShowSlope { get { return m_showSlope.Checked; } }

    internal string XCoordinate { get { return m_x.Text; } set { m_x.Text = value; } }
    internal string YCoordinate { get { return m_y.Text; } set { m_y.Text = value; } }
    internal string ZCoordinate { get { return m_z.Text; } set { m_z.Text = value; } }
    internal string Slope { get { return m_slope.Text; } set { m_slope.Text = value; } }
    }
}
