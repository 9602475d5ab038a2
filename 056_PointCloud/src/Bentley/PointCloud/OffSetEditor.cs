/*
 * Configures the shared slider editor for an offset property. It supplies no icon names, labels
 * the slider with the localized word Offset, and starts the slider from the integer held by the
 * enumerator's current property value.
 */
using System.Collections;
using System.Windows.Forms;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;
using Bentley.Internal.MicroStation.Collections;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;

using Bentley.Geometry;

namespace Bentley.PointCloud
{
    /// <summary>
    /// Summary description for OffSetEditor.
    /// </summary>
    public class OffSetEditor : GenericSliderEditor
    {
        #region Constructors, Destructor, Finalizer etc.

        public OffSetEditor()
        {
        }
        #endregion

        #region Overrides

        protected override string GetLowIconName()
        {
            return null;
        }

        protected override string GetMedIconName()
        {
            return null;
        }

        protected override string GetHighIconName()
        {
            return null;
        }

        protected override string GetLabelName()
        {
            return Utilities.GetLocalizedString("Offset");
        }

        /// <summary>
        /// The slider starts from the integer the current instance holds.
        /// </summary>
        protected override int GetValue(IEnumerator enumerator)
        {
            IECPropertyValue pv = enumerator.Current as IECPropertyValue;
            // Reads the item the caller's enumerator already points at. An item that is not a
            // property value, or a property that is null, starts the slider at 0.
            return (null == pv || pv.IsNull) ? 0 : pv.IntValue;
        }

        protected override void SetValue(IEnumerator enumerator, int value)
        {
        }
        #endregion
    }
}
