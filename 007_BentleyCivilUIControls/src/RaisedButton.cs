/*
 * Draws a clickable control that paints an optional image and text inside a rectangle with a
 * raised or sunken edge, and reports clicks through its own event carrying an integer tag. The
 * mouse handlers move a private three-value state (Normal, Raised, Pressed) and set BackColor from
 * the configured colors. OnPaint reads that state to pick the border and a one-pixel press offset,
 * then lays out the image and the text in a vertical pass followed by a horizontal pass. OnClick
 * raises RaisedButtonClick only after a left press has put the state in Pressed, while Enter or
 * Space raise it directly from OnKeyPress. A designer class hides the inherited Text, color and
 * click members on the design surface.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Imaging;

namespace Bentley.Civil.UI.Controls
{
    /// <summary>
    /// Carries the ButtonTag value of the control that raised RaisedButtonClick, so one handler can
    /// serve several buttons and tell them apart by that number.
    /// </summary>
    public class RaisedButtonClickedEventArgs : EventArgs
    {
        public RaisedButtonClickedEventArgs(int newRaisedButtonTag)
        {
            m_raisedButtonTag = newRaisedButtonTag;
        }

        public int RaisedButtonTag
        {
            get
            {
                return m_raisedButtonTag;
            }
        }

        private int m_raisedButtonTag;

    }
    /// <summary>
    /// Buttoncontrol to display a picture and text inside a regtangle.
    /// </summary>
    [ToolboxItem(true)]
    [DefaultEvent("RaisedButtonClick")]
    [DefaultProperty("ButtonImage")]
    [Designer(typeof(RaisedButtonControlDesigner))]
    [ToolboxBitmap(typeof(RaisedButtonControl), "RaisedButtonControl.RaisedButtonControl.ico")]
    public class RaisedButtonControl : System.Windows.Forms.Control
    {
        public delegate void RaisedButtonClickEventHandler(object sender, RaisedButtonClickedEventArgs e);

        /// <summary>
        /// Raised from OnClick after a left press, and from OnKeyPress on Enter or Space; handlers
        /// receive the current ButtonTag in the arguments.
        /// </summary>
        [Category("Action"), Description("Uccurs when button is clicked")]
        public event RaisedButtonClickEventHandler RaisedButtonClick;

        public RaisedButtonControl()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && null != components)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Plays no part in drawing; its value is copied into a new RaisedButtonClickedEventArgs
        /// each time RaisedButtonClick is raised, and it defaults to 0.
        /// </summary>
        [Bindable(true), Browsable(true), Category("Raised Button"), DefaultValue(0),
        Description("Integer Used for Return value from RaisedButtonClick Event")]
        public int ButtonTag
        {
            get
            {
                return m_buttonTag;
            }
            set
            {
                m_buttonTag = value;
            }
        }

        private int m_buttonTag;

        /// <summary>
        /// When true, OnPaint turns the color of the top-left pixel transparent on its working copy
        /// of the image before drawing it, so the stored ButtonImage is left unchanged.
        /// </summary>
        [Bindable(true), Browsable(true), Category("Raised Button"), 
           Description("Use pixel 0,0 as transparent color")]
        public bool TransparentBitmap
        {
            get
            {
                return m_makeTransparent;
            }
            set
            {
                m_makeTransparent = value;
            }
        }

        private bool m_makeTransparent = true;

        [Bindable(true), Browsable(true), Category("Raised Button"),
        Description("Icon Imaged used for Button control")]
        public Image ButtonImage
        {
            get
            {
                return mm_buttonImage;
            }
            set
            {
                mm_buttonImage = value;
                // Only a non-null image requests a repaint here; assigning null is stored, and it
                // shows on the next paint that comes from another cause.
                if(null != mm_buttonImage)
                {
                    Invalidate();
                }
            }
        }
        Image mm_buttonImage;

        [Bindable(true), Browsable(true), Category("Raised Button"),
        Description("Text to display on button")]
        public string ButtonText
        {
            get
            {
                return m_text;
            }
            set
            {
                // Like the other appearance setters, this one compares before storing, so
                // assigning the current value causes no repaint.
                if(m_text != value)
                {
                    m_text = value;
                    Invalidate();
                }
            }
        }
        string m_text = "";

        /// <summary>
        /// OnPaint uses Above and Below in the vertical pass and Left and Right in the horizontal
        /// pass; in the other pass each value falls to centring the image and the text on their
        /// own.
        /// </summary>
        [Bindable(true), Browsable(true), Category("Raised Button"),
        Description("Text location when bitmap and text are to be shown")]
        public TextBitmapPosition TextPosition
        {
            get
            {
                return m_textPosition;
            }
            set
            {
                if(m_textPosition != value)
                {
                    m_textPosition = value;
                    Invalidate();
                }
            }
        }
        private TextBitmapPosition m_textPosition = TextBitmapPosition.TextBelowBitmap;

        /// <summary>
        /// When false, the vertical layout starts from a fixed 5-pixel top margin instead of
        /// centring.
        /// </summary>
        [Bindable(true), Browsable(true), Category("Raised Button"),
        Description("Centre image and text on Y axis")]
        public bool CentreY
        {
            get
            {
                return m_centreY;
            }
            set
            {
                if(m_centreY != value)
                {
                    m_centreY = value;
                    Invalidate();
                }
            }
        }
        private bool m_centreY = true;

        [Bindable(true), Browsable(true), Category("Raised Button"),
        Description("Centre image and text on X axis")]
        public bool CentreX
        {
            get
            {
                return m_centreX;
            }
            set
            {
                if(m_centreX != value)
                {
                    m_centreX = value;
                    Invalidate();
                }
            }
        }
        private bool m_centreX = true;

        /// <summary>
        /// Used as the resting BackColor; the hover, selected and hover-selected colors replace it
        /// as the mouse handlers and Selected change state.
        /// </summary>
        [Bindable(true), Browsable(true), Category("Raised Button"),
        Description("Normal button background color")]
        public Color ButtonNormalColor
        {
            get
            {
                return m_buttonNormalColor;
            }
            set
            {
                if(m_buttonNormalColor != value)
                {
                    m_buttonNormalColor = value;
                    Invalidate();
                }
            }
        }
        private Color m_buttonNormalColor = Color.FromKnownColor(KnownColor.Control);


        [Bindable(true), Browsable(true), Category("Raised Button"),
        Description("Button text foreground color")]
        public Color ButtonTextColor
        {
            get
            {
                return m_buttonTextColor;
            }
            set
            {
                if(m_buttonTextColor != value)
                {
                    m_buttonTextColor = value;
                    Invalidate();
                }
            }
        }
        private Color m_buttonTextColor = Color.FromKnownColor(KnownColor.ControlText);

        [Bindable(true), Browsable(true), Category("Raised Button"),
        Description("Button background color during mouse hover")]
        public Color ButtonHoverColor
        {
            get
            {
                return m_buttonHoverColor;
            }
            set
            {
                if(m_buttonHoverColor != value)
                {
                    m_buttonHoverColor = value;
                    Invalidate();
                }
            }
        }
        private Color m_buttonHoverColor = Color.FromKnownColor(KnownColor.Beige);

        [Bindable(true), Browsable(true), Category("Raised Button"),
        Description("Button background color when selected")]
        public Color ButtonSelectedColor
        {
            get
            {
                return m_buttonSelectedColor;
            }
            set
            {
                if(m_buttonSelectedColor != value)
                {
                    m_buttonSelectedColor = value;
                    Invalidate();
                }
            }
        }
        private	Color m_buttonSelectedColor = Color.FromKnownColor(KnownColor.Ivory);
        
        [Bindable(true), Browsable(true), Category("Raised Button"),
        Description("Button background color when selected with mouse hover")]
        public Color ButtonHoverSelectedColor
        {
            get
            {
                return m_buttonHoverSelectedColor;
            }
            set
            {
                if(m_buttonHoverSelectedColor != value)
                {
                    m_buttonHoverSelectedColor = value;
                    Invalidate();
                }
            }
        }
        private	Color m_buttonHoverSelectedColor = Color.FromKnownColor(KnownColor.Cornsilk);

        /// <summary>
        /// When true, a left release inside the control sets the selected flag and shows the
        /// selected colors; this setter does not repaint.
        /// </summary>
        [Bindable(true), Browsable(true), Category("Raised Button"),
        Description("Two state button")]
        public bool ToggleButton
        {
            get
            {
                return m_toggleButton;
            }
            set
            {
                m_toggleButton = value;
            }
        }
        private bool m_toggleButton = false;

        /// <summary>
        /// The setter applies the selected or normal BackColor at once, whether or not ToggleButton
        /// is set, and it is hidden from the designer's property list.
        /// </summary>
        [Browsable(false),Description("Button selected state")]
        public bool Selected
        {
            get
            {
                return m_selected; 
            }
            set
            {
                if(m_selected != value)
                {
                    m_selected = value;
                    if(m_selected)
                    {
                        this.BackColor = m_buttonSelectedColor;
                    }
                    else
                    {
                        this.BackColor = m_buttonNormalColor;                        
                    }
                    Invalidate();
                }
            }
        }

        private bool m_selected = false;

        [Bindable(true), Browsable(true), Category("Raised Button"),
        Description("Draw focus regtangle")]
        public bool DrawFocusRectangle
        {
            get
            {
                return m_drawFocus;
            }
            set
            {
                if(m_drawFocus != value)
                {
                    m_drawFocus = value;
                    Invalidate();
                }
            }
        }
        private bool m_drawFocus = true;

        /// <summary>
        /// Built on first read and cached in m_disabledImageAttributes; OnPaint passes it to
        /// DrawImage to recolor the image through a ColorMatrix built from the fixed table below
        /// whenever Enabled is false.
        /// </summary>
        internal ImageAttributes DisabledImageAttribs
        {
            get
            {
                if(m_disabledImageAttributes == null)
                {
                    ColorMatrix matrix = null;
                    float[][] array = new float[6][]
                    { 
                        new float[5] {0.3f, 0.3f, 0.3f, 1.0f, 1.0f},
                        new float[5] {0.1f, 0.1f, 0.1f, 1.0f, 1.0f},
                        new float[5] {0.1f, 0.1f, 0.1f, 1.0f, 1.0f},
                        new float[5] {0.3f, 0.3f, 0.3f, 1.0f, 1.0f},
                        new float[5] {0.08f, 0.08f, 0.08f, 0.0f, 1.0f},
                        new float[5] {1.0f, 1.0f, 1.0f, 1.0f, 1.0f}
                    };


                    matrix = new ColorMatrix(array);
                    m_disabledImageAttributes = new ImageAttributes();
                    m_disabledImageAttributes.SetColorMatrix(matrix);

                }

                return m_disabledImageAttributes;
            }
        }
        private ImageAttributes m_disabledImageAttributes = null;

        /// <summary>
        /// A fixed bold 8.25-point font used both to measure and to draw ButtonText, so the
        /// inherited Font property has no effect on the text.
        /// </summary>
        private Font m_font = new Font("Microsoft Sans Serif",8.25F,FontStyle.Bold,GraphicsUnit.Point, 0);

        /// <summary>
        /// Written by the mouse handlers; OnPaint reads it to choose the border, and OnClick reads
        /// it to decide whether to raise the click.
        /// </summary>
        private ButtonState m_buttonState = ButtonState.Normal;

        private enum ButtonState
        {
            Normal,
            Raised,
            Pressed
        }

        /// <summary>
        /// Only the first move while Normal switches to Raised and repaints; later moves, and moves
        /// while Pressed, leave the state and the color alone, so hovering costs one repaint per
        /// entry.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if(m_buttonState == ButtonState.Normal)
            {
                m_buttonState = ButtonState.Raised;
                if(m_toggleButton && m_selected)
                {
                    this.BackColor = m_buttonHoverSelectedColor;
                }
                else
                {
                    this.BackColor = m_buttonHoverColor;
                }
                Invalidate();
            }
        }

        /// <summary>
        /// Returns to Normal and restores the resting color, or the selected color for a toggle
        /// button that is selected; when the state is already Normal nothing is repainted.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            if(m_buttonState != ButtonState.Normal)
            {
                m_buttonState = ButtonState.Normal;
                this.BackColor = m_buttonNormalColor;
                if(m_toggleButton && m_selected)
                {
                    this.BackColor = m_buttonSelectedColor;
                }
                Invalidate();
            }
        }

        /// <summary>
        /// Reacts only when the left button is part of the press. Taking focus lets the focus
        /// rectangle show and key presses arrive, and the Pressed state makes OnPaint draw a sunken
        /// border and shift the content.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                this.Focus();
                m_buttonState = ButtonState.Pressed;
                this.BackColor = m_buttonSelectedColor;
                // Toggle buttons show the hover-selected color while held, and other buttons show
                // the selected color.
                if(m_toggleButton)
                {
                    this.BackColor = m_buttonHoverSelectedColor;
                }
                Invalidate();
            }
        }

        /// <summary>
        /// A hit test against the client rectangle picks the color. For example, on an 80x30
        /// control a release at (-3, 10) falls outside, so a non-toggle button goes back to
        /// ButtonNormalColor, while a release at (40, 10) shows ButtonHoverColor. In every case the
        /// state returns to Normal.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                Rectangle rect = new Rectangle(0,0,Width,Height);
                if(rect.Contains(e.X,e.Y))
                {
                    if(m_toggleButton)
                    {
                        // Assigns the field directly and bypasses the Selected setter, so the
                        // color is set on the next line instead of by that setter.
                        m_selected = true;
                        this.BackColor = m_buttonHoverSelectedColor;
                    }
                    else
                    {
                        this.BackColor = m_buttonHoverColor;
                    }
                }
                else
                {
                    if(m_toggleButton && m_selected)
                    {
                        this.BackColor = m_buttonSelectedColor;
                    }
                    else
                    {
                        this.BackColor = m_buttonNormalColor;
                    }
                }
                m_buttonState = ButtonState.Normal;
                Invalidate();
            }

        }

        /// <summary>
        /// Gated on Pressed: a click that arrives when the state is not Pressed raises neither
        /// Click nor RaisedButtonClick.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            if(m_buttonState == ButtonState.Pressed)
            {
                base.OnClick(e);
                if(null !=RaisedButtonClick)
                {
                    RaisedButtonClickedEventArgs args = new RaisedButtonClickedEventArgs(m_buttonTag);
                    RaisedButtonClick(this,args);
                }
            }
        }

        /// <summary>
        /// Positions start from a 5-pixel margin on both axes. The vertical pass and the horizontal
        /// pass run independently, and each overwrites only the coordinates it needs.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            int iimageXpos = 5;
            int iimageYpos = 5;
            int itextXPos = 5;
            int itextYpos = 5;
            int iborderLrt = 0;
            Bitmap image = null;

            // Measured even when the text is empty; the result is only used in branches where the
            // length of the text is greater than zero.
            SizeF requiredSize = e.Graphics.MeasureString(m_text, m_font);

            base.OnPaint(e);

            if(mm_buttonImage != null)
            {
                // Works on a copy, so MakeTransparent and the Dispose at the end of painting never
                // touch the caller's ButtonImage.
                image = new Bitmap(mm_buttonImage);
            }

            // The Normal state draws no border. Pressed also sets iborderLrt, which shifts both
            // the image and the text one pixel right and down.
            switch(m_buttonState)
            {
                case ButtonState.Raised:
                    DrawBorders(e.Graphics,new Rectangle(0,0,Width,Height),false);
                    break;

                case ButtonState.Pressed:
                    DrawBorders(e.Graphics,new Rectangle(0,0,Width,Height),true);
                    iborderLrt = 1;
                    break;
            }

            if(m_centreY)
            {
                if(image != null)
                {
                    // image and text

                    if(m_text.Length > 0)
                    {
                        // Example with Height 60, a 16-pixel-high image and text 13 pixels high,
                        // TextBelowBitmap: the image goes to (60-5-16-13)/2 = 13 and the text to
                        // 13+16+5 = 34. The int cast applies to the float difference before the
                        // division.
                        switch(m_textPosition)
                        {
                            // The initial iimageYpos of 5 serves as the gap here: with the same
                            // sizes the text goes to (60-5-16-13)/2 = 13 and the image to 13+13+5
                            // = 31.
                            case TextBitmapPosition.TextAboveBitmap:
                                itextYpos = (int)(Height - iimageYpos - image.Height - requiredSize.Height) / 2;
                                iimageYpos = itextYpos + (int)requiredSize.Height + iimageYpos;
                                break;

                            case TextBitmapPosition.TextBelowBitmap:
                                iimageYpos = (int)(Height - 5 - image.Height - requiredSize.Height) / 2;
                                itextYpos = iimageYpos + image.Height + 5;
                                break;

                            // Left and Right positions reach this case, so the image and the text
                            // are each centred vertically on their own.
                            default:
                                iimageYpos = (Height - image.Height) / 2;
                                itextYpos = (int)(Height - requiredSize.Height) / 2;
                                break;
                        }
                    }
                    else
                    {
                        // image only
                        iimageYpos = (Height - image.Height) / 2;
                    }
                }
                else
                {
                    if(m_text.Length > 0)
                    {
                        // text only
                        itextYpos =(int)( Height - requiredSize.Height) / 2;
                    }
                }
            }
            else
            {
                // Without centring, the first item stays at the 5-pixel margin and the second
                // follows it after a 5-pixel gap; Left and Right positions leave both items at 5.
                if(image != null && m_text.Length > 0)
                {
                    if(m_textPosition == TextBitmapPosition.TextBelowBitmap)
                    {
                        itextYpos = 	iimageYpos + image.Height + 5;
                    }
                    else
                    {
                        if(m_textPosition == TextBitmapPosition.TextAboveBitmap)
                        {
                            iimageYpos = itextYpos + (int)requiredSize.Height + 5;
                        }
                    }
                }		
            }

            if(m_centreX)
            {
                if(image != null)
                {
                    if(m_text.Length > 0)
                    {
                        switch(m_textPosition)
                        {
                            // Example with Width 100, a 16-pixel-wide image and text 40 pixels
                            // wide: the text goes to (100-16-40)/2 = 22 and the image to 22+40+5 =
                            // 67.
                            case TextBitmapPosition.TextLeftOfBitmap:
                                itextXPos = (int)(Width - image.Width - requiredSize.Width) / 2;
                                iimageXpos = itextXPos + (int)requiredSize.Width + 5;
                                break;

                            case TextBitmapPosition.TextRightOfBitmap:
                                iimageXpos = (int)(Width -  image.Width - requiredSize.Width) / 2;
                                itextXPos = iimageXpos + image.Width + 5;
                                break;

                            // Above and Below positions reach this case, so the image and the text
                            // are each centred horizontally on their own.
                            default:
                                iimageXpos = (Width - image.Width) / 2;
                                itextXPos = (int)(Width - requiredSize.Width) / 2;
                                break;
                        }
                    }
                    else
                    {
                        iimageXpos = (Width - image.Width) / 2;
                    }
                }
                else
                {
                    if(m_text.Length > 0)
                    {
                        itextXPos = (int)(Width - requiredSize.Width) / 2;
                    }
                }
            }
            else
            {
                if(image != null && m_text.Length > 0)
                {
                    if(m_textPosition == TextBitmapPosition.TextRightOfBitmap)
                    {
                        itextXPos = iimageXpos + image.Width + 5;
                    }
                    else
                    {
                        if(m_textPosition == TextBitmapPosition.TextLeftOfBitmap)
                        {
                            iimageXpos = itextXPos + (int)requiredSize.Width + 5;
                        }
                    }
                }
            }

            if(image != null)
            {
                if(m_makeTransparent)
                {
                    // Every pixel sharing the color of pixel (0,0) becomes transparent on the
                    // working copy.
                    image.MakeTransparent(image.GetPixel(0, 0));
                }

                // The disabled branch passes an explicit destination rectangle of the image's own
                // size, so the image is recolored through the attributes without being scaled.
                if(Enabled)
                {
                    e.Graphics.DrawImage (image,iimageXpos + iborderLrt, iimageYpos + iborderLrt);
                }
                else
                {
                    e.Graphics.DrawImage (image,new Rectangle(iimageXpos + iborderLrt, iimageYpos + iborderLrt,image.Width,image.Height),
                        0, 0, image.Width, image.Height, GraphicsUnit.Pixel, DisabledImageAttribs);
                }
                // The working copy is created and disposed on each paint.
                image.Dispose();
            }

            if(m_text.Length > 0)
            {
                // The text gets the same iborderLrt offset as the image, so both move together
                // while pressed.
                e.Graphics.DrawString(m_text, m_font, new SolidBrush(ButtonTextColor), itextXPos + (float)iborderLrt, itextYpos + (float)iborderLrt);
            }

            if(this.Focused && m_drawFocus)
            {
                // Inset by 3 pixels from each edge, and drawn only while the control has focus and
                // DrawFocusRectangle is true.
                Rectangle rectangle = new Rectangle(3,3,Width - 6,Height - 6);
                ControlPaint.DrawFocusRectangle(e.Graphics,rectangle);
            }
        }

        /// <summary>
        /// A raised edge draws light lines on the top and left and dark lines on the right and
        /// bottom; a depressed edge swaps the two pens. Right and Bottom lie one pixel outside the
        /// rectangle, hence the -1 that keeps every line inside it.
        /// </summary>
        private static void DrawBorders(Graphics g, Rectangle rect, bool bDepressed)
        {
            if(bDepressed)
            {
                g.DrawLine(SystemPens.ControlDark,rect.Left, rect.Top, rect.Right -1, rect.Top );
                g.DrawLine(SystemPens.ControlDark,rect.Left, rect.Top, rect.Left , rect.Bottom -1);
                

                g.DrawLine(SystemPens.ControlLightLight,rect.Right -1, rect.Top, rect.Right - 1, rect.Bottom -1 );
                g.DrawLine(SystemPens.ControlLightLight,rect.Left, rect.Bottom -1, rect.Right -1, rect.Bottom -1 );
                return;
            }

            g.DrawLine(SystemPens.ControlLightLight,rect.Left, rect.Top, rect.Right -1, rect.Top );
            g.DrawLine(SystemPens.ControlLightLight,rect.Left, rect.Top, rect.Left , rect.Bottom -1);

            g.DrawLine(SystemPens.ControlDark,rect.Right -1, rect.Top, rect.Right - 1, rect.Bottom -1 );
            g.DrawLine(SystemPens.ControlDark,rect.Left, rect.Bottom -1, rect.Right -1, rect.Bottom -1 );
        }

        /// <summary>
        /// Repaints on a focus change so that OnPaint adds or removes the focus rectangle; the
        /// repaint is skipped when the rectangle is not drawn.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            if(m_drawFocus)
            {
                Invalidate();
            }
            base.OnGotFocus(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            if(m_drawFocus)
            {
                Invalidate();
            }
            base.OnLostFocus(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Enter or Space raise RaisedButtonClick directly instead of through OnClick, so this
            // path ignores m_buttonState and does not raise the inherited Click.
            if(e.KeyChar.CompareTo('\r') ==0 || e.KeyChar.CompareTo(' ') == 0)
            {
                if(null !=RaisedButtonClick)
                {
                    RaisedButtonClickedEventArgs args = new RaisedButtonClickedEventArgs(m_buttonTag);
                    RaisedButtonClick(this,args);
                }
            }
            // Runs after the check, so KeyPress listeners still see every key, including the keys
            // that raised the click.
            base.OnKeyPress(e);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion 
    }
    #region RaisedButtonControlDesigner
    /// <summary>
    /// Summary description for RaisedButtonControlDesigner.
    /// </summary>
    public class RaisedButtonControlDesigner : ControlDesigner
    {
        public RaisedButtonControlDesigner()
        {
        }
        /// <summary>
        /// Hides the inherited Text, BackColor and ForeColor in the designer, where ButtonText and
        /// the color properties take their place; at run time the mouse handlers and Selected set
        /// BackColor.
        /// </summary>
        protected override void PostFilterProperties(IDictionary properties)
        {
            properties.Remove("Text");
            properties.Remove("BackColor");
            properties.Remove("ForeColor");

            base.PostFilterProperties(properties);
        }
        /// <summary>
        /// Hides Click and DoubleClick, so RaisedButtonClick, the declared DefaultEvent, is the
        /// click event the designer offers.
        /// </summary>
        protected override void PostFilterEvents(IDictionary events)
        {
            events.Remove("Click");
            events.Remove("DoubleClick");

            base.PostFilterEvents(events);
        }

    }
    #endregion
}
