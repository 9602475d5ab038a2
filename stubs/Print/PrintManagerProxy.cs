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

                Type managerType = types.FirstOrDefault(t => t.IsClass && !t.IsAbstract && typeof(IPrintManager).IsAssignableFrom(t) && null != t.GetConstructor(Type.EmptyTypes));
                if (null != managerType)
                    return s_localPrintManager = (IPrintManager) Activator.CreateInstance(managerType);
            }
            return null;
        }
    }
}
