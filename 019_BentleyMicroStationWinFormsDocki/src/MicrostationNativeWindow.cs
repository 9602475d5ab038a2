/*
 * Exposes the MicroStation native windowing API to managed code through P/Invoke, along with the
 * enums, message structure and callback delegate that those entry points exchange. Functions
 * prefixed mdlNativeWindow_ bind to nativewindow.dll and the rest bind to ustation.dll; every
 * import uses the Cdecl convention and marshals strings as ANSI. To obtain or hook a window, a
 * caller passes a SecondaryHook delegate and a DialogHookInterests value to getDockableWindow,
 * getDockableWindow2 or setSecondaryDialogHook. Native code then calls the hook with a
 * DialogMessage passed by reference, so any field changes the hook makes reach the native caller.
 * The class holds no state of its own; UStationLoader calls mdlNativeWindow_initialize from its
 * constructor and mdlNativeWindow_isTwoApplicationWindows when asked for extra zones.
 */
using System;
using System.Runtime.InteropServices;

namespace Bentley.MicroStation.WinForms.Docking
{
	/// <summary>
	/// With no access modifier the class is internal, and each member is marked internal, so these
	/// bindings can only be reached from this assembly. Callers such as UStationLoader use them
	/// directly as static methods.
	/// </summary>
	class MicrostationNativeWindow
	{
		/// <summary>
		/// Message kinds carried in DialogMessage.messageType; the explicit numbers are what native
		/// code compares against, so renumbering or reordering entries would make a hook misread
		/// incoming messages.
		/// </summary>
		internal enum DIALOG_MESSAGE : int
		{
			DIALOG_MESSAGE_CREATE = 0,
			DIALOG_MESSAGE_INIT = 1,
			DIALOG_MESSAGE_DESTROY = 2,
			DIALOG_MESSAGE_UPDATE = 3,
			DIALOG_MESSAGE_RESIZE = 4,
			DIALOG_MESSAGE_CALCSIZE = 5,
			DIALOG_MESSAGE_FONTCHANGED = 6,
			DIALOG_MESSAGE_SYNCH = 7,
			DIALOG_MESSAGE_BUTTON = 8,
			DIALOG_MESSAGE_KEYSTROKE = 9,
			DIALOG_MESSAGE_FOCUSIN = 10,
			DIALOG_MESSAGE_FOCUSOUT = 11,
			DIALOG_MESSAGE_ITEMFOCUSIN = 12,
			DIALOG_MESSAGE_ITEMFOCUSOUT = 13,
			DIALOG_MESSAGE_CHILDDESTROYED = 14,
			DIALOG_MESSAGE_ACTIONBUTTON = 15,
			DIALOG_MESSAGE_USER = 16,
			DIALOG_MESSAGE_ANOTHEROPENED = 17,
			DIALOG_MESSAGE_ANOTHERCLOSED = 18,
			DIALOG_MESSAGE_STATECHANGED = 19,
			DIALOG_MESSAGE_HIDE = 20,
			DIALOG_MESSAGE_MINIMIZE = 21,
			DIALOG_MESSAGE_MAXIMIZE = 22,
			DIALOG_MESSAGE_ACTIVATE = 23,
			DIALOG_MESSAGE_BEFOREDESTROY = 24,
			DIALOG_MESSAGE_PREBUTTON = 25,
			DIALOG_MESSAGE_DOCKEDEXTENT = 26,
			/// <summary>
			/// Numbering jumps from 26 to 28 here; no member has the value 27, so such a value
			/// arriving from native code would still convert to this enum but match no named case.
			/// </summary>
			DIALOG_MESSAGE_WINDOWMOVING = 28,
			DIALOG_MESSAGE_BEFOREUNDOCK = 29,
			DIALOG_MESSAGE_SCREENCHANGE = 30,
			DIALOG_MESSAGE_ATTACH = 31,
			DIALOG_MESSAGE_CREATED = 32,
			DIALOG_MESSAGE_MOTION = 33,
			DIALOG_MESSAGE_MOUSEWHEEL = 34,
		}

		/// <summary>
		/// Dock sides handed to mdlWindow_dockWindow; being int-backed, a value crosses the
		/// boundary as a plain 32-bit integer, so DOCK_BOTTOM arrives as 4.
		/// </summary>
		internal enum DOCK : int
		{
			DOCK_NOTDOCKED = 0,
			DOCK_LEFT = 1,
			DOCK_RIGHT = 2,
			DOCK_TOP = 3,
			DOCK_BOTTOM = 4,
			DOCK_NOTSHOWN = 5,
			DOCK_CENTER = 6,
		}

		/// <summary>
		/// Without a StructLayout attribute a C# struct is laid out sequentially, so the field
		/// order here defines the memory image that native code reads and writes: eighteen 4-byte
		/// fields, 72 bytes with no padding. Inserting, removing or reordering a field shifts every
		/// later offset.
		/// </summary>
		internal struct DialogMessage
		{
			/// <summary>
			/// Declared as int rather than bool so the field stays exactly four bytes wide; any
			/// flag meaning has to be read as zero versus nonzero.
			/// </summary>
			internal int msgUnderstood;
			/// <summary>
			/// The enum-typed fields keep int backing, so they occupy the same 4-byte slots as the
			/// surrounding int fields.
			/// </summary>
			internal MicrostationNativeWindow.DIALOG_MESSAGE messageType;
			internal int db;
			internal int dialogId;
			internal int userDataP;
			/// <summary>
			/// Holds a dock side as a raw int; cast it to DOCK to compare it with the named values.
			/// </summary>
			internal int dockPosition;
			internal MicrostationNativeWindow.EXTENTFLAG extentFlag;
			internal int dockExtentX;
			internal int dockExtentY;
			/// <summary>
			/// An int like msgUnderstood, which keeps the 4-byte slot pattern of the layout intact.
			/// </summary>
			internal int hookHandled;
			/// <summary>
			/// The old and new content rectangles are each stored as four ints in the order OX, OY,
			/// CX, CY, old rectangle first.
			/// </summary>
			internal int oldContentOX;
			internal int oldContentOY;
			internal int oldContentCX;
			internal int oldContentCY;
			internal int newContentOX;
			internal int newContentOY;
			internal int newContentCX;
			internal int newContentCY;
		};

		/// <summary>
		/// Four single bytes with nothing between them, 4 bytes in all. The struct is passed by
		/// reference, so native code reads the caller's copy. The fields have no named meaning in
		/// this code and are used as they stand.
		/// </summary>
		internal struct DialogHookInterests
		{
			internal byte field1;
			internal byte field2;
			internal byte field3;
			internal byte field4;
		};

		/// <summary>
		/// A delegate handed to native code becomes a function pointer that stays valid only while
		/// the delegate object is still reachable. Whoever registers a hook must therefore keep a
		/// reference to it for as long as native code may call it.
		/// </summary>
		internal delegate void SecondaryHook (ref MicrostationNativeWindow.DialogMessage dm);

		/// <summary>
		/// Tells how dockExtentX and dockExtentY in DialogMessage are to be taken; it is stored in
		/// extentFlag as a 4-byte int.
		/// </summary>
		internal enum EXTENTFLAG : int
		{
			DOCKEXTENT_DONTCARE = 0,
			DOCKEXTENT_FULLWIDTHORHEIGHT = 1,
			DOCKEXTENT_SPECIFIED = 2,
		};

		[System.Runtime.InteropServices.DllImport( "nativewindow.dll",  EntryPoint="mdlNativeWindow_setAsContent", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.Cdecl)]
		internal static extern int mdlNativeWindow_setAsContent( System.IntPtr handle, Int32 userData, System.IntPtr parent );

		/// <summary>
		/// A bool parameter is marshaled by default as a 4-byte Win32 BOOL, so true arrives as
		/// nonzero; the same default applies to the other bool parameters and bool returns below.
		/// </summary>
		[System.Runtime.InteropServices.DllImport( "nativewindow.dll",  EntryPoint="mdlNativeWindow_attachContent", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.Cdecl)]
		internal static extern int mdlNativeWindow_attachContent( System.IntPtr parent, bool a );

		/// <summary>
		/// hWnd is passed by ref, so native code sees the caller's current value and may overwrite
		/// it; the int result is handed back unchanged.
		/// </summary>
		[System.Runtime.InteropServices.DllImport( "nativewindow.dll",  EntryPoint="mdlNativeWindow_getDockableWindow", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.Cdecl)]
		internal static extern int mdlNativeWindow_getDockableWindow(ref IntPtr hWnd,int id, string title,SecondaryHook shFunc, ref DialogHookInterests interests);

		[System.Runtime.InteropServices.DllImport( "nativewindow.dll",  EntryPoint="mdlNativeWindow_getWindowHandle", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.Cdecl)]
		internal static extern IntPtr mdlNativeWindow_getWindowHandle(IntPtr Parent);

		/// <summary>
		/// The UStationLoader constructor calls this, so it runs once for each loader created; the
		/// app string is converted to ANSI for the call.
		/// </summary>
		[System.Runtime.InteropServices.DllImport( "nativewindow.dll",  EntryPoint="mdlNativeWindow_initialize", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.Cdecl)]
		internal static extern void mdlNativeWindow_initialize(string app);

		[System.Runtime.InteropServices.DllImport( "nativewindow.dll",  EntryPoint="mdlNativeWindow_onSetFocus", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.Cdecl)]
		internal static extern int mdlNativeWindow_onSetFocus(IntPtr window, System.IntPtr hOldWnd);

		[System.Runtime.InteropServices.DllImport( "nativewindow.dll",  EntryPoint="mdlNativeWindow_onMouseActivate", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.Cdecl)]
		internal static extern int mdlNativeWindow_onMouseActivate(System.IntPtr windowP, System.IntPtr nHitTest,int message);

		[System.Runtime.InteropServices.DllImport( "nativewindow.dll",  EntryPoint="mdlNativeWindow_onKillFocus", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.Cdecl)]
		internal static extern int mdlNativeWindow_onKillFocus(System.IntPtr windowP, System.IntPtr hWndGaining);

		[System.Runtime.InteropServices.DllImport( "nativewindow.dll",  EntryPoint="mdlNativeWindow_onEscapeKey", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.Cdecl)]
		internal static extern int mdlNativeWindow_onEscapeKey(System.IntPtr windowP, Int32 pMsg);

		[System.Runtime.InteropServices.DllImport( "ustation.dll",  EntryPoint="mdlWindow_setFocusable", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.Cdecl)]
		internal static extern void mdlWindow_setFocusable(IntPtr Parent, bool focusable);

		/// <summary>
		/// Unlike getDockableWindow, hWnd is an out parameter, so the caller need not set it first
		/// and C# treats it as assigned after the call. alias is marshaled as ANSI, like title.
		/// </summary>
		[System.Runtime.InteropServices.DllImport( "nativewindow.dll",  EntryPoint="mdlNativeWindow_getDockableWindow2", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.Cdecl)]
		internal static extern int mdlNativeWindow_getDockableWindow2(out IntPtr hWnd, int id, string title, SecondaryHook shFunc, ref DialogHookInterests interests, string alias, bool moveHandle);

		/// <summary>
		/// Passes shFunc and interests for an existing window; the delegate-lifetime rule noted at
		/// SecondaryHook applies here too.
		/// </summary>
		[System.Runtime.InteropServices.DllImport( "nativewindow.dll",  EntryPoint="mdlNativeWindow_setSecondaryDialogHook", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.Cdecl)]
		internal static extern int mdlNativeWindow_setSecondaryDialogHook(IntPtr windowP, SecondaryHook shFunc, ref DialogHookInterests interests);

		[System.Runtime.InteropServices.DllImport( "nativewindow.dll",  EntryPoint="mdlNativeWindow_onWindowPosChanged", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.Cdecl)]
		internal static extern int mdlNativeWindow_onWindowPosChanged(System.IntPtr window, System.IntPtr wParam, System.IntPtr lParam);

		/// <summary>
		/// UStationLoader.GetExtraZones treats any nonzero result as true and builds four extra
		/// zones, Top_2, Bottom_2, Left_2 and Right_2. A zero result makes it return null rather
		/// than an empty collection.
		/// </summary>
		[System.Runtime.InteropServices.DllImport( "nativewindow.dll",  EntryPoint="mdlNativeWindow_isTwoApplicationWindows", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.Cdecl)]
		internal static extern int mdlNativeWindow_isTwoApplicationWindows();

		[System.Runtime.InteropServices.DllImport( "nativewindow.dll",  EntryPoint="mdlNativeWindow_getMainHandle", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.Cdecl)]
		internal static extern System.IntPtr mdlNativeWindow_getMainHandle( int iScreen );

		[System.Runtime.InteropServices.DllImport( "ustation.dll",  EntryPoint="mdlWindow_extentSet", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.Cdecl)]
		internal static extern int mdlWindow_extentSet(IntPtr Parent, int Width, int Height);

		[System.Runtime.InteropServices.DllImport( "ustation.dll",  EntryPoint="mdlWindow_organizeApplicationArea", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.Cdecl)]
		internal static extern void mdlWindow_organizeApplicationArea();

		/// <summary>
		/// dock crosses as its int value, and Pri is passed through unchanged as a 32-bit integer.
		/// </summary>
		[System.Runtime.InteropServices.DllImport( "ustation.dll",  EntryPoint="mdlWindow_dockWindow", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.Cdecl)]
		internal static extern int mdlWindow_dockWindow(System.IntPtr Parent, DOCK dock, Int32 Pri);

		[System.Runtime.InteropServices.DllImport( "ustation.dll",  EntryPoint="mdlWindow_setInputFocus", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.Cdecl)]
		internal static extern int mdlWindow_setInputFocus(System.IntPtr window, bool explicitRequest, bool bypassFocusOut);

		[System.Runtime.InteropServices.DllImport( "ustation.dll",  EntryPoint="mdlDialog_setNETDockableDragging", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.Cdecl)]
		internal static extern void mdlDialog_setNETDockableDragging(bool dragging);

		[System.Runtime.InteropServices.DllImport( "ustation.dll",  EntryPoint="mdlWindow_isTopWindowMinimized", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.Cdecl)]
		internal static extern bool mdlWindow_isTopWindowMinimized(int screen);

		[System.Runtime.InteropServices.DllImport( "ustation.dll",  EntryPoint="mdlWindow_setSizeable", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.Cdecl)]
		internal static extern int mdlWindow_setSizeable(System.IntPtr window, bool sizeable);

		[System.Runtime.InteropServices.DllImport( "ustation.dll",  EntryPoint="mdlWindow_getConstrainedSize", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.Cdecl)]
		internal static extern int mdlWindow_getConstrainedSize(System.IntPtr window, Int32 proposed, Int32 percentage, bool bWidth);

		[System.Runtime.InteropServices.DllImport( "ustation.dll",  EntryPoint="mdlWindow_setNETDockableParent", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.Cdecl)]
		internal static extern int mdlWindow_setNETDockableParent(System.IntPtr window, bool value);

		[System.Runtime.InteropServices.DllImport( "ustation.dll",  EntryPoint="mdlWindow_screenNumSet", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.Cdecl)]
		internal static extern int mdlWindow_screenNumSet(System.IntPtr window, Int32 screenNum);

		/// <summary>
		/// Takes a screen number first, then a rectangle given as left, top, width and height
		/// rather than right and bottom.
		/// </summary>
		[System.Runtime.InteropServices.DllImport( "ustation.dll",  EntryPoint="mdlWindow_setDialogDockingArea", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.Cdecl)]
		internal static extern void mdlWindow_setDialogDockingArea(Int32 screenNum, Int32 left, Int32 top, Int32 width, Int32 height);
		
		[System.Runtime.InteropServices.DllImport( "ustation.dll",  EntryPoint="mdlDialog_getViewAreaBackground", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.Cdecl)]
		internal static extern System.IntPtr mdlDialog_getViewAreaBackground(Int32 screenNum);

		/// <summary>
		/// fillHandle is an IntPtr, so it keeps pointer width in both 32-bit and 64-bit processes.
		/// </summary>
		[System.Runtime.InteropServices.DllImport( "ustation.dll",  EntryPoint="mdlWin32_setDialogDockingFillHandle", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.Cdecl)]
		internal static extern void mdlWin32_setDialogDockingFillHandle(System.Int32 screenNum, IntPtr fillHandle);

		[System.Runtime.InteropServices.DllImport( "ustation.dll",  EntryPoint="mdlWindow_contentRectGetWidth", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.Cdecl)]
		internal static extern Int32 mdlWindow_contentRectGetWidth(System.IntPtr window);

		[System.Runtime.InteropServices.DllImport( "ustation.dll",  EntryPoint="mdlWindow_contentRectGetHeight", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.Cdecl)]
		internal static extern Int32 mdlWindow_contentRectGetHeight(System.IntPtr window);

		[System.Runtime.InteropServices.DllImport( "ustation.dll",  EntryPoint="mdlWindow_saveViewProportions", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.Cdecl)]
		internal static extern void mdlWindow_saveViewProportions(Int32 screenNum);

		[System.Runtime.InteropServices.DllImport( "ustation.dll",  EntryPoint="mdlWindow_arrangeViewsByProportion", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.Cdecl)]
		internal static extern void mdlWindow_arrangeViewsByProportion(Int32 screenNum);

		/// <summary>
		/// Returns a raw Int32 rather than bool, so any boolean meaning has to be applied by the
		/// caller, for example by comparing against zero.
		/// </summary>
		[System.Runtime.InteropServices.DllImport( "ustation.dll",  EntryPoint="mdlWindow_getArrangeViewsAfterDocking", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.Cdecl)]
		internal static extern Int32 mdlWindow_getArrangeViewsAfterDocking();

		[System.Runtime.InteropServices.DllImport( "ustation.dll",  EntryPoint="mdlDialog_synchCurrentFocusIcon", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.Cdecl)]
		internal static extern void mdlDialog_synchCurrentFocusIcon();

		[System.Runtime.InteropServices.DllImport( "ustation.dll",  EntryPoint="mdlWindow_justSetInputFocus", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.Cdecl)]
		internal static extern void mdlWindow_justSetInputFocus(System.IntPtr guiWindow);

		/// <summary>
		/// Declared with a bool return, so the 4-byte native result is read as false only when it
		/// is zero.
		/// </summary>
		[System.Runtime.InteropServices.DllImport( "ustation.dll",  EntryPoint="mdlWindow_isDwmCompositionEnabled", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.Cdecl)]
		internal static extern bool mdlWindow_isDwmCompositionEnabled();
		
		[System.Runtime.InteropServices.DllImport( "ustation.dll",  EntryPoint="mdlDialog_setFocusToHome", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.Cdecl)]
		internal static extern void mdlDialog_setFocusToHome();

		[System.Runtime.InteropServices.DllImport( "ustation.dll",  EntryPoint="mdlDialog_canExpandCollapsedDialogs", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.Cdecl)]
		internal static extern bool mdlDialog_canExpandCollapsedDialogs();

		[System.Runtime.InteropServices.DllImport( "ustation.dll",  EntryPoint="mdlDialog_getProductColorScheme", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.Cdecl)]
		internal static extern Int32 mdlDialog_getProductColorScheme();

		[System.Runtime.InteropServices.DllImport( "ustation.dll",  EntryPoint="mdlWindow_removeFocus", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.Cdecl)]
		internal static extern bool mdlWindow_removeFocus(System.IntPtr guiWindow, bool bypass);
		
		/// <summary>
		/// hWnd is passed as an IntPtr, which is pointer-sized in both 32-bit and 64-bit processes.
		/// </summary>
		[System.Runtime.InteropServices.DllImport( "ustation.dll",  EntryPoint="mdlWin32_removeCloseMenuEntry", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.Cdecl)]
		internal static extern void mdlWin32_removeCloseMenuEntry(System.IntPtr hWnd);
	}
}
