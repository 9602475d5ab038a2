/*
 * Turns raw TOPSURV collector output into the program's formatted measurement or coordinate
 * records, and reads job header details from the saved data file. FormataDadosTOPSURVGTS7 walks
 * the received text in ma_oszBuffer one carriage-return-terminated record at a time. It keeps the
 * fields of the current station and of the pending point in local strings, then rebuilds
 * ma_oszBuffer from the formatted lines and passes it on to FormataDadosPsion.
 * FormataDadosTOPSURVRAW_GTS6 normalizes the same buffer, checks that it holds measurement lines,
 * formats each line and saves the document. GetGTS7JobData reads the JOB, NAME, INST and DATE
 * records from the file named by currentDataFileName under the survey path.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using Bentley.MicroStation;

using SysaNix;
using CPEngineControl;
using Bentley.topoGRAPH.Dialogs.DlgBasic;
using TortaTix.Surveying;
using CPGraphic.Document;
using TortaTix;
using CPGraphic;
using Bentley.DTM.Element;

using System.Xml.Xsl;
using System.Xml.XPath;

using System.IO.Ports;


namespace Bentley.topoGRAPH.Dialogs.Surveying.Communication
{
    /// <summary>
    /// General dialog responsible for all receiving operations of topographic data from field data collectors. First the 
    /// connection established and then received data are spawned and formatted in MicroStation. At the end, depending
    /// from selected data type, data either stored to fieldbook document or will be placed as point elements inside the
    /// active design.
    /// </summary>
    public partial class DlgCommunicationWizard : DlgParent
    {
        /// <summary>
        /// Upgraded mehtod responsible for formatting received measurements from TOPSURV 7.50. 
        /// </summary>
        /// <returns>FALSE if some error happened.</returns>
        private bool FormataDadosTOPSURVGTS7()
        {
            // The c-prefixed strings carry the state of the current station and of the point being
            // assembled from one record to the next. One point's values arrive spread over several
            // records (for example BS, then SD, then CTL) and are written out only when the next
            // shot or station begins.
            string cJob, cOperator, cDate, cEquip;
            string cPackType = "";
            string cPoint = "";
            string cCode = "";
            string cControlCode = "";
            string cStn = "";
            string cStnBk = "";
            string cHi = "";
            string cAngle = "";
            string cDist = "";
            string cSlope = "";
            string cDist2 = "";
            string cAngle2 = "";
            string cZenith = "";
            string cSlopeDist = "";
            string cTargetHeight = "";
            string cEast = "";
            string cNorth = "";
            string cElev = "";
            string cCheckshotPos = "";
            // Set by the UNITS record: 'D' is kept, and every other angular unit letter becomes
            // 'Q', which is mapped to AngularUnit.Grade.
            char s_AngularDir = 'D';
            string s_row, s_col;
            string s_TopSurvVer = "";
            string s_CmdName;

            // Name of the previous non-empty record; an XYZ record uses it to decide which labels
            // its coordinates get.
            string s_LastCommand = "";
            string s_DataString;

            // True while a BS, FS or SS shot has been read but not yet written; the next shot or
            // STN record writes it through AdicionaPV and clears the flag.
            bool bPV = false;
            bool bCheckShots = false;
            bool bCheckShot = false;

            // With code translation on, the code table must load first; a zero result aborts
            // formatting before the buffer is touched.
            if (bTranslateCode && LeArquivoCodigosGts600() == 0)
                return false;

            List<string> rgFormatted = new List<string>();
            List<string> rgMeasures = new List<string>();
            List<string> rgFields = new List<string>();

            AngularUnit AngularUnit = AngularUnit.Degree;

            Cursor.Current = Cursors.WaitCursor;

            // A closing STN record is appended to the received text. When the loop reaches it, the
            // STN branch writes the last pending shot and copies the last station's measures;
            // without it the final station would never reach rgFormatted. The station entry this
            // record adds is never copied, since nothing follows it.
            string s_Cmd = string.Format("STN  _Final_,0,_Final{0}", '\x000d');
            ma_oszBuffer.Append(s_Cmd);
            s_Cmd = "";

            //---------------------------------------------------
            // Job header
            //---------------------------------------------------
            cJob = editJob.Text;
            cOperator = editOperator.Text;
            cDate = calendarDate.Value.ToString("dd.MM.yyyy");
            cEquip = comboBoxEquipment.Text;
            // The job header built from the dialog fields becomes the first entry of rgFormatted,
            // ahead of every station and coordinate.
            AdicionaObra(ref rgFormatted, cJob, cOperator, cDate, cEquip, "S");

            // Becomes true once at least one coordinate (XYZ in coordinate mode) or one point
            // (AdicionaPV in fieldbook mode) has been written; if it stays false the method
            // reports that there is no data and returns false.
            bool bCoordGTS7 = false;

            //---------------------------------------------------
            // Extracts command words
            //---------------------------------------------------
            for (int i = 0; i < ma_oszBuffer.Length; i++)
            {
                char ch = ma_oszBuffer[i];
                if (ch == '\u0004')
                    continue;
                if (ch == '\x000d')
                {
                    // A record holding only whitespace is skipped and leaves s_LastCommand
                    // unchanged.
                    s_Cmd = s_Cmd.Trim();
                    s_CmdName = "";
                    rgFields.Clear();
                    if (s_Cmd.Length > 0)
                    {
                        // LeCamposGts600 returns the command word and fills rgFields with the
                        // record's values. The branches below index rgFields directly, so a record
                        // with fewer values than its branch reads raises an exception that this
                        // method does not catch.
                        s_CmdName = LeCamposGts600(s_Cmd, ref rgFields);

                        // The _FIM_DE_DADOS_ record and the SCALE, TEMP, MAGNET, JOB, INST and
                        // DATE records are accepted and ignored; only names that match no branch
                        // raise a warning.
                        if (s_CmdName == "_FIM_DE_DADOS_")
                        {
                        }
                        else if (s_CmdName == "TopSURV")
                        {
                            s_TopSurvVer = rgFields[0];
                            // Only the first four characters of the version are compared, so any
                            // version starting with v7.5 passes; any other version gives a
                            // warning, but processing continues.
                            if (string.Compare(s_TopSurvVer.Substring(0, 4), "v7.5") != 0)
                                CPUserMessage.Show(CommunicationStringTable.GTS7_Invalid_Version, MessageType.Warning);
                        }
                        else if (s_CmdName == "UNITS")
                        {
                            char s_DistanceUnit = rgFields[0][0];
                            char s_AngularUnit = rgFields[1][0];
                            s_AngularDir = s_AngularUnit == 'D' ? 'D' : 'Q';
                            // The unit is applied when CopiaDadosFormatoMed runs at the next STN,
                            // so a UNITS record affects every station block copied after it is
                            // read.
                            AngularUnit = s_AngularDir == 'D' ? AngularUnit.Degree : AngularUnit.Grade;
                        }
                        else if (s_CmdName == "SCALE" ||
                                 s_CmdName == "TEMP")
                        {
                        }
                        else if (s_CmdName == "XYZ")
                        {
                            // XYZ records are used only when receiving coordinates; in fieldbook
                            // mode they are passed over.
                            if (dataType == ReceivingDataType.COORDINATES)
                            {
                                // Easting and northing are scaled to ten-thousandths and printed
                                // as integers, so 1234.5678 becomes 12345678. The elevation is
                                // scaled to thousandths, so 98.765 becomes 98765.
                                cEast = string.Format("{0,4:0.}", (Convert.ToDouble(rgFields[0], doubleFormatProvider) * 10000.0));
                                cNorth = string.Format("{0,4:0.}", (Convert.ToDouble(rgFields[1], doubleFormatProvider) * 10000.0));
                                if (rgFields[2].Length > 0)
                                    cElev = string.Format("{0,3:0.}", (Convert.ToDouble(rgFields[2], doubleFormatProvider) * 1000.0));

                                s_row = "";
                                s_col = "";

                                // The labels depend on the record before XYZ. After BKB only the
                                // point name is used; after STN, the station and its backsight;
                                // after a BS, FS or SS shot, the point name and its code. After
                                // any other record both labels stay empty.
                                if (s_LastCommand == "BKB")
                                    s_row = cPoint;
                                else if (s_LastCommand == "STN")
                                {
                                    s_row = cStn;
                                    s_col = cStnBk;
                                }
                                else if (s_LastCommand == "BS" || s_LastCommand == "FS" || s_LastCommand == "SS")
                                {
                                    s_row = cPoint;
                                    s_col = cCode;

                                }

                                AdicionaCoordenada(ref rgFormatted, ref s_row, ref s_col, ref cControlCode, ref cEast, ref cNorth, ref cElev);

                                bCoordGTS7 = true;
                            }
                        }
                        else if (s_CmdName == "STN")
                        {
                            cStn = rgFields[0];

                            // The instrument height is kept in thousandths without decimals, so
                            // 1.532 becomes "1532".
                            cHi = string.Format("{0:0.}", Convert.ToDouble(rgFields[1], doubleFormatProvider) * 1000.0);

                            cStnBk = rgFields[2];

                            // A shot still pending from the previous station is written before the
                            // new station starts, so it lands in the old station's block.
                            if (bPV)
                            {
                                if (dataType == ReceivingDataType.FIELDBOOK)
                                {
                                    AdicionaPV(ref rgMeasures, ref cPackType, ref cPoint, ref cCode, ref cControlCode, ref cAngle, ref cDist, ref cSlope, ref cDist2, ref cAngle2, ref cZenith, ref cSlopeDist, ref cTargetHeight, (!bCheckShots || !bCheckShot));
                                    bCoordGTS7 = true;
                                }
                                bPV = false;
                            }

                            // A count of one means rgMeasures holds only a station entry with no
                            // measures. That entry is then kept, and the next station is appended
                            // after it, so both go out together at the following STN.
                            if (rgMeasures.Count > 1)
                            {
                                CopiaDadosFormatoMed(ref rgMeasures, ref rgFormatted, AngularUnit);
                                rgMeasures.Clear();
                            }

                            // In fieldbook mode every station opens a new block in rgMeasures; in
                            // coordinate mode rgMeasures stays empty and the STN values serve only
                            // as XYZ labels.
                            if (dataType == ReceivingDataType.FIELDBOOK)
                                AdicionaEstacao(ref rgMeasures, ref cStn, ref cStnBk, ref cHi, true);
                        }
                        else if (s_CmdName == "BKB")
                        {
                            cPackType = "R";
                            cPoint = rgFields[0];
                            string cBkb = rgFields[1];
                            // Distances are scaled to ten-thousandths and zero-padded to seven
                            // digits, so 12.3456 becomes "0123456".
                            cDist = string.Format("{0:0000000.}", (Convert.ToDouble(rgFields[2], doubleFormatProvider) * 10000.0));
                        }
                        else if (s_CmdName == "BS" || s_CmdName == "FS" || s_CmdName == "SS")
                        {
                            // Each new shot first writes the previous pending one, so a point is
                            // emitted only when the next shot or station arrives; the closing STN
                            // record handles the final shot.
                            if (bPV)
                            {
                                if (dataType == ReceivingDataType.FIELDBOOK)
                                {
                                    AdicionaPV(ref rgMeasures, ref cPackType, ref cPoint, ref cCode, ref cControlCode, ref cAngle, ref cDist, ref cSlope, ref cDist2, ref cAngle2, ref cZenith, ref cSlopeDist, ref cTargetHeight, (!bCheckShots || !bCheckShot));
                                    bCoordGTS7 = true;
                                }
                                bPV = false;
                            }

                            // BS gives pack type R, FS gives V and SS gives I. All three store the
                            // point name and the angle field scaled by 1000 with no decimals, so
                            // 90.1234 becomes "90123".
                            if (s_CmdName == "BS")
                            {
                                cPackType = "R";
                                cPoint = rgFields[0];
                                cAngle = string.Format("{0:0.}", (Convert.ToDouble(rgFields[1], doubleFormatProvider) * 1000.0));
                            }
                            else if (s_CmdName == "FS")
                            {
                                cPackType = "V";
                                cPoint = rgFields[0];
                                cAngle = string.Format("{0:0.}", (Convert.ToDouble(rgFields[1], doubleFormatProvider) * 1000.0));
                                // Only FS codes pass through TraduzCodigo when translation is on;
                                // SS codes are taken as received.
                                if (bTranslateCode)
                                    cCode = TraduzCodigo(rgFields[2]);
                                else
                                    cCode = rgFields[2];
                                string cRodHeight = rgFields[3];
                            }
                            else if (s_CmdName == "SS")
                            {
                                cPackType = "I";
                                cPoint = rgFields[0];
                                cAngle = string.Format("{0:0.}", (Convert.ToDouble(rgFields[1], doubleFormatProvider) * 1000.0));
                                cCode = rgFields[2];
                                string cRodHeight = rgFields[3];
                            }
                            // Marks the shot as pending; it is written by the next BS, FS, SS or
                            // STN record.
                            bPV = true;
                        }
                        else if (s_CmdName == "CTL")
                        {
                            cCheckshotPos = rgFields[0];
                            string cCheckShotStat1 = rgFields[1];
                            string cCheckShotStat2 = rgFields[2];

                            // A position of "3" gives the control code "[3]"; an empty field or a
                            // value of 0 leaves cControlCode as it was.
                            if (cCheckshotPos.Length > 0)
                            {
                                int dValue = Convert.ToInt32(cCheckshotPos);
                                if (dValue != 0)
                                {
                                    cControlCode = string.Format("[{0}]", cCheckshotPos);

                                    // only characters can be in point codes.
                                    int iPos = cControlCode.IndexOf('.');
                                    if (iPos != -1)
                                    {
                                        StringBuilder code = new StringBuilder(cControlCode);
                                        code[iPos] = '-';
                                        cControlCode = code.ToString();
                                    }
                                }
                            }
                        }
                        else if (s_CmdName == "HV")
                        {
                            // HV and SD both fill cDist and cDist2 from their first two fields, in
                            // the seven-digit ten-thousandths form.
                            cDist = string.Format("{0:0000000.}", (Convert.ToDouble(rgFields[0], doubleFormatProvider) * 10000.0));
                            cDist2 = string.Format("{0:0000000.}", (Convert.ToDouble(rgFields[1], doubleFormatProvider) * 10000.0));
                        }
                        else if (s_CmdName == "SD")
                        {
                            cDist = string.Format("{0:0000000.}", (Convert.ToDouble(rgFields[0], doubleFormatProvider) * 10000.0));
                            cDist2 = string.Format("{0:0000000.}", (Convert.ToDouble(rgFields[1], doubleFormatProvider) * 10000.0));
                            // The third SD field is scaled to thousandths, so 25.4 becomes
                            // "25400".
                            cSlopeDist = string.Format("{0,4:0.}", (Convert.ToDouble(rgFields[2], doubleFormatProvider) * 1000.0));
                        }
                        else if (s_CmdName == "OFFSET")
                        {
                            string cOffsetHeight = rgFields[0];
                            string cOffsetDist = rgFields[1];
                            string cOffsetAngle = rgFields[2];
                        }
                        else if (s_CmdName == "PTL_OFF")
                        {
                            string cPartialOffsetHeight = rgFields[0];
                            string cPartialOffsetDist = rgFields[1];
                            string cPartialOffsetAngle = rgFields[2];
                        }
                        else if (s_CmdName == "MLM")
                        {
                            string cLineOffsetType = rgFields[0];
                            string cLineOffsetAL = rgFields[1];
                            string cLineOffsetAR = rgFields[2];
                            string cLineOffsetDL = rgFields[3];
                            string cLineOffsetDR = rgFields[4];
                        }
                        else if (s_CmdName == "RES_OBS")
                        {
                            // RES_OBS overwrites the point name and angle of the current record
                            // without setting bPV.
                            cPoint = rgFields[0];
                            cAngle = string.Format("{0:0.}", (Convert.ToDouble(rgFields[1], doubleFormatProvider) * 1000.0));
                            string cResObsTarget = rgFields[2];
                        }
                        else if (s_CmdName == "MAGNET")
                        {
                        }
                        else if (s_CmdName == "JOB")
                        {
                        }
                        else if (s_CmdName == "INST")
                        {
                        }
                        else if (s_CmdName == "DATE")
                        {
                        }
                        else
                        {
                            // An unknown command name is shown as a warning with the name
                            // appended, and processing goes on with the next record.
                            s_DataString = string.Format(CommunicationStringTable.ControlWordNotDefined + "{0}", s_CmdName);
                            CPUserMessage.Show(s_DataString, MessageType.Warning);
                        }
                        // Recorded for every non-empty record, including ignored and unknown ones,
                        // so an XYZ record after a TEMP record gets empty labels.
                        s_LastCommand = s_CmdName;
                        s_Cmd = "";
                    }
                    continue;
                }
                if (ch == '\x000a')
                    continue;
                s_Cmd = s_Cmd + ch;
            }

            // The received text is discarded; from here on, ma_oszBuffer holds the formatted
            // output.
            ma_oszBuffer = new StringBuilder();

            if (bCoordGTS7)
            {
                // Entries are appended with no separator, so any line ending must already be part
                // of each entry.
                for (int i = 0; i < rgFormatted.Count; i++)
                {
                    string s_Measure = rgFormatted[i];
                    ma_oszBuffer.Append(s_Measure);
                }
            }
            else
            {
                // Nothing was written, so the warning depends on the mode and ma_oszBuffer is left
                // empty.
                Cursor.Current = Cursors.Default;

                if (dataType == ReceivingDataType.FIELDBOOK)
                    CPUserMessage.Show(CommunicationStringTable.IDS_NAO_MEDICOES, MessageType.Warning);
                else
                    CPUserMessage.Show(CommunicationStringTable.IDS_NAO_COORDENADAS, MessageType.Warning);

                return false;
            }

            // The rebuilt buffer is passed on to FormataDadosPsion; this method then returns true
            // whatever that call returns.
            FormataDadosPsion();

            Cursor.Current = Cursors.Default;
            return true;
        }

        /// <summary>
        /// Reads the job header of the received TOPSURV data file. Control words are:
        /// JOB – current TOPSURV job file name or full path name with extension.
        /// NAME – Operator/Collector name.
        /// INST – Instrument serial.
        /// DATE – Date in European (##.##.##), North American (##/##/##) or Japanese (##-##-##) format.
        /// </summary>
        /// <param name="jobName">Receives the job name.</param>
        /// <param name="operatorName">Receives the operator name.</param>
        /// <param name="date">Receives the survey date.</param>
        /// <param name="equipmentType">Equipment type.</param>
        /// <param name="equipSerial">Receives the instrument serial.</param>
        /// <param name="tachSerial">Tachymeter serial.</param>
        /// <param name="angleUnit">Angular unit.</param>
        private void GetGTS7JobData(ref string jobName, ref string operatorName, ref DateTime date, ref TortaTix.Surveying.EquipmentType equipmentType, ref string equipSerial, ref string tachSerial, ref AngularUnit angleUnit)
        {
            // The path is the configured survey folder and currentDataFileName, joined with a
            // backslash. If the file is missing, a warning is shown and every ref argument keeps
            // its incoming value.
            string filename = string.Format("{0}\\{1}", AppCfg.Instance.SurveyPath, currentDataFileName);
            if (!File.Exists(filename))
            {
                CPUserMessage.Show(string.Format(CommunicationStringTable.FileNotExist, filename), MessageType.Warning);
                return;
            }

            StreamReader re = null;
            try
            {
                re = File.OpenText(filename);

                if (re == null)
                {
                    CPUserMessage.Show(string.Format(CommunicationStringTable.FileOpenError, filename), MessageType.Warning);
                    return;
                }

                // The whole file is read once only to learn whether "WINTS" appears anywhere in
                // it; that flag changes how JOB, INST and DATE are read.
                string ing = re.ReadToEnd();
                bool isWINTS = ing.IndexOf("WINTS") == -1 ? false : true;

                ing = "";

                // go to fisrt character
                re.BaseStream.Seek(0, SeekOrigin.Begin);

                String line;
                // Read lines from the file until the end of 
                // the file is reached.
                while ((line = re.ReadLine()) != null)
                {
                    // Each line is split by the same LeCamposGts600 used for received data; lines
                    // with any other command word change nothing.
                    List<string> fields = new List<string>();
                    string cmdName = LeCamposGts600(line, ref fields);
                    int counter = 0;

                    if (cmdName == "JOB")
                    {
                        // In a WINTS file, a job given as a path is cut to its file name up to the
                        // first dot, so "Jobs\Site1.job" gives "Site1". A name with no dot makes
                        // Substring throw, which ends the read through the catch below.
                        jobName = fields[0].Trim();
                        if (isWINTS && jobName.IndexOf('\\') != -1)
                        {
                            string[] compArray = jobName.Split('\\');
                            jobName = compArray[compArray.Length - 1];
                            jobName = jobName.Substring(0, jobName.IndexOf('.'));
                        }
                        counter++;
                    }
                    else if (cmdName == "NAME")
                    {
                        operatorName = fields[0].Trim();
                        counter++;
                    }
                    else if (cmdName == "INST")
                    {
                        // WINTS files leave the instrument serial empty.
                        if (isWINTS)
                        {
                            equipSerial = "";
                        }
                        else
                        {
                            equipSerial = fields[0].Trim();
                        }
                        counter++;
                    }
                    else if (cmdName == "DATE")
                    {
                        // Date
                        string sDate = fields[0].Trim();
                        // Every branch rebuilds the date as day-month-two-digit-year joined by
                        // dashes, picking characters by position from the received text.
                        string rawDate = "";
                        if (isWINTS)
                        {
                            // The text is read as YYYY-MM-DD: positions 8-9 give the day, 5-6 the
                            // month, and 2-3 the last two year digits.
                            rawDate = rawDate + sDate[8];
                            rawDate = rawDate + sDate[9];
                            rawDate = rawDate + "-";
                            rawDate = rawDate + sDate[5];
                            rawDate = rawDate + sDate[6];
                            rawDate = rawDate + "-";
                            rawDate = rawDate + sDate[2];
                            rawDate = rawDate + sDate[3];
                        }
                        else
                        {
                            // A non-WINTS value holding both a dash and a colon is read with the
                            // same YYYY-MM-DD positions as the WINTS form.
                            if (sDate.IndexOf('-') != -1 && sDate.IndexOf(':') != -1)
                            {
                                rawDate = rawDate + sDate[8];
                                rawDate = rawDate + sDate[9];
                                rawDate = rawDate + "-";
                                rawDate = rawDate + sDate[5];
                                rawDate = rawDate + sDate[6];
                                rawDate = rawDate + "-";
                                rawDate = rawDate + sDate[2];
                                rawDate = rawDate + sDate[3];
                            }
                            else if (sDate.IndexOf('/') != -1)
                            {
                                // The slash form is read with month first, so the day is taken
                                // from positions 3-4, then the month from 0-1.
                                rawDate = rawDate + sDate[3];
                                rawDate = rawDate + sDate[4];
                                rawDate = rawDate + "-";
                                rawDate = rawDate + sDate[0];
                                rawDate = rawDate + sDate[1];
                                rawDate = rawDate + "-";
                                rawDate = rawDate + sDate[6];
                                rawDate = rawDate + sDate[7];
                            }
                            else if (sDate.IndexOf('.') == -1)
                            {
                                // A value with no dot or slash, and not the dash-and-colon form,
                                // is read as DD-MM-YYYY, and only the year digits at positions 8-9
                                // are kept.
                                rawDate = rawDate + sDate[0];
                                rawDate = rawDate + sDate[1];
                                rawDate = rawDate + "-";
                                rawDate = rawDate + sDate[3];
                                rawDate = rawDate + sDate[4];
                                rawDate = rawDate + "-";
                                rawDate = rawDate + sDate[8];
                                rawDate = rawDate + sDate[9];
                            }
                            else
                            {
                                // A dotted value is read as DD.MM.YY.
                                rawDate = rawDate + sDate[0];
                                rawDate = rawDate + sDate[1];
                                rawDate = rawDate + "-";
                                rawDate = rawDate + sDate[3];
                                rawDate = rawDate + sDate[4];
                                rawDate = rawDate + "-";
                                rawDate = rawDate + sDate[6];
                                rawDate = rawDate + sDate[7];
                            }
                        }

                        // The text rebuilt above always has two dashes, so the split gives exactly
                        // day, month and year; non-digit characters or an impossible day or month
                        // throw and end in the catch below.
                        string[] components = rawDate.Split('-');
                        Int32 day = Convert.ToInt32(components[0]);
                        Int32 month = Convert.ToInt32(components[1]);
                        Int32 year = Convert.ToInt32(components[2]);
                        // A two-digit year below 80 is placed in the 2000s; 80 and above is placed
                        // in the 1900s.
                        if (year < 80)
                            year = year + 2000;
                        else
                            year = year + 1900;
                        date = new DateTime(year, month, day, 0, 0, 0);
                        counter++;
                    }
                    else
                        counter++;

                    if (counter > 10)
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as date text too short for the positions read, only logs to
                // the console and closes the reader; ref arguments keep whatever values were set
                // before the failure.
                Console.WriteLine(string.Format("{0} in GetGTS7JobData", ex.Message));
                if (re != null)
                    re.Close();
                return;
            }

            re.Close();
        }

        /// <summary>
        /// Older method responsible for formatting received measurements from TOPSURV 6.10. 
        /// </summary>
        /// <returns>Returns a boolean value indicating if the process was finished with success.</returns>
        private bool FormataDadosTOPSURVRAW_GTS6()
        {
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                // The buffer is normalized before either pass reads lines from it.
                NormalizaBufferTOPSURV();

                string s_linha = "";

                //-----------------------------------------
                // Determina se arquivo tem coordenadas 
                //------------------------------------------
                if (dataType == ReceivingDataType.COORDINATES)
                {
                    //--------------------------------------
                    // TOPSURV formato ASCII XYZ
                    //--------------------------------------
                    bool bCoordAsciiXyz = FormataCoordenadas210();
                    // Coordinate data is handled entirely by FormataCoordenadas210, and its result
                    // is returned as is; everything below runs only for fieldbook data.
                    Cursor.Current = Cursors.Default;
                    return bCoordAsciiXyz;        //->
                }


                //---------------------------------------------------------------
                // A idéia para o caso dos dados serem de medições é :
                // 1) Determina se existem dados de levantamento ou de medições a partir
                // das strings de dados;
                // 2) Caso exista PVs,estação, retorno em ré,
                // preenche a variável "isDataExist" para  'true'
                // Caso contrário, retorna dizendo que não há dados válidos
                //---------------------------------------------------------------

                // Neste ponto "isDataExist" determina se arquivo tem medições
                int i = 0;
                // The first pass only looks for evidence of a measurement and stops at the first
                // one; the second pass does the formatting.
                bool isDataExist = false;

                // PegaLinhaDeDadosGts210 returns the next line and advances i, and returns false
                // when the lines run out. Each skip test reads s_linha[1], so a line shorter than
                // two characters throws and ends in the general catch.
                while (PegaLinhaDeDadosGts210(ref s_linha, ref i))
                {
                    //----------------------------------------------
                    // Linhas de dados iniciadas por "'" não contêm medições
                    //-----------------------------------------------
                    if (dataType != ReceivingDataType.COORDINATES && s_linha[1] == '\'')
                        continue;

                    //----------------------------------------------------
                    // ! must be in topos value and brackets indicate ra gts600
                    //----------------------------------------------------
                    if (s_linha[1] == '!' && selectedModel != DlgCommunicationWizard.DataColectorModel.TOPSURVGTS6)
                        continue;

                    // From index 2, a match is an underscore whose second following character is
                    // '<' or '?'. An underscore within the last two characters ends the scan of
                    // that line.
                    int iSize = s_linha.Length;
                    for (int j = 2; j < iSize; ++j)
                    {
                        char ch1 = s_linha[j];
                        if (ch1 == '_')
                        {
                            //--------------------------
                            // Test to see if existing data is a setup
                            //--------------------------
                            if (j + 2 > iSize - 1)
                                break;

                            ch1 = s_linha[j + 1];
                            if (ch1 == '+' && dataType == ReceivingDataType.COORDINATES)
                            {
                                isDataExist = true;
                                break;
                            }
                            ch1 = s_linha[j + 2];
                            if (ch1 == '<' || ch1 == '?')
                            {
                                isDataExist = true;
                                break;
                            }
                        }
                    }

                    if (isDataExist)
                        break;

                }

                // No measurement was found: a warning is shown and false is returned, with nothing
                // formatted or saved.
                if (!isDataExist)
                {
                    //-------------------------------------------
                    // Se não foi encontrado nenhuma leitura retorna para o usuário
                    //-------------------------------------------
                    if (dataType == ReceivingDataType.FIELDBOOK)
                    {
                        Cursor.Current = Cursors.Default;
                        CPUserMessage.Show(CommunicationStringTable.IDS_NAO_MEDICOES, MessageType.Warning);
                    }
                    else
                        CPUserMessage.Show(CommunicationStringTable.IDS_NAO_COORDENADAS, MessageType.Warning);
                    return false;
                }

                //--------------------------------------------
                // Formata dados no formato GTS - 210
                //--------------------------------------------
                i = 0;
                // The second pass restarts i at 0 and applies the same '!' filter, so lines
                // dropped during the search are dropped here as well.
                while (PegaLinhaDeDadosGts210(ref s_linha, ref i))
                {
                    //------------------------------------------------------
                    // No formato de coordenada, pula as linhas com "'"
                    //-------------------------------------------------------
                    if (dataType == ReceivingDataType.COORDINATES && s_linha[1] == '\'')
                        continue;

                    //----------------------------------------------------
                    // The "!" must only be accepted in topos value and brackets indicate gts600 ra
                    //----------------------------------------------------
                    if (s_linha[1] == '!' && selectedModel != DlgCommunicationWizard.DataColectorModel.TOPSURVGTS6)
                        continue;

                    //----------------------------------------------------
                    // Se identifica como sendo linha de levantamento, segue trâmites para estruturarla no padrão GTS-210
                    //----------------------------------------------------
                    LeLinhaMedicaoTOPSURV(ref s_linha);
                }

                // For fieldbook data, RemoveUltimoPV and ClenUpFieldBookDoc run before the
                // description is set. colectorsNames is indexed by the integer value of
                // selectedModel, so its order must follow DataColectorModel.
                Cursor.Current = Cursors.Default;
                if (dataType == ReceivingDataType.FIELDBOOK)
                {
                    RemoveUltimoPV();

                    ClenUpFieldBookDoc(fieldbookDoc);
                    fieldbookDoc.Description = string.Format(CommunicationStringTable.String22, colectorsNames[(int)selectedModel]);
                }
                else
                    coordinateDoc.Description = string.Format(CommunicationStringTable.String22, colectorsNames[(int)selectedModel]);

                // The result of SaveFormattedDocument becomes the method's result.
                bool ok = SaveFormattedDocument(true);
                return ok;
            }
            catch (OutOfMemoryException)
            {
                // Running out of memory is not treated as failure. Whatever was formatted up to
                // that point is finished in the same way and saved, and the save result is
                // returned.
                Cursor.Current = Cursors.Default;
                if (dataType == ReceivingDataType.FIELDBOOK)
                {
                    RemoveUltimoPV();

                    ClenUpFieldBookDoc(fieldbookDoc);
                    fieldbookDoc.Description = string.Format(CommunicationStringTable.String22, colectorsNames[(int)selectedModel]);
                }

                bool ok = SaveFormattedDocument(true);
                return ok;
            }
            catch (Exception)
            {
                // Any other exception shows a generic message, and the method returns false
                // without saving.
                Cursor.Current = Cursors.Default;
                CPUserMessage.Show(CommunicationStringTable.UnexpectedError, MessageType.Warning);
            }

            return false;
        }
    }
}
