using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Layout;

using Bentley.UI.Controls.WinForms;

namespace Bentley.TaskNavigation
    {
    /// <summary>
    /// Panel that's special only in that it uses a passed-in LayoutEngine if set, which is how we can get icons to display tasks of various sizes
    /// </summary>
    public sealed class PanelModePanel : Panel
        {
        #region User-Level Interface
        /// <summary>
        /// Puts each child at the bounds computed for the current working width, matched to
        /// children by index.
        /// </summary>
        private sealed class PanelModePanelLayoutEngine : LayoutEngine
            {
            public override bool
            Layout(
                object              sender,
                LayoutEventArgs     layoutEventArgs
                )
                {
                // While layout requests are ignored, children keep their current bounds.
                if (TaskToolBox.IgnoreLayoutRequest)
                    // don't do anything if supposed to ignore layout requests
                    // NOTE: return false to say that size shouldn't change based on this
                    return false;

                var panelPanel = (PanelModePanel)sender;
                var controls = panelPanel.ComputeControlBounds (panelPanel.EffectiveWorkingArea.Width);
                for (int controlIndex = 0; controlIndex < panelPanel.Controls.Count; ++controlIndex)
                    panelPanel.Controls [controlIndex].Bounds = controls [controlIndex];

                return true;
                }
            }

        /// <summary>
        /// Gets the layout engine for this panel
        /// </summary>
        /// <remarks>
        /// The engine stacks the contained controls vertically, each at its preferred height
        /// </remarks>
        public override LayoutEngine LayoutEngine
            {
            get
                {
                if (null == m_layoutEngine)
                    m_layoutEngine = new PanelModePanelLayoutEngine ();

                return m_layoutEngine;
                }
            }
        private PanelModePanelLayoutEngine m_layoutEngine;

        /// <summary>
        /// Allow proper inner spacing from panel edges: uses the entire client area but for where the Padding should be and returns that size
        /// </summary>
        private Size EffectiveWorkingArea
            {
            get { return ClientSize - Padding.Size; }
            }

        /// <summary>
        /// Stacks children top to bottom: each top is the previous bottom plus the previous bottom
        /// margin and this child's top margin. Height is the child's preferred height at the given
        /// width. With Padding.Top 4 and margins of 2, a first child 20 high spans 6 to 26 and the
        /// next starts at 30.
        /// </summary>
        private List<Rectangle>
        ComputeControlBounds (int workingWidth)
            {
            var bounds = new List<Rectangle> ();
            if (0 == Controls.Count)
                return bounds;

            // layout each contained item based on its preferred size
            for (int controlIndex = 0; controlIndex < Controls.Count; ++controlIndex)
                {
                int top = (0 == controlIndex) ? Padding.Top : bounds [controlIndex - 1].Bottom + Controls [controlIndex - 1].Margin.Bottom;
                top += Controls [controlIndex].Margin.Top;
                Size preferred = Controls [controlIndex].GetPreferredSize (new Size (workingWidth, 0));
                // Every rectangle starts at Padding.Left and takes workingWidth.
                bounds.Add (new Rectangle (Padding.Left, top, workingWidth, preferred.Height));
                }

            return bounds;
            }

        /// <summary>
        /// Determines the "natural" size of the container, based on the contained controls
        /// </summary>
        /// <param name="proposedSize">Guidance as to the recommended size for this container</param>
        /// <returns>The desired size for this container</returns>
        /// <remarks>
        /// The proposed size for this control is only considered when determining its horizontal dimension (it sets the "width" for laying out the placed controls vertically); the actual horizontal size used is the width of the control, excluding padding
        /// </remarks>
        public override Size GetPreferredSize (Size proposedSize)
            {
            // An empty proposal falls back to the current client width minus padding.
            int workingWidth = proposedSize.IsEmpty ? EffectiveWorkingArea.Width : (proposedSize.Width - Padding.Horizontal);
            var bounds = ControlUtilities.RectangleUnion (ComputeControlBounds (workingWidth));
            // The union already starts at the top-left padding, so only the right and bottom
            // padding are added.
            return bounds.Size + new Size (Padding.Right, Padding.Bottom);
            }
        #endregion
        }
    }
