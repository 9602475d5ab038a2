/*
 * Variant of GCSNameEditor that keeps the drop-down, the buttons and the EditValue flow, but
 * builds the coordinate system object with false instead of true.
 */
using System.Collections;
using System.Windows.Forms;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;
using Bentley.ECObjects.UI;
using Bentley.ECObjects;
using Bentley.ECObjects.Instance;


using Button = System.Windows.Forms.Button;
using ToolTip = System.Windows.Forms.ToolTip;
using UITypeEditorEditStyle = System.Drawing.Design.UITypeEditorEditStyle;
using PaintValueEventArgs = System.Drawing.Design.PaintValueEventArgs;

namespace Bentley.PointCloud
{
    /// <summary>
    /// Summary description for GCSNameEditorDestination.
    /// </summary>
    public class GCSNameEditorDestination : GCSNameEditor
    {
        /// <summary>
        /// Like the base, this ignores the enumerator; only the constructor argument differs.
        /// </summary>
        protected override MPointCloudMstnGCS GetGeoCoordinateSystem(IEnumerator enumerator)
        {
            return new MPointCloudMstnGCS(false);
        }

        #region Constructors, Destructor, Finalizer etc.

        public GCSNameEditorDestination()
        {
        }

        #endregion
    }
}
