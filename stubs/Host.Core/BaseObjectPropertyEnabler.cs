// Stand-in for the host program: the base of property enablers for objects that are not elements (documents and
// the like), holding the name and label given at construction.
namespace Bentley.Properties
{
    public abstract class BaseObjectPropertyEnabler : IPropertyEnabler
    {
        private string m_name;
        private string m_displayLabel;

        protected BaseObjectPropertyEnabler (string name, string displayLabel)
        {
            m_name = name;
            m_displayLabel = displayLabel;
        }

        public virtual string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public virtual string DisplayLabel
        {
            get { return m_displayLabel; }
            set { m_displayLabel = value; }
        }

        public abstract Bentley.ECObjects.Schema.IECSchema Schema { get; }

        /// <summary>Adds the object's property instances to the list; the base supports no object.</summary>
        public virtual PropertyStatus GetProperties (Bentley.ECObjects.Instance.ECInstanceList propertyListOut, object sourceObjectIn)
        {
            return PropertyStatus.SourceObjectNotSupported;
        }

        /// <summary>The value of a property named by class and access string; the base evaluates none.</summary>
        public virtual object EvaluateProperty (string classNameIn, string accessStringIn, object sourceObjIn)
        {
            return null;
        }
    }
}
