// Stand-in for the EC object framework: one end of a relationship class: the classes allowed there and how many.
using System.Collections.Generic;

namespace Bentley.ECObjects.Schema
{
    public interface IECRelationshipConstraint : IECCustomAttributeContainer
    {
        IList<IECClass> Classes { get; }
        bool IsPolymorphic { get; set; }
        IECRelationshipCardinality Cardinality { get; set; }
        /// <summary>The classes allowed at this end, in order.</summary>
        IECRelationshipConstraintClass[] GetClasses ();
        int GetClassCount ();
        bool IsMultiple { get; }
        string RoleLabel { get; set; }
        void AddClass (IECClass ecClass);
        bool ContainsClass (IECClass ecClass);
        /// <summary>The class may stand at this end: it is one of the classes, or (polymorphic) derives from one.</summary>
        bool SupportsClass (IECClass ecClass);
    }
}
