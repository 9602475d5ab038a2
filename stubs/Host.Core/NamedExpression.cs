// Stand-in for the host program: a named expression kept with a design file: its name, label, description,
// expression text, the symbol sets it needs and its keywords.
using System.Collections.Specialized;

namespace Bentley.Internal.MicroStation
{
    public class NamedExpression
    {
        public NamedExpression ()
            : this ("", "", "", "", null, null)
        {
        }

        /// <summary>An expression an add-in's provider supplies: its name is its label too, it has no keywords.</summary>
        public NamedExpression (string name, string description, string expression, StringCollection requiredSymbolSets)
            : this (name, name, description, expression, requiredSymbolSets, null)
        {
        }

        public NamedExpression (string name, string label, string description, string expression, StringCollection requiredSymbolSets, StringCollection keywords)
        {
            Name = name;
            Label = label;
            Description = description;
            Expression = expression;
            RequiredSymbolSets = new StringCollection ();
            Keywords = new StringCollection ();
            foreach (string set in requiredSymbolSets ?? new StringCollection ())
                RequiredSymbolSets.Add (set);
            foreach (string keyword in keywords ?? new StringCollection ())
                Keywords.Add (keyword);
        }

        public string Name { get; set; }

        public string Label { get; set; }

        public string Description { get; set; }

        public string Expression { get; set; }

        public StringCollection RequiredSymbolSets { get; private set; }

        public StringCollection Keywords { get; private set; }

        internal NamedExpression Copy ()
        {
            return new NamedExpression (Name, Label, Description, Expression, RequiredSymbolSets, Keywords);
        }
    }
}
