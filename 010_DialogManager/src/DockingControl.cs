/*
 * A WinForms container that hosts a native MicroStation dialog inside the docking system.
 * SetAsChild stores the native dialog pointer and reparents it. As a docking, auto-hide and focus
 * listener, the control passes each event on to the dialog through mdlDialog_* and mdlWindow_*
 * calls. NewSize pushes the control's size to the native window extent, and SetupAutoScroll
 * decides whether the host form is resized or the content scrolls. Boolean flags such as
 * m_internalResizing and m_internalDocking stop re-entry when native calls and WinForms events
 * trigger each other. m_dbP is cleared when the parent closes or the handle is destroyed, and
 * methods that test it then skip their native calls.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Drawing;
using Bentley.MicroStation;
using Bentley.MicroStation.InteropServices;
using Bentley.MicroStation.WinForms;
using Bentley.MicroStation.WinForms.Docking;
using Bentley.Windowing;
using Bentley.Windowing.Docking;

#pragma warning disable 108

namespace DialogManager
{
	public partial class DockingControl : System.Windows.Forms.ContainerControl, IDockChangeListener, IAutoHideListener, IFocusListener
	{
		// Close reason codes for which the command queue is left alone
		const int CloseReasonXminExited = 1;
		const int CloseReasonSaveSettingsExited = 3;

		// Private unmanaged parent window/task
		unsafe guidialog*	m_dbP = null;

		// Docking handling
		unsafe delegate void	DockingControlProc(void * pMessage);
		/// <summary>
		/// Held in a field so the hook delegate stays reachable for as long as this control exists.
		/// </summary>
		DockingControlProc	m_hookProc = null;

		// Child dimensions/parms
		System.Drawing.Size	m_childSize;
		bool				m_menuClosed = false;		// Used to prevent closing window twice.
		bool				m_ignoreHide = false;		// Used to prevent recursion when hiding in the Reparent method.
		bool				m_internalResizing = false;	// prevent recursive resize
		bool				m_internalDocking = false;	// Used to prevent recursion when calling Docking methods
		bool				m_bUndocked = false;		// Used to indicate the control is undocked.
		bool				m_bParented = false;		// Used when capturing key events to indicate the control is currently parented.

		// Docking location
		private	System.Windows.Forms.DockStyle m_dockStyle;

		// Properties
		public System.Drawing.Size ChildSize {
			// The native dialog's content size. SetupAutoScroll and NewSize use it as the minimum
			// scroll area or as the target client size.
			get { return m_childSize; }
			set { m_childSize = value; }
		}

		/// <summary>
		/// Null when the control is not inside a ZoneContent.
		/// </summary>
		public Bentley.Windowing.WindowContent WindowContent {
			get {Bentley.Windowing.WindowContent wc = null;
				ZoneContent zc = ZoneContent.FindZoneContent(this);
				if (null != zc)
					wc = zc.WindowContent;
				return wc;
			}
		}

		// "Structors"
		public DockingControl()
		{

			// If setting Text throws, bSuccess stays false and the finally block disposes the
			// partly built control.
			bool bSuccess = false;
			try {
				Text = ".NET Docking Control";

				bSuccess = true;
			}
			finally {
				if (!bSuccess)
					base.Dispose(true);
			}
		}

		// Methods related to embedding the child.
		[DllImport("ustation.dll",CallingConvention=CallingConvention.Cdecl, CharSet=CharSet.Auto)]
		unsafe static extern int mdlDialog_reparentManaged (void* dbP, void* parentHandle, void * managedHookMD,
                                                            DockingControlProc lpfn, bool reshow, int x, int y);

		/// <summary>
		/// m_dbP and m_hookProc must be set before Reparent runs. Setting m_internalDocking
		/// afterwards blocks SetFocus and RemoveFocus until PostDockPanel clears it.
		/// </summary>
		public unsafe void SetAsChild(IntPtr gdPPtr)
		{
			// Save parent dialog box pointer
			m_dbP = (guidialog*)gdPPtr.ToPointer();
			m_hookProc = new DockingControlProc(ChildDialogHook);
			Reparent();

			m_internalDocking = true;
		}

		public Adapter GetParentAdapter()
		{
			Adapter adapter = null;
			System.Windows.Forms.Form aForm = FindForm();
			if (null != aForm)
				adapter = aForm as Adapter;
			return adapter;
		}

		/// <summary>
		/// m_ignoreHide is true only while the native unparent call runs. Clearing m_bParented
		/// stops OnResize from calling NewSize.
		/// </summary>
		public unsafe void Unparent()
		{
			m_ignoreHide = true;
			guidialog* db = m_dbP;
			if (null != db)
				mdlDialog_unparentManaged(db);
			m_ignoreHide = false;

			m_bParented = false;
		}

		/// <summary>
		/// PreDockPanel and PostDockPanel form a pair. Between them, resize events do not call
		/// NewSize; PostDockPanel clears both flags and then calls NewSize once.
		/// </summary>
		internal void PreDockPanel()
		{
			m_internalResizing = true;
		}

		internal void PostDockPanel()
		{
			// Setup the Resizable property
			SetResizableProperty();
			m_internalDocking = false;
			m_internalResizing = false;
			NewSize();
		}

		/// <summary>
		/// The zone's Resizable setting follows bit 0x8 at offset 480. A size grip is shown only
		/// for a top-level zone (no ParentZone) whose window has bit 0x1 at offset 484.
		/// </summary>
		unsafe private void SetResizableProperty()
		{
			mswindow * msw = (mswindow *)m_dbP;
			ZoneContent zc = ZoneContent.FindZoneContent(this);

			if (null != msw && null != zc)
			{
				zc.Resizable = ((*(int*)((byte*)msw + 480)  & 0x00000008) != 0);
				if (null == zc.ParentZone)
				{
					System.Windows.Forms.Form aForm = FindForm();
					if (null != aForm)
					{
						Adapter adapter = aForm as Adapter;
						if (null != adapter && (*(int*)((byte*)msw + 484) & 0x00000001) != 0)
							adapter.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
					}
				}
			}
		}

		/// <summary>
		/// For a top-level zone that is neither nested nor filler, scrolling is turned off and the
		/// form is sized to the child: through the native extent when bit 0x04000000 is set,
		/// otherwise through ClientSize. In every other case AutoScroll is turned on with the child
		/// size as the minimum scroll area. m_internalResizing keeps the resize events this causes
		/// from re-entering.
		/// </summary>
		unsafe private void SetupAutoScroll()
		{
			mswindow * msw = (mswindow *)m_dbP;
			if (!m_internalResizing)
			{
				m_internalResizing = true;
				// Get the window this control belongs to and determine whether it can be resized.
				System.Windows.Forms.Form aForm = FindForm();
				ZoneContent zc = null;
				bool hasParentZone = false;
				bool nestedZoneOrFiller = false;
				if (null != aForm)
				{
					zc = ZoneContent.FindZoneContent(this);
					if (null != zc)
					{
						if (null != zc.ParentZone)
							hasParentZone = true;

						nestedZoneOrFiller = (zc.State == ZoneState.Filler || zc.State == ZoneState.Nested);

					}
				}

				if (null != aForm && !hasParentZone && !nestedZoneOrFiller)
				{
					AutoScroll = false;
					bool extentSet = false;
					Adapter adapter = aForm as Adapter;
					if (null != adapter)
					{
						mswindow * parentWindow = (mswindow *)adapter.MSWindowPtr.ToPointer();
						if (null != parentWindow)
						{
							uint	bFlags = (uint)(*(int*)((byte*)msw + 480));
							if (0 != (bFlags & 0x04000000))
							{
								*(int*)((byte*)parentWindow + 480) ^= (*(int*)((byte*)parentWindow + 480) ^ (int)bFlags) & 0x04000000;
								mdlWindow_extentSet (parentWindow, m_childSize.Width, m_childSize.Height);
								extentSet = true;
							}
						}
					}
					if (!extentSet)
						aForm.ClientSize = new Size (m_childSize.Width, m_childSize.Height);
				}
				else
				{
					AutoScroll = true;
					AutoScrollMinSize = new Size (m_childSize.Width, m_childSize.Height);
				}
				m_internalResizing = false;
			}
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			if (!m_internalResizing && m_bParented)
			{
				NewSize();
			}
		}

		/// <summary>
		/// If bit 0x8 at offset 480 marks the window as resizable, the native extent is set to the
		/// control's size. Otherwise each dimension of the extent is the larger of the child size
		/// and the control size. Example: child 300x200 in a 250x260 control gives an extent of
		/// 300x260.
		/// </summary>
		unsafe internal void NewSize()
		{
			mswindow * msw = (mswindow *)m_dbP;
			// Nothing is done when there is no dialog, the native window is not valid, or the
			// control has zero width or height.
			if (null != msw && 0 != mdlWindow_isValidUstnWindow(msw) && 0 != Width && 0 != Height)
			{
				int w, h;  // width and height in MicroStation coordinates
				int x = Width;
				int y = Height;
				if (0 != (*(int*)((byte*)msw + 480) & 0x00000008))
				{
					mdlWindow_extentSet (msw, x, y);
				}
				else
				{
					SetupAutoScroll();
					if (AutoScroll)
					{
						m_internalResizing = true;
						AutoScrollPosition = new Point (0, 0);	// Scroll to top-left in case the window shrinks
						w = m_childSize.Width; h = m_childSize.Height;
						if (w < x)
							w = x;
						if (h < y)
							h = y;
						mdlWindow_extentSet (msw, w, h);
						m_internalResizing = false;
					}
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Close reason codes 1 and 3, or a close already done through the menu, leave the command
		/// queue alone. Clearing m_dbP means nothing native is done here if OnParentClosing has
		/// already cleared it.
		/// </summary>
		protected override unsafe void OnHandleDestroyed(EventArgs e)
		{
			if (null != m_dbP)
			{
				Unparent();
				if (!m_menuClosed && CloseReasonXminExited != mdlWindow_getCloseReasonCode() &&
										CloseReasonSaveSettingsExited != mdlWindow_getCloseReasonCode())
				{
					mdlDialog_closeCommandQueue(m_dbP);
				}
				m_dbP = null;
			}

			// Perform any outstanding base class processing
			base.OnHandleDestroyed (e);
		}

		protected override void OnControlRemoved(System.Windows.Forms.ControlEventArgs e)
		{
			base.OnControlRemoved (e);
		}

		// Focus handling
		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus (e);
			SetFocus();
		}

		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus (e);
		}

		/// <summary>
		/// Sets bit 0x0002 at offset 508 before requesting native input focus. m_internalDocking
		/// prevents re-entry if the native call raises focus events on this control again.
		/// </summary>
		public unsafe virtual void SetFocus()
		{
			mswindow * msw = (mswindow *)m_dbP;
			if (null != msw && !m_internalDocking)
			{
				m_internalDocking = true;
				*(ushort*)((byte*)msw + 508) |= 0x0002;
				mdlWindow_setInputFocus(msw, 1, 0);
				m_internalDocking = false;
			}
		}

		/// <summary>
		/// Focus is removed only when this window holds the native input focus at that moment.
		/// </summary>
		public unsafe virtual void RemoveFocus()
		{
			mswindow * msw = (mswindow *)m_dbP;
			if (null != msw && !m_internalDocking && msw == mdlWindow_getInputFocus())
			{
				m_internalDocking = true;
				mdlWindow_removeFocus(msw, 0);
				m_internalDocking = false;
			}
		}

		/// <summary>
		/// A click gives the native window input focus if it does not already have it, before the
		/// base handler runs.
		/// </summary>
		protected override unsafe void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
		{
			mswindow * msw = (mswindow *)m_dbP;
			if (null != msw && msw != mdlWindow_getInputFocus())
				mdlWindow_setInputFocus(msw, 1, 0);
			base.OnMouseDown(e);
		}

		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			base.OnPaint(e);
		}

		/// <summary>
		/// Maps the native dock codes 0 to 4 and 6 to DockLocation values; for example, 3 gives
		/// Right. Code 5 and any other value throw ArgumentException.
		/// </summary>
		public DockLocation ConvertToDockLocation(int dockType)
		{
			switch (dockType) {
			default:
				throw new ArgumentException("DockType");

			case 0:
				return DockLocation.Top;

			case 1:
				return DockLocation.Bottom;

			case 2:
				return DockLocation.Left;

			case 3:
				return DockLocation.Right;

			case 4:
				return DockLocation.Filler;

			case 6:
				return DockLocation.Floating;
			}
		}



		// IDockChangeListener methods
		public virtual unsafe void OnDocking(System.Windows.Forms.Control newParent, System.Windows.Forms.DockStyle where)
		{
			// The dialog is unparented and the scroll position reset before the docking system
			// moves the control, and then the native side is told docking has started.
			Unparent();
			if (AutoScroll == true) {
				// if we've scrolled then scroll back to top
				AutoScrollPosition = new Point(0,0);
			}
			mdlDialog_sendDockingStateMessage(m_dbP, tagDOCKINGSTATE.DOCKINGACTION_STARTED);
		}
		public virtual unsafe void OnDocked(System.Windows.Forms.Control newParent, System.Windows.Forms.DockStyle where)
		{
			// Save the where state
			mswindow * msw = (mswindow *)m_dbP;
			// DockStyle is recorded only when bit 0x10 at offset 484 is set. NewSize is skipped
			// inside a PreDockPanel/PostDockPanel bracket, because PostDockPanel will call it.
			if (null != msw && (*(int*)((byte*)msw + 484) & 0x00000010) != 0)
					m_dockStyle = where;

			Reparent();
			if (!m_internalResizing)
				NewSize();
			mdlDialog_sendDockingStateMessage(m_dbP, tagDOCKINGSTATE.DOCKINGACTION_FINISHED);
			mdlDialog_setNETDocked(m_dbP, 1);							   // we're docked
		}
		public virtual unsafe void OnUndocking(System.Windows.Forms.Control newParent)
		{
			Unparent();
			if (AutoScroll == true) {
				// if we've scrolled then scroll back to top
				AutoScrollPosition = new Point(0,0);
			}
			mdlDialog_sendDockingStateMessage(m_dbP, tagDOCKINGSTATE.UNDOCKINGACTION_STARED);
		}
		public virtual unsafe void OnUndocked(System.Windows.Forms.Control newParent)
		{
			// Save the where state
			mswindow * msw = (mswindow *)m_dbP;
			if (null != msw && (*(int*)((byte*)msw + 484) & 0x00000010) != 0)
				m_dockStyle = System.Windows.Forms.DockStyle.None;
			m_bUndocked = true;
			Reparent();

			if (!m_internalResizing)
				NewSize();
			// m_internalResizing is held true while the native side is notified, so any resize
			// this causes does not call NewSize.
			m_internalResizing = true;
			mdlDialog_sendDockingStateMessage(m_dbP, tagDOCKINGSTATE.UNDOCKINGACTION_FINISHED);
			mdlDialog_setNETDocked(m_dbP, 0);							   // we're not docked
			m_internalResizing = false;
		}
		public virtual unsafe void OnParentClosing(CancelEventArgs e)
		{
			guidialog* msd = m_dbP;
			Unparent();
			// Same command-queue rule as OnHandleDestroyed. The pointer is copied into msd first
			// because Unparent runs before the queue is closed.
			if (!m_menuClosed && CloseReasonXminExited != mdlWindow_getCloseReasonCode() &&
				CloseReasonSaveSettingsExited != mdlWindow_getCloseReasonCode())
				mdlDialog_closeCommandQueue(msd);
			m_dbP = null;
		}

		// IAutoHideListener methods
		private tagAUTOHIDESTATE GetNativeAutoHideState(AutoHideState autoHideState)
		{
			tagAUTOHIDESTATE nativeAutoHideState;
			switch (autoHideState) {
				case AutoHideState.AutoExpanded:
					nativeAutoHideState = tagAUTOHIDESTATE.AUTOHIDESTATE_AUTOEXPAND;
					break;
				case AutoHideState.Collapsed:
					nativeAutoHideState = tagAUTOHIDESTATE.AUTOHIDESTATE_COLLAPSED;
					break;
				case AutoHideState.Expanded:
					nativeAutoHideState = tagAUTOHIDESTATE.AUTOHIDESTATE_EXPANDED;
					break;
				default:
					nativeAutoHideState = tagAUTOHIDESTATE.AUTOHIDESTATE_PINNED;
					break;
			}
			return nativeAutoHideState;
		}
		public virtual unsafe void OnAutoHideChanging(AutoHideState autoHideState)
		{
			guidialog* msd = m_dbP;
			if (null != msd)
				mdlDialog_sendAutoHideStateMessage(msd, GetNativeAutoHideState(autoHideState), 0);
		}

		public virtual unsafe void OnAutoHideChanged(AutoHideState autoHideState)
		{
			guidialog* msd = m_dbP;
			if (null != msd) {
				tagAUTOHIDESTATE nativeAutoHideState = GetNativeAutoHideState(autoHideState);
				mdlDialog_sendAutoHideStateMessage(msd, nativeAutoHideState, 1);
				mdlDialog_setAutoHideState(m_dbP, nativeAutoHideState);
			}
		}

		public virtual bool IsAutoHideAllowedToExpand()
		{
			bool autoHideExpand;
			// Expansion is refused only when neither MicroStation nor a native child window has
			// focus, for example while another application is active.
			if (mdlWindow_microStationHasFocus() == 0 && mdlWindow_nativeChildHasFocus() == 0)
				autoHideExpand = false;
			else
				autoHideExpand = true;
			return autoHideExpand;
		}

		public virtual unsafe bool IsAutoHideAllowedToCollapse()
		{
			guidialog* msd = m_dbP;
			// With no native dialog attached, collapsing is always allowed.
			if (null == msd)
				return true;
			bool allowCollapse = (1 == mdlDialog_isPopupAllowedToClose(msd));
			return allowCollapse;
		}
	}
}
