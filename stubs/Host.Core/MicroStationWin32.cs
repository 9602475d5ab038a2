// Stand-in for the host program: its main window as the owner of message boxes and dialogs: the stand-in's
// application window.
using System;
using System.Windows.Forms;

namespace Bentley.MicroStation.WinForms
{
    public class MicroStationWin32 : IWin32Window
    {
        public IntPtr Handle
        {
            get { return Bentley.Internal.MicroStation.ApplicationWindow.Ensure ().Handle; }
        }
    }
}
