/*
 * Gives callers one entry point for print services: a singleton whose construction reads the
 * PrintSetSymbolProvider and PrintSetPropertyEnabler instances so that both exist before any
 * surrogate or schema work begins. The factory methods hand back new printers, print sets, styles,
 * style managers and preferences, and each logs its call through PrintLogger first. The file-type
 * tests and configuration-folder lookups pass straight through to native functions in the
 * PrintFoundation DLL via P/Invoke. Those native calls fill caller-supplied StringBuilder buffers
 * of 256 characters. The static surrogate creators read Singleton before touching
 * PrintSetPropertyEnabler, so registration always happens first.
 */
using System;
using System.Collections.Generic;
using Bentley.ECObjects.Schema;
using Bentley.Print;
using System.Runtime.InteropServices;
using System.Text;

namespace Bentley.MicroStation.Print
{
    /// <summary>
    /// Deriving from MarshalByRefObject means a caller in another application domain gets a proxy
    /// to this object, not a copy of it.
    /// </summary>
    public sealed class PrintManager : MarshalByRefObject, IInternalPrintManager
    {
        /// <summary>
        /// The constructor assigns this field as well as the lazy getter, so Singleton returns
        /// whichever instance was constructed most recently.
        /// </summary>
        static PrintManager s_singleton = null;

        /// <summary>
        /// Returns a status code. FindPrinterConfigurationFile treats 0 as success and reads the
        /// found path from the buffer, which holds at most numCharsFileHfs characters.
        /// </summary>
        [DllImport ("Bentley.MicroStation.PrintFoundation.dll", CharSet=CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern int mdlPlot_findPrinterConfigurationFile (string fileLfs, StringBuilder fileHfs, int numCharsFileHfs, bool silent);

        [DllImport ("Bentley.MicroStation.PrintFoundation.dll", CharSet=CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool mdlPlot_isPltcfgFile (string fileHfs);

        [DllImport ("Bentley.MicroStation.PrintFoundation.dll", CharSet=CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool mdlPlot_isSystemPrinterConfigurationFile (string fileHfs);

        [DllImport ("Bentley.MicroStation.PrintFoundation.dll", CharSet=CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool mdlPlot_isPsetFile (string fileHfs);

        [DllImport ("Bentley.MicroStation.PrintFoundation.dll", CharSet=CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool mdlPlot_isJobFile (string fileHfs);

        /// <summary>
        /// Each of these getters writes a folder path into the supplied buffer, limited to numChars
        /// characters, and returns nothing, so callers read the result only from the buffer.
        /// </summary>
        [DllImport ("Bentley.MicroStation.PrintFoundation.dll", CharSet=CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern void mdlPlot_getMsPltcfgPathFirstDir (StringBuilder firstDir, int numChars);

        [DllImport ("Bentley.MicroStation.PrintFoundation.dll", CharSet=CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern void mdlPlot_getMsPrintDefPathFirstDir (StringBuilder firstDir, int numChars);

        [DllImport ("Bentley.MicroStation.PrintFoundation.dll", CharSet=CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern void mdlPlot_getMsPentableFirstDir (StringBuilder firstDir, int numChars);

        [DllImport ("Bentley.MicroStation.PrintFoundation.dll", CharSet=CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern void mdlPlot_getMsDesignScriptPathFirstDir (StringBuilder firstDir, int numChars);

        [DllImport ("Bentley.MicroStation.PrintFoundation.dll", CharSet=CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern void mdlPlot_getMsDefFirstDir (StringBuilder firstDir, int numChars);

        /// <summary>
        /// Internal, so code outside the assembly can reach an instance only through Singleton.
        /// </summary>
        internal PrintManager ()
        {
            s_singleton = this;

            // create and register PrintSetSymbolProvider and PrintSetPropertyEnabler by simply calling the static construtor
            PrintSetSymbolProvider symbolProv = PrintSetSymbolProvider.Instance;
            // The locals are never used; reading Instance is what forces the provider and the
            // enabler to be created and registered.
            PrintSetPropertyEnabler propertyManager = PrintSetPropertyEnabler.Instance;
            }

        public static IPrintManager Singleton
            {
            get
                {
                // On the first access this builds the manager, and with it the provider and
                // enabler. Later accesses return the stored instance.
                if (PrintManager.s_singleton == null)
                    {
                    PrintManager.s_singleton = new PrintManager();
                    }
                return PrintManager.s_singleton;
                }
            }


        /// <summary>
        /// Repeats the constructor's registration so a caller that already holds the manager can
        /// request it explicitly. Calling it again does no more than read the same Instance
        /// properties.
        /// </summary>
        public void CreatePrintSetSymbolProviderAndPropertyEnabler()
            {
            PrintLogger.Trace("PrintManager.CreateSymbolProviderAndPropertyEnabler");

            // create and register PrintSetSymbolProvider and PrintSetPropertyEnabler by simply calling the static construtor
            PrintSetSymbolProvider symbolProv = PrintSetSymbolProvider.Instance;
            PrintSetPropertyEnabler propertyManager = PrintSetPropertyEnabler.Instance;
            }

        /// <summary>
        /// The result is a surrogate of item type PrintSet whose values are set to the empty
        /// defaults defined by the public schema.
        /// </summary>
        public static PrintSetItemSurrogate CreateEmptyPrintSetSurrogate()
            {
            PrintLogger.Trace("PrintManager.CreateEmptyPrintSetSurrogate");

            // makes sure that PrintSetSymbolProvider and PrintSetPropertyMenager are registered
            // and if not, registers them first
            IPrintManager print = Singleton;

            // The item type given here is the only difference from
            // CreateEmptyPrintDefinitionSurrogate.
            PrintSetItemSurrogate printSetSurrogate = new PrintSetItemSurrogate(PrintSetItemType.PrintSet);
            // The defaults come from the enabler's public schema, so this line depends on the
            // Singleton read above having registered the enabler.
            printSetSurrogate.SetEmptySurrogateValues(PrintSetPropertyEnabler.Instance.PrintSetPublicSchema.CurrentECSchema);
            return printSetSurrogate;
            }

        public static PrintSetItemSurrogate CreateEmptyPrintDefinitionSurrogate()
            {
            PrintLogger.Trace("PrintManager.CreateEmptyPrintDefinitionSurrogate");

            // makes sure that PrintSetSymbolProvider and PrintSetPropertyMenager are registered
            // and if not, registers them first
            IPrintManager print = Singleton;

            // The flow matches CreateEmptyPrintSetSurrogate, but the surrogate is typed
            // PrintDefinition.
            PrintSetItemSurrogate printSetSurrogate = new PrintSetItemSurrogate(PrintSetItemType.PrintDefinition);
            printSetSurrogate.SetEmptySurrogateValues(PrintSetPropertyEnabler.Instance.PrintSetPublicSchema.CurrentECSchema);
            return printSetSurrogate;
            }

        public static IECSchema GetPublicSchema()
            {
            PrintLogger.Trace("PrintManager.GetPublicSchema");

            // This returns the same public schema object that the surrogate creators use for their
            // defaults.
            return PrintSetPropertyEnabler.Instance.PrintSetPublicSchema.CurrentECSchema;
            }

        public IPrinter CreatePrinter()
            {
            PrintLogger.PublicAPITrace("PrintManager.CreatePrinter");

            return new Printer();
            }

        /// <summary>
        /// The whole job is delegated to PrintFoundation; the preferred configuration file, the
        /// file-selection delegate and appData are passed through unchanged.
        /// </summary>
        public IPrinter CreateAndInitializeDefaultPrinter(FileSpec preferredPrncfgFspec, SelectFileDelegate selectFileDelegate, object appData)
            {
            PrintLogger.PublicAPITrace("PrintManager.CreateAndInitializeDefaultPrinter");

            return PrintFoundation.CreateAndInitializeDefaultPrinter(preferredPrncfgFspec, selectFileDelegate, appData);
            }

        public IPrintSet CreatePrintSet()
            {
            PrintLogger.PublicAPITrace("PrintManager.CreatePrintSet");

            return new PrintSet();
            }

        public IFoundationPreferences GetFoundationPreferences()
            {
            PrintLogger.PublicAPITrace("PrintManager.GetFoundationPreferences");

            return new PrintFoundationPreferences();
            }

        /// <summary>
        /// Returns null when the native search reports a nonzero status. On success it returns a
        /// new FileSpec built from the path the native code wrote. A null argument throws at the
        /// trace call, before any native call is made.
        /// </summary>
        public FileSpec FindPrinterConfigurationFile (FileSpec prncfgLfs)
            {
            PrintLogger.PublicAPITrace("PrintManager.FindPrinterConfigurationFile ({0})", prncfgLfs.Ufs);

            StringBuilder prncfgHfs = new StringBuilder (256);
            // The last argument is true, which asks the native search to run in silent mode. The
            // 256 passed as the length matches the buffer capacity set on the line above.
            int status = mdlPlot_findPrinterConfigurationFile (prncfgLfs.Ufs, prncfgHfs, 256, true);
            if (status != 0)
                return null;

            return new FileSpec(prncfgHfs.ToString(), true);
            }

        /// <summary>
        /// These type checks pass the Hfs form of the spec to native code and return its answer
        /// unchanged.
        /// </summary>
        public bool IsPltcfgFile (FileSpec fileHfs)
            {
            return mdlPlot_isPltcfgFile (fileHfs.Hfs);
            }

        public bool IsSystemPrinterPltcfgFile (FileSpec fileHfs)
            {
            return mdlPlot_isSystemPrinterConfigurationFile (fileHfs.Hfs);
            }

        public bool IsPsetFile (FileSpec fileHfs)
            {
            return mdlPlot_isPsetFile (fileHfs.Hfs);
            }

        public bool IsJobFile (FileSpec fileHfs)
            {
            return mdlPlot_isJobFile (fileHfs.Hfs);
            }

        public string GetMsPltcfgPathFirstDir()
            {
            // Each first-folder getter follows the same pattern: allocate a 256-character buffer,
            // let the native call fill it, and return its contents as a string.
            StringBuilder firstDir = new StringBuilder(256);
            mdlPlot_getMsPltcfgPathFirstDir(firstDir, 256);

            return firstDir.ToString();
            }

        public string GetMsPrintDefPathFirstDir()
            {
            StringBuilder firstDir = new StringBuilder(256);
            mdlPlot_getMsPrintDefPathFirstDir(firstDir, 256);

            return firstDir.ToString();
            }

        public string GetMsPentableFirstDir()
            {
            StringBuilder firstDir = new StringBuilder(256);
            mdlPlot_getMsPentableFirstDir(firstDir, 256);

            return firstDir.ToString();
            }

        public string GetMsDesignScriptPathFirstDir()
            {
            StringBuilder firstDir = new StringBuilder(256);
            mdlPlot_getMsDesignScriptPathFirstDir(firstDir, 256);

            return firstDir.ToString();
            }

        public string GetMsDefFirstDir()
            {
            StringBuilder firstDir = new StringBuilder(256);
            mdlPlot_getMsDefFirstDir(firstDir, 256);

            return firstDir.ToString();
            }

        public IPrintStyle CreatePrintStyle ()
            {
            PrintLogger.PublicAPITrace("PrintManager.CreatePrintStyle");

            return new PrintStyle();
            }

        public IPrintStyleManager CreatePrintStyleManager()
            {
            PrintLogger.PublicAPITrace("PrintManager.CreatePrintStyleManager");

            return new PrintStyleManager();
            }

        /// <summary>
        /// This overload passes dgnlibVar on to the style manager constructor. The parameterless
        /// overload uses the manager's default construction.
        /// </summary>
        public IPrintStyleManager CreatePrintStyleManager(string dgnlibVar)
            {
            PrintLogger.PublicAPITrace("PrintManager.CreatePrintStyleManager");

            return new PrintStyleManager(dgnlibVar);
        }

        #region Print_Symbology_LevelFiltering
            /// <summary>
            /// Delegates to PrintFoundation, which reads the level filter names from the active
            /// design file.
            /// </summary>
            public IList<string> GetLevelFilterNamesFromActiveDgn()
            {
            PrintLogger.PublicAPITrace("PrintManager.GetLevelFilterNamesFromActiveDgn");
            return PrintFoundation.GetLevelFilterNamesFromActiveDgn();
            }
		#endregion
    }
}
