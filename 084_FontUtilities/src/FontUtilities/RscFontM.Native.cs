using InteropTextHandling;
using Bentley.Ustn.Text;

namespace FontUtilities
{
    public partial class RscFontM
    {
        /// <summary>
        /// The NUL-ended string stored at that place of the header resource.
        /// </summary>
        unsafe static string GetStringFromVari(sbyte* vari)
        {
            return (vari == null) ? string.Empty : new string(vari);
        }

        /// <summary>
        /// The native font of that name in this font's library, null if the library holds none.
        /// </summary>
        unsafe RscFont* GetNativeFontFromLib(string name)
        {
            return RscManager.FindFont(m_mgr, m_hdl, name);
        }

        /// <summary>
        /// Reads the header again after the library wrote it, so the saved values become the unchanged ones.
        /// </summary>
        internal unsafe void ReloadHeader()
        {
            ReleaseHeader();
            m_header = (RscFontheader*)ReferenceList.mdlResource_load(m_hdl, RscFileLib.FontHeaderType, m_rscID);
            OnPropertyChanged("Name");
        }
    }
}
