// Stand-in for the host program: what the host asks of the task-navigation provider an add-in registers with
// UMTaskNavigation (its task dialogs, their icons and key codes).
using System;

namespace Bentley.Internal.MicroStation
{
    public interface ITaskNavigation
    {
        IntPtr GetMdlDescriptor ();
        int IsDialogOpen ();
        int IsDialogFocused ();
        int OpenDialog ();
        int CloseDialog ();
        int ToggleDialog ();
        int PushTaskNavigationKeyCodes (int[] taskKeyCodes, int[] mainKeyCodes);
        int ActivateTaskDialogItemByPosition (bool fromMainZone, int position, bool shiftKeyPressed);
        int SetPath (string taskPath);
        void ReloadDialog ();
        void ReLoadMainTaskToolbox ();
        int RefreshDialog ();
        int SetIconSize (int nativeIconSize);
        int SelectIconsByCmd (uint commandNumber, string taskId, int selectType, string unparsed);
        void SwapCmd (uint oldCmd, string oldTask, uint newCmd, string newTask);
        int ShowTaskPickerMenu ();
        int ActivatePreviousTask ();
        int ActivateNextTask ();
        int ShowTaskChildrenPickerMenu ();
        int ShowMainTaskChildrenPickerMenu ();
    }
}
