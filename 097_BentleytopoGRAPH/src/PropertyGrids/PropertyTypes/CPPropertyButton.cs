/*
 * Grid property entry for a button; it stores the button kind and an optional payload.
 */
using VisualHint.SmartPropertyGrid;

namespace Bentley.topoGRAPH.PropertyGrids.PropertyTypes
{
    public class CPPropertyButton : CPPropertyType
    {
        public PropertyButtonType ButtonType { get; set; }
        /// <summary>
        /// Payload for whoever handles the button; null when the last constructor argument is
        /// omitted.
        /// </summary>
        public object Info { get; set; }

        public CPPropertyButton(PropertyButtonType buttonType, PropertyEnumerator property, object container, object info = null)
            : base(PropertyType.Button, property, container)
        {
            this.ButtonType = buttonType;
            this.Info = info;
        }
    }
}
