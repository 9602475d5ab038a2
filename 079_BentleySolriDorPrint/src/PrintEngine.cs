/*
 * Wraps one natively allocated print engine for managed callers: the constructor creates it, Close
 * frees it, and NativePrintEngine exposes its address. Every Print and Preview overload fills in
 * mode-specific defaults and passes everything to one Process call. Progress is kept in the shared
 * status field, which InvokeStatusEvent sends to OnStatus subscribers. InvokePreviewGraphicsEvent
 * forwards preview bytes to OnPreviewGraphics subscribers. Before a definition is processed, the
 * global engine and the print handler are called in a fixed order. UnlockGlobalPrintEngine later
 * clears the global state and releases the monitor held on this instance.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Bentley.Geometry;
using Bentley.MicroStation.Print;
using Bentley.Print;
using Microsoft.VisualC;

namespace Bentley.SolriDor.Print
	{
	public unsafe sealed partial class PrintEngine : MarshalByRefObject, IInternalPrintEngine
		{
		/// <summary>
		/// Native engine owned by this instance from construction until Close, which frees it and
		/// sets it to null.
		/// </summary>
		private Ustn.Plot.PrintEngine* m_printEngine;
		private IInternalPrintHandler m_printHandler;
		/// <summary>
		/// Shared by the Status property and InvokeStatusEvent; UnlockGlobalPrintEngine and Close
		/// reset it to null.
		/// </summary>
		private OperationStatus m_status;
		private string m_printDefinitionName;
		private string m_printDefinitionFullName;
		private string m_printDefinitionKey;
		private OperationStatusDelegate m_onStatus;
		private PreviewGraphicsDelegate m_onPreviewGraphics;
		
		public event OperationStatusDelegate OnStatus
			{
			add
				{
				m_onStatus = (OperationStatusDelegate) System.Delegate.Combine (m_onStatus, value);
				}
			remove
				{
				m_onStatus = (OperationStatusDelegate) System.Delegate.Remove (m_onStatus, value);
				}
			}
		
		public event PreviewGraphicsDelegate OnPreviewGraphics
			{
			add
				{
				m_onPreviewGraphics = (PreviewGraphicsDelegate) System.Delegate.Combine (m_onPreviewGraphics, value);
				}
			remove
				{
				m_onPreviewGraphics = (PreviewGraphicsDelegate) System.Delegate.Remove (m_onPreviewGraphics, value);
				}
			}

		public OperationStatus Status
			{
			get
				{
				return m_status;
				}
			set
				{
				m_status = value;
				}
		}

		public string PrintDefinitionName
			{
			get
				{
				return m_printDefinitionName;
				}
			}

		public string PrintDefinitionFullName
			{
			get
				{
				return m_printDefinitionFullName;
				}
			}

		public string PrintDefinitionKey
			{
			get
				{
				return m_printDefinitionKey;
				}
			}

		/// <summary>
		/// Monitor.Exit throws SynchronizationLockException unless the calling thread holds the
		/// lock on this instance, so the matching Monitor.Enter must come first on the same thread.
		/// </summary>
		private void UnlockGlobalPrintEngine ()
			{
			Ustn.Plot.GlobalPrintEngine.Engine = null;
			Ustn.Plot.GlobalPrintEngine.IsLocked = false;
			m_status = null;
			System.Threading.Monitor.Exit (this);
			}

		[ return : MarshalAs (UnmanagedType.U1) ]
		private bool BeginDefinitionProcessing ()
			{
			PrintLogger.Trace ("PrintEngine.BeginDefinitionProcessing");

			// The steps run in order and stop at the first failure: a nonzero abort result, a
			// rejected pre-hook or a nonzero BeginPrint each return false before any later step
			// runs.
			if (0 != Ustn.Plot.GlobalPrintEngine.SolriDorAbortPrint ())
				return false;

			if (!m_printHandler.PreDriverBeginPrint ())
				return false;

			if (0 != Ustn.Plot.GlobalPrintEngine.BeginPrint ())
				return false;

			// Once the global BeginPrint has succeeded, the handler's post-driver hook alone
			// decides the result.
			return m_printHandler.PostDriverBeginPrint ();
			}

		public PrintEngine ()
			{
			m_printEngine = Ustn.Plot.PrintEngine.Create();
			}

		public void InvokeStatusEvent ()
			{
			// Copying the delegate to a local keeps the null check and the call on the same value,
			// even if a handler is removed in between.
			OperationStatusDelegate onStatus = m_onStatus;
			if (null != onStatus)
				onStatus (m_status);
			}
		
		public void InvokePreviewGraphicsEvent (System.Byte[] graphics)
			{
			PreviewGraphicsDelegate onPreviewGraphics = m_onPreviewGraphics;
			if (null != onPreviewGraphics)
				onPreviewGraphics (graphics);
			}

		[ return : MarshalAs (UnmanagedType.U1) ]
		public bool Print (
			IPrinter printer, 
			[ MarshalAs (UnmanagedType.U1) ] bool isPrinterReadOnly,
			IPrintDefinition printDefinition,
			[ MarshalAs (UnmanagedType.U1) ] bool isPrintDefinitionReadOnly,
			PrintSetItemSurrogate printSetSurrogate,
			PrintSetItemSurrogate printDefinitionSurrogate,
			string outputHfs,
			[ MarshalAs (UnmanagedType.U1) ] bool isPartOfPrintSet,
			int timeoutSec,
			int numCopies
			)
			{
			// A print is unscaled and unshifted: a ratio of (1, 1) and an offset of (0, 0).
			DPoint2d scaleRatio = new DPoint2d(1.0, 1.0);
			DPoint2d offset = new DPoint2d(0, 0);

			bool isGeometryOutput;
			return Process(
				false, // Not in PREVIEW mode
				printDefinition, 
				isPrintDefinitionReadOnly, 
				printSetSurrogate,
				printDefinitionSurrogate,
				printer, 
				isPrinterReadOnly, 
				outputHfs,
				isPartOfPrintSet,
				timeoutSec,
				numCopies,
				IntPtr.Zero, // does not apply when not in PREVIEW mode
				scaleRatio,
				offset,
				out isGeometryOutput);
			}

		[ return : MarshalAs (UnmanagedType.U1) ]
		public bool Print (
			IPrinter printer, 
			IPrintDefinition printDefinition,
			PrintSetItemSurrogate printSetSurrogate,
			PrintSetItemSurrogate printDefinitionSurrogate,
			string outputHfs,
			[ MarshalAs (UnmanagedType.U1) ] bool isPartOfPrintSet,
			int timeoutSec,
			int numCopies
			)
			{
			DPoint2d scaleRatio = new DPoint2d(1.0, 1.0);
			DPoint2d offset = new DPoint2d(0, 0);

			bool isGeometryOutput;
			// Unlike the overload above, this one passes true for both the definition and the
			// printer read-only flags.
			return Process(
				false, // Not in PREVIEW mode
				printDefinition, 
				true, 
				printSetSurrogate,
				printDefinitionSurrogate,
				printer, 
				true, 
				outputHfs,
				isPartOfPrintSet,
				timeoutSec,
				numCopies,
				IntPtr.Zero, // does not apply when not in PREVIEW mode
				scaleRatio,
				offset,
				out isGeometryOutput);
			}

		[ return : MarshalAs (UnmanagedType.U1) ]
		public bool Preview (
			IntPtr previewDriver,
			IPrintDefinition printDefinition,
			PrintSetItemSurrogate printSetSurrogate,
			PrintSetItemSurrogate printDefinitionSurrogate,
			DPoint2d scaleRatio, 
			int timeoutSec,
		    out bool wasGeometryOutput)
			{
			DPoint2d offset = new DPoint2d(0, 0);

			// The printer comes from the definition's print set, so printDefinition and its
			// PrintSet must not be null. The output path is null and the copy count is fixed at 1.
			return Process(
				true, // IN preview mode
				printDefinition, 
				true, 
				printSetSurrogate,
				printDefinitionSurrogate,
                printDefinition.PrintSet.Printer, 
				true, 
				null, // does not apply when not PRINTING
				false, // does not apply when not PRINTING
				timeoutSec,
				1, // does not apply when not PRINTING
				previewDriver,
				scaleRatio,
				offset, 
				out wasGeometryOutput);
			}

		[ return : MarshalAs (UnmanagedType.U1) ]
		public bool Preview(
			IPrinter printer, 
			[ MarshalAs (UnmanagedType.U1) ] bool isPrinterReadOnly,
			IPrintDefinition printDefinition,
			[ MarshalAs (UnmanagedType.U1) ] bool isPrintDefinitionReadOnly,
			PrintSetItemSurrogate printSetSurrogate,
			PrintSetItemSurrogate printDefinitionSurrogate,
			DPoint2d scaleRatio,
			DPoint2d offset, 
			int timeoutSec)
			{
			bool isGeometryOutput;

			// No preview driver is passed here (IntPtr.Zero), while the caller supplies the
			// offset, unlike the other Preview overload.
			return Process(
				true, // IN preview mode
				printDefinition, 
				isPrintDefinitionReadOnly, 
				printSetSurrogate,
				printDefinitionSurrogate,
				printer, 
				isPrinterReadOnly, 
				null, // does not apply when not PRINTING
				false, // does not apply when not PRINTING
				timeoutSec,
				1, // does not apply when not PRINTING
				IntPtr.Zero,
				scaleRatio,
				offset, 
				out isGeometryOutput);
			}

		public void Cancel ()
			{
			PrintLogger.Trace ("PrintEngine.Cancel");

			// The abort request goes to the global engine for this native engine first; then the
			// current handler, if there is one, is cancelled. It is copied to a local so a
			// concurrent Close cannot null it between the check and the call.
			Ustn.Plot.GlobalPrintEngine.RequestAbort (m_printEngine);

			IInternalPrintHandler printHandler = m_printHandler;
			if (null != printHandler)
				printHandler.Cancel ();
			}

		public void Close ()
			{
			if (m_printEngine != null)
				{
				Ustn.Plot.PrintEngine* printEngine = m_printEngine;
				// Free runs before Delete, and the pointer is then set to null, so a second Close
				// skips the native calls.
				printEngine->Free ();
				Ustn.Plot.PrintEngine.Delete (printEngine);
				m_printEngine = null;
				}

			m_printHandler = null;
			m_status = null;
			}

		public IntPtr NativePrintEngine
			{
			get
				{
				// After Close this returns IntPtr.Zero, because the pointer has been set to null.
				return new IntPtr (m_printEngine);
				}
			}
		}
	}
