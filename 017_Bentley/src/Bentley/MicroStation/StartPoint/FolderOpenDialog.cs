using Bentley.EC.Controls;
using Bentley.EC.Presentation.Navigation;
using Bentley.Internal.MicroStation;

namespace Bentley.MicroStation.StartPoint
{
    /// <summary>
    /// Picks a library folder: the folder the file dialog is in when it closes with OK.
    /// </summary>
    public unsafe class FolderOpenDialog : DocumentDialog
    {
        SPManagedFolder returnedSPManagedFolder;

        public FolderOpenDialog(MSDocumentOpenDialogParams* @params, int attributes, MSDocumentOpenMode openMode)
            : base(@params, attributes)
        {
        }

        public SPManagedFolder ReturnedSPManagedFolder
        {
            get { return returnedSPManagedFolder; }
        }

        public override eDialogResult ShowDialog()
        {
            if (!MSSession.InIntegratedMode())
            {
                return eDialogResult.Ignored;
            }
            using (FileDialog dlg = new FileDialog())
            {
                SyncDialogProperties(dlg);
                if (System.Windows.Forms.DialogResult.OK != dlg.ShowDialog() || null == dlg.DirectoryNode)
                {
                    return eDialogResult.Canceled;
                }
                NavNode folderNode = dlg.DirectoryNode;
                returnedSPManagedFolder = new SPManagedFolder(ECOMProvider.GetFolderLocation(folderNode), ECOMProvider.GetMonikerByNode(folderNode));
            }
            return eDialogResult.Handled;
        }
    }
}
