using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Bentley.topoGRAPH.Dialogs.Surveying.Communication
{
    /// <summary>
    /// Saving what was received, and the export page.
    /// </summary>
    public partial class DlgCommunicationWizard
    {
        /// <summary>
        /// Saves the received data in the survey folder, with the chosen model's file extension, so
        /// that the formatting page finds it; Next then leads to that page. Data a collector library
        /// wrote to its own file in that folder (ma_oszNomeArq) is taken as it is.
        /// </summary>
        private void GravarMedicoes()
        {
            if (ma_oszBuffer.Length == 0)
            {
                if (ma_oszNomeArq.Length > 0 && File.Exists(Path.Combine(AppCfg.Instance.SurveyPath, ma_oszNomeArq)))
                {
                    currentDataFileName = ma_oszNomeArq;
                    ma_bDataReceived = true;
                    buttonNext.Enabled = true;
                }
                return;
            }

            string extension = GetDataFileExtension().Split('|')[0].TrimStart('*');
            currentDataFileName = string.Format("{0}_{1:yyyyMMdd_HHmmss}{2}", selectedModel, DateTime.Now, extension);
            File.WriteAllText(Path.Combine(AppCfg.Instance.SurveyPath, currentDataFileName), ma_oszBuffer.ToString(), Encoding.Default);

            ma_bDataReceived = true;
            buttonNext.Enabled = true;
        }

        /// <summary>
        /// Saves the received data on the window's thread (reception ends on the serial port's
        /// thread).
        /// </summary>
        private void InvokeGravarMedicoes()
        {
            if (InvokeRequired)
                Invoke(m_GravarMedicoes);
            else
                GravarMedicoes();
        }

        private void InitializeExportTabPage()
        {
            buttonNext.Enabled = false;
            editExportFileName.Text = "";
            FillListViewPointFile(listViewExportPointFiles);
        }

        private void UpdateExportNextButton()
        {
            buttonNext.Enabled = listViewExportPointFiles.SelectedItems.Count > 0 && editExportFileName.Text.Trim().Length > 0;
        }

        private void PointFilesExportSelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateExportNextButton();
        }

        private void ExportFileNameTextChanged(object sender, EventArgs e)
        {
            UpdateExportNextButton();
        }

        private void ButtonFileNameClicked(object sender, EventArgs e)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Title = CommunicationStringTable.SaveExportFile;
                dialog.InitialDirectory = AppCfg.Instance.SurveyPath;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    editExportFileName.Text = dialog.FileName;
            }
        }

        /// <summary>
        /// Writes the points of the chosen coordinate document to the export file, one point a line:
        /// name, X, Y, Z and description, separated by commas. A name without a folder lands in the
        /// survey folder.
        /// </summary>
        private void ExecuteDataExportation()
        {
            if (!GetPointDocument(listViewExportPointFiles) || coordinateDoc == null)
                return;

            string fileName = editExportFileName.Text.Trim();
            if (!Path.IsPathRooted(fileName))
                fileName = Path.Combine(AppCfg.Instance.SurveyPath, fileName);

            using (StreamWriter writer = new StreamWriter(fileName, false, Encoding.Default))
            {
                foreach (var coordinate in coordinateDoc.CoordinatePoints)
                {
                    double z = coordinate.Point.Z == double.PositiveInfinity ? 0 : coordinate.Point.Z;
                    writer.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0},{1:0.000},{2:0.000},{3:0.000},{4}",
                        coordinate.Name, coordinate.Point.X, coordinate.Point.Y, z, coordinate.Description));
                }
            }
        }
    }
}
