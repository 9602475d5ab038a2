// Stand-in for the EC object framework: a relationship class; its instances are relationship instances.
using Bentley.ECObjects.Instance;

namespace Bentley.ECObjects.Schema
{
    public class ECRelationshipClass : ECClass, IECRelationshipClass, IECClass
    {
        private readonly ECRelationshipConstraint m_source = new ECRelationshipConstraint ();
        private readonly ECRelationshipConstraint m_target = new ECRelationshipConstraint ();

        public ECRelationshipClass (string name) : base (name)
        {
        }

        public ECRelationshipClass (string name, IECClass baseClass) : base (name, baseClass)
        {
        }

        public IECRelationshipConstraint Source
        {
            get { return m_source; }
        }

        public IECRelationshipConstraint Target
        {
            get { return m_target; }
        }

        public StrengthType Strength { get; set; }

        public Bentley.EC.Persistence.Query.RelatedInstanceDirection StrengthDirection { get; set; }

        public bool IsExplicit { get; set; }

        /// <summary>The role label of the end the direction starts from (source when forward), else the class label.</summary>
        public static string GetRoleLabel (IECRelationshipClass relationshipClass, Bentley.EC.Persistence.Query.RelatedInstanceDirection direction)
        {
            IECRelationshipConstraint end = Bentley.EC.Persistence.Query.RelatedInstanceDirection.Forward == direction ? relationshipClass.Source : relationshipClass.Target;
            return string.IsNullOrEmpty (end.RoleLabel) ? relationshipClass.DisplayLabel : end.RoleLabel;
        }

        public new IECInstance CreateInstance ()
        {
            return new ECRelationshipInstance (this);
        }
    }
}
