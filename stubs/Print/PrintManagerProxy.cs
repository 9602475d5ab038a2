// Stand-in for the print API: hands out the print manager of this process.
using System;
using System.Linq;

namespace Bentley.MicroStation.Print
{
    public static class PrintManagerProxy
    {
        private static IPrintManager s_localPrintManager;

        /// <summary>
        /// The print manager of this process: the first loaded class that implements IPrintManager and can be
        /// created without arguments, made once; null while no such class is loaded.
        /// </summary>
        public static IPrintManager GetLocalPrintManager()
        {
            if (null != s_localPrintManager)
                return s_localPrintManager;

            foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = assembly.GetTypes(); }
                catch (System.Reflection.ReflectionTypeLoadException e) { types = e.Types.Where(t => null != t).ToArray(); }
                catch (Exception) { continue; }

                Type managerType = types.FirstOrDefault(IsPrintManagerClass);
                if (null != managerType)
                    return s_localPrintManager = (IPrintManager) Activator.CreateInstance(managerType);
            }
            return s_localPrintManager = GetPrintManagerSingleton();
        }

        /// <summary>
        /// A class that implements IPrintManager and can be created without arguments; a class whose fields' types do
        /// not load (WPF under Mono) is none.
        /// </summary>
        private static bool IsPrintManagerClass(Type t)
        {
            try { return t.IsClass && !t.IsAbstract && typeof(IPrintManager).IsAssignableFrom(t) && null != t.GetConstructor(Type.EmptyTypes); }
            catch (TypeLoadException) { return false; }
        }

        /// <summary>
        /// The print manager application's singleton (PrintManager.Singleton of Bentley.MicroStation.Print, loaded from
        /// beside this assembly when it is not loaded yet); null when that assembly is not there.
        /// </summary>
        private static IPrintManager GetPrintManagerSingleton()
        {
            try
            {
                System.Reflection.Assembly assembly = System.Reflection.Assembly.Load("Bentley.MicroStation.Print");
                Type managerType = assembly.GetType("Bentley.MicroStation.Print.PrintManager");
                System.Reflection.PropertyInfo singleton = null == managerType ? null : managerType.GetProperty("Singleton");
                return null == singleton ? null : singleton.GetValue(null, null) as IPrintManager;
            }
            catch (System.IO.IOException)
            {
                return null;
            }
        }

        private static IPrintSet s_printDialogPrintSet;

        /// <summary>
        /// The print set of the host's print dialog: one definition of the active design file's active model, made
        /// once through the print manager and kept for the session; null without a print manager.
        /// </summary>
        public static IPrintSet GetPrintDialogPrintSet()
        {
            if (null != s_printDialogPrintSet)
                return s_printDialogPrintSet;
            IPrintManager manager = GetLocalPrintManager();
            if (null == manager)
                return null;
            IPrintSet printSet = manager.CreatePrintSet();
            string activeFile = Bentley.Internal.MicroStation.Session.Instance.GetActiveFileName();
            if (null == printSet || string.IsNullOrEmpty(activeFile))
                return null;
            // The host's print dialog prints in the host's own process (no worker), to its default printer.
            System.Reflection.PropertyInfo useWorker = printSet.GetType().GetProperty("UseWorkerMicroStation");
            if (null != useWorker)
                useWorker.SetValue(printSet, false, null);
            IPrinter printer = manager.CreateAndInitializeDefaultPrinter(null, null, null);
            if (null == printer || !printSet.InitializeFromPrinter(printer))
                return null;
            printer.Release();
            IPrintDefinition[] definitions = printSet.CreatePrintDefinitions(new Bentley.Print.FileSpec(activeFile, true), null);
            if (null == definitions || 0 == definitions.Length)
                return null;
            printSet.Items.Add(definitions[0]);
            return s_printDialogPrintSet = printSet;
        }
    }
}
