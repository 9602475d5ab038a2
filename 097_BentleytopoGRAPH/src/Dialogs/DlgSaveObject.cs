using System;
using System.IO;
using System.Windows.Forms;
using SysaNix;
using Bentley.topoGRAPH.Dialogs.DlgBasic;

namespace Bentley.topoGRAPH.Dialogs
{
    /// <summary>
    /// Saves an object (settings) to a file of the given extension: the user names the file and
    /// picks its folder; OK writes the object with SerializeOut, the format its SerializeIn reads.
    /// FolderPath then holds the folder used.
    /// </summary>
    public class DlgSaveObject : DlgParent
    {
        private readonly TextBox txtName;
        private readonly TextBox txtFolder;
        private readonly CPObject saveObject;
        private readonly string extension;

        public string FolderPath { get; private set; }

        public string FilePath { get; private set; }

        public DlgSaveObject(string folderPath, CPObject saveObject, string caption, string extension)
        {
            this.saveObject = saveObject;
            this.extension = extension;
            this.FolderPath = folderPath;

            this.Name = "DlgSaveObject";
            this.Text = caption;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.ClientSize = new System.Drawing.Size(420, 110);

            this.txtName = new TextBox();
            this.txtFolder = new TextBox { Text = folderPath ?? string.Empty };
            Button btBrowse = new Button { Text = "..." };
            Button btOk = new Button { Text = "OK" };
            Button btCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            this.txtName.SetBounds(10, 10, 400, 22);
            this.txtFolder.SetBounds(10, 40, 366, 22);
            btBrowse.SetBounds(380, 39, 30, 24);
            btOk.SetBounds(240, 76, 80, 24);
            btCancel.SetBounds(330, 76, 80, 24);
            btBrowse.Click += new EventHandler(this.btBrowse_Click);
            btOk.Click += new EventHandler(this.btOk_Click);
            this.Controls.AddRange(new Control[] { this.txtName, this.txtFolder, btBrowse, btOk, btCancel });
            this.AcceptButton = btOk;
            this.CancelButton = btCancel;
        }

        private void btBrowse_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dlg = new FolderBrowserDialog())
            {
                dlg.SelectedPath = this.txtFolder.Text;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    this.txtFolder.Text = dlg.SelectedPath;
            }
        }

        private void btOk_Click(object sender, EventArgs e)
        {
            string name = this.txtName.Text.Trim();
            string folder = this.txtFolder.Text.Trim();
            if (name.Length == 0 || name.IndexOfAny(Path.GetInvalidFileNameChars()) != -1 || !Directory.Exists(folder))
            {
                CPUserMessage.ShowError(DlgNewDocumentStrings.String2, "", null, MessageBoxButtons.OK);
                return;
            }
            if (!name.EndsWith(this.extension, StringComparison.OrdinalIgnoreCase))
                name += this.extension;
            string path = Path.Combine(folder, name);
            try
            {
                using (BinaryWriter bw = new BinaryWriter(File.Create(path)))
                {
                    this.saveObject.SerializeOut(bw);
                }
            }
            catch (Exception ex)
            {
                CPUserMessage.ShowError(ex.Message);
                return;
            }
            this.FolderPath = folder;
            this.FilePath = path;
            this.DialogResult = DialogResult.OK;
        }
    }
}
