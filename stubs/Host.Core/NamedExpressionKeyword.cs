// Stand-in for the host program: a keyword that named expressions are filed under: its name, label, description and
// icon name; it reads as its label, or its name where it has no label.
namespace Bentley.Internal.MicroStation
{
    public class NamedExpressionKeyword
    {
        public NamedExpressionKeyword ()
            : this ("", "", "", "")
        {
        }

        public NamedExpressionKeyword (string name, string label, string description, string iconName)
        {
            Name = name;
            Label = label;
            Description = description;
            IconName = iconName;
        }

        public string Name { get; set; }

        public string Label { get; set; }

        public string Description { get; set; }

        public string IconName { get; set; }

        public override string ToString ()
        {
            return string.IsNullOrEmpty (Label) ? Name : Label;
        }

        internal NamedExpressionKeyword Copy ()
        {
            return new NamedExpressionKeyword (Name, Label, Description, IconName);
        }
    }
}
