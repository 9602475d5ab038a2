/*
 * Sends the points of coordinateDoc to several data-collector models over commManager.commPort,
 * each with its own record layout and pacing. TransmissionProtocolGts600 writes every record in
 * one loop and ends with chEOT. The KOLIDA445 and DTM300 methods queue one command per point and
 * advance the queue only when the collector answers ACK (0x06), driven by short send timers. The
 * Leica methods first run a command dialogue keyed on ma_nOperacao to read the job list, then,
 * once a job is chosen, stream a prebuilt buffer one character per timer tick and pause after each
 * line for the reply. The Nikon DLL methods write the records to a temporary file and pass its
 * path to Carreg.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Janus.Windows.EditControls;

using SysaNix;
using TortaTix.Point;
using TortaTix.Surveying.Coordinates;
using CPGraphic;
using Microsoft.Win32.SafeHandles;
using CPGraphic.Document;
using TortaTix.Surveying;
using TortaTix.General;
using Bentley.topoGRAPH.Dialogs.DlgBasic;

namespace Bentley.topoGRAPH.Dialogs.Surveying.Communication
{
    public partial class DlgCommunicationWizard : DlgParent
    {
        #region Protocol Method Implementation

        /// <summary>
        /// Ignores ch and sends the whole document within this one call: each point becomes a
        /// name,X,Y,Z,description record ending in CR LF, written straight to the port with
        /// Delay(100) after it and no reply awaited. With zero points the loop body never runs, so
        /// chEOT is not sent and the FECHAR_SERIAL timer is not armed.
        /// </summary>
        private void TransmissionProtocolGts600(char ch)
        {
            // Testa se pedido de transmissão é para todas as coordenadas
            for (int i = 0; i < coordinateDoc.CoordinatePoints.Count; i++)
            {
                string oszStr = "";

                // Right-aligns the 1-based counter in five characters for the progress text, e.g.
                // point 7 becomes four spaces then "7".
                oszStr = string.Format("{0,5}", (i + 1));
                WriteTransmissionMessage(labelTransmissionMessage, string.Format(CommunicationStringTable.TrasmittingPointOfN, oszStr, coordinateDoc.CoordinatePoints.Count));

                CPCoordinate c = coordinateDoc.CoordinatePoints[i];

                double dX = c.Point.X;
                double dY = c.Point.Y;
                string oszX = "";
                string oszY = "";
                string oszZ = "";
                string oszDescricao = "";

                // The invariant culture keeps a dot as decimal separator so the comma stays the
                // field separator; four decimals, e.g. 1234.5 gives "1234.5000".
                oszX = string.Format(System.Globalization.CultureInfo.InvariantCulture.NumberFormat,
                    "{0:0.0000}", dX);
                oszY = string.Format(System.Globalization.CultureInfo.InvariantCulture.NumberFormat,
                    "{0:0.0000}", dY);

                // PositiveInfinity marks a point without height; it goes out as "0.000" rather
                // than as an infinity symbol.
                if (c.Point.Z == double.PositiveInfinity)
                {
                    oszZ = string.Format(System.Globalization.CultureInfo.InvariantCulture.NumberFormat,
                        "{0:0.000}", 0);
                }
                else
                {
                    oszZ = string.Format(System.Globalization.CultureInfo.InvariantCulture.NumberFormat,
                        "{0:0.000}", c.Point.Z);
                }

                oszStr = c.Name;
                // Name and description pass through CPUtils.RemoveDiacritical in place before they
                // enter the record.
                CPUtils.RemoveDiacritical(ref oszStr, true, false);
                oszDescricao = c.Description;
                CPUtils.RemoveDiacritical(ref oszDescricao, true, false);
                // Example for a point with no height: "P1,100.0000,200.0000,0.000,FENCE" followed
                // by CR LF.
                string oszBuffer = string.Format("{0},{1},{2},{3},{4}{5}{6}", oszStr, oszX, oszY, oszZ, oszDescricao, '\r', '\n');

                commManager.commPort.Write(oszBuffer);

                Delay(100);

                // The end marker goes out only after the last record, and only the first element
                // of chEOT is written.
                if (i == (coordinateDoc.CoordinatePoints.Count - 1))
                {
                    // enviar EOT
                    commManager.commPort.Write(chEOT, 0, 1);

                    WriteTransmissionMessage(labelTransmissionMessage, CommunicationStringTable.EndOfTransmission);

                    SetFECHAR_SERIAL_TIMER(1000); 
                }
            }
        }

        /// <summary>
        /// Only DataColectorModel.KOLIDA445 and KOLIDA442R are handled; any other model returns
        /// without sending. Both build their data first; KOLIDA442R then hands ma_oszBuffer to the
        /// generic flow timer, while KOLIDA445 uses the ACK-paced command list.
        /// </summary>
        private void StartTransmissionKolida()
        {
            if ((selectedModel == DataColectorModel.KOLIDA445)||(selectedModel == DataColectorModel.KOLIDA442R))
            {
                MontaBufferParaKolidaKTS445_KTS442R();
                if (selectedModel == DataColectorModel.KOLIDA442R)
                {
                    SetGENERICA_FLUXO_SEND_TIMER(10);
                    return;
                }

                // Resets the acknowledged-record counter that OnKOLIDA445_SEND_TIMER shows, so the
                // first record reports 0.
                contaRegKOLIDA445 = 0;
                SetKOLIDA445_SEND_TIMER(10);
            }
        }

        /// <summary>
        /// Builds output for both models in one pass: KOLIDA442R records are appended to
        /// ma_oszBuffer, KOLIDA445 records go to a list that replaces ma_aoszComandosKOLIDA445 at
        /// the end, which is left empty for KOLIDA442R.
        /// </summary>
        private void MontaBufferParaKolidaKTS445_KTS442R()
        {
            string oszFormat = "";
            string oszFormat2 = "";

            int nCampoPONTO = 16;
            int nCampoOBS = 16;

            // oszFormat2 right-aligns text in 16 characters; oszFormat is then reassigned to three
            // decimals for the coordinates.
            oszFormat2 = oszFormat = "{0,16}";
            oszFormat = "{0:0.000}";

            ma_nCountReg = 0;
            ma_oszBuffer = new StringBuilder();

            List<string> lstPontosParaKolida445 = new List<string>();

            foreach (CPCoordinate c in coordinateDoc.CoordinatePoints)
            {
                string oszName;
                string oszX;
                string oszY;
                string oszZ;
                string oszDesc;
                oszName = "";
                oszX = "";
                oszY = "";
                oszZ = "";
                oszDesc = "";

                // Names longer than 16 characters are cut to their first 16 before padding, so the
                // name field is always exactly 16 wide; e.g. "P12" becomes 13 spaces then "P12".
                if (c.Name.Length > nCampoPONTO)
                {
                    oszName = string.Format(oszFormat2, c.Name.Substring(0, nCampoPONTO));
                }
                else
                {
                    oszName = string.Format(oszFormat2, c.Name);
                }

                if (c.Description.Length > nCampoOBS)
                {
                    oszDesc = string.Format(oszFormat2, c.Description.Substring(0, nCampoOBS));
                }
                else
                {
                    oszDesc = string.Format(oszFormat2, c.Description);
                }

                // Testa se ponto possui coordenadas X, Y e Z
                if (c.Point.X != double.PositiveInfinity)
                {
                    // A coordinate equal to PositiveInfinity stays an empty string, so the record
                    // keeps its commas but has an empty field there.
                    oszX = string.Format(System.Globalization.CultureInfo.InvariantCulture.NumberFormat, oszFormat, c.Point.X);
                }
                if (c.Point.Y != double.PositiveInfinity)
                {
                    oszY = string.Format(System.Globalization.CultureInfo.InvariantCulture.NumberFormat, oszFormat, c.Point.Y);
                }
                if (c.Point.Z != double.PositiveInfinity)
                {
                    // Z uses the same three-decimal format as X and Y.
                    oszZ = string.Format(System.Globalization.CultureInfo.InvariantCulture.NumberFormat, oszFormat, c.Point.Z);
                }
                string oszBuff = "";


                //
                // Testa se aparelho é Kolida KTS-442R (nova Versão do Topograph)
                // São enviados comandos em um buffer mais bloco final
                //
                if (selectedModel == DataColectorModel.KOLIDA442R)
                {
                    // KOLIDA442R records start with STX (0x02) and send Y before X, while the
                    // KOLIDA445 record below sends X before Y. Example for X=10, Y=20 and no
                    // height: STX, "/Dg 20.000,10.000,," and the padded name, then CR LF.
                    oszBuff = string.Format("{0}/Dg {1},{2},{3},{4}{5}{6}", '\x02', oszY, oszX, oszZ, oszName, '\r', '\n');
                    ma_oszBuffer.Append(oszBuff);
                }
                else
                {
                    oszBuff = string.Format("/Dg {0},{1},{2},{3}{4}{5}", oszX, oszY, oszZ, oszName, '\r', '\n');
                    lstPontosParaKolida445.Add(oszBuff);
                }
            }

            // Assigned only after the loop, so the KOLIDA445 queue is swapped in whole and any
            // commands left from an earlier run are dropped.
            ma_aoszComandosKOLIDA445 = lstPontosParaKolida445;
        }

        /// <summary>
        /// Receives each character during a KOLIDA445 send. Anything but ACK (0x06) re-arms the
        /// send timer without removing the head command, so the same record is written again. ACK
        /// stops the wait timer, counts the record and drops it from the queue before arming the
        /// next send.
        /// </summary>
        private void TransmissionProtocolKOLIDA445(char ch)
        {
            if (ch != '\x06')
            {
                SetKOLIDA445_SEND_TIMER(10);
                return;
            }

            Console.WriteLine("ACK received");
            KOLIDA445_FIM_ESPERA_TIMER.Enabled = false;
            contaRegKOLIDA445++;
            ma_aoszComandosKOLIDA445.RemoveAt(0);
            SetKOLIDA445_SEND_TIMER(10);
        }

        /// <summary>
        /// Writes the head of the queue without removing it; removal waits for the ACK in
        /// TransmissionProtocolKOLIDA445. The send timer is switched off after each write so only
        /// one command is outstanding, and KOLIDA445_FIM_ESPERA_TIMER is armed with 60000 to catch
        /// a missing ACK.
        /// </summary>
        private void OnKOLIDA445_SEND_TIMER(object o, EventArgs e)
        {
            if (ma_aoszComandosKOLIDA445.Count > 0)
            {
                string oszCommand = ma_aoszComandosKOLIDA445[0];
                commManager.commPort.Write(oszCommand);
                // Every KOLIDA445 record starts with '/', so the count is shown on each send; it
                // is the number already acknowledged, e.g. 0 while the first point is in flight.
                if (oszCommand[0] == '/')
                {
                    string oszMsg = string.Format(CommunicationStringTable.PointsTransmitted, contaRegKOLIDA445);
                    WriteTransmissionMessage(labelTransmissionMessage, oszMsg);
                }
                KOLIDA445_SEND_TIMER.Enabled = false;
                SetKOLIDA445_FIM_ESPERA_TIMER(60000);
            }
            else
            {
                // Empty queue: every record was acknowledged, so the sequence ends here.
                KOLIDA445_SEND_TIMER.Enabled = false;
                WriteTransmissionMessage(labelTransmissionMessage, CommunicationStringTable.EndOfTransmission);
                SetFECHAR_SERIAL_TIMER(1000);
            }

        }

        /// <summary>
        /// Handler for KOLIDA445_FIM_ESPERA_TIMER, reached when no ACK switched it off in time;
        /// both timers are stopped so no further record is written after the error.
        /// </summary>
        private void OnKOLIDA445_FIM_ESPERA_TIMER(object o, EventArgs e)
        {
            KOLIDA445_SEND_TIMER.Enabled = false;
            KOLIDA445_FIM_ESPERA_TIMER.Enabled = false;

            // Não foi recebido um ACK do Colector
            WriteTransmissionMessage(labelTransmissionMessage, CommunicationStringTable.TransmissionErrorDetected);

            SetFECHAR_SERIAL_TIMER(1000);
        }

        /// <summary>
        /// Second stage of the Leica path, run after the job list is filled. It needs a selected
        /// item in listViewJobName: the item's Tag is the 1-based index set by FillLeicaJobNames,
        /// and its trimmed text is later compared with the job name the collector reports. The
        /// reply to "FORM/SET/0" is handled in the LEICA_GET_FORMSET branch of
        /// TransmissionProtocolLeica.
        /// </summary>
        private void StartTransmissionLeica()
        {
            // The buffer is built before any command goes out, so OnLEICA_SEND_TIMER can start as
            // soon as the job is confirmed.
            CreateTransmissionBufferLeica();
            ListViewItem item = listViewJobName.SelectedItems[0];
            ma_nIndiceObra = (int)item.Tag;
            ma_oszNomeObraSelecao = item.Text.Trim();

            WriteTransmissionMessage(labelTransmissionMessage, CommunicationStringTable.PreparingDataToTransmit);

            //
            // Obtém FORMSET atual (não será usada a função MoveOp(formset) do Leica
            ma_nOperacao = ColectorOperation.LEICA_GET_FORMSET;
            TransmiteComando("FORM/SET/0");
        }

        /// <summary>
        /// First stage of the Leica path. Clears the receive state and starts the handshake only
        /// when the port was closed and OpenPort succeeds; because of the &amp;&amp; order OpenPort
        /// is not called on a port already open, and then nothing is sent.
        /// </summary>
        private void GetJobNameFromLeica()
        {
            ma_oszBuffRec = "";
            ma_bIniciou = false;
            ma_bLigou = false;
            ma_bReceived = false;

            if (commManager.commPort.IsOpen == false && commManager.OpenPort())
            {
                ma_nOperacaoFase = 0;
                IniciaCommLeica();
            }
        }

        /// <summary>
        /// Fills listViewJobName from the stored JOB/CONF/LIST lines, taking the trimmed text
        /// before the first comma as the job name. Blank names are skipped and do not advance j, so
        /// Tags count added items only; e.g. lines "A,..", " ,..", "B,.." give A=1 and B=2.
        /// </summary>
        private void FillLeicaJobNames()
        {
            int j = 1;
            foreach (string s in ma_aoszBuffObra)
            {
                string[] data = s.Split(',');
                string jobName = data[0].Trim();
                if (jobName.Length > 0)
                {
                    ListViewItem newitem = new ListViewItem();
                    newitem.Text = jobName;
                    newitem.Tag = j++;
                    listViewJobName.Items.Add(newitem);
                }
            }
        }

        /// <summary>
        /// Sends "a" in state LEICA_INIT; the reply line is handled in CommCharLeicaTransmission,
        /// while LEICA_INIT_TIMER and ma_startTime handle a collector that stays silent.
        /// </summary>
        private void IniciaCommLeica()
        {
            ma_nOperacao = ColectorOperation.LEICA_INIT;
            TransmiteComando("a");
            Console.WriteLine("Sent command a");
            ma_startTime = DateTime.Now;
            SetLEICA_INIT_TIMER(500);
        }

        /// <summary>
        /// Builds the whole Leica stream in ma_oszBuffer: one line per point starting with EOT
        /// (0x04), then an STX block and an ETX block. These leading control characters are markers
        /// for OnLEICA_SEND_TIMER, which does not write them, so the port receives the rest of each
        /// line.
        /// </summary>
        private void CreateTransmissionBufferLeica()
        {
            ma_oszBuffer = new StringBuilder();
            string oszBuff = "";

            foreach (CPCoordinate cc in coordinateDoc.CoordinatePoints)
            {
                // Points past coordsLimitValue are left out (X uses >=, Y uses >), so the stream
                // can hold fewer records than CoordinatePoints.Count.
                if (cc.Point.X >= coordsLimitValue || cc.Point.Y > coordsLimitValue) continue;
                // No height (PositiveInfinity) is sent as 0.
                double fH = cc.Point.Z == double.PositiveInfinity ? 0 : cc.Point.Z;
                // Arredonda para milímetro
                fH = CPMath.Fix(fH, 3);

                double fE = CPMath.Fix(cc.Point.X, 3);
                double fN = CPMath.Fix(cc.Point.Y, 3);

                string oszPonto = "";
                string oszNorte = "";
                string oszLeste = "";
                string oszAlt = "";

                // Names are left-padded with '0' to 16 characters, e.g. "P7" gives 14 zeros then
                // "P7"; longer names are not cut.
                oszPonto = cc.Name.PadLeft(16, '0');

                // Values go out in millimetres as whole numbers 16 characters wide: positives use
                // 16 digits, negatives 15 so the minus sign fills the sixteenth. E.g. 123.456
                // gives "0000000000123456" and -1.5 gives "-000000000001500".
                if (fE < 0)
                    oszLeste = string.Format("{0:000000000000000.}", fE * 1000);
                else
                    oszLeste = string.Format("{0:0000000000000000.}", fE * 1000);

                if (fN < 0)
                    oszNorte = string.Format("{0:000000000000000.}", fN * 1000);
                else
                    oszNorte = string.Format("{0:0000000000000000.}", fN * 1000);

                if (fH < 0)
                    oszAlt = string.Format("{0:000000000000000.}", fH * 1000);
                else
                    oszAlt = string.Format("{0:0000000000000000.}", fH * 1000);

                // Line layout: marker, "*110001+" and name, then " 81...0+" easting, " 82...0+"
                // northing, " 83...0+" height, a trailing space and CR LF.
                oszBuff = string.Format("{0}*110001+{1} 81...0+{2} 82...0+{3} 83...0+{4} {5}{6}",
                    '\x04', oszPonto, oszLeste, oszNorte, oszAlt, '\r', '\n');
                ma_oszBuffer.Append(oszBuff);
            }

            // Closing blocks: STX with a space, then ETX with SUB (0x1A); once the markers are
            // skipped they send the same " " and SUB lines as StopTransmissionLeica.
            oszBuff = string.Format("{0}{1}{2}{3}", '\x02', ' ', '\r', '\n');
            ma_oszBuffer.Append(oszBuff);

            oszBuff = string.Format("{0}{1}{2}{3}", '\x03', '\x1a', '\r', '\n');
            ma_oszBuffer.Append(oszBuff);
        }
        /// <summary>
        /// Watches the handshake. Once the first reply has set ma_bReceived it only reports
        /// success. Otherwise, after more than 1 s it resends "a" if another state has taken over,
        /// and after more than 6 s since ma_startTime it reports no response and arms the
        /// FECHAR_SERIAL timer.
        /// </summary>
        private void OnLEICA_INIT_TIMER(object o, EventArgs e)
        {
            if (ma_bReceived == true)
            {
                LEICA_INIT_TIMER.Enabled = false;
                WriteTransmissionMessage(labelTransmissionMessage, CommunicationStringTable.Communicating);
                Console.WriteLine("Communication with Leica was established");
            }
            else
            {
                DateTime currTime = DateTime.Now;
                TimeSpan timeSpan = currTime - ma_startTime;
                double nSeconds = timeSpan.TotalSeconds;
                if (nSeconds > 1)
                {
                    // Stops polling when the port is no longer open.
                    if (commManager.commPort.IsOpen == false)
                    {
                        LEICA_INIT_TIMER.Enabled = false;
                        return;
                    }
                    // Resending resets ma_startTime, so the 6 s limit counts from the last "a"
                    // sent.
                    if (ma_nOperacao != ColectorOperation.LEICA_INIT)
                    {
                        ma_nOperacao = ColectorOperation.LEICA_INIT;
                        TransmiteComando("a");
                        ma_startTime = DateTime.Now;
                    }

                    if (nSeconds > 6)
                    {
                        LEICA_INIT_TIMER.Enabled = false;
                        WriteTransmissionMessage(labelTransmissionMessage, CommunicationStringTable.EquipmentNotResponding);
                        SetFECHAR_SERIAL_TIMER(500);
                    }
                }
            }
        }

        /// <summary>
        /// Writes one character of ma_oszBuffer per tick. Leading STX, ETX or EOT markers only set
        /// finalBlock to 1, 2 or 0 and are dropped unsent. When '\n' is written the timer stops and
        /// the state becomes LEICA_GET_RESP; CommCharLeicaTransmission re-arms the timer once the
        /// reply line arrives, so every line waits for its answer.
        /// </summary>
        private void OnLEICA_SEND_TIMER(object o, EventArgs e)
        {
            // Testa se existe buffer para transmissão
            if (ma_oszBuffer.Length <= 0)
            {
                // An empty buffer means every line has been sent and answered.
                LEICA_SEND_TIMER.Enabled = false;

                // Estado final = IDLE
                ma_nOperacao = ColectorOperation.NADA;

                //
                // CLOSE não suportado pelo equipamento
                //
                this.buttonStopTrans1.Invoke(new MethodInvoker(delegate { buttonStopTrans1.Enabled = false; }));


                WriteTransmissionMessage(labelTransmissionMessage, CommunicationStringTable.EndOfTransmission);
                SetFECHAR_SERIAL_TIMER(500);
            }
            else
            {
                // Testa se ultimo bloco descarregado foi um STX, um ETX ou um EOT
                if (ma_oszBuffer[0] == '\x02')
                    finalBlock = 1;
                else if (ma_oszBuffer[0] == '\x03')
                    finalBlock = 2;
                else if (ma_oszBuffer[0] == '\x04')
                    finalBlock = 0;
                else
                {
                    // Pending input is discarded just before the line ends, so the next reply read
                    // belongs to this line.
                    if (ma_oszBuffer[0] == '\n') commManager.commPort.DiscardInBuffer();
                    commManager.commPort.Write(ma_oszBuffer.ToString().ToArray(), 0, 1);
                }

                if (ma_oszBuffer[0] == '\n')
                {
                    LEICA_SEND_TIMER.Enabled = false;
                    ma_nOperacao = ColectorOperation.LEICA_GET_RESP;
                    // The count is capped at the point count because the STX and ETX blocks also
                    // end in '\n'; e.g. with 3 points the two closing blocks leave it at 3.
                    if (ma_nCountReg < coordinateDoc.CoordinatePoints.Count)
                        ma_nCountReg++;

                    WriteTransmissionMessage(labelTransmissionMessage, string.Format(CommunicationStringTable.TrasmittingPointOfN,
                                           ma_nCountReg, coordinateDoc.CoordinatePoints.Count));
                    if (finalBlock == 0)
                        Console.WriteLine("Point {0} sent to Leica/Geomax/Sanding", ma_nCountReg);
                    else
                        Console.WriteLine("Final block {0} sent to Leica/Geomax/Sanding", finalBlock);
                }

                // Retira caracter do buffer
                ma_oszBuffer.Remove(0, 1);
            }
        }

        /// <summary>
        /// Every command is terminated with CR LF.
        /// </summary>
        private void TransmiteComando(string oszComando)
        {
            oszComando += '\r';
            oszComando += '\n';

            commManager.commPort.Write(oszComando);
        }

        /// <summary>
        /// Sends the same " " and SUB lines that close a normal stream, each followed by
        /// Delay(200), without waiting for replies.
        /// </summary>
        private void StopTransmissionLeica()
        {
            string oszBuff = string.Format("{0}{1}{2}", ' ', '\r', '\n');
            commManager.commPort.Write(oszBuff);
            Delay(200);
            oszBuff = string.Format("{0}{1}{2}", '\x1a', '\r', '\n');
            commManager.commPort.Write(oszBuff);
            Delay(200);
        }


        /// <summary>
        /// Reads whatever the port holds into leicaDataBuffer and handles the collected text only
        /// when this read ends in '\n'; carriage returns are skipped. The handshake and
        /// LEICA_GET_RESP branches act on the first line end and break, so anything after it in the
        /// same batch is lost when the buffer is cleared; other states pass every character to
        /// TransmissionProtocolLeica.
        /// </summary>
        private void CommCharLeicaTransmission()
        {
            string line = commManager.commPort.ReadExisting();

            if (line.Length == 0) return;

            leicaDataBuffer += line;

            // Se último caracter de string não for '\n' aguarda formar um comando inteiro
            if (line[line.Length - 1] == '\n')
            {
                Console.WriteLine("Received databuffer: {0}", leicaDataBuffer);
                foreach (char c in leicaDataBuffer)
                {
                    if (c == '\r') continue;

                    // A reply to "a" moves to LEICA_TEST and sends "c"; a reply to "c" moves to
                    // LEICA_GET_FIRMWARE and sends "CONF/182", which starts the dialogue in
                    // TransmissionProtocolLeica.
                    if ((ma_nOperacao == ColectorOperation.LEICA_INIT) || (ma_nOperacao == ColectorOperation.LEICA_TEST))
                    {
                        // The handshake timeout stops at the first character handled in these
                        // states.
                        LEICA_INIT_TIMER.Enabled = false;
                        if (c != '\n') continue;
                        if (ma_nOperacao == ColectorOperation.LEICA_INIT)
                        {
                            ma_nOperacao = ColectorOperation.LEICA_TEST;
                            TransmiteComando("c");
                            ma_bReceived = true;
                            Console.WriteLine("Communication established. Sent command c to Leica");
                        }
                        else if (ma_nOperacao == ColectorOperation.LEICA_TEST)
                        {
                            ma_oszBuffRec = "";
                            ma_nOperacao = ColectorOperation.LEICA_GET_FIRMWARE;
                            TransmiteComando("CONF/182");
                            Console.WriteLine("Sent command CONF/182 to Leica");
                        }
                        break;
                    }
                    else if (ma_nOperacao == ColectorOperation.LEICA_GET_RESP)
                    {
                        if (c != '\n') continue;
                        // A reply starting with '@' ends the send with an error for LEICA and
                        // GEOMAX_ZOOM2030 but counts as a normal answer for SANDING_755R; any
                        // other reply re-arms OnLEICA_SEND_TIMER for the next line.
                        if (leicaDataBuffer[0] == '@')
                        {
                            if ((selectedModel == DataColectorModel.LEICA) || (selectedModel == DataColectorModel.GEOMAX_ZOOM2030))
                            {
                                WriteTransmissionMessage(labelTransmissionMessage, CommunicationStringTable.TransmissionErrorDetected);
                                SetFECHAR_SERIAL_TIMER(500);
                            }
                            else if (selectedModel == DataColectorModel.SANDING_755R)
                            {
                                Console.WriteLine("Sanding transmission OK");
                                SetLEICA_SEND_TIMER(10);
                            }
                        }
                        else
                        {
                            if (leicaDataBuffer[0] == '?') Console.WriteLine("GeoMax/Sanding transmission OK");
                            SetLEICA_SEND_TIMER(10);
                        }
                        ma_nOperacao = ColectorOperation.NADA;
                        break;
                    }
                    else
                    {
                        TransmissionProtocolLeica(c);
                    }
                }

                // Cleared only after a batch ending in '\n' was handled; a partial read stays for
                // the next call.
                leicaDataBuffer = "";
            }
        }

        /// <summary>
        /// State machine for line replies, keyed on ma_nOperacao, with characters gathered in
        /// ma_oszBuffRec until '\n'. Job-list chain: LEICA_GET_FIRMWARE, LEICA_GET_OUTPUTFORMAT and
        /// LEICA_GET_INSTRTYPE drop their reply and send the next command; the three LIST states
        /// store one line per reply and send "?" for the next until a line starting with SUB
        /// (0x1A). Send chain: LEICA_GET_FORMSET, then LEICA_GET_JOBSNDCOORD.
        /// </summary>
        private void TransmissionProtocolLeica(char ch)
        {
            if (ch == '\n')
            {
                Console.WriteLine("At TransmissionProtocolLeica(): {0}", ma_oszBuffRec);
                if (ma_nOperacao == ColectorOperation.LEICA_GET_FIRMWARE)
                {
                    ma_oszBuffRec = "";
                    ma_nOperacao = ColectorOperation.LEICA_GET_OUTPUTFORMAT;
                    TransmiteComando("CONF/136");
                    Console.WriteLine("Sent command CONF/136 to Leica\n");
                }
                else if (ma_nOperacao == ColectorOperation.LEICA_GET_OUTPUTFORMAT)
                {
                    ma_oszBuffRec = "";
                    ma_nOperacao = ColectorOperation.LEICA_GET_INSTRTYPE;
                    TransmiteComando("GET//WI13");
                    Console.WriteLine("Sent command GET//WI13 to Leica\n");
                }
                else if (ma_nOperacao == ColectorOperation.LEICA_GET_INSTRTYPE)
                {
                    ma_oszBuffRec = "";
                    ma_aoszBuffCod.Clear();
                    ma_nOperacao = ColectorOperation.LEICA_GET_CODECONFLIST;
                    TransmiteComando("CODE/CONF/LIST");
                    Console.WriteLine("Sent command CODE/CONF/LIST to Leica\n");
                }
                else if (ma_nOperacao == ColectorOperation.LEICA_GET_CODECONFLIST)
                {
                    // A line starting with SUB ends the list and is not stored; the next list
                    // starts from an emptied collection.
                    if (ma_oszBuffRec[0] == '\x1a')
                    {
                        ma_nOperacao = ColectorOperation.LEICA_GET_JOBCONFLIST;
                        ma_oszBuffRec = "";
                        ma_aoszBuffObra.Clear();
                        TransmiteComando("JOB/CONF/LIST");
                        Console.WriteLine("Sent command JOB/CONF/LIST to Leica\n");
                    }
                    else
                    {
                        ma_aoszBuffCod.Add(ma_oszBuffRec);
                        ma_oszBuffRec = "";
                        TransmiteComando("?");
                    }
                }
                else if (ma_nOperacao == ColectorOperation.LEICA_GET_JOBCONFLIST)
                {
                    if (ma_oszBuffRec[0] == '\x1a')
                    {
                        ma_nOperacao = ColectorOperation.LEICA_GET_FORMCONFLIST;
                        ma_oszBuffRec = "";
                        ma_aoszBuffForm.Clear();
                        TransmiteComando("FORM/CONF/LIST");
                        Console.WriteLine("Sent command FORM/CONF/LIST to Leica\n");
                    }
                    else
                    {
                        ma_aoszBuffObra.Add(ma_oszBuffRec);
                        ma_oszBuffRec = "";
                        TransmiteComando("?");
                    }
                }
                else if (ma_nOperacao == ColectorOperation.LEICA_GET_FORMCONFLIST)
                {
                    if (ma_oszBuffRec[0] == '\x1a')
                    {
                        ma_oszBuffRec = "";
                        // Invoke runs FillLeicaJobNames on the control's thread; this ends the
                        // first stage, and a job must then be selected before
                        // StartTransmissionLeica.
                        this.Invoke(m_FillLeicaJobNames);
                        //
                        // CLOSE não suportado pelo equipamento
                        //
                        buttonStopTrans1.Invoke(new MethodInvoker(delegate { buttonStopTrans1.Enabled = false; }));
                    }
                    else
                    {
                        ma_aoszBuffForm.Add(ma_oszBuffRec);
                        ma_oszBuffRec = "";
                        TransmiteComando("?");
                    }
                }
                else if (ma_nOperacao == ColectorOperation.LEICA_GET_FORMSET)
                {
                    // The form set reply is kept in ma_oszCurrentFormSet, then the job index
                    // chosen in StartTransmissionLeica is requested.
                    ma_oszCurrentFormSet = ma_oszBuffRec;
                    ma_oszBuffRec = "";
                    string oszBuff = "";
                    ma_nOperacao = ColectorOperation.LEICA_GET_JOBSNDCOORD;
                    oszBuff = string.Format("JOB/SND/COORD/{0}", ma_nIndiceObra);
                    TransmiteComando(oszBuff);
                }
                else if (ma_nOperacao == ColectorOperation.LEICA_GET_JOBSNDCOORD)
                {
                    // The reported name is the trimmed text before the first comma, compared with
                    // the selection ignoring case; e.g. "job1 ,x" matches "JOB1". On a mismatch
                    // the send ends with an error and no coordinates go out.
                    string oszJobName = ma_oszBuffRec;
                    ma_oszBuffRec = "";
                    int nPos = oszJobName.IndexOf(',');
                    if (nPos >= 0)
                        oszJobName = oszJobName.Substring(0, nPos);
                    oszJobName = oszJobName.Trim();
                    if (string.Compare(ma_oszNomeObraSelecao, oszJobName, true) != 0)
                    {
                        ma_nOperacao = ColectorOperation.NADA;
                        WriteTransmissionMessage(labelTransmissionMessage, CommunicationStringTable.TransmissionErrorDetected);
                        SetFECHAR_SERIAL_TIMER(500);
                        return;
                    }

                    ma_nOperacao = ColectorOperation.NADA;
                    // Pending input is discarded before streaming starts, so the first reply read
                    // answers the first line.
                    commManager.commPort.DiscardInBuffer();
                    SetLEICA_SEND_TIMER(10);

                    //
                    // Habilita CLOSE durante a transmissão
                    //
                    buttonStopTrans1.Invoke(new MethodInvoker(delegate { buttonStopTrans1.Enabled = true; }));
                }
            }
            else
            {
                // Characters other than '\n' build the current reply line; '\r' never reaches here
                // because CommCharLeicaTransmission skips it.
                ma_oszBuffRec += ch;
            }
        }
        #endregion

        #region Nikon DLL/EXE functions
        /// <summary>
        /// Resets the DLL flag and character counter, appends the records to ma_oszBuffer and hands
        /// them to TransmitData within the same call.
        /// </summary>
        private void TransmiteCoordenadasNikonDLL()
        {
            // Faz setagem das variáveis globais
            ma_nNikonFlag = 0;
            ma_nCounterCharNikon = 0;

            // Monta buffer contendo as coordenadas
            CreateTransmissionBufferNikonDll();

            TransmitData();
        }

        /// <summary>
        /// Appends one line per point: name,description,X,Y,Z and CR LF, with name and description
        /// cut to 9 characters and three decimals in the invariant culture. E.g. "BOUNDARY123"
        /// becomes "BOUNDARY1"; a point with no height gets "0.000".
        /// </summary>
        private void CreateTransmissionBufferNikonDll()
        {
            double dX;
            double dY;
            double dZ;
            int nLen;
            string oszName;
            string oszDesc;
            string oszBuff;

            foreach (CPCoordinate cc in coordinateDoc.CoordinatePoints)
            {
                dX = cc.Point.X;
                dY = cc.Point.Y;
                dZ = double.PositiveInfinity;
                dZ = cc.Point.Z == double.PositiveInfinity ? 0 : cc.Point.Z;

                if (cc.Name.Length > 9)
                    nLen = 9;
                else
                    nLen = cc.Name.Length;

                oszName = cc.Name.Substring(0, nLen);

                if (cc.Description.Length > 9)
                    nLen = 9;
                else
                    nLen = cc.Description.Length;

                oszDesc = cc.Description.Substring(0, nLen);
                oszBuff = string.Format(System.Globalization.CultureInfo.InvariantCulture.NumberFormat,
                                        "{0},{1},{2:0.000},{3:0.000},{4:0.000}{5}{6}",
                                        oszName, oszDesc, dX, dY, dZ, '\r', '\n');
                // Acrescenta string ao buffer
                ma_oszBuffer.Append(oszBuff);
            }
        }

        /// <summary>
        /// Collects port settings and a device code, writes ma_oszBuffer to a temporary file under
        /// AppCfg.Instance.SurveyPath and calls Carreg with that path. Results are reported after
        /// the call returns: a non-zero flag as an error, a positive return value as a DLL error
        /// with its code, and a zero flag as end of transmission.
        /// </summary>
        private void TransmitData()
        {
            //
            // Prepara para chamar função Carreg do módulo C que execute um P/Invk na Dll
            //
            int nPortNumber = commParam.PortNumber;            //1
            int nDataSize = commParam.DataBits;                //8
            int nParity = GetParidadeNikonDLL();                //0=No parity 1=Odd Parity, 2=Even Parity
            int nBaudRate = GetTaxaNikonDLL();                  //9600
            int nStopBits = GetStopBitsNikonDLL();              //1   
            int nAparelho = GetAparelhoNikonDLL(selectedModel);        //0-Nivel
            // Content type: 1 for COORDINATES, 2 for any other dataType.
            int nContType = (dataType == ReceivingDataType.COORDINATES) ? 1 : 2;

            //
            // Verifica erros possíveis
            //
            if (nAparelho == 0) return;
            // Reached only with a non-zero device code; a code of 0 returns before the file is
            // written or Carreg is called.
            const string oszTempCor = "NIKONCOR.TMP";   // Nome do arquivo temporário a ser usado pela Dll da Nikon
            string oszTempCorrente = string.Format("{0}\\{1}", AppCfg.Instance.SurveyPath, oszTempCor);

            // One extra element keeps a trailing '\0' after the copied path, so Carreg receives a
            // zero-terminated string.
            char[] cFileWithPath = new char[oszTempCorrente.Length + 1];

            // limpar variavel cFileWithPath
            Array.Clear(cFileWithPath, 0, oszTempCorrente.Length + 1);

            // Copia arquivo temporário para variavel cFileWithPath
            for (int i = 0; i < oszTempCorrente.Length; i++)
            {
                cFileWithPath[i] = oszTempCorrente[i];
            }

            // Grava um arquivo temporário com o conteúdo da variale ma_oszBuffer
            using (StreamWriter writer = new StreamWriter(oszTempCorrente, false))
            {
                // The file is overwritten (append false) and closed by the using block before
                // Carreg is called.
                writer.Write(ma_oszBuffer.ToString());
            }

            //
            // Ativa Timer
            //
            SetNIKON_TIMER(100);

            // 
            // Faz chamada da função na DLL da Nikon
            //
            IntPtr pNikonFlag = Marshal.AllocHGlobal(sizeof(int));
            // The flag is an int in unmanaged memory, zeroed here; its address goes to Carreg and
            // it is freed right after being read back.
            Marshal.WriteInt32(pNikonFlag, 0);

            // ma_nCounterCharNikon is passed by ref; OnNIKON_SEND_TIMER shows it whenever it is
            // above zero.
            int nErroNikon = Carreg(cFileWithPath, nPortNumber, nDataSize, nParity, nBaudRate, nStopBits, nAparelho, nContType, ref ma_nCounterCharNikon, pNikonFlag);

            // The flag is read back from the memory the call writes to.
            ma_nNikonFlag = Marshal.ReadInt32(pNikonFlag);
            Marshal.FreeHGlobal(pNikonFlag);

            //
            // Testa se aconteceu algum erro
            //
            if (ma_nNikonFlag != 0)
                WriteTransmissionMessage(labelTransmissionMessage, CommunicationStringTable.TransmissionErrorDetected);

            if (nErroNikon > 0)
                WriteTransmissionMessage(labelTransmissionMessage, string.Format(CommunicationStringTable.NikonDllCommError, nErroNikon));

            if (ma_nNikonFlag == 0)
                WriteTransmissionMessage(labelTransmissionMessage, CommunicationStringTable.EndOfTransmission);

            NIKON_SEND_TIMER.Enabled = false;
        }

        /// <summary>
        /// Progress display only; nothing is shown while the counter is 0.
        /// </summary>
        private void OnNIKON_SEND_TIMER(object o, EventArgs e)
        {
            if (ma_nCounterCharNikon > 0)
            {
                WriteTransmissionMessage(labelTransmissionMessage, string.Format(CommunicationStringTable.CharsTransmitted, ma_nCounterCharNikon));
            }
        }
        #endregion

        #region Nikon_DTM300

        /// <summary>
        /// Builds the DTM300 block queue, resets the ACK counter and arms the send timer;
        /// TransmissionProtocolDTM300 advances the queue on each ACK.
        /// </summary>
        private void StartTransmissionNikon_DTM300()
        {
            MontaBufferParaNikonDTM300();
            contaRegDTM300 = 0;
            SetDTM300_SEND_TIMER(10);
        }

        /// <summary>
        /// Queue layout: an "A,01," opening block, one G block per point and a closing "Z," block.
        /// Each block is its text, the value from CalculateBlockCheckValue in decimal digits, a
        /// comma and two CR characters.
        /// </summary>
        private void MontaBufferParaNikonDTM300()
        {
            double oszEast;
            double oszNorte;
            double oszAlt;

            ma_aoszComandosDTM300 = new List<string>();
            string oszBuff;
            string oszBlock;
            string oszFinalBlock;

            string oszStr = "A,01,";

            // Worked value: "A,01," sums 65+44+48+49+44 = 250; 250 % 64 = 58; 58 + 32 = 90, so the
            // block is "A,01,90," and CR CR.
            long oszResult = CalculateBlockCheckValue(oszStr);
            oszBuff = string.Format("{0}{1},{2}{3}", oszStr, oszResult, '\r', '\r');
            ma_aoszComandosDTM300.Add(oszBuff);

            foreach (CPCoordinate cc in coordinateDoc.CoordinatePoints)
            {
                oszEast = cc.Point.X;
                oszNorte = cc.Point.Y;
                oszAlt = double.PositiveInfinity;
                // Missing height becomes 0; points with East or North at or above coordsLimitValue
                // are skipped by the next check and get no block.
                oszAlt = cc.Point.Z == double.PositiveInfinity ? 0 : cc.Point.Z;

                // Testa se coordenada está dentro do limite válido
                if ((oszEast >= coordsLimitValue) || (oszNorte >= coordsLimitValue)) continue;

                int nLen;
                if (cc.Name.Length > 9)
                    nLen = 9;
                else
                    nLen = cc.Name.Length;

                string oszName = cc.Name.Substring(0, nLen);

                // Point block sends north before east: G,name,N,E,Z with three decimals in the
                // invariant culture and the name cut to 9 characters.
                oszStr = string.Format(System.Globalization.CultureInfo.InvariantCulture.NumberFormat,
                    "{0},{1},{2:0.000},{3:0.000},{4:0.000}",
                    'G', oszName, oszNorte, oszEast, oszAlt);

                oszResult = CalculateBlockCheckValue(oszStr);
                oszBlock = string.Format("{0}{1},{2}{3}", oszStr, oszResult, '\r', '\r');
                ma_aoszComandosDTM300.Add(oszBlock);

            }

            //
            // Finaliza a transferência de pontos
            //
            oszStr = "Z,";
            // Closing block: "Z," sums 90+44 = 134; 134 % 64 = 6; 6 + 32 = 38, giving "Z,38," and
            // CR CR.
            oszResult = CalculateBlockCheckValue(oszStr);
            oszFinalBlock = string.Format("{0}{1},{2}{3}", oszStr, oszResult, '\r', '\r');
            ma_aoszComandosDTM300.Add(oszFinalBlock);
        }

        /// <summary>
        /// Adds the UTF-16 code of every character, keeps the remainder modulo 64 and adds 0x20, so
        /// the result is always between 32 and 95; an empty string gives 32.
        /// </summary>
        private int CalculateBlockCheckValue(string oszStr)
        {
            int oszResult = 0;

            int nLen = oszStr.Length;

            for (int i = 0; i < nLen; i++)
            {
                char c = oszStr[i];
                oszResult += c;
            }

            oszResult = (oszResult % 64) + 0x20;

            return oszResult;
        }

        /// <summary>
        /// Tests the first character in ma_oszBuffRec: anything but ACK (0x06) re-arms the send
        /// timer and leaves the head block in the queue; ACK counts the block, removes it and arms
        /// the next send. ma_oszBuffRec is cleared in both cases.
        /// </summary>
        private void TransmissionProtocolDTM300()
        {
            if (ma_oszBuffRec[0] != '\x06')
            {
                SetDTM300_SEND_TIMER(10);
                ma_oszBuffRec = "";
                return;
            }

            DTM300_FIM_ESPERA_TIMER.Enabled = true;
            ma_oszBuffRec = "";
            contaRegDTM300++;
            ma_aoszComandosDTM300.RemoveAt(0);
            SetDTM300_SEND_TIMER(10);
        }
        #endregion

    }
}
