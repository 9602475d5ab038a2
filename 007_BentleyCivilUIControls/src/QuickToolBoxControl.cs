/*
 * Hosts one ToolStrip filled with caller-supplied items and sizes the control to fit it. Hit tests
 * and rectangle queries take screen coordinates and recurse into any open drop-down of a
 * ToolStripDropDownButton, so callers can tell whether a point is on the strip or on one of its
 * open menus. Setting Opacity applies only to those open drop-downs, while reading it returns the
 * parent form's opacity. BeforeItemClicked subscribes directly to the strip's ItemClicked, and
 * AfterItemClicked fires only when HandleItemClicked is called.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Bentley.Civil.UI.Controls
{
    public class QuickToolBoxControl : UserControl
    {
        /// <summary>
        /// InitializeComponent must run first because it creates toolStrip1, which every later step
        /// uses.
        /// </summary>
        public QuickToolBoxControl(IList<ToolStripItem> toolList)
        {          
            InitializeComponent();

            Padding = new Padding(0, 0, 0, 0);

            InitIconSize();

            foreach( var item in toolList )
            {
                toolStrip1.Items.Add( item );
            }

            // Measured after the items are added, so the size reflects them. The control takes the
            // strip's preferred height and one pixel less than its preferred width.
            Size size = toolStrip1.GetPreferredSize( Size );
            Height = size.Height;
            Width = size.Width - 1;
        }

        #region Events

        /// <summary>
        /// Handlers go straight onto the strip's ItemClicked, so they run whenever the strip raises
        /// that event.
        /// </summary>
        public event ToolStripItemClickedEventHandler BeforeItemClicked
        {
            add
            {
                toolStrip1.ItemClicked += value;
            }
            remove
            {
                toolStrip1.ItemClicked -= value;
            }
        }

        /// <summary>
        /// Raised only from HandleItemClicked, with this control as the sender.
        /// </summary>
        public event ToolStripItemClickedEventHandler AfterItemClicked;

        #endregion

        public ToolStrip ToolStrip
        {
            get
            {
                return toolStrip1;
            }
        }
        
        #region Rectangles

        /// <summary>
        /// Depth-first search through open drop-downs only. Each open drop-down is first hit-tested
        /// in its own client coordinates. On a miss, the search recurses into that drop-down's
        /// items, and the first match is returned. Returns null when the point is on no open menu.
        /// </summary>
        private static ToolStripItem LocateActiveItem( ToolStripItemCollection coll, Point screenCoordinates )
        {
            foreach( ToolStripItem item in coll )
            {
                ToolStripDropDownButton button = item as ToolStripDropDownButton;
                if( button != null && button.HasDropDownItems && button.DropDown.Visible )
                {
                    Point menuCoord = button.DropDown.PointToClient( screenCoordinates );
                    ToolStripItem child = button.DropDown.GetItemAt( menuCoord );

                    if( child == null )
                    {
                        child = LocateActiveItem( button.DropDown.Items, screenCoordinates );
                    }

                    if( child != null )
                    {
                        return child;
                    }
                }
            }

            return null;
        }

        public ToolStripItem GetItemAt( Point screenCoordinates )
        {
            // The strip is tested first in its own client coordinates. Open drop-downs are
            // searched only when that misses.
            Point toolStripCoord = toolStrip1.PointToClient( screenCoordinates );

            ToolStripItem result = toolStrip1.GetItemAt( toolStripCoord );

            if( result == null )
            {
                result = LocateActiveItem( toolStrip1.Items, screenCoordinates );
            }

            return result;
        }

        /// <summary>
        /// Appends each open drop-down's screen rectangle, parents before nested ones. The strip's
        /// own bounds are never added.
        /// </summary>
        private static void GetVisibleRects( ToolStripItemCollection coll, IList<Rectangle> rects )
        {
            foreach( ToolStripItem item in coll )
            {
                ToolStripDropDownButton button = item as ToolStripDropDownButton;
                if( button != null && button.HasDropDownItems && button.DropDown.Visible )
                {
                    rects.Add( button.DropDown.RectangleToScreen( button.DropDown.ClientRectangle ) );

                    GetVisibleRects( button.DropDown.Items, rects );
                }
            }
        }

        public IEnumerable<Rectangle> VisibleToolRectangles()
        {
            // Empty when no drop-down is open.
            List<Rectangle> result = new List<Rectangle>();

            GetVisibleRects( toolStrip1.Items, result );

            return result;
        }

        #endregion
        #region Layout

        /// <summary>
        /// Layout is suspended so the icon size, grip and padding changes are applied in one layout
        /// pass.
        /// </summary>
        private void InitIconSize()
        {
            this.SuspendLayout();

            // Replaces the 30x30 scaling size set in InitializeComponent.
            toolStrip1.ImageScalingSize = Mdl.GetCommonIconSize();

            // Hide the default grip.
            toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
            toolStrip1.GripMargin = new Padding( 0, 0, 0, 0 );
            toolStrip1.Padding = new Padding( 0, 0, 0, 0 );

            this.ResumeLayout( false );
            this.PerformLayout();

        }

        #endregion
        #region Disable

        /// <summary>
        /// Only top-level strip items are changed. Items inside drop-downs keep their own Enabled
        /// state.
        /// </summary>
        public void DisableItems()
        {
            if (toolStrip1 != null)
            {
                foreach (ToolStripItem item in toolStrip1.Items)
                {
                    item.Enabled = false;
                }
            }
        }

        #endregion
        #region Opacity

        /// <summary>
        /// Closed drop-downs are skipped, so they keep whatever opacity they already had.
        /// </summary>
        private static void SetOpacity( ToolStripItemCollection coll, double value )
        {
            foreach( ToolStripItem item in coll )
            {
                ToolStripDropDownButton button  = item as ToolStripDropDownButton;
                if( button != null && button.HasDropDownItems && button.DropDown.Visible )
                {
                    button.DropDown.Opacity = value;

                    SetOpacity( button.DropDown.Items, value );
                }
            }
        }

        internal void HandleItemClicked( ToolStripItem item )
        {
            if( AfterItemClicked != null )
            {
                ToolStripItemClickedEventArgs e = new ToolStripItemClickedEventArgs( item );
                AfterItemClicked( this, e );
            }
        }

        public double Opacity
        {
            // Reports the parent form's opacity, or 1.0 when the control is not on a form. It does
            // not read back a value given to the setter.
            get
            {
                if( ParentForm != null )
                {
                    return ParentForm.Opacity;
                }
                return 1.0;
            }
            set
            {
                SetOpacity( toolStrip1.Items, value );
            }
        }

        #endregion
    
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = System.Drawing.SystemColors.ControlLight;
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size( 30, 30 );
            this.toolStrip1.Location = new System.Drawing.Point( 0, 0 );
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.toolStrip1.Size = new System.Drawing.Size( 793, 25 );
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // QuickToolBoxControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add( this.toolStrip1 );
            this.Name = "QuickToolBoxControl";
            this.Size = new System.Drawing.Size( 793, 39 );
            this.ResumeLayout( false );
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Null until InitializeComponent runs, which is why DisableItems checks for it.
        /// </summary>
        private System.Windows.Forms.ToolStrip toolStrip1;

        private System.ComponentModel.IContainer components;
    }
}
