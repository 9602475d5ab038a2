using System.Windows.Forms;

namespace Bentley.MicroStation.PublishDgn
    {
    // Used while FilterOrRenameSchemaDialog and the controls it hosts are not yet built (see the project file);
    // delete this file when TransformUtility.FilterOrRename.cs joins the build.
    public partial class TransformUtility
        {
        /// <summary>
        /// Tells the user the filter/rename dialog is not available in this build; the mapping stays as it is.
        /// </summary>
        public static void ShowFilterOrRenameSchemaDialog(SettingsManager settingsManager)
            {
            MessageBox.Show("FilterOrRenameSchemaDialog is not available.");
            }
        }
    }
