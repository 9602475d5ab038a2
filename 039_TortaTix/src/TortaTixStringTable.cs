using System;
using System.Resources;

namespace TortaTix
{
    /// <summary>
    /// Base Class for access to all of the string resource tables used by the Civil Point system.
    /// provides access for localization.
    /// </summary>
    public partial class TortaTixStringTable : CPGlobals.CPCivilPointStringTable
    {
        /// <summary>
        /// Gets a <see cref="System.Resources.ResourceManager"/> for accessing the localized strings in the TortaTix object.
        /// </summary>
        public static ResourceManager TortaTixResourceManager
        {
            get
            {
                // Created on first use. A failure is ignored, so callers can get null back, and
                // the next call tries again.
                if (resourceMan == null)
                {
                    try
                    {
                        // The resource base name has to match the embedded resource name of this
                        // assembly.
                        resourceMan = new ResourceManager("TortaTix.TortaTixStringTable", typeof(TortaTixStringTable).Assembly);
                    }
                    catch (System.Exception)
                    {
                    }
                }
                return resourceMan;
            }
        }
    }
}
