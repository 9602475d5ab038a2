// Stand-in for the host program: its main window as the owner of message boxes and dialogs. The host has no main
// window here: the handle is empty, so the box has no owner.
using System;
using System.Windows.Forms;

namespace Bentley.MicroStation.WinForms
{
    public class MicroStationWin32 : IWin32Window
    {
        public IntPtr Handle
        {
            get { return IntPtr.Zero; }
        }
    }
}
