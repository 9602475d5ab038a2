/*
 * Draws its own node labels and shows a three-state check box in each node's state-image slot. The
 * constructor renders seven 16×16 images into an image list, in the order
 * TriStateTreeNode.SetCheckState indexes them, and passes the list's native handle to the control
 * with SendMessage. Pressing Space on the selected node and releasing the mouse over a state image
 * both go through ToggleNode, which raises BeforeCheck and AfterCheck around the change. Only
 * TriStateTreeNode instances react; any other TreeNode is ignored by the toggling code.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Bentley.ViewAttributesDialog.Core
    {
    internal sealed partial class HudMarkerTriStateTreeView : TreeView
        {
        /// <summary>
        /// P/Invoke binding to the wide-character SendMessage; its pointer parameters need an
        /// unsafe context, which is why the constructor is declared unsafe.
        /// </summary>
        [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "SendMessageW")]
        extern static unsafe int SendMessage(void* hWnd, uint uMsg, uint wParam, void* lParam);

        /// <summary>
        /// Extra ButtonState flag combined into the fallback drawing of the mixed images; no named
        /// ButtonState member is used, so it is cast from an integer.
        /// </summary>
        private const ButtonState ThreeStateButtonState = (ButtonState)8;

        #region Member Data
        /// <summary>
        /// Owns the state image list because the list is constructed with this container, so
        /// disposing the container disposes the list as well.
        /// </summary>
        private IContainer m_componentContainer = new Container();
        /// <summary>
        /// Holds seven images: index 0 blank, 1 to 3 the enabled unchecked, checked and mixed
        /// boxes, and 4 to 6 their disabled forms. These indexes must stay aligned with
        /// TriStateTreeNode.SetCheckState.
        /// </summary>
        private ImageList m_stateImageList;
        #endregion // Member Data
        
        #region Member Method
        #region Dispose Method
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override sealed void Dispose(bool disposing)
            {
            if (disposing)
                {
                // The container is disposed inside the try so that base.Dispose still runs in the
                // finally even if disposing the image list throws.
                try
                    {
                    if (m_componentContainer != null)
                        {
                        m_componentContainer.Dispose();
                        }
                    }
                finally
                    {
                    base.Dispose(disposing);
                    }
                }
            else
                {
                base.Dispose(disposing);
                }
            }
        #endregion
        #endregion // Member Method

        #region Painting/State Image Construction
        /// <summary>
        /// Index 0 image is a fully transparent bitmap, so a node in state None shows no box.
        /// </summary>
        private static Image CreateBlankStateImage()
            {
            return new Bitmap(16, 16, PixelFormat.Format32bppArgb);
            }

        /// <summary>
        /// Draws the themed element when visual styles are supported; otherwise it draws the
        /// classic ControlPaint check box from buttonState. Each caller therefore supplies both
        /// forms of the same state.
        /// </summary>
        private static Image CreateStateImage(System.Windows.Forms.VisualStyles.VisualStyleElement vsElement, ButtonState buttonState)
            {
            Bitmap image = new Bitmap(16, 16, PixelFormat.Format32bppArgb);
            System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(image);
            Rectangle rectangle = new Rectangle(0, 0, 16, 16);
            if (System.Windows.Forms.VisualStyles.VisualStyleRenderer.IsSupported)
                {
                System.Windows.Forms.VisualStyles.VisualStyleRenderer renderer = new System.Windows.Forms.VisualStyles.VisualStyleRenderer(vsElement);
                renderer.DrawBackground(graphics, rectangle);
                }
            else
                {
                ControlPaint.DrawCheckBox(graphics, rectangle, buttonState);
                }
 
            // Only the drawing surface is released; the bitmap is returned and then kept by the
            // image list.
            graphics.Dispose();
            return image;
            }

        private static Image CreateUncheckedStateImage()
            {
            return CreateStateImage(System.Windows.Forms.VisualStyles.VisualStyleElement.Button.CheckBox.UncheckedNormal,
                                    ButtonState.Normal);
            }

        private static Image CreateCheckedStateImage()
            {
            return CreateStateImage(System.Windows.Forms.VisualStyles.VisualStyleElement.Button.CheckBox.CheckedNormal, ButtonState.Checked);
            }

        private static Image CreateMixedStateImage()
            {
            // ButtonState has no mixed member, so the classic fallback draws a checked box
            // combined with ThreeStateButtonState.
            return CreateStateImage(System.Windows.Forms.VisualStyles.VisualStyleElement.Button.CheckBox.MixedNormal, ButtonState.Checked | ThreeStateButtonState);
            }

        private static Image CreateDisabledUncheckedStateImage()
            {
            return CreateStateImage(System.Windows.Forms.VisualStyles.VisualStyleElement.Button.CheckBox.UncheckedDisabled, ButtonState.Inactive);
            }

        private static Image CreateDisabledCheckedStateImage()
            {
            return CreateStateImage(System.Windows.Forms.VisualStyles.VisualStyleElement.Button.CheckBox.CheckedDisabled, ButtonState.Checked | ButtonState.Inactive);
            }

        private static Image CreateDisabledMixedStateImage()
            {
            return CreateStateImage(System.Windows.Forms.VisualStyles.VisualStyleElement.Button.CheckBox.MixedDisabled, ButtonState.Checked | ButtonState.Inactive | ThreeStateButtonState);
            }
        #endregion Painting/State Image Construction
        
        #region Construction
        public unsafe HudMarkerTriStateTreeView()
            {
            // Stays false until every step succeeds. If anything throws, the finally disposes the
            // base control and the exception propagates.
            bool disposeNotCalled = false;
            
            try
                {
                // With OwnerDrawText, label painting goes through OnDrawNode while the system
                // still draws lines, icons and the state box.
                this.DrawMode = TreeViewDrawMode.OwnerDrawText;

                m_stateImageList = new ImageList(m_componentContainer);
                m_stateImageList.ColorDepth = ColorDepth.Depth32Bit;
                // The add order defines the indexes: blank 0, unchecked 1, checked 2, mixed 3,
                // then the disabled forms at 4, 5 and 6. Each disabled index equals its enabled
                // index plus 3.
                m_stateImageList.Images.Add(CreateBlankStateImage());
                m_stateImageList.Images.Add(CreateUncheckedStateImage());
                m_stateImageList.Images.Add(CreateCheckedStateImage());
                m_stateImageList.Images.Add(CreateMixedStateImage());
                m_stateImageList.Images.Add(CreateDisabledUncheckedStateImage());
                m_stateImageList.Images.Add(CreateDisabledCheckedStateImage());
                m_stateImageList.Images.Add(CreateDisabledMixedStateImage());
                /* Windows-defined message from CommCtrl.h */
                SendMessage(this.Handle.ToPointer(), 4361U, 2U, m_stateImageList.Handle.ToPointer());
                // Reading this.Handle above creates the native window if it does not exist yet, so
                // the image list handle can be sent during construction. The flag is set only
                // after that send has returned.
                disposeNotCalled = true;
                }
            finally
                {
                if (!disposeNotCalled)
                    base.Dispose(true);
                }
            }
        #endregion
        
        #region Base Method Implementations
        /// <summary>
        /// Disabled nodes and nodes in state None never toggle. Unchecked becomes Checked, while
        /// both Checked and Mixed become Unchecked, so one click on a mixed node leaves it
        /// unchecked. A BeforeCheck handler that sets Cancel leaves the state unchanged and
        /// suppresses AfterCheck.
        /// </summary>
        private void ToggleNode(TriStateTreeNode node, TreeViewAction action)
            {
            if (node.GetIsEnabled() && TriStateTreeNodeState.None != node.GetCheckState())
                {
                TreeViewCancelEventArgs eventArgs = new TreeViewCancelEventArgs(node, false, action);
                this.OnBeforeCheck(eventArgs);
                if (!eventArgs.Cancel)
                    {
                    if (TriStateTreeNodeState.Unchecked == node.GetCheckState())
                        {
                        node.SetCheckState(TriStateTreeNodeState.Checked);
                        }
                    else
                        {
                        node.SetCheckState(TriStateTreeNodeState.Unchecked);
                        }

                    this.OnAfterCheck(new TreeViewEventArgs(node, action));
                    }
                }
            }

        /// <summary>
        /// base.OnKeyDown runs first so KeyDown subscribers can mark the key handled and prevent
        /// the toggle. Masking with KeyCode drops modifiers, so Shift+Space also toggles. Handled
        /// is set only when the selected node is a TriStateTreeNode.
        /// </summary>
        protected override sealed void OnKeyDown(KeyEventArgs args)
            {
            base.OnKeyDown(args);
            if (!args.Handled && (Keys.Space == (args.KeyData & Keys.KeyCode)))
                {
                TriStateTreeNode node = this.SelectedNode as TriStateTreeNode;
                if (null != node)
                    {
                    ToggleNode(node, TreeViewAction.ByKeyboard);

                    args.Handled = true;
                    }
                }
            }

        /// <summary>
        /// Returns the node only when the point lies on its state image; hits on the label, the
        /// icon or empty space return null.
        /// </summary>
        private TreeNode GetNodeAtStateImagePoint(Point location)
            {
            TreeViewHitTestInfo hitTestInfo = this.HitTest(location);
            return (TreeViewHitTestLocations.StateImage == hitTestInfo.Location) ? hitTestInfo.Node : null;
            }

        /// <summary>
        /// Runs after base handling has raised MouseUp, and toggles on the release of any mouse
        /// button over a state image. Other points and nodes that are not tri-state are ignored.
        /// </summary>
        protected override sealed void OnMouseUp(MouseEventArgs args)
            {
            base.OnMouseUp(args);
            Point location = new Point(args.X, args.Y);
            TriStateTreeNode node = this.GetNodeAtStateImagePoint(location) as TriStateTreeNode;
            if (null != node)
                {
                ToggleNode(node, TreeViewAction.ByMouse);
                }
            }

        /// <summary>
        /// Each colour falls back from the node to the tree to a system colour, and the font falls
        /// back from the node to the tree to the dialog font. For example, a disabled
        /// TriStateTreeNode carries GrayText on Window, so it draws gray whatever the tree's
        /// ForeColor is.
        /// </summary>
        protected override sealed void OnDrawNode(DrawTreeNodeEventArgs args)
            {
            Color backColor;
            if (Color.Empty != args.Node.BackColor)
                {
                backColor = args.Node.BackColor;
                }
            else if (Color.Empty != this.BackColor)
                {
                backColor = this.BackColor;
                }
            else
                {
                backColor = SystemColors.Window;
                }

            Color foreColor;
            if (Color.Empty != args.Node.ForeColor)
                {
                foreColor = args.Node.ForeColor;
                }
            else if (Color.Empty != this.ForeColor)
                {
                foreColor = this.ForeColor;
                }
            else
                {
                foreColor = SystemColors.ControlText;
                }

            Font nodeFont = args.Node.NodeFont;
            if (null == nodeFont)
                {
                nodeFont = this.Font;
                if (null == nodeFont)
                    {
                    nodeFont = SystemFonts.DialogFont;
                    }
                }

            SolidBrush backBrush = new SolidBrush(backColor);
            SolidBrush foreBrush = new SolidBrush(foreColor);
            // The label bounds are filled before the text is drawn so that earlier pixels in that
            // area are painted over; both brushes are disposed right after use.
            args.Graphics.FillRectangle(backBrush, args.Bounds);
            args.Graphics.DrawString(args.Node.Text, nodeFont, foreBrush, args.Bounds.X, args.Bounds.Y);
            foreBrush.Dispose();
            backBrush.Dispose();
            // Raises DrawNode for subscribers once the label has been painted here.
            base.OnDrawNode(args);
            }
        #endregion // Base Method Implementations
        
        } // class HudMarkerTriStateTreeView
    }
