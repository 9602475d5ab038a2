using System;
using System.Runtime.InteropServices;
using System.Text;
using Bentley.Internal.MicroStation;
using Bentley.topoGRAPH.Core;

namespace TopographCoreTests
{
    /// <summary>
    /// The smallest add-in on the core's base, as 097's TGApplication is one: the host stand-in loads it from this
    /// assembly and runs it; it has no windows and no agenda events of its own.
    /// </summary>
    [Bentley.MicroStation.AddIn (MdlTaskID = "TGCORETEST")]
    public class TestApplication : TGApplicationBase
    {
        public TestApplication (IntPtr mdldesc)
            : base (mdldesc)
        {
        }

        public override IUStaWindowManager WindowManager
        {
            get { return null; }
        }

        public override AgendaEventsBase AgendaEvents
        {
            get { return null; }
        }

        protected override AddInEventsBase CreateAddInEvents ()
        {
            return new TestAddInEvents ();
        }

        /// <summary>Loads the add-in through the host stand-in, once for the test run.</summary>
        public static TestApplication Load ()
        {
            TestApplication loaded = TGApplicationBase.Instance as TestApplication;
            if (null != loaded && HostSession.LoadedAddIns.Contains (loaded))
                return loaded;
            return (TestApplication)HostSession.LoadAddIn (typeof (TestApplication).Assembly.Location);
        }
    }

    public class TestAddInEvents : AddInEventsBase
    {
        public override void DebugMessage (string msg)
        {
        }
    }

    /// <summary>What the host stand-in (stubs/native/ustation.c) holds, read back.</summary>
    internal static unsafe class Host
    {
        public const int SessionMonitors = 0, TxnMonitors = 1, ViewMonitors = 2, ViewTransients = 3, ExpressionProviders = 4;

        [DllImport ("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int hostMonitor_count (int kind);

        [DllImport ("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int mdlOutput_getStatusFieldW (int field, char* buffer, int size);

        [DllImport ("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int mdlView_getArea (int view, double* origin, double* delta);

        [DllImport ("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int mdlView_getRotation (double* rotation, int view);

        [DllImport ("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int mdlFence_getPointCount ();

        [DllImport ("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr mdlView_getModel (int view);

        [DllImport ("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int standin_completionBarState (int* percent, sbyte* message, int size);

        public static string StatusBarText
        {
            get
            {
                char* buffer = stackalloc char[4096];
                mdlOutput_getStatusFieldW (0, buffer, 4096);
                return new string (buffer);
            }
        }

        /// <summary>Whether the completion bar is open, its percent and message.</summary>
        public static bool CompletionBar (out int percent, out string message)
        {
            int value;
            sbyte* text = stackalloc sbyte[256];
            bool open = 0 != standin_completionBarState (&value, text, 256);
            percent = value;
            message = new string (text);
            return open;
        }
    }
}
