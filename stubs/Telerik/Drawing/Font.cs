// Stand-in for the Telerik reporting library: the font of a style (what is not set is inherited from the container).
namespace Telerik.Reporting.Drawing
{
    public class Font
    {
        internal string name;
        internal Unit? size;
        internal bool? bold, italic, underline, strikeout;

        public string Name { get { return name ?? "Arial"; } set { name = value; } }
        public Unit Size { get { return size ?? Unit.Point(10); } set { size = value; } }
        public bool Bold { get { return bold ?? false; } set { bold = value; } }
        public bool Italic { get { return italic ?? false; } set { italic = value; } }
        public bool Underline { get { return underline ?? false; } set { underline = value; } }
        public bool Strikeout { get { return strikeout ?? false; } set { strikeout = value; } }

        public System.Drawing.FontStyle Style
        {
            get
            {
                var s = System.Drawing.FontStyle.Regular;
                if (Bold) s |= System.Drawing.FontStyle.Bold;
                if (Italic) s |= System.Drawing.FontStyle.Italic;
                if (Underline) s |= System.Drawing.FontStyle.Underline;
                if (Strikeout) s |= System.Drawing.FontStyle.Strikeout;
                return s;
            }
            set
            {
                Bold = (value & System.Drawing.FontStyle.Bold) != 0;
                Italic = (value & System.Drawing.FontStyle.Italic) != 0;
                Underline = (value & System.Drawing.FontStyle.Underline) != 0;
                Strikeout = (value & System.Drawing.FontStyle.Strikeout) != 0;
            }
        }

        internal Font Over(Font under)
        {
            return new Font
            {
                name = name ?? under.name, size = size ?? under.size, bold = bold ?? under.bold,
                italic = italic ?? under.italic, underline = underline ?? under.underline, strikeout = strikeout ?? under.strikeout
            };
        }
    }
}
