// Stand-in for the EC framework's UI: asks whether to keep the changed local copy of a file or take the server's.
using System.Windows.Forms;
using Bentley.EC.Persistence.Operations;

namespace Bentley.EC.Controls
{
    public class ConflictHandlingForm : Form
    {
        private readonly RadioButton m_keepLocal = new RadioButton ();
        private readonly RadioButton m_overwrite = new RadioButton ();

        public ConflictHandlingForm (FileRetrievalConflictException conflict)
        {
            Text = conflict.Message;
            m_keepLocal.Text = "Keep the local copy";
            m_keepLocal.Checked = true;
            m_keepLocal.SetBounds (12, 12, 260, 20);
            m_overwrite.Text = "Replace it with the server's copy";
            m_overwrite.SetBounds (12, 36, 260, 20);
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            ok.SetBounds (112, 68, 75, 23);
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            cancel.SetBounds (197, 68, 75, 23);
            Controls.AddRange (new Control[] { m_keepLocal, m_overwrite, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
            ClientSize = new System.Drawing.Size (284, 100);
        }

        public ResourceConflictHandling Selected
        {
            get { return m_overwrite.Checked ? ResourceConflictHandling.Overwrite : ResourceConflictHandling.KeepLocal; }
        }
    }
}
