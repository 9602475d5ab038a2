// Stand-in for the host program: the document manager's file dialogs, on the WinForms open and save dialogs.
using System.IO;
using System.Windows.Forms;

namespace Bentley.Internal.MicroStation
{
    public class MSDocumentManager
    {
        private static readonly MSDocumentManager s_instance = new MSDocumentManager ();

        public static MSDocumentManager GetInstance ()
        {
            return s_instance;
        }

        /// <summary>Lets the user pick an existing file; null when cancelled.</summary>
        public MSDocument OpenDocumentDialog (MSDocumentOpenDialogParams dialogParams, FileListAttr attributes, MSDocumentOpenMode openMode)
        {
            using (OpenFileDialog dialog = new OpenFileDialog ())
                return Run (dialog, dialogParams);
        }

        /// <summary>Lets the user name a file to create; null when cancelled.</summary>
        public MSDocument CreateNewDocumentDialog (MSDocumentOpenDialogParams dialogParams, MSDocumentCreateOptions options)
        {
            using (SaveFileDialog dialog = new SaveFileDialog ())
                return Run (dialog, dialogParams);
        }

        private static MSDocument Run (FileDialog dialog, MSDocumentOpenDialogParams dialogParams)
        {
            dialog.Title = dialogParams.Title;
            dialog.Filter = dialogParams.Filter;
            dialog.DefaultExt = dialogParams.DefaultFilter;
            dialog.InitialDirectory = dialogParams.DefaultDir;
            if (!string.IsNullOrEmpty (dialogParams.SuggestedFileName))
            {
                dialog.FileName = Path.GetFileName (dialogParams.SuggestedFileName);
                dialog.InitialDirectory = Path.GetDirectoryName (dialogParams.SuggestedFileName);
            }
            return DialogResult.OK == dialog.ShowDialog () ? new MSDocument (dialog.FileName) : null;
        }
    }
}
