using System.Resources;

namespace CPControls
{
    /// <summary>
    /// Localized texts of the part, read from CPDragPanelStrings.resx.
    /// </summary>
    internal class CPDragPanelStrings
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("CPControls.CPDragPanelStrings", typeof(CPDragPanelStrings).Assembly);
                }
                return resourceMan;
            }
        }

        internal static string SelectImage { get { return ResourceManager.GetString("SelectImage"); } }
        internal static string Images { get { return ResourceManager.GetString("Images"); } }
    }
}
