/*
 * Loads the add-in. Mdl.Main turns the native argument vector into strings and hands them to
 * AddIn.Load together with the current MDL descriptor. Run then marks the application as a dialog
 * add-in and stores the instance in Mdl, where GetAddin can return it. Mdl also forwards the XML
 * DOM create, load, free and attribute calls to Module1.
 */
using System;
using System.Runtime.InteropServices;

using Bentley.MicroStation;
namespace Bentley.PrintPreparation
{
    /// <summary>
    /// MicroStation addin class. All MicroStation addins using the .NET ProjectSystem must
    ///     declare and implement a class derived from the MicroStation AddIn class.
    /// </summary>
    [AddIn(MdlTaskID = "PrintPrep", KeyinTree = "printpreparation.commands.xml", Password = "ADDIN_PASSWORD_PLACEHOLDER")] 
    public sealed class PrintPreparationApp : AddIn
        {
        public PrintPreparationApp(IntPtr mdlDesc) :
            base(mdlDesc)
            {
            // empty ctor required by MicroStation
            }

        /// <summary>
        /// Run sets the application type and registers this instance through Mdl.SetAddin, then
        /// returns 0.
        /// </summary>
        protected sealed override int Run(string[] commandLine)
            {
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
            // Each argv entry is read as an ANSI string, and argc gives the count, so argv must
            // hold at least argc valid pointers.
            for (int i = 0; i < argc; ++i)
            {
                IntPtr tmp = new IntPtr(argv[i]);
                commandLine[i] = Marshal.PtrToStringAnsi(tmp);
            }

            return Bentley.MicroStation.AddIn.Load(commandLine, (IntPtr) Module1.mdlSystem_getCurrMdlDesc());
        }

        public static unsafe int XMLDom_create(CXmlDom** dom)
            {
            return Module1.mdlXMLDom_create(dom);
            }

        public static unsafe int XMLDom_load(CXmlDom* dom, void* dgnModel, char* fileName, char* schemaName, char* schemaUri)
            {
            return Module1.mdlXMLDom_load(dom, 0, fileName, schemaName, schemaUri);
            }

        public static unsafe int XMLDom_free(CXmlDom* dom)
            {
            return Module1.mdlXMLDom_free(dom);
            }

        public static unsafe int XMLDomElement_getAllAttributes(CXmlNamedNodeMap** attributes, CXmlNode* node)
            {
            return Module1.mdlXMLDomElement_getAllAttributes(attributes, node);
            }

        /// <summary>
        /// Holds the add-in set by Run, so GetAddin returns null until Run has called SetAddin.
        /// </summary>
        private static AddIn s_App = null;

        public static void SetAddin(AddIn addin)
            {
            s_App = addin;
            }

        public static AddIn GetAddin()
            {
            return s_App;
            }


        }
}
