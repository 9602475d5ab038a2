/*
 * Formats the points of coordinateDoc into device-specific text records and sends them to a field
 * data collector through commManager.commPort, and holds helpers for parsing received angles and
 * for looking up equipment. Each start method resets ma_oszBuffer, fills it with one record per
 * point framed by ASCII control characters (STX, CR LF, then an end marker such as Ctrl+Z or EOT),
 * and then arms a timer. Each timer handler writes one character, or one queued command, per tick,
 * updates labelTransmissionMessage, and arms the close timer when the buffer runs out. The
 * builders and handlers share ma_oszBuffer, ma_nCountReg, ma_nPointReg and selectedModel, so a
 * buffer must be built before the timer that drains it is started. The remaining helpers parse
 * angle strings in degrees or gons, turn '#' into commas, and find or create equipment records in
 * the equipment file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Globalization;

using Bentley.Interop.MicroStationDGN;
using Bentley.MicroStation;
using Bentley.MicroStation.InteropServices;
using Bentley.MicroStation.WinForms;
using Bentley.MicroStation.General;
using Bentley.Geometry;

using Bentley.DTM.Element;
using Bentley.Civil.Geometry;
using Bentley.Civil.DTM;
using Bentley.Civil;
using Bentley.ECObjects;

using Bentley.topoGRAPH.Dialogs.DlgBasic;
using Bentley.topoGRAPH.Dialogs.Surveying.Registration;


using TortaTix.Surveying;
using TortaTix.Surveying.Coordinates;
using TortaTix.General;
using TortaTix.Point;

using SysaNix;





using CPGraphic.Document;
using CPGraphic;
using Bentley.topoGRAPH.PropertyGrids.Styles;


using CPGraphic.Document.Settings;
using Bentley.topoGRAPH.Support;

using System.Timers;

// ************************ DATA Collector Transmission port - Start

namespace Bentley.topoGRAPH.Dialogs.Surveying.Communication
{
    public partial class DlgCommunicationWizard : DlgParent
    {
        #region DTM300

        /// <summary>
        /// Sends one command per tick from ma_aoszComandosDTM300 and then waits, rather than
        /// streaming a buffer character by character like the other handlers.
        /// </summary>
        void OnDTM300_SEND_TIMER(object o, System.EventArgs e)
        {
            if (ma_aoszComandosDTM300.Count > 0)
            {
                // Writes the head of the list without removing it from ma_aoszComandosDTM300.
                string oszLine = ma_aoszComandosDTM300[0];
                commManager.commPort.Write(oszLine);

                // Only a command whose first character is 'G' updates the progress label, using
                // the count held in contaRegDTM300.
                if (oszLine[0] == 'G')
                {
                    WriteTransmissionMessage(labelTransmissionMessage, String.Format(CommunicationStringTable.PointsTransmitted, this.contaRegDTM300));
                }

                // The send timer disables itself and arms a 60000 ms wait; if that wait expires,
                // OnDTM300_FIM_ESPERA_TIMER reports a transmission error.
                this.DTM300_SEND_TIMER.Enabled = false;
                this.SetDTM300_FIM_ESPERA_TIMER(60000);
            }
            else
            {
                // With an empty command list the transmission is treated as finished and the port
                // is closed 1000 ms later.
                this.DTM300_SEND_TIMER.Enabled = false;
                WriteTransmissionMessage(labelTransmissionMessage, CommunicationStringTable.EndOfTransmission);
                this.SetFECHAR_SERIAL_TIMER(1000);
            }
        }

        /// <summary>
        /// Fires only when the 60000 ms wait runs out. It stops both timers, shows the error
        /// message and closes the port after 1000 ms.
        /// </summary>
        void OnDTM300_FIM_ESPERA_TIMER(object o, System.EventArgs e)
        {
            this.DTM300_SEND_TIMER.Enabled = false;
            this.DTM300_FIM_ESPERA_TIMER.Enabled = false;
            WriteTransmissionMessage(labelTransmissionMessage, CommunicationStringTable.TransmissionErrorDetected);
            this.SetFECHAR_SERIAL_TIMER(1000);
        }
        #endregion

        #region RAW V200
        /// <summary>
        /// Builds the whole buffer first and then streams it through OnGENERICA_FLUXO_SEND_TIMER,
        /// ticking every 10 ms.
        /// </summary>
        void StartTransmissionNikon_RAWV200()
        {
            this.CreateTransmissionBufferNikon_RAWV200();
            this.SetGENERICA_FLUXO_SEND_TIMER(10);
        }

        /// <summary>
        /// Monta a variável de posição ma_oszBuffer para que ela contenha os
        /// caracteres a serem transmitidos pelo canal serial.
        /// </summary>
        void CreateTransmissionBufferNikon_RAWV200()
        {
            // Resets the buffer and the record counter that OnGENERICA_FLUXO_SEND_TIMER increments
            // each time it meets an STX.
            this.ma_oszBuffer = new StringBuilder();
            this.ma_nCountReg = 0;

            // Define o formato das coordenadas de cada ponto
            foreach (CPCoordinate coordinate in coordinateDoc.CoordinatePoints)
            {
                String prsz_point_name = "";
                String prsz_coord_x = "";
                String prsz_coord_y = "";
                String prsz_coord_z = "";
                String prsz_desc = "";

                // Names and descriptions are cut to 12 characters, so "STATION-0001A" (13) becomes
                // "STATION-0001". Shorter values are sent unpadded.
                if (coordinate.Name.Length > 12)
                {
                    prsz_point_name = coordinate.Name.Substring(0, 12);
                }
                else
                {
                    prsz_point_name = coordinate.Name;
                }

                if (coordinate.Description.Length > 12)
                {
                    prsz_desc = coordinate.Description.Substring(0, 12);
                }
                else
                {
                    prsz_desc = coordinate.Description;
                }

                // A coordinate equal to PositiveInfinity is treated as missing and leaves its
                // field empty, so the record still keeps all its commas, e.g.
                // "P1,10.0000,20.0000,,DESC".
                if (coordinate.Point.X != Double.PositiveInfinity)
                {
                    // The invariant culture keeps the decimal separator a period whatever the
                    // user's locale, and four decimals are always written, so 1234.5 gives
                    // "1234.5000".
                    prsz_coord_x = String.Format(CultureInfo.InvariantCulture.NumberFormat, "{0:0.0000}", coordinate.Point.X);
                }
                if (coordinate.Point.Y != Double.PositiveInfinity)
                {
                    prsz_coord_y = String.Format(CultureInfo.InvariantCulture.NumberFormat, "{0:0.0000}", coordinate.Point.Y);
                }
                if (coordinate.Point.Z != Double.PositiveInfinity)
                {
                    prsz_coord_z = String.Format(CultureInfo.InvariantCulture.NumberFormat, "{0:0.0000}", coordinate.Point.Z);
                }

                // One record is STX, name, X, Y, Z and description separated by commas, then CR
                // LF.
                String Linha = string.Format("{0}{1},{2},{3},{4},{5}{6}{7}", (char)0x02,
                    prsz_point_name, prsz_coord_x, prsz_coord_y, prsz_coord_z, prsz_desc, (char)0x0D, (char)0x0a);
                ma_oszBuffer.Append(Linha);
            }

            // Caracter de ctrl+z
            ma_oszBuffer.Append((char)0x1a);
        } // CreateTransmissionBufferNikon_RAWV200 
        #endregion

        #region DTM362 - DTM302
        /// <summary>
        /// Fills ma_oszBuffer and hands the sending to StartTransmissionGenericaXonXof, so the
        /// buffer must be complete before that call.
        /// </summary>
        void StartTransmissionNIKON_XonXoff()
        {
            this.MontaBufferParaNikonXonXoff();

            this.StartTransmissionGenericaXonXof();
        }

        /// <summary>
        /// Monta a variável de posição ma_oszBuffer para que ela contenha os
        /// caracteres a serem transmitidos pelo canal serial.
        /// </summary>
        void MontaBufferParaNikonXonXoff()
        {
            // Despite its name this string holds only the character 0x1A (Ctrl+Z), which is
            // appended once after the last record.
            string prsz_LineFeed = "";
            prsz_LineFeed += (char)0x1a;

            string prsz_fmt_name = "";
            string prsz_fmt_coord = "";
            string prsz_fmt_desc = "";

            // Names and descriptions are truncated at 16 characters and then right-aligned to 16
            // by "{0,16}", so "P1" becomes 14 spaces followed by "P1".
            int prn_NamePointLenth = 16;
            int prn_DescLenth = 16;

            prsz_fmt_name = prsz_fmt_desc = "{0,16}";
            // Coordinates use the invariant culture with four decimals, so 1234.5 is written as
            // "1234.5000". A missing value (PositiveInfinity) stays empty.
            prsz_fmt_coord = "{0:0.0000}";

            this.ma_oszBuffer = new StringBuilder();

            // Define o formato das coordenadas de cada ponto
            foreach (CPCoordinate coordinate in coordinateDoc.CoordinatePoints)
            {
                string prsz_point_name = "";
                string prsz_coord_x = "";
                string prsz_coord_y = "";
                string prsz_coord_z = "";
                string prsz_desc = "";

                if (coordinate.Name.Length > prn_NamePointLenth)
                {
                    prsz_point_name = String.Format(prsz_fmt_name, coordinate.Name.Substring(0, prn_NamePointLenth));
                }
                else
                {
                    prsz_point_name = String.Format(prsz_fmt_name, coordinate.Name);
                }

                if (coordinate.Description.Length > prn_DescLenth)
                {
                    prsz_desc = String.Format(prsz_fmt_desc, coordinate.Description.Substring(0, prn_DescLenth));
                }
                else
                {
                    prsz_desc = String.Format(prsz_fmt_desc, coordinate.Description);
                }

                if (coordinate.Point.X != Double.PositiveInfinity)
                {
                    prsz_coord_x = String.Format(CultureInfo.InvariantCulture.NumberFormat, prsz_fmt_coord, coordinate.Point.X);
                }
                if (coordinate.Point.Y != Double.PositiveInfinity)
                {
                    prsz_coord_y = String.Format(CultureInfo.InvariantCulture.NumberFormat, prsz_fmt_coord, coordinate.Point.Y);
                }
                if (coordinate.Point.Z != Double.PositiveInfinity)
                {
                    prsz_coord_z = String.Format(CultureInfo.InvariantCulture.NumberFormat, prsz_fmt_coord, coordinate.Point.Z);
                }

                string prsz_buffer = "";

                // The field order depends on selectedModel. For any model other than the two
                // handled here prsz_buffer stays empty, and only the final Ctrl+Z is sent.
                if (selectedModel == DataColectorModel.DTM302)
                {
                    prsz_buffer = string.Format("{0}{1},{2},{3},{4},{5}{6}{7}", (char)0x02,
                        prsz_point_name, prsz_coord_x, prsz_coord_y, prsz_coord_z, prsz_desc, (char)0x0D, (char)0x0a);
                }
                else if (selectedModel == DataColectorModel.DTM362)   // Aqui esta Y X, invertidos na enviada exibida na DTM
                {
                    // This branch puts the description second and swaps the axes, sending name,
                    // description, Y, X, Z.
                    prsz_buffer = string.Format("{0}{1},{2},{3},{4},{5}{6}{7}", (char)0x02,
                        prsz_point_name, prsz_desc, prsz_coord_y, prsz_coord_x, prsz_coord_z, (char)0x0D, (char)0x0a);
                }

                ma_oszBuffer.Append(prsz_buffer);
            }

            ma_oszBuffer.Append(prsz_LineFeed);
        }
        #endregion

        #region PENTAX XonXoff

        /// <summary>
        /// Builds the buffer and then starts the shared XON/XOFF sender, in the same order as the
        /// other XON/XOFF formats.
        /// </summary>
        void StartTransmissionPENTAX_XonXoff()
        {
            this.MontaBufferParaPentaxXonXoff();
            this.StartTransmissionGenericaXonXof();
        } // StartTransmissionPENTAX_XonXoff 

        /// <summary>
        /// Monta a variável de posição ma_oszBuffer para que ela contenha os
        /// caracteres a serem transmitidos pelo canal serial.
        /// </summary>
        void MontaBufferParaPentaxXonXoff()
        {
            string prsz_LineFeed = "";
            prsz_LineFeed += (char)0x1a;

            string prsz_fmt_name = "";
            string prsz_fmt_coord = "";
            string prsz_fmt_desc = "";

            // Fields are truncated at 15 characters and right-aligned to 15, one less than in the
            // 16-character formats above.
            int prn_NamePointLenth = 15;
            int prn_DescLenth = 15;

            prsz_fmt_name = prsz_fmt_desc = "{0,15}";
            // Coordinates always carry a sign and zero padding, e.g. 1234.5 gives "+0001234.500".
            // The invariant culture is passed, so the decimal separator is always a period.
            prsz_fmt_coord = "{0:+0000000.000;-0000000.000}";

            this.ma_oszBuffer = new StringBuilder();

            // Define o formato das coordenadas de cada ponto
            foreach (CPCoordinate coordinate in coordinateDoc.CoordinatePoints)
            {
                string prsz_point_name = "";
                string prsz_coord_x = "";
                string prsz_coord_y = "";
                string prsz_coord_z = "";
                string prsz_desc = "";

                if (coordinate.Name.Length > prn_NamePointLenth)
                {
                    prsz_point_name = String.Format(prsz_fmt_name, coordinate.Name.Substring(0, prn_NamePointLenth));
                }
                else
                {
                    prsz_point_name = String.Format(prsz_fmt_name, coordinate.Name);
                }

                if (coordinate.Description.Length > prn_DescLenth)
                {
                    prsz_desc = String.Format(prsz_fmt_desc, coordinate.Description.Substring(0, prn_DescLenth));
                }
                else
                {
                    prsz_desc = String.Format(prsz_fmt_desc, coordinate.Description);
                }

                if (coordinate.Point.X != Double.PositiveInfinity)
                {
                    prsz_coord_x = String.Format(CultureInfo.InvariantCulture.NumberFormat, prsz_fmt_coord, coordinate.Point.X);
                }
                if (coordinate.Point.Y != Double.PositiveInfinity)
                {
                    prsz_coord_y = String.Format(CultureInfo.InvariantCulture.NumberFormat, prsz_fmt_coord, coordinate.Point.Y);
                }
                if (coordinate.Point.Z != Double.PositiveInfinity)
                {
                    prsz_coord_z = String.Format(CultureInfo.InvariantCulture.NumberFormat, prsz_fmt_coord, coordinate.Point.Z);
                }

                string prsz_buffer = "";

                // Both branches send name, Y, X, Z and description. The first branch also writes a
                // comma between the description and CR LF, and the second does not.
                if (selectedModel == DataColectorModel.R300 || selectedModel == DataColectorModel.R400)
                {
                    prsz_buffer = string.Format("{0}{1},{2},{3},{4},{5},{6}{7}", (char)0x02,
                        prsz_point_name, prsz_coord_y, prsz_coord_x, prsz_coord_z, prsz_desc, (char)0x0D, (char)0x0a);
                }
                else
                {
                    prsz_buffer = string.Format("{0}{1},{2},{3},{4},{5}{6}{7}", (char)0x02,
                        prsz_point_name, prsz_coord_y, prsz_coord_x, prsz_coord_z, prsz_desc, (char)0x0D, (char)0x0a);
                }

                // Missing coordinates (PositiveInfinity) leave empty fields, as in the other
                // builders.
                ma_oszBuffer.Append(prsz_buffer);


            }


            // Caracter de ctrl+z
            ma_oszBuffer.Append(prsz_LineFeed);


        } // MontaBufferParaPentaxXonXoff 

        #endregion 

        #region PSION

        void StartTransmissionPSION()
        {
        }

        /// <summary>
        /// Driven by characters received from the collector. When an STX arrives and the previous
        /// record has been fully sent (buffer empty), it sends exactly one more record, or an EOT
        /// once every point has gone.
        /// </summary>
        void TransmissionProtocolPsion(char ch)
        {
            // Forty-two spaces used as filler in several fixed-width positions of the record.
            string prsz_ControlCodes = "                                          ";
            // Faz a transmissão pois recebeu o caracter STX
            if (ch == 0x02 && ma_oszBuffer.Length == 0)
            {
                // ma_nPointReg counts the records already built. When it reaches the point count,
                // the single byte 0x04 (EOT) is written and the port is closed after 1000 ms.
                if (ma_nPointReg == coordinateDoc.CoordinatePoints.Count)
                {
                    commManager.commPort.Write(new char[] { (char)0x04 }, 0, 1);
                    WriteTransmissionMessage(labelTransmissionMessage, CommunicationStringTable.EndOfTransmission);
                    SetFECHAR_SERIAL_TIMER(1000);
                }
                else
                {
                    string prsz_point_name = "";
                    string prsz_coord_x = "";
                    string prsz_coord_y = "";
                    string prsz_coord_z = "";
                    string prsz_desc = "";

                    // Points are taken in collection order by index, so the collection must not
                    // change while a transmission is in progress.
                    CPCoordinate coordinate = coordinateDoc.CoordinatePoints[ma_nPointReg];
                    // Name and description are right-aligned to 15 characters but not truncated,
                    // so longer values widen the record.
                    prsz_point_name = coordinate.Name.PadLeft(15, ' ');
                    prsz_desc = coordinate.Description.PadLeft(15, ' ');
                    // X is scaled by 10000 and printed with no decimals in a width of 10, so
                    // 1234.5678 becomes "12345678". Y uses the same scaling in a width of 12. No
                    // culture is passed here.
                    prsz_coord_x = String.Format("{0,10:0.}", coordinate.Point.X * 10000);
                    prsz_coord_y = String.Format("{0,12:0.}", coordinate.Point.Y * 10000);

                    // A missing Z is written as seven asterisks, keeping the 7-character field.
                    // Otherwise Z is scaled by 1000, so 8.803 becomes "8803".
                    if (coordinate.Point.Z == Double.PositiveInfinity)
                    {
                        prsz_coord_z = "*******";
                    }
                    else
                    {
                        prsz_coord_z = String.Format("{0,7:0.}", coordinate.Point.Z * 1000);
                    }

                    WriteTransmissionMessage(labelTransmissionMessage, String.Format(CommunicationStringTable.TransmittingPointName, coordinate.Name));
                    // The record starts with 0x05, then a four-digit sequence number that is
                    // pre-incremented (the first record is "0001"), the padded fields, CR LF, and
                    // finally 0x03 (ETX).
                    String Linha = string.Format("{0}{1:0000} {2,2}{3,15}{4,15}{5,15}{6,10}{7,12}{8,7}{9,42}{10}{11}{12}", (char)0x05,
                        ++ma_nPointReg, prsz_ControlCodes, prsz_point_name, prsz_ControlCodes, prsz_desc, prsz_coord_x, prsz_coord_y, prsz_coord_z, prsz_ControlCodes, (char)0x0D, (char)0x0a, (char)0x03);
                    // The record replaces the buffer, which is empty at this point, and
                    // OnPSION_SEND_TIMER then drains it.
                    ma_oszBuffer = new StringBuilder(Linha);

                    this.SetPSION_SEND_TIMER(5);
                }
            }

        }// TransmissionProtocolPsion 

        /// <summary>
        /// Writes at most one character per tick, removes it from the buffer and then disables
        /// itself, so the timer has to be armed again for each following character.
        /// </summary>
        void OnPSION_SEND_TIMER(object o, System.EventArgs e)
        {
            if (ma_oszBuffer.Length > 0)
            {
                commManager.commPort.Write(new char[] { ma_oszBuffer[0] }, 0, 1);
                ma_oszBuffer.Remove(0, 1);
            }

            this.PSION_SEND_TIMER.Enabled = false;
        } // OnPSION_SEND_TIMER 

        #endregion 

        #region RUIDEv825R

        /// <summary>
        /// Same sequence as the other XON/XOFF formats: the buffer is built first and then handed
        /// to StartTransmissionGenericaXonXof.
        /// </summary>
        void StartTransmissionRUIDE_RTS_825R()
        {
            this.MontaBufferParaRuideRTS825RXonXoff();
            this.StartTransmissionGenericaXonXof();
        }

        /// <summary>
        /// Monta a variável de posição ma_oszBuffer para que ela contenha os
        /// caracteres a serem transmitidos pelo canal serial.
        /// </summary>
        void MontaBufferParaRuideRTS825RXonXoff()
        {
            string prsz_fmt_name = "";
            string prsz_fmt_coord = "";
            string prsz_fmt_desc = "";

            // Names and descriptions are truncated at 16 characters and right-aligned to 16.
            // Coordinates use three decimals in the invariant culture, so 1234.5 gives "1234.500".
            int prn_NamePointLenth = 16;
            int prn_DescLenth = 16;

            prsz_fmt_name = prsz_fmt_desc = "{0,16}";
            prsz_fmt_coord = "{0:0.000}";
            this.ma_oszBuffer = new StringBuilder();

            string prsz_buffer = "";
            // Define o formato das coordenadas de cada ponto
            foreach (CPCoordinate coordinate in coordinateDoc.CoordinatePoints)
            {
                string prsz_point_name = "";
                string prsz_coord_x = "";
                string prsz_coord_y = "";
                string prsz_coord_z = "";
                string prsz_desc = "";

                if (coordinate.Name.Length > prn_NamePointLenth)
                {
                    prsz_point_name = String.Format(prsz_fmt_name, coordinate.Name.Substring(0, prn_NamePointLenth));
                }
                else
                {
                    prsz_point_name = String.Format(prsz_fmt_name, coordinate.Name);
                }

                if (coordinate.Description.Length > prn_DescLenth)
                {
                    prsz_desc = String.Format(prsz_fmt_desc, coordinate.Description.Substring(0, prn_DescLenth));
                }
                else
                {
                    prsz_desc = String.Format(prsz_fmt_desc, coordinate.Description);
                }

                if (coordinate.Point.X != Double.PositiveInfinity)
                {
                    prsz_coord_x = String.Format(CultureInfo.InvariantCulture.NumberFormat, prsz_fmt_coord, coordinate.Point.X);
                }
                if (coordinate.Point.Y != Double.PositiveInfinity)
                {
                    prsz_coord_y = String.Format(CultureInfo.InvariantCulture.NumberFormat, prsz_fmt_coord, coordinate.Point.Y);
                }
                if (coordinate.Point.Z != Double.PositiveInfinity)
                {
                    prsz_coord_z = String.Format(CultureInfo.InvariantCulture.NumberFormat, prsz_fmt_coord, coordinate.Point.Z);
                }

                // Field order is name, Y, X, Z, description, with empty fields for missing
                // coordinates.
                prsz_buffer = String.Format("{0}{1},{2},{3},{4},{5}{6}{7}", (char)0x02, prsz_point_name, prsz_coord_y, prsz_coord_x,
                   prsz_coord_z, prsz_desc, (char)0x0D, (char)0x0a);
                ma_oszBuffer.Append(prsz_buffer);
            }

            // Envio de fim de transmissão
            string prsz_lineFeed = string.Format("{0}{1}{2}{3}{4}", (char)0x0D, (char)0x0a, (char)0x04,
                (char)0x0D, (char)0x0a);
            // The stream ends with CR LF, EOT, CR LF rather than Ctrl+Z.
            ma_oszBuffer.Append(prsz_lineFeed);
        }
        #endregion

        #region SOKKIA

        /// <summary>
        /// Builds the buffer, clears ma_bISOFF and starts the 10 ms character timer. ma_nCountReg
        /// is not reset here.
        /// </summary>
        void StartTransmissionSokkia()
        {
            this.CreateTransmissionBufferSokkia();
            this.ma_bISOFF = false;
            this.SetSOKKIA_SEND_TIMER(10);
        }

        /// <summary>
        /// The send handler is shared with the T3305DR format, so both timers drain ma_oszBuffer
        /// the same way.
        /// </summary>
        void OnSOKKIA_SEND_TIMER(object o, System.EventArgs e)
        {
            // Esta rotina serve tanto para a modelo SOKKIA como T3305DR
            OnSokkia_T3305DR_SendTimer(o, e);
        }
        /// <summary>
        /// Sends one character per tick. The progress count goes up on each line feed, and the port
        /// is closed 100 ms after the last character.
        /// </summary>
        void OnSokkia_T3305DR_SendTimer(object o, System.EventArgs e)
        {
            if (ma_oszBuffer.Length > 0)
            {
                commManager.commPort.Write(new char[] { ma_oszBuffer[0] }, 0, 1);
                // Every LF counts as one point, including those ending the STX line, the header
                // line and the checksum line. The count is therefore capped at the point count so
                // the label never shows more points than exist.
                if (ma_oszBuffer[0] == 0x0A)
                {
                    if (ma_nCountReg < coordinateDoc.CoordinatePoints.Count)
                    {
                        ++ma_nCountReg;
                    }
                    WriteTransmissionMessage(labelTransmissionMessage, String.Format(CommunicationStringTable.PointsTransmitted, ma_nCountReg));
                }
                ma_oszBuffer.Remove(0, 1);
                if (ma_oszBuffer.Length == 0)
                {
                    // This always disables SOKKIA_SEND_TIMER, even when the handler is reached
                    // through OnT3305DR_SEND_TIMER.
                    this.SOKKIA_SEND_TIMER.Enabled = false;

                    WriteTransmissionMessage(labelTransmissionMessage, CommunicationStringTable.EndOfTransmission);
                    this.SetFECHAR_SERIAL_TIMER(100);
                }
            }
            else
            {
                // A tick on an empty buffer only stops the timer and sends nothing.
                this.SOKKIA_SEND_TIMER.Enabled = false;
            }
        }

        /// <summary>
        /// Builds an STX line, a header line carrying today's date, one "08TP" line per point that
        /// passes the limit test, and a trailer line with a checksum.
        /// </summary>
        void CreateTransmissionBufferSokkia()
        {
            // Index 0 is never read because DateTime.Month is 1 to 12, which lets the month number
            // index the table directly.
            string[] prsz_meses = new string[] {"Lixo", "Jan", "Fev", "Mar", "Abr", "Mai", "Jun", "Jul",
                "Ago", "Set", "Out", "Nov", "Dez"};
            DateTime data_atual = DateTime.Today;
            int dia = data_atual.Day;
            int mes = data_atual.Month;
            int ano = data_atual.Year;

            // The date is the day, the month abbreviation from the table and the year, joined with
            // hyphens and then right-aligned to 9 characters in the header.
            string prsz_data = String.Format("{0}-{1}-{2}", dia.ToString(), prsz_meses[mes], ano.ToString());

            ma_oszBuffer = new StringBuilder();

            // Caracter STX
            String Linha = string.Format("{0}{1}{2}", (char)0x02, (char)0x0D, (char)0x0a);
            ma_oszBuffer.Append(Linha);

            // Linha de inicio de ID
            Linha = string.Format("00NMSDR33 V04-04.02     {0,9} 00:00 111111{1}{2}", prsz_data, (char)0x0D, (char)0x0a);
            ma_oszBuffer.Append(Linha);

            // Coordenadas dos pontos
            foreach (CPCoordinate coordinate in coordinateDoc.CoordinatePoints)
            {
                // A point is skipped when X is at or above coordsLimitValue or Y is strictly above
                // it. A skipped point leaves no line in the output.
                if (coordinate.Point.X >= this.coordsLimitValue || coordinate.Point.Y > this.coordsLimitValue)
                    continue;

                double Xx = CPMath.Fix(coordinate.Point.X, 3);
                double Yy = CPMath.Fix(coordinate.Point.Y, 3);
                // A missing Z (PositiveInfinity) is sent as 0 instead of an empty field, because
                // this format needs a number in every column.
                double Zz = (coordinate.Point.Z == Double.PositiveInfinity) ? 0 : CPMath.Fix(coordinate.Point.Z, 3);

                string prsz_TP, prsz_PI1, prsz_PI2, prsz_PI3, prsz_PI4;
                prsz_TP = prsz_PI1 = prsz_PI2 = prsz_PI3 = prsz_PI4 = "";

                // The two models differ only in alignment. The first left-aligns the name and
                // right-aligns the numbers, and the other right-aligns the name and left-aligns
                // the numbers. Widths of 16 are minimums, so longer values are not cut.
                if (this.selectedModel == DataColectorModel.SOKKIA)
                {
                    prsz_TP = string.Format("{0,-16}", coordinate.Name);
                    prsz_PI1 = string.Format("{0,-16}", coordinate.Description);
                    prsz_PI2 = string.Format(CultureInfo.InvariantCulture.NumberFormat, "{0,16:0.000}", Xx);
                    prsz_PI3 = string.Format(CultureInfo.InvariantCulture.NumberFormat, "{0,16:0.000}", Yy);
                    prsz_PI4 = string.Format(CultureInfo.InvariantCulture.NumberFormat, "{0,16:0.000}", Zz);
                }
                else // T3305DR
                {
                    prsz_TP = string.Format("{0, 16}", coordinate.Name);
                    prsz_PI1 = string.Format("{0,-16}", coordinate.Description);
                    prsz_PI2 = string.Format(CultureInfo.InvariantCulture.NumberFormat, "{0,-16:0.000}", Xx);
                    prsz_PI3 = string.Format(CultureInfo.InvariantCulture.NumberFormat, "{0,-16:0.000}", Yy);
                    prsz_PI4 = string.Format(CultureInfo.InvariantCulture.NumberFormat, "{0,-16:0.000}", Zz);
                }

                // Esta é a linha transmitida:
                //  08TP_D3________________  ESTA_DESCR___    322725.357      8784799.763               8.803

                Linha = string.Format("08TP{0,16}{1,16}{2,16}{3,16}{4,16}{5}{6}", prsz_TP, prsz_PI3,
                    prsz_PI2, prsz_PI4, prsz_PI1, (char)0x0D, (char)0x0a);
                // The line order is name, Y (PI3), X (PI2), Z (PI4), description, matching the
                // sample in the comment above.
                ma_oszBuffer.Append(Linha);
            }

            // Monta ADC do buffer e guarda na última posição
            long lg_sum = 0;
            // The checksum covers every character already in the buffer, including the header, but
            // skips STX, ETX, CR and LF. It is computed before the trailer is appended, so the
            // trailer is not counted.
            for (int i = 0; i < ma_oszBuffer.Length; i++)
            {
                char ch = ma_oszBuffer[i];
                if (ch != 0x03 && ch != 0x02 && ch != 0x0D && ch != 0x0A)
                {
                    lg_sum += ch;
                }
            }
            // The sum is reduced modulo 65536 and right-aligned to 5 characters. For example, a
            // total of 70000 gives 70000 % 65536 = 4464, written as " 4464".
            string prsz_adc = string.Format("{0,5}", lg_sum % 65536);
            // The trailer is ETX followed by the checksum and CR LF.
            Linha = string.Format("{0}{1}{2}{3}", (char)0x03, prsz_adc, (char)0x0D, (char)0x0a);
            ma_oszBuffer.Append(Linha);
        }
        #endregion 

        #region SOUTH

        /// <summary>
        /// Builds and starts the send in one method, unlike the XON/XOFF formats. The buffer is
        /// drained by OnGENERICA_FLUXO_SEND_TIMER.
        /// </summary>
        void StartTransmissionSouth_NTS352R()
		{
            // Transmite dados para a SOUTH modelo NTS-352R
            this.ma_oszBuffer = new StringBuilder();
            this.ma_nCountReg = 0;

            for (int f = 0; f < coordinateDoc.CoordinatePoints.Count; ++f)
            {
                CPCoordinate coordinate = coordinateDoc.CoordinatePoints[f];
                string prsz_point_name = "";
                string prsz_coord_x = "";
                string prsz_coord_y = "";
                string prsz_coord_z = "";
                string prsz_desc = "";

                // Names and descriptions are cut to 10 characters and sent unpadded. Coordinates
                // use three decimals in the invariant culture, and missing ones are left empty.
                if (coordinate.Name.Length > 10)
                {
                    prsz_point_name = coordinate.Name.Substring(0, 10);
                }
                else
                {
                    prsz_point_name = coordinate.Name;
                }

                if (coordinate.Description.Length > 10)
                {
                    prsz_desc = coordinate.Description.Substring(0, 10);
                }
                else
                {
                    prsz_desc = coordinate.Description;
                }

                if (coordinate.Point.X != Double.PositiveInfinity)
                {
                    prsz_coord_x = String.Format(CultureInfo.InvariantCulture.NumberFormat, "{0:0.000}", coordinate.Point.X);
                }
                if (coordinate.Point.Y != Double.PositiveInfinity)
                {
                    prsz_coord_y = String.Format(CultureInfo.InvariantCulture.NumberFormat, "{0:0.000}", coordinate.Point.Y);
                }
                if (coordinate.Point.Z != Double.PositiveInfinity)
                {
                    prsz_coord_z = String.Format(CultureInfo.InvariantCulture.NumberFormat, "{0:0.000}", coordinate.Point.Z);
                }

                // Field order is name, X, Y, Z, description, with the STX prefix that the generic
                // sender uses to count points.
                string prsz_buffer = String.Format("{0}{1},{2},{3},{4},{5}{6}{7}", (char)0x02, prsz_point_name, prsz_coord_x, prsz_coord_y,
                   prsz_coord_z, prsz_desc, (char)0x0D, (char)0x0a);
                ma_oszBuffer.Append(prsz_buffer);
            }

            // Fim de transmissão
            ma_oszBuffer.Append((char)0x04);
            // The end marker here is EOT followed by CR LF.
            ma_oszBuffer.Append((char)0x0D);
            ma_oszBuffer.Append((char)0x0A);

            // Streaming begins 10 ms later, one character per tick.
            this.SetGENERICA_FLUXO_SEND_TIMER(10);
        }
        #endregion

        #region GENERICA

        /// <summary>
        /// Drains ma_oszBuffer one character per tick. An STX is never written to the port: it is
        /// removed and only moves the "point n of count" progress message forward.
        /// </summary>
        void OnGENERICA_FLUXO_SEND_TIMER(object o, System.EventArgs e)
        {
            if (ma_oszBuffer.Length > 0)
            {
                if (ma_oszBuffer[0] == 0x02)
                {
                    string prsz_msg = "";
                    // ma_nCountReg is pre-incremented, so the first STX shows point 1 of the total
                    // in coordinateDoc.CoordinatePoints.Count.
                    prsz_msg = String.Format(CommunicationStringTable.TrasmittingPointOfN, ++ma_nCountReg, coordinateDoc.CoordinatePoints.Count);
                    this.WriteTransmissionMessage(this.labelTransmissionMessage, prsz_msg);
                    this.ma_oszBuffer = this.ma_oszBuffer.Remove(0, 1);
                }

                // After an STX is removed, the first character of the record is sent in the same
                // tick.
                commManager.commPort.Write(new char[] { ma_oszBuffer[0] }, 0, 1);
                ma_oszBuffer = ma_oszBuffer.Remove(0, 1);
                // Once the last character has gone, the timer stops, the end message is shown and
                // the port is closed after 500 ms.
                if (ma_oszBuffer.Length == 0)
                {
                    this.GENERICA_FLUXO_SEND_TIMER.Enabled = false;

                    WriteTransmissionMessage(labelTransmissionMessage, CommunicationStringTable.EndOfTransmission);
                    this.SetFECHAR_SERIAL_TIMER(500);
                }

            }
        }
        #endregion

        #region T3305DR

        /// <summary>
        /// Waits about 2 ms, clears ma_bISOFF and builds the buffer. It arms no send timer itself,
        /// so OnT3305DR_SEND_TIMER must be started elsewhere for the buffer to be sent.
        /// </summary>
        void StartTransmissionT3305DR()
        {
            // Delay busy-waits on the calling thread, so the dialog does not respond during the
            // wait.
            Delay(2);
            this.ma_bISOFF = false;
            this.CreateTransmissionBufferT3305DR();
        } // StartTransmissionT3305DR 

        /// <summary>
        /// Forwards to the handler shared with the other model, which sends one character per tick
        /// and counts line feeds.
        /// </summary>
        void OnT3305DR_SEND_TIMER(object o, System.EventArgs e)
        {
            OnSokkia_T3305DR_SendTimer(o, e);
        } // OnT3305DR_SEND_TIMER 

        void CreateTransmissionBufferT3305DR()
        {
            ma_oszBuffer = new StringBuilder();

            // Record addresses start at 1 and are only consumed by points that pass the limit
            // test, so a skipped point leaves no gap. The first address is "00001".
            int prn_i = 1;
            string prsz_buffer = "";

            foreach (CPCoordinate coordinate in coordinateDoc.CoordinatePoints)
            {
                // Uses the same limit rule as the other builder: X at or above coordsLimitValue,
                // or Y above it, skips the point.
                if (coordinate.Point.X >= this.coordsLimitValue || 
                    coordinate.Point.Y > this.coordsLimitValue)
                    continue;

                // Only Z is replaced when missing, with 0. X and Y are formatted as they stand.
                double Zz = (coordinate.Point.Z == Double.PositiveInfinity) ? 0 : coordinate.Point.Z;

                string prsz_PON,
                        prsz_HA,
                        prsz_PI1,
                        prsz_PI2,
                        prsz_PI3,
                        prsz_PI5,
                        prsz_PI6;
                prsz_PON = prsz_HA = prsz_PI1 = prsz_PI2 = prsz_PI3 = prsz_PI5 = prsz_PI6 = "";

                prsz_PON = String.Format("{0:D5}", prn_i++);
                // The name is right-aligned to at least 6 characters and the description
                // left-aligned to at least 11. Neither is truncated.
                prsz_HA = String.Format("{0,6}", coordinate.Name);
                prsz_PI1 = String.Format("{0,-11}", coordinate.Description);
                // A string argument ignores the format specifier, so prsz_PI6 is just "m". It is
                // written after each coordinate as its unit.
                prsz_PI6 = String.Format("{0:-3}", "m");
                // X, Y and Z are right-aligned to 14 characters with three decimals in the
                // invariant culture, so 322725.357 fills 14 characters with leading spaces.
                prsz_PI2 = String.Format(CultureInfo.InvariantCulture.NumberFormat, "{0,14:0.000}", coordinate.Point.X);
                prsz_PI3 = String.Format(CultureInfo.InvariantCulture.NumberFormat, "{0,14:0.000}", coordinate.Point.Y);
                prsz_PI5 = String.Format(CultureInfo.InvariantCulture.NumberFormat, "{0,14:0.000}", Zz);

                // Each record carries the address, the description followed by the name, then Y, X
                // and Z each followed by the unit, and ends with CR LF.
                prsz_buffer = String.Format("For M5|Adr {0}|PI1           {1}{2}|Y  {3} {4} |X  {5} {6} |Z  {7} {8} | {9}{10}",
                   prsz_PON, prsz_PI1, prsz_HA, prsz_PI3, prsz_PI6, prsz_PI2, prsz_PI6,
                   prsz_PI5, prsz_PI6, (char)0x0D, (char)0x0a);
                ma_oszBuffer.Append(prsz_buffer);
            }

            // Envio de fim de transmissão
            prsz_buffer = string.Format("{0}{1}{2}", "END", (char)0x0D, (char)0x0a);
            // The transmission is closed by a plain "END" line instead of a control character.
            ma_oszBuffer.Append(prsz_buffer);
        } // CreateTransmissionBufferT3305DR 

        #endregion Fim T3305DR

        #region _MISC_UTILITY

        /// <summary>
        /// Busy-waits by polling the clock until more than miliSec milliseconds have passed. It
        /// blocks the calling thread the whole time and uses the CPU meanwhile.
        /// </summary>
        private void Delay(double miliSec)
		{
			DateTime inicio = DateTime.Now;
			TimeSpan diff = new TimeSpan();
			do
			{
				diff = DateTime.Now - inicio;
			} while (diff.TotalMilliseconds <= miliSec);
		}

		/// <summary>
		/// **Função de uso do protocolo South**
		/// No protocolo South o buffer interno da memoria de arquivo da aplicação é examinado por caracteres de identificação do código
		/// de coordenada. Esse método procura por esses carecteres.
		/// </summary>
		/// <returns></returns>
		private bool ExaminaBufferCoor()
		{
			// Returns true only when the buffer text contains both "_ x" and "_ y". Converting the
			// buffer to a string each time copies its whole contents.
			if (ma_oszBuffer.ToString().Contains("_ x") && ma_oszBuffer.ToString().Contains("_ y"))
				return true;
			else
				return false;
		}

		/// <summary>
		/// Troca a jogo da velha por virgula
		/// No caso da #(jogo da velha) aparecer na string de descrição ela é substituida
		/// pela virgula.(Codigo usado pelo transmissor para inibir a virgula comum da string)
		/// </summary>
		/// <param name="oszDesc"></param>
		private void TrocaJogoVelhaPorVirgula(ref string oszDesc)
		{
			// Replaces every '#' in the description with a comma and writes the result back
			// through the ref parameter, so "A#B" becomes "A,B".
			StringBuilder prsz_pag_ch_to_ch = new StringBuilder(oszDesc);
			for (int j = 0; j < prsz_pag_ch_to_ch.Length; ++j)
				if (prsz_pag_ch_to_ch[j] == '#')
					prsz_pag_ch_to_ch[j] = ',';
			oszDesc = prsz_pag_ch_to_ch.ToString();
		}

		/// <summary>
		/// Rotina de interpretação da string de angulo
		/// </summary>
		/// <param name="oszBuf"></param>
		/// <param name="oAng"></param>
		/// <param name="bDecimo"></param>
		private void InterAng(string oszBuf, out CPAngle oAng, bool bDecimo = false)
		{
			// Thin wrapper over ParseAngle. oAng can be null when parsing fails.
			oAng = this.ParseAngle(oszBuf, bDecimo);
		} // InterAng 

		/// <summary>
		/// Monta o angulo da string recebida segundo protocolo do equipamento e tratando grandesas.
		/// </summary>
		/// <param name="oszBuf">String que recebido do fluxo da manuseador</param>
		/// <param name="bDecimal">Decimal/Decimo de segundo</param>
		/// <returns>Angulo montado</returns>

		private CPAngle ParseAngle(string oszBuf, bool bDecimal = false)
		{
			try
			{
				// An empty string returns a default CPAngle instead of null.
				int i = oszBuf.Length - 1;
				if (i < 0)
				{
					return new CPAngle();
				}
				// In degree mode the string is read from the right: the last 2 characters (3 when
				// bDecimal marks tenths of a second) are seconds, the 2 before them are minutes,
				// and the rest are degrees.
				if (angleUnit == AngularUnit.Degree)
				{
					string prsz_SEG;
					if (!bDecimal)
					{
						prsz_SEG = oszBuf.Substring(oszBuf.Length - 2, 2);
						oszBuf = oszBuf.Remove(oszBuf.Length - 2, 2);
					}
					else
					{
						prsz_SEG = oszBuf.Substring(oszBuf.Length - 3, 3);
						oszBuf = oszBuf.Remove(oszBuf.Length - 3, 3);
					}
					// For example, "1234530" gives seconds "30", minutes "45" and degrees "123",
					// so prsz_meio is "123.4530". With tenths, "12345305" gives "123.45305".
					string prsz_MIN = oszBuf.Substring(oszBuf.Length - 2, 2);
					oszBuf = oszBuf.Remove(oszBuf.Length - 2, 2);

					string prsz_GRA = oszBuf;

					// ATENÇÃO: A montagem do número tem que ficar exatamente neste formato,
					// para criar corretamente no sistema americano uma string com a forma:
					// "123.52" ou senão vai criar algo assim: "123.452"
					string prsz_meio = prsz_GRA + "." + prsz_MIN + prsz_SEG;

					// Strings too short for these substrings, or with non-numeric parts, throw
					// here or above and end up in the catch block.
					double numero = Convert.ToDouble(prsz_meio, CultureInfo.InvariantCulture.NumberFormat);

					// ATENÇÃO: SE ALGUM BUG ACONTECER, POR FAVOR, TESTAR SE A VELOCIDADE SERIAL ESTA 
					// RODANDO COM O VALOR MUITO ALTO.

					CPAngle prsz_angle = new CPAngle(CPAngle.GmsToRadian(numero));
					// The packed value is converted from degrees-minutes-seconds to radians by
					// CPAngle.GmsToRadian.
					return prsz_angle;
				}
				else
				{
					if (!bDecimal)
					{
						bDecimal = (oszBuf.Length >= 8);
					}
					// Gon mode reads the whole string as a decimal number and scales it by π/200,
					// so "100" gives π/2 radians. The bDecimal value set above is not used
					// afterwards.
					double gon = Convert.ToDouble(oszBuf, CultureInfo.InvariantCulture.NumberFormat);
					CPAngle angle = new CPAngle(gon * Math.PI / 200);
					return angle;
				}
			}
			catch (Exception ex)
			{
				// Failures are only written to the console and never shown to the user.
				Console.WriteLine(string.Format("{0} em ParseAngle - CPImportMedFile", ex.Message));
			}
			// When parsing fails the result is null, so callers must check for it.
			// VerticalAngleIsReverse treats a null result as not reverse.
			return null;
		}

		/// <summary>
		/// Método para ajuste visando a apresentação adequada dos pontos
		/// com ângulo vertical reverso
		/// </summary>
		/// <param name="strVA">String com o valor do ângulo vertical</param>
		/// <returns>true - se o ângulo vertical estiver reverso, caso contrário - false.</returns>
		public bool VerticalAngleIsReverse(string strVA, bool bDecimal = false)
		{
			// An empty string is never parsed and counts as not reverse.
			if (strVA.Length > 0)
			{
				CPAngle verticalAngle = ParseAngle(strVA, bDecimal);
				// An angle is reverse when it exceeds π radians. For example, "2700000" in degree
				// mode parses to 270°, which is above 180°, so the result is true. A failed parse
				// gives false.
				return (verticalAngle != null && verticalAngle.Radian > Math.PI) ? true : false;
			}
			else
			{
				return false;
			}
		} // VerticalAngleIsReverse 
		#endregion _MISC_UTILITY

		/// <summary>
		/// ProcuraEquipamento
		/// Método responsável por buscar o equipamento pelo serial number na biblioteca da memória 
		/// de trabalho. Caso não seja encontrado cria um equipamento.
		/// </summary>
		/// <param name="eqType">Tipo de equipamento.</param>
		/// <param name="serialNumber">serial number do equipamento. Chave primária de pesquisa.</param>
		/// <param name="eqp">Equipamento encontrado ou criado.</param>        
		/// <returns></returns>
		private bool ProcuraEquipamento(EquipmentType eqType, string serialNumber, out CPEquipment eqp)
		{
			// The equipment file is loaded again on each call, so equipment saved by an earlier
			// call is found.
			CPEquipmentCollection m_equipments = CPEquipmentCollection.Load(AppCfg.Instance.EquipmentFilePath);
			// The lookup uses EquipmentType.TotalStation with the serial number, whatever eqType
			// is passed.
			eqp = m_equipments.FindByTypeAndSerial(EquipmentType.TotalStation, serialNumber);
			if (eqp == null)
			{
				eqp = new CPEquipment();
				// The name comes from the string table for the three listed types. Any other type
				// leaves Name unset.
				switch (eqType)
				{
					case EquipmentType.DistanceMeter:
						eqp.Name = CommunicationStringTable.Distancemeter;
						break;
					case EquipmentType.TotalStation:
						eqp.Name = CommunicationStringTable.TotalStation;
						break;
					case EquipmentType.Theodolite:
						eqp.Name = CommunicationStringTable.Theodolite;
						break;
				}

				// A new record gets telescope height 0, the given serial and type, and the
				// dialog's current angleUnit as its reading unit.
				eqp.TelescopeHeight = 0;
				eqp.SerialNumber = serialNumber;
				eqp.EquipmentType = eqType;
				eqp.ReadingUnit = angleUnit;
				eqp.Description = CommunicationStringTable.EquipmentCreatedThrough;

				m_equipments.Add(eqp);
				// The new equipment is added and saved right away. A failed save only shows an
				// error: eqp stays set and the method goes on.
				if (!m_equipments.Save(AppCfg.Instance.EquipmentFilePath))
				{
					CPUserMessage.ShowError(DlgEquipmentSrings.Error_saving_equipment_file, "");
				}
			}
			// Returns true on every path here, whether the equipment was found or created.
			return true;
		}
	}
}
