#pragma warning disable 1591 // disable warning about no XML documentation


using Bentley.ECObjects.XML;

namespace Bentley.ECObjects.Schema
{
    /// <summary>
    /// Helper class containing utility that attempts to determine the natural cardinality of a relationship based on the relationship cardinalities
    /// </summary>
    public sealed class RelationshipHelper
    {
        // constructor kept private to discourage instantiation of this class.
        private RelationshipHelper() {}


        /// <summary>
        /// Given a relationship, determines whether its cardinality is one-to-one.
        /// </summary>
        public static bool IsOneToOne(IECRelationshipClass relationshipClass)
        {
            // Only UpperLimit is tested; lower limits, and so optional versus required ends, never
            // change the result.
            return relationshipClass.Source.Cardinality.UpperLimit == 1 && relationshipClass.Target.Cardinality.UpperLimit == 1;
        }

        /// <summary>
        /// Given a relationship, determines whether its cardinality is one-to-many.
        /// </summary>
        public static bool IsOneToMany(IECRelationshipClass relationshipClass)
        {
            // A target upper limit above 1 counts as many, so a limit of 2 already qualifies.
            return relationshipClass.Source.Cardinality.UpperLimit == 1 && relationshipClass.Target.Cardinality.UpperLimit > 1;
        }

        /// <summary>
        /// Given a relationship, determines whether its cardinality is many-to-one.
        /// </summary>
        public static bool IsManyToOne(IECRelationshipClass relationshipClass)
        {
            // A relationship whose ends both exceed 1 matches none of these three checks.
            return relationshipClass.Source.Cardinality.UpperLimit > 1 && relationshipClass.Target.Cardinality.UpperLimit == 1;
        }
    }
}
