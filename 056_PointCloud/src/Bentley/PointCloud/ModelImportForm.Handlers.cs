using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Bentley.PointCloud
    {
    /// <summary>
    /// The import dialog's handlers: the file to import, its format, the line its points start at, the columns each
    /// point value is read from (Properties; a heading double clicked gives the selected value its column) and tags.
    /// </summary>
    public partial class ModelImportForm
        {
        private const string TagPreference = "ImportStandardTag";

        /// <summary>The file chosen, its format and the column of each point value, as the import reads them.</summary>
        public string FileName { get { return Filename.Text; } }
        public IPointCloudImportFormat ImportFormat { get { return CurrentFormat; } }
        public PointCloudPropertyContainer Columns { get { return UpdateCapable1; } }
        public int FirstLine { get { return (int)LineNumber.Value; } }

        /// <summary>The file the dialog starts on.</summary>
        public void SetFileName(string fileName)
            {
            Filename.Text = fileName;
            }

        private void UpdateFormatList()
            {
            Formats1 = PointCloudImporter.GetFormats();
            Formats.Items.Clear();
            foreach (PointCloudFormat format in Formats1)
                Formats.Items.Add(format);
            Formats.SelectedIndex = Formats1.FindIndex(f => f.Type == CurrentFormat.FormatType);
            }

        /// <summary>Lists the recent files and reads the headings of the chosen one.</summary>
        private void UpdateModelList()
            {
            Filenames.Items.Clear();
            foreach (string file in PointCloudImporter.RecentFiles)
                Filenames.Items.Add(file);
            UpdateHeadings();
            }

        private void UpdateStandardTag()
            {
            StandardTag.Checked = "1" == PointCloudApp.AppObject.GetPreference(TagPreference);
            DefaultTag.Checked = !StandardTag.Checked;
            }

        /// <summary>The headings are the fields of the file's first line; the columns start at their defaults.</summary>
        private void UpdateHeadings()
            {
            Headings.Items.Clear();
            if (null == UpdateCapable1)
                UpdateCapable1 = new PointCloudPropertyContainer();
            if (File.Exists(Filename.Text))
                foreach (string field in PointCloudImporter.ReadFields(Filename.Text, FirstLine))
                    Headings.Items.Add(field);
            UpdateProperties();
            }

        private void UpdateProperties()
            {
            int selected = Properties.SelectedIndex;
            Properties.Items.Clear();
            foreach (KeyValuePair<string, int> column in UpdateCapable1.Columns)
                Properties.Items.Add(column.Key + " = " + (column.Value < 0 ? "-" : (column.Value + 1).ToString()));
            if (selected < Properties.Items.Count)
                Properties.SelectedIndex = selected;
            ShowRGB.Checked = UpdateCapable1.Columns["Red"] >= 0;
            ShowIntensity.Checked = UpdateCapable1.Columns["Intensity"] >= 0;
            ShowClassification.Checked = UpdateCapable1.Columns["Classification"] >= 0;
            }

        private string SelectedProperty
            {
            get { return Properties.SelectedIndex < 0 ? null : new List<string>(UpdateCapable1.Columns.Keys)[Properties.SelectedIndex]; }
            }

        private void Filename_TextChanged(object sender, EventArgs e) { UpdateHeadings(); }
        private void Filenames_TextChanged(object sender, EventArgs e) { Filename.Text = Filenames.Text; }
        private void LineNumber_ValueChanged(object sender, EventArgs e) { UpdateHeadings(); }

        /// <summary>Enter imports, Escape cancels.</summary>
        private void Filename_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
            {
            if (Keys.Enter == e.KeyCode)
                BrowseModels.PerformClick();
            else if (Keys.Escape == e.KeyCode)
                DialogResult = DialogResult.Cancel;
            }

        private void Filename_DragEnter(object sender, DragEventArgs e)
            {
            e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
            }

        private void Filename_DragDrop(object sender, DragEventArgs e)
            {
            string[] files = e.Data.GetData(DataFormats.FileDrop) as string[];
            if (null != files && 0 != files.Length)
                Filename.Text = files[0];
            }

        /// <summary>The selected point value is read from the heading's column.</summary>
        private void Headings_DoubleClick(object sender, EventArgs e)
            {
            if (null != SelectedProperty && Headings.SelectedIndex >= 0)
                {
                UpdateCapable1.Columns[SelectedProperty] = Headings.SelectedIndex;
                UpdateProperties();
                }
            }

        private void Headings_SelectedIndexChanged(object sender, EventArgs e) { }
        private void Headings_MouseDown(object sender, MouseEventArgs e) { }

        private void Headings_KeyDown(object sender, KeyEventArgs e)
            {
            if (Keys.Enter == e.KeyCode)
                Headings_DoubleClick(sender, e);
            }

        private void ContextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
            {
            e.Cancel = null == SelectedProperty;
            }

        /// <summary>The selected point value goes back to its default column.</summary>
        private void Reset_Click(object sender, EventArgs e)
            {
            if (null != SelectedProperty)
                {
                UpdateCapable1.Reset(SelectedProperty);
                UpdateProperties();
                }
            }

        private void ResetAll_Click(object sender, EventArgs e)
            {
            UpdateCapable1 = new PointCloudPropertyContainer();
            UpdateProperties();
            }

        private void Properties_KeyDown(object sender, KeyEventArgs e)
            {
            if (Keys.Delete == e.KeyCode)
                Reset_Click(sender, e);
            }

        private void Properties_MouseDown(object sender, MouseEventArgs e)
            {
            int index = Properties.IndexFromPoint(e.Location);
            if (index >= 0)
                Properties.SelectedIndex = index;
            }

        private void Properties_FontChanged(object sender, EventArgs e)
            {
            Properties.ItemHeight = Properties.Font.Height;
            }

        /// <summary>Import: a file that does not exist keeps the dialog open.</summary>
        private void BrowseModels_Click(object sender, EventArgs e)
            {
            if (!File.Exists(Filename.Text))
                {
                Utilities.OutputToMessageCenter(10, Utilities.GetLocalizedString("Point cloud file not found"), Filename.Text, 0, 0);
                DialogResult = DialogResult.None;
                return;
                }
            PointCloudApp.AppObject.SetPreference(TagPreference, StandardTag.Checked ? "1" : "0");
            PointCloudImporter.AddRecentFile(Filename.Text);
            }

        private void DefaultTag_CheckedChanged(object sender, EventArgs e) { StandardTag.Checked = !DefaultTag.Checked; }
        private void StandardTag_CheckedChanged(object sender, EventArgs e) { DefaultTag.Checked = !StandardTag.Checked; }
        private void CsSource_SelectedIndexChanged(object sender, EventArgs e) { }
        private void CsSource_Paint(object sender, PaintEventArgs e) { }

        private void Formats_SelectedIndexChanged(object sender, EventArgs e)
            {
            if (Formats.SelectedIndex >= 0)
                CurrentFormat = new IPointCloudImportFormat(Formats1[Formats.SelectedIndex].Type);
            }

        private void Formats_Format(object sender, ListControlConvertEventArgs e)
            {
            PointCloudFormat format = e.ListItem as PointCloudFormat;
            if (null != format)
                e.Value = format.Name;
            }
        }
    }
