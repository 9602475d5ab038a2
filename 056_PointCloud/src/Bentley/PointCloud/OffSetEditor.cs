using System.Collections;
using System.Windows.Forms;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;
using Bentley.Internal.MicroStation.Collections;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;

using BentleyPointCloud;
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

        /// <summary>
        /// All three icon hooks return null, so only the label text distinguishes this editor from
        /// RangeEditor.
        /// </summary>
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

        /// <summary>
        /// The label text is looked up under the "Offset" localization key.
        /// </summary>
        protected override string GetLabelName()
        {
            return Utilities.GetLocalizedString("Offset");
        }

        protected override void SetValue(IEnumerator enumerator, int value)
        {
        }
        #endregion
    }
}
