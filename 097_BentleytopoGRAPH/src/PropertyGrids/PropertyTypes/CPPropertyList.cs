/*
 * Grid property entry for a choice list; it stores the list kind and the candidate objects.
 */
using System.Collections.Generic;
using VisualHint.SmartPropertyGrid;

namespace Bentley.topoGRAPH.PropertyGrids.PropertyTypes
{
    public class CPPropertyList : CPPropertyType
    {
        public PropertyListType ListType { get; set; }
        public object[] Objects { get; set; }

        public CPPropertyList(PropertyListType listType, PropertyEnumerator property, object container, object[] objectList)
            : base(PropertyType.List, property, container)
        {
            this.ListType = listType;
            this.Objects = objectList;
        }
    }
}
