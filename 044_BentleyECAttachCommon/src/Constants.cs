using System.Xml.Serialization;

namespace Bentley.ECAttach.Common
{
    /// <summary>
    /// These are implementation specifc constants that should not be exposed to public consumption
    /// </summary>
    static public class Constants
    {
        // Constants used when storing MicroStation ExtendedParameters on the ECAttachmentInfo (which is stored as a Data Source or a User Link on the attached reference)
        public const string DgnCacheP_ExtendedParameter_KeyString = "DgnCacheP_as_IntPtr";
        /// <summary>
        /// These keys name values stored with attachment info. Changing them stops lookups of
        /// values saved under the old keys.
        /// </summary>
        public const string DgnModelRefP_ExtendedParameter_KeyString = "DgnModelRefP_as_IntPtr";

        //constants used to represent defaultModelName
        public const string DefaultModelName = " ";

        //plugin names
        public const string DgnECPluginName = "Bentley.DGNECPlugin";
        public const string FsrECPluginName = "Bentley.FsrECPlugin";
    }
}
