/*
 * A composite WinForms control that hosts up to three RaisedButtonControl children showing OK,
 * Apply, Cancel, Next or Back images from an embedded image list, and re-raises their clicks as
 * one ButtonClick event carrying a ButtonFunction. Setting ButtonStyle runs SetButtonImages, which
 * gives each used child an image and a matching tag and sets m_numberButtons. ResizeControl then
 * shows only that many children and sizes the control around them along the chosen orientation,
 * and DrawButtonImages invalidates the visible ones. DefaultAction is clamped by
 * ValidateDefaultAction to a function the current style offers, and PerformClick from
 * IButtonControl raises ButtonClick with that default.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.Resources;
using System.Diagnostics;

namespace Bentley.Civil.UI.Controls
{
	/// <summary>
	/// NavigationButton controls are commonly used for Cancel/Ok buttons on dialog boxes.
	/// </summary>
    [ToolboxBitmap(typeof(NavigationButton), "NavigationButton.NavigationButton.ico")]
    [System.ComponentModel.DefaultProperty("ButtonStyle")]
    [ToolboxItem(true)]
    [System.ComponentModel.DefaultEvent("ButtonClick")]
    [System.ComponentModel.Designer(typeof(NavigationButtonDesigner))]
    public class NavigationButton : System.Windows.Forms.UserControl, System.Windows.Forms.IButtonControl
    {
        /// <summary>
        /// A delegate that calls a method capable of accepting a <see cref="NavigationButton"/> when one of the buttons is clicked.
        /// </summary>
        /// <param name="sender">Specifies the <see cref="NavigationButton"/>.</param>
        /// <param name="e"></param>
        public delegate void NavigationButtonClickEventHandler(object sender, ButtonClickedEventArgs e);
        /// <summary>
        /// Occurs when one of the buttons is clicked.
        /// </summary>
        [System.ComponentModel.Category("Action"), System.ComponentModel.Description("Uccurs when button is clicked")]
        public event NavigationButtonClickEventHandler ButtonClick;


        private System.Resources.ResourceManager m_resManager = new System.Resources.ResourceManager(typeof(NavigationButton));

        /// <summary>
        /// With no initializer this starts at the enum's zero value; ResizeControl treats any value
        /// other than ButtonVertical as horizontal.
        /// </summary>
        private ButtonOrientation m_buttonOrientation;
        /// <summary>
        /// The starting style and default agree: ButtonOkCancel allows ButtonOk, so
        /// ValidateDefaultAction would leave this pair unchanged.
        /// </summary>
        private ButtonStyle m_buttonStyle = ButtonStyle.ButtonOkCancel;
        private ButtonFunction m_buttonDefault = ButtonFunction.ButtonOk;

        private RaisedButtonControl raisedButtonControl1;
        private RaisedButtonControl raisedButtonControl2;
        private RaisedButtonControl raisedButtonControl3;
        /// <summary>
        /// Count of children in use, only ever set to 1, 2 or 3; ResizeControl, DrawButtonImages
        /// and the control's size math all read it. The initial 2 matches ButtonOkCancel before the
        /// constructor calls SetButtonImages.
        /// </summary>
        private int m_numberButtons = 2;

        private System.Windows.Forms.ImageList imgButtons;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        public NavigationButton()
        {
            // Must run first: it creates the three children and loads imgButtons, which
            // SetButtonImages indexes into.
            InitializeComponent();

            // Runs before ResizeControl because it sets m_numberButtons, which decides how many
            // children are shown and how large the control becomes.
            SetButtonImages();

            ResizeControl();
            DrawButtonImages();
        }


        /// <summary>Disposes control components.</summary>
        /// <param name="disposing">True, when resources should be disposed of.</param>
        protected override void Dispose( bool disposing )
        {
            // The image list was created with components as its container, so disposing components
            // also releases imgButtons; the child buttons sit in Controls and are left to the base
            // Dispose.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }

            base.Dispose( disposing );
        }


        #region Control components (auto generated designer)


        /// <summary>Initializes control components.</summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(NavigationButton));
            this.raisedButtonControl1 = new Bentley.Civil.UI.Controls.RaisedButtonControl();
            this.raisedButtonControl2 = new Bentley.Civil.UI.Controls.RaisedButtonControl();
            this.raisedButtonControl3 = new Bentley.Civil.UI.Controls.RaisedButtonControl();
            this.imgButtons = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // raisedButtonControl1
            // 
            this.raisedButtonControl1.ButtonHoverColor = System.Drawing.Color.Beige;
            this.raisedButtonControl1.ButtonHoverSelectedColor = System.Drawing.Color.Cornsilk;
            this.raisedButtonControl1.ButtonImage = null;
            this.raisedButtonControl1.ButtonNormalColor = System.Drawing.SystemColors.Control;
            this.raisedButtonControl1.ButtonSelectedColor = System.Drawing.Color.Ivory;
            this.raisedButtonControl1.ButtonText = "";
            this.raisedButtonControl1.ButtonTextColor = System.Drawing.SystemColors.ControlText;
            this.raisedButtonControl1.CentreX = true;
            this.raisedButtonControl1.CentreY = true;
            this.raisedButtonControl1.DrawFocusRectangle = true;
            this.raisedButtonControl1.Location = new System.Drawing.Point(0, 0);
            this.raisedButtonControl1.Name = "raisedButtonControl1";
            this.raisedButtonControl1.Selected = false;
            this.raisedButtonControl1.Size = new System.Drawing.Size(24, 24);
            this.raisedButtonControl1.TabIndex = 3;
            this.raisedButtonControl1.TextPosition = Bentley.Civil.UI.Controls.TextBitmapPosition.TextBelowBitmap;
            this.raisedButtonControl1.ToggleButton = false;
            this.raisedButtonControl1.TransparentBitmap = false;
            this.raisedButtonControl1.RaisedButtonClick+=new RaisedButtonControl.RaisedButtonClickEventHandler(OnButtonClickEvent);
            // 
            // raisedButtonControl2
            // 
            this.raisedButtonControl2.ButtonHoverColor = System.Drawing.Color.Beige;
            this.raisedButtonControl2.ButtonHoverSelectedColor = System.Drawing.Color.Cornsilk;
            this.raisedButtonControl2.ButtonImage = null;
            this.raisedButtonControl2.ButtonNormalColor = System.Drawing.SystemColors.Control;
            this.raisedButtonControl2.ButtonSelectedColor = System.Drawing.Color.Ivory;
            this.raisedButtonControl2.ButtonText = "";
            this.raisedButtonControl2.ButtonTextColor = System.Drawing.SystemColors.ControlText;
            this.raisedButtonControl2.CentreX = true;
            this.raisedButtonControl2.CentreY = true;
            this.raisedButtonControl2.DrawFocusRectangle = true;
            this.raisedButtonControl2.Location = new System.Drawing.Point(0, 32);
            this.raisedButtonControl2.Name = "raisedButtonControl2";
            this.raisedButtonControl2.Selected = false;
            this.raisedButtonControl2.Size = new System.Drawing.Size(24, 24);
            this.raisedButtonControl2.TabIndex = 4;
            this.raisedButtonControl2.TextPosition = Bentley.Civil.UI.Controls.TextBitmapPosition.TextBelowBitmap;
            this.raisedButtonControl2.ToggleButton = false;
            this.raisedButtonControl2.TransparentBitmap = false;
            this.raisedButtonControl2.RaisedButtonClick+=new RaisedButtonControl.RaisedButtonClickEventHandler(OnButtonClickEvent);
            // 
            // raisedButtonControl3
            // 
            this.raisedButtonControl3.ButtonHoverColor = System.Drawing.Color.Beige;
            this.raisedButtonControl3.ButtonHoverSelectedColor = System.Drawing.Color.Cornsilk;
            this.raisedButtonControl3.ButtonImage = null;
            this.raisedButtonControl3.ButtonNormalColor = System.Drawing.SystemColors.Control;
            this.raisedButtonControl3.ButtonSelectedColor = System.Drawing.Color.Ivory;
            this.raisedButtonControl3.ButtonText = "";
            this.raisedButtonControl3.ButtonTextColor = System.Drawing.SystemColors.ControlText;
            this.raisedButtonControl3.CentreX = true;
            this.raisedButtonControl3.CentreY = true;
            this.raisedButtonControl3.DrawFocusRectangle = true;
            this.raisedButtonControl3.Location = new System.Drawing.Point(0, 64);
            this.raisedButtonControl3.Name = "raisedButtonControl3";
            this.raisedButtonControl3.Selected = false;
            this.raisedButtonControl3.Size = new System.Drawing.Size(24, 24);
            this.raisedButtonControl3.TabIndex = 5;
            this.raisedButtonControl3.TextPosition = Bentley.Civil.UI.Controls.TextBitmapPosition.TextBelowBitmap;
            this.raisedButtonControl3.ToggleButton = false;
            this.raisedButtonControl3.TransparentBitmap = false;
            this.raisedButtonControl3.RaisedButtonClick+=new RaisedButtonControl.RaisedButtonClickEventHandler(OnButtonClickEvent);
            // 
            // imgButtons
            // 
            this.imgButtons.ImageSize = new System.Drawing.Size(16, 16);
            this.imgButtons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgButtons.ImageStream")));
            this.imgButtons.TransparentColor = System.Drawing.Color.Magenta;
            // 
            // NavigationButton
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.raisedButtonControl1);
            this.Controls.Add(this.raisedButtonControl2);
            this.Controls.Add(this.raisedButtonControl3);
            this.Name = "NavigationButton";
            this.Size = new System.Drawing.Size(104, 104);
            this.ResumeLayout(false);

        }


        #endregion


        #region Control properties

        /// <summary>
        /// Specifies the draw direction of multiple-button images.
        /// </summary>
        [DefaultValue(ButtonOrientation.ButtonVertical)]
        [System.ComponentModel.Description("Specifies the draw direction of multiple-button images."), 
        System.ComponentModel.Category("Navigation Button"), System.ComponentModel.Browsable(true), 
        System.ComponentModel.Bindable(true)]
        public ButtonOrientation ButtonOrientation
        {
            get { return m_buttonOrientation; }
            set 
            { 
                // Only layout changes with orientation, so images and the default action are left
                // alone; the control is relaid out and redrawn right away.
                m_buttonOrientation = value;
                ResizeControl();
                DrawButtonImages();
            }
        }

        /// <summary>
        /// Specifies the default return value for the control.
        /// </summary>
        [DefaultValue(ButtonFunction.ButtonOk)]
        [System.ComponentModel.Description("Specifies the default return value for the control."), 
        System.ComponentModel.Category("Navigation Button"), System.ComponentModel.Browsable(true), 
        System.ComponentModel.Bindable(true)]
        public ButtonFunction DefaultAction
        {
            get { return m_buttonDefault;  }
            set 
            {
                // The value is stored first and then clamped, so reading DefaultAction back may
                // differ from what was set; for example, setting ButtonNext while the style is
                // ButtonOkCancel reads back as ButtonOk.
                m_buttonDefault = value;
                ValidateDefaultAction();
            }
        }

        /// <summary>
        /// Specifies the combination of button images to be shown.
        /// </summary>
        [DefaultValue(ButtonStyle.ButtonOkCancel)]
        [System.ComponentModel.Description("Specifies the combination of button images to be shown."), 
        System.ComponentModel.Category("Navigation Button"), System.ComponentModel.Browsable(true), 
        System.ComponentModel.Bindable(true)]
        public ButtonStyle ButtonStyle
        {
            get { return m_buttonStyle; }
            set 
            {
                // Order matters: SetButtonImages updates the images and button count,
                // ResizeControl lays out with that count, DrawButtonImages repaints, and
                // ValidateDefaultAction then resets a default the new style lacks. Switching from
                // ButtonOkCancel with default Cancel to ButtonNextBack leaves the default as Next.
                m_buttonStyle = value;
                SetButtonImages();
                ResizeControl();
                DrawButtonImages();
                ValidateDefaultAction();
            }
        }


        #endregion


        #region Properties inherited from UserControl

        /// <summary>Gets or sets the color of the control for all the child raised buttons.</summary>
        /// <value>A <see cref="Color"/> containing the custom colors.</value>
        public override Color BackColor
        {
            set
            {
                // The children are painted over the control's surface, so each gets the same color
                // before the base property is set, keeping the buttons and the gaps around them in
                // one color.
                raisedButtonControl1.BackColor = value;
                raisedButtonControl2.BackColor = value;
                raisedButtonControl3.BackColor = value;

                base.BackColor = value;
            }

            get { return base.BackColor; }
        }


        #endregion


        #region Private protocol methods

        /// <summary>Sets button images.</summary>
        void SetButtonImages()
        {
            System.Reflection.Assembly myAssembly = Assembly.GetExecutingAssembly();

            // In each case a child's ButtonTag equals its image index, and OnButtonClickEvent
            // casts that tag to ButtonFunction, so each image index also serves as the function
            // number reported on click. Children a style does not use keep their old image and tag
            // and are only hidden by ResizeControl. A style value not listed here changes nothing.
            switch (m_buttonStyle)
            {
                case ButtonStyle.ButtonOkOnly:
                    {
                        raisedButtonControl1.ButtonTag = 4;
                        // For ButtonOkOnly only the first child is set, to image and tag 4, and a
                        // click on it reports (ButtonFunction)4.
                        raisedButtonControl1.ButtonImage = (Bitmap)imgButtons.Images[4];

                        m_numberButtons = 1;

                        break;
                    }

                case ButtonStyle.ButtonOkApply:
                    {
                        raisedButtonControl1.ButtonTag = 4;
                        raisedButtonControl1.ButtonImage = (Bitmap)imgButtons.Images[4];

                        raisedButtonControl2.ButtonTag = 0;
                        raisedButtonControl2.ButtonImage = (Bitmap)imgButtons.Images[0];

                        m_numberButtons = 2;

                        break;
                    }

                case ButtonStyle.ButtonOkCancel:
                    {
                        raisedButtonControl1.ButtonTag = 4;
                        raisedButtonControl1.ButtonImage = (Bitmap)imgButtons.Images[4];

                        raisedButtonControl2.ButtonTag = 2;
                        raisedButtonControl2.ButtonImage = (Bitmap)imgButtons.Images[2];

                        m_numberButtons = 2;

                        break;
                    }

                case ButtonStyle.ButtonOkApplyCancel:
                    {
                        raisedButtonControl1.ButtonTag = 4;
                        raisedButtonControl1.ButtonImage = (Bitmap)imgButtons.Images[4];

                        raisedButtonControl2.ButtonTag = 0;
                        raisedButtonControl2.ButtonImage = (Bitmap)imgButtons.Images[0];

                        raisedButtonControl3.ButtonTag = 2;
                        raisedButtonControl3.ButtonImage = (Bitmap)imgButtons.Images[2];

                        m_numberButtons = 3;

                        break;
                    }
                
                // The Next/Back styles put image and tag 3 on the first child and 1 on the second,
                // with 2 on a third child only for ButtonNextBackCancel, the same number used for
                // Cancel in the OK styles.
                case ButtonStyle.ButtonNextBack:
                    {
                        raisedButtonControl1.ButtonTag = 3;
                        raisedButtonControl1.ButtonImage = (Bitmap)imgButtons.Images[3];

                        raisedButtonControl2.ButtonTag = 1;
                        raisedButtonControl2.ButtonImage = (Bitmap)imgButtons.Images[1];

                        m_numberButtons = 2;

                        break;
                    }

                case ButtonStyle.ButtonNextBackCancel:
                    {
                        raisedButtonControl1.ButtonTag = 3;
                        raisedButtonControl1.ButtonImage = (Bitmap)imgButtons.Images[3];

                        raisedButtonControl2.ButtonTag = 1;
                        raisedButtonControl2.ButtonImage = (Bitmap)imgButtons.Images[1];

                        raisedButtonControl3.ButtonTag = 2;
                        raisedButtonControl3.ButtonImage = (Bitmap)imgButtons.Images[2];

                        m_numberButtons = 3;

                        break;
                    }

                case ButtonStyle.ButtonCancelOnly:
                    {
                        raisedButtonControl1.ButtonTag = 2;
                        raisedButtonControl1.ButtonImage = (Bitmap)imgButtons.Images[2];

                        m_numberButtons = 1;

                        break;
                    }
            }

        }
        
        /// <summary>Forces the button controls to redraw themselves.</summary>
        /// <remarks>A button will need to be re-drawn to reflect a change to 
        /// its button style or orientation (vertical/horizontal).</remarks>
        void DrawButtonImages()
        {
            // Only the visible children, as counted by m_numberButtons, are invalidated; a hidden
            // third button is not repainted.
            raisedButtonControl1.Invalidate();

            if (m_numberButtons >= 2)
            {
                raisedButtonControl2.Invalidate();

                if (m_numberButtons == 3)
                {
                    raisedButtonControl3.Invalidate();
                }
            }
        }

        /// <summary>Resizes the parent button control corresponding to size 
        /// of the child raised button controls.</summary>
        void ResizeControl()
        {
            // Sizes are reset to a fixed 24 by 24 on every call, so the position and size
            // arithmetic below can rely on 24-pixel steps.
            raisedButtonControl1.Size = new Size(24, 24);
            raisedButtonControl2.Size = new Size(24, 24);
            raisedButtonControl3.Size = new Size(24, 24);

            // Sets the correct alignment of the child raised button controls.

            if (m_numberButtons > 0)
            {
                // All but the first child are hidden first and then shown again up to the count,
                // so moving from three buttons to one also hides the extras. A count of zero would
                // skip the whole block, but SetButtonImages never sets zero.
                raisedButtonControl1.Visible = true;
                raisedButtonControl2.Visible = false;
                raisedButtonControl3.Visible = false;

                if (m_numberButtons >= 2)
                {
                    raisedButtonControl2.Visible = true;

                    if (m_numberButtons == 3)
                    {
                        raisedButtonControl3.Visible = true;
                    }
                }
  
                // Vertical stacks the children at y = 0, 24 and 48, replacing the 32-pixel spacing
                // set in InitializeComponent; hidden children are positioned too but not shown.
                if (m_buttonOrientation == ButtonOrientation.ButtonVertical)
                {
                    raisedButtonControl1.Location = new Point(0,0);
                    raisedButtonControl2.Location = new Point(0,24);
                    raisedButtonControl3.Location = new Point(0,48);

                    Size = new Size(raisedButtonControl1.Width, m_numberButtons * raisedButtonControl1.Height);
                }
                else
                {
                    raisedButtonControl1.Location = new Point(0,0);
                    raisedButtonControl2.Location = new Point(24,0);
                    raisedButtonControl3.Location = new Point(48,0);

                    Size = new Size(m_numberButtons * raisedButtonControl1.Width, raisedButtonControl1.Height);
                }
            }
        }
   
        /// <summary>Enforces logical rules about which default action 
        /// is allowed for the current button style.</summary>
        void ValidateDefaultAction()
        {
            // Each case keeps the current default if the style shows that function. Otherwise it
            // falls back to the first function in the style's name: Ok for the four OK styles,
            // Next for the two Next/Back styles, and Cancel for ButtonCancelOnly. An unlisted
            // style leaves the default untouched.
            switch (m_buttonStyle)
            {
                case ButtonStyle.ButtonOkOnly:
                    {
                        if (m_buttonDefault != ButtonFunction.ButtonOk)
                        {
                            m_buttonDefault = ButtonFunction.ButtonOk;
                        }

                        break;
                    }

                case ButtonStyle.ButtonOkApply:
                    {
                        if (m_buttonDefault != ButtonFunction.ButtonOk &&
                            m_buttonDefault != ButtonFunction.ButtonApply)
                        {
                            m_buttonDefault = ButtonFunction.ButtonOk;
                        }

                        break;
                    }

                case ButtonStyle.ButtonOkCancel:
                    {
                        if (m_buttonDefault != ButtonFunction.ButtonOk &&
                            m_buttonDefault != ButtonFunction.ButtonCancel)
                        {
                            m_buttonDefault = ButtonFunction.ButtonOk;
                        }

                        break;
                    }

                case ButtonStyle.ButtonOkApplyCancel:
                    {
                        if (m_buttonDefault != ButtonFunction.ButtonOk &&
                            m_buttonDefault != ButtonFunction.ButtonApply &&
                            m_buttonDefault != ButtonFunction.ButtonCancel)
                        {
                            m_buttonDefault = ButtonFunction.ButtonOk;
                        }

                        break;
                    }

                case ButtonStyle.ButtonNextBack:
                    {
                        if (m_buttonDefault != ButtonFunction.ButtonNext &&
                            m_buttonDefault != ButtonFunction.ButtonBack)
                        {
                            m_buttonDefault = ButtonFunction.ButtonNext;
                        }

                        break;
                    }

                case ButtonStyle.ButtonNextBackCancel:
                    {
                        if (m_buttonDefault != ButtonFunction.ButtonNext &&
                            m_buttonDefault != ButtonFunction.ButtonBack &&
                            m_buttonDefault != ButtonFunction.ButtonCancel)
                        {
                            m_buttonDefault = ButtonFunction.ButtonNext;
                        }

                        break;
                    }

                case ButtonStyle.ButtonCancelOnly:
                    {
                        if (m_buttonDefault != ButtonFunction.ButtonCancel)
                        {
                            m_buttonDefault = ButtonFunction.ButtonCancel;
                        }
                        break;
                    }
            }

            return;
        }


        /// <summary>Handles the ButtonClick event raised by a child raised button.</summary>
        /// <param name="sender">Specifies the child raised button that raised the event.</param>
        /// <param name="e">Specifies event arguments.</param>
        private void OnButtonClickEvent(object sender, RaisedButtonClickedEventArgs e)
        {
            // Check if any subscribers are registered.

            if (ButtonClick != null)
            {
                // Process the event using the delegate method.

                ButtonClickedEventArgs CEvent = new ButtonClickedEventArgs((ButtonFunction)e.RaisedButtonTag);

                // Raises the event in the container.

                ButtonClick(this, CEvent);
            }

            // The reported function is the clicked child's ButtonTag cast to ButtonFunction, so it
            // follows the numbers SetButtonImages assigned. With no ButtonClick subscribers the
            // click is dropped.
            return;
        }


        #endregion

        #region Control methods

        /// <summary>Raises the <see cref="System.Windows.Forms.Control.Paint"/> event.</summary>
        /// <param name="e">A <see cref="PaintEventArgs"/> containing data related to the event.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // The base call runs first so the Paint event is raised; each repaint of the control
            // then invalidates its visible children so they redraw as well.
            base.OnPaint(e);

            DrawButtonImages();
        }


        #endregion

        #region Protocol methods implemented to support the IButtonControl interface

        /// <summary>Implements the BCL IButtonControl property interface.</summary>
        /// <value>Always <see cref="System.Windows.Forms.DialogResult.None"/>; setting the value has no effect.</value>
        public DialogResult DialogResult
        {
            get
            {
                // The control never gives a dialog result to its form, and assignments are
                // ignored, so any code that closes a dialog has to run in a ButtonClick handler.
                return DialogResult.None;
            }
            set
            {
                return;
            }
        }

        /// <summary>Implements the BCL IButtonControl interface.</summary>
        public void NotifyDefault(bool value)
        {
            // The control does not change its look when a form makes it, or stops making it, the
            // default button.
            return;
        }

        /// <summary>Implements the BCL IButtonControl interface.</summary>
        public void PerformClick()
        {
            // Check if any subscribers are registered.

            if (ButtonClick != null)
            {
                // Process the default action using the delegate method.

                ButtonClickedEventArgs CEvent = new ButtonClickedEventArgs(m_buttonDefault);

                // Raises the event in the container.

                ButtonClick(this, CEvent);
            }

            // PerformClick does not click any child. It raises ButtonClick with m_buttonDefault,
            // which ValidateDefaultAction keeps within the current style's functions. With no
            // subscribers the call has no effect.
            return;
        }

        #endregion

    }
}
