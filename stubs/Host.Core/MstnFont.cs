// Stand-in for the host program: a font the host has loaded, named by its file.
namespace Bentley.Internal.MicroStation
{
    public class MstnFont
    {
        private readonly string m_name;
        private readonly MstnFontType m_type;

        public MstnFont (string name, MstnFontType type)
        {
            m_name = name;
            m_type = type;
        }

        public string GetName ()
        {
            return m_name;
        }

        public new MstnFontType GetType ()
        {
            return m_type;
        }

        public string Name
        {
            get { return m_name; }
        }

        /// <summary>The font's kind as the COM object model names it.</summary>
        public Bentley.Interop.MicroStationDGN.MsdFontType Type
        {
            get { return MstnFontType.TrueType == m_type ? Bentley.Interop.MicroStationDGN.MsdFontType.msdFontTypeWindowsTrueType : MstnFontType.Shx == m_type ? Bentley.Interop.MicroStationDGN.MsdFontType.msdFontTypeSHX : Bentley.Interop.MicroStationDGN.MsdFontType.msdFontTypeMicroStation; }
        }
    }
}
