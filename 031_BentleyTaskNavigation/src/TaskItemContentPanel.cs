using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Bentley.UI.Controls.WinForms.GroupPanel;

namespace Bentley.TaskNavigation
    {
    /// <summary>
    /// NOTE: this override of slightly changes the logic of GetPreferredSize so that, if there are is only one control, that is a FlowLayoutPanel or PanelModePanel, IT determines the preferred size, NOT GroupContentPanel; otherwise, uses GroupContentPanel's implementation of that method
    /// </summary>
    internal sealed class TaskItemContentPanel : GroupContentPanel
        {
        public TaskItemContentPanel (GroupPanel parentGroupPanel) : base (parentGroupPanel)
            {
            }
        
        /// <summary>
        /// With one FlowLayoutPanel or PanelModePanel as the only child, that child decides the
        /// size, offered the proposed size minus padding and clamped at zero; padding is then added
        /// back. For example, a 100x50 proposal with 8x8 padding offers 92x42 to the child.
        /// </summary>
        public override System.Drawing.Size GetPreferredSize (System.Drawing.Size proposedSize)
            {
            if (1 == Controls.Count)
                {
                // Special-case here: if has just one element which is a FlowLayoutPanel or PanelModePanel, give it the chance to manage the size
                if (Controls [0] is FlowLayoutPanel || Controls [0] is PanelModePanel)
                    {
                    Size adjustedProposed = Size.Subtract (proposedSize, Padding.Size);
                    adjustedProposed.Width = System.Math.Max (0, adjustedProposed.Width);
                    adjustedProposed.Height = System.Math.Max (0, adjustedProposed.Height);
                    return Size.Add (Padding.Size, Controls [0].GetPreferredSize (adjustedProposed));
                    }
                }
            return base.GetPreferredSize (proposedSize);
            }

        /// <summary>
        /// Forwards MouseUp from each child as this panel's MouseUp, with the point converted to
        /// this panel's client coordinates and the task mapped to the sender. The dictionary is
        /// captured as-is, so later changes to it affect the task lookup.
        /// </summary>
        public void RegisterClickHandlersForControls (Dictionary<Control, TaskDataWrapperNode> controls)
        {
            // NOTE: we do *NOT* save this delegate, nor remove it explicitly, because this object will ALWAYS get deleted after it's used, so it will just automatically be collected (and we don't have to worry about code-refactoring errors if we save and remove it but forget to do so in one place)
            MouseEventHandler clickHelper = (sender, args) =>
            {
                Control senderControl = (Control)sender;
                Point controlPoint = PointToClient (senderControl.PointToScreen (new Point (args.X, args.Y)));
                // A control raising MouseUp must still be a key in the dictionary, or the indexer
                // throws.
                TaskContentMouseEventArgs actualEventArgs = new TaskContentMouseEventArgs (args, controls [senderControl], controlPoint);
                OnMouseUp (actualEventArgs);
            };
            foreach (Control control in controls.Keys)
            {
                control.MouseUp += clickHelper;
            }
        }
        }
    }
