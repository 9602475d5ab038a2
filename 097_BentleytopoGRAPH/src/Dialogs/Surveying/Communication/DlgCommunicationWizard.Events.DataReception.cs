/*
 * Receives survey data from a data collector over the serial port and hands it on to be saved, and
 * also holds the entry points that start transmission. DataReception clears the shared buffers and
 * flags and opens a handshake that depends on the model. OnCommChar then routes each chunk from
 * the port to that model's protocol parser, which fills ma_oszBuffer. The end of reception runs
 * through a chain of one-shot timers: MudaBotaoReceber shows a message and schedules
 * FECHAR_SERIAL_TIMER, whose handler closes the port and starts the model's FIM timer, and that
 * timer's Fim method reformats the buffer and calls InvokeGravarMedicoes. Nikon DLL models instead
 * run a single native Descar call that writes to a temporary file.
 */
using System;
using System.Collections.Generic;
using SysaNix;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Bentley.topoGRAPH.Dialogs.Surveying.Communication
{
    public partial class DlgCommunicationWizard
    {

        /// <summary>
        /// Always returns true. For the ENQ-based models it sends one ENQ character. S600/S500/C100
        /// go to the Geodimeter start-up, and ALCANCE_ATS602R only arms its end-of-data timer. Any
        /// other model gets fresh buffers and timers but sends nothing.
        /// </summary>
        public bool DataReception()
        {
            // Clears the flags and gives each of the three buffers a new StringBuilder, so data
            // from an earlier run cannot leak into this one. The close handler reads
            // ma_bInterrompeu and ma_oszBuffer later.
            ma_bIniciou = false;
            ma_bInterrompeu = false;
            ma_oszBuffer = new StringBuilder();
            ma_oszBufferCST205 = new StringBuilder();
            ma_oszBufferObras = new StringBuilder();

            // The timers must exist before any Set..._TIMER call below, and before data arriving
            // at the port triggers one.
            CreateReceptionTimers();

            // These nine models start with the ENQ handshake. Later, the close handler sends all
            // of them except GTS700 to SetGTS220_FIM_TIMER.
            if (selectedModel == DataColectorModel.GTS210 ||
                selectedModel == DataColectorModel.GTS220 ||
                selectedModel == DataColectorModel.GTS310 ||
                selectedModel == DataColectorModel.GTS700 ||
                selectedModel == DataColectorModel.NTS325 ||
                selectedModel == DataColectorModel.NTS355R ||
                selectedModel == DataColectorModel.NTS300R ||
                selectedModel == DataColectorModel.CTS3000 ||
                selectedModel == DataColectorModel.GEODETIC_G2)
            {
                // First ENQ. ma_nCountENQ counts only the resends made by OnENQ_TIMER, so it
                // starts at zero here.
                commManager.commPort.Write(chENQ, 0, 1);
                ma_nCountENQ = 0;
                ma_nFase = 0;
                // GTS210, GTS310, GTS700 and NTS300R get a fixed Delay(100) after the single ENQ
                // and are never resent. The other five arm ENQ_TIMER, which keeps resending until
                // it gives up.
                if (selectedModel != DataColectorModel.GTS220 &&
                    selectedModel != DataColectorModel.CTS3000 &&
                    selectedModel != DataColectorModel.NTS325 &&
                    selectedModel != DataColectorModel.NTS355R &&
                    selectedModel != DataColectorModel.GEODETIC_G2)
                    Delay(100);
                else
                    SetENQ_TIMER(4000);
            }
            else if (selectedModel == DataColectorModel.S600 || selectedModel == DataColectorModel.S500 || selectedModel == DataColectorModel.C100)
                IniciaCommGeodimetro();
            else if (selectedModel == DataColectorModel.ALCANCE_ATS602R)
                SetFIM_DADOS_ALCANCE_TIMER(15000);

            return true;
        }

        private void InitialReceiveMessage()
        {
            WriteReceiveMessage(labelReceptionMessage, String.Format(CommunicationStringTable.String31, colectorsNames[(int)selectedModel]));
        }

        #region CommReceptionHandler

        /// <summary>
        /// SerialPort raises DataReceived on a worker thread, so the list box index is read through
        /// a synchronous Invoke on the UI thread. Because Invoke waits for the delegate, nSelected
        /// is already set when the checks below run.
        /// </summary>
        private void OnCommChar(object sender, System.IO.Ports.SerialDataReceivedEventArgs e)
        {
            int nSelected = -1;
            listBoxOperation.Invoke(new EventHandler(delegate
            {
                nSelected = listBoxOperation.SelectedIndex;
            }));

            // Index 0 is reception and index 1 is transmission. Any other index, including -1 when
            // nothing is selected, leaves this event unhandled.
            if (nSelected == 0)
                CommChar_Reception(sender, e);
            else if (nSelected == 1)
                CommChar_Transmission(sender, e);
        }
        /// <summary>
        /// Reads everything that is waiting and dispatches by selectedModel. Chunk parsers take the
        /// whole string, and per-character parsers are fed one char at a time. Models not listed
        /// are ignored, and their data is consumed and discarded.
        /// </summary>
        private void CommChar_Reception(object sender, System.IO.Ports.SerialDataReceivedEventArgs e)
        {
            // Lê os dados da serial
            string oszReceived = commManager.commPort.ReadExisting();

            // ReadExisting can fire with nothing left to read when an earlier event already
            // drained the port.
            if (oszReceived.Length == 0)
                return;

            // ReadExisting can return several characters at once. The handlers that take a single
            // char are called once for each character of the chunk.
            if (selectedModel == DataColectorModel.GTS210 || selectedModel == DataColectorModel.GTS310 || selectedModel == DataColectorModel.NTS300R)
                Protocolo210(oszReceived);
            else if (selectedModel == DataColectorModel.GTS220 || selectedModel == DataColectorModel.NTS325 || selectedModel == DataColectorModel.NTS355R || selectedModel == DataColectorModel.CTS3000 || selectedModel == DataColectorModel.GEODETIC_G2)
                Protocolo220(oszReceived);
            else if (selectedModel == DataColectorModel.GTS600)
                foreach (char ch in oszReceived) ProtocoloGTS600(ch);
            else if (selectedModel == DataColectorModel.PSION)
                ProtocoloPsion(oszReceived);
            else if (selectedModel == DataColectorModel.S600 || selectedModel == DataColectorModel.S500 || selectedModel == DataColectorModel.C100)
            {
                // For Geodimeter models in the COMANDO_M phase, any incoming character counts as a
                // reply to the "M" command. OnGEODIMETRO_TIMER sees ma_bReceived and moves on to
                // the OMC/OIC request. Only after '>' arrives does the operation return to NADA,
                // so the characters that follow go to ProtocoloGeodimetro.
                foreach (char ch in oszReceived)
                {
                    if (ma_nOperacao == ColectorOperation.COMANDO_M)
                    {
                        ma_bReceived = true;
                        ma_bIniciou = true;
                        ma_bLigou = true;
                        if (ch == '>')
                            ma_nOperacao = ColectorOperation.NADA;
                    }
                    else
                        ProtocoloGeodimetro(ch);
                }
            }
            else if (selectedModel == DataColectorModel.DTM330 || selectedModel == DataColectorModel.DTM510)
                foreach (char ch in oszReceived) ProtocoloNikonRawV200(ch);
            else if (selectedModel == DataColectorModel.LEICA || selectedModel == DataColectorModel.GEOMAX_ZOOM2030)
                ProtocoloLeica(oszReceived);
            else if (selectedModel == DataColectorModel.T3305DR)
                foreach (char ch in oszReceived) ProtocoloTrimbleT3305DR(ch);
            else if (selectedModel == DataColectorModel._3TA5)
                foreach (char ch in oszReceived) ProtocoloYom3_3TA5(ch);
            else if (selectedModel == DataColectorModel.SOKKIA || selectedModel == DataColectorModel.KOLIDA445)
                foreach (char ch in oszReceived) ProtocoloSokkia(ch);
            else if (selectedModel == DataColectorModel.R300 ||
                selectedModel == DataColectorModel.R400 ||
                selectedModel == DataColectorModel.R100 ||
                selectedModel == DataColectorModel.PCS300 ||
                selectedModel == DataColectorModel.FOIF ||
                selectedModel == DataColectorModel.FOIF650 ||
                selectedModel == DataColectorModel.FOIF670680 ||
                selectedModel == DataColectorModel.DTM302 ||
                selectedModel == DataColectorModel.DTM362 ||
                selectedModel == DataColectorModel.DTM300 ||
                selectedModel == DataColectorModel.KOLIDA405R ||
                selectedModel == DataColectorModel.SOUTH_NTS352R ||
                selectedModel == DataColectorModel.SANDING_755R ||
                selectedModel == DataColectorModel.RUIDE_RTS_825R ||
                selectedModel == DataColectorModel.ALCANCE_ATS602R)
                ProtocoloFluxoGenerica(oszReceived);
            else if (selectedModel == DataColectorModel.CST205)
                foreach (char ch in oszReceived) ProtocoloCST205(ch);
        }

        /// <summary>
        /// Shared last step of reception. It stops itself, closes the port and disables the stop
        /// button. Unless the user interrupted, it then arms the model's FIM timer so that the data
        /// is processed after the port is closed.
        /// </summary>
        private void OnReceptionFECHAR_SERIAL_TIMER(object o, EventArgs e)
        {
            FECHAR_SERIAL_TIMER.Enabled = false;

            commManager.commPort.Close();

            if (buttonStopRec.InvokeRequired)
                buttonStopRec.Invoke(new EventHandler(delegate { buttonStopRec.Enabled = false; }));

            // When ma_bInterrompeu is set, none of the steps below run: there is no processing,
            // Next stays as it was, and ma_bDataReceived is not set.
            if (ma_bInterrompeu == false)
            {
                // Geodimeter models fall through the second chain without a match, because none of
                // them appears there.
                if (selectedModel == DataColectorModel.S600 ||
                    selectedModel == DataColectorModel.S500 ||
                    selectedModel == DataColectorModel.C100)
                    SetGEODIMETRO_FIM_TIMER(500);

                if (selectedModel == DataColectorModel.GTS220 ||
                    selectedModel == DataColectorModel.GTS210 ||
                    selectedModel == DataColectorModel.GTS310 ||
                    selectedModel == DataColectorModel.NTS325 ||
                    selectedModel == DataColectorModel.NTS355R ||
                    selectedModel == DataColectorModel.NTS300R ||
                    selectedModel == DataColectorModel.CTS3000 ||
                    selectedModel == DataColectorModel.GEODETIC_G2)
                    SetGTS220_FIM_TIMER(500);
                else if (selectedModel == DataColectorModel.PSION)
                    SetPSION_FIM_TIMER(500);
                else if (selectedModel == DataColectorModel.DTM330 || selectedModel == DataColectorModel.DTM510)
                    SetRAW2_FIM_TIMER(500);
                else if (selectedModel == DataColectorModel.LEICA || selectedModel == DataColectorModel.GEOMAX_ZOOM2030)
                    SetLEICA_FIM_TIMER(500);
                else if (selectedModel == DataColectorModel.GTS600)
                    SetGTS600_FIM_TIMER(500);
                else if (selectedModel == DataColectorModel.T3305DR)
                    SetT3305DR_FIM_TIMER(500);
                else if (selectedModel == DataColectorModel._3TA5)
                    Set_3TA5_FIM_TIMER(500);
                else if (selectedModel == DataColectorModel.SOKKIA || selectedModel == DataColectorModel.KOLIDA445)
                    SetSOKKIA_FIM_TIMER(500);
                else if (selectedModel == DataColectorModel.CST205)
                    SetCST_FIM_TIMER(500);
                else if (selectedModel == DataColectorModel.R300 ||
                    selectedModel == DataColectorModel.R400 ||
                    selectedModel == DataColectorModel.R100 ||
                    selectedModel == DataColectorModel.PCS300 ||
                    selectedModel == DataColectorModel.FOIF ||
                    selectedModel == DataColectorModel.FOIF650 ||
                    selectedModel == DataColectorModel.FOIF670680 ||
                    selectedModel == DataColectorModel.DTM302 ||
                    selectedModel == DataColectorModel.DTM362 ||
                    selectedModel == DataColectorModel.DTM300 ||
                    selectedModel == DataColectorModel.KOLIDA405R ||
                    selectedModel == DataColectorModel.SOUTH_NTS352R ||
                    selectedModel == DataColectorModel.SANDING_755R ||
                    selectedModel == DataColectorModel.RUIDE_RTS_825R ||
                    selectedModel == DataColectorModel.ALCANCE_ATS602R)
                    SetGENERICA_FLUXO_FIM_TIMER(500);

                // Next is enabled only when something was received. It reads ma_oszBuffer before
                // the FIM timer fires, so it sees the raw buffer and not the reformatted one.
                bool bEnabled = ma_oszBuffer.Length > 0;
                buttonNext.Invoke(new EventHandler(delegate { buttonNext.Enabled = bEnabled; }));
                buttonPrevious.Invoke(new EventHandler(delegate { buttonPrevious.Enabled = true; }));

                // CheckFormatInReceptionChanged tests this flag before enabling Next again.
                ma_bDataReceived = true;
            }
        }

        /// <summary>
        /// Resends ENQ on each tick. The first five ticks send and bump the count from 0 to 5, and
        /// the sixth tick stops the timer and reports that no unit answered. With the ENQ from
        /// DataReception, that makes six ENQs in total.
        /// </summary>
        private void OnENQ_TIMER(object o, EventArgs e)
        {

            if (ma_nCountENQ == 5)
            { // Não encontrou o Descarregador
                ENQ_TIMER.Enabled = false;
                MudaBotaoReceber(CommunicationStringTable.String32);
            }
            else
            {
                commManager.commPort.Write(chENQ, 0, 1);
                ma_nCountENQ++;
            }
        }

        /// <summary>
        /// Polling tick of the Geodimeter start-up. Once a reply to "M" has arrived, it queues the
        /// OMC (coordinates) or OIC command for sending. Otherwise, after more than one second
        /// without a reply, it wakes the keyboard once, checks that the port is still open, and
        /// either resends "M" or gives up after six seconds.
        /// </summary>
        private void OnGEODIMETRO_TIMER(object o, EventArgs e)
        {
            if (ma_bReceived == true)
            {
                GEODIMETRO_TIMER.Enabled = false;
                // Resetting the start time also stops the timeout checks in the else branch,
                // because this timer is disabled here.
                ma_startTime = DateTime.MinValue;

                ma_bIniciou = true;

                //deixa em formato de escrita
                ma_oszBuffTemp = new StringBuilder();

                // dataType picks the request: OMC when coordinates are wanted, OIC for any other
                // type. The command ends with chCR.
                if (dataType == ReceivingDataType.COORDINATES)
                    ma_oszComando = "OMC";
                else
                    ma_oszComando = "OIC";

                ma_oszComando += chCR;

                // ProtocoloGeodimetro gets the PEGA_GEO_NOMES operation, and COMANDO_OM_TIMER
                // writes the command one character per tick.
                ma_nOperacao = ColectorOperation.PEGA_GEO_NOMES;
                SetCOMANDO_OM_Timer(100);
            }
            else
            {
                // This value is taken before the keyboard branch below resets ma_startTime, so the
                // six-second test in the same tick still uses the old elapsed time.
                double dSegundos = (DateTime.Now - ma_startTime).TotalSeconds;
                if (dSegundos > 1)
                {
                    // LigaTeclado runs at most once per polling cycle. The Delay(9000) that
                    // follows blocks this tick before polling starts again. OnCOMANDO_M_TIMER
                    // clears ma_bLigou, so every resend of "M" allows another wake-up.
                    if (ma_bLigou == false)
                    {
                        LigaTeclado();
                        Delay(9000);
                        ma_bLigou = true;
                        ma_startTime = DateTime.Now;
                    }

                    // If the port was closed in the meantime, for example by MudaBotaoReceber,
                    // polling stops without any message.
                    if (commManager.commPort.IsOpen == false)
                    {
                        GEODIMETRO_TIMER.Enabled = false;
                        ma_startTime = default(DateTime);
                        return;
                    }

                    // After more than six seconds with no reply, the user sees
                    // EquipmentNotResponding and the port is closed through the shared close
                    // timer.
                    if (dSegundos > 6)
                    {
                        GEODIMETRO_TIMER.Enabled = false;
                        ma_startTime = default(DateTime);

                        MudaBotaoReceber(CommunicationStringTable.EquipmentNotResponding);
                        SetFECHAR_SERIAL_TIMER(1000);
                    }
                    else
                    {
                        // Queues "M" plus CR. COMANDO_M is set so that the next characters
                        // received count as the unit's reply, as handled in CommChar_Reception.
                        ma_oszComando = "M";
                        ma_oszComando += '\r';
                        SetCOMANDO_M_Timer(100);
                        ma_nOperacao = ColectorOperation.COMANDO_M;
                    }
                }
            }
        }

        /// <summary>
        /// Sends the queued command one character per tick. When the queue is empty, it restarts
        /// the clock, clears ma_bIniciou and ma_bLigou, and hands control back to GEODIMETRO_TIMER
        /// to wait for the reply.
        /// </summary>
        private void OnCOMANDO_M_TIMER(object o, EventArgs e)
        {
            if (ma_oszComando.Length > 0)
            {
                commManager.commPort.Write(new char[] { ma_oszComando[0] }, 0, 1);
                ma_oszComando = ma_oszComando.Remove(0, 1);
            }

            // A separate check rather than an else, so the tick that sends the last character also
            // finishes the command. For example, "M\r" takes two ticks, and the second one arms
            // GEODIMETRO_TIMER.
            if (ma_oszComando.Length == 0)
            {
                COMANDO_M_TIMER.Enabled = false;
                ma_startTime = DateTime.Now;
                ma_bIniciou = false;
                ma_bLigou = false;
                SetGEODIMETRO_TIMER(200);
            }
        }

        /// <summary>
        /// Same one-character-per-tick sending as OnCOMANDO_M_TIMER. It only stops when the queue
        /// is empty, because from this point ProtocoloGeodimetro handles the reply.
        /// </summary>
        private void OnCOMANDO_OM_TIMER(object o, EventArgs e)
        {
            if (ma_oszComando.Length > 0)
            {
                commManager.commPort.Write(new char[] { ma_oszComando[0] }, 0, 1);
                ma_oszComando = ma_oszComando.Remove(0, 1);
            }

            if (ma_oszComando.Length == 0)
                COMANDO_OM_TIMER.Enabled = false;
        }

        /// <summary>
        /// Each FIM timer handler below disables itself first so that it runs once, and then calls
        /// the model's Fim method.
        /// </summary>
        private void OnGEODIMETRO_FIM_TIMER(object o, EventArgs e)
        {
            GEODIMETRO_FIM_TIMER.Enabled = false;
            FimProtocoloGeodimetro();
        }

        private void OnGTS220_FIM_TIMER(object o, EventArgs e)
        {
            GTS220_FIM_TIMER.Enabled = false;
            FimProtocolo220();
        }

        private void OnPSION_FIM_TIMER(object o, EventArgs e)
        {
            PSION_FIM_TIMER.Enabled = false;
            FimProtocoloPsion();
        }

        /// <summary>
        /// Reports the end of reception with the buffer length and closes the port through
        /// MudaBotaoReceber. The close handler then arms LEICA_FIM_TIMER.
        /// </summary>
        private void OnLEICA_ENDRECEPTION_TIMER(object o, EventArgs e)
        {
            LEICA_ENDRECEPTION_TIMER.Enabled = false;

            string oszMessage = string.Format(CommunicationStringTable.EndOfReception, ma_oszBuffer.Length);
            MudaBotaoReceber(oszMessage);
        }

        private void OnLEICA_FIM_TIMER(object o, EventArgs e)
        {
            LEICA_FIM_TIMER.Enabled = false;
            FimProtocoloLeica();
        }

        private void OnGTS600_FIM_TIMER(object o, EventArgs e)
        {
            GTS600_FIM_TIMER.Enabled = false;
            FimProtocoloGTS600();
        }

        private void OnT3305DR_FIM_TIMER(object o, EventArgs e)
        {
            T3305DR_FIM_TIMER.Enabled = false;
            FimProtocoloTrimbleT3305DR();
        }

        private void On_3TA5_FIM_TIMER(object o, EventArgs e)
        {
            _3TA5_FIM_TIMER.Enabled = false;
            FimProtocoloYom_3TA5();
        }

        private void OnSOKKIA_FIM_TIMER(object o, EventArgs e)
        {
            SOKKIA_FIM_TIMER.Enabled = false;
            FimProtocoloSokkia();
        }

        private void OnCST_FIM_TIMER(object o, EventArgs e)
        {
            CST_FIM_TIMER.Enabled = false;
            FimProtocoloCST205();
        }

        private void OnGENERICA_FLUXO_FIM_TIMER(object o, EventArgs e)
        {
            GENERICA_FLUXO_FIM_TIMER.Enabled = false;
            FimProtocoloFluxoGenerica();
        }

        private void OnFIM_DADOS_PENTAX_COORDS_TIMER(object o, EventArgs e)
        {
            FIM_DADOS_PENTAX_COORDS_TIMER.Enabled = false;

            string oszMessage = string.Format(CommunicationStringTable.EndOfReception, ma_oszBuffer.Length);
            MudaBotaoReceber(oszMessage);
        }

        private void OnFIM_DADOS_ALCANCE_TIMER(object o, EventArgs e)
        {
            FIM_DADOS_ALCANCE_TIMER.Enabled = false;

            string oszMessage = string.Format(CommunicationStringTable.EndOfReception, ma_oszBuffer.Length);
            MudaBotaoReceber(oszMessage);
        }

        private void OnCST_FIM_ESPERA_DADOS_TIMER(object o, EventArgs e)
        {
            CST_FIM_ESPERA_DADOS_TIMER.Enabled = false;
            MudaBotaoReceber(CommunicationStringTable.String34);
        }

        /// <summary>
        /// Shows oszTexto in the reception label. With bFechar true, which is the default, it also
        /// starts the one-second close timer, marks the port as no longer open, and, for Geodimeter
        /// models, stops the polling timer. Passing false only updates the label.
        /// </summary>
        private void MudaBotaoReceber(string oszTexto, bool bFechar = true)
        {
            WriteReceiveMessage(labelReceptionMessage, oszTexto);
            if (bFechar == true)
            {
                SetFECHAR_SERIAL_TIMER(1000);
                ma_bPortaAberta = false;
                if (selectedModel == DataColectorModel.S600 ||
                    selectedModel == DataColectorModel.S500 ||
                    selectedModel == DataColectorModel.C100)
                {
                    GEODIMETRO_TIMER.Enabled = false;
                    ma_startTime = DateTime.MinValue;
                }
            }
        }

        /// <summary>
        /// For coordinate receptions, ticking checkFormatData makes the saved data formatted.
        /// </summary>
        private void FimProtocoloGeodimetro()
        {
            if (dataType == ReceivingDataType.COORDINATES)
                checkFormatData.Checked = true;

            WriteReceiveMessage(labelReceptionMessage, CommunicationStringTable.DataReceived);
            InvokeGravarMedicoes();
        }

        /// <summary>
        /// Rebuilds ma_oszBuffer by copying every character and putting CR LF in front of each '_'
        /// that is followed by '+' or a quote. Example: "0123_+9" becomes "0123", CRLF, "_+9",
        /// CRLF. The break goes before the underscore, because CRLF is appended before the pending
        /// previous character.
        /// </summary>
        private void FimProtocolo220()
        {
            // Aqui fica formatado
            string strCRLF = string.Format("{0}{1}", Convert.ToChar(13), Convert.ToChar(10));
            // Takes the text out and resets the buffer, so the loop below can write the formatted
            // version into ma_oszBuffer.
            string oszData = ma_oszBuffer.ToString();
            ma_oszBuffer = new StringBuilder();
            int nLen = oszData.Length;

            // An empty buffer clears the label and shows NoData. InvokeGravarMedicoes is not
            // called.
            if (nLen <= 0)
            {
                WriteReceiveMessage(labelReceptionMessage, "");
                Cursor.Current = Cursors.Default;

                CPUserMessage.Show(CommunicationStringTable.NoData);
            }
            else
            {
                WriteReceiveMessage(labelReceptionMessage, CommunicationStringTable.String14);
                // Works with a one-character lag: each pass appends the previous character. A
                // one-character buffer skips the loop and becomes that character plus CRLF.
                char chAnt = oszData[0];
                for (int i = 1; i < nLen; i++)
                {
                    char ch = oszData[i];

                    // Pairs that end at index 1 or 2 never get a break, so a '_' at index 0 or 1
                    // is never split from the text that follows it.
                    if (i > 2)
                    {
                        if ((ch == '+' || ch == ('\'')) && chAnt == '_')
                            ma_oszBuffer.Append(strCRLF);
                    }

                    ma_oszBuffer.Append(chAnt);
                    chAnt = ch;
                }

                // Flushes the last character still held in chAnt and ends the data with CRLF.
                ma_oszBuffer.Append(chAnt);
                ma_oszBuffer.Append(strCRLF);

                WriteReceiveMessage(labelReceptionMessage, CommunicationStringTable.DataReceived);
                InvokeGravarMedicoes();
            }
        }

        private void FimProtocoloPsion()
        {
            WriteReceiveMessage(labelReceptionMessage, CommunicationStringTable.DataReceived);
            InvokeGravarMedicoes();
        }

        /// <summary>
        /// Empty data shows NoData without saving. Otherwise, when formatting is checked and the
        /// radioFieldBook state maps to FormattingDataType.COORDINATES, every NUL, CR and LF is
        /// replaced with a space, which leaves the buffer as one line.
        /// </summary>
        private void FimProtocoloLeica()
        {
            if (ma_oszBuffer.Length == 0)
            {
                Cursor.Current = Cursors.Default;
                CPUserMessage.Show(CommunicationStringTable.NoData);
            }
            else
            {
                WriteReceiveMessage(labelReceptionMessage, CommunicationStringTable.DataReceived);
                if (checkFormatData.Checked == true)
                {
                    if ((FormattingDataType)(radioFieldBook.Checked ? 0 : 1) == FormattingDataType.COORDINATES)
                    {
                        ma_oszBuffer.Replace('\0', ' ');
                        ma_oszBuffer.Replace('\r', ' ');
                        ma_oszBuffer.Replace('\n', ' ');
                    }
                }

                InvokeGravarMedicoes();
            }
        }

        /// <summary>
        /// When formatted coordinates are chosen, radioCoordinates is ticked before saving so the
        /// saved data is taken as coordinates.
        /// </summary>
        private void FimProtocoloGTS600()
        {
            if (radioFormatCoordinates.Checked)
                radioCoordinates.Checked = true;

            WriteReceiveMessage(labelReceptionMessage, CommunicationStringTable.DataReceived);
            InvokeGravarMedicoes();
        }

        private void FimProtocoloTrimbleT3305DR()
        {
            WriteReceiveMessage(labelReceptionMessage, CommunicationStringTable.DataReceived);
            InvokeGravarMedicoes();
        }

        private void FimProtocoloYom_3TA5()
        {
            WriteReceiveMessage(labelReceptionMessage, CommunicationStringTable.DataReceived);
            InvokeGravarMedicoes();
        }

        /// <summary>
        /// Verifies an optional checksum and then strips a leading header. ma_oszCheckSum is read
        /// with Convert.ToInt32, and empty text or zero skips the verification.
        /// </summary>
        private void FimProtocoloSokkia()
        {
            long lCheckSum;

            if (ma_oszCheckSum.Length == 0)
                lCheckSum = 0;
            else
                lCheckSum = Convert.ToInt32(ma_oszCheckSum);

            // The sum covers every buffered character except STX, ETX, CR and LF, taken modulo
            // 65536. Example: STX "AB" ETX CR LF sums to 65 + 66 = 131, so ma_oszCheckSum must be
            // "131". A sum of 70000 would have to match 4464.
            if (lCheckSum != 0) // Verifica CheckSum
            {
                long lSum = 0;
                // Recebido Pela SerialPort.
                for (int i = 0; i < ma_oszBuffer.Length; i++)
                {
                    char ch = ma_oszBuffer[i];
                    if (ch != 3 && ch != 2 && ch != 13 && ch != 10) //3 ==<ETX>, 2 ==<STX>, 13='\r' e 10='\n'
                        lSum += ch;
                }

                // On a mismatch, String37 is shown and nothing is saved. The buffer is left
                // untouched.
                if (lSum % 65536 != lCheckSum)
                {
                    CPUserMessage.Show(CommunicationStringTable.String37);
                    Cursor.Current = Cursors.Default;
                    return;
                }
            }
            // When the data starts with STX, the first three characters are dropped. The Length
            // check makes sure that indexing [0] is valid.
            if (ma_oszBuffer.Length > 0 && ma_oszBuffer[0] == 2)
                ma_oszBuffer.Remove(0, 3);

            WriteReceiveMessage(labelReceptionMessage, CommunicationStringTable.DataReceived);
            InvokeGravarMedicoes();
        }

        private void FimProtocoloCST205()
        {
            WriteReceiveMessage(labelReceptionMessage, CommunicationStringTable.DataReceived);
            InvokeGravarMedicoes();
        }

        private void FimProtocoloFluxoGenerica()
        {
            WriteReceiveMessage(labelReceptionMessage, CommunicationStringTable.DataReceived);
            InvokeGravarMedicoes();
        }

        /// <summary>
        /// Only ever enables Next. It needs a receive operation, a finished reception
        /// (ma_bDataReceived) and a buffer that is not empty, so ticking the box before data
        /// arrives does nothing.
        /// </summary>
        private void CheckFormatInReceptionChanged(object sender, EventArgs e)
        {
            if (checkFormatData.Checked == true && selectedOperation == CommOperation.RECEIVE && ma_bDataReceived == true && ma_oszBuffer.Length > 0)
                buttonNext.Invoke(new EventHandler(delegate { buttonNext.Enabled = true; }));
        }
        #endregion

        #region DataColectorNikon
        /// <summary>
        /// Receives through the native Descar call, which writes NIKON.TMP under the survey path
        /// using the port settings translated to the DLL's codes. It returns false for models
        /// without a DLL code or when Descar sets its flag. Otherwise it returns true, after either
        /// showing the nonzero result with String30 or saving the measurements.
        /// </summary>
        public bool DataReceptionNikon()
        {
            ma_oszNomeArq = "NIKON.TMP";
            string oszDocFichier = string.Format(@"{0}\{1}", AppCfg.Instance.SurveyPath, ma_oszNomeArq);

            Cursor.Current = Cursors.WaitCursor;

            int nCom = commParam.PortNumber;
            int nData = commParam.DataBits;
            int nParidade = GetParidadeNikonDLL();
            int nTaxa = GetTaxaNikonDLL();
            int nStopBit = GetStopBitsNikonDLL();
            int nAparelho = GetAparelhoNikonDLL(selectedModel);
            int nFormato = (dataType == ReceivingDataType.COORDINATES ? 1 : 2);

            // A model missing from GetAparelhoNikonDLL returns early, before any timer is created
            // and before the wait cursor is reset.
            if (nAparelho == 0)
                return false;

            ma_nNikonFlag = 0;
            ma_nCounterCharNikon = 0;

            CreateReceptionTimers();
            SetNIKON_TIMER(100);

            // Copies the path into a char array one element longer than the path. The extra
            // element stays zero, so the native side gets a terminated string.
            char[] chDoc = new char[oszDocFichier.Length + 1];
            Array.Clear(chDoc, 0, oszDocFichier.Length + 1);

            for (int i = 0; i < oszDocFichier.Length; i++)
                chDoc[i] = oszDocFichier[i];

            // Four bytes of unmanaged memory, set to zero, that Descar can write a flag into. The
            // finally block frees them even if Descar throws.
            IntPtr pBool = Marshal.AllocHGlobal(sizeof(int));
            Marshal.WriteInt32(pBool, 0);

            int nRet;
            try
            {
                // ma_nCounterCharNikon goes by ref, and OnNIKON_TIMER displays it while it is
                // above zero. The flag is copied out before the memory is freed.
                nRet = Descar(chDoc, nCom, nData, nParidade, nTaxa, nStopBit, nAparelho, nFormato, ref ma_nCounterCharNikon, pBool);
                ma_nNikonFlag = Marshal.ReadInt32(pBool);
            }
            finally
            {
                Marshal.FreeHGlobal(pBool);
            }

            // A nonzero flag shows String28, schedules the port close and returns false. In that
            // case nothing is saved, whatever nRet is.
            if (ma_nNikonFlag != 0)
            {
                MudaBotaoReceber(CommunicationStringTable.String28);
                NIKON_SEND_TIMER.Enabled = false;
                Cursor.Current = Cursors.Default;
                ma_nCounterCharNikon = 0;
                WriteReceiveMessage(labelReceptionMessage, "");
                return false;
            }

            // A positive nRet is only reported to the user, and InvokeGravarMedicoes is not
            // called. Zero or a negative value saves the data, and bFechar false keeps this path
            // from arming the close timer.
            if (nRet > 0)
                CPUserMessage.Show(string.Format(CommunicationStringTable.String30, nRet));
            else
            {
                MudaBotaoReceber("", false);
                InvokeGravarMedicoes();
            }

            NIKON_SEND_TIMER.Enabled = false;
            ma_nCounterCharNikon = 0;
            WriteReceiveMessage(labelReceptionMessage, "");
            Cursor.Current = Cursors.Default;

            return true;
        }

        /// <summary>
        /// Maps the parity to the DLL's codes: Odd 3, Even 1, None 0. Any other parity also gives
        /// 0.
        /// </summary>
        private int GetParidadeNikonDLL()
        {
            int nValor = 0;

            switch (commParam.Parity)
            {
                case CPParity.Odd:
                    nValor = 3;
                    break;
                case CPParity.Even:
                    nValor = 1;
                    break;
                case CPParity.None:
                    nValor = 0;
                    break;
            }

            return nValor;
        }
        /// <summary>
        /// Maps the baud rate to the DLL's codes. Example: 19200 gives 9. Rates not listed fall
        /// back to 7, the same code as 9600.
        /// </summary>
        private int GetTaxaNikonDLL()
        {
            int nValor = 7;

            switch (commParam.BaudRate)
            {
                case 115200:
                    nValor = 13;
                    break;
                case 57600:
                    nValor = 12;
                    break;
                case 38400:
                    nValor = 10;
                    break;
                case 19200:
                    nValor = 9;
                    break;
                case 9600:
                    nValor = 7;
                    break;
                case 4800:
                    nValor = 6;
                    break;
                case 2400:
                    nValor = 5;
                    break;
                case 1200:
                    nValor = 4;
                    break;
                case 600:
                    nValor = 3;
                    break;
                case 300:
                    nValor = 2;
                    break;
            }

            return nValor;
        }
        /// <summary>
        /// Gives COLET48, DR48 and DTM300 through DTM800 the codes 1 to 8 in the order listed.
        /// Every other model gets 0, which makes DataReceptionNikon stop.
        /// </summary>
        private int GetAparelhoNikonDLL(DataColectorModel nTipoColetor)
        {
            int nValor = 0;

            switch (nTipoColetor)
            {
                case DataColectorModel.COLET48: //Descarregador COLETOR COLET48
                    nValor = 1;
                    break;
                case DataColectorModel.DR48: //Descarregador COLETOR DR48
                    nValor = 2;
                    break;
                case DataColectorModel.DTM300: //Descarregador COLETOR DTM-300
                    nValor = 3;
                    break;
                case DataColectorModel.DTM310: //Descarregador COLETOR DTM-310
                    nValor = 4;
                    break;
                case DataColectorModel.DTM400: //Descarregador COLETOR DTM-400
                    nValor = 5;
                    break;
                case DataColectorModel.DTM500: //Descarregador COLETOR DTM-500
                    nValor = 6;
                    break;
                case DataColectorModel.DTM700: //Descarregador COLETOR DTM-700
                    nValor = 7;
                    break;
                case DataColectorModel.DTM800: //Descarregador COLETOR DTM-800
                    nValor = 8;
                    break;
            }

            return nValor;
        }
        /// <summary>
        /// One stop bit gives code 1 and two give 3. Any other value keeps the default of 1.
        /// </summary>
        private int GetStopBitsNikonDLL()
        {
            int nValor = 1;
            switch (commParam.StopBit)
            {
                case 1:
                    nValor = 1;
                    break;
                case 2:
                    nValor = 3;
                    break;
            }
            return nValor;
        }

        /// <summary>
        /// Progress display only: the label shows the count that Descar updates, and the tick is
        /// silent while the count is still zero.
        /// </summary>
        private void OnNIKON_TIMER(object o, EventArgs e)
        {
            if (ma_nCounterCharNikon > 0)
            {
                string oszMessage = string.Format(CommunicationStringTable.Receiving, ma_nCounterCharNikon);
                WriteReceiveMessage(labelReceptionMessage, oszMessage);
            }
        }
        #endregion

        #region DataColectorNikon RAW V2.00

        private void OnRAW2_FIM_TIMER(object o, EventArgs e)
        {
            RAW2_FIM_TIMER.Enabled = false;
            FimProtocoloNikonRawV200();
        }

        /// <summary>
        /// Character code 26 ends the data. It is not stored, and the end message with the count
        /// goes through MudaBotaoReceber, which starts the close and finish chain. Every other
        /// character is appended, and the running length is shown.
        /// </summary>
        private void ProtocoloNikonRawV200(char ch)
        {
            if (ch == 26)
            {
                string oszMessage = string.Format(CommunicationStringTable.EndOfReception, ma_oszBuffer.Length);
                MudaBotaoReceber(oszMessage);
                return;
            }

            ma_oszBuffer.Append(ch);

            string oszReceived = string.Format(CommunicationStringTable.Receiving, ma_oszBuffer.Length);
            WriteReceiveMessage(labelReceptionMessage, oszReceived);
        }

        /// <summary>
        /// Empty data clears the label and shows NoData. Otherwise the buffer is saved unchanged.
        /// </summary>
        private void FimProtocoloNikonRawV200()
        {
            if (ma_oszBuffer.Length == 0)
            {
                WriteReceiveMessage(labelReceptionMessage, "");
                Cursor.Current = Cursors.Default;
                CPUserMessage.Show(CommunicationStringTable.NoData);
                return;
            }

            WriteReceiveMessage(labelReceptionMessage, CommunicationStringTable.DataReceived);

            InvokeGravarMedicoes();
        }
        #endregion

        /// <summary>
        /// Sets up the transmission page: shows the model name, selects coordinate transmission,
        /// disables Next and fills the point-file list.
        /// </summary>
        private void InitializeTransmissionTabPage()
        {
            string oszData = string.Format(CommunicationStringTable.String7, colectorsNames[(int)selectedModel]);
            WriteTransmissionMessage(labelTransmissionMessage, oszData);

            radioCoordinateTrans.Checked = true;
            buttonNext.Invoke(new EventHandler(delegate { buttonNext.Enabled = false; }));
            if (radioCoordinateTrans.Checked == true)
                FillListViewPointFile(listViewPointFiles);
        }

        /// <summary>
        /// Only coordinate transmission does anything here. With any other choice, only the wait
        /// message and the coordinate limits are set.
        /// </summary>
        private void InitiateDataTransmitting()
        {
            PutTransmissionWaitMessage();

            DefineCoordsLimit();

            if (radioCoordinateTrans.Checked)
            {
                // If no point document can be taken from the list, the method returns. No
                // transmission timers are created and the stop button stays disabled.
                if (!GetPointDocument(listViewPointFiles))
                    return;

                CheckCoordinatesValues();

                CreateTransmissionTimers();
                buttonStopTrans.Invoke(new EventHandler(delegate { buttonStopTrans.Enabled = true; }));

                StartTransmission();
            }
        }
    }
}
