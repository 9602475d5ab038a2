using System.Windows.Forms;

namespace Bentley.Civil.UI.Controls
{
    /// <summary>A drop-down window that hosts one control and closes when focus leaves it.</summary>
    public class Popup : ToolStripDropDown
    {
        private Control m_content;

        public Popup(Control content)
        {
            m_content = content;
            AutoSize = false;
            Padding = Padding.Empty;
            Margin = Padding.Empty;
            ToolStripControlHost host = new ToolStripControlHost(content);
            host.Margin = Padding.Empty;
            host.Padding = Padding.Empty;
            host.AutoSize = false;
            Items.Add(host);
            Size = content.Size;
        }

        public Control Content
        {
            get { return m_content; }
        }
    }
}
