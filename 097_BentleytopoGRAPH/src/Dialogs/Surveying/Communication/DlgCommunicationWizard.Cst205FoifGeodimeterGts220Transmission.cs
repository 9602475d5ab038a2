/*
 * Sends the points of the open coordinate document to total-station data collectors over the
 * serial port, with a different framing for each family of models. For the CST205 family a list of
 * fixed-width records and a matching string of byte-sum checksums are built, then a receive
 * handler and chains of one-shot timers send one record at a time, check the device's checksum
 * reply and answer with two-byte control sequences. For the XON/XOFF (FOIF) and Geodimeter paths
 * the whole stream sits in ma_oszBuffer, and a timer tick writes one character at a time, counting
 * progress at each 0x02 marker. For GTS220-like models the stream is padded into 128-character
 * blocks framed with an XOR checksum, then sent with an ACK/NAK handshake or in continuous flow.
 * The paths share ma_oszBuffer, ma_nCountReg, ma_nOperacao and the closing timer started through
 * SetFECHAR_SERIAL_TIMER.
 */
using System;
using TortaTix.Surveying;
using System.Windows.Forms;
using CPGraphic.Document;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Bentley.Interop.MicroStationDGN;
using Bentley.MicroStation.Elements;
using Janus.Windows.EditControls;
using Bentley.Geometry;
using System.Threading;
using System.Runtime.InteropServices;
using TortaTix.Point;
using SysaNix;
using System.Timers;
using TortaTix.General;
using System.ComponentModel;
using System.Xml.Serialization;
using TortaTix.Surveying.Coordinates;

namespace Bentley.topoGRAPH.Dialogs.Surveying.Communication
{
    public partial class DlgCommunicationWizard : DlgBasic.DlgParent
    {
        #region CST205

        /// <summary>
        /// Method to create block
        /// </summary>
        private void MontaBufferParaCST205()
        {
            
            // The list and the checksum string are kept in lockstep. Index i of the checksum
            // string belongs to record i, and the protocol handler removes both from the front
            // together.
            ma_aoszBufferCST205 = new List<string>();
            ma_oszBCCCST205 = "";

            // Names and descriptions are cut to 8 characters so that they fit the two 8-wide
            // fields of the record layout built below.
            int rntNameLen = 8;
            int rntDescLen = 8;

            string oszNome;
            string oszNorte;
            string oszEste;
            string oszCota;
            string oszDesc;
            int isum;
            int ii;
            int bcc;

            foreach (CPCoordinate coord in coordinateDoc.CoordinatePoints)
            {
                // A point with an infinite X or Y is left out entirely, so it gets neither a
                // record nor a checksum character.
                if (coord.Point.X == double.PositiveInfinity || coord.Point.Y == double.PositiveInfinity)
                    continue;
                // All fields are reset for each point, so no value carries over from the previous
                // one.
                oszNome = ""; oszNorte = ""; oszEste = ""; oszCota = ""; oszDesc = "";

                if (coord.Name.Length > rntNameLen)
                {
                    oszNome = coord.Name.Substring(0, rntNameLen);
                }
                else
                {
                    oszNome = coord.Name;
                }

                if (coord.Description.Length > rntDescLen)
                {
                    oszDesc = coord.Description.Substring(0, rntDescLen);
                }
                else
                {
                    oszDesc = coord.Description;
                }

                // The number is left-aligned in 11 characters with three decimals and the
                // invariant '.' separator. For example, 1234.5 becomes "1234.500   ". A longer
                // value is not cut and widens the record.
                oszNorte = string.Format(CultureInfo.InvariantCulture.NumberFormat,
                    "{0,-11:0.000}", coord.Point.Y);

                oszEste = string.Format(CultureInfo.InvariantCulture.NumberFormat,
                    "{0,-11:0.000}", coord.Point.X);

                // A missing height (PositiveInfinity) is sent as 0.000 in the same 11-character
                // form.
                if (coord.Point.Z != double.PositiveInfinity)
                {
                    oszCota = string.Format(CultureInfo.InvariantCulture.NumberFormat,
                    "{0,-11:0.000}", coord.Point.Z);
                }
                else
                {
                    oszCota = string.Format(CultureInfo.InvariantCulture.NumberFormat,
                   "{0,-11:0.000}", 0.0);
                }

                // Trimming removes the spaces around the already-cut description. The record
                // format below then pads it back to 8, so only leading spaces end up changing the
                // text.
                oszDesc = oszDesc.Trim();

                // Record layout is name(8), description(8), easting(11), northing(11), height(11),
                // which gives 49 characters when every value fits. Easting is placed before
                // northing.
                string oszBuffer = string.Format("{0,-8}{1,-8}{2,11}{3,11}{4,11}", oszNome,
                    oszDesc, oszEste, oszNorte, oszCota);

                ma_aoszBufferCST205.Add(oszBuffer);

                // The checksum is the sum of all character codes modulo 256. For example, "AB"
                // gives 65+66=131, so the character with code 131 is expected back from the
                // device.
                isum = 0;

                for (ii = 0; ii < oszBuffer.Length; ii++)
                {
                    isum += oszBuffer[ii];
                }

                bcc = isum % 256;

                // Appending one character per record keeps the checksum string index-aligned with
                // ma_aoszBufferCST205.
                ma_oszBCCCST205 += (char)bcc;
            }
        }

        /// <summary>
        /// Method to control communication protocol with CST205
        /// </summary>
        /// <param name="ch">Char receipt</param>
        private void TransmissionProtocoloCST205(char ch)
        {
            // While waiting for 0xB7, any other character is ignored and the no-response timer
            // keeps running.
            if (ma_nOperacao == ColectorOperation.ESPERANDO_B7)
            {

                if (ch == 0xB7)
                {
                    // The no-response timer is stopped before the record goes out, so it cannot
                    // fire during the checksum exchange.
                    CST205_TIMEOUT_TIMER.Enabled = false;
                    ma_nOperacao = 0;
                    TransmiteModuloCST205();
                }
            }
            else if (ma_nOperacao == ColectorOperation.ESPERANDO_BCC)
            {
                // In this state any received character is taken as the device's checksum for the
                // front record, and the 1 s checksum timeout is cancelled first.
                CST205_TIMEOUTBCC_TIMER.Enabled = false;
                ma_nOperacao = 0;

                // The reply is compared with the precomputed checksum of the record at the front
                // of the list.
                if (ch == ma_oszBCCCST205[0])
                {
                    ma_nCountReg++;
                    WriteTransmissionMessage(labelTransmissionMessage,
                        string.Format(CommunicationStringTable.PointsTransmitted, ma_nCountReg));

                    ma_nTentativa = 0;
                    // The confirmed record and its checksum are dropped together, so the next
                    // record and checksum both move to index 0.
                    ma_oszBCCCST205 = ma_oszBCCCST205.Remove(0, 1);
                    ma_aoszBufferCST205.RemoveAt(0);
                    if (ma_aoszBufferCST205.Count > 0)
                    {
                        // With records left, 0x00 0xAA is sent and control falls through to wait
                        // for the next 0xB7.
                        MandaZeroAA();
                    }
                    else
                    {
                        // The last record is confirmed: 0x00 0xEE ends the session, the port
                        // closes after 500 ms, and the return skips re-arming the wait.
                        MandaZeroEE();
                        WriteTransmissionMessage(labelTransmissionMessage,
                            CommunicationStringTable.EndOfTransmission);
                        SetFECHAR_SERIAL_TIMER(500);
                        return;
                    }
                }
                else
                {
                    // On a mismatch the record stays at the front and is resent on the next 0xB7,
                    // after a 0x01 0xAA answer. ma_nTentativa is reset on every match, so ten
                    // retries in a row are allowed and the eleventh mismatch aborts.
                    if (ma_nTentativa < 10)
                    {
                        ma_nTentativa++;
                        MandaUmAA();
                    }
                    else
                    {
                        MandaZeroEE();
                        WriteTransmissionMessage(labelTransmissionMessage,
                            CommunicationStringTable.TransmissionErrorDetected);
                        // Clearing the list after an abort means nothing else is left to send.
                        ma_aoszBufferCST205.Clear();

                        SetFECHAR_SERIAL_TIMER(500);
                        return;
                    }
                }
                // Both the "more records" path and the retry path reach this point and wait up to
                // 20 s for the next 0xB7.
                ma_nOperacao = ColectorOperation.ESPERANDO_B7;
                SetCST205_TIMEOUT_TIMER(20000);
            }
        }

        /// <summary>
        /// Method to send the buffer
        /// </summary>
        private void TransmiteModuloCST205()
        {
            // The front record is written but stays in the list until its checksum reply matches.
            string oszBuffer = ma_aoszBufferCST205[0];

            commManager.commPort.Write(oszBuffer);

            // The state changes before the reply can arrive, so the handler reads the next
            // character as the checksum.
            ma_nOperacao = ColectorOperation.ESPERANDO_BCC;

            // The device has 1 s to return the checksum before OnCST205_TIMEOUTBCC_TIMER aborts.
            SetCST205_TIMEOUTBCC_TIMER(1000);

        }

        /// <summary>
        /// Method to send 0x00 0xAA
        /// </summary>
        private void MandaZeroAA()
        {
            // Each two-byte sequence is a chain of one-shot timers. The first byte goes out after
            // 50 ms and the second 50 ms after that.
            SetCST205_MANDAZEROAA_TIMER(50);

        }

        /// <summary>
        /// Method to send 0x00 0xEE
        /// </summary>
        private void MandaZeroEE()
        {
            // The chain is OnCST205_MANDAZEROEE_TIMER (0x00) followed by OnCST205_MANDAEE_TIMER
            // (0xEE).
            SetCST205_MANDAZEROEE_TIMER(50);
        }

        /// <summary>
        /// Method to send 0x01 0xAA
        /// </summary>
        private void MandaUmAA()
        {
            // This shares the 0xAA timer with MandaZeroAA, so only the first byte (0x01 instead of
            // 0x00) differs.
            SetCST205_MANDAUMAA_TIMER(50);
        }

        /// <summary>
        /// Method to control the timeout of the transmissions
        /// </summary>
        /// <param name="o">Object classe</param>
        /// <param name="e">EventArgs argument</param>
        private void OnCST205_TIMEOUT_TIMER(Object o, EventArgs e)
        {
            // The message depends on ma_bIniciou, which this method reads but does not change.
            // Either way the port is closed after 500 ms.
            CST205_TIMEOUT_TIMER.Enabled = false;

            if (ma_bIniciou)
            {
                WriteTransmissionMessage(labelTransmissionMessage,
                    CommunicationStringTable.TransmissionErrorDetected);
            }
            else
            {
                WriteTransmissionMessage(labelTransmissionMessage,
                    CommunicationStringTable.EquipmentNotResponding);
            }
            SetFECHAR_SERIAL_TIMER(500);
        }

        /// <summary>
        /// Method to control the timeout of BCC response
        /// </summary>
        /// <param name="o">Object class</param>
        /// <param name="e">EventArgs argument</param>
        private void OnCST205_TIMEOUTBCC_TIMER(Object o, EventArgs e)
        {
            // A missing checksum reply is not retried; the transfer is abandoned at once.
            CST205_TIMEOUTBCC_TIMER.Enabled = false;

            WriteTransmissionMessage(labelTransmissionMessage,
                CommunicationStringTable.TransmissionErrorDetected);
            SetFECHAR_SERIAL_TIMER(500);
        }

        /// <summary>
        /// Method to send 0x00 0xAA after the BCC has been received and tested
        /// </summary>
        /// <param name="o">Object class</param>
        /// <param name="e">EventArgs argument</param>
        private void OnCST205_MANDAZEROAA_TIMER(Object o, EventArgs e)
        {
            // Each handler disables its own timer first so that its byte is written only once.
            CST205_MANDAZEROAA_TIMER.Enabled = false;

            commManager.commPort.Write(new char[] { (char)0x00 }, 0, 1);
            // The second byte of 0x00 0xAA follows 50 ms later.
            SetCST205_MANDAAA_TIMER(50);
        }

        /// <summary>
        /// Method to send 0xAA
        /// </summary>
        /// <param name="o">Object class</param>
        /// <param name="e">EventArgs argument</param>
        private void OnCST205_MANDAAA_TIMER(Object o, EventArgs e)
        {
            // This is the last step of both the 0x00 0xAA and 0x01 0xAA chains, and it arms
            // nothing further.
            CST205_MANDAAA_TIMER.Enabled = false;
            commManager.commPort.Write(new char[] { (char)0xAA }, 0, 1);


        }
        /// <summary>
        /// Method to Send 0x00 0xEE
        /// </summary>
        /// <param name="o">Object class</param>
        /// <param name="e">EventArgs argument</param>
        private void OnCST205_MANDAZEROEE_TIMER(Object o, EventArgs e)
        {
            CST205_MANDAZEROEE_TIMER.Enabled = false;
            commManager.commPort.Write(new char[] { (char)0x00 }, 0, 1);
            // 0xEE follows the 0x00 after another 50 ms.
            SetCST205_MANDAEE_TIMER(50);
        }

        /// <summary>
        /// Method to Send 0xEE
        /// </summary>
        /// <param name="o">Object class</param>
        /// <param name="e">EventArgs argument</param>
        private void OnCST205_MANDAEE_TIMER(Object o, EventArgs e)
        {           
            CST205_MANDAEE_TIMER.Enabled = false;
            // This ends the closing chain; port closing is handled by the separate timer started
            // by the caller.
            commManager.commPort.Write(new char[] { (char)0xEE }, 0, 1);


        }

        /// <summary>
        /// Method to Send 0x01 0xAA
        /// </summary>
        /// <param name="o">Object class</param>
        /// <param name="e">EventArgs argument</param>
        private void OnCST205_MANDAUMAA_TIMER(Object o, EventArgs e)
        {
            CST205_MANDAUMAA_TIMER.Enabled = false;
            // This reuses the 0xAA step, so a retry answer differs from a success answer only in
            // this first byte.
            commManager.commPort.Write(new char[] { (char)0x01 }, 0, 1);          
            SetCST205_MANDAAA_TIMER(50);
        }

        /// <summary>
        /// Method to start the transmission FOIF 650,660,670,680 XonXoff
        /// </summary>
        private void StartTransmissionFOIF_XonXoff()
        {
            // The whole stream must exist before the send timer starts, because each tick consumes
            // ma_oszBuffer from the front.
            MontaBufferParaFOIFXonXoff();

            StartTransmissionGenericaXonXof();
        }


        /// <summary>
        /// Method to build the transmission buffer for FOIF
        /// </summary>
        private void MontaBufferParaFOIFXonXoff()
        {
            // 0x04 is appended once after all points as the end-of-stream character.
            string oszStr = "";
            oszStr += (char)0x04;


            ma_oszBuffer = new StringBuilder();

            // The FOIF model keeps 10 characters for names and descriptions; the other models on
            // this path keep 14 and 16.
            int rntNameLen = selectedModel == DataColectorModel.FOIF ? 10 : 14;
            int rntDescLen = selectedModel == DataColectorModel.FOIF ? 10 : 16;

            foreach (CPCoordinate coord in coordinateDoc.CoordinatePoints)
            {

                string oszNome = "";
                string oszLestingX = "";
                string oszLestingY = "";
                string oszLestingZ = "";
                string oszDesc = "";


                if (coord.Name.Length > rntNameLen)
                {
                    oszNome = coord.Name.Substring(0, rntNameLen);
                }
                else
                {
                    oszNome = coord.Name;
                }

                if (coord.Description.Length > rntDescLen)
                {
                    oszDesc = coord.Description.Substring(0, rntDescLen);
                }
                else
                {
                    oszDesc = coord.Description;
                }

                // FOIF gets whole millimetres with "{0:0.}". For example, X=1234.5678 m gives
                // 1234567.8, which rounds to "1234568". Other models get whole units with at least
                // three digits, so 5.4 becomes "005".
                if (selectedModel == DataColectorModel.FOIF)
                {
                    // A missing coordinate leaves its field empty, while the commas around it are
                    // still written.
                    if (coord.Point.X != double.PositiveInfinity)
                    {
                        oszLestingX = string.Format("{0:0.}", coord.Point.X * 1000.0);
                    }

                    if (coord.Point.Y != double.PositiveInfinity)
                    {
                        oszLestingY = string.Format("{0:0.}", coord.Point.Y * 1000.0);
                    }

                    if (coord.Point.Z != double.PositiveInfinity)
                    {
                        oszLestingZ = string.Format("{0:0.}", coord.Point.Z * 1000.0);
                    }
                }
                else
                {
                    if (coord.Point.X != double.PositiveInfinity)
                    {
                        oszLestingX = string.Format("{0:000.}", coord.Point.X);
                    }

                    if (coord.Point.Y != double.PositiveInfinity)
                    {
                        oszLestingY = string.Format("{0:000.}", coord.Point.Y);
                    }

                    if (coord.Point.Z != double.PositiveInfinity)
                    {
                        oszLestingZ = string.Format("{0:000.}", coord.Point.Z);
                    }
                }

                oszDesc = oszDesc.Trim();

                string oszBufferPonto = "";

                // Each record is 0x02, then name,Y,X,Z,description separated by commas, then CR
                // LF. For example, FOIF with name P1 and X=1, Y=2, Z=0.5 gives 0x02
                // "P1,2000,1000,500," plus the description and CR LF.
                oszBufferPonto = string.Format("{0}{1},{2},{3},{4},{5}{6}{7}", (char)0x02,
                    oszNome, oszLestingY, oszLestingX, oszLestingZ, oszDesc, (char)0x0D, (char)0x0A);

                ma_oszBuffer.Append(oszBufferPonto);
            }
            // The 0x04 terminator goes after the last record, or alone if the document has no
            // points.
            ma_oszBuffer.Append(oszStr);

        }

        /// <summary>
        /// Method to start the transmission of FOIF
        /// </summary>
        private void StartTransmissionGenericaXonXof()
        {
            // ma_bISOFF is cleared before the first send tick, which follows 10 ms later.
            ma_bISOFF = false;
            SetGENERICA_XONXOFF_SEND_TIMER(10);
        }

        /// <summary>
        /// Method control the shipment of characters (GTS210, 510, 610 CTS300, 300R, 310, T2003, FOIF)
        /// </summary>
        /// <param name="o">Object classe</param>
        /// <param name="e">EventArgs argument</param>
        private void OnGENERICA_XONXOFF_SEND_TIMER(Object o, EventArgs e)
        {
            // Several models share this handler but each runs its own timer, so the timer to stop
            // at the end is chosen by model, with the generic timer as the default.
            System.Timers.Timer am_oTimer = this.GENERICA_XONXOFF_SEND_TIMER;

            if (selectedModel == DataColectorModel.T3305DR)
            {
                am_oTimer = this.T3305DR_SEND_TIMER;
            }
            else if (selectedModel == DataColectorModel.SOKKIA ||
                selectedModel == DataColectorModel.SOKKIA_SETK)
            {
                am_oTimer = this.SOKKIA_SEND_TIMER;
            }

            // A tick with an empty buffer only stops the timer.
            if (ma_oszBuffer.Length > 0)
            {
                string oszPonto = "";
                // 0x02 markers are not sent; they only advance the point counter and are removed.
                // The character after the marker is then sent in the same tick.
                if (ma_oszBuffer[0] == 0x02)
                {
                    oszPonto = string.Format(CommunicationStringTable.TrasmittingPointOfN, ++ma_nCountReg, coordinateDoc.CoordinatePoints.Count);
                    WriteTransmissionMessage(labelTransmissionMessage, oszPonto);
                    ma_oszBuffer.Remove(0, 1);
                }


                if (selectedModel == DataColectorModel.FOIF ||
                   selectedModel == DataColectorModel.FOIF650 ||
                   selectedModel == DataColectorModel.FOIF670680)
                {
                    // FOIF-family models get a blocking 500 ms pause just before the 0x04
                    // terminator is written.
                    if (ma_oszBuffer[0] == 0x04)
                    {
                        this.Delay(500.0);
                    }
                }

                // Exactly one character is written per tick, so the timer interval sets the
                // transfer rate.
                commManager.commPort.Write(new char[] { ma_oszBuffer[0] }, 0, 1);

                ma_oszBuffer.Remove(0, 1);

                // After the last character the timer stops, the end message is shown and the port
                // closes after 500 ms.
                if (ma_oszBuffer.Length == 0)
                {
                    am_oTimer.Enabled = false;
                    WriteTransmissionMessage(labelTransmissionMessage, CommunicationStringTable.EndOfTransmission);
                    SetFECHAR_SERIAL_TIMER(500);

                }
            }
            else
            {
                am_oTimer.Enabled = false;
            }
        }

        #endregion

        #region Geodimeter

        /// <summary>
        /// Method to start the transmission GEODIMETRO Total Station
        /// </summary>
        private void StartTransmissionGeodimeter()
        {
            // An empty operator name is replaced before the buffer is built, because the "53="
            // line always carries it.
            if (string.IsNullOrEmpty(operatorName))
                operatorName = CommunicationStringTable.Unknown;
            // The buffer below reads its date and time from calendarDateTrans, not from
            // TransmissionDate.
            TransmissionDate = DateTime.Today;

            // The buffer is built before the handshake so that it is ready when the device
            // answers.
            MontaBufferParaGeodimetro();
            IniciateTransmissionCommGeodimeter();
        }

        /// <summary>
        /// Method to start the transmission GEODIMETRO
        /// </summary>
        private void IniciateTransmissionCommGeodimeter()
        {
            // Possible responses: Receipt type command or others
            ma_nOperacao = ColectorOperation.TESTANDO_GEO;
            // Command to test the communication
            TransmiteCmdGeodimetro("M");

            // Inicialize the start time
            ma_startTime = System.DateTime.Now;

            // It doesn't start with zero
            ma_bIniciou = false;

            // Flag to check that the keyboard is disconnected
            ma_bLigou = false;

            // It starts to run the controlling timer
            SetGEODIMETRO_TRANSMISSION_TIMER(100);
        }

        /// <summary>
        /// Method to send commands GEODIMETRO
        /// </summary>
        /// <param name="oszComando">Command to be sent</param>
        private void TransmiteCmdGeodimetro(string oszComando)
        {
            // Every Geodimeter command ends with a carriage return (0x0D).
            oszComando += (char)0x0D;

            // Write sends the string as text in one call.
            commManager.commPort.Write(oszComando);
        }

        /// <summary>
        /// Method wo build a buffer of the Geodimeter
        /// </summary>
        private void MontaBufferParaGeodimetro()
        {
            ma_oszBuffer = new StringBuilder();
            string oszComando = "";
            // The "15=" line with the job name is added only when coordinate transmission is
            // selected.
            if (radioCoordinateTrans.Checked)
            {
                oszComando = string.Format("15={0}{1}", jobName, (char)0x0D);
                ma_oszBuffer.Append(oszComando);
            }
            // Job Name
            oszComando = string.Format("0={0}{1}", "Tg3D", (char)0x0D);
            // Every line of the stream is label=value followed by CR. The job line always uses the
            // fixed value shown.
            ma_oszBuffer.Append(oszComando);

            // Operator
            CPUtils.RemoveDiacritical(ref operatorName, true, false);
            // RemoveDiacritical changes operatorName itself through ref, so the field keeps the
            // cleaned text.
            oszComando = string.Format("53={0}{1}", operatorName, (char)0x0D);
            ma_oszBuffer.Append(oszComando);

            // Job Date
            String sData = calendarDateTrans.Value.ToString("dd/MM/yyyy");
            oszComando = string.Format("51={0}{1}", sData, (char)0x0D);
            // The date is formatted dd/MM/yyyy and every '/' is then replaced, giving dd-MM-yyyy
            // after label 51.
            oszComando = oszComando.Replace("/", "-");
            ma_oszBuffer.Append(oszComando);

            // If it exists time, it insert it
            sData = calendarDateTrans.Value.ToString("HH:mm:ss");
            // The time of the calendar value follows as HH:mm:ss under label 52.
            oszComando = string.Format("52={0}{1}", sData, (char)0x0D);
            ma_oszBuffer.Append(oszComando);

            // Coordinates
            int rnnCount = coordinateDoc.CoordinatePoints.Count;

            // The progress message shown here counts points while they are buffered, not while
            // they are sent.
            for (int rnn = 0; rnn < rnnCount; rnn++)
            {
                // Progress text is 1-based, so it reads 1 of N through N of N.
                this.WriteTransmissionMessage(labelTransmissionMessage,
                    string.Format(CommunicationStringTable.TrasmittingPointOfN, rnn + 1, rnnCount));

                CPCoordinate coord = coordinateDoc.CoordinatePoints[rnn];

                double dEste = coord.Point.X;
                double dNorte = coord.Point.Y;

                // X is the easting and Y the northing, both with three decimals in invariant
                // culture. Unlike the CST205 path, no point is skipped here.
                string oszLestingY = string.Format(CultureInfo.InvariantCulture.NumberFormat, "{0:0.000}", dEste);
                string oszNortingY = string.Format(CultureInfo.InvariantCulture.NumberFormat, "{0:0.000}", dNorte);

                // A missing height is sent as "0.000".
                string oszLestingZ = "0.000";
                if (coord.Point.Z != double.PositiveInfinity)
                {
                    oszLestingZ = string.Format(CultureInfo.InvariantCulture.NumberFormat,
                        "{0:0.000}", coord.Point.Z);
                }
                // Names and descriptions keep their first 18 characters, and diacritics are then
                // removed in place.
                string coordName = coord.Name.Length > 18 ? coord.Name.Substring(0, 18) : coord.Name;
                CPUtils.RemoveDiacritical(ref coordName, true, false);

                // Point Name
                oszComando = string.Format("{0}5={1}{2}", (char)0x02, coordName, (char)0x0D);
                // Each point starts with a 0x02 marker before "5=". The send tick strips this
                // marker and uses it to count progress.
                ma_oszBuffer.Append(oszComando);

                coordName = coord.Description.Length > 18 ? coord.Description.Substring(0, 18) : coord.Description;
                coordName = coordName.ToUpper(); // Always send the description in uppercase
                CPUtils.RemoveDiacritical(ref coordName, true, false);

                // Description
                oszComando = string.Format("4={0}{1}", coordName, (char)0x0D);
                // Label 4 holds the description, after it has been upper-cased and stripped of
                // diacritics.
                ma_oszBuffer.Append(oszComando);

                // Northing 
                oszComando = string.Format("37={0}{1}", oszNortingY, (char)0x0D);
                // Labels 37, 38 and 39 carry northing, easting and height, in that order.
                ma_oszBuffer.Append(oszComando);

                // Easting 
                oszComando = string.Format("38={0}{1}", oszLestingY, (char)0x0D);
                ma_oszBuffer.Append(oszComando);

                // Height
                oszComando = string.Format("39={0}{1}", oszLestingZ, (char)0x0D);
                ma_oszBuffer.Append(oszComando);
            }

            // Final Character
            ma_oszBuffer.Append((char)0x3E);
        }

        /// <summary>
        /// Method to control the transmission protocol GEODIMETRO
        /// </summary>
        /// <param name="c">Char received</param>
        private void TransmissionProtocolGeodimeter(char c)
        {
        }

        /// <summary>
        /// Method to control the transmission GEODIMETER by timer
        /// </summary>
        /// <param name="o">Object class</param>
        /// <param name="e">EventArg argument</param>
        private void OnGEODIMETRO_TRANSMISSION_TIMER(Object o, EventArgs e)
        {
            // ma_bReceived is set outside this method. Once it is true the handshake has
            // succeeded: the poll stops, ma_bIniciou is set and the job is opened with "LI=" plus
            // the job name.
            if (ma_bReceived)
            {
                GEODIMETRO_TRANSMISSION_TIMER.Enabled = false;
                ma_bIniciou = true;
                ma_nOperacao = ColectorOperation.ENVIA_GEO_NOME;
                string oszComando = string.Format("LI={0}", jobName);
                TransmiteCmdGeodimetro(oszComando);
                return;
            }

            // The timer ticks every 100 ms, and nothing happens during the first second after
            // ma_startTime.
            DateTime now = System.DateTime.Now;
            System.TimeSpan d1 = now - ma_startTime;

            double elapseSeconds = d1.TotalSeconds;
            if (elapseSeconds > 1)
            {
                // After the first second, LigaTeclado runs once and is followed by a 90 ms delay.
                // The clock then restarts, so the 6 s limit counts from this point.
                if (!ma_bLigou)
                {
                    LigaTeclado();
                    Delay(90.0);
                    ma_bLigou = true;
                    ma_startTime = System.DateTime.Now;
                }

                // Test the serial port
                if (!commManager.commPort.IsOpen)
                {
                    // If the port has been closed, polling stops with no message.
                    GEODIMETRO_TRANSMISSION_TIMER.Enabled = false;
                    return;
                }


                // More than 6 s without a reply (counted after the keyboard step) means the device
                // is not responding, so the port is closed after 1 s.
                if (elapseSeconds > 6)
                {
                    GEODIMETRO_TRANSMISSION_TIMER.Enabled = false;
                    WriteTransmissionMessage(labelTransmissionMessage,
                        CommunicationStringTable.EquipmentNotResponding);
                    SetFECHAR_SERIAL_TIMER(1000);
                    return;
                }

                // "M" is resent on every tick after the first second, which is every 100 ms, until
                // a reply arrives or the limit is reached.
                TransmiteCmdGeodimetro("M");
            }
        }

        /// <summary>
        /// Method to control the transmission
        /// </summary>
        /// <param name="o">Object class</param>
        /// <param name="e">EventArgs argument</param>
        private void OnGEODIMETRO_SEND_TIMER(Object o, EventArgs e)
        {
            // This sends one character per tick. 0x02 markers are stripped and only advance the
            // point count shown.
            if (ma_oszBuffer.Length > 0)
            {
                if (ma_oszBuffer[0] == 0x02)
                {
                    WriteTransmissionMessage(labelTransmissionMessage,
                        string.Format(CommunicationStringTable.TrasmittingPointOfN, ++ma_nCountReg, coordinateDoc.CoordinatePoints.Count));
                    ma_oszBuffer.Remove(0, 1);
                }

                commManager.commPort.Write(new char[] { ma_oszBuffer[0] }, 0, 1);
                ma_oszBuffer.Remove(0, 1);
            }

            // The check also runs when the buffer was already empty, so an empty buffer ends the
            // transfer on the first tick.
            if (ma_oszBuffer.Length == 0)
            {
                GEODIMETRO_SEND_TIMER.Enabled = false;
                WriteTransmissionMessage(labelTransmissionMessage, CommunicationStringTable.EndOfTransmission);
                SetFECHAR_SERIAL_TIMER(1000);
            }
        }

        #endregion

        #region Transmission Configuration Evento's

        /// <summary>
        /// Method to manage the name of the work to transmit
        /// </summary>
        private void GeodimeterJobNameChanged()
        {
            // The job name is copied from the edit box and the Next button state is refreshed from
            // it.
            jobName = editJobNameTrans.Text;
            EnableDisableTransmissionNextButton();
        }

        /// <summary>
        /// Method to manage the name of the Operator to transmit
        /// </summary>
        private void GeodimeterOperatorNameChanged()
        {
            // Only the operator field changes here; the Next button depends on the job name alone.
            operatorName = editOperatorNameTrans.Text;
            EnableDisableTransmissionNextButton();
        }

        /// <summary>
        /// Method to manage the date to transmit
        /// </summary>
        private void GeodimeterDateChanged()
        {
            // The chosen date is stored in TransmissionDate, which StartTransmissionGeodimeter
            // later overwrites with today.
            TransmissionDate = calendarDateTrans.Value;
        }

        /// <summary>
        /// Method to active and desactive the button next
        /// </summary>
        private void EnableDisableTransmissionNextButton()
        {
            // Invoke runs the delegate on the text box's UI thread and waits for it, so jobName is
            // read there before being trimmed.
            editJobNameTrans.Invoke((EventHandler)delegate {
                this.jobName = this.editJobNameTrans.Text;
            });
            // The trimmed name is stored back, so later uses such as "LI=" and "15=" get it
            // without surrounding spaces.
            jobName = jobName.Trim();

            buttonNext.Invoke((EventHandler)delegate {
                // Next is enabled only for a non-empty trimmed job name. For example, "   "
                // disables it.
                this.buttonNext.Enabled = jobName.Length > 0;
            });
        }
        #endregion

        #region GTS

        /// <summary>
        /// Method to start the transmission GTS220
        /// </summary>
        private void StartTransmissionGts220()
        {
            // Create the buffer of points
            CreateTransmissionBufferGts220();

            // Create the first block
            CreateGts220InitializationBlock();

            // Send the first block
            commManager.commPort.Write(ma_oszInfoBlock1);

            // Verify if the model will need to wait NAK 
            if (selectedModel == DataColectorModel.GTS210 ||
                selectedModel == DataColectorModel.GTS220 ||
                selectedModel == DataColectorModel.GTS310 ||
                selectedModel == DataColectorModel.CTS3000 ||
                selectedModel == DataColectorModel.NTS325 ||
                selectedModel == DataColectorModel.NTS355R ||
                selectedModel == DataColectorModel.GD5 ||
                selectedModel == DataColectorModel.NTS300R)
            {
                // Handshake models start with the resend counter at 0 and resend the current block
                // every 4 s until an ACK or NAK arrives.
                ma_nCountBlock = 0;
                SetGTS220_SEND_TIMER(4000);
            }
            else
            {
                // The other models run without replies. -2 and -1 select the two info blocks and 0
                // onward the data blocks, one per second. The first tick writes info block 1 again
                // after the write above.
                ma_nCountBlock = -2;
                SetFLUXO_CONTINUO_SEND_TIMER(1000);
            }
        }

        /// <summary>
        /// Method to control the transmission protocol GTS220
        /// </summary>
        /// <param name="ch">Char received</param>
        private void TransmissionProtocolGts220(char ch)
        {
            // The timer state is remembered so that an unrelated character can leave it running as
            // it was.
            bool bResendOn = GTS220_SEND_TIMER.Enabled;
            GTS220_SEND_TIMER.Enabled = false;

            // 0x06 (ACK) moves to the next phase and clears the NAK count. 0x15 (NAK) keeps the
            // phase, so the same block is sent again below.
            if (ch == 0x06)
            {
                ma_nCountNAK = 0;
                ma_nOperacaoFase++;
            }
            else if (ch == 0x15)
            {
                // Five NAKs in a row are tolerated; the sixth aborts the transfer and closes the
                // port after 100 ms.
                if (ma_nCountNAK == 5)
                {
                    WriteTransmissionMessage(labelTransmissionMessage,
                        CommunicationStringTable.CommunicationError);

                    SetFECHAR_SERIAL_TIMER(100);
                    return;
                }
                ma_nCountNAK++;
            }
            else
            {
                // Other characters are ignored, and the resend timer goes on as it was.
                GTS220_SEND_TIMER.Enabled = bResendOn;
                return;
            }

            // Phase 0 is info block 1, phase 1 is info block 2, phases 2 to N+1 are data blocks 0
            // to N-1, and phase N+2 is the end block. For N=3, phases 2, 3 and 4 send blocks 0 to
            // 2 and phase 5 ends the transfer.
            if (ma_nOperacaoFase == 0)
            {
                commManager.commPort.Write(ma_oszInfoBlock1);
            }
            else if (ma_nOperacaoFase == 1)
            {
                commManager.commPort.Write(ma_oszInfoBlock2);
            }
            else if (ma_nOperacaoFase == nGts220BlockNumber + 2)
            {
                // The end block is sent once, and the resend timer is not re-armed after it.
                commManager.commPort.Write(ma_oszInfoBlock3);
                WriteTransmissionMessage(labelTransmissionMessage,
                    CommunicationStringTable.EndOfTransmission);

                SetFECHAR_SERIAL_TIMER(1000);
                return;
            }
            else
            {
                TransmiteBloco(ma_nOperacaoFase - 2);
            }
            // Each newly sent or resent block gets a fresh count of five timeouts of 4 s each.
            ma_nCountBlock = 0;
            SetGTS220_SEND_TIMER(4000);
        }

        /// <summary>
        /// Method to create the buffer of transmission
        /// </summary>
        private void CreateTransmissionBufferGts220()
        {
            ma_oszBuffer = new StringBuilder();

            foreach (CPCoordinate coord in coordinateDoc.CoordinatePoints)
            {
                // Points at or beyond coordsLimitValue in X, or beyond it in Y, are skipped.
                if (coord.Point.X >= coordsLimitValue || coord.Point.Y > coordsLimitValue)
                    continue;
                // Convert the unit in milimeters
                double est = coord.Point.X * 1000.0;
                double nor = coord.Point.Y * 1000.0;

                // If the altimetry exists, it copies the value
                double rdAlt = coord.Point.Z == double.PositiveInfinity ? 0.0 : coord.Point.Z * 1000.0;

                string oszEste = "";
                string oszNorte = "";
                string oszAltimetria = "";

                // For these collectors the sign must always appear
                if (selectedModel == DataColectorModel.GTS210 ||
                    selectedModel == DataColectorModel.NTS300R)
                {
                    // These models always use a sign and 9 digits of millimetres. For example,
                    // 1234.5678 m gives 1234567.8 mm, which is written "+001234568" (10
                    // characters).
                    oszEste = string.Format("{0:+000000000.;-000000000.}", est);
                    oszNorte = string.Format("{0:+000000000.;-000000000.}", nor);
                    oszAltimetria = string.Format("{0:+000000000.;-000000000.}", rdAlt);
                }
                else
                {

                    // The tests use metres. At 1,000,000 m or more the millimetre value has 10
                    // digits and is written unsigned, which keeps the 10-character width.
                    if (coord.Point.Y >= 1000000)
                    {
                        oszNorte = string.Format("{0:0000000000.}", nor);
                    }
                    else
                    {
                        oszNorte = string.Format("{0:+000000000.;-000000000.}", nor);
                    }

                    if (coord.Point.X >= 1000000)
                    {
                        oszEste = string.Format("{0:0000000000.}", est);
                    }
                    else
                    {
                        oszEste = string.Format("{0:+000000000.;-000000000.}", est);
                    }

                    // A missing Z is PositiveInfinity and passes this test, while rdAlt is already
                    // 0, so its field becomes "0000000000" with no sign.
                    if (coord.Point.Z >= 1000000)
                    {
                        oszAltimetria = string.Format("{0:0000000000.}", rdAlt);
                    }
                    else
                    {
                        oszAltimetria = string.Format("{0:+000000000.;-000000000.}", rdAlt);
                    }
                }

                // Point Name
                string oszPtoNome = coord.Name;

                // Long names keep their last 10 characters. For example, "STATION-0012" becomes
                // "ATION-0012".
                if (oszPtoNome.Length > 10)
                {
                    oszPtoNome = oszPtoNome.Substring(oszPtoNome.Length - 10, 10);
                }

                // Each record is "_+" and the name padded to 10, then "_ x" northing, "_ y"
                // easting and "_ z" height, each 10 wide. That is 51 characters when every field
                // fits. Records are joined with no separator, so block edges can fall inside a
                // record.
                string oszTxt = string.Format("_+{0,-10}_ x{1,10}_ y{2,10}_ z{3,10}", oszPtoNome, oszNorte,
                   oszEste, oszAltimetria);
                ma_oszBuffer.Append(oszTxt);
            }
        }

        /// <summary>
        /// Method to create initialization blocks
        /// </summary>
        private void CreateGts220InitializationBlock()
        {
            // The buffer is padded up to the next multiple of 128 with one '_' and then spaces.
            // For example, 153 characters give nBlock 1 and 256-153=103 padding characters. A
            // length of exactly 128·k, including 0, is left as it is.
            int rnnLen = ma_oszBuffer.Length;

            if (rnnLen % 128 != 0)
            {

                int nBlock = rnnLen / 128;

                int nComplementLen = (nBlock + 1) * 128 - rnnLen;

                for (int ii = 0; ii < nComplementLen; ii++)
                {
                    if (ii == 0)
                    {
                        ma_oszBuffer.Append("_");
                    }
                    else
                    {
                        ma_oszBuffer.Append(" ");
                    }
                }
            }

            rnnLen = ma_oszBuffer.Length;

            if (rnnLen % 128 != 0)
            {
                // This only triggers if padding failed to reach a multiple of 128; it ensures
                // every data block is exactly 128 characters.
                throw new Exception("Buffer size is incorrect");
            }

            // This block count sets the last data phase in the handshake and the stop point in
            // continuous flow.
            nGts220BlockNumber = ma_oszBuffer.Length / 128;

            string oszStr = "";
            // Info block 1 is STX "F00F000" ETX CR LF and carries no checksum.
            ma_oszInfoBlock1 = string.Format("{0}F00F000{1}{2}{3}", (char)0x02, (char)0x03, (char)0x0D, (char)0x0A);

            // If the collector is 300R-405R and the information blocks are different

            if (selectedModel == DataColectorModel.NTS300R ||
                selectedModel == DataColectorModel.KOLIDA405R ||
                selectedModel == DataColectorModel.GEODETIC_G2)
            {
                // These models get a fixed header text. The others get a header with the block
                // count in four digits.
                oszStr = "Site1     +00001.000000200020-100000S";
                ma_oszInfoBlock2 = string.Format("{0}{1}{2:000}{3}{4}{5}", (char)0x02, oszStr,
                    BCC(oszStr), (char)0x03, (char)0x0D, (char)0x0A);
            }
            else
            {
                // For example, with 2 blocks the header ends in "-000002S". In both cases the
                // header is followed by its 3-digit XOR checksum.
                oszStr = string.Format("1234567890+00001.000000100000-00{0:0000}S", nGts220BlockNumber);
                ma_oszInfoBlock2 = string.Format("{0}{1}{2:000}{3}{4}{5}", (char)0x02, oszStr,
                        BCC(oszStr), (char)0x03, (char)0x0D, (char)0x0A);
            }

            // The end block is STX EOT ETX CR LF.
            ma_oszInfoBlock3 = string.Format("{0}{1}{2}{3}{4}", (char)0x02, (char)0x04, (char)0x03, (char)0x0D, (char)0x0A);
        }

        /// <summary>
        /// Method to return the BCC
        /// </summary>
        /// <param name="oszStr">Text</param>
        private int BCC(string oszStr)
        {
            // The XOR of all character codes. For example, "AB" gives 65 XOR 66 = 3, which callers
            // write as "003" through {0:000}.
            int nTotal = 0;

            int rnnLen = oszStr.Length;
            for (int ii = 0; ii < rnnLen; ii++)
            {
                nTotal ^= oszStr[ii];
            }

            return nTotal;
        }

        /// <summary>
        /// Method to send a block
        /// </summary>
        /// <param name="nBloco">Number of block</param>
        private void TransmiteBloco(int nBloco)
        {
            string oszTxt = "";
            string oszTemp = "";

            // The block number is shown 1-based against the total count.
            oszTemp = string.Format(CommunicationStringTable.BlockNofN, nBloco + 1, nGts220BlockNumber);
            oszTxt = string.Format(CommunicationStringTable.TransmittingBlock, oszTemp);

            WriteTransmissionMessage(labelTransmissionMessage, oszTxt);
            string oszBloco = "";
            string oszBuffer = ma_oszBuffer.ToString();
            // If collector is 405R, falta o 0
            if (selectedModel == DataColectorModel.NTS300R ||
                selectedModel == DataColectorModel.KOLIDA405R ||
                selectedModel == DataColectorModel.GEODETIC_G2)
            {
                // The block's 128-character slice is followed by the last digit of its index. For
                // example, block 12 gets '2'. Both branches append this digit.
                oszTxt = string.Format("{0}{1}", oszBuffer.Substring(128 * nBloco, 128), (nBloco % 10));
            }
            else
            {
                oszTxt = string.Format("{0}{1:0}", oszBuffer.Substring(128 * nBloco, 128), (nBloco % 10));
            }

            // The frame is STX, 129 characters, a 3-digit XOR checksum, ETX, CR and LF, which is
            // 135 characters in all.
            oszBloco = string.Format("{0}{1}{2:000}{3}{4}{5}", (char)0x02, oszTxt, BCC(oszTxt),
                (char)0x03, (char)0x0D, (char)0x0A);

            commManager.commPort.Write(oszBloco);
        }

        /// <summary>
        /// Method that controls the sending of blocks GTS220
        /// </summary>
        /// <param name="o">Object of class Object</param>
        /// <param name="e">EventArgs Argument</param>
        private void OnGTS220_SEND_TIMER(Object o, EventArgs e)
        {
            // After five unanswered resends the transfer stops. A phase below 2 means no data
            // block was reached yet, so the message says the equipment is not responding.
            if (ma_nCountBlock == 5)
            {
                GTS220_SEND_TIMER.Enabled = false;
                if (ma_nOperacaoFase < 2)
                {
                    WriteTransmissionMessage(labelTransmissionMessage,
                        CommunicationStringTable.EquipmentNotResponding);
                }
                else
                {
                    WriteTransmissionMessage(labelTransmissionMessage,
                      CommunicationStringTable.CommunicationError);
                }
                SetFECHAR_SERIAL_TIMER(100);
                return;
            }


            // The current phase is resent unchanged. The end phase never reaches this point,
            // because the timer is not re-armed after the end block.
            if (ma_nOperacaoFase == 0)
            {
                commManager.commPort.Write(ma_oszInfoBlock1);
            }
            else if (ma_nOperacaoFase == 1)
            {
                commManager.commPort.Write(ma_oszInfoBlock2);
            }
            else
            {
                TransmiteBloco(ma_nOperacaoFase - 2);
            }

            // Each timeout counts as one resend toward the limit of five.
            ma_nCountBlock++;

        }

        /// <summary>
        /// Method that controls the sending of blocks in continuous flow
        /// </summary>
        /// <param name="o">Object of class Object</param>
        /// <param name="e">EventArgs Argument</param>
        private void OnFLUXO_CONTINUO_SEND_TIMER(Object o, EventArgs e)
        {
            // For example, with 2 blocks the ticks send info block 1, info block 2, data blocks 0
            // and 1, and then the end block on the fifth tick.
            if (ma_nCountBlock < nGts220BlockNumber)
            {
                if (ma_nCountBlock == -2)
                {
                    commManager.commPort.Write(ma_oszInfoBlock1);
                }
                else if (ma_nCountBlock == -1)
                {
                    commManager.commPort.Write(ma_oszInfoBlock2);
                }
                else
                {
                    TransmiteBloco(ma_nCountBlock);
                }
                ma_nCountBlock++;
            }
            else
            {
                // When the counter reaches the block count the end block is sent, the timer stops
                // and the port closes after 500 ms.
                commManager.commPort.Write(ma_oszInfoBlock3);
                FLUXO_CONTINUO_SEND_TIMER.Enabled = false;
                WriteTransmissionMessage(labelTransmissionMessage,
                    CommunicationStringTable.EndOfTransmission);

                SetFECHAR_SERIAL_TIMER(500);

            }
        }

        #endregion

        #region Gts 600 Evento's

        /// <summary>
        /// Method to start the transmission GTS600
        /// </summary>
        private void StartTransmissionGts600()
        {

        }

        #endregion
    }
}
