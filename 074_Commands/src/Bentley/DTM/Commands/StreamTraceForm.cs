using Bentley.MicroStation.WinForms;

namespace Bentley.DTM.Commands
{
  /// <summary>
  /// Tool settings of the stream trace command: down or up stream, and the depth of the ponds the trace runs over.
  /// </summary>
  internal unsafe class StreamTraceForm : Adapter
    {
    private System.Windows.Forms.CheckBox m_downStream;
    private System.Windows.Forms.TextBox m_pondDepth;

    internal StreamTraceForm(IFormChanged* formChanged)
      {
      Text = StringLocalizer.Instance.GetLocalizedString("TITLE_StreamTrace");
      System.Windows.Forms.TableLayoutPanel table = ToolSettingsRows.Create(this);
      m_downStream = ToolSettingsRows.AddCheck(table, "LABEL_DownStream", true);
      m_pondDepth = ToolSettingsRows.AddText(table, "LABEL_PondDepth", false);
      m_pondDepth.Text = "0";
      }

    internal bool IsDownStream { get { return m_downStream.Checked; } set { m_downStream.Checked = value; } }

    /// <summary>
    /// The pond depth in master units.
    /// </summary>
    internal double GetPondDepth { get { return ToolSettingsRows.ReadDepth(m_pondDepth); } }
    }
}
