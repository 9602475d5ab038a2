// Stand-in for the host program's view-attributes plug-in interface: loads the view seed options tabs an assembly holds.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Bentley.MicroStation.WinForms.ViewAttributesDialogInterface
{
    public static unsafe class ViewSeedOptionsTabPageCommon
    {
        /// <summary>One tab of each concrete ViewSeedOptionsTabPage class in the assembly, given the editing context; null if the
        /// assembly cannot be loaded.</summary>
        public static IEnumerable<ViewSeedOptionsTabPage> LoadViewSeedOptionsTabPages (string assemblyName, VADEditingContext* editingContext)
        {
            Assembly assembly;
            try
            {
                assembly = Assembly.LoadFrom (assemblyName);
            }
            catch (Exception)
            {
                return null;
            }
            List<ViewSeedOptionsTabPage> tabPages = new List<ViewSeedOptionsTabPage> ();
            foreach (Type type in assembly.GetTypes ())
            {
                if (type.IsAbstract || !typeof (ViewSeedOptionsTabPage).IsAssignableFrom (type))
                    continue;
                ViewSeedOptionsTabPage tabPage = (ViewSeedOptionsTabPage) Activator.CreateInstance (type, true);
                tabPage.SetEditingContext (editingContext);
                tabPages.Add (tabPage);
            }
            return tabPages;
        }
    }
}
