using Bentley.ECObjects.Schema;
using Bentley.EC.Persistence.Query;
using Bentley.ECObjects.Instance;
using Bentley.Exceptions;
using static Bentley.ECObjects.Instance.ECObjectsException;

namespace Bentley.Rules
    {
    /// <summary>
    /// ClassContainer is meant as a replacement for ConstraintECClass or RelatedClassSpecifier in the MetaData namespace/mutually exclusive constraint value
    /// What this provides is a simple way to get the ECClass typically contained within either constraint or relationship-based parameter.  It allows you to access
    /// the related class through a simple string that names some relationship and class.
    /// 
    /// Each unique class accessor string gets its own instance of a class container.
    /// </summary>
    public class ClassContainer
        {
        private IECClass m_ecClass;
        private RelatedClassSpecifier m_classSpecifier;

        /// <summary>
        /// Constructor for class container.
        /// </summary>
        /// <param name="defaultSchema">The default schema to resolve unqualified ECClass names within</param>
        /// <param name="classAccessor">ECClass name</param>
        /// <param name="schemaContext">Schema context</param>
        public ClassContainer(IECSchema defaultSchema, string classAccessor, object schemaContext)
            {
            // An empty accessor is rejected here as well as in ClassAccessHelper, since this
            // constructor is public.
            if (string.IsNullOrEmpty(classAccessor))
                throw ThrowingPolicy.Apply(
                    new ArgumentError("CantBeNullExceptionMessage", "classAccessor"));

            // Relationship accessors keep their RelatedClassSpecifier, and IsRelatedClass depends
            // on it; plain class names leave it null.
            if (ECRelationshipUtility.IsRelationshipAccessor(classAccessor))
                {
                m_classSpecifier = new RelatedClassSpecifier(defaultSchema, schemaContext, classAccessor);
                Class = m_classSpecifier.RelatedClass;
                }
            else
                {
                Class = ECObjects.ECObjects.ResolveClass(classAccessor, schemaContext, defaultSchema);
                }
            }

        /// <summary>
        /// Returns the related class by following the specified classAccessor string
        /// </summary>
        public IECClass Class
            {
            get { return m_ecClass; }
            set { m_ecClass = value; }
            }

        /// <summary>
        /// Gets the class specifier by parsing the class accessor string
        /// </summary>
        public RelatedClassSpecifier RelatedClassSpecifier
            {
            get { return m_classSpecifier; }
            set { m_classSpecifier = value; }
            }

        /// <summary>
        /// Gets whether the class accessor denotes a related class or not
        /// </summary>
        public bool IsRelatedClass
            {
            // Reflects the specifier field, so it follows later writes to RelatedClassSpecifier.
            get { return null != m_classSpecifier; }
            }
        }
    }
