// Stand-in for the EC object framework: a relationship class and the class reached through it.
using Bentley.ECObjects.Schema;

namespace Bentley.EC.Persistence.Query
{
    public class RelatedClassSpecifier
    {
        public RelatedClassSpecifier (IECRelationshipClass relationshipClass, RelatedInstanceDirection direction, IECClass relatedClass)
        {
            RelationshipClass = relationshipClass;
            RelatedDirection = direction;
            RelatedClass = relatedClass;
        }

        /// <summary>Reads an accessor "[RelSchema:]Relationship:Forward|Backward:[Schema:]Class"; class names resolve as
        /// ECObjects.ResolveClass does.</summary>
        public RelatedClassSpecifier (IECSchema defaultSchema, object schemaContext, string accessor)
        {
            string[] parts = accessor.Split (':');
            int direction = System.Array.FindIndex (parts, p => p == "Forward" || p == "Backward");
            if (direction < 1)
                throw new Bentley.ECObjects.Instance.ECObjectsException.ArgumentError ("NotARelationshipAccessor", accessor);
            string relationship = string.Join (":", parts, 0, direction);
            string related = string.Join (":", parts, direction + 1, parts.Length - direction - 1);
            RelationshipClass = Bentley.ECObjects.ECObjects.ResolveClass (relationship, schemaContext, defaultSchema) as IECRelationshipClass;
            RelatedDirection = parts[direction] == "Forward" ? RelatedInstanceDirection.Forward : RelatedInstanceDirection.Backward;
            RelatedClass = Bentley.ECObjects.ECObjects.ResolveClass (related, schemaContext, defaultSchema);
            if (null == RelationshipClass || null == RelatedClass)
                throw new Bentley.ECObjects.Instance.ECObjectsException.ArgumentError ("ClassNotFound", accessor);
        }

        public static string FormatString (IECRelationshipClass relationshipClass, RelatedInstanceDirection direction, IECClass relatedClass)
        {
            return FormatString (relationshipClass.Schema.Name, relationshipClass.Name, direction, relatedClass.Schema.Name, relatedClass.Name);
        }

        public static string FormatString (string relationshipClassName, RelatedInstanceDirection direction, string relatedClassName)
        {
            return relationshipClassName + ":" + direction + ":" + relatedClassName;
        }

        public static string FormatString (string relationshipSchemaName, string relationshipClassName, RelatedInstanceDirection direction, string relatedSchemaName, string relatedClassName)
        {
            return relationshipSchemaName + ":" + relationshipClassName + ":" + direction + ":" + relatedSchemaName + ":" + relatedClassName;
        }

        public override string ToString ()
        {
            return FormatString (RelationshipClass, RelatedDirection, RelatedClass);
        }

        public IECRelationshipClass RelationshipClass { get; private set; }

        public RelatedInstanceDirection RelatedDirection { get; private set; }

        public IECClass RelatedClass { get; private set; }
    }
}
