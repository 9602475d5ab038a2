// Stand-in for the windowing framework's Win32 calls, on WinForms controls: a window is a control found by its
// handle. A handle that is no control here (a host window of the native stand-in) leaves the window as it is.
using System;
using System.Windows.Forms;

namespace Bentley.Windowing.Win32
{
    public static class User32
    {
        /// <summary>Makes the child window a child of the parent; returns the old parent's handle.</summary>
        public static IntPtr SetParent (IntPtr hWndChild, IntPtr hWndNewParent)
        {
            Control child = Control.FromHandle (hWndChild);
            Control parent = Control.FromHandle (hWndNewParent);
            if (null == child)
                return IntPtr.Zero;
            IntPtr old = null == child.Parent ? IntPtr.Zero : child.Parent.Handle;
            if (null != parent)
                child.Parent = parent;
            return old;
        }

        /// <summary>GWLP_HWNDPARENT sets the owner of a form (zero clears it); returns the old owner's handle.</summary>
        public static IntPtr SetWindowLongPtr (IntPtr hWnd, WindowLongs index, IntPtr newLong)
        {
            Form form = Control.FromHandle (hWnd) as Form;
            if (null == form || WindowLongs.GWLP_HWNDPARENT != index)
                return IntPtr.Zero;
            IntPtr old = null == form.Owner ? IntPtr.Zero : form.Owner.Handle;
            Form owner = Control.FromHandle (newLong) as Form;
            if (IntPtr.Zero == newLong || null != owner)
                form.Owner = owner;
            return old;
        }
    }
}
