using System;
using System.Runtime.InteropServices;
using System.Drawing;
using Bentley.MicroStation.InteropServices.DialogManagerApiTypes;

namespace DialogManager
{
	public partial class DockingControl
	{
		// Native dialog messages the child dialog hook handles
		const int DialogMessageDestroy = 2;
		const int DialogMessageHide = 20;

		/// <summary>
		/// Makes the native dialog a child of this control again, shown at the current scroll origin, with
		/// ChildDialogHook as its managed hook.
		/// </summary>
		unsafe void Reparent()
		{
			if (null == m_dbP)
				return;
			Point origin = AutoScrollPosition;
			mdlDialog_reparentManaged(m_dbP, Handle.ToPointer(), null, m_hookProc, true, origin.X, origin.Y);
			m_bParented = true;
		}

		/// <summary>
		/// Messages of the native dialog, a host dialog message block: the understood flag, then the message type.
		/// A dialog destroyed from its own menu must not be closed again through the command queue; a hide asked
		/// by native code hides the form, except while Unparent hides the dialog itself.
		/// </summary>
		unsafe void ChildDialogHook(void * pMessage)
		{
			int* dmP = (int*)pMessage;
			if (null == dmP)
				return;
			switch (dmP[1])
			{
			case DialogMessageDestroy:
				m_menuClosed = true;
				dmP[0] = 1;
				break;

			case DialogMessageHide:
				if (!m_ignoreHide)
				{
					System.Windows.Forms.Form aForm = FindForm();
					if (null != aForm)
						aForm.Hide();
				}
				dmP[0] = 1;
				break;
			}
		}

		[DllImport("ustation.dll",CallingConvention=CallingConvention.Cdecl)]
		unsafe static extern void mdlDialog_unparentManaged (guidialog* dbP);
		[DllImport("ustation.dll",CallingConvention=CallingConvention.Cdecl)]
		unsafe static extern int mdlWindow_extentSet (mswindow* windowP, int width, int height);
		[DllImport("ustation.dll",CallingConvention=CallingConvention.Cdecl)]
		unsafe static extern int mdlWindow_isValidUstnWindow (mswindow* windowP);
		[DllImport("ustation.dll",CallingConvention=CallingConvention.Cdecl)]
		static extern int mdlWindow_getCloseReasonCode ();
		[DllImport("ustation.dll",CallingConvention=CallingConvention.Cdecl)]
		unsafe static extern void mdlDialog_closeCommandQueue (guidialog* dbP);
		[DllImport("ustation.dll",CallingConvention=CallingConvention.Cdecl)]
		unsafe static extern int mdlWindow_setInputFocus (mswindow* windowP, int explicitRequest, int bypassFocusOut);
		[DllImport("ustation.dll",CallingConvention=CallingConvention.Cdecl)]
		unsafe static extern mswindow* mdlWindow_getInputFocus ();
		[DllImport("ustation.dll",CallingConvention=CallingConvention.Cdecl)]
		unsafe static extern int mdlWindow_removeFocus (mswindow* windowP, int bypass);
		[DllImport("ustation.dll",CallingConvention=CallingConvention.Cdecl)]
		unsafe static extern void mdlDialog_sendDockingStateMessage (guidialog* dbP, tagDOCKINGSTATE state);
		[DllImport("ustation.dll",CallingConvention=CallingConvention.Cdecl)]
		unsafe static extern void mdlDialog_setNETDocked (guidialog* dbP, int docked);
		[DllImport("ustation.dll",CallingConvention=CallingConvention.Cdecl)]
		unsafe static extern void mdlDialog_sendAutoHideStateMessage (guidialog* dbP, tagAUTOHIDESTATE state, int changed);
		[DllImport("ustation.dll",CallingConvention=CallingConvention.Cdecl)]
		unsafe static extern void mdlDialog_setAutoHideState (guidialog* dbP, tagAUTOHIDESTATE state);
		[DllImport("ustation.dll",CallingConvention=CallingConvention.Cdecl)]
		static extern int mdlWindow_microStationHasFocus ();
		[DllImport("ustation.dll",CallingConvention=CallingConvention.Cdecl)]
		static extern int mdlWindow_nativeChildHasFocus ();
		[DllImport("ustation.dll",CallingConvention=CallingConvention.Cdecl)]
		unsafe static extern int mdlDialog_isPopupAllowedToClose (guidialog* dbP);
	}
}
