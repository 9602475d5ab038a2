using Bentley.ECObjects.Schema;
using Bentley.Ustn;

namespace Bentley
{
    public partial class PlacemarkECXAttributes
    {
        private const string PLACEMARK_RESOURCE_FILE = "Bentley.PlacemarkStrings";
        private const int PLACEMARK_STRING_LIST = 1;

        /// <summary>Opens the string resources unless they are open already; true when this call opened them.</summary>
        private bool OpenResourceHandle ()
        {
            if (0 != m_rscHandle)
                return false;

            m_rscHandle = MdlResource.OpenFile (typeof (PlacemarkECXAttributes).Assembly, PLACEMARK_RESOURCE_FILE);
            return 0 != m_rscHandle;
        }

        private string GetLocalizedString (int stringNum)
        {
            return MdlResource.LoadFromStringList (m_rscHandle, PLACEMARK_STRING_LIST, stringNum);
        }

        IECSchema IECSchemaLocater.LocateSchema (string schemaName, int versionMajor, int versionMinor)
        {
            return LocateSchema (schemaName, versionMajor, versionMinor, SchemaMatchType.Latest, null, null);
        }
    }
}
