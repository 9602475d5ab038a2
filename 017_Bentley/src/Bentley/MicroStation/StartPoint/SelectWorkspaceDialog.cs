using System.Drawing;
using System.Windows.Forms;

namespace Bentley.MicroStation.StartPoint
{
    /// <summary>
    /// Picks the workspace's user, project and interface; MSWorkspace reads the three boxes back
    /// when the dialog closes with OK.
    /// </summary>
    public class SelectWorkspaceDialog : Form
    {
        public ComboBox userComboBox = new ComboBox();
        public ComboBox projectComboBox = new ComboBox();
        public ComboBox interfaceComboBox = new ComboBox();

        public SelectWorkspaceDialog(MSWorkspace workspace)
        {
            Text = "Workspace";
            string[] labels = { "User:", "Project:", "Interface:" };
            ComboBox[] boxes = { userComboBox, projectComboBox, interfaceComboBox };
            string[] values = { workspace.User, workspace.Project, workspace.Interface };
            for (int i = 0; i < boxes.Length; i++)
            {
                Label label = new Label();
                label.Text = labels[i];
                label.SetBounds(12, 15 + 30 * i, 70, 20);
                boxes[i].SetBounds(90, 12 + 30 * i, 180, 21);
                boxes[i].Text = values[i];
                Controls.Add(label);
                Controls.Add(boxes[i]);
            }
            Button okButton = new Button();
            okButton.Text = "OK";
            okButton.DialogResult = DialogResult.OK;
            okButton.SetBounds(114, 104, 75, 23);
            Button cancelButton = new Button();
            cancelButton.Text = "Cancel";
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.SetBounds(195, 104, 75, 23);
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            AcceptButton = okButton;
            CancelButton = cancelButton;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ClientSize = new Size(284, 138);
        }
    }
}
