// Stand-in for the VisualHint smart property grid: one row of the grid (a category or a property).
using System.Drawing;

namespace VisualHint.SmartPropertyGrid
{
    public class Property
    {
        internal Property(int id, string name, PropertyValue value)
        {
            Id = id;
            Name = name;
            DisplayName = name;
            Value = value;
            Visible = true;
            Enabled = true;
        }

        public int Id { get; private set; }

        /// <summary>The bound member's name (the label for categories and managed properties).</summary>
        public string Name { get; private set; }

        public string DisplayName { get; set; }

        public string Comment { get; set; }

        public object Tag { get; set; }

        /// <summary>Null for a category.</summary>
        public PropertyValue Value { get; private set; }

        public bool Visible { get; set; }

        public bool Enabled { get; set; }

        public Font Font { get; set; }

        public bool Expanded { get; set; }
    }
}
