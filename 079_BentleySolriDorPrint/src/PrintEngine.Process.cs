using System;
using System.Runtime.InteropServices;
using Bentley.Geometry;
using Bentley.MicroStation.Print;
using Bentley.Print;

namespace Bentley.SolriDor.Print
	{
	public unsafe sealed partial class PrintEngine
		{
		// The engine that holds the global print engine, so a cancel from any thread reaches its handler.
		private static PrintEngine s_activeEngine;

		/// <summary>
		/// Cancels the print that currently holds the global print engine, if any.
		/// </summary>
		public static void CancelGlobal ()
			{
			PrintLogger.Trace ("PrintEngine.CancelGlobal");

			PrintEngine activeEngine = s_activeEngine;
			if (null != activeEngine)
				activeEngine.Cancel ();
			}

		private void SetStatus (string statusText, int percentComplete)
			{
			OperationStatus status = new OperationStatus ();
			status.StatusText = statusText;
			status.PercentComplete = percentComplete;
			m_status = status;
			InvokeStatusEvent ();
			}

		/// <summary>
		/// Prints or previews one definition: takes the global print engine, runs the definition's print
		/// handler through the driver's begin and end, and hands a preview its graphics.
		/// </summary>
		[ return : MarshalAs (UnmanagedType.U1) ]
		private bool Process (
			[ MarshalAs (UnmanagedType.U1) ] bool isPreview,
			IPrintDefinition printDefinition,
			[ MarshalAs (UnmanagedType.U1) ] bool isPrintDefinitionReadOnly,
			PrintSetItemSurrogate printSetSurrogate,
			PrintSetItemSurrogate printDefinitionSurrogate,
			IPrinter printer,
			[ MarshalAs (UnmanagedType.U1) ] bool isPrinterReadOnly,
			string outputHfs,
			[ MarshalAs (UnmanagedType.U1) ] bool isPartOfPrintSet,
			int timeoutSec,
			int numCopies,
			IntPtr previewDriver,
			DPoint2d scaleRatio,
			DPoint2d offset,
			out bool isGeometryOutput)
			{
			PrintLogger.Trace ("PrintEngine.Process");
			isGeometryOutput = false;

			if (null == printDefinition || null == m_printEngine)
				return false;

			System.Threading.Monitor.Enter (this);
			if (Ustn.Plot.GlobalPrintEngine.IsLocked)
				{
				System.Threading.Monitor.Exit (this);
				return false;
				}
			Ustn.Plot.GlobalPrintEngine.IsLocked = true;
			Ustn.Plot.GlobalPrintEngine.Engine = m_printEngine;
			s_activeEngine = this;

			bool isSuccess = false;
			try
				{
				m_printDefinitionName = printDefinition.Name;
				m_printDefinitionFullName = printDefinition.GetFullName ("\\");
				m_printDefinitionKey = printDefinition.Key.ToString ();

				if (!isPreview)
					{
					// The printer's driver names the file of a definition printed as part of a set.
					IInternalPrinterDriver printerDriver = printer as IInternalPrinterDriver;
					if (null != printerDriver)
						outputHfs = printerDriver.PrePrintSetDefinition (isPartOfPrintSet, outputHfs);
					if (string.IsNullOrEmpty (outputHfs))
						{
						SetStatus (m_printDefinitionName, 0);
						return false;
						}
					}
				m_printEngine->SetJob (isPreview ? null : outputHfs, isPreview, numCopies);

				m_printHandler = new CadPrintHandler ();
				if (!m_printHandler.InitializePrintHandler (this, printDefinition, isPrintDefinitionReadOnly, scaleRatio))
					return false;

				SetStatus (m_printDefinitionName, 0);
				DateTime deadline = DateTime.Now.AddSeconds (timeoutSec > 0 ? timeoutSec : int.MaxValue / 2);

				if (!BeginDefinitionProcessing ())
					return false;

				bool isPrinted = DateTime.Now < deadline && m_printHandler.Print () && m_printHandler.PreDriverEndPrint ();
				bool isEnded = 0 == Ustn.Plot.GlobalPrintEngine.EndPrint ();
				if (!isPrinted || !isEnded || !m_printHandler.PostDriverEndPrint ())
					return false;

				isSuccess = m_printHandler.PrintComplete ();
				if (isSuccess && isPreview)
					{
					isGeometryOutput = m_printEngine->PageCount > 0;
					InvokePreviewGraphicsEvent (m_printEngine->GetPlotBytes ());
					}
				if (isSuccess)
					SetStatus (m_printDefinitionName, 100);
				return isSuccess;
				}
			finally
				{
				if (null != m_printHandler)
					m_printHandler.ClosePrintHandler ();
				m_printHandler = null;
				s_activeEngine = null;
				UnlockGlobalPrintEngine ();
				}
			}
		}
	}
