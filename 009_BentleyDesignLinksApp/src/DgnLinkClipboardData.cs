using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Bentley.Windowing;
using Bentley.UI;

using Bentley.MicroStation;

using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;
using Bentley.ECObjects.XML;

using ECX=Bentley.ECObjects.XML;

namespace Bentley.DesignLinksApp
	{
	/// <summary>
	/// Clipboard payload noting whether the link came from this session and which drop effect was
	/// asked for, so a paste can tell copy from move.
	/// </summary>
	internal class DgnLinkClipboardData
		{
		/// <summary>
		/// The bool is marshalled as one byte so it matches a native single-byte bool.
		/// </summary>
		public DgnLinkClipboardData ([MarshalAs (UnmanagedType.U1)] bool dataFromThisSessionIn, uint guiDropEffectIn)
			{
			dataFromThisSession		= dataFromThisSessionIn;
			guiDropEffect			= guiDropEffectIn;
			}

		/// <summary>Contains true if the clipboard data was created from a link defined in this session (both managed/non-managed), false otherwise.</summary>
		public Boolean			dataFromThisSession;
		/// <summary>gui's DROPEFFECT_COPY/DROPEFFECT_MOVE.</summary>
		public uint				guiDropEffect;
		}
	}
