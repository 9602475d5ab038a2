// Stand-in for the EC framework's UI: the repository save dialog: new names are allowed.
using Bentley.ECSystem.Session;

namespace Bentley.EC.Controls
{
    public class SaveFileDialog : FileDialog
    {
        public SaveFileDialog (ECSession session, Bentley.EC.Persistence.IExtendedParameters extendedParameters)
        {
            AllowNewFileSelection = true;
        }

        public bool PromptForOverwrite { get; set; }
    }
}
