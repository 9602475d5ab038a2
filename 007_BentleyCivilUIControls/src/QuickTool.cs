using System;
using System.Windows.Forms;
using System.Drawing;

namespace Bentley.Civil.UI.Controls
{
    /// <summary>
    /// Represents a <see cref="ToolStripButton"/> used for <see cref="QuickToolBoxControl"/>
    /// </summary>
    public class QuickTool : ToolStripButton
    {
        /// <summary>
        /// Constructor. 
        /// </summary>
        /// <param name="sizedImage">
        /// Image to use as a <see cref="ToolStripButton"/>. 
        /// </param>
        /// <param name="toolTip">
        /// Tool tip text of the button.
        /// </param>
        public QuickTool(Image sizedImage, string toolTip)
            : base(toolTip, sizedImage)
        {
            // Showing only the image keeps the button square at the icon size; the tool tip text
            // is passed as the button text and is not drawn.
            this.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.Margin = new Padding(1);
        }

        /// <summary>
        /// Gets preferred Common Icon size.
        /// </summary>
        /// <returns>
        /// If error, default is 24x24.
        /// </returns>
        public static Size GetImageSizeToUse()
        {
            // Returns 24x24 when the host call reports failure, so callers always get a usable
            // size.
            return Mdl.GetCommonIconSize();
        }

        /// <summary>
        /// Raises the <see cref="Control.Click"/> event.
        /// </summary>
        /// <param name="e">
        /// An <see cref="System.EventArgs"/> that contains the event data.
        /// </param>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            // An item that is not yet placed on any strip has no container to notify, so the click
            // goes only to the base handlers.
            if (Owner != null)
            {
                ToolStrip strip = null;
                ToolStripItem itemToConsider = this;

                // Loop till owner of the item is a toolstrip and not a toolstripitem
                do
                {
                    // A tool inside a drop-down is owned by that drop-down, not by the box's
                    // strip, so the walk climbs owner items until it reaches a top-level item
                    // whose owner is the strip.
                    if (itemToConsider.OwnerItem != null)
                    {
                        itemToConsider = itemToConsider.OwnerItem;
                    }
                    else // Set strip and exit the loop
                    {
                        strip = itemToConsider.Owner;
                    }
                }
                while (strip == null);

                // Only a strip hosted directly inside a QuickToolBoxControl forwards the click; a
                // tool placed anywhere else raises only the normal Click event.
                QuickToolBoxControl control = strip.Parent as QuickToolBoxControl;
                if (control != null)
                {
                    // Handle the click event in the control
                    control.HandleItemClicked(this);
                }
            }
        }
    }

    /// <summary>
    /// Represents a <see cref="ToolStripDropDownButton"/> used for <see cref="QuickToolBoxControl"/>
    /// </summary>
    public class QuickToolDropDownButton : ToolStripDropDownButton
    {
        /// <summary>
        /// Constructor. 
        /// </summary>
        /// <param name="sizedImage">
        /// Image to use as a <see cref="ToolStripDropDownButton"/>. 
        /// </param>
        /// <param name="toolTip">
        /// Tool tip text of the button.
        /// </param>
        /// <param name="subItems">
        /// Items shown in the drop down.
        /// </param>
        public QuickToolDropDownButton(Image sizedImage, string toolTip, params ToolStripItem[] subItems)
            : base(toolTip, sizedImage, subItems)
        {
            // Same image-only style and one-pixel margin as QuickTool, so drop-downs line up with
            // plain tools in the box.
            this.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.Margin = new Padding(1);
        }
    }
}
