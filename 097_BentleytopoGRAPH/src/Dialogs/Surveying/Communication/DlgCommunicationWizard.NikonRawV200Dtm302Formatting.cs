/*
 * Converts surveying-instrument data into the program's own records. Nikon RAW V200 lines are
 * split into fields, and their CO comment records set a shared configuration that later ST and SS
 * records use when their distances and angles are scaled into strings. SDR33 and SDR20 buffers are
 * read record by record into stations and sighted points, or into coordinates, through the
 * dialog's shared fields ma_poEstacao and ma_poVisTot, and the result is then saved. A header scan
 * reads the job name, date and serial from a Nikon data file, and a small dispatcher picks the
 * Pentax field-book or coordinate path.
 */
using Bentley.topoGRAPH;
using Bentley.topoGRAPH.Dialogs;
using Bentley.topoGRAPH.Dialogs.Surveying;
using SysaNix;
using TortaTix.General;
using TortaTix.Surveying;
using TortaTix.Surveying.Coordinates;
using CPGraphic.Document;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Bentley.topoGRAPH.Dialogs.Surveying.Communication
{
    public partial class DlgCommunicationWizard : DlgBasic.DlgParent
    {
        /// <summary>
        /// Classifies one comment text and returns its value through aoszComent, which is cleared
        /// first. Keywords are tested in a fixed order and the first match wins. For "Dist Units:
        /// Metres" the result is CO_DIST_UNITS with the single value "Metres". A keyword line
        /// without a colon returns CO_DESCONHECIDO with an empty list. If no keyword matches, the
        /// text is checked for a job marker instead.
        /// </summary>
        private RawComentType SeparaComentario(string oszLinha, ref List<string> aoszComent)
        {
            aoszComent.Clear();
            RawComentType rawComentType = RawComentType.CO_DESCONHECIDO;
            if (oszLinha.IndexOf("Instrument") != -1)
            {
                rawComentType = RawComentType.CO_INSTRUMENT;
            }
            else if (oszLinha.IndexOf("Dist Units") != -1)
            {
                rawComentType = RawComentType.CO_DIST_UNITS;
            }
            else if (oszLinha.IndexOf("Angle Units") != -1)
            {
                rawComentType = RawComentType.CO_ANGLE_UNITS;
            }
            else if (oszLinha.IndexOf("Zero azimuth") != -1)
            {
                rawComentType = RawComentType.CO_ZERO_AZIMUTH;
            }
            else if (oszLinha.IndexOf("Zero VA") != -1)
            {
                rawComentType = RawComentType.CO_ZERO_VA;
            }
            else if (oszLinha.IndexOf("Coord Order") != -1)
            {
                rawComentType = RawComentType.CO_COORD_ORDER;
            }
            else if (oszLinha.IndexOf("HA Raw data") != -1)
            {
                rawComentType = RawComentType.CO_HA_RAW_DATA;
            }
            int separatorIndex = -1;
            string value;
            if (rawComentType != 0)
            {
                // The last colon is used, so only the text after it becomes the value. For
                // "Instrument: A: B" the value is "B".
                separatorIndex = oszLinha.LastIndexOf(':');
                if (separatorIndex == -1)
                {
                    return RawComentType.CO_DESCONHECIDO;
                }
                // valueLength is the count of characters after the colon, so the Substring below starts
                // just past it. For a line of 18 characters with the colon at index 10, valueLength is 7
                // and the value starts at index 11.
                int valueLength = oszLinha.Length - separatorIndex - 1;
                value = oszLinha.Substring(oszLinha.Length - valueLength);
                value = value.Trim();
                aoszComent.Add(value);
                return rawComentType;
            }
            // The job marker is searched in only these two casings. The trimmed text before it is
            // the job name, so "Survey1 <JOB>" gives "Survey1".
            separatorIndex = oszLinha.IndexOf("<Job>");
            if (separatorIndex == -1)
            {
                separatorIndex = oszLinha.IndexOf("<JOB>");
            }
            if (separatorIndex != -1)
            {
                value = oszLinha.Substring(0, separatorIndex);
                value = value.Trim();
                aoszComent.Add(value);
                return RawComentType.CO_JOB;
            }
            return RawComentType.CO_DESCONHECIDO;
        }

        /// <summary>
        /// Walks the lines in order, starting from metres, DDDMMSS, NEZ, North, Zenith and Azimuth.
        /// A CO record changes the configuration only for the records after it, so a units comment
        /// must come before the observations it governs. Returns 0 on success. An unsupported value
        /// stops the walk and returns -1 for distance, -2 for angle units, -3 for coordinate order,
        /// -4 for zero azimuth, and -5 for either zero VA or HA raw data. Lines already appended to
        /// aArquivo stay there.
        /// </summary>
        private int FormataCadernetaNikonRawV200Ruide(ref List<string> aoszLinhas, ref List<string> aArquivo)
        {
            string jobName = "";
            string operatorName = "";
            string dateText = "";
            string equipmentName = "";
            SNikonRawV200Cfg sNikonRawV200Cfg = new SNikonRawV200Cfg(RawDistanceUnit.Meters, RawAngleUnit.DDDMMSS, RawCoordOrder.NEZ, RawAzimuthZero.North, RawVertAngZero.Zenith, RawHorizAngType.Azimuth);
            // Set on the first job record, so the dialog's operator, equipment and date are read
            // only once.
            bool flag = false;
            for (int i = 0; i < aoszLinhas.Count; i++)
            {
                List<string> fields = new List<string>();
                SeparaCamposNikonRawV200(aoszLinhas[i], ref fields);
                // fields[0] is read without a count check, so every split line must yield at least
                // one field.
                string recordCode = fields[0];
                if (recordCode == "CO")
                {
                    // A CO record must split into exactly two fields. Any other count is skipped
                    // silently.
                    if (fields.Count != 2)
                    {
                        continue;
                    }
                    List<string> commentValues = new List<string>();
                    switch (SeparaComentario(fields[1], ref commentValues))
                    {
                        case RawComentType.CO_DESCONHECIDO:
                            continue;
                        case RawComentType.CO_DIST_UNITS:
                            {
                                string distanceUnitName = commentValues[0];
                                // The match ignores case but is culture-sensitive, and it expects
                                // the spelling "Metres".
                                if (string.Compare(distanceUnitName, "Metres", true) == 0)
                                {
                                    sNikonRawV200Cfg.nDistUnits = RawDistanceUnit.Meters;
                                    continue;
                                }
                                if (string.Compare(distanceUnitName, "Us-Fts", true) == 0)
                                {
                                    sNikonRawV200Cfg.nDistUnits = RawDistanceUnit.Us_Fts;
                                    continue;
                                }
                                if (string.Compare(distanceUnitName, "I-Fts", true) == 0)
                                {
                                    sNikonRawV200Cfg.nDistUnits = RawDistanceUnit.I_Fts;
                                    continue;
                                }
                                return -1;
                            }
                        case RawComentType.CO_ANGLE_UNITS:
                            {
                                if (string.Compare(commentValues[0], "Gons", true) == 0)
                                {
                                    sNikonRawV200Cfg.nAngleUnits = RawAngleUnit.Gons;
                                    continue;
                                }
                                if (string.Compare(commentValues[0], "DDDMMSS", true) == 0)
                                {
                                    sNikonRawV200Cfg.nAngleUnits = RawAngleUnit.DDDMMSS;
                                    continue;
                                }
                                return -2;
                            }
                        case RawComentType.CO_COORD_ORDER:
                            {
                                if (string.Compare(commentValues[0], "NEZ", true) == 0)
                                {
                                    sNikonRawV200Cfg.nCoordOrder = RawCoordOrder.NEZ;
                                    continue;
                                }
                                if (string.Compare(commentValues[0], "ENZ", true) == 0)
                                {
                                    sNikonRawV200Cfg.nCoordOrder = RawCoordOrder.ENZ;
                                    continue;
                                }
                                return -3;
                            }
                        // The stored name is replaced by the equipment combo box text when the
                        // first job record is met. It takes effect only for later jobs.
                        case RawComentType.CO_INSTRUMENT:
                            equipmentName = commentValues[0];
                            continue;
                        // The angle-unit code is "S", or "C" for gons, taken from the
                        // configuration as it stands when the job record is reached. On the first
                        // job the name from the comment is replaced by the dialog's job text.
                        // Later jobs keep their comment name but reuse the operator and date
                        // captured the first time.
                        case RawComentType.CO_JOB:
                            {
                                jobName = commentValues[0];
                                string angleUnitCode = "S";
                                if (sNikonRawV200Cfg.nAngleUnits == RawAngleUnit.Gons)
                                {
                                    angleUnitCode = "C";
                                }
                                if (!flag)
                                {
                                    DateTime jobDate = DateTime.Now;
                                    operatorName = this.editOperator.Text;
                                    equipmentName = this.comboBoxEquipment.Text;
                                    jobName = this.editJob.Text;
                                    jobDate = this.calendarDate.Value;
                                    // Takes the last two digits of a four-digit year. A date of 5
                                    // March 2024 becomes "5.3.24", since day and month are not
                                    // zero-padded.
                                    string twoDigitYear = jobDate.Year.ToString().Substring(2, 2);
                                    dateText = string.Format("{0}.{1}.{2}", jobDate.Day, jobDate.Month, twoDigitYear);
                                    flag = true;
                                }
                                AdicionaObra(ref aArquivo, jobName, operatorName, dateText, equipmentName, angleUnitCode);
                                continue;
                            }
                        case RawComentType.CO_ZERO_AZIMUTH:
                            {
                                if (string.Equals(commentValues[0], "North", StringComparison.OrdinalIgnoreCase))
                                {
                                    sNikonRawV200Cfg.nZeroAz = RawAzimuthZero.North;
                                    continue;
                                }
                                if (string.Equals(commentValues[0], "South", StringComparison.OrdinalIgnoreCase))
                                {
                                    sNikonRawV200Cfg.nZeroAz = RawAzimuthZero.South;
                                    continue;
                                }
                                return -4;
                            }
                        case RawComentType.CO_ZERO_VA:
                            {
                                if (string.Equals(commentValues[0], "Zenith", StringComparison.OrdinalIgnoreCase))
                                {
                                    sNikonRawV200Cfg.nZeroVA = RawVertAngZero.Zenith;
                                    continue;
                                }
                                if (string.Equals(commentValues[0], "Horizontal", StringComparison.OrdinalIgnoreCase))
                                {
                                    sNikonRawV200Cfg.nZeroVA = RawVertAngZero.Horizontal;
                                    continue;
                                }
                                return -5;
                            }
                        case RawComentType.CO_HA_RAW_DATA:
                            // Both accepted texts map to Azimuth. Any other text returns -5, the
                            // same code as an unsupported zero VA.
                            if (string.Equals(commentValues[0], "Azimuth", StringComparison.OrdinalIgnoreCase) || string.Equals(commentValues[0], "HA zero to BS", StringComparison.OrdinalIgnoreCase))
                            {
                                sNikonRawV200Cfg.nHARawData = RawHorizAngType.Azimuth;
                                continue;
                            }
                            return -5;
                        default:
                            continue;
                    }
                }
                // Only ST, CP and SS records are converted. Any other record code falls through
                // and is ignored.
                if (recordCode == "ST")
                {
                    STNikonRawV200(ref aArquivo, ref fields, ref sNikonRawV200Cfg);
                }
                else
                {
                    if (recordCode == "CP")
                    {
                        CPNikonRawV200(ref aArquivo, ref fields, ref sNikonRawV200Cfg);
                        continue;
                    }
                    if (recordCode == "SS")
                    {
                        SSNikonRawV200(ref aArquivo, ref fields, ref sNikonRawV200Cfg);
                        continue;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Writes a station line. The name comes from field 1 and the height from field 5,
        /// converted to millimetres. The station description passed is always empty.
        /// </summary>
        private void STNikonRawV200(ref List<string> aArquivo, ref List<string> aoszCampos, ref SNikonRawV200Cfg sNikonCfg)
        {
            string pszEstacao = aoszCampos[1];
            string stationDescription = "";
            string instrumentHeight = this.TraduzDistNikon(aoszCampos[5], sNikonCfg.nDistUnits);
            AdicionaEstacao(ref aArquivo, ref pszEstacao, ref stationDescription, ref instrumentHeight, true);
        }

        private void CPNikonRawV200(ref List<string> aArquivo, ref List<string> aoszCampos, ref SNikonRawV200Cfg sNikonCfg)
        {
        }

        /// <summary>
        /// Field 7 has the form "prefix-text". Slashes in it become commas, and the prefix before
        /// the first dash is mapped to a one-letter sight code. The exact-case comparison is made
        /// against the string table entries. For "P-A/B", where P equals IDS_CHARVANTE, the code
        /// becomes "V" and the text "A,B". The three inverted prefixes set pbIrradiado.
        /// </summary>
        private void SSNikonRawV200(ref List<string> aArquivo, ref List<string> aoszCampos, ref SNikonRawV200Cfg sNikonCfg)
        {
            string pszTipoObs = aoszCampos[7];
            string sightCode = "";
            pszTipoObs = pszTipoObs.Replace('/', ',');
            bool pbIrradiado = false;
            // Only the first dash splits the field, so any later dashes stay in the observation
            // text.
            int dashIndex = pszTipoObs.IndexOf('-', 0);
            if (dashIndex != -1)
            {
                sightCode = pszTipoObs.Substring(0, dashIndex);
                pszTipoObs = pszTipoObs.Remove(0, dashIndex + 1);
            }
            else
            {
                sightCode = pszTipoObs;
            }
            if (sightCode == CommunicationStringTable.IDS_CHARRE)
            {
                sightCode = "R";
            }
            else if (sightCode == CommunicationStringTable.IDS_CHARVANTE)
            {
                sightCode = "V";
            }
            else if (sightCode == CommunicationStringTable.IDS_CHARAUXILIAR)
            {
                sightCode = "A";
            }
            else if (sightCode == CommunicationStringTable.IDS_CHARREINVERTIDA)
            {
                sightCode = "N";
                pbIrradiado = true;
            }
            else if (sightCode == CommunicationStringTable.IDS_CHARVANTEINVERTIDA)
            {
                sightCode = "M";
                pbIrradiado = true;
            }
            else if (sightCode == CommunicationStringTable.IDS_CHARAUXILIARINVERTIDA)
            {
                sightCode = "M";
                pbIrradiado = true;
            }
            else if (sightCode == CommunicationStringTable.IDS_CHARIRRADIADO)
            {
                sightCode = "I";
            }
            else
            {
                // An unrecognised prefix puts the whole field back as the text, dash included, and
                // the line is recorded as "I".
                pszTipoObs = aoszCampos[7];
                pszTipoObs = pszTipoObs.Replace('/', ',');
                sightCode = "I";
            }
            string pszPtVisada = "";
            string pszAltVisada = "";
            string pszDistInclinada = "";
            string pszDirecao = "";
            string pszAltInst = "";
            string pszAltAlvo = "";
            string pszDistAH = "";
            string pszDistAV = "";
            string pszDistOpcional = "";
            string pszOBSOpcional = "";
            // The field positions are fixed: 1 is the point, 2 the slope distance, 3 the optional
            // distance, 4 the horizontal angle and 5 the vertical angle. The distances are turned
            // into millimetre strings.
            pszPtVisada = aoszCampos[1];
            pszDistInclinada = this.TraduzDistNikon(aoszCampos[2], sNikonCfg.nDistUnits);
            pszDistOpcional = this.TraduzDistNikon(aoszCampos[3], sNikonCfg.nDistUnits);
            // The two branches fill different locals, but both calls pass the horizontal angle as
            // the seventh argument and the vertical angle as the ninth, with the tenth and
            // eleventh left empty.
            if (!pbIrradiado)
            {
                pszDirecao = this.TraduzAHNikon(aoszCampos[4], sNikonCfg.nAngleUnits, sNikonCfg.nZeroAz, sNikonCfg.nHARawData);
                pszAltAlvo = this.TraduzAVNikon(aoszCampos[5], sNikonCfg.nAngleUnits, sNikonCfg.nZeroVA);
                AdicionaPV(ref aArquivo, ref sightCode, ref pszPtVisada, ref pszTipoObs, ref pszAltVisada, ref pszDistInclinada, ref pszDirecao, ref pszAltInst, ref pszAltAlvo, ref pszDistAH, ref pszDistAV, ref pszDistOpcional, ref pszOBSOpcional, true);
            }
            else
            {
                pszDistAH = this.TraduzAHNikon(aoszCampos[4], sNikonCfg.nAngleUnits, sNikonCfg.nZeroAz, sNikonCfg.nHARawData);
                pszDistAV = this.TraduzAVNikon(aoszCampos[5], sNikonCfg.nAngleUnits, sNikonCfg.nZeroVA);
                AdicionaPV(ref aArquivo, ref sightCode, ref pszPtVisada, ref pszTipoObs, ref pszAltVisada, ref pszDistInclinada, ref pszDistAH, ref pszAltInst, ref pszDistAV, ref pszDirecao, ref pszAltAlvo, ref pszDistOpcional, ref pszOBSOpcional, true);
            }
        }

        /// <summary>
        /// Converts a distance string to whole or tenth millimetres; an empty string is returned
        /// unchanged. For metres, 12.3456 gives "12345.6". Both foot branches apply the same
        /// formula: 1.0 gives 0.3048*1000, formatted as "304.8".
        /// </summary>
        private string TraduzDistNikon(string oszIn, RawDistanceUnit distUnit)
        {
            string result = oszIn;
            if (oszIn.Length == 0)
            {
                return result;
            }
            double value = Convert.ToDouble(result, this.doubleFormatProvider);
            if (distUnit == RawDistanceUnit.Us_Fts)
            {
                result = $"{value * CPConstants.METERSFORFEET * 1000.0:0.#}";
                return result;
            }
            if (distUnit == RawDistanceUnit.I_Fts)
            {
                result = $"{value * CPConstants.METERSFORFEET * 1000.0:0.#}";
                return result;
            }
            // Any unit other than the two foot units is treated as metres.
            result = $"{value * 1000.0:0.#}";
            return result;
        }

        /// <summary>
        /// Scales a horizontal angle by 10000 and pads it to seven integer digits, so 45.3020 in
        /// DDD.MMSS becomes "0453020" and 123.4567 gons becomes "1234567". Only the Azimuth
        /// raw-data type produces a value. Any other type returns an empty string.
        /// </summary>
        private string TraduzAHNikon(string oszIn, RawAngleUnit angleUnit, RawAzimuthZero nZeroAzimuth, RawHorizAngType nHARawData)
        {
            string result = oszIn;
            double value = Convert.ToDouble(result, this.doubleFormatProvider);
            if (angleUnit == RawAngleUnit.Gons)
            {
                if (nHARawData == RawHorizAngType.Azimuth)
                {
                    if (nZeroAzimuth == RawAzimuthZero.South)
                    {
                        // A south zero is moved to north by adding a half circle and wrapping only
                        // above a full circle. For example, 300 gons becomes 500 and then 100.
                        // Exactly 400 is not wrapped.
                        value += 200.0;
                        if (value > 400.0)
                        {
                            value -= 400.0;
                        }
                    }
                    result = $"{value * 10000.0:0000000.#}";
                }
                else
                {
                    result = "";
                }
            }
            else if (nHARawData == RawHorizAngType.Azimuth)
            {
                if (nZeroAzimuth == RawAzimuthZero.South)
                {
                    // Adding 180 to the packed DDD.MMSS value changes only its degree part, so no
                    // conversion to seconds is needed here. For example, 270.1500 becomes 450.1500
                    // and then 90.1500.
                    value += 180.0;
                    if (value > 360.0)
                    {
                        value -= 360.0;
                    }
                }
                result = $"{value * 10000.0:0000000.#}";
            }
            else
            {
                result = "";
            }
            return result;
        }

        /// <summary>
        /// Returns the vertical angle scaled like the horizontal one. A horizontal zero is moved to
        /// a zenith zero by subtracting the angle from a quarter circle: 10 degrees becomes 80,
        /// written as "0800000". Degrees are packed DDD.MMSS, so they are subtracted in seconds:
        /// 10.3015 becomes 79.2945.
        /// </summary>
        private string TraduzAVNikon(string oszIn, RawAngleUnit nAngleUnits, RawVertAngZero nZeroVA)
        {
            string result = oszIn;
            double value = Convert.ToDouble(result, this.doubleFormatProvider);
            if (nAngleUnits == RawAngleUnit.Gons)
            {
                if (nZeroVA == RawVertAngZero.Horizontal)
                {
                    // For example, 130 gons becomes -30 and then wraps to 370.
                    value = 100.0 - value;
                    if (value < 0.0)
                    {
                        value += 400.0;
                    }
                }
                result = $"{value * 10000.0:0000000.#}";
            }
            else
            {
                if (nZeroVA == RawVertAngZero.Horizontal)
                {
                    // The input is converted to seconds and rounded to a tenth of a second before
                    // it is subtracted from 90 degrees.
                    double sec = 90.0 * 3600.0 - Math.Round(CPAngle.GmsToDecimal(value) * 3600.0, 1);
                    // An input above 90 degrees gives negative seconds, which wrap around a full
                    // circle. For example, 100 degrees gives -36000 s, then 1260000 s, which is
                    // 350 degrees.
                    if (sec < 0.0)
                    {
                        sec += 360.0 * 3600.0;
                    }
                    // Repacks the seconds as DDD.MMSS. Fractional seconds stay below the fourth
                    // decimal place and end up as the single optional decimal after scaling.
                    value = Math.Floor(sec / 3600.0) + Math.Floor(sec % 3600.0 / 60.0) / 100.0 + sec % 60.0 / 10000.0;
                }
                result = $"{value * 10000.0:0000000.#}";
            }
            return result;
        }

        /// <summary>
        /// Scans the data file under the survey path for the download date, the instrument serial
        /// and the job name. It stops at the first "&lt;JOB&gt;" line. Any output not found keeps
        /// the caller's value, and operatorName, equipmentType, tachSerial and angleUnit are not
        /// assigned here. ma_oszBuffer is reset to an empty builder before and after the scan.
        /// </summary>
        private void GetNikon_DTM330_510_RUIDE825JobData(ref string jobName, ref string operatorName, ref DateTime date, ref EquipmentType equipmentType, ref string equipSerial, ref string tachSerial, ref AngularUnit angleUnit)
        {
            string dataFilePath = $"{AppCfg.Instance.SurveyPath}\\{this.currentDataFileName}";
            if (!File.Exists(dataFilePath))
            {
                CPUserMessage.Show(string.Format(CommunicationStringTable.FileNotExist, dataFilePath));
                return;
            }
            StreamReader streamReader = null;
            this.ma_oszBuffer = new StringBuilder();
            try
            {
                streamReader = File.OpenText(dataFilePath);
                if (streamReader == null)
                {
                    CPUserMessage.Show(string.Format(CommunicationStringTable.FileOpenError, dataFilePath));
                    return;
                }
                string line = "";
                while ((line = streamReader.ReadLine()) != null)
                {
                    // Drops a three-character prefix from every line. A line shorter than three
                    // characters throws, and the catch below ends the scan with the values read so
                    // far.
                    line = line.Remove(0, 3);
                    if (line.IndexOf("Downloaded") != -1)
                    {
                        // The second space-separated word is read as year-month-day, so
                        // "Downloaded 2021-07-15" gives 15 July 2021.
                        string[] words = line.Split(' ');
                        string[] dateParts = words[1].Split('-');
                        int year = Convert.ToInt32(dateParts[0]);
                        int month = Convert.ToInt32(dateParts[1]);
                        int day = Convert.ToInt32(dateParts[2]);
                        date = new DateTime(year, month, day, 0, 0, 0);
                    }
                    else if (line.IndexOf("Instrument") != -1)
                    {
                        string[] instrumentWords = line.Split(' ');
                        // The serial is the fourth space-separated word. A line with fewer words
                        // throws and ends the scan.
                        equipSerial = instrumentWords[3];
                    }
                    else if (line.IndexOf("<JOB>") != -1)
                    {
                        string[] words = line.Split(' ');
                        jobName = words[0];
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are only written to the console. The reader is closed, and outputs
                // already set are kept.
                Console.WriteLine(string.Format("{0} in GetNikon_DTM330_510_RUIDE825JobData", ex.Message));
                this.ma_oszBuffer = new StringBuilder();
                streamReader?.Close();
                return;
            }
            streamReader.Close();
            this.ma_oszBuffer = new StringBuilder();
        }

        /// <summary>
        /// Reads an SDR buffer into either the field book or the coordinate document, chosen by
        /// dataType, and then saves it. The header must be SDR33 or SDR20; the two differ in field
        /// widths, so every LeCampoSdr call picks its columns by the version in sdrVersion.
        /// </summary>
        private bool FormataDadosDTM302SDR()
        {
            string foreSightCode = CommunicationStringTable.IDS_CHARVANTE;
            List<string> currentDataFile = new List<string>();
            this.LeLinhasBuffer(ref currentDataFile);
            int sdrVersion = 0;
            string line = "";
            string field = "";
            int i = 0;
            // Skips lines shorter than nine characters to find the header. If none exists, the
            // index runs past the list and throws before the try block.
            do
            {
                line = currentDataFile[i];
                i++;
            }
            while (line.Length < 9);
            field = this.LeCampoSdr(line, 1, 9);
            if (field != "00NMSDR33" && field != "00NMSDR20")
            {
                CPUserMessage.Show(CommunicationStringTable.InvalidDataFormat);
                return false;
            }
            // The last two header characters give the version, 33 or 20. Field positions below
            // differ between the two.
            sdrVersion = Convert.ToInt32(field.Substring(field.Length - 2, 2));
            this.LeDataSdr(line, 25, 40);
            // Subtracting 48 turns the digit character at zero-based index 40 into its value.
            // Below, 1 is treated as degrees and 2 as gons, and anything else shows the mils
            // message. The digit at index 41 set to 2 makes distances multiply by METERSFORFEET.
            int angleCode = line[40] - 48;
            int distanceUnitCode = line[41] - 48;
            // Stays true unless a 01 record has '1' at index 50 of its line. When it is false,
            // every later vertical angle is taken from a quarter circle.
            bool irradiado = true;
            Cursor.Current = Cursors.WaitCursor;
            double hs = 0.0;
            this.ma_poVisTot = null;
            string pointName = string.Empty;
            string pointLabel = "";
            double coordinate1 = 0.0;
            double coordinate2 = 0.0;
            double coordinate3 = 0.0;
            double angle = 0.0;
            try
            {
                this.ma_poEstacao = null;
                for (int j = 0; j < currentDataFile.Count; j++)
                {
                    line = currentDataFile[j];
                    field = this.LeCampoSdr(line, 1, 2);
                    // The record code is the first two characters. A non-numeric code throws,
                    // which is caught below, so the method shows the unexpected-error message and
                    // returns false.
                    switch (Convert.ToInt32(field))
                    {
                        case 4:
                        case 5:
                        case 6:
                        case 11:
                        case 12:
                        case 13:
                        case 14:
                            continue;
                        // Clearing the station means that observations after a 10 record are
                        // dropped until a new 02 record creates one.
                        case 10:
                            if (this.dataType == ReceivingDataType.FIELDBOOK)
                            {
                                this.ma_poEstacao = null;
                            }
                            continue;
                        // Only the last 01 record before an observation decides how that
                        // observation's vertical angle is handled.
                        case 1:
                            if (this.dataType == ReceivingDataType.FIELDBOOK)
                            {
                                irradiado = line[50] == '1';
                            }
                            continue;
                        case 2:
                            if (this.dataType == ReceivingDataType.FIELDBOOK)
                            {
                                this.ma_poEstacao = new CPSurveyStation();
                                this.ma_poSecLei.Stations.Add(this.ma_poEstacao);
                                string stationName = "";
                                string instrumentHeightText = "";
                                // SDR33 uses wider columns, so a name spans columns 5 to 20 there
                                // and 5 to 8 in SDR20.
                                stationName = ((sdrVersion != 33) ? this.LeCampoSdr(line, 5, 8) : this.LeCampoSdr(line, 5, 20));
                                // Leading zeros are stripped from point names. An all-zero name
                                // keeps a single zero.
                                while (stationName.Length > 1 && stationName[0] == '0')
                                {
                                    stationName = stationName.Remove(0, 1);
                                }
                                this.ma_poEstacao.Name = stationName;
                                instrumentHeightText = ((sdrVersion != 33) ? this.LeCampoSdr(line, 39, 48) : this.LeCampoSdr(line, 69, 84));
                                // A comma decimal separator is turned into a point before parsing.
                                instrumentHeightText = instrumentHeightText.Replace(',', '.');
                                double instrumentHeight = Convert.ToDouble(instrumentHeightText, this.doubleFormatProvider);
                                if (distanceUnitCode == 2)
                                {
                                    instrumentHeight *= CPConstants.METERSFORFEET;
                                }
                                this.ma_poEstacao.InstrumentHeight = instrumentHeight;
                            }
                            else
                            {
                                this.LePontoCoordenadaSdr(sdrVersion, Convert.ToInt32(field), line, ref pointName, ref pointLabel, ref coordinate1, ref coordinate2, ref coordinate3);
                                this.coordinateDoc.CoordinatePoints.Add(new CPCoordinate(pointName, pointLabel, coordinate1, coordinate2, coordinate3));
                            }
                            continue;
                        case 3:
                            if (this.dataType == ReceivingDataType.FIELDBOOK)
                            {
                                // The height read here is applied to every later observation until
                                // the next 03 record.
                                hs = this.LeHsSdr(line, distanceUnitCode);
                            }
                            continue;
                        case 7:
                            if (this.dataType == ReceivingDataType.FIELDBOOK)
                            {
                                // The backsight is only kept pending here. The next 09 record
                                // completes it with its description, vertical angle and distance,
                                // and adds it to the station.
                                this.ma_poVisTot = new CPSurveySightedPointTS();
                                this.ma_poVisTot.TypeOfSight = SightType.BackSight;
                                string backSightName = "";
                                backSightName = ((sdrVersion != 33) ? this.LeCampoSdr(line, 9, 12) : this.LeCampoSdr(line, 21, 36));
                                while (backSightName.Length > 1 && backSightName[0] == '0')
                                {
                                    backSightName = backSightName.Remove(0, 1);
                                }
                                this.ma_poVisTot.Name = backSightName;
                                string horizontalAngleText = (sdrVersion != 33) ? this.LeCampoSdr(line, 13, 22) : this.LeCampoSdr(line, 37, 52);
                                double horizontalAngle = Convert.ToDouble(horizontalAngleText, this.doubleFormatProvider);
                                if (angleCode == 1)
                                {
                                    // Degrees are divided by 180 and gons by 200 to give radians.
                                    angle = horizontalAngle * Math.PI / 180.0;
                                }
                                else if (angleCode == 2)
                                {
                                    angle = horizontalAngle * Math.PI / 200.0;
                                }
                                else
                                {
                                    // The message is shown for each such record. angle then keeps
                                    // its previous value, so the angle from the earlier record is
                                    // reused.
                                    CPUserMessage.Show(CommunicationStringTable.MilsNotSuported);
                                }
                                this.ma_poVisTot.DirectHorizontalAngle.Radian = angle;
                            }
                            continue;
                        case 8:
                        case 15:
                        case 18:
                        case 25:
                        case 26:
                            // These coordinate records are used only when receiving coordinates.
                            // In field-book mode they are ignored.
                            if (this.dataType == ReceivingDataType.COORDINATES)
                            {
                                this.LePontoCoordenadaSdr(sdrVersion, Convert.ToInt32(field), line, ref pointName, ref pointLabel, ref coordinate1, ref coordinate2, ref coordinate3);
                                this.coordinateDoc.CoordinatePoints.Add(new CPCoordinate(pointName, pointLabel, coordinate1, coordinate2, coordinate3));
                            }
                            continue;
                        case 9:
                            // 09 is the only record code that breaks out of the switch into the
                            // observation handling below.
                            break;
                        default:
                            continue;
                    }
                    if (this.dataType == ReceivingDataType.FIELDBOOK)
                    {
                        string description = (sdrVersion != 33) ? this.LeCampoSdr(line, 43, 58) : this.LeCampoSdr(line, 85, 100);
                        // With no backsight pending, the sight is classed from its description. A
                        // description equal, ignoring case, to the foresight code gives a
                        // foresight. Any other gives a radial shot, where a leading '.' becomes
                        // '#'.
                        if (this.ma_poVisTot == null)
                        {
                            if (description.ToUpper().CompareTo(foreSightCode) == 0)
                            {
                                this.ma_poVisTot = new CPSurveySightedPointTS();
                                this.ma_poVisTot.TypeOfSight = SightType.ForeSight;
                                this.ma_poVisTot.Description = description;
                            }
                            else
                            {
                                this.ma_poVisTot = new CPSurveySightedPointTS();
                                this.ma_poVisTot.TypeOfSight = SightType.RadialShot;
                                StringBuilder descriptionBuilder = new StringBuilder(description);
                                if (descriptionBuilder.Length > 0 && descriptionBuilder[0] == '.')
                                {
                                    descriptionBuilder[0] = '#';
                                }
                                this.ma_poVisTot.Description = descriptionBuilder.ToString();
                            }
                            pointLabel = ((sdrVersion != 33) ? this.LeCampoSdr(line, 9, 12) : this.LeCampoSdr(line, 21, 36));
                            while (pointLabel.Length > 1 && pointLabel[0] == '0')
                            {
                                pointLabel = pointLabel.Remove(0, 1);
                            }
                            this.ma_poVisTot.Name = pointLabel;
                            string horizontalAngleText = (sdrVersion != 33) ? this.LeCampoSdr(line, 33, 42) : this.LeCampoSdr(line, 69, 84);
                            double horizontalAngle = Convert.ToDouble(horizontalAngleText, this.doubleFormatProvider);
                            // Reset here, so an unsupported angle unit gives zero instead of the
                            // previous record's angle.
                            angle = 0.0;
                            if (angleCode == 1)
                            {
                                angle = horizontalAngle * Math.PI / 180.0;
                            }
                            else if (angleCode == 2)
                            {
                                angle = horizontalAngle * Math.PI / 200.0;
                            }
                            else
                            {
                                CPUserMessage.Show(CommunicationStringTable.MilsNotSuported);
                            }
                            this.ma_poVisTot.DirectHorizontalAngle.Radian = angle;
                        }
                        else
                        {
                            StringBuilder descriptionBuilder = new StringBuilder(description);
                            if (descriptionBuilder.Length > 0 && descriptionBuilder[0] == '.')
                            {
                                descriptionBuilder[0] = '#';
                            }
                            this.ma_poVisTot.Description = descriptionBuilder.ToString();
                        }
                        string verticalAngleText = (sdrVersion != 33) ? this.LeCampoSdr(line, 23, 32) : this.LeCampoSdr(line, 53, 68);
                        double verticalAngle = Convert.ToDouble(verticalAngleText, this.doubleFormatProvider);
                        angle = 0.0;
                        if (angleCode == 1)
                        {
                            angle = verticalAngle * Math.PI / 180.0;
                        }
                        else if (angleCode == 2)
                        {
                            angle = verticalAngle * Math.PI / 200.0;
                        }
                        else
                        {
                            CPUserMessage.Show(CommunicationStringTable.MilsNotSuported);
                        }
                        if (!irradiado)
                        {
                            // The quarter circle is in radians, so an angle of 80 degrees becomes
                            // 10 degrees.
                            angle = Math.PI / 2.0 - angle;
                        }
                        this.ma_poVisTot.DirectVerticalAngle.Radian = angle;
                        string slopeDistanceText = (sdrVersion != 33) ? this.LeCampoSdr(line, 13, 22) : this.LeCampoSdr(line, 37, 52);
                        slopeDistanceText = slopeDistanceText.Replace(',', '.');
                        // A blank distance field leaves the slope distance at positive infinity.
                        // Comma separators are replaced before parsing.
                        double slopeDistance = double.PositiveInfinity;
                        if (slopeDistanceText.Length > 0)
                        {
                            slopeDistance = Convert.ToDouble(slopeDistanceText, this.doubleFormatProvider);
                            if (distanceUnitCode == 2)
                            {
                                slopeDistance *= CPConstants.METERSFORFEET;
                            }
                        }
                        this.ma_poVisTot.SlopeDistance = slopeDistance;
                        this.ma_poVisTot.SignalHeight = hs;
                        // An observation met while no station exists is built but not stored.
                        if (this.ma_poEstacao != null)
                        {
                            this.ma_poEstacao.SightedPoints.Add(this.ma_poVisTot);
                        }
                        // The pending sight is cleared, so the next 09 record without a preceding
                        // 07 is classed by its own description.
                        this.ma_poVisTot = new CPSurveySightedPointTS();
                        this.ma_poVisTot = null;
                    }
                }
                Cursor.Current = Cursors.WaitCursor;
                if (this.dataType == ReceivingDataType.FIELDBOOK)
                {
                    // The description is built from the collector name selected by the current
                    // model index.
                    this.ClenUpFieldBookDoc(this.fieldbookDoc);
                    this.fieldbookDoc.Description = string.Format(CommunicationStringTable.String22, this.colectorsNames[(int)this.selectedModel]);
                }
                else
                {
                    this.coordinateDoc.Description = string.Format(CommunicationStringTable.String22, this.colectorsNames[(int)this.selectedModel]);
                }
                // The method's result on success is whatever the save returns.
                return this.SaveFormattedDocument(true);
            }
            catch (OutOfMemoryException)
            {
                Cursor.Current = Cursors.Default;
                CPUserMessage.Show(SurveyStringTable.InsufficientMemory);
            }
            catch (Exception)
            {
                Cursor.Current = Cursors.Default;
                CPUserMessage.Show(CommunicationStringTable.UnexpectedError);
            }
            return false;
        }

        /// <summary>
        /// Any data type other than field book is handled as coordinates.
        /// </summary>
        private bool FormataDadosPentax()
        {
            if (this.dataType == ReceivingDataType.FIELDBOOK)
            {
                return this.FormataDadosCadernetaPentax();
            }
            return this.FormataDadosCoordenadaPentax();
        }
    }
}
