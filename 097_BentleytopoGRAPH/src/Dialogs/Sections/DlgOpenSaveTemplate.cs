/*
 * Lets the user pick an existing template library (a .tpl file) from a folder, enter a name and
 * description for a new or saved-as library, or view a library's properties read-only. The load
 * handler sets up the controls for the chosen operation. In Open mode it fills the combo from the
 * folder's .tpl files, and each selection reads that file's description. Apply validates the
 * input, copies it into LibraryName and Description, and sets an OK result. Callers read
 * LibraryName, Description and Folder after OK; the folder button can change Folder and refills
 * the combo.
 */
using System;
using System.IO;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using Janus.Windows.GridEX.EditControls;
using Bentley.topoGRAPH.Resources.Strings;
using Bentley.topoGRAPH.Dialogs.DlgBasic;

namespace Bentley.topoGRAPH.Dialogs.Sections
{
    public partial class DlgOpenSaveTemplate : DlgParent
    {
        /// <summary>
        /// Picks the dialog's mode: Open lists existing files, New and SaveAs take a typed name,
        /// and Properties only shows the values.
        /// </summary>
        public enum Operation { Open, New, SaveAs, Properties };
        private Operation operation;

        /// <summary>
        /// Library selected.
        /// </summary>
        public string LibraryName { get; set; }

        /// <summary>
        /// Library Description.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Selected folder.
        /// </summary>
        public string Folder { get; set; }

        /// <summary>
        /// Class constructor
        /// </summary>
        public DlgOpenSaveTemplate(Operation op, String name = "", String description = "")
        {
            InitializeComponent();
            operation = op;
            LibraryName = name;
            Description = description;
            // Starts from the configured template path; btFolder_Click may replace it.
            Folder = AppCfg.Instance.AppTemplatePath;
        }

        private void DlgOpenSaveTemplate_Load(object sender, EventArgs e)
        {
            // Skips directory creation and file listing while the form is shown in the designer.
            if (this.DesignMode)
                return;

            if (operation == Operation.Open)
            {
                editName.Visible = false;
                // The combo takes the name box's place, so Open mode shows one name field.
                this.comboName.Location = new Point(editName.Location.X, editName.Location.Y);
                this.comboName.Visible = true;

                //check template path
                if (!Directory.Exists(Folder))
                    Directory.CreateDirectory(Folder);

                // Runs after the folder check, since Directory.GetFiles throws on a missing
                // folder.
                FillTemplatesCombo();
                this.editDescription.ReadOnly = true;
                this.Text = DlgOpenSaveTemplateStrings.Open;
            }
            else
            {
                // Keeps only the text before the first dot, so "Road.tpl" shows as "Road".
                String[] nameSplit = LibraryName.Split('.');

                if (nameSplit.Length > 0)
                    editName.Text = nameSplit[0];
                else
                    editName.Text = "";

                editDescription.Text = Description;

                if (operation == Operation.SaveAs)
                    this.Text = DlgOpenSaveTemplateStrings.SaveAs;
                else
                if (operation == Operation.New)
                    this.Text = DlgOpenSaveTemplateStrings.New;
                else
                if (operation == Operation.Properties)
                {
                    this.Text = DlgOpenSaveTemplateStrings.Properties;

                    // Nothing can be edited and Cancel is hidden, so Apply is the only button
                    // left.
                    editName.ReadOnly = true;
                    editDescription.ReadOnly = true;
                    this.buttonCancel.Visible = false;
                }

                editName.Size = new Size(403, 23);
            }
        }

        private void FillTemplatesCombo()
        {
            this.comboName.Items.Clear();

            // create the list of files on selected folder.
            String[] names = Directory.GetFiles(Folder, "*.tpl").Select(fileName =>
            {
                return Path.GetFileNameWithoutExtension(fileName);
            }).ToArray();

            //skip the current library name.
            for (int i = 0; i < names.Length; i++)
            {
                // Compares upper-cased names without extension, so with LibraryName "Main" the
                // file "MAIN.tpl" is left out of the list.
                if (this.LibraryName.ToUpper().CompareTo(names[i].ToUpper()) != 0)
                    comboName.Items.Add(new Janus.Windows.EditControls.UIComboBoxItem(names[i], names[i]));
            }
        }

        private void buttonApply_Click(object sender, EventArgs e)
        {
            if (operation == Operation.Open)
            {
                // An index of -1 means no entry is selected.
                if (this.comboName.SelectedIndex == -1)
                {
                    SysaNix.CPUserMessage.ShowError(DlgOpenSaveTemplateStrings.SelectName);
                    return;
                }

                // Items were added with the extensionless file name as their value, so this stores
                // a name, not a path.
                this.LibraryName = comboName.SelectedValue as string;
                this.Description = this.editDescription.Text;
            }
            else
            {
                //validate fields.
                if (editName.Text == "")
                {
                    SysaNix.CPUserMessage.ShowError(DlgOpenSaveTemplateStrings.InformName);
                    return;
                }
                this.LibraryName = editName.Text;
                this.Description = editDescription.Text;

                // Builds the path from the folder, the typed name and ".tpl" for the overwrite
                // check below.
                String libName = Folder + "\\" + editName.Text + ".tpl";

                if (operation == Operation.SaveAs || operation == Operation.New)
                {
                    // Answering No returns with the dialog still open; Properties never reaches
                    // this check.
                    if (File.Exists(libName))
                        if (SysaNix.CPUserMessage.ShowQuestion(DlgOpenSaveTemplateStrings.Ovewrite) == System.Windows.Forms.DialogResult.No)
                            return;
                }
            }

            // Setting DialogResult closes a modal dialog and reports OK to the caller.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private void comboName_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clears the description when the selection is removed, for example after the list is
            // refilled.
            if (comboName.SelectedIndex == -1)
            {
                this.editDescription.Text = "";
                return;
            }

            String libName = Folder + "\\" + (comboName.SelectedValue as string) + ".tpl";

            ReadTemplateLib(libName);
        }

        private void btFolder_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();

            // The browser opens at the current folder, and new folders may be created from it.
            dialog.SelectedPath = Folder;
            dialog.Description = DlgOpenSaveTemplateStrings.ChooseFolder;
            dialog.ShowNewFolderButton = true;

            DialogResult result = dialog.ShowDialog();

            if (result == System.Windows.Forms.DialogResult.OK)
            {
                Folder = dialog.SelectedPath;
                // The refill lists the .tpl files of the newly chosen folder.
                FillTemplatesCombo();
            }
        }

        /// <summary>
        /// Read the library description from the fie
        /// </summary>
        private void ReadTemplateLib(String path)
        {
            // The library starts with the default description; SerializeIn then reads the stored
            // one.
            TortaTix.Roads.Sections.Template.CPTemplateLib library = new TortaTix.Roads.Sections.Template.CPTemplateLib(GlobalStrings.DefaultTemplateDescription);

            StreamReader sr = null;

            try
            {
                //if the library file exists
                if (File.Exists(path))
                {
                    //open the library file.
                    sr = new StreamReader(path);
                    // The file is read as binary through the reader's underlying stream.
                    BinaryReader br = new BinaryReader(sr.BaseStream);

                    //read the library description.
                    library.SerializeIn(br);
                    this.editDescription.Text = library.Description;

                    // Closes the file on the success path; the catch block closes it when a read
                    // fails.
                    sr.Close();
                }
                else
                    SysaNix.CPUserMessage.ShowError(DlgOpenSaveTemplateStrings.FileNotFound);
            }
            catch (Exception ex)
            {
                if (sr != null)
                    sr.Close();

                // Read errors are shown to the user instead of thrown, and the description box
                // keeps its earlier text.
                SysaNix.CPUserMessage.Show(ex.Message, SysaNix.MessageType.Error);
            }
        }
    }
}
