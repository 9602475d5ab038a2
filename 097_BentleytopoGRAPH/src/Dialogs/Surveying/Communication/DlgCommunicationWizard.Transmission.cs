/*
 * Sends coordinate data from the communication wizard to the selected data collector over a serial
 * port and handles what the collector sends back during the transfer. StartTransmission opens the
 * port, resets the shared counters and hands off to a model-specific start routine.
 * CommChar_Transmission reads incoming characters and routes them to the matching protocol
 * handler; for XON/XOFF models it pauses and restarts send timers. The timers these routines drive
 * are built by CreateTransmissionTimers. Stopping disables the timers, sends an end byte and
 * leaves closing the port to a delayed timer that also resets the wizard buttons.
 */
using System;
using System.Collections.ObjectModel;
using System.IO.Ports;
using System.Windows.Forms;
using Bentley.topoGRAPH.Dialogs.DlgBasic;
using SysaNix;
using TortaTix.Surveying.Coordinates;
using Timer = System.Timers.Timer;

namespace Bentley.topoGRAPH.Dialogs.Surveying.Communication
{
	public partial class DlgCommunicationWizard : DlgParent
	{
		private void StartTransmission()
		{
			// The port is opened only if it is not already open; if opening fails, nothing is
			// reset and no transmission starts.
			if (!commManager.commPort.IsOpen && !commManager.OpenPort())
			{
				return;
			}
			// The phase, NAK count and record count start at zero, so a new run does not carry
			// counts over from an earlier run.
			ma_nOperacaoFase = 0;
			ma_nCountNAK = 0;
			ma_nCountReg = 0;
			// XON/XOFF models get software flow control on the port before dispatch, matching the
			// XOFF/XON character handling in CommChar_Transmission.
			if (GroupXON_XOFF())
			{
				commManager.commPort.Handshake = Handshake.XOnXOff;
			}
			if (selectedModel == DataColectorModel.PSION)
			{
				StartTransmissionPSION();
				return;
			}
			// The first matching branch wins, so NikonDllModel and every later test see only
			// models not listed here.
			if (selectedModel == DataColectorModel.GTS210 || selectedModel == DataColectorModel.GTS220 || selectedModel == DataColectorModel.GTS310 || selectedModel == DataColectorModel.NTS325 || selectedModel == DataColectorModel.NTS355R || selectedModel == DataColectorModel.NTS300R || selectedModel == DataColectorModel.CTS3000 || selectedModel == DataColectorModel.GD5 || selectedModel == DataColectorModel.KOLIDA405R || selectedModel == DataColectorModel.GEODETIC_G2)
			{
				StartTransmissionGts220();
				return;
			}
			if (NikonDllModel())
			{
				TransmiteCoordenadasNikonDLL();
				return;
			}
			if (selectedModel == DataColectorModel.LEICA || selectedModel == DataColectorModel.SANDING_755R || selectedModel == DataColectorModel.GEOMAX_ZOOM2030)
			{
				StartTransmissionLeica();
				return;
			}
			if (selectedModel == DataColectorModel.S600 || selectedModel == DataColectorModel.S500 || selectedModel == DataColectorModel.C100)
			{
				StartTransmissionGeodimeter();
				return;
			}
			if (selectedModel == DataColectorModel.GTS600)
			{
				StartTransmissionGts600();
				return;
			}
			if (selectedModel == DataColectorModel.SOUTH_NTS352R)
			{
				StartTransmissionSouth_NTS352R();
				return;
			}
			if (selectedModel == DataColectorModel.DTM330 || selectedModel == DataColectorModel.DTM510)
			{
				StartTransmissionNikon_RAWV200();
				return;
			}
			if (selectedModel == DataColectorModel.DTM300)
			{
				// The DTM300 receive buffer is emptied before starting, because
				// CommChar_Transmission appends to it until a newline.
				ma_oszBuffRec = "";
				StartTransmissionNikon_DTM300();
				return;
			}
			if (selectedModel == DataColectorModel.KOLIDA442R || selectedModel == DataColectorModel.KOLIDA445)
			{
				StartTransmissionKolida();
				return;
			}
			if (selectedModel == DataColectorModel.CST205)
			{
				StartTransmissionNikon_CST205();
				return;
			}
			// The XON/XOFF group is tested last; a model that matches no branch returns without
			// starting anything.
			if (GroupXON_XOFF())
			{
				if (selectedModel == DataColectorModel.SOKKIA || selectedModel == DataColectorModel.SOKKIA_SETK)
				{
					StartTransmissionSokkia();
					return;
				}
				if (selectedModel == DataColectorModel.T3305DR)
				{
					StartTransmissionT3305DR();
					return;
				}
				if (selectedModel == DataColectorModel.FOIF || selectedModel == DataColectorModel.FOIF650 || selectedModel == DataColectorModel.FOIF670680)
				{
					StartTransmissionFOIF_XonXoff();
					return;
				}
				if (selectedModel == DataColectorModel.R300 || selectedModel == DataColectorModel.R400 || selectedModel == DataColectorModel.R100 || selectedModel == DataColectorModel.PCS300)
				{
					StartTransmissionPENTAX_XonXoff();
					return;
				}
				if (selectedModel == DataColectorModel.DTM302 || selectedModel == DataColectorModel.DTM362)
				{
					StartTransmissionNIKON_XonXoff();
					return;
				}
				if (selectedModel == DataColectorModel.RUIDE_RTS_825R)
				{
					StartTransmissionRUIDE_RTS_825R();
				}
			}
		}

		private void radioCoordinateTransCheckedChanged(object sender, EventArgs e)
		{
			// Rebuilds the point file list whenever the coordinate transmission option changes.
			FillListViewPointFile(listViewPointFiles);
		}

		private void PointFilesTransmissionSelectedIndexChanged(object sender, EventArgs e)
		{
			// For these models the selected file's coordinates are checked against a fixed limit,
			// and a failed check keeps Next disabled.
			if (selectedModel == DataColectorModel.FOIF || selectedModel == DataColectorModel.FOIF650 || selectedModel == DataColectorModel.PCS300 || selectedModel == DataColectorModel.R100 || selectedModel == DataColectorModel.DTM302 || selectedModel == DataColectorModel.DTM362 || selectedModel == DataColectorModel.PCS300 || selectedModel == DataColectorModel.R100)
			{
				if (!VerificaLimitesCoordenadas())
				{
					buttonNext.Invoke(new EventHandler(delegate
					{
						buttonNext.Enabled = false;
					}));
					return;
				}
			}
			ListView.SelectedListViewItemCollection fileItems = listViewPointFiles.SelectedItems;
			// Next is enabled only while at least one point file is selected.
			buttonNext.Invoke(new EventHandler(delegate
			{
				buttonNext.Enabled = (fileItems.Count > 0);
			}));
		}

		private void JobNameSelectedIndexChanged(object sender, EventArgs e)
		{
			ListView.SelectedListViewItemCollection jobItems = listViewJobName.SelectedItems;
			ListView.SelectedListViewItemCollection fileItems = listViewPointFiles.SelectedItems;
			buttonNext.Invoke(new EventHandler(delegate
			{
				// Next needs both a job name and a point file selected.
				buttonNext.Enabled = (fileItems.Count > 0 && jobItems.Count > 0);
			}));
		}

		private void CommChar_Transmission(object sender, SerialDataReceivedEventArgs e)
		{
			// Leica-family models read the port in their own handler, so no characters are
			// consumed here for them.
			if (selectedModel == DataColectorModel.LEICA || selectedModel == DataColectorModel.SANDING_755R || selectedModel == DataColectorModel.GEOMAX_ZOOM2030)
			{
				CommCharLeicaTransmission();
				return;
			}
			// ReadExisting drains everything buffered so far; the characters are then handled one
			// at a time in arrival order.
			string received = commManager.commPort.ReadExisting();
			foreach (char character in received)
			{
				if (selectedModel != DataColectorModel.LEICA && selectedModel != DataColectorModel.SANDING_755R && selectedModel != DataColectorModel.GEOMAX_ZOOM2030)
				{
					if (selectedModel == DataColectorModel.PSION)
					{
						// The PSION handler gets the full received string once, and the loop ends.
						ProtocoloPsion(received);
						break;
					}
					else if (selectedModel == DataColectorModel.S600 || selectedModel == DataColectorModel.S500 || selectedModel == DataColectorModel.C100)
					{
						// While the geodimeter connection is being tested, any data only marks it
						// as received, and the rest of this chunk is discarded.
						if (ma_nOperacao == ColectorOperation.TESTANDO_GEO)
						{
							ma_bReceived = true;
							break;
						}
						// Characters that arrive before ma_bIniciou is set are dropped.
						if (ma_bIniciou)
						{
							TransmissionProtocolGeodimeter(character);
						}
					}
					else if (selectedModel == DataColectorModel.GTS220 || selectedModel == DataColectorModel.GTS210 || selectedModel == DataColectorModel.GTS310 || selectedModel == DataColectorModel.NTS325 || selectedModel == DataColectorModel.NTS355R || selectedModel == DataColectorModel.NTS300R || selectedModel == DataColectorModel.CTS3000 || selectedModel == DataColectorModel.GD5)
					{
						TransmissionProtocolGts220(character);
					}
					else if (selectedModel != DataColectorModel.S600 && selectedModel != DataColectorModel.S500 && selectedModel != DataColectorModel.C100)
					{
						if (selectedModel == DataColectorModel.GTS600)
						{
							TransmissionProtocolGts600(character);
						}
						else if (selectedModel == DataColectorModel.KOLIDA445)
						{
							TransmissionProtocolKOLIDA445(character);
						}
						else if (selectedModel == DataColectorModel.DTM300)
						{
							// DTM300 collects characters into ma_oszBuffRec and passes a complete
							// line to TransmissionProtocolDTM300 at each newline; the newline
							// itself is not stored.
							if (character == '\n')
							{
								TransmissionProtocolDTM300();
							}
							else
							{
								ma_oszBuffRec += character;
							}
						}
						else if (selectedModel == DataColectorModel.CST205)
						{
							TransmissionProtocoloCST205(character);
						}
						else if (GroupXON_XOFF())
						{
							// The generic XON/XOFF send timer is the default; T3305DR and Sokkia
							// models swap in their own timer.
							Timer timer = GENERICA_XONXOFF_SEND_TIMER;
							if (selectedModel == DataColectorModel.T3305DR)
							{
								timer = T3305DR_SEND_TIMER;
							}
							else if (selectedModel == DataColectorModel.SOKKIA || selectedModel == DataColectorModel.SOKKIA_SETK)
							{
								timer = SOKKIA_SEND_TIMER;
							}
							if (character == '\u0013')
							{
								timer.Enabled = false;
								if (!ma_bISOFF)
								{
									commManager.SetXOFF();
									ma_bISOFF = true;
								}
							}
							else if (character == '\u0011')
							{
								if (ma_bISOFF)
								{
									commManager.SetXON();
									ma_bISOFF = false;
								}
								if (selectedModel == DataColectorModel.T3305DR)
								{
									SetT3305DR_SEND_TIMER(10);
								}
								else if (selectedModel == DataColectorModel.SOKKIA || selectedModel == DataColectorModel.SOKKIA_SETK)
								{
									SetSOKKIA_SEND_TIMER(10);
								}
								else
								{
									// XON/XOFF models other than T3305DR and Sokkia restart the
									// generic send timer that was stopped on XOFF.
									SetGENERICA_XONXOFF_SEND_TIMER(10);
								}
							}
						}
					}
				}
			}
		}

		private void PutTransmissionWaitMessage()
		{
			// colectorsNames is indexed by the numeric value of selectedModel, so it needs an
			// entry for each enum value in enum order.
			string text = string.Format("{0} {1}", CommunicationStringTable.WaitingConnectionWith, colectorsNames[(int)selectedModel]);
			if (selectedModel == DataColectorModel.S600 || selectedModel == DataColectorModel.S500 || selectedModel == DataColectorModel.C100 || selectedModel == DataColectorModel.LEICA || selectedModel == DataColectorModel.SANDING_755R || selectedModel == DataColectorModel.GEOMAX_ZOOM2030)
			{
				WriteTransmissionMessage(labelTransmissionMessage, text);
				return;
			}
			WriteTransmissionMessage(labelTransmissionMessage, text);
		}

		private void DefineCoordsLimit()
		{
			// Models not listed in any branch keep their previous coordsLimitValue. For example,
			// with GTS210 the limit is 999999.9995, so a point with X = 999999.999 passes
			// CheckCoordinatesValues and X = 999999.9995 fails.
			if (selectedModel == DataColectorModel.GTS210 || selectedModel == DataColectorModel.NTS300R)
			{
				coordsLimitValue = 999999.9995;
				return;
			}
			if (selectedModel == DataColectorModel.GTS220 || selectedModel == DataColectorModel.GTS310 || selectedModel == DataColectorModel.NTS325 || selectedModel == DataColectorModel.NTS355R || selectedModel == DataColectorModel.CTS3000 || selectedModel == DataColectorModel.KOLIDA405R || selectedModel == DataColectorModel.GEODETIC_G2 || selectedModel == DataColectorModel.GD5 || selectedModel == DataColectorModel.DTM300)
			{
				coordsLimitValue = 9999999.9995;
				return;
			}
			if (selectedModel == DataColectorModel.FOIF || selectedModel == DataColectorModel.FOIF650 || selectedModel == DataColectorModel.PCS300 || selectedModel == DataColectorModel.R100)
			{
				coordsLimitValue = 1000000.0;
				return;
			}
			if (selectedModel == DataColectorModel.DTM302 || selectedModel == DataColectorModel.DTM362)
			{
				coordsLimitValue = 10000000.0;
				return;
			}
			if (NikonDllModel())
			{
				// Among the Nikon DLL models, only DTM400 gets the six-digit limit; the others get
				// 9999999.9995.
				coordsLimitValue = ((selectedModel == DataColectorModel.DTM400) ? 999999.9995 : 9999999.9995);
			}
		}

		private bool CheckCoordinatesValues()
		{
			// PositiveInfinity means no limit, and every document passes.
			if (coordsLimitValue != double.PositiveInfinity)
			{
				Collection<CPCoordinate> coordinatePoints = coordinateDoc.CoordinatePoints;
				for (int i = 0; i < coordinatePoints.Count; i++)
				{
					CPCoordinate coordinate = coordinatePoints[i];
					// X fails when it reaches the limit, while Y fails only when it exceeds it.
					// With a limit of 1000000.0, Y = 1000000.0 passes and X = 1000000.0 fails.
					if (coordinate.Point.X >= coordsLimitValue || coordinate.Point.Y > coordsLimitValue)
					{
						return false;
					}
				}
			}
			return true;
		}

		private bool VerificaLimitesCoordenadas()
		{
			// Loads the selected file into coordinateDoc; if loading fails, the method returns
			// false without showing a message.
			if (!GetPointDocument(listViewPointFiles))
			{
				return false;
			}
			bool result = true;
			double limit = -1.0;
			if (selectedModel == DataColectorModel.FOIF || selectedModel == DataColectorModel.FOIF650 || selectedModel == DataColectorModel.PCS300 || selectedModel == DataColectorModel.R100)
			{
				limit = 1000000.0;
			}
			else if (selectedModel == DataColectorModel.DTM302 || selectedModel == DataColectorModel.DTM362)
			{
				limit = 10000000.0;
			}
			Collection<CPCoordinate> coordinatePoints = coordinateDoc.CoordinatePoints;
			for (int i = 0; i < coordinatePoints.Count; i++)
			{
				CPCoordinate coordinate = coordinatePoints[i];
				// Both axes fail when they reach the limit. For example, with FOIF a point with Y
				// = 1000000.0 fails, and the message shows 1000000.
				if (coordinate.Point.X >= limit || coordinate.Point.Y >= limit)
				{
					CPUserMessage.Show(string.Format(CommunicationStringTable.IDS_COORDS_LIMITS, limit), MessageType.Error);
					result = false;
					// Scanning stops at the first point that fails, so the user sees a single
					// message.
					break;
				}
			}
			// The loaded document is released unless it was opened for the transmission itself, so
			// the check does not leave a document in coordinateDoc.
			if (!documentOpenedInTrans)
			{
				coordinateDoc = null;
			}
			return result;
		}

		private void CreateTransmissionTimers()
		{
			// The port-closing timer is created once and reused, while the model timers below are
			// created anew on each call and replace any earlier instances.
			if (FECHAR_SERIAL_TIMER == null)
			{
				FECHAR_SERIAL_TIMER = new Timer();
				FECHAR_SERIAL_TIMER.Elapsed += OnTransmissionFECHAR_SERIAL_TIMER;
			}
			// Only one model group gets its timers, picked with the same kind of model tests that
			// StartTransmission uses.
			if (selectedModel == DataColectorModel.S600 || selectedModel == DataColectorModel.S500 || selectedModel == DataColectorModel.C100)
			{
				COMANDO_M_TIMER = new Timer();
				COMANDO_M_TIMER.Elapsed += OnCOMANDO_M_TIMER;
				GEODIMETRO_TRANSMISSION_TIMER = new Timer();
				GEODIMETRO_TRANSMISSION_TIMER.Elapsed += OnGEODIMETRO_TRANSMISSION_TIMER;
				GEODIMETRO_SEND_TIMER = new Timer();
				GEODIMETRO_SEND_TIMER.Elapsed += OnGEODIMETRO_SEND_TIMER;
			}
			else if (selectedModel == DataColectorModel.PSION)
			{
				PSION_SEND_TIMER = new Timer();
				PSION_SEND_TIMER.Elapsed += OnPSION_SEND_TIMER;
			}
			else if (selectedModel == DataColectorModel.GTS210 || selectedModel == DataColectorModel.GTS220 || selectedModel == DataColectorModel.GTS310 || selectedModel == DataColectorModel.CTS3000 || selectedModel == DataColectorModel.NTS325 || selectedModel == DataColectorModel.NTS355R || selectedModel == DataColectorModel.NTS300R || selectedModel == DataColectorModel.GD5)
			{
				GTS220_SEND_TIMER = new Timer();
				GTS220_SEND_TIMER.Elapsed += OnGTS220_SEND_TIMER;
			}
			else if (selectedModel == DataColectorModel.KOLIDA405R || selectedModel == DataColectorModel.GEODETIC_G2)
			{
				FLUXO_CONTINUO_SEND_TIMER = new Timer();
				FLUXO_CONTINUO_SEND_TIMER.Elapsed += OnFLUXO_CONTINUO_SEND_TIMER;
			}
			else if (NikonDllModel())
			{
				NIKON_SEND_TIMER = new Timer();
				NIKON_SEND_TIMER.Elapsed += OnNIKON_SEND_TIMER;
			}
			else if (selectedModel == DataColectorModel.SOKKIA || selectedModel == DataColectorModel.SOKKIA_SETK)
			{
				SOKKIA_SEND_TIMER = new Timer();
				SOKKIA_SEND_TIMER.Elapsed += OnSOKKIA_SEND_TIMER;
			}
			else if (selectedModel == DataColectorModel.SOUTH_NTS352R || selectedModel == DataColectorModel.DTM330 || selectedModel == DataColectorModel.DTM510 || selectedModel == DataColectorModel.KOLIDA442R)
			{
				GENERICA_FLUXO_SEND_TIMER = new Timer();
				GENERICA_FLUXO_SEND_TIMER.Elapsed += OnGENERICA_FLUXO_SEND_TIMER;
			}
			else if (selectedModel == DataColectorModel.KOLIDA445)
			{
				KOLIDA445_SEND_TIMER = new Timer();
				KOLIDA445_SEND_TIMER.Elapsed += OnKOLIDA445_SEND_TIMER;
				KOLIDA445_FIM_ESPERA_TIMER = new Timer();
				KOLIDA445_FIM_ESPERA_TIMER.Elapsed += OnKOLIDA445_FIM_ESPERA_TIMER;
			}
			else if (selectedModel == DataColectorModel.DTM300)
			{
				DTM300_SEND_TIMER = new Timer();
				DTM300_SEND_TIMER.Elapsed += OnDTM300_SEND_TIMER;
				DTM300_FIM_ESPERA_TIMER = new Timer();
				DTM300_FIM_ESPERA_TIMER.Elapsed += OnDTM300_FIM_ESPERA_TIMER;
			}
			else if (selectedModel == DataColectorModel.CST205)
			{
				CST205_TIMEOUT_TIMER = new Timer();
				CST205_TIMEOUT_TIMER.Elapsed += OnCST205_TIMEOUT_TIMER;
				CST205_TIMEOUTBCC_TIMER = new Timer();
				CST205_TIMEOUTBCC_TIMER.Elapsed += OnCST205_TIMEOUTBCC_TIMER;
				CST205_MANDAZEROAA_TIMER = new Timer();
				CST205_MANDAZEROAA_TIMER.Elapsed += OnCST205_MANDAZEROAA_TIMER;
				CST205_MANDAAA_TIMER = new Timer();
				CST205_MANDAAA_TIMER.Elapsed += OnCST205_MANDAAA_TIMER;
				CST205_MANDAZEROEE_TIMER = new Timer();
				CST205_MANDAZEROEE_TIMER.Elapsed += OnCST205_MANDAZEROEE_TIMER;
				CST205_MANDAEE_TIMER = new Timer();
				CST205_MANDAEE_TIMER.Elapsed += OnCST205_MANDAEE_TIMER;
				CST205_MANDAUMAA_TIMER = new Timer();
				CST205_MANDAUMAA_TIMER.Elapsed += OnCST205_MANDAUMAA_TIMER;
			}
			else if (selectedModel == DataColectorModel.LEICA || selectedModel == DataColectorModel.SANDING_755R || selectedModel == DataColectorModel.GEOMAX_ZOOM2030)
			{
				CreateLeicaTransmissionTimers();
			}
			// Every XON/XOFF model gets both the T3305DR timer and the generic timer, because the
			// receive handler uses the generic one for models other than T3305DR and Sokkia.
			// Sokkia models also get their own timer from the branch above.
			if (GroupXON_XOFF())
			{
				T3305DR_SEND_TIMER = new Timer();
				T3305DR_SEND_TIMER.Elapsed += OnT3305DR_SEND_TIMER;
				GENERICA_XONXOFF_SEND_TIMER = new Timer();
				GENERICA_XONXOFF_SEND_TIMER.Elapsed += OnGENERICA_XONXOFF_SEND_TIMER;
			}
		}

		public void CreateLeicaTransmissionTimers()
		{
			// Here the port-closing timer is always replaced, while the Leica init and send timers
			// are created only if they do not exist yet.
			FECHAR_SERIAL_TIMER = new Timer();
			FECHAR_SERIAL_TIMER.Elapsed += OnTransmissionFECHAR_SERIAL_TIMER;
			if (LEICA_INIT_TIMER == null)
			{
				LEICA_INIT_TIMER = new Timer();
				LEICA_INIT_TIMER.Elapsed += OnLEICA_INIT_TIMER;
			}
			if (LEICA_SEND_TIMER == null)
			{
				LEICA_SEND_TIMER = new Timer();
				LEICA_SEND_TIMER.Elapsed += OnLEICA_SEND_TIMER;
			}
		}

		private void OnTransmissionFECHAR_SERIAL_TIMER(object o, EventArgs e)
		{
			// Works as a one-shot: the timer disables itself before closing the port. Timer
			// Elapsed handlers can run off the UI thread, so the controls are changed through
			// Invoke.
			FECHAR_SERIAL_TIMER.Enabled = false;
			commManager.commPort.Close();
			buttonStopTrans.Invoke(new EventHandler(delegate
			{
				buttonStopTrans.Enabled = false;
			}));
			buttonStopTrans1.Invoke(new EventHandler(delegate
			{
				buttonStopTrans1.Enabled = false;
			}));
			buttonNext.Invoke(new EventHandler(delegate
			{
				buttonNext.Enabled = false;
			}));
			buttonFinish.Invoke(new EventHandler(delegate
			{
				buttonFinish.Enabled = true;
			}));
			listViewPointFiles.Invoke(new EventHandler(delegate
			{
				// Expects a point file to still be selected, since it clears the first item of
				// SelectedItems.
				listViewPointFiles.SelectedItems[0].Selected = false;
			}));
		}

		private void GetJobNamesFromEquipment()
		{
			// Only Leica-family models read job names from the equipment, and their timers are
			// created before the request is sent.
			if (selectedModel == DataColectorModel.LEICA || selectedModel == DataColectorModel.SANDING_755R || selectedModel == DataColectorModel.GEOMAX_ZOOM2030)
			{
				CreateLeicaTransmissionTimers();
				GetJobNameFromLeica();
			}
		}

		private bool GroupXON_XOFF()
		{
			// This list controls the handshake setting, the dispatch in StartTransmission, the
			// receive handling, timer creation and stop handling, so adding a model here changes
			// all of them.
			return selectedModel == DataColectorModel.SOKKIA || selectedModel == DataColectorModel.SOKKIA_SETK || selectedModel == DataColectorModel.T3305DR || selectedModel == DataColectorModel.FOIF || selectedModel == DataColectorModel.R400 || selectedModel == DataColectorModel.R300 || selectedModel == DataColectorModel.R100 || selectedModel == DataColectorModel.PCS300 || selectedModel == DataColectorModel.DTM302 || selectedModel == DataColectorModel.DTM362 || selectedModel == DataColectorModel.FOIF650 || selectedModel == DataColectorModel.FOIF670680 || selectedModel == DataColectorModel.RUIDE_RTS_825R;
		}

		private void ButtonStopTransClicked()
		{
			// The interrupt flag is set and the timers are disabled before anything is written, so
			// no send timer pushes more data after the stop.
			ma_bInterrompeu = true;
			buttonStopTrans.Enabled = false;
			DisableAllTransmissionTimer();
			if (commManager.commPort.IsOpen)
			{
				// Only the first byte of chEOT is written, and only if the port is still open.
				commManager.commPort.Write(chEOT, 0, 1);
			}
			WriteTransmissionMessage(labelTransmissionMessage, CommunicationStringTable.TransmissionInterruptedUser);
			ma_nOperacao = ColectorOperation.NADA;
			if (selectedModel == DataColectorModel.LEICA || selectedModel == DataColectorModel.SANDING_755R || selectedModel == DataColectorModel.GEOMAX_ZOOM2030)
			{
				StopTransmissionLeica();
			}
			else if (selectedModel == DataColectorModel.S600 || selectedModel == DataColectorModel.S500 || selectedModel == DataColectorModel.C100)
			{
				// Geodimeter models are also sent '>' followed by a carriage return.
				commManager.commPort.Write(new char[]
				{
					'>'
				}, 0, 1);
				commManager.commPort.Write(new char[]
				{
					'\r'
				}, 0, 1);
			}
			else if (NikonDllModel())
			{
				ma_nNikonFlag = 1;
			}
			else if (selectedModel == DataColectorModel.DTM300)
			{
				contaRegDTM300 = 0;
			}
			else if (selectedModel == DataColectorModel.KOLIDA445)
			{
				contaRegKOLIDA445 = 0;
			}
			else if (GroupXON_XOFF())
			{
				// Any XOFF pause is lifted and the handshake is turned off, so the port is not
				// left in a paused state.
				if (ma_bISOFF)
				{
					commManager.SetXON();
					ma_bISOFF = false;
				}
				commManager.commPort.Handshake = Handshake.None;
			}
			// The port is not closed here; OnTransmissionFECHAR_SERIAL_TIMER closes it once this
			// timer, set with 1000, fires.
			SetFECHAR_SERIAL_TIMER(1000);
			buttonStopTrans.Invoke(new EventHandler(delegate
			{
				buttonStopTrans.Enabled = false;
			}));
			buttonStopTrans1.Invoke(new EventHandler(delegate
			{
				buttonStopTrans1.Enabled = false;
			}));
			buttonNext.Invoke(new EventHandler(delegate
			{
				buttonNext.Enabled = false;
			}));
			buttonFinish.Invoke(new EventHandler(delegate
			{
				buttonFinish.Enabled = true;
			}));
		}

		private void StartTransmissionNikon_CST205()
		{
			ma_bIniciou = false;
			// The CST205 buffer is built before the opening byte 0xAA is written. The routine then
			// waits in the ESPERANDO_B7 state with a timeout timer set with 20000, and the record
			// and retry counters start from zero.
			MontaBufferParaCST205();
			commManager.commPort.Write(new char[]
			{
				'\u00aa'
			}, 0, 1);
			ma_nCountReg = 0;
			ma_nTentativa = 0;
			ma_nOperacao = ColectorOperation.ESPERANDO_B7;
			SetCST205_TIMEOUT_TIMER(20000);
		}
	}
}
