// Stand-in for the host program: what the host's dialog manager asks of the provider of docked dialogs. Each int
// result is a status, 0 for success. A dialog is named by its host dialog pointer.
using System;
using System.Drawing;

namespace Bentley.Internal.MicroStation
{
    public unsafe interface IDialogManager
    {
        int RefreshDockingSystem ();
        int StopDockingSystem ();
        int RedrawDockedDialogs ();
        int InactivateZoneInDockingSystem ();
        int SelectDockingSystemTabs ();
        IntPtr GetParentWindow (IntPtr gdPPtr);
        int GetParentScrollOffset (IntPtr gdPPtr, int* xP, int* yP);
        int ResetParentScrollOffset (IntPtr gdPPtr);
        int ShowForm (IntPtr gdPPtr);
        int HideForm (IntPtr gdPPtr);
        int FocusForm (IntPtr gdPPtr);
        bool IsFormVisible (IntPtr gdPPtr);
        bool IsFormTabbed (IntPtr gdPPtr);
        bool IsFormActive (IntPtr gdPPtr);
        int CloseForm (IntPtr gdPPtr);
        int SetFormTransparencyPercentage (IntPtr gdPPtr, int iTransparency, int bAllowComplete);
        int AutoHideExpand (IntPtr gdPPtr, Rectangle rect);
        int AutoHideCollapse (IntPtr gdPPtr);
        int AutoHidePin (IntPtr gdPPtr);
        int AutoHideUnpin (IntPtr gdPPtr);
        Size GetFloatingSize (IntPtr gdPPtr);
        int SetMinimumSize (IntPtr gdPPtr, int width, int height);
        int SetCanAutoHide (IntPtr gdPPtr, int canAutoHide);
        int SetUndockable (IntPtr gdPPtr, int undockable);
        int SetCloseable (IntPtr gdPPtr, int closeable);
    }
}
