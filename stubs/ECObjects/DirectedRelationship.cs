// Stand-in for the EC object framework: a relationship class followed in one direction.
using Bentley.EC.Persistence.Query;

namespace Bentley.ECObjects.Schema
{
    public class DirectedRelationship
    {
        public DirectedRelationship (IECRelationshipClass relationshipClass, RelatedInstanceDirection direction)
        {
            RelationshipClass = relationshipClass;
            Direction = direction;
        }

        public IECRelationshipClass RelationshipClass { get; private set; }

        public RelatedInstanceDirection Direction { get; private set; }

        public override bool Equals (object obj)
        {
            DirectedRelationship other = obj as DirectedRelationship;
            return null != other && other.RelationshipClass == RelationshipClass && other.Direction == Direction;
        }

        public override int GetHashCode ()
        {
            return (null == RelationshipClass ? 0 : RelationshipClass.GetHashCode ()) ^ Direction.GetHashCode ();
        }

        public override string ToString ()
        {
            return (null == RelationshipClass ? "" : RelationshipClass.Name) + " (" + Direction + ")";
        }
    }
}
