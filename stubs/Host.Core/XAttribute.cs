// Stand-in for the host program: an XAttribute of an element: its handler, id and raw data.
namespace Bentley.Internal.MicroStation.Elements
{
    public class XAttribute
    {
        private readonly byte[] m_data;

        public XAttribute (uint handlerId, uint id, byte[] data)
        {
            HandlerId = handlerId;
            ID = id;
            m_data = data;
        }

        public uint HandlerId { get; private set; }

        public uint ID { get; private set; }

        /// <summary>The native reference (IElementRef*: the id) of the element that holds it; zero until the holder sets it.</summary>
        public System.IntPtr ElemRefPtr { get; set; }

        /// <summary>The major id of the handler (its high 16 bits).</summary>
        public ushort MajorId
        {
            get { return (ushort)(HandlerId >> 16); }
        }

        public byte[] ReadRawData ()
        {
            return (byte[])m_data.Clone ();
        }
    }
}
