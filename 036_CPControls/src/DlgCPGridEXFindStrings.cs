using System.Resources;

namespace CPControls
{
    /// <summary>
    /// Localized texts of the part, read from DlgCPGridEXFindStrings.resx.
    /// </summary>
    internal class DlgCPGridEXFindStrings
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("CPControls.DlgCPGridEXFindStrings", typeof(DlgCPGridEXFindStrings).Assembly);
                }
                return resourceMan;
            }
        }

        internal static string AllColumns { get { return ResourceManager.GetString("AllColumns"); } }
    }
}
