/*
 * Declares window handling for document views and for windows addressed by string id: showing,
 * activating, renaming, captioning, checking and closing them, plus a debug message output.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Bentley.topoGRAPH.Core
{
    public interface IUStaWindowManager
    {
        void ShowControl(string unparsed);
        List<UserControl> GetAllDocViews();
        void ActivateDocViewWindow(UserControl docView);
        void ActivateWindow(string id);
        void ChangeWindowId(string oldId, string newId);
        bool WindowExists(string id);
        void ChangeWindowCaption(string id, string newCaption);
        void CloseWindow(string id);
        void CloseProjectWindows();
        void CloseAllDocViewWindows();
        void DebugMessage(string msg);
     }
}
