// Stand-in for the DWG library: a color, kept as the native entity-color word (color method in the high byte, then
// the color index or the RGB value).
namespace Teigha.Colors
{
    public sealed class Color
    {
        private readonly uint m_value;

        internal Color(uint value) { m_value = value; }

        internal uint Value { get { return m_value; } }

        public override bool Equals(object obj) { Color other = obj as Color; return other != null && other.m_value == m_value; }
        public override int GetHashCode() { return (int)m_value; }
    }
}
