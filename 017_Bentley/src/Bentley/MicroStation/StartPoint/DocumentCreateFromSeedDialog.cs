using System.IO;
using Bentley.EC.Presentation.Navigation;
using Bentley.Internal.MicroStation;

namespace Bentley.MicroStation.StartPoint
{
    /// <summary>
    /// New library document from a seed: the seed is the template named (a local file or a
    /// library document), the new document's name is asked with the create dialog.
    /// </summary>
    public class DocumentCreateFromSeedDialog : DocumentCreateDialog
    {
        string defaultLocation;
        string defaultTemplateFilename;
        SPManagedDocument seedSPManagedDocument;

        public DocumentCreateFromSeedDialog(string defaultLocation, string defaultTemplateFilename)
        {
            this.defaultLocation = defaultLocation;
            this.defaultTemplateFilename = defaultTemplateFilename;
        }

        public bool NewFromSharePoint { get; set; }

        public int DefaultSeedFileId { get; set; }

        public SPManagedDocument ReturnedSeedSPManagedDocument
        {
            get { return seedSPManagedDocument; }
        }

        public override eDialogResult ShowDialog()
        {
            seedSPManagedDocument = null;
            if (null == defaultTemplateFilename)
            {
                return eDialogResult.Canceled;
            }
            SPManagedDocument seed = new SPManagedDocument();
            if (File.Exists(defaultTemplateFilename))
            {
                seed.LocalFilename = defaultTemplateFilename;
            }
            else
            {
                NavNode seedNode = ECOMProvider.GetNodeByMoniker(defaultTemplateFilename);
                if (null == seedNode)
                {
                    return eDialogResult.Canceled;
                }
                seed.ServerFilename = defaultTemplateFilename;
                seed.LocalFilename = ECOMProvider.GetLocalFile(seedNode, FileGetMode.CopyOut);
            }
            seedSPManagedDocument = seed;
            eDialogResult result = base.ShowDialog();
            // The create dialog reports Handled for a picked name; a name that already exists is
            // no new document.
            if (eDialogResult.Handled == result && MSDocumentState.DoesNotExist != ReturnedSPManagedDocument.DocumentCreateState)
            {
                return eDialogResult.Ignored;
            }
            return result;
        }
    }
}
