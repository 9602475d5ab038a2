// Stand-in for the host program: the application's message queue; its handle is non-zero while the thread runs a
// message loop (the stand-in's queue is the WinForms loop of that thread).
using System;
using System.Windows.Forms;

namespace Bentley.Internal.MicroStation
{
    public static class AppMessageQueue
    {
        public static IntPtr Current
        {
            get { return Application.MessageLoop ? new IntPtr (System.Threading.Thread.CurrentThread.ManagedThreadId) : IntPtr.Zero; }
        }
    }
}
