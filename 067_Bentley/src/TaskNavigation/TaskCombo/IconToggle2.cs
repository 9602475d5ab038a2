using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Security.Permissions;
using System.Windows.Forms;
using Bentley.General;

namespace Bentley.TaskNavigation.TaskCombo
{

//*****************************************************************************
// IconToggle2
//========
/// <include file="TaskComboDocumentation.xml" path="TaskNavigationDocs/TaskCombo/Class[@name='IconToggle2']/ClassSummary/*"/>
//=============================================================================
public class IconToggle2 : Control
	{
	// *** Begin Constants ***

	private const int                       POPUP_DISTANCE_THRESHOLD = 5;
	/// <summary>
	/// OnPaint draws the text only when TextRectangle is at least this many pixels wide; below that
	/// the text is left out entirely rather than trimmed down to a few characters.
	/// </summary>
	private const int                       MINIMUM_TEXT_WIDTH_TO_DRAW = 10;

	// *** End Constants ***

	// *** Begin Member Variables ***

	private Size                            m_iconSize;
	/// <summary>
	/// Decides when ShouldShowBorder allows a border. Always draws it in every state, HoverOnly
	/// draws it only while the pointer is over the control or the popup menu is open, and an
	/// enabled toggled or menu-open button shows it in any mode.
	/// </summary>
	private BorderDrawOption                m_borderDrawOption;
	/// <summary>
	/// Private clone of the bitmap given to ButtonIcon. The control owns and disposes it, and every
	/// generated grey or disabled variant is derived from it.
	/// </summary>
	private Bitmap                          m_buttonIcon;
	/// <include file="TaskComboDocumentation.xml" path="TaskNavigationDocs/TaskCombo/Class[@name='IconToggle2']/Field[@name='m_buttonIconDarkGray']/*"/>
	protected Bitmap                        m_buttonIconDarkGray;
	/// <include file="TaskComboDocumentation.xml" path="TaskNavigationDocs/TaskCombo/Class[@name='IconToggle2']/Field[@name='m_buttonIconDisabled']/*"/>
	protected Bitmap                        m_buttonIconDisabled;
	/// <include file="TaskComboDocumentation.xml" path="TaskNavigationDocs/TaskCombo/Class[@name='IconToggle2']/Field[@name='m_buttonIconDisabledDarkGray']/*"/>
	protected Bitmap                        m_buttonIconDisabledDarkGray;
	/// <summary>
	/// May be null; ShowButtonText and ConfigureToolTip treat null and empty text the same way.
	/// </summary>
	private string                          m_buttonText;
	/// <summary>
	/// Horizontal placement of the text inside TextRectangle, copied into the StringFormat built by
	/// CreateButtonTextStringFormat.
	/// </summary>
	private StringAlignment                 m_buttonTextAlignment;
	/// <summary>
	/// Only the requested setting; the public ShowButtonText also requires ButtonText to be
	/// non-empty before any text is measured or drawn.
	/// </summary>
	private bool                            m_showButtonText;    
	/// <summary>
	/// When non-empty, this replaces ButtonText as the tooltip text and makes ConfigureToolTip keep
	/// the tooltip active regardless of truncation.
	/// </summary>
	private string                          m_customToolTipText;
	/// <summary>
	/// Checked state; in this class it is only written through the Toggled setter, so every change
	/// raises ToggleStateChanged.
	/// </summary>
	private bool                            m_toggled;
	/// <summary>
	/// When true, OnClick flips Toggled before the Click handlers run.
	/// </summary>
	private bool                            m_autoCheck;
	/// <include file="TaskComboDocumentation.xml" path="TaskNavigationDocs/TaskCombo/Class[@name='IconToggle2']/Field[@name='m_tooltip']/*"/>
	protected ToolTip                       m_tooltip;
	/// <summary>
	/// Turns on the press-and-hold and drag gestures that raise PopupMenuRequested, and the arrow
	/// glyph painted by OnPaint.
	/// </summary>
	private bool                            m_supportsPopupMenu;
	/// <summary>
	/// Reverses the direction of the popup glyph; without text it also moves the glyph from the
	/// right edge to the left edge.
	/// </summary>
	private bool                            m_mirrorPopupMenuArrow;
	/// <summary>
	/// Client coordinate of a left press that may still become a popup request. It is null when no
	/// gesture is pending, and is cleared on mouse up, on a drag request or on a timer request.
	/// </summary>
	private Point?                          m_lastMouseDownCoord;
	/// <summary>
	/// Timer started on each left press while popups are supported. It is replaced on every new
	/// press, disposed on mouse up or when a drag triggers the popup, and stopped by its own tick.
	/// </summary>
	private Timer                           m_menuPopupTimer;
	/// <summary>
	/// Hold delay, read once per instance as half the system double-click time. With a 500 ms
	/// double-click time the button must be held still for 250 ms.
	/// </summary>
	private readonly int                    PUPOP_TIMEOUT_THRESHOLD = SystemInformation.DoubleClickTime / 2;
	/// <include file="TaskComboDocumentation.xml" path="TaskNavigationDocs/TaskCombo/Class[@name='IconToggle2']/Field[@name='m_isPopupMenuOpen']/*"/>
	protected bool                          m_isPopupMenuOpen;
	/// <summary>
	/// Only OnPaint reads this: the icon is skipped, but IconRectangle and the preferred size still
	/// reserve the icon's space.
	/// </summary>
	private bool                            m_concealIcon;
	/// <summary>
	/// IconOnly shrinks the background fill and border to the padded icon area while the button is
	/// idle; Full always uses the whole client area.
	/// </summary>
	private CheckedPresentationMode         m_checkedPresentationMode;
	/// <summary>
	/// Set by OnMouseEnter and cleared by OnMouseLeave; IsMouseDown, the brush choice and the
	/// border rules all depend on it.
	/// </summary>
	private bool                            m_isMouseOver;
	/// <summary>
	/// Size.Empty marks the value as not yet computed. ComputePreferredSizeBasedOnString fills it,
	/// and every setter that changes layout resets it to Size.Empty.
	/// </summary>
	private Size                            m_cachedPreferredSize;
	/// <summary>
	/// Selects the dark gray variants in OnPaint, for both the enabled and the disabled state.
	/// </summary>
	private bool                            m_useDarkGrayIcon;
	/// <summary>
	/// Read only in WndProc, after the base handler has produced its mouse-activate result.
	/// </summary>
	private bool                            m_allowClickThrough;

	// *** End Member Variables ***

	// *** Begin Public Events ***

	/// <include file="TaskComboDocumentation.xml" path="TaskNavigationDocs/TaskCombo/Class[@name='IconToggle2']/Event[@name='IconSizeChanged']/*"/>
	public event EventHandler               IconSizeChanged;

	/// <include file="TaskComboDocumentation.xml" path="TaskNavigationDocs/TaskCombo/Class[@name='IconToggle2']/Event[@name='PopupMenuRequested']/*"/>
    public event PopupMenuRequested PopupMenuRequested;

	/// <include file="TaskComboDocumentation.xml" path="TaskNavigationDocs/TaskCombo/Class[@name='IconToggle2']/Event[@name='ToggleStateChanged']/*"/>
	public event EventHandler               ToggleStateChanged;

	// *** End Public Events ***

	// *** Begin Protected Properties ***

	/// <include file="TaskComboDocumentation.xml" path="TaskNavigationDocs/TaskCombo/Class[@name='IconToggle2']/Property[@name='ContentPadding']/*"/>
	[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification="Nothing that inherits available is an interface")]
	[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification="The classes that can be passed in result in the same behavior.")]
	protected virtual int ContentPadding
		{
		// Uniform gap in pixels used for the icon offset, the text inset, the outer margin in the
		// preferred size and the inflation of the IconOnly frame. With 3, a 24x24 icon occupies
		// (3,3)-(27,27).
		get { return 3; }
		}

	// *** Begin Virtual Properties ***

	/// <include file="TaskComboDocumentation.xml" path="TaskNavigationDocs/TaskCombo/Class[@name='IconToggle2']/Property[@name='IconSize']/*"/>
	[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification="Nothing that inherits available is an interface")]
	[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification="The classes that can be passed in result in the same behavior.")]
	public virtual Size IconSize
		{
		get { return m_iconSize; }
		set
			{
			// Returning early on an equal size means IconSizeChanged fires only on a real change.
			if	(value == m_iconSize)
				return;
			m_iconSize = value;
			// The event is raised before the cache is cleared, so a handler that reads
			// PreferredSize at this point receives the size cached for the old icon.
			OnIconSizeChanged (EventArgs.Empty);
			CachedPreferredSize = Size.Empty;
			// Under AutoSize the control takes the freshly computed PreferredSize; otherwise it
			// keeps its bounds and only repaints.
			if	(AutoSize)
				Size = this.PreferredSize;
			else
				Redraw();
			}
		}

	/// <include file="TaskComboDocumentation.xml" path="TaskNavigationDocs/TaskCombo/Class[@name='IconToggle2']/Property[@name='BorderDrawOption']/*"/>
	[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification="Nothing that inherits available is an interface")]
	[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification="The classes that can be passed in result in the same behavior.")]
	public virtual BorderDrawOption BorderDrawOption
		{
		get { return m_borderDrawOption; }
		set
			{
			if	(value == m_borderDrawOption)
				return;
			m_borderDrawOption = value;
			Redraw();
			}
		}

	/// <include file="TaskComboDocumentation.xml" path="TaskNavigationDocs/TaskCombo/Class[@name='IconToggle2']/Property[@name='ButtonIcon']/*"/>
	[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification="Nothing that inherits available is an interface")]
	[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification="The classes that can be passed in result in the same behavior.")]
	public virtual Bitmap ButtonIcon
		{
		get { return m_buttonIcon; }
		set
			{
			// Bitmap has no equality operator, so this is a reference check. Passing the same
			// source bitmap again does not match the stored clone and causes a new clone; only
			// reassigning the value read back from the getter returns early.
			if	(value == m_buttonIcon)
				return;
			// The old clone belongs to this control, so it is released before being replaced.
			if (null != m_buttonIcon)
				m_buttonIcon.Dispose ();
			// Stores a copy, so the caller keeps ownership of the bitmap it passed and may dispose
			// it freely.
			m_buttonIcon = (null == value) ? null : (value.Clone () as Bitmap);
			// The three variants were generated from the previous icon. They are disposed and
			// nulled here so the lazy getters rebuild them from the new icon on the next paint.
			if	(m_buttonIconDarkGray != null)
				{
				m_buttonIconDarkGray.Dispose ();
				m_buttonIconDarkGray = null;
				}
			if	(m_buttonIconDisabled != null)
				{
				m_buttonIconDisabled.Dispose ();
				m_buttonIconDisabled = null;
				}
			if	(m_buttonIconDisabledDarkGray != null)
				{
				m_buttonIconDisabledDarkGray.Dispose ();
				m_buttonIconDisabledDarkGray = null;
				}
			Redraw();
			}
		}

	/// <include file="TaskComboDocumentation.xml" path="TaskNavigationDocs/TaskCombo/Class[@name='IconToggle2']/Property[@name='ButtonIconDarkGray']/*"/>
	[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification="Nothing that inherits available is an interface")]
	[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification="The classes that can be passed in result in the same behavior.")]
	protected virtual Bitmap ButtonIconDarkGray
		{
		get
			{
			// Built on first use and cached until ButtonIcon changes; with no icon this stays
			// null.
			if	(m_buttonIconDarkGray == null && m_buttonIcon != null)
				m_buttonIconDarkGray = Bentley.UI.Drawing.DrawingUtilities.GenerateDarkGrayBitmap (m_buttonIcon);
			return m_buttonIconDarkGray;
			}
		}

	/// <include file="TaskComboDocumentation.xml" path="TaskNavigationDocs/TaskCombo/Class[@name='IconToggle2']/Property[@name='ButtonIconDisabled']/*"/>
	[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification="Nothing that inherits available is an interface")]
	[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification="The classes that can be passed in result in the same behavior.")]
	protected virtual Bitmap ButtonIconDisabled
		{
		get
			{
			// The disabled image is generated against BackColor as it is at the time of first use.
			// A later BackColor change is not reflected until ButtonIcon is assigned again.
			if	(m_buttonIconDisabled == null && m_buttonIcon != null)
				m_buttonIconDisabled = Bentley.UI.Drawing.DrawingUtilities.GenerateDisabledBitmap (m_buttonIcon, this.BackColor);
			return m_buttonIconDisabled;
			}
		}

	/// <include file="TaskComboDocumentation.xml" path="TaskNavigationDocs/TaskCombo/Class[@name='IconToggle2']/Property[@name='ButtonIconDisabledDarkGray']/*"/>
	[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification="Nothing that inherits available is an interface")]
	[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification="The classes that can be passed in result in the same behavior.")]
	protected virtual Bitmap ButtonIconDisabledDarkGray
		{
		get
			{
			if	(m_buttonIconDisabledDarkGray == null && m_buttonIcon != null)
				{
				// Built in two steps, first the disabled image and then a dark gray version of
				// that result, which is what gets cached.
				m_buttonIconDisabledDarkGray = Bentley.UI.Drawing.DrawingUtilities.GenerateDisabledBitmap (m_buttonIcon, this.BackColor);
				m_buttonIconDisabledDarkGray = Bentley.UI.Drawing.DrawingUtilities.GenerateDarkGrayBitmap (m_buttonIconDisabledDarkGray);
				}
			return m_buttonIconDisabledDarkGray;
			}
		}

	/// <include file="TaskComboDocumentation.xml" path="TaskNavigationDocs/TaskCombo/Class[@name='IconToggle2']/Property[@name='ButtonText']/*"/>
	[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification="Nothing that inherits available is an interface")]
	[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification="The classes that can be passed in result in the same behavior.")]
	public virtual string ButtonText
		{
		get { return m_buttonText; }
		set
			{
			// Plain string comparison, so setting the same text twice does no layout or tooltip
			// work.
			if (value == m_buttonText)
				return;

			m_buttonText = value;

			// Text width is part of the preferred size, so the cache must be recomputed.
			CachedPreferredSize = Size.Empty;

			// ShowButtonText reads the new text here. When the text becomes null or empty it is
			// false, so even an AutoSize button only repaints and is not resized.
			if	(AutoSize && ShowButtonText)
				Size = this.PreferredSize;
			else
				Redraw();

			// Text changes can change both the tooltip text and whether the text is truncated, so
			// the tooltip is refreshed afterwards.
			ConfigureToolTip();
			}
		}

	/// <include file="TaskComboDocumentation.xml" path="TaskNavigationDocs/TaskCombo/Class[@name='IconToggle2']/Property[@name='ButtonTextAlignment']/*"/>
	[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification="Nothing that inherits available is an interface")]
	[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification="The classes that can be passed in result in the same behavior.")]
	public virtual StringAlignment ButtonTextAlignment
		{
		get { return m_buttonTextAlignment; }
		set
			{
			if	(value == m_buttonTextAlignment)
				return;

			m_buttonTextAlignment = value;
			Redraw();
			}
		}

	/// <include file="TaskComboDocumentation.xml" path="TaskNavigationDocs/TaskCombo/Class[@name='IconToggle2']/Property[@name='ShowButtonText']/*"/>
	[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification="Nothing that inherits available is an interface")]
	[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification="The classes that can be passed in result in the same behavior.")]
	public virtual bool ShowButtonText
		{
		// Showing text requires both the flag and non-empty text. All layout, painting and tooltip
		// code goes through this getter instead of the field.
		get { return (m_showButtonText) && (!String.IsNullOrEmpty (this.ButtonText)); }
		set
			{
			if	(value == m_showButtonText)
				return;
			m_showButtonText = value;

			// Hiding or showing text changes the preferred width, so the cache is reset before
			// resizing or repainting.
			CachedPreferredSize = Size.Empty;
			if	(AutoSize)
				Size = PreferredSize;
			else
				Redraw();

			// Hidden text makes ConfigureToolTip keep the tooltip active, so it is reapplied here.
			ConfigureToolTip();
			}
		}


	/// <include file="TaskComboDocumentation.xml" path="TaskNavigationDocs/TaskCombo/Class[@name='IconToggle2']/Property[@name='CustomToolTipText']/*"/>
	[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification="Nothing that inherits available is an interface")]
	[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification="The classes that can be passed in result in the same behavior.")]
	public virtual string CustomToolTipText
		{
		get { return m_customToolTipText; }
		set
			{
			if	(value == m_customToolTipText)
				return;
			m_customToolTipText = value;
			// Only the tooltip depends on this value, so no layout or repaint is needed.
			ConfigureToolTip();
			}
		}

	/// <include file="TaskComboDocumentation.xml" path="TaskNavigationDocs/TaskCombo/Class[@name='IconToggle2']/Property[@name='Toggled']/*"/>
	[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification="Nothing that inherits available is an interface")]
	[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification="The classes that can be passed in result in the same behavior.")]
	public virtual bool Toggled
		{
		get { return m_toggled; }
		set
			{
			// Setting the current value again raises no event.
			if	(value == m_toggled)
				return;

			m_toggled = value;

			// The event fires after the field is updated, so handlers read the new Toggled value;
			// the repaint is only queued afterwards.
			OnToggleStateChanged (EventArgs.Empty);
			Redraw();
			}
		}

	/// <include file="TaskComboDocumentation.xml" path="TaskNavigationDocs/TaskCombo/Class[@name='IconToggle2']/Property[@name='AutoCheck']/*"/>
	[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification="Nothing that inherits available is an interface")]
	[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification="The classes that can be passed in result in the same behavior.")]
	public virtual bool AutoCheck
		{
		get { return m_autoCheck; }
		set
			{
			if	(value == m_autoCheck)
				return;
			m_autoCheck = value;
			}
		}

	/// <include file="TaskComboDocumentation.xml" path="TaskNavigationDocs/TaskCombo/Class[@name='IconToggle2']/Property[@name='SupportsPopupMenu']/*"/>
	[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification="Nothing that inherits available is an interface")]
	[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification="The classes that can be passed in result in the same behavior.")]
	public virtual bool SupportsPopupMenu
		{
		get { return m_supportsPopupMenu; }
		set
			{
			if	(value == m_supportsPopupMenu)
				return;
			m_supportsPopupMenu = value;
			Redraw();
			}
		}

	/// <include file="TaskComboDocumentation.xml" path="TaskNavigationDocs/TaskCombo/Class[@name='IconToggle2']/Property[@name='MirrorPopupMenuArrow']/*"/>
	[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification="Nothing that inherits available is an interface")]
	[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification="The classes that can be passed in result in the same behavior.")]
	public virtual bool MirrorPopupMenuArrow
		{
		get { return m_mirrorPopupMenuArrow; }
		set
			{
			if	(value == m_mirrorPopupMenuArrow)
				return;
			m_mirrorPopupMenuArrow = value;
			Redraw();
			}
		}

	/// <include file="TaskComboDocumentation.xml" path="TaskNavigationDocs/TaskCombo/Class[@name='IconToggle2']/Property[@name='ConcealIcon']/*"/>
	[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification="Nothing that inherits available is an interface")]
	[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification="The classes that can be passed in result in the same behavior.")]
	public virtual bool ConcealIcon
		{
		get { return m_concealIcon; }
		set
			{
			if	(value == m_concealIcon)
				return;

			m_concealIcon = value;

			// Clears the cache and resizes or repaints exactly like the other layout setters.
			CachedPreferredSize = Size.Empty;
			if	(AutoSize)
				Size = PreferredSize;
			else
				Redraw();
			}
		}

	/// <include file="TaskComboDocumentation.xml" path="TaskNavigationDocs/TaskCombo/Class[@name='IconToggle2']/Property[@name='CheckedPresentationMode']/*"/>
	[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification="Nothing that inherits available is an interface")]
	[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification="The classes that can be passed in result in the same behavior.")]
	public virtual CheckedPresentationMode CheckedPresentationMode
		{
		get { return m_checkedPresentationMode; }
		set
			{
			if	(value == m_checkedPresentationMode)
				return;
			m_checkedPresentationMode = value;
			Redraw();
			}
		}

	/// <include file="TaskComboDocumentation.xml" path="TaskNavigationDocs/TaskCombo/Class[@name='IconToggle2']/Property[@name='CachedPreferredSize']/*"/>
	[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification="Nothing that inherits available is an interface")]
	[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification="The classes that can be passed in result in the same behavior.")]
	protected virtual Size CachedPreferredSize
		{
		get { return m_cachedPreferredSize; }
		set { m_cachedPreferredSize = value; }
		}

	/// <summary>
	/// Gets or sets whether the dark gray icon should be used when enabled
	/// </summary>
	public virtual bool UseDarkGrayIcon
		{
		get { return m_useDarkGrayIcon; }
		set
			{
			// No equality check, so every assignment queues a repaint even when the value is
			// unchanged.
			m_useDarkGrayIcon = value;
			Redraw();
			}
		}

	/// <summary>
	/// Gets or sets whether Message.Result is forced to one of the legal and required return values for the message 
	/// (without calling DefWindowProc) in the WM_MOUSEACTIVATE case.
	/// </summary>
	public bool AllowClickThrough
		{
		get { return m_allowClickThrough; }
		set { m_allowClickThrough = value; }
		}

	#region Tooltip Property

	/// <include file="TaskComboDocumentation.xml" path="TaskNavigationDocs/TaskCombo/Class[@name='IconToggle2']/Property[@name='ToolTipText']/*"/>
	public virtual string ToolTipText
		{
		get
			{
			// A non-empty custom text wins; otherwise the button text is used, which may itself be
			// null or empty.
			return String.IsNullOrEmpty (CustomToolTipText) ? ButtonText : CustomToolTipText;
			}
		}

	#endregion

	// *** Begin Read-Only Properties ***

	/// <include file="TaskComboDocumentation.xml" path="TaskNavigationDocs/TaskCombo/Class[@name='IconToggle2']/Property[@name='IsMouseOver']/*"/>
	[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification="Nothing that inherits available is an interface")]
	[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification="The classes that can be passed in result in the same behavior.")]
	public virtual bool	IsMouseOver
		{
		get { return m_isMouseOver; }
		}

	/// <include file="TaskComboDocumentation.xml" path="TaskNavigationDocs/TaskCombo/Class[@name='IconToggle2']/Property[@name='IsMouseDown']/*"/>
	[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification="Nothing that inherits available is an interface")]
	[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification="The classes that can be passed in result in the same behavior.")]
	public virtual bool IsMouseDown
		{
		get
			{
			// The press is reported only while the pointer is over the control, so a press that
			// has moved outside draws as not pressed.
			if (!IsMouseOver)
				return false;
			// Control.MouseButtons is the global button state, so any held button counts and not
			// only the left one.
			return MouseButtons.None == MouseButtons ? false : true;
			}
		}

	/// <include file="TaskComboDocumentation.xml" path="TaskNavigationDocs/TaskCombo/Class[@name='IconToggle2']/Property[@name='IconRectangle']/*"/>
	protected virtual Rectangle IconRectangle
		{
		get
			{
			// With an icon the rectangle sits one padding in from the top-left corner at IconSize,
			// for example (3,3,24,24). Without an icon it is empty, and TextRectangle then starts
			// at x 0.
			if	(this.ButtonIcon != null)
				return new Rectangle (this.ContentPadding, this.ContentPadding, this.IconSize.Width, this.IconSize.Height);
			else
				return new Rectangle (0, 0, 0, 0);
			}
		}

	/// <include file="TaskComboDocumentation.xml" path="TaskNavigationDocs/TaskCombo/Class[@name='IconToggle2']/Property[@name='TextRectangle']/*"/>
	protected virtual Rectangle TextRectangle
		{
		get
			{
			Rectangle iconRectangle = this.IconRectangle;
			// IconOnly pushes the text one extra padding to the right. Example: a 100x30 client
			// area with a 24x24 icon gives a left edge of 27 in Full mode and 30 in IconOnly mode.
			int textLeft = (CheckedPresentationMode.IconOnly != this.CheckedPresentationMode) ? iconRectangle.Right : iconRectangle.Right + ContentPadding;
			// The width is measured from the icon's right edge in either mode. In the example this
			// is 100 - 27 = 73.
			int textWidth = this.ClientRectangle.Width - iconRectangle.Right;
			// The 8 pixels match the column that OnPaint uses for the glyph beside the text (Right
			// - 8 to Right - 5). In the example the width drops to 65 and the height becomes 30 -
			// 6 = 24.
			if (SupportsPopupMenu && ShowButtonText)
				textWidth -= 8;	// allow room for the popup menu arrow
			return new Rectangle(textLeft, this.ContentPadding, textWidth, this.ClientRectangle.Height - (this.ContentPadding + this.ContentPadding));
			}
		}

	/// <include file="TaskComboDocumentation.xml" path="TaskNavigationDocs/TaskCombo/Class[@name='IconToggle2']/Property[@name='StrokeColor']/*"/>
	protected virtual Color StrokeColor
		{
		get
			{
			// Checked in order, so a pressed or menu-open button gets the pressed border even when
			// it is also toggled.
			if (IsMouseDown || this.m_isPopupMenuOpen)
				return BentleyProfessionalColorTable.SharedInstance.ButtonPressedBorder;
			else if (this.Toggled)
				return BentleyProfessionalColorTable.SharedInstance.ButtonCheckedBorder;

			return BentleyProfessionalColorTable.SharedInstance.ButtonSelectedBorder;
			}
		}

	#region GetButtonFillBrush Function

	/// <include file="TaskComboDocumentation.xml" path="TaskNavigationDocs/TaskCombo/Class[@name='IconToggle2']/Function[@name='GetButtonFillBrush']/*"/>
	protected virtual Brush GetButtonFillBrush (Rectangle area)
		{
		// The first matching case wins. An enabled button that is hovered while toggled gets the
		// pressed fill, not the hover fill, so hovering a checked button looks pressed.
		if (this.Enabled && (this.IsMouseDown || this.m_isPopupMenuOpen || (this.IsMouseOver && this.Toggled)))
			return BentleyProfessionalColorTableBrushFactory.CreateButtonPressedFillBrush (area);

		// Hover on an untoggled, unpressed button.
		if (this.Enabled && this.IsMouseOver)
			return BentleyProfessionalColorTableBrushFactory.CreateButtonSelectedFillBrush (area);

		if (this.Enabled && this.Toggled)
			return BentleyProfessionalColorTableBrushFactory.CreateButtonCheckedFillBrush (area);

		// Only a toggled disabled button gets a fill; other disabled buttons fall through to
		// BackColor.
		if (!this.Enabled && this.Toggled)
			return BentleyProfessionalColorTableBrushFactory.CreateButtonCheckedDisabledFillBrush (area);

		// Every path returns a newly created brush that the caller must dispose, as
		// OnPaintBackground does with its using block.
		return new SolidBrush (this.BackColor);
		}

	#endregion

	/// <include file="TaskComboDocumentation.xml" path="TaskNavigationDocs/TaskCombo/Class[@name='IconToggle2']/Property[@name='PopupIndicatorColor']/*"/>
	protected virtual Color PopupIndicatorColor
		{
		// A disabled button draws its glyph in the system gray text color to match its grayed
		// text.
		get { return (Enabled) ? SystemColors.ControlText : SystemColors.GrayText; }
		}

	// *** End Read-Only Properties ***

	// *** End Virtual Properties ***

	// *** End Protected Properties ***

	// *** Begin Public Constructors ***

	/// <include file="TaskComboDocumentation.xml" path="TaskNavigationDocs/TaskCombo/Class[@name='IconToggle2']/Constructor[@name='IconToggle2.ctor']/*"/>
	public IconToggle2 (Size iconSize)
		{
		// Both constructors set the same defaults; this one only differs by taking the icon size
		// from the caller.
		m_iconSize = iconSize;
		m_borderDrawOption = BorderDrawOption.Always;
		m_buttonTextAlignment = StringAlignment.Near;
		m_showButtonText = true;
		m_autoCheck = true;
		m_checkedPresentationMode = CheckedPresentationMode.Full;

		// ShowAlways lets the tip appear even when the containing form is not the active window.
		m_tooltip = new ToolTip();
		m_tooltip.ShowAlways = true;

		// Owner painting with double buffering. ResizeRedraw repaints on every resize, which
		// matters because the border, glyph and text positions all depend on the client size.
		SetStyle (ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint  | ControlStyles.OptimizedDoubleBuffer, true); 
		}

	/// <include file="TaskComboDocumentation.xml" path="TaskNavigationDocs/TaskCombo/Class[@name='IconToggle2']/Constructor[@name='IconToggle2.ctor#1']/*"/>
	public IconToggle2()
		{
		// The parameterless constructor uses a 24x24 icon, giving a 30x30 preferred size with the
		// default padding and no text.
		m_iconSize = new Size (24, 24);
		m_borderDrawOption = BorderDrawOption.Always;
		m_buttonTextAlignment = StringAlignment.Near;
		m_showButtonText = true;
		m_autoCheck = true;
		m_checkedPresentationMode = CheckedPresentationMode.Full;
		
		m_tooltip = new ToolTip();
		m_tooltip.ShowAlways = true;

		SetStyle (ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint  | ControlStyles.OptimizedDoubleBuffer, true); 
		}

	// *** End Public Constructors ***

	// *** Begin Protected Methods ***

	#region Control Method Overrides

	/// <include file="TaskComboDocumentation.xml" path="TaskNavigationDocs/TaskCombo/Class[@name='IconToggle2']/Function[@name='Dispose#2']/*"/>
	protected override void Dispose (bool alsoDisposeManagedResources)
		{
		// The owned bitmaps and tooltip are released only on an explicit dispose and only once;
		// the finalizer path goes straight to the base.
		if (alsoDisposeManagedResources && !this.IsDisposed)
			{
			if (m_buttonIcon != null)
				m_buttonIcon.Dispose();

			if (m_buttonIconDarkGray != null)
				m_buttonIconDarkGray.Dispose();

			if (m_buttonIconDisabled != null)
				m_buttonIconDisabled.Dispose();

			if (m_buttonIconDisabledDarkGray != null)
				m_buttonIconDisabledDarkGray.Dispose();

			// The tooltip was created by this control in its constructor, so the control disposes
			// it.
			if (m_tooltip != null)
				m_tooltip.Dispose();
			}
		base.Dispose (alsoDisposeManagedResources);
		}

	/// <include file="TaskComboDocumentation.xml" path="TaskNavigationDocs/TaskCombo/Class[@name='IconToggle2']/Function[@name='GetPreferredSize']/*"/>
	public override System.Drawing.Size GetPreferredSize (System.Drawing.Size proposedSize)
		{
		// The proposed size is ignored, and once the cache is filled the stored value is returned
		// without measuring again.
		return ComputePreferredSizeBasedOnString (this.ButtonText);
		}

	/// <include file="TaskComboDocumentation.xml" path="TaskNavigationDocs/TaskCombo/Class[@name='IconToggle2']/Function[@name='OnSizeChanged']/*"/>
	[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification="Nothing that inherits available is an interface")]
	[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification="The classes that can be passed in result in the same behavior.")]
	protected override void OnSizeChanged (EventArgs args)
		{
		base.OnSizeChanged (args);
		// A new width changes TextRectangle and so whether the text is truncated, which decides
		// whether the tooltip should be active.
		ConfigureToolTip();
		}

	/// <include file="TaskComboDocumentation.xml" path="TaskNavigationDocs/TaskCombo/Class[@name='IconToggle2']/Function[@name='OnClick']/*"/>
	[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification="Nothing that inherits available is an interface")]
	[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification="The classes that can be passed in result in the same behavior.")]
	protected override void OnClick (EventArgs args)
		{
		// The toggle happens before base.OnClick raises Click, so Click handlers see the new state
		// as well as ToggleStateChanged.
		if (AutoCheck)
			Toggled = !this.Toggled;

		base.OnClick (args);
		}

	/// <include file="TaskComboDocumentation.xml" path="TaskNavigationDocs/TaskCombo/Class[@name='IconToggle2']/Function[@name='OnMouseEnter']/*"/>
	[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification="Nothing that inherits available is an interface")]
	[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification="The classes that can be passed in result in the same behavior.")]
	protected override void OnMouseEnter (EventArgs args)
		{
		base.OnMouseEnter (args);
		// Hover is when the tooltip is attached; ConfigureToolTip does nothing until the control
		// is visible and has a handle.
		ConfigureToolTip();

		m_isMouseOver = true;
		// Repaints to show the hover fill and, in IconOnly mode, to expand the frame to the full
		// client area.
		Redraw();
		}

	/// <include file="TaskComboDocumentation.xml" path="TaskNavigationDocs/TaskCombo/Class[@name='IconToggle2']/Function[@name='OnMouseLeave']/*"/>
	[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification="Nothing that inherits available is an interface")]
	[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification="The classes that can be passed in result in the same behavior.")]
	protected override void OnMouseLeave (EventArgs args)
		{
		base.OnMouseLeave (args);

		// Removing the tip on leave means it is attached again on the next enter, so the text and
		// its active state are recomputed each time.
		m_tooltip.RemoveAll();

		m_isMouseOver = false;
		Redraw();
		}

	/// <include file="TaskComboDocumentation.xml" path="TaskNavigationDocs/TaskCombo/Class[@name='IconToggle2']/Function[@name='OnMouseDown']/*"/>
	[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification="Nothing that inherits available is an interface")]
	[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification="The classes that can be passed in result in the same behavior.")]
	protected override void OnMouseDown (MouseEventArgs args)
		{
		base.OnMouseDown (args);

		// Only a left press starts the popup gesture; other buttons just repaint in the pressed
		// state.
		if (SupportsPopupMenu && MouseButtons.Left == args.Button)
			{
			// The press point in client coordinates; both the drag test and the hold test measure
			// against it.
			m_lastMouseDownCoord = args.Location;

			// A press while an earlier timer is still pending replaces that timer, so at most one
			// hold check is running.
			if (null != m_menuPopupTimer)
				{
				m_menuPopupTimer.Dispose();
				m_menuPopupTimer = null;
				}

			m_menuPopupTimer = new Timer();
			// One-shot in practice, because the tick handler stops the timer on its first firing.
			m_menuPopupTimer.Interval = PUPOP_TIMEOUT_THRESHOLD;
			m_menuPopupTimer.Tick += new EventHandler(MenuPopupTimer_Tick);
			m_menuPopupTimer.Start();
			}

		Redraw();
		}

	/// <include file="TaskComboDocumentation.xml" path="TaskNavigationDocs/TaskCombo/Class[@name='IconToggle2']/Function[@name='OnMouseUp']/*"/>
	protected override void OnMouseUp (MouseEventArgs args)
		{
		// Releasing the button before the hold delay or the drag distance is reached cancels the
		// pending popup request.
		if (SupportsPopupMenu)
			{
			m_lastMouseDownCoord = null;

			if (null != m_menuPopupTimer)
				{
				m_menuPopupTimer.Dispose();
				m_menuPopupTimer = null;
				}
			}

		// base.OnMouseUp runs after the cancel, so MouseUp handlers never see a pending gesture.
		base.OnMouseUp (args);
		Redraw();
		}

	/// <include file="TaskComboDocumentation.xml" path="TaskNavigationDocs/TaskCombo/Class[@name='IconToggle2']/Function[@name='OnMouseMove']/*"/>
	[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification="Nothing that inherits available is an interface")]
	[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification="The classes that can be passed in result in the same behavior.")]
	protected override void OnMouseMove (MouseEventArgs args)
		{
		base.OnMouseMove (args);

		// Only while a left press is pending; after a request fires the coordinate is null, so one
		// press raises at most one request.
		if (SupportsPopupMenu && m_lastMouseDownCoord.HasValue)
			{
			double dx = args.Location.X - m_lastMouseDownCoord.Value.X;
			double dy = args.Location.Y - m_lastMouseDownCoord.Value.Y;
			// Straight-line distance from the press point. A press at (10,10) followed by a move
			// to (13,14) gives dx 3 and dy 4, a distance of 5, which reaches the threshold.
			double distance = Math.Sqrt (dx*dx + dy*dy);
			if (distance >= POPUP_DISTANCE_THRESHOLD)
				{
				// The timer is disposed first so a hold tick cannot raise a second request for the
				// same press.
				if (m_menuPopupTimer != null)
					{
					m_menuPopupTimer.Dispose();
					m_menuPopupTimer = null;
					}
				// The request carries the screen position of the original press, not the current
				// pointer position, so the menu opens where the press happened.
				OnPopupMenuRequested (new PopupMenuRequestedEventArgs (PointToScreen (m_lastMouseDownCoord.Value)));
				m_lastMouseDownCoord = null;
				}
			}
		// Repaints on every move so the hover and pressed looks follow the pointer.
		Redraw();
		}

	/// <include file="TaskComboDocumentation.xml" path="TaskNavigationDocs/TaskCombo/Class[@name='IconToggle2']/Function[@name='OnPaintBackground']/*"/>
	[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification="Nothing that inherits available is an interface")]
	[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification="The classes that can be passed in result in the same behavior.")]
	protected override void OnPaintBackground (PaintEventArgs args)
		{
		// The base fills the client area with BackColor before the state-dependent fill is drawn
		// over it.
		base.OnPaintBackground (args);

		Rectangle rectangle = Rectangle.Empty;
		// An idle IconOnly button paints only around the icon. With a 24x24 icon at (3,3) and
		// padding 3 the area inflates to (0,0,30,30); hover or an open menu switches to the full
		// client area.
		if (CheckedPresentationMode.IconOnly == this.CheckedPresentationMode && !this.IsMouseOver && !this.m_isPopupMenuOpen)
			{
			// If concealing the text, just consider the button rectangle to be bounding the icon with a little padding
			rectangle = this.IconRectangle;
			rectangle.Inflate (ContentPadding, ContentPadding);
			}
		else
			{
			rectangle = this.ClientRectangle;
			}
		// Shrinking by one pixel keeps the fill inside the border that OnPaint draws on the same
		// shrunken rectangle, so (0,0,30,30) becomes 29x29.
		if (ShouldShowBorder())
			{
			// intentionally lop off a couple pixels on the bottom right edges to make sure that we don't draw outside the
			// bounds of the window we have been drawn on.
			rectangle.Width -= 1; 
			rectangle.Height -= 1;
			}
		// Same cases as the non-default branches of GetButtonFillBrush. Every other state shows
		// the parent's background, so an idle button blends into its container.
		if	(((this.Enabled && (this.IsMouseDown || this.m_isPopupMenuOpen || this.IsMouseOver || this.Toggled))) ||
				(!this.Enabled && this.Toggled))
			{
			using (Brush fillBrush = GetButtonFillBrush (rectangle))
				args.Graphics.FillRectangle (fillBrush, rectangle);
			}
		else
			ButtonRenderer.DrawParentBackground (args.Graphics, rectangle, this);
		}

	/// <include file="TaskComboDocumentation.xml" path="TaskNavigationDocs/TaskCombo/Class[@name='IconToggle2']/Function[@name='OnPaint']/*"/>
	[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification="Nothing that inherits available is an interface")]
	[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification="The classes that can be passed in result in the same behavior.")]
	protected override void OnPaint (PaintEventArgs args)
		{
		base.OnPaint (args);

		// Recomputes the same rectangle as OnPaintBackground so the border and fill line up
		// exactly.
		if (ShouldShowBorder())
			{
			Rectangle rectangle = this.ClientRectangle;
			if (CheckedPresentationMode.IconOnly == this.CheckedPresentationMode && !this.IsMouseOver && !this.m_isPopupMenuOpen)
			{
				// If concealing the text, just draw the border tightly around the icon
				rectangle = this.IconRectangle;
				rectangle.Inflate (ContentPadding, ContentPadding);
			}
			// DrawRectangle covers width + 1 by height + 1 pixels, so subtracting one keeps the
			// right and bottom edges inside the client area.
			rectangle.Width -= 1;
			rectangle.Height -= 1;
			using (Pen p = new Pen (this.StrokeColor))
				args.Graphics.DrawRectangle (p, rectangle);
			}

		if (ShouldShowBorder ())
		{
			Rectangle rectangle = this.ClientRectangle;
			if (CheckedPresentationMode.IconOnly == this.CheckedPresentationMode && !this.IsMouseOver && !this.m_isPopupMenuOpen)
			{
				// If concealing the text, just draw the border tightly around the icon
				rectangle = this.IconRectangle;
				rectangle.Inflate(ContentPadding, ContentPadding);
			}
			rectangle.Width -= 1;
			rectangle.Height -= 1;
			using (Pen p = new Pen(this.StrokeColor))
				args.Graphics.DrawRectangle(p, rectangle);
		}
		
		// A concealed icon is not drawn, although IconRectangle still reserves its space.
		if (null != this.ButtonIcon && !this.ConcealIcon)
			{
			Bitmap bitmap = this.ButtonIcon;
			// The variant is chosen by the enabled state and UseDarkGrayIcon. An enabled button
			// without dark gray uses the plain clone, and the other variants are generated on
			// demand by their getters.
			if (this.Enabled && this.UseDarkGrayIcon)
				bitmap = this.ButtonIconDarkGray;
			else if (!this.Enabled && this.UseDarkGrayIcon)
				bitmap = this.ButtonIconDisabledDarkGray;
			else if (!this.Enabled)
				bitmap = this.ButtonIconDisabled;
			
			// The bitmap is scaled to IconSize, so an image with a different pixel size is
			// stretched or shrunk to fit.
			args.Graphics.DrawImage (bitmap, this.IconRectangle);
			}

		if (SupportsPopupMenu)
			{
			// Without text the glyph is a small flag in the bottom corner. On a 30x30 non-mirrored
			// button it spans x 26 to 28 and y 24 to 28; mirrored it spans x 1 to 3.
			if (!ShowButtonText)
				{
				int popupIndicatorXRef = this.MirrorPopupMenuArrow ? 3 : this.Width - 4;
				int xDirection = this.MirrorPopupMenuArrow ? -1 : 1;
				int arrowHeadY = this.Height - 6;

				// fill in to remove the background border that we would draw for the full indicator
				if (!this.IsMouseOver && !this.IsMouseDown && !m_isPopupMenuOpen && !this.Toggled)
					{
					using (SolidBrush brush = new SolidBrush (this.BackColor))
						args.Graphics.FillRectangle (brush, this.MirrorPopupMenuArrow ? 0 : this.Width - 5, arrowHeadY - 1, 5, 6);
					}

				// draw a small flag-shaped glyph to indicate a popup menu
				using(Pen pen = new Pen(this.PopupIndicatorColor))
					{
					args.Graphics.DrawLine (pen, popupIndicatorXRef, arrowHeadY, popupIndicatorXRef, arrowHeadY + 4);
					args.Graphics.DrawLine (pen, popupIndicatorXRef + xDirection, arrowHeadY + 1, popupIndicatorXRef + xDirection, arrowHeadY + 3);
					args.Graphics.DrawLine (pen, popupIndicatorXRef, arrowHeadY + 2, popupIndicatorXRef + xDirection + xDirection, arrowHeadY + 2);
					}
				}
			else
				{
				// With text the glyph sits in the 8-pixel column reserved by TextRectangle. On a
				// 100x30 button the non-mirrored glyph runs from x 92 right to 95 and the mirrored
				// one from x 95 left to 92, so both fill the same columns.
				int popupIndicatorRight = this.MirrorPopupMenuArrow ? ClientRectangle.Right - 5 : ClientRectangle.Right - 8;
				int xDirection = this.MirrorPopupMenuArrow ? -1 : 1;

				// draw a small double-arrow style glyph on the side of the control to indicate a popup menu
				int arrowHeadY = ClientRectangle.Height / 2 - 3;

				using(Pen pen = new Pen(this.PopupIndicatorColor))
					{
					args.Graphics.DrawLine (pen, popupIndicatorRight, arrowHeadY, popupIndicatorRight, arrowHeadY + 6);
					args.Graphics.DrawLine (pen, popupIndicatorRight + xDirection, arrowHeadY + 1, popupIndicatorRight + xDirection, arrowHeadY + 5);
					args.Graphics.DrawLine (pen, popupIndicatorRight + xDirection + xDirection, arrowHeadY + 2, popupIndicatorRight + xDirection + xDirection, arrowHeadY + 4);
					args.Graphics.DrawLine (pen, popupIndicatorRight, arrowHeadY + 3, popupIndicatorRight + xDirection + xDirection + xDirection, arrowHeadY + 3);
					}
				}
			}
		
		Rectangle textRectangle = this.TextRectangle;
		
		// Text is drawn with DefaultFont, the same font ComputePreferredSizeBasedOnString and
		// ConfigureToolTip measure with, so size, truncation check and drawing agree.
		if	((this.ShowButtonText) &&	
			 (textRectangle.Width >= MINIMUM_TEXT_WIDTH_TO_DRAW))
			{
			using (StringFormat stringFormat = this.CreateButtonTextStringFormat())
				args.Graphics.DrawString (this.ButtonText,
										  DefaultFont, 
										  (this.Enabled)? SystemBrushes.ControlText : SystemBrushes.GrayText, 
										  textRectangle, 
										  stringFormat);
			}
		}

	/// <include file="TaskComboDocumentation.xml" path="TaskNavigationDocs/TaskCombo/Class[@name='IconToggle2']/Function[@name='Windows.Message)_ReliabilityContractAttribute(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState_System.Runtime.ConstrainedExecution.Cer.Success)_SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.LinkDemand_System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]/*"/>
	[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
	protected override void WndProc(ref System.Windows.Forms.Message m)
		{
		base.WndProc(ref m);
		// The base handler runs first so the message already carries its default result before any
		// override.
		if (AllowClickThrough)
			{
			// WM_MOUSEACTIVATE
			if (m.Msg == 33 && m.Result == (System.IntPtr)2)
				{
				// For WM_MOUSEACTIVATE, a result of 2 (activate and discard the click) becomes 1
				// (activate and keep it), so the first click on an inactive window also reaches
				// the button.
				m.Result = (System.IntPtr)1;
				}
			}
		}

	#endregion

	/// <include file="TaskComboDocumentation.xml" path="TaskNavigationDocs/TaskCombo/Class[@name='IconToggle2']/Function[@name='OnIconSizeChanged']/*"/>
	[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification="Nothing that inherits available is an interface")]
	[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification="The classes that can be passed in result in the same behavior.")]
	protected virtual void OnIconSizeChanged (EventArgs args)
		{
		// Raises the event only when subscribed; subclasses can override to react before or
		// instead of the handlers.
		if (IconSizeChanged != null)
			IconSizeChanged (this, args);
		}

	/// <include file="TaskComboDocumentation.xml" path="TaskNavigationDocs/TaskCombo/Class[@name='IconToggle2']/Function[@name='OnPopupMenuRequested']/*"/>
	[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification="Nothing that inherits available is an interface")]
	[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification="The classes that can be passed in result in the same behavior.")]
	protected virtual void OnPopupMenuRequested (PopupMenuRequestedEventArgs args)
		{
		// Receives screen coordinates of the original press from both the drag path and the hold
		// path.
		if (null != PopupMenuRequested)
			PopupMenuRequested (this, args);
		}

	/// <include file="TaskComboDocumentation.xml" path="TaskNavigationDocs/TaskCombo/Class[@name='IconToggle2']/Function[@name='OnToggleStateChanged']/*"/>
	[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification="Nothing that inherits available is an interface")]
	[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification="The classes that can be passed in result in the same behavior.")]
	protected virtual void OnToggleStateChanged (EventArgs args)
		{
		if (ToggleStateChanged != null)
			ToggleStateChanged (this, args);
		}

	// *** End Protected Methods ***

	// *** Begin Private Methods ***

	#region Button Painting & Layout

	/// <include file="TaskComboDocumentation.xml" path="TaskNavigationDocs/TaskCombo/Class[@name='IconToggle2']/Function[@name='ShouldShowBorder']/*"/>
	[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification="Nothing that inherits available is an interface")]
	[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification="The classes that can be passed in result in the same behavior.")]
	protected virtual bool ShouldShowBorder ()
		{
		// An enabled button also shows its border whenever it is toggled or its popup menu is
		// open, whatever BorderDrawOption is set to.
		if (this.Enabled)
			{
			return (BorderDrawOption.Always == this.BorderDrawOption || 
					this.Toggled || 
					(BorderDrawOption.HoverOnly == this.BorderDrawOption && (this.IsMouseOver || m_isPopupMenuOpen)) ||
					m_isPopupMenuOpen);
			}
		// A disabled button shows a border only in Always mode; toggled and hover states do not
		// count.
		return BorderDrawOption.Always == this.BorderDrawOption;
		}

	/// <include file="TaskComboDocumentation.xml" path="TaskNavigationDocs/TaskCombo/Class[@name='IconToggle2']/Function[@name='ComputePreferredWidthBasedOnString']/*"/>
	[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification="Nothing that inherits available is an interface")]
	[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification="The classes that can be passed in result in the same behavior.")]
	protected virtual int ComputePreferredWidthBasedOnString (string txt)
		{
		// Shares the cache with GetPreferredSize. Once a size is cached it is returned whatever
		// txt is passed, until a setter resets the cache.
		Size suggestedSize = ComputePreferredSizeBasedOnString (txt);
		return suggestedSize.Width;
		}

	/// <include file="TaskComboDocumentation.xml" path="TaskNavigationDocs/TaskCombo/Class[@name='IconToggle2']/Function[@name='ComputePreferredSizeBasedOnString']/*"/>
	[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification="Nothing that inherits available is an interface")]
	[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification="The classes that can be passed in result in the same behavior.")]
	protected virtual Size ComputePreferredSizeBasedOnString (string txt)
		{
		// Measures only when the cache holds Size.Empty. With the default padding the result is
		// always at least 6 by 6, so a computed value never looks like the empty marker.
		if (Size.Empty == CachedPreferredSize)
			{
			// Hidden or empty text contributes nothing; otherwise the string is measured in
			// DefaultFont, matching how OnPaint draws it.
			Size textSize = (false == ShowButtonText) ? new Size (0, 0) : TextRenderer.MeasureText (txt, DefaultFont);
			int iconWidth = (null != ButtonIcon) ? IconSize.Width : 0;
			int textWidth = ShowButtonText ? textSize.Width : 0;
			
			// The gap between icon and text is added only when both are present. IconOnly adds two
			// more paddings, matching the extra offset TextRectangle gives the text in that mode.
			int constentPadding = (iconWidth > 0 && textWidth > 0) ? ContentPadding : 0;
			if (constentPadding > 0 && CheckedPresentationMode.IconOnly == this.CheckedPresentationMode)
				constentPadding += (2 * ContentPadding);
			
			// Example: a 24-pixel icon with 50-pixel text in Full mode gives 6 + 3 + 24 + 50 = 83;
			// in IconOnly mode the gap grows to 9 and the width to 89.
			int suggestedWidth = (2 * ContentPadding) + constentPadding + iconWidth + textWidth;
			// The height follows the icon when there is one, otherwise the text height, plus
			// padding top and bottom; a 24-pixel icon gives 30.
			int suggestedHeight = ((null != ButtonIcon) ? IconSize.Height : textSize.Height) + (2 * ContentPadding);

			CachedPreferredSize = new Size(suggestedWidth, suggestedHeight);
			}
		return CachedPreferredSize;
		}

	/// <include file="TaskComboDocumentation.xml" path="TaskNavigationDocs/TaskCombo/Class[@name='IconToggle2']/Function[@name='ResetToolTip']/*"/>
	public virtual void ResetToolTip()
		{
		// Clearing first forces SetToolTip to run again even if the text is unchanged.
		this.m_tooltip.RemoveAll();
		ConfigureToolTip();
		}
		
	/// <include file="TaskComboDocumentation.xml" path="TaskNavigationDocs/TaskCombo/Class[@name='IconToggle2']/Function[@name='ConfigureToolTip']/*"/>
	[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification="Nothing that inherits available is an interface")]
	[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification="The classes that can be passed in result in the same behavior.")]
	protected virtual void ConfigureToolTip ()
		{
		// Without a visible control with a handle the tooltip is left untouched; OnMouseEnter and
		// OnSizeChanged call this again later.
		if	(!this.Visible || !this.IsHandleCreated)
			return;

		// SetToolTip is called only when the text actually differs from what the tooltip holds.
		if (m_tooltip.GetToolTip (this) != ToolTipText)
			m_tooltip.SetToolTip (this, ToolTipText);

		// A custom tooltip text or hidden button text means the tip carries information not
		// visible on the button, so it stays active.
		if ((ToolTipText != ButtonText) || !ShowButtonText)
			{
			if (!m_tooltip.Active)
				m_tooltip.Active = true;
			return;
			}

		// Otherwise the tip repeats the visible text and is active only when that text is
		// truncated. Text measuring 80 pixels in a 65-pixel TextRectangle enables it; at 60 pixels
		// it is disabled.
		bool showTooltip = (TextRenderer.MeasureText (ButtonText, DefaultFont).Width > TextRectangle.Width);
		if	(m_tooltip.Active != showTooltip)
			m_tooltip.Active = showTooltip;
		}

	public virtual void RegisterPopupMenu(ContextMenuStrip menu)
		{
		// Marks the menu as open, which keeps the pressed fill, the pressed border and the
		// full-area frame until the menu's Closed event clears the flag.
		m_isPopupMenuOpen = true;
		// Subscribes to this menu's Closed event so the open flag is cleared when the menu closes.
		menu.Closed += new ToolStripDropDownClosedEventHandler(this.PopupMenuClosed);
		Redraw();
		}

	//Uses menu.Closed
	protected void PopupMenuClosed(object sender, ToolStripDropDownClosedEventArgs args)
		{
		// The control returns to its hover, toggled or idle look on the next repaint.
		m_isPopupMenuOpen = false;
		Redraw();
		}

	private void MenuPopupTimer_Tick(object sender, EventArgs args)
		{  
		// Stopping at once makes the timer one-shot; the reference is dropped so mouse up and
		// mouse move find nothing left to cancel.
		m_menuPopupTimer.Stop();
		m_menuPopupTimer = null;
		if (m_lastMouseDownCoord != null)
			{
			// If the mouse is still in the exact same location as the mouse down coordinate AND they
			// originally pressed the left mouse button, we should popup the menu
			Point mouseCoord = Bentley.General.NativeMethods.GetCursorPos();
			// Requires the cursor to be exactly at the press point, in screen coordinates, and the
			// left button to still be down. Any movement, even below the drag threshold, or a
			// release cancels the hold request.
			if (mouseCoord.Equals (PointToScreen(m_lastMouseDownCoord.Value)) && MouseButtons.Left == MouseButtons)
				{
				OnPopupMenuRequested (new PopupMenuRequestedEventArgs (PointToScreen(m_lastMouseDownCoord.Value)));
				// Clearing the coordinate stops a later drag from raising a second request for the
				// same press.
				m_lastMouseDownCoord = null;
				}
			}
		}

	#endregion

	#region Helper Functions

	/// <include file="TaskComboDocumentation.xml" path="TaskNavigationDocs/TaskCombo/Class[@name='IconToggle2']/Function[@name='CreateButtonTextStringFormat']/*"/>
	[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification="Nothing that inherits available is an interface")]
	[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification="The classes that can be passed in result in the same behavior.")]
	protected virtual StringFormat CreateButtonTextStringFormat()
		{
		StringFormat stringFormat = StringFormat.GenericDefault;
		// Horizontal placement comes from ButtonTextAlignment, while vertical placement is always
		// centred in TextRectangle.
		stringFormat.Alignment = ButtonTextAlignment;
		// Keeps the text on one line; combined with character trimming, overflow is cut at the
		// right edge rather than wrapped.
		stringFormat.FormatFlags |= StringFormatFlags.NoWrap;

		stringFormat.LineAlignment = StringAlignment.Center;
		stringFormat.Trimming = StringTrimming.Character;

		// The caller owns the returned format and disposes it, as OnPaint does with its using
		// block.
		return stringFormat;
		}

	/// <include file="TaskComboDocumentation.xml" path="TaskNavigationDocs/TaskCombo/Class[@name='IconToggle2']/Function[@name='Redraw']/*"/>
	protected void Redraw()
		{
		// Invalidates the whole control, so the repaint is deferred and several state changes in a
		// row produce a single paint.
		Invalidate();
		}

	#endregion

	// *** End Private Methods ***
	}
}
