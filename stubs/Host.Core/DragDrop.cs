// Stand-in for the host program: the host's own clipboard formats on a data object. Custom formats are the formats
// whose names start with "MicroStation ", holding text.
using System;
using System.Windows.Forms;

namespace Bentley.Internal.MicroStation
{
    public static class DragDrop
    {
        private const string CustomFormatPrefix = "MicroStation ";

        public static bool IsCustomFormatAvailable (IDataObject dataObject, string formatName)
        {
            return null != dataObject && dataObject.GetDataPresent (formatName, false);
        }

        public static bool HasCustomFormatData (IDataObject dataObject)
        {
            if (null == dataObject)
                return false;
            foreach (string format in dataObject.GetFormats (false))
                if (format.StartsWith (CustomFormatPrefix, StringComparison.Ordinal))
                    return true;
            return false;
        }

        /// <summary>The text of that custom format; null when the data object has none.</summary>
        public static string ExtractCustomFormatData (IDataObject dataObject, string formatName)
        {
            return IsCustomFormatAvailable (dataObject, formatName) ? dataObject.GetData (formatName, false) as string : null;
        }

        /// <summary>The name and text of the data object's one custom format: 0; 1 when it has none or more than one.</summary>
        public static int ExtractFromSingleCustomFormatData (ref string formatName, ref string data, IDataObject dataObject)
        {
            string found = null;
            if (null != dataObject)
            {
                foreach (string format in dataObject.GetFormats (false))
                {
                    if (!format.StartsWith (CustomFormatPrefix, StringComparison.Ordinal))
                        continue;
                    if (null != found)
                        return 1;
                    found = format;
                }
            }
            if (null == found)
                return 1;
            formatName = found;
            data = dataObject.GetData (found, false) as string;
            return 0;
        }

        public static void AddCustomFormatDataObject (IDataObject dataObject, string formatName, string data)
        {
            dataObject.SetData (formatName, false, data);
        }
    }
}
