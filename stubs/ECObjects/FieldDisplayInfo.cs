// Stand-in for the EC presentation framework: one field (column) of a content model: its name, label, width,
// whether it shows and is read-only, and the accessor that finds its value for a row's instance.
using System;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;

namespace Bentley.EC.Presentation.PresentationElements
{
    public class FieldDisplayInfo
    {
        public FieldDisplayInfo (IECProperty property)
            : this (property.Name, property.DisplayLabel, true, property.IsReadOnly, property.Name, PresentationConstants.ACCESSORSYNTAX_PROPERTYNAME, (property.Type as IECPrimitiveType)?.NativeCLRType)
        {
        }

        public FieldDisplayInfo (string name, string label, bool visible, bool readOnly, string accessor, string accessorSyntax, Type type)
        {
            Name = name;
            Label = label;
            Visible = visible;
            ReadOnly = readOnly;
            Accessor = accessor;
            AccessorSyntax = accessorSyntax;
            Type = type ?? typeof (object);
        }

        public string Name { get; private set; }
        public string Label { get; set; }
        public bool Visible { get; set; }
        public int Width { get; set; } = 100;
        public bool ReadOnly { get; set; }
        public string Accessor { get; private set; }

        public string PropertyAccessor
        {
            get { return Accessor; }
        }
        public string AccessorSyntax { get; private set; }
        public Type Type { get; private set; }

        /// <summary>The value the field shows for the instance; null when the instance has none.</summary>
        public IECPropertyValue GetPropertyValue (IECInstance instance)
        {
            if (PresentationConstants.ACCESSORSYNTAX_ECEXPRESSION != AccessorSyntax)
                return instance[Accessor];
            string[] parts = Accessor.Split (':');
            int dot = parts[2].IndexOf ('.');
            string className = parts[2].Substring (0, dot);
            int index = int.Parse (parts[1]);
            foreach (IECRelationshipInstance relationship in instance.GetRelationshipInstances ())
                if (relationship.ClassDefinition.Name == parts[0] && null != relationship.Target && relationship.Target.ClassDefinition.Name == className && 0 == index--)
                    return relationship.Target[parts[2].Substring (dot + 1)];
            return null;
        }
    }
}
