/*
 * Base for grid property entries: it holds the entry kind, the grid property and the object whose
 * data is edited.
 */
using System;
using VisualHint.SmartPropertyGrid;

namespace Bentley.topoGRAPH.PropertyGrids.PropertyTypes
{
    public class CPPropertyType
    {
        public PropertyType Type { get; set; }
        public PropertyEnumerator PropertyEnum { get; set; }
        public object ObjectContainer { get; set; }

        /// <summary>
        /// Cria uma propriedade da grade e configura o tag com a enumeração
        /// </summary>
        public CPPropertyType(PropertyType type, PropertyEnumerator property, object container)
        {
            this.Type = type;
            this.PropertyEnum = property;
            this.ObjectContainer = container;

            // Subclasses may pass null, as the Guid list does, and then no tag is set; otherwise
            // the tag links the grid row back to this entry.
            if (property != null)
            {
                property.Property.Tag = this;
            }
        }
    }
}
