// Stand-in for the EC object framework: one sort key of a query: a property access string and its direction.
namespace Bentley.EC.Persistence.Query
{
    public class OrderByItem
    {
        public OrderByItem (string propertyAccessString) : this (propertyAccessString, true)
        {
        }

        public OrderByItem (string propertyAccessString, bool ascending)
        {
            PropertyAccessString = propertyAccessString;
            Ascending = ascending;
        }

        public string PropertyAccessString { get; private set; }

        public bool Ascending { get; private set; }
    }
}
