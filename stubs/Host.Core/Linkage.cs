// Stand-in for the host program: user data attached to an element: its type and raw words, read in sequence.
using System;

namespace Bentley.Internal.MicroStation.Elements
{
    public class Linkage
    {
        private readonly int m_type;
        private readonly byte[] m_data;
        private int m_position;

        public Linkage (int type, byte[] data)
        {
            m_type = type;
            m_data = data;
        }

        public int Type
        {
            get { return m_type; }
        }

        public byte[] ReadRawData ()
        {
            return (byte[])m_data.Clone ();
        }

        public short ReadInt16 ()
        {
            short value = BitConverter.ToInt16 (m_data, m_position);
            m_position += 2;
            return value;
        }

        public int ReadInt32 ()
        {
            int value = BitConverter.ToInt32 (m_data, m_position);
            m_position += 4;
            return value;
        }

        /// <summary>Reads count UTF-16 characters.</summary>
        public char[] ReadVariChars (int count)
        {
            char[] chars = new char[count];
            for (int index = 0; index < count; index++)
                chars[index] = (char)ReadInt16 ();
            return chars;
        }
    }
}
