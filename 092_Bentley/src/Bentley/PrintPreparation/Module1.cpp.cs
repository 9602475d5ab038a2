using System;
using System.Runtime.InteropServices;

using Bentley.MicroStation;
namespace Bentley.PrintPreparation
{
    /// <summary>
    /// MicroStation addin class. All MicroStation addins using the .NET ProjectSystem must
    ///     declare and implement a class derived from the MicroStation AddIn class.
    /// </summary>
    [AddIn(MdlTaskID = "PrintPrep", KeyinTree = "", Password = "ADDIN_PASSWORD_PLACEHOLDER")] 
    public sealed class PrintPreparationApp : AddIn
        {
        public PrintPreparationApp(IntPtr mdlDesc) :
            base(mdlDesc)
            {
            // empty ctor required by MicroStation
            }

        public sealed override int Run(string[] commandLine)
            {
            // The application type and the addin instance are set on Run, before any keyin calls
            // GetAddin.
            ApplicationType = MicroStation.MdlApplicationType.DialogAddin;
            Mdl.SetAddin(this);
            return 0;
            }
    }
    //****************************************************************************
    // Mdl class. Provides the entry point and access to the AddIn instance.
    //****************************************************************************
    //
    public class Mdl
        {

        // Entry point
        public static unsafe int Main(int argc, sbyte** argv)
        {

            string[] commandLine = new string[argc];
            for (int i = 0; i < argc; ++i)
            {
                IntPtr tmp = new IntPtr(argv[i]);
                // Each argument is read as an ANSI string in the current code page.
                commandLine[i] = Marshal.PtrToStringAnsi(tmp);
            }

            // The addin is loaded against this module's own MDL descriptor.
            return Bentley.MicroStation.AddIn.Load(commandLine, (IntPtr) Module1.mdlSystem_getCurrMdlDesc());
        }

        private static AddIn s_App = null;

        public static void SetAddin(AddIn addin)
            {
            s_App = addin;
            }

        public static AddIn GetAddin()
            {
            // This is null until Run has executed.
            return s_App;
            }


        }
}
