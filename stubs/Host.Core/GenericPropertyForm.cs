// Stand-in for the host program's property manager: a modal form showing the properties of a set of instances in a
// property pane, with OK and Cancel; the pane edits the instances in place.
using System.Drawing;
using System.Windows.Forms;

namespace Bentley.Properties
{
    public class GenericPropertyForm : Form
    {
        private string m_helpNamespace;
        private string m_helpTopic;

        public GenericPropertyForm (Bentley.ECObjects.Instance.ECInstanceListSet instances, int width, int height)
        {
            ClientSize = new Size (width, height);
            StartPosition = FormStartPosition.CenterScreen;
            PropertyPane pane = new PropertyPane (PropertyManager.Instance.PropertyFilters, PropertyManager.Instance.MenuProviders, "GenericPropertyForm", true, false, false, null, 0);
            Control paneControl = pane.CreatePane (instances);
            paneControl.Dock = DockStyle.Fill;
            FlowLayoutPanel buttons = new FlowLayoutPanel ();
            buttons.Dock = DockStyle.Bottom;
            buttons.FlowDirection = FlowDirection.RightToLeft;
            buttons.AutoSize = true;
            Button cancel = new Button ();
            cancel.Text = "Cancel";
            cancel.DialogResult = DialogResult.Cancel;
            Button ok = new Button ();
            ok.Text = "OK";
            ok.DialogResult = DialogResult.OK;
            buttons.Controls.Add (cancel);
            buttons.Controls.Add (ok);
            Controls.Add (paneControl);
            Controls.Add (buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>The help the form's help button opens.</summary>
        public void SetHelpInfo (string helpNamespace, string helpTopic)
        {
            m_helpNamespace = helpNamespace;
            m_helpTopic = helpTopic;
        }
    }
}
