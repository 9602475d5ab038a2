/*
 * Grid property entry that reaches a named property of the container through reflection instead of
 * holding a PropertyEnumerator, so the base receives null and sets no tag. The constructor reads
 * the property's current value and, if it is not null, copies that value's own Guid property into
 * Guid. GetValue, SetValue and GetPropertyType look the property up again by PropertyName on
 * ObjectContainer on every call.
 */
using System;
using VisualHint.SmartPropertyGrid;
using System.Reflection;

namespace Bentley.topoGRAPH.PropertyGrids.PropertyTypes
{
    public class CPPropertyGuidList : CPPropertyType
    {
        public string PropertyName { get; private set; }

        // Se a propriedade for do tipo Guid, guarda o tipo da enumeração
        public GuidListType GuidListType { get; set; }

        // Se tipo GuidListType for Guid, a propriedade conterá um Guid
        public Guid Guid { get; set; }

        // Lista de elementos que serão guardados pelo Guid
        public object[] Objects { get; private set; }

        // Propriedade que guarda informações de terceiros.
        public object Info { get; set; }

        public CPPropertyGuidList(GuidListType type, object container, string propertyName, object[] objectList)
            : base(PropertyType.GuidList, null, container)
        {
            this.GuidListType = type;

            this.PropertyName = propertyName;

            this.Objects = objectList;

            this.Info = null;

            // propertyName must name a public property of the container's type; otherwise p is
            // null and the next line throws.
            PropertyInfo p = container.GetType().GetProperty(propertyName);
            object oValue = p.GetValue(container, null);
            // When the current value is null, Guid keeps its default.
            if (oValue != null)
            {
                p = oValue.GetType().GetProperty("Guid");
                // The value must expose a property named Guid; its string form is parsed by the
                // Guid constructor, which throws FormatException on text that is not a GUID.
                object o = oValue.GetType().InvokeMember(p.Name, BindingFlags.GetProperty, null, oValue, null);

                this.Guid = new Guid(Convert.ToString(o));
            }
        }

        public object GetValue()
        {
            PropertyInfo p = this.ObjectContainer.GetType().GetProperty(this.PropertyName);

            object oValue = p.GetValue(this.ObjectContainer, null);

            return oValue;
        }

        public void SetValue(object newValue)
        {
            PropertyInfo p = this.ObjectContainer.GetType().GetProperty(this.PropertyName);

            // newValue must be assignable to the type GetPropertyType reports; the Guid property
            // is not refreshed here.
            p.SetValue(this.ObjectContainer, newValue, null);
        }

        public Type GetPropertyType()
        {
            PropertyInfo p = this.ObjectContainer.GetType().GetProperty(this.PropertyName);

            return p.PropertyType;
        }
    }
}
