// Stand-in for the host program's COM-style object model: a reference attachment of a model, seen
// through the host's in-memory reference.
namespace Bentley.Interop.MicroStationDGN
{
    public class Attachment
    {
        private readonly Bentley.Internal.MicroStation.ModelReference m_reference;

        public Attachment (Bentley.Internal.MicroStation.ModelReference reference)
        {
            m_reference = reference;
        }

        /// <summary>The attached model's name.</summary>
        public string Name
        {
            get { return m_reference.Name; }
        }

        /// <summary>The attachment's logical name; empty when it has none.</summary>
        public string LogicalName
        {
            get
            {
                Bentley.Internal.MicroStation.ReferenceAttachment attachment = m_reference as Bentley.Internal.MicroStation.ReferenceAttachment;
                return null != attachment ? attachment.LogicalName : "";
            }
        }

        /// <summary>The attachment's scale: master units of its parent per master unit of the attached model.</summary>
        public double ScaleMasterUnits
        {
            get
            {
                Bentley.Internal.MicroStation.ReferenceAttachment attachment = m_reference as Bentley.Internal.MicroStation.ReferenceAttachment;
                return null != attachment ? attachment.ScaleMasterUnits : 1.0;
            }
        }
    }
}
