/*
 * Implements the dialog-manager provider that native dialog code calls with a native window
 * pointer (gdPPtr), and acts on the WinForms and docking objects behind that window. The
 * constructor gets the MicroStation WindowManager and then registers the instance with
 * UMDialogManager. Most methods read a window handle from the native window record at a fixed byte
 * offset and map it with Control.FromHandle. From that control they reach a Form, a
 * DockingControl, or (through the window manager or ZoneContent) a WindowContent or ZoneContent.
 * Status methods return 0 on success and 0x8000 when the pointer, control or docking object cannot
 * be resolved. StopDockingSystem disposes and nulls the window manager, and from then on every
 * method that tests it reports failure.
 */
using System;
using System.Drawing;
using System.Runtime.Remoting;
using Bentley.MicroStation;
using Bentley.MicroStation.InteropServices;
using Bentley.Windowing;
using Bentley.Windowing.Docking;
using Bentley.MicroStation.InteropServices.WindowingApis;
using Bentley.MicroStation.InteropServices.DialogManagerApiTypes;
using Bentley.MicroStation.WinForms.Docking;
using Bentley.MicroStation.WinForms;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;

// Disable warning of possible pointer misuse
#pragma warning disable 618

namespace DialogManager
{
	public sealed class DialogManagerInterface : Bentley.General.LongLivedMarshalByRefObject, IDialogManager
	{
		/// <summary>
		/// Status returned when the requested operation was carried out.
		/// </summary>
		private const int SUCCESS = 0;
		/// <summary>
		/// Status returned when the pointer, its control or the window manager cannot be resolved,
		/// or after StopDockingSystem has run.
		/// </summary>
		private const int INVALID_HANDLE = 0x8000;

		/// <summary>
		/// Null after StopDockingSystem. The guards below treat null as ".NET not active", and
		/// GetWindowContentFromGdP returns null while it is null.
		/// </summary>
		private WindowManager m_windowManager;

		public DialogManagerInterface()
		{
			m_windowManager = WindowManager.GetForMicroStation();
			// m_windowManager is assigned before registration, so the field is already set when
			// this instance becomes the registered provider.
			Bentley.Internal.MicroStation.UMDialogManager.RegisterProvider(this);
		}

		public int RefreshDockingSystem()
		{
			// If .NET is not active, just return.
			if (null == m_windowManager)
				return INVALID_HANDLE;

			m_windowManager.RefreshAfterXmlLoad();
			return SUCCESS;
		}

		public int StopDockingSystem()
		{
			// If .NET is not active, just return.
			if (null == m_windowManager)
				return INVALID_HANDLE;

			// The manager is removed from the CAD host before it is disposed. Nulling the field
			// makes a second call, and every guarded method, return INVALID_HANDLE instead of
			// touching the disposed object.
			m_windowManager.RemoveFromCad();
			m_windowManager.Dispose();
			m_windowManager = null;

			return SUCCESS;
		}

		public int RedrawDockedDialogs()
		{
			// If .NET is not active, just return.
			if (null == m_windowManager)
				return INVALID_HANDLE;

			m_windowManager.RedrawVisible();
			return SUCCESS;
		}

		public int InactivateZoneInDockingSystem()
		{
			// If .NET is not active, just return.
			if (null == m_windowManager)
				return INVALID_HANDLE;

			m_windowManager.InactivateActiveZone();
			return SUCCESS;
		}

		public int SelectDockingSystemTabs()
		{
			// If .NET is not active, just return.
			if (null == m_windowManager)
				return INVALID_HANDLE;

			m_windowManager.ReselectTabsFromLastSession();

			return SUCCESS;
		}

		/// <summary>
		/// Returns the MSWindowPtr of the Adapter form that hosts the native window, or
		/// IntPtr.Zero. The first branch uses the handle at offset 12 when bit 0x10 at offset 484
		/// is set. The second branch uses the handle at offset 464 when bit 0x0800 at offset 508 is
		/// set, and runs only if the first branch found nothing.
		/// </summary>
		public unsafe IntPtr GetParentWindow(IntPtr gdPPtr)
		{
			mswindow * msw = (mswindow *)gdPPtr.ToPointer();
			if (null == msw)
				return IntPtr.Zero;

			IntPtr mswPtr = IntPtr.Zero;

			// DGN docking
			if ((*(int*)((byte*)msw + 484) & 0x00000010) != 0)
			{
				IntPtr hwndTask = new IntPtr (*(int*)((byte*)msw + 12));
				System.Windows.Forms.Control task = System.Windows.Forms.Control.FromHandle(hwndTask);
				if (null != task)
				{
					// The form is looked up from the task control's parent, not from the task
					// control itself.
					System.Windows.Forms.Control dgnRootCtrl = task.Parent;
					if (null != dgnRootCtrl)
					{
						Adapter dr;
						dr = dgnRootCtrl.FindForm() as Adapter;
						if (null != dr)
							mswPtr = dr.MSWindowPtr;
					}
				}
			}

			// .NET docking
			if (IntPtr.Zero == mswPtr && (*(ushort*)((byte*)msw + 508) & 0x0800) != 0)
			{
				IntPtr	hwnd = new IntPtr (*(int*)((byte*)msw + 464));
				System.Windows.Forms.Control ctrl = System.Windows.Forms.Control.FromHandle(hwnd);
				if (null != ctrl)
				{
					Adapter adapter;
					adapter = ctrl.FindForm() as Adapter;
					if (null != adapter)
						mswPtr = adapter.MSWindowPtr;
				}
			}

			return mswPtr;
		}

		/// <summary>
		/// Returns null unless the flag at offset 508 is set and the handle at offset 464 maps to a
		/// DockingControl. The AutoHide and scroll methods therefore work only for windows docked
		/// this way.
		/// </summary>
		private unsafe DockingControl GetDockingControlFromGdP(IntPtr gdPPtr)
		{
			mswindow * msw = (mswindow *)gdPPtr.ToPointer();
			DockingControl ctrl = null;
			if (null != msw && (*(ushort*)((byte*)msw + 508) & 0x0800) != 0) {
				IntPtr	hwnd = new IntPtr (*(int*)((byte*)msw + 464));
				System.Windows.Forms.Control ctrlMain = System.Windows.Forms.Control.FromHandle(hwnd);
				if (null != ctrlMain)
					ctrl = ctrlMain as DockingControl;
			}
			return ctrl;
		}
		/// <summary>
		/// Tries the window handle at offset 12 first and falls back to the .NET host control.
		/// Returns null when m_windowManager is null.
		/// </summary>
		private unsafe WindowContent GetWindowContentFromGdP(IntPtr gdPPtr)
		{
			mswindow * msw = (mswindow *)gdPPtr.ToPointer();
			WindowContent wc = null;
			if (null != msw)
			{
				IntPtr hwnd = new IntPtr (*(int*)( (byte*)msw + 12));
				System.Windows.Forms.Control ctrl = System.Windows.Forms.Control.FromHandle(hwnd);
				if (null == ctrl && (*(ushort*)((byte*)msw + 508) & 0x0800) != 0)
					ctrl = System.Windows.Forms.Control.FromHandle(new IntPtr (*(int*)( (byte*)msw + 464)));
				if (null != ctrl && null != m_windowManager)
					wc = m_windowManager.FindWindowContentFromControl(ctrl);
			}
			return wc;
		}

		/// <summary>
		/// Both values come from WinForms AutoScrollPosition, which reports non-positive
		/// coordinates when the content is scrolled. On failure *xP and *yP are left unwritten.
		/// </summary>
		public unsafe int GetParentScrollOffset(IntPtr gdPPtr, int* xP, int* yP)
		{
			DockingControl ctrl = GetDockingControlFromGdP(gdPPtr);
			int status = SUCCESS;
			if (null != ctrl) {
				*xP = ctrl.AutoScrollPosition.X;
				*yP = ctrl.AutoScrollPosition.Y;
			}
			else
				status = INVALID_HANDLE;
			return status;
		}

		public int ResetParentScrollOffset(IntPtr gdPPtr)
		{
			DockingControl ctrl = GetDockingControlFromGdP(gdPPtr);
			int status = SUCCESS;
			if (null != ctrl) {
				// The position is only reset when scrolling is on. A non-scrolling control still
				// gets SUCCESS.
				if (ctrl.AutoScroll)
					ctrl.AutoScrollPosition = new System.Drawing.Point(0,0);
			}
			else
				status = INVALID_HANDLE;
			return status;
		}
#region FormManipulation
		/// <summary>
		/// ShowForm, HideForm and CloseForm use only the handle at offset 12, with no fallback to
		/// offset 464. If that handle is not a Form, they return INVALID_HANDLE.
		/// </summary>
		public unsafe int ShowForm (IntPtr gdPPtr)
		{
			mswindow * msw = (mswindow *)gdPPtr.ToPointer();
			int status = INVALID_HANDLE;
			if (null != msw) {
				System.Windows.Forms.Form form;
				form = System.Windows.Forms.Control.FromHandle(new IntPtr (*(int*)((byte*)msw + 12))) as System.Windows.Forms.Form;
				if (null != form) {
					form.Show();
					status = SUCCESS;
				}
			}
			return status;
		}

		public unsafe int HideForm (IntPtr gdPPtr)
		{
			mswindow * msw = (mswindow *)gdPPtr.ToPointer();
			int status = INVALID_HANDLE;
			if (null != msw) {
				System.Windows.Forms.Form form;
				form = System.Windows.Forms.Control.FromHandle(new IntPtr (*(int*)((byte*)msw + 12))) as System.Windows.Forms.Form;
				if (null != form) {
					form.Hide();
					status = SUCCESS;
				}
			}
			return status;
		}

		/// <summary>
		/// Focuses the docking WindowContent if the control has one, otherwise the control if it is
		/// a Form. SUCCESS is returned whenever a control was found, even if it is neither.
		/// </summary>
		public unsafe int FocusForm (IntPtr gdPPtr)
		{
			if (null == m_windowManager)
				return INVALID_HANDLE;

			mswindow * msw = (mswindow *)gdPPtr.ToPointer();
			int status = INVALID_HANDLE;

			if (null != msw)
			{
				// Get .NET control
				IntPtr hwnd = new IntPtr (*(int*)((byte*)msw + 12));
				System.Windows.Forms.Control ctrl = System.Windows.Forms.Control.FromHandle(hwnd);
				if (null == ctrl && (*(ushort*)((byte*)msw + 508) & 0x0800) != 0)
					ctrl = System.Windows.Forms.Control.FromHandle(new IntPtr (*(int*)((byte*)msw + 464)));

				if (null != ctrl)
				{
					WindowContent wc = m_windowManager.FindWindowContentFromControl(ctrl);
					if (null != wc)
						wc.Focus();
					else
					{
						System.Windows.Forms.Form form = ctrl as System.Windows.Forms.Form;
						if (null != form)
							form.Focus();
					}
					status = SUCCESS;
				}
			}
			return status;
		}

		/// <summary>
		/// A control that has a WindowContent counts as visible without further checks. Otherwise
		/// only a Form's Visible flag is used, and any other control gives false.
		/// </summary>
		public unsafe bool IsFormVisible (IntPtr gdPPtr)
		{
			if (null == m_windowManager)
				return false;

			mswindow * msw = (mswindow *)gdPPtr.ToPointer();
			bool isvisible = false;

			if (null != msw)
			{
				// Get .NET control
				IntPtr hwnd = new IntPtr (*(int*)((byte*)msw + 12));
				System.Windows.Forms.Control ctrl = System.Windows.Forms.Control.FromHandle(hwnd);
				if (null == ctrl && (*(ushort*)((byte*)msw + 508) & 0x0800) != 0)
					ctrl = System.Windows.Forms.Control.FromHandle(new IntPtr (*(int*)((byte*)msw + 464)));

				if (null != ctrl)
				{
					if (null != m_windowManager.FindWindowContentFromControl(ctrl))
						isvisible = true;
					else
					{
						System.Windows.Forms.Form form = ctrl as System.Windows.Forms.Form;
						if (null != form)
							isvisible = form.Visible;
					}
				}
			}
			return isvisible;
		}

		/// <summary>
		/// Callers such as this one check m_windowManager first and return false when it is
		/// null.
		/// </summary>
		public bool IsFormTabbed (IntPtr gdPPtr)
		{
			if (null == m_windowManager)
				return false;

			WindowContent wc = GetWindowContentFromGdP(gdPPtr);
			bool tabbed = false;

			if (null != wc) {
				tabbed = wc.Tabbed;
			}

			return tabbed;
		}

		public bool IsFormActive (IntPtr gdPPtr)
		{
			if (null == m_windowManager)
				return false;

			WindowContent wc = GetWindowContentFromGdP(gdPPtr);
			bool active = false;

			if (null != wc) {
				active = wc.Active;
			}

			return active;

		}

		public unsafe int CloseForm (IntPtr gdPPtr)
		{
 			mswindow * msw = (mswindow *)gdPPtr.ToPointer();
			int status = INVALID_HANDLE;
			if (null != msw) {
				System.Windows.Forms.Form form;
				form = System.Windows.Forms.Control.FromHandle(new IntPtr (*(int*)((byte*)msw + 12))) as System.Windows.Forms.Form;
				if (null != form) {
					form.Close();
					status = SUCCESS;
				}
			}
			return status;
		}
		public unsafe int SetFormTransparencyPercentage(IntPtr gdPPtr, int iTransparency, int bAllowComplete)
		{
 			mswindow * msw = (mswindow *)gdPPtr.ToPointer();
			int status = INVALID_HANDLE;
			if (null != msw)
			{
				System.Windows.Forms.Form form;
				form = System.Windows.Forms.Control.FromHandle(new IntPtr (*(int*)((byte*)msw + 12))) as System.Windows.Forms.Form;
				if (null != form)
				{
					// convert the percentage to an opacity, reversed so 100% transparent is correct
					form.Opacity = (100 - iTransparency) * 0.01;
					status = SUCCESS;
				}
			}
			return status;
		}
#endregion FormManipulation
#region AutoHide
		/// <summary>
		/// The four AutoHide methods all find the ZoneContent through GetDockingControlFromGdP and
		/// return INVALID_HANDLE if either lookup fails.
		/// </summary>
		public int AutoHideExpand(IntPtr gdPPtr, Rectangle rect)
		{
			int status = INVALID_HANDLE;

			DockingControl ctrl = GetDockingControlFromGdP(gdPPtr);
			if (null != ctrl) {
				ZoneContent zc = ZoneContent.FindZoneContent(ctrl);
				if (null != zc)
				{
					// An empty rectangle selects the parameterless Expand; any other rectangle is
					// passed on as the expanded bounds.
					if (rect != System.Drawing.Rectangle.Empty)
						zc.Expand(rect);
					else
						zc.Expand();
					status = SUCCESS;
				}
			}
			return status;
		}

		public int AutoHideCollapse(IntPtr gdPPtr)
		{
			int status = INVALID_HANDLE;

			DockingControl ctrl = GetDockingControlFromGdP(gdPPtr);
			if (null != ctrl) {
				ZoneContent zc = ZoneContent.FindZoneContent(ctrl);
				if (null != zc)
				{
					zc.Collapse();
					status = SUCCESS;
				}
			}
			return status;
		}

		public int AutoHidePin(IntPtr gdPPtr)
		{
			int status = INVALID_HANDLE;

			DockingControl ctrl = GetDockingControlFromGdP(gdPPtr);
			if (null != ctrl) {
				ZoneContent zc = ZoneContent.FindZoneContent(ctrl);
				if (null != zc)
				{
					zc.Pin();
					status = SUCCESS;
				}
			}
			return status;
		}
		public int AutoHideUnpin(IntPtr gdPPtr)
		{
			int status = INVALID_HANDLE;

			DockingControl ctrl = GetDockingControlFromGdP(gdPPtr);
			if (null != ctrl) {
				ZoneContent zc = ZoneContent.FindZoneContent(ctrl);
				if (null != zc)
				{
					zc.Unpin();
					status = SUCCESS;
				}
			}
			return status;
		}
#endregion AutoHide
#region DockedFloatingSize
		/// <summary>
		/// Returns Size.Empty when the manager is null or no DockingControl or ZoneContent is
		/// found; otherwise returns the zone's FloatingSize.
		/// </summary>
		public System.Drawing.Size GetFloatingSize(IntPtr gdPPtr)
		{
			System.Drawing.Size floatingSize = Size.Empty;
			if (null == m_windowManager)
				return floatingSize;

			WindowContent wc = GetWindowContentFromGdP(gdPPtr);
			DockingControl ctrl = GetDockingControlFromGdP(gdPPtr);
			if (null != ctrl) {
				ZoneContent zc = ZoneContent.FindZoneContent(ctrl);
				if (null != zc)
				{
					floatingSize = zc.FloatingSize;
				}
			}
			return floatingSize;
		}

		/// <summary>
		/// No manager check is needed here, because GetWindowContentFromGdP returns null when
		/// m_windowManager is null and this method then returns INVALID_HANDLE.
		/// </summary>
		public int SetMinimumSize(IntPtr gdPPtr, int width, int height)
		{
			int status = INVALID_HANDLE;
			Size minSize = new Size(width, height);

			// WindowContent implements it if the control hasn't been moved to a ZoneContent yet
			WindowContent wc = GetWindowContentFromGdP(gdPPtr);
			{
				if (null != wc) {
					wc.MinimumSize = minSize;
					status = SUCCESS;
				}
			}
			return status;
		}
#endregion DockedFloatingSize
#region AddinSDK
		public int  SetCanAutoHide(IntPtr gdPPtr, int canAutoHide)
		{
			int status = INVALID_HANDLE;
			WindowContent windowContent = GetWindowContentFromGdP(gdPPtr);
			if (null != windowContent) {
				// Only exactly 1 means true. Any other value, including other nonzero values such
				// as 2, turns the option off.
				bool bCanAutoHide = 1 == canAutoHide;
				windowContent.CanAutoHide = bCanAutoHide;
				status = SUCCESS;
			}
			return status;
		}
		/// <summary>
		/// Like SetCanAutoHide, the flag is stored on the WindowContent, and only an argument of
		/// exactly 1 sets it.
		/// </summary>
		public int SetUndockable(IntPtr gdPPtr, int undockable)
		{
			int status = INVALID_HANDLE;
			// WindowContent implements it if the control hasn't been moved to a ZoneContent yet
			WindowContent windowContent = GetWindowContentFromGdP(gdPPtr);
			if (null != windowContent) {
				bool bUndockable = 1 == undockable;
				windowContent.Undockable = bUndockable;
				status = SUCCESS;
			}
			return status;
		}
		public int SetCloseable(IntPtr gdPPtr, int closeable)
		{
			int status = INVALID_HANDLE;
			// WindowContent implements it if the control hasn't been moved to a ZoneContent yet
			WindowContent windowContent = GetWindowContentFromGdP(gdPPtr);
			if (null != windowContent) {
				// The same rule applies: 1 enables closing and every other value disables it.
				bool bCloseable = 1 == closeable;
				windowContent.Closeable = bCloseable;
				status = SUCCESS;
			}
			return status;
		}
#endregion AddinSDK
	}
}
