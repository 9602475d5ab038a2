// Stand-in for the civil object library: a boolean value that may be frozen (kept from being recomputed).
namespace Bentley.Civil.Objects
{
    public class BoolEntry
    {
        private readonly bool m_value;
        private readonly bool m_isFrozen;

        public BoolEntry (bool value, bool isFrozen)
        {
            m_value = value;
            m_isFrozen = isFrozen;
        }

        public bool Value
        {
            get { return m_value; }
        }

        public bool IsFrozen
        {
            get { return m_isFrozen; }
        }

        public override bool Equals (object obj)
        {
            BoolEntry other = obj as BoolEntry;
            return null != other && other.m_value == m_value && other.m_isFrozen == m_isFrozen;
        }

        public override int GetHashCode ()
        {
            return (m_value ? 1 : 0) + (m_isFrozen ? 2 : 0);
        }

        public override string ToString ()
        {
            return m_value.ToString ();
        }
    }
}
