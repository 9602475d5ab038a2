// Stand-in for OpenTK's WinForms GLControl (not served by any registry): a UserControl that creates an
// OpenTK 2.0.0 GraphicsContext on its own window when its handle is created. Under Mono the window is an
// X11 window of System.Windows.Forms' X11 driver; elsewhere a Win32 window.
using System;
using System.Reflection;
using System.Windows.Forms;
using OpenTK.Graphics;
using OpenTK.Platform;

namespace OpenTK
{
    public class GLControl : UserControl
    {
        private readonly GraphicsMode format;
        private IGraphicsContext context;
        private IWindowInfo windowInfo;

        public GLControl() : this(GraphicsMode.Default)
        {
        }

        public GLControl(GraphicsMode mode)
        {
            if (mode == null)
            {
                throw new ArgumentNullException("mode");
            }

            this.format = mode;
            // OpenGL paints every pixel: no background erase, no double buffering by WinForms.
            this.SetStyle(ControlStyles.Opaque | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
            this.DoubleBuffered = false;
        }

        /// <summary>The control's context; asking for it creates the window and context first.</summary>
        public IGraphicsContext Context
        {
            get
            {
                this.ValidateState();
                return this.context;
            }
        }

        /// <summary>The platform description of the control's window, for IGraphicsContext.MakeCurrent.</summary>
        public IWindowInfo WindowInfo
        {
            get
            {
                this.ValidateState();
                return this.windowInfo;
            }
        }

        public void MakeCurrent()
        {
            this.Context.MakeCurrent(this.WindowInfo);
        }

        /// <summary>Swaps the buffers of the window the context is current on.</summary>
        public void SwapBuffers()
        {
            this.Context.SwapBuffers();
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            this.DestroyContext();
            this.windowInfo = this.CreateWindowInfo();
            this.context = new GraphicsContext(this.format, this.windowInfo);
            this.MakeCurrent();
            ((IGraphicsContextInternal)this.context).LoadAll();
            base.OnHandleCreated(e);
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            this.DestroyContext();
            base.OnHandleDestroyed(e);
        }

        private void ValidateState()
        {
            if (this.IsDisposed)
            {
                throw new ObjectDisposedException(this.GetType().Name);
            }

            if (!this.IsHandleCreated)
            {
                this.CreateHandle();
            }
        }

        private void DestroyContext()
        {
            if (this.context != null)
            {
                this.context.Dispose();
                this.context = null;
            }

            if (this.windowInfo != null)
            {
                this.windowInfo.Dispose();
                this.windowInfo = null;
            }
        }

        private IWindowInfo CreateWindowInfo()
        {
            // Mono's X11 driver keeps its display connection, root window and screen in static fields.
            Type xplatui = Type.GetType("System.Windows.Forms.XplatUIX11, System.Windows.Forms");
            if (xplatui == null)
            {
                return Utilities.CreateWindowsWindowInfo(this.Handle);
            }

            BindingFlags flags = BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;
            IntPtr display = (IntPtr)xplatui.GetField("DisplayHandle", flags).GetValue(null);
            IntPtr rootWindow = (IntPtr)xplatui.GetField("RootWindow", flags).GetValue(null);
            int screen = (int)xplatui.GetField("ScreenNo", flags).GetValue(null);
            return Utilities.CreateX11WindowInfo(display, screen, this.Handle, rootWindow, IntPtr.Zero);
        }
    }
}
