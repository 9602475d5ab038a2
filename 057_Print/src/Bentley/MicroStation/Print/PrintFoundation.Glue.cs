using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using Bentley.Print;

namespace Bentley.MicroStation.Print
{
    // The print foundation's calls into the host: configuration variables, features, messages and loading design files,
    // views and models for a print.
    public partial class PrintFoundation
    {
        [DllImport("Bentley.MicroStation.PrintFoundation.dll", EntryPoint = "mdlPlot_startFeature", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern int mdlPlot_startFeature(string featureName);

        [DllImport("ustation.dll", EntryPoint = "mdlSystem_loadDesignFile", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern int mdlSystem_loadDesignFile(string fileName, int readOnly);

        [DllImport("ustation.dll", EntryPoint = "mdlSystem_createDesignFile", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern int mdlSystem_createDesignFile(string fileName);

        [DllImport("ustation.dll", EntryPoint = "mdlViewGroup_applyByNameCmd", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        private static extern int mdlViewGroup_applyByNameCmd(string name, int mode);

        [DllImport("ustation.dll", EntryPoint = "mdlView_recallNamed", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern int mdlView_recallNamed(string name, int viewIndex);

        [DllImport("ustation.dll", EntryPoint = "mdlModelRef_activateByName", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern int mdlModelRef_activateByName(string modelName, int flags);

        [DllImport("ustation.dll", EntryPoint = "mdlDgnFileObj_getModelName", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern int mdlDgnFileObj_getModelName(string fileName, int index, StringBuilder name, int size);

        [DllImport("ustation.dll", EntryPoint = "mdlLevelFilter_getName", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern int mdlLevelFilter_getName(int index, StringBuilder name, int size);

        [DllImport("ustation.dll", EntryPoint = "mdlDocument_getFileName", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern int mdlDocument_getFileName(IntPtr document, StringBuilder name, int size);

        private static readonly Regex s_cfgVarPattern = new Regex(@"\$\(([^()]+)\)");

        /// <summary>
        /// Replaces each $(NAME) with the configuration variable's value, without formatting it as a path; an
        /// undefined variable gives an empty string.
        /// </summary>
        public static string ExpandCfgVarNoFmt(string unexpanded)
        {
            if (null == unexpanded)
                return null;

            string expanded = unexpanded;
            // Values may name other variables; ten passes cover nesting without looping on a cycle.
            for (int pass = 0; pass < 10 && s_cfgVarPattern.IsMatch(expanded); pass++)
                expanded = s_cfgVarPattern.Replace(expanded, m => PrintTools.CFGetenv(m.Groups[1].Value.Trim()) ?? string.Empty);
            return expanded;
        }

        /// <summary>Starts a licensed feature's usage; the handle goes to EndFeature. Zero when the feature is refused.</summary>
        public static unsafe IntPtr StartFeature(string featureName)
        {
            int featureType = mdlPlot_startFeature(featureName);
            if (featureType < 0)
                return IntPtr.Zero;

            Bentley.Ustn.Plot.PlotFeatureUsage* usage = (Bentley.Ustn.Plot.PlotFeatureUsage*)Module1.malloc((uint)sizeof(Bentley.Ustn.Plot.PlotFeatureUsage));
            usage->m_featureType = featureType;
            return new IntPtr(usage);
        }

        public static void InvokeUserMessageEvent(IUserMessage userMessage)
        {
            UserMessageDelegate handler = s_onUserMessage;
            if (null != handler)
                handler(userMessage);
        }

        public static void InvokeTerminateEvent()
        {
            VoidDelegate handler = s_onTerminate;
            if (null != handler)
                handler();
        }

        /// <summary>Sends the message to the listeners, or to the print log when nobody listens.</summary>
        public static void OutputMessage(IUserMessage userMessage)
        {
            if (null != s_onUserMessage)
                InvokeUserMessageEvent(userMessage);
            else
                PrintLogger.Trace("{0}: {1}", userMessage.Severity, userMessage.Text);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool LoadDesignFile(FileSpec fspec)
        {
            if (null == fspec || string.IsNullOrEmpty(fspec.Hfs))
                return false;
            if (!LoadDesignHfs(fspec.Hfs, true))
                return false;
            s_activeDesignFspec = fspec;
            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool LoadDesignHfs(string hfs, [MarshalAs(UnmanagedType.U1)] bool readOnly)
        {
            if (string.IsNullOrEmpty(hfs) || !File.Exists(hfs))
            {
                OutputMessage(BuildErrorMessage("FileNotFound", hfs));
                return false;
            }
            return 0 == mdlSystem_loadDesignFile(hfs, readOnly ? 1 : 0);
        }

        /// <summary>An empty design file in the temporary folder, where a worker prints from; null on failure.</summary>
        public static string CreateTempWorkDgnFile()
        {
            string hfs = Path.Combine(Path.GetTempPath(), "printwork" + Guid.NewGuid().ToString("N") + ".dgn");
            return 0 == mdlSystem_createDesignFile(hfs) ? hfs : null;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool LoadViewGroup(string viewGroupName)
        {
            return !string.IsNullOrEmpty(viewGroupName) && 0 == mdlViewGroup_applyByNameCmd(viewGroupName, 0);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool LoadNamedView(string viewName, int viewIndex)
        {
            return !string.IsNullOrEmpty(viewName) && 0 == mdlView_recallNamed(viewName, viewIndex);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool LoadMasterModel(string modelName, int flags)
        {
            return !string.IsNullOrEmpty(modelName) && 0 == mdlModelRef_activateByName(modelName, flags);
        }

        public static IList<string> GetModelNamesFromDGNFile(string hfs)
        {
            List<string> names = new List<string>();
            StringBuilder name = new StringBuilder(512);
            for (int index = 0; 0 == mdlDgnFileObj_getModelName(hfs, index, name, name.Capacity); index++)
                names.Add(name.ToString());
            return names;
        }

        public static IList<string> GetLevelFilterNamesFromActiveDgn()
        {
            List<string> names = new List<string>();
            StringBuilder name = new StringBuilder(512);
            for (int index = 0; 0 == mdlLevelFilter_getName(index, name, name.Capacity); index++)
                names.Add(name.ToString());
            return names;
        }

        public static void FileSpecFromNativeMSDocument(IntPtr document, FileSpec fileSpec)
        {
            StringBuilder name = new StringBuilder(1024);
            if (IntPtr.Zero == document || 0 != mdlDocument_getFileName(document, name, name.Capacity))
                return;
            fileSpec.Hfs = name.ToString();
            fileSpec.Ufs = Path.GetFileName(fileSpec.Hfs);
            fileSpec.MonikerString = fileSpec.Hfs;
        }

        /// <summary>
        /// The printer of the preferred .pltcfg file; when it is missing, the select-file callback may name another;
        /// with none, the system printer. Null when no printer could be made.
        /// </summary>
        public static IPrinter CreateAndInitializeDefaultPrinter(FileSpec preferredPrncfgFspec, SelectFileDelegate selectFileDelegate, object appData)
        {
            FileSpec prncfgFspec = preferredPrncfgFspec;
            if (null == prncfgFspec || string.IsNullOrEmpty(prncfgFspec.Hfs))
            {
                string defaultHfs = ExpandCfgVarNoFmt("$(MS_PLTCFG_DEFAULT)");
                prncfgFspec = string.IsNullOrEmpty(defaultHfs) ? null : new FileSpec(defaultHfs);
            }
            if (null != prncfgFspec && !File.Exists(prncfgFspec.Hfs) && null != selectFileDelegate)
                prncfgFspec = selectFileDelegate(prncfgFspec, appData);

            Printer printer = new Printer();
            if (null != prncfgFspec && File.Exists(prncfgFspec.Hfs))
            {
                if (printer.InitializeFromPrncfgFile(prncfgFspec))
                    return printer;
                OutputMessage(BuildWarningMessage("PrinterInitializeFailed", prncfgFspec.Hfs));
            }
            return printer.InitializeFromPrncfgType(PrinterDriverConfigurationType.SystemPrinter) ? printer : null;
        }

        /// <summary>
        /// Turns a batch print name pattern ($d design name, $m model, $v view/definition, $$ dollar) into a
        /// print name expression.
        /// </summary>
        public static string ConvertBatchPrintPatternToExpression(string pattern)
        {
            if (string.IsNullOrEmpty(pattern))
                return pattern;

            StringBuilder expression = new StringBuilder();
            for (int i = 0; i < pattern.Length; i++)
            {
                char c = pattern[i];
                if (c != '$' || i + 1 >= pattern.Length)
                {
                    expression.Append(c);
                    continue;
                }
                switch (char.ToLowerInvariant(pattern[++i]))
                {
                    case 'd': expression.Append("$(PrintDef.DesignName)"); break;
                    case 'm': expression.Append("$(PrintDef.ModelName)"); break;
                    case 'v': expression.Append("$(PrintDef.Name)"); break;
                    case '$': expression.Append('$'); break;
                    default: expression.Append('$').Append(pattern[i]); break;
                }
            }
            return expression.ToString();
        }
    }
}
