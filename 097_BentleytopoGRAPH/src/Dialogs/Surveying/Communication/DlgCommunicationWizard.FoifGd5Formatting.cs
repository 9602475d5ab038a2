/*
 * Converts raw downloads from the collector models handled here into the program's own record
 * layout. The FOIF methods read the raw text in ma_oszBuffer, or the lines from LeLinhasBuffer for
 * the 6800 variant. They split it into records and collect formatted records through AdicionaObra,
 * AdicionaEstacao, AdicionaPV and AdicionaCoordenada. On success they replace ma_oszBuffer with
 * the joined records and call FormataDadosPsion. Because ma_oszBuffer is both input and output,
 * the job-header scan must run before the buffer is replaced. FormataDadosGD5 instead feeds each
 * line to LeLinhaMedicaoGD5 and saves through SaveFormattedDocument.
 */
using Bentley.topoGRAPH.Dialogs.DlgBasic;
using SysaNix;
using CPEngineControl;
using TortaTix.General;
using TortaTix.Surveying;
using CPGraphic;
using CPGraphic.Document;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Bentley.topoGRAPH.Dialogs.Surveying.Communication
{
    public partial class DlgCommunicationWizard : DlgParent
    {
        /// <summary>
        /// Builds a coordinate file from the buffered lines. It reads the job header through
        /// LeDadosCabecalhoRTS6800, writes a job record and two precision records, then turns each
        /// usable "U," line into a coordinate record. It ends by passing the joined records on
        /// through ma_oszBuffer to FormataDadosPsion. It returns early, with a message, when the
        /// unit is not metric or when no coordinate line produced a record.
        /// </summary>
        private void FormataDadosCoordenadaFOIF6800()
        {
            List<string> registros = new List<string>();
            List<string> fullCooBuffer = new List<string>();
            LeLinhasBuffer(ref fullCooBuffer);
            List<string> jobValues = new List<string>();
            // Header values are read by position: index 2 is the unit, 8 the value passed as
            // equipment, 9 the operator and 10 the date.
            LeDadosCabecalhoRTS6800(fullCooBuffer, ref jobValues);
            // The unit is lower-cased before comparing, so "Meter" or "METER" pass and anything
            // else stops here, before ma_oszBuffer is touched.
            if (jobValues[2].ToLower().CompareTo("meter") != 0)
            {
                CPUserMessage.Show(CommunicationStringTable.UNIT_MUSTBE_METRIC);
                return;
            }
            string equipMod = "";
            string operador = jobValues[9];
            string tacho = jobValues[8];
            string dataObra = jobValues[10].Trim();
            // The header date comes as three hyphen-separated parts, year first; "0-00-00" or a
            // blank value counts as no date.
            if (dataObra.Length > 0 && dataObra != "0-00-00")
            {
                List<string> items = new List<string>();
                ParseLinhaCSV(dataObra, ref items, '-');
                string day = items[2];
                string mes = items[1];
                string year = items[0];
                // The parts are reordered to day.month.year, the same dotted layout the today
                // fallback below produces.
                dataObra = day + "." + mes + "." + year;
            }
            else
            {
                dataObra = DateTime.Today.ToString("dd.MM.yyyy");
            }
            // A fixed job name is written, and "S" is passed as the equipment flag to
            // AdicionaObra.
            string obra = "SyteTec";
            equipMod = "S";
            AdicionaObra(ref registros, obra, operador, dataObra, tacho, equipMod);
            // Both precision records use 4, the same number of decimal places kept when
            // coordinates below are multiplied by 10000.
            AdicionaPrecisaoLinear(ref registros, 4);
            AdicionaPrecisaoCota(ref registros, 4);
            Cursor.Current = Cursors.WaitCursor;
            bool hasCoordinates = false;
            int item = 0;
            // Skips every header line up to the first line starting with "U,", so the loop below
            // starts at the data.
            while (item < fullCooBuffer.Count && fullCooBuffer[item].Substring(0, 2) != "U,")
            {
                item++;
            }
            for (; item < fullCooBuffer.Count; item++)
            {
                string registro = fullCooBuffer[item];
                // Lines starting with "U,NT" are passed over even though they share the "U,"
                // prefix.
                if (registro.Substring(0, 2) == "U," && registro.Length != 0 && registro.Substring(0, 4) != "U,NT")
                {
                    string strCodigo = "";
                    string ponto = "";
                    string desc = "";
                    string norte = "";
                    string leste = "";
                    string cota = "";
                    string x = "";
                    string y = "";
                    string z = "";
                    string elevation = "";
                    // Only lines that split into exactly 13 comma fields are turned into
                    // coordinates.
                    if (ParseRegistroCoordenadasFOIF6800(registro, ref strCodigo, ref ponto, ref desc, ref norte, ref leste, ref cota))
                    {
                        // A line with neither northing nor easting produces no record and does not
                        // count towards hasCoordinates.
                        if (norte.Length > 0 || leste.Length > 0)
                        {
                            // Values are scaled by 10000 and rounded to whole numbers, padded to
                            // at least four characters: "1234.56789" gives 12345678.9 and then
                            // "12345679", while "0.0001" gives "   1". Northing goes into x and
                            // easting into y.
                            x = $"{Convert.ToDouble(norte, doubleFormatProvider) * 10000.0,4:0.}";
                            y = $"{Convert.ToDouble(leste, doubleFormatProvider) * 10000.0,4:0.}";
                            z = "";
                            if (cota.Length > 0)
                            {
                                z = $"{Convert.ToDouble(cota, doubleFormatProvider) * 10000.0,4:0.}";
                            }
                            // Elevation is passed empty; the height travels in z instead.
                            elevation = "";
                            AdicionaCoordenada(ref registros, ref ponto, ref desc, ref elevation, ref x, ref y, ref z);
                            hasCoordinates = true;
                        }
                    }
                }
            }
            // The raw input is discarded here even when no coordinate was produced.
            ma_oszBuffer = new StringBuilder();
            if (hasCoordinates)
            {
                for (int j = 0; j < registros.Count; j++)
                {
                    string value = registros[j];
                    ma_oszBuffer.Append(value);
                }
            }
            else
            {
                Cursor.Current = Cursors.Default;
                CPUserMessage.Show(CommunicationStringTable.IDS_NAO_COORDENADAS);
                return;
            }
            // FormataDadosPsion runs only after the buffer holds the joined output records.
            FormataDadosPsion();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Splits a "U," line on commas and maps field 1 to the code, 2 to the name, 6 to north, 7
        /// to east, 8 to height and 11 to the description. Any other field count returns false and
        /// leaves every ref argument unchanged.
        /// </summary>
        private bool ParseRegistroCoordenadasFOIF6800(string strRegistro, ref string strCodigo, ref string oszNome, ref string oszDesc, ref string oszN, ref string oszE, ref string oszC)
        {
            List<string> items = new List<string>();
            ParseLinhaCSV(strRegistro, ref items, ',');
            if (items.Count != 13)
            {
                return false;
            }
            strCodigo = items[1];
            oszNome = items[2];
            oszDesc = items[11];
            oszE = items[7];
            oszN = items[6];
            oszC = items[8];
            return true;
        }

        /// <summary>
        /// Reads the head of the survey file to fill job data for the 6800 format. The lines up to
        /// and including the first line that starts with 'U' and holds "Date:" or "User:" go to
        /// LeDadosCabecalhoRTS6800. When the file is missing, unreadable or empty, every ref
        /// argument keeps its incoming value. tachSerial and angleUnit are never written.
        /// </summary>
        private void GetFOIF_6800JobData(ref string jobName, ref string operatorName, ref DateTime date, ref EquipmentType equipmentType, ref string equipSerial, ref string tachSerial, ref AngularUnit angleUnit)
        {
            // The file is looked up in the configured survey folder under currentDataFileName.
            string path = $"{AppCfg.Instance.SurveyPath}\\{currentDataFileName}";
            if (!File.Exists(path))
            {
                CPUserMessage.Show(string.Format(CommunicationStringTable.FileNotExist, path));
                return;
            }
            StreamReader streamReader = null;
            List<string> headerLines = null;
            try
            {
                streamReader = File.OpenText(path);
                if (streamReader == null)
                {
                    CPUserMessage.Show(string.Format(CommunicationStringTable.FileOpenError, path));
                    return;
                }
                string line = "";
                headerLines = new List<string>();
                while ((line = streamReader.ReadLine()) != null)
                {
                    headerLines.Add(line);
                    // This line is still added before the break, so the header parser sees the
                    // line that ends the header.
                    if (line[0] == 'U' && (line.IndexOf("Date:") != -1 || line.IndexOf("User:") != -1))
                    {
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Read errors are only written to the console; the user sees no message and the
                // ref values stay untouched.
                Console.WriteLine(string.Format("{0} in GetFOIF_6800JobData", ex.Message));
                streamReader?.Close();
                return;
            }
            streamReader.Close();
            if (headerLines.Count > 0)
            {
                List<string> jobValues = new List<string>();
                LeDadosCabecalhoRTS6800(headerLines, ref jobValues);
                // The job name is always cleared, while the operator comes from index 9 and the
                // serial from index 8 of the header values.
                jobName = "";
                operatorName = jobValues[9];
                equipSerial = jobValues[8];
                string dateText = jobValues[10].Trim();
                string day = "";
                string mes = "";
                string year = "";
                // A year-month-day text is parsed with Convert.ToInt32 on each part; a blank value
                // or "0-00-00" gives today's date.
                if (dateText.Length > 0 && dateText != "0-00-00")
                {
                    List<string> items = new List<string>();
                    ParseLinhaCSV(dateText, ref items, '-');
                    day = items[2];
                    mes = items[1];
                    year = items[0];
                    date = new DateTime(Convert.ToInt32(year), Convert.ToInt32(mes), Convert.ToInt32(day));
                }
                else
                {
                    date = DateTime.Today;
                }
                // Whenever header lines were read, the equipment type is set to Theodolite.
                equipmentType = EquipmentType.Theodolite;
            }
        }

        /// <summary>
        /// Chooses the field book or the coordinate formatter from dataType; any other type returns
        /// false without touching ma_oszBuffer.
        /// </summary>
        private bool FormataDadosFOIF_FOIF650_RUIDE865R()
        {
            if (dataType == ReceivingDataType.FIELDBOOK)
            {
                return FormataDadosCadernetaFOIF();
            }
            if (dataType == ReceivingDataType.COORDINATES)
            {
                return FormataDadosCoordenadaFOIF();
            }
            return false;
        }

        /// <summary>
        /// Converts a field-book download held in ma_oszBuffer into station and sighting records.
        /// Records end at '\r' and have '\n' removed; each is split into a code and up to three
        /// values. STN opens a station, which is written just before its first sight. SS or BS sets
        /// the pending target and its type. SD supplies the angles and distance and writes that
        /// target once. Returns false, with a message, when no measurement was written.
        /// </summary>
        private bool FormataDadosCadernetaFOIF()
        {
            string charRe = CommunicationStringTable.IDS_CHARRE;
            string charVante = CommunicationStringTable.IDS_CHARVANTE;
            string charReInvertida = CommunicationStringTable.IDS_CHARREINVERTIDA;
            string charVanteInvertida = CommunicationStringTable.IDS_CHARVANTEINVERTIDA;
            string charAuxiliar = CommunicationStringTable.IDS_CHARAUXILIAR;
            string charIrradiado = CommunicationStringTable.IDS_CHARIRRADIADO;
            string iDS_RE = CommunicationStringTable.IDS_RE;
            string iDS_VANTE = CommunicationStringTable.IDS_VANTE;
            string iDS_AUX = CommunicationStringTable.IDS_AUX;
            string charIntersecao = CommunicationStringTable.IDS_CHARINTERSECAO;
            // The codes "0" and "1" are accepted as backsight and foresight type codes, alongside
            // the string-table characters and words.
            string codigoRe = "0";
            string codigoVante = "1";
            string stationName = "";
            string stationDesc = "";
            string instrumentHeight = "";
            string pointType = "";
            string pointName = "";
            string pointDesc = "";
            string targetHeight = "";
            string hzDirect = "";
            string blank1 = "";
            string hzInverse = "";
            string vtDirect = "";
            string vtInverse = "";
            string blank2 = "";
            string distance = "";
            string blank3 = "";
            string blank4 = "";
            string blank5 = "";
            // Flags carried from record to record. stationPending means an STN was seen but not
            // yet written, and pointPending means an SS/BS is waiting for its SD. radiated and
            // inverted describe the current target.
            bool pointPending = false;
            bool stationPending = false;
            bool radiated = false;
            bool inverted = false;
            List<string> list = new List<string>();
            DateTime oData = default(DateTime);
            string oszObra = "";
            string oszOperador = "";
            string dataTexto = "";
            string equipamento = "";
            // Job data must be read now: PegaDadosObraFOIF scans ma_oszBuffer, which is replaced
            // after the loop.
            PegaDadosObraFOIF(ref oszObra, ref oszOperador, ref oData, ref equipamento);
            dataTexto = oData.ToString("dd.MM.yyyy");
            AdicionaObra(ref list, oszObra, oszOperador, dataTexto, equipamento, "S");
            string strRegistro = "";
            Cursor.Current = Cursors.WaitCursor;
            int length = ma_oszBuffer.Length;
            // "S" selects degrees and "C" grads when vertical angles are read below; the start is
            // degrees until a UNITS record says otherwise.
            string sUnit = "S";
            string lastRadiatedDesc = "";
            bool hasMeasurements = false;
            double verticalAngle = 0.0;
            try
            {
                for (int i = 0; i < length; i++)
                {
                    char c = ma_oszBuffer[i];
                    // Text after the last '\r' is never processed, and empty records such as those
                    // from consecutive '\r' are skipped.
                    if (c == '\r')
                    {
                        if (strRegistro.Length == 0)
                        {
                            continue;
                        }
                        string oszCodigo = "";
                        string oszVal = "";
                        string oszVal2 = "";
                        string oszVal3 = "";
                        ParseRegistroMedicoesFOIF(strRegistro, ref oszCodigo, ref oszVal, ref oszVal2, ref oszVal3);
                        // Records without a code or without a first value are dropped before any
                        // state changes.
                        if (oszCodigo.Length == 0)
                        {
                            strRegistro = "";
                            continue;
                        }
                        if (oszVal.Length == 0)
                        {
                            strRegistro = "";
                            continue;
                        }
                        if (oszCodigo == "STN" || oszCodigo == "SS" || oszCodigo == "BS")
                        {
                            string typeCode = "";
                            if (oszCodigo == "STN")
                            {
                                stationPending = true;
                                stationName = oszVal;
                                // A height containing '.' is taken as metres and multiplied by
                                // 1000, so "1.523" becomes "1523". A height without a point is
                                // kept as a whole number, so "1523" stays "1523".
                                double stationHeightValue = Convert.ToDouble(oszVal2, doubleFormatProvider);
                                if (oszVal2.IndexOf('.') != -1)
                                {
                                    instrumentHeight = $"{stationHeightValue * 1000.0:0.#}";
                                }
                                else
                                {
                                    instrumentHeight = $"{stationHeightValue:0.#}";
                                }
                                stationDesc = (typeCode = oszVal3);
                            }
                            bool isBacksight = false;
                            if (oszCodigo == "SS" || oszCodigo == "BS")
                            {
                                // Each new sight resets the remembered vertical angle. A pending
                                // station is written first so that it precedes its points.
                                verticalAngle = 0.0;
                                if (stationPending)
                                {
                                    AdicionaEstacao(ref list, ref stationName, ref stationDesc, ref instrumentHeight, true);
                                    stationPending = false;
                                }
                                pointName = oszVal;
                                double targetHeightValue = Convert.ToDouble(oszVal2, doubleFormatProvider);
                                if (oszVal2.IndexOf('.') != -1)
                                {
                                    targetHeight = $"{targetHeightValue * 1000.0:0.#}";
                                }
                                else
                                {
                                    targetHeight = $"{targetHeightValue:0.#}";
                                }
                                pointDesc = (typeCode = oszVal3);
                                pointPending = true;
                                inverted = false;
                                radiated = false;
                                // The third value is upper-cased before it is compared with the
                                // string-table codes. Either inverted code marks the sight as
                                // inverted.
                                typeCode = typeCode.ToUpper();
                                if (typeCode == charReInvertida || typeCode == charVanteInvertida)
                                {
                                    inverted = true;
                                }
                                // BS is always a backsight whatever its type code; SS becomes a
                                // backsight only by the backsight character, the IDS_RE word or
                                // "0".
                                if (oszCodigo == "BS")
                                {
                                    pointType = charRe;
                                    isBacksight = true;
                                }
                                else if (typeCode == charRe || typeCode == iDS_RE || typeCode == codigoRe)
                                {
                                    pointType = charRe;
                                    isBacksight = true;
                                }
                                // Non-backsights become foresight, auxiliary or intersection by
                                // their code; any unrecognised code makes the target radiated.
                                if (!isBacksight)
                                {
                                    if (typeCode == charVante || typeCode == iDS_VANTE || typeCode == codigoVante)
                                    {
                                        pointType = charVante;
                                    }
                                    else if (typeCode == charAuxiliar || typeCode == iDS_AUX)
                                    {
                                        pointType = charAuxiliar;
                                    }
                                    else if (typeCode == charIntersecao)
                                    {
                                        pointType = charIntersecao;
                                    }
                                    else
                                    {
                                        radiated = true;
                                        pointType = charIrradiado;
                                    }
                                }
                            }
                        }
                        // UNITS with d or D selects degrees and g or G grads; any other value
                        // keeps the current unit.
                        if (oszCodigo == "UNITS")
                        {
                            if (oszVal2 == "d" || oszVal2 == "D")
                            {
                                sUnit = "S";
                            }
                            else if (oszVal2 == "g" || oszVal2 == "G")
                            {
                                sUnit = "C";
                            }
                        }
                        else if (oszCodigo == "SD")
                        {
                            // Angle values with a '.' are used as they are, and those without are
                            // divided by 10000: "1234567" becomes 123.4567. A distance without a
                            // point is divided by 1000, so "12345" becomes 12.345.
                            double hzAngle = Convert.ToDouble(oszVal, doubleFormatProvider) / 10000.0;
                            double vtAngle = Convert.ToDouble(oszVal2, doubleFormatProvider) / 10000.0;
                            double slopeDistance = double.PositiveInfinity;
                            if (oszVal.IndexOf('.') != -1)
                            {
                                hzAngle = Convert.ToDouble(oszVal, doubleFormatProvider);
                            }
                            else
                            {
                                hzAngle = Convert.ToDouble(oszVal, doubleFormatProvider) / 10000.0;
                            }
                            if (oszVal2.IndexOf('.') != -1)
                            {
                                vtAngle = Convert.ToDouble(oszVal2, doubleFormatProvider);
                            }
                            else
                            {
                                vtAngle = Convert.ToDouble(oszVal2, doubleFormatProvider) / 10000.0;
                            }
                            if (oszVal3.IndexOf('.') != -1)
                            {
                                slopeDistance = Convert.ToDouble(oszVal3, doubleFormatProvider);
                            }
                            else
                            {
                                slopeDistance = Convert.ToDouble(oszVal3, doubleFormatProvider) / 1000.0;
                            }
                            verticalAngle = vtAngle;
                            // The vertical angle is loaded in the current unit and read back in
                            // radians. Anything past pi, such as 270 degrees (about 4.71 rad) or
                            // 300 grads, marks the sight as inverted.
                            CPAngle cPAngle = new CPAngle();
                            if (sUnit == "S")
                            {
                                cPAngle.Degree = vtAngle;
                            }
                            else
                            {
                                cPAngle.Grade = vtAngle;
                            }
                            if (cPAngle.Radian > 3.1415926535897931)
                            {
                                inverted = true;
                            }
                            // Angles are written as seven-digit, zero-padded integers of the value
                            // times 10000: 12.3456 gives "0123456". The inverse horizontal format
                            // keeps one optional decimal.
                            if (inverted)
                            {
                                hzInverse = $"{hzAngle * 10000.0:0000000.#}";
                            }
                            else
                            {
                                hzDirect = $"{hzAngle * 10000.0:0000000.}";
                            }
                            if (inverted)
                            {
                                vtInverse = $"{vtAngle * 10000.0:0000000.}";
                            }
                            else
                            {
                                vtDirect = $"{vtAngle * 10000.0:0000000.}";
                            }
                            // A zero distance is written empty; otherwise it is multiplied by 1000
                            // and rounded, so 12.345 gives "12345".
                            if (slopeDistance == 0.0)
                            {
                                distance = "";
                            }
                            else
                            {
                                distance = $"{slopeDistance * 1000.0,4:0.}";
                            }
                            // Only the first SD after an SS or BS writes a record, because
                            // pointPending is cleared below; later SD records only update the
                            // values.
                            if (pointPending)
                            {
                                // Direct sights that are not radiated lose their description.
                                if (!inverted && !radiated)
                                {
                                    pointDesc = "";
                                }
                                // The raw vertical value is compared with 180 whatever the unit.
                                // Above it, the direct values move into the inverse slots, and the
                                // direct values and the distance are cleared.
                                if (!inverted && verticalAngle > 180.0)
                                {
                                    inverted = true;
                                    hzInverse = hzDirect;
                                    vtInverse = vtDirect;
                                    hzDirect = "";
                                    vtDirect = "";
                                    distance = "";
                                }
                                if (inverted)
                                {
                                    // The inverse record is written only when its vertical value
                                    // is nonzero. Its type becomes "N" for a backsight and "M" for
                                    // any other type.
                                    if (Convert.ToDouble(vtInverse, doubleFormatProvider) != 0.0)
                                    {
                                        if (pointType == charRe)
                                        {
                                            pointType = "N";
                                        }
                                        else
                                        {
                                            pointType = "M";
                                        }
                                        AdicionaPV(ref list, ref pointType, ref pointName, ref pointDesc, ref blank5, ref targetHeight, ref hzInverse, ref blank1, ref vtInverse, ref blank3, ref blank4, ref distance, ref blank2, true);
                                    }
                                    inverted = false;
                                }
                                else
                                {
                                    // A radiated point with no description takes the last
                                    // non-empty radiated description; a non-empty one becomes the
                                    // new default.
                                    string descToUse = pointDesc;
                                    if (pointType == charIrradiado)
                                    {
                                        if (pointDesc.Length > 0)
                                        {
                                            lastRadiatedDesc = descToUse;
                                        }
                                        else
                                        {
                                            descToUse = lastRadiatedDesc;
                                        }
                                    }
                                    AdicionaPV(ref list, ref pointType, ref pointName, ref descToUse, ref blank5, ref targetHeight, ref hzDirect, ref blank1, ref vtDirect, ref blank3, ref blank4, ref distance, ref blank2, !inverted);
                                }
                                hasMeasurements = true;
                                pointPending = false;
                            }
                        }
                        strRegistro = "";
                    }
                    else if (c != '\n')
                    {
                        strRegistro += c;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the parse with a message, but the records gathered so far are
                // still used if any measurement was written.
                CPUserMessage.Show("FormataDadosCadernetaFOIF() = " + ex.Message);
            }
            ma_oszBuffer = new StringBuilder();
            if (hasMeasurements)
            {
                for (int j = 0; j < list.Count; j++)
                {
                    string value = list[j];
                    ma_oszBuffer.Append(value);
                }
            }
            else
            {
                Cursor.Current = Cursors.Default;
                CPUserMessage.Show(CommunicationStringTable.IDS_NAO_MEDICOES);
                return false;
            }
            FormataDadosPsion();
            Cursor.Current = Cursors.Default;
            return true;
        }

        /// <summary>
        /// Scans ma_oszBuffer from the start for job data: JOB or JOB: gives the job name, DATE the
        /// date text, NAME the operator and INST or INST: its third value as equipment. The scan
        /// stops at the first STN, XYZ or BKB record, or once three of these records have been
        /// counted, repeats included. Fields it never meets keep their incoming values.
        /// </summary>
        private void PegaDadosObraFOIF(ref string oszObra, ref string oszOperador, ref DateTime oData, ref string oszEquipamento)
        {
            int year = 2000;
            int month = 1;
            int day = 1;
            string strRegistro = "";
            string dateText = "";
            int fieldCount = 0;
            int length = ma_oszBuffer.Length;
            for (int i = 0; i < length; i++)
            {
                char c = ma_oszBuffer[i];
                if (c == '\r')
                {
                    string oszCodigo = "";
                    string oszVal = "";
                    string oszVal2 = "";
                    string oszVal3 = "";
                    ParseRegistroMedicoesFOIF(strRegistro, ref oszCodigo, ref oszVal, ref oszVal2, ref oszVal3);
                    strRegistro = "";
                    // The break below is reached either by one of these three codes or by the
                    // third counted header field.
                    if (!(oszCodigo == "STN") && !(oszCodigo == "XYZ") && !(oszCodigo == "BKB"))
                    {
                        if (oszCodigo == "JOB" || oszCodigo == "JOB:")
                        {
                            oszObra = oszVal;
                            fieldCount++;
                        }
                        else if (oszCodigo == "DATE")
                        {
                            dateText = oszVal;
                            fieldCount++;
                        }
                        else if (oszCodigo == "NAME")
                        {
                            oszOperador = oszVal;
                            fieldCount++;
                        }
                        else if (oszCodigo == "INST" || oszCodigo == "INST:")
                        {
                            oszEquipamento = oszVal3;
                            fieldCount++;
                        }
                        if (fieldCount != 3)
                        {
                            continue;
                        }
                    }
                    break;
                }
                if (c != '\n')
                {
                    strRegistro += c;
                }
            }
            // The date text is read positionally: the first two characters are the day, the next
            // two the month and the last four the year. With no DATE record, today is used.
            if (dateText.Length == 0 || year < 1900)
            {
                oData = DateTime.Today;
            }
            else
            {
                day = Convert.ToInt32(dateText.Substring(0, 2));
                month = Convert.ToInt32(dateText.Substring(2, 2));
                year = Convert.ToInt32(dateText.Substring(dateText.Length - 4, 4));
                oData = new DateTime(year, month, day, 0, 0, 0);
            }
        }

        /// <summary>
        /// Turns the first space into a comma and splits on commas, so "STN P1,1.5,ABC" gives code
        /// "STN" and values "P1", "1.5" and "ABC". Each part is trimmed and fields past the fourth
        /// are ignored. A record with no space, or starting with one, leaves every output
        /// unchanged.
        /// </summary>
        private void ParseRegistroMedicoesFOIF(string oszRegistro, ref string oszCodigo, ref string oszVal1, ref string oszVal2, ref string oszVal3)
        {
            int separatorIndex = oszRegistro.IndexOf(' ', 0);
            if (separatorIndex >= 1)
            {
                StringBuilder stringBuilder = new StringBuilder(oszRegistro);
                stringBuilder[separatorIndex] = ',';
                string[] fields = stringBuilder.ToString().Split(',');
                oszCodigo = fields[0].Trim();
                if (fields.Length > 1)
                {
                    oszVal1 = fields[1].Trim();
                }
                if (fields.Length > 2)
                {
                    oszVal2 = fields[2].Trim();
                }
                if (fields.Length > 3)
                {
                    oszVal3 = fields[3].Trim();
                }
            }
        }

        /// <summary>
        /// Converts a coordinate download in ma_oszBuffer into coordinate records. An SS or STN
        /// record names a point whose next XYZ record gives its coordinates. Any other record is
        /// tried as a plain "name,a,b,z,desc" line. The job record carries the current date,
        /// formatted before the header scan, so the date found by PegaDadosObraFOIF is not written.
        /// Fixed defaults fill a missing job name, operator or equipment.
        /// </summary>
        private bool FormataDadosCoordenadaFOIF()
        {
            List<string> registros = new List<string>();
            DateTime oData = DateTime.Now;
            string dataTexto = oData.ToString("dd.MM.yyyy");
            string oszObra = "";
            string oszOperador = "";
            string equipamento = "";
            PegaDadosObraFOIF(ref oszObra, ref oszOperador, ref oData, ref equipamento);
            // Here the precision records are added before the job record.
            AdicionaPrecisaoLinear(ref registros, 4);
            AdicionaPrecisaoCota(ref registros, 4);
            if (oszObra.Length == 0)
            {
                oszObra = "SyteTec";
            }
            if (oszOperador.Length == 0)
            {
                oszOperador = "Tg3D";
            }
            if (equipamento.Length == 0)
            {
                equipamento = "Tg3D";
            }
            AdicionaObra(ref registros, oszObra, oszOperador, dataTexto, equipamento, "S");
            Cursor.Current = Cursors.WaitCursor;
            int length = ma_oszBuffer.Length;
            bool hasCoordinates = false;
            string strRegistro = "";
            // Holds the code of the previous record; the FOIF650 axis swap below depends on it.
            string previousCode = "";
            string ponto = "";
            string descricao = "";
            string coordX = "";
            string coordY = "";
            string coordZ = "";
            bool stationPending = false;
            for (int i = 0; i < length; i++)
            {
                char c = ma_oszBuffer[i];
                if (c == '\r')
                {
                    if (strRegistro.Length == 0)
                    {
                        continue;
                    }
                    string oszCodigo = "";
                    string codigo = "";
                    string oszVal = "";
                    string oszVal2 = "";
                    string oszVal3 = "";
                    ParseRegistroMedicoesFOIF(strRegistro, ref oszCodigo, ref oszVal, ref oszVal2, ref oszVal3);
                    // The description changes only when a new one is given, so a point without one
                    // keeps the previous description. An unnamed point is called "PTP". Earlier
                    // coordinates are cleared.
                    if (oszCodigo == "SS" || oszCodigo == "STN")
                    {
                        ponto = oszVal;
                        if (oszVal3.Length > 0)
                        {
                            descricao = oszVal3;
                        }
                        if (ponto.Length == 0)
                        {
                            ponto = "PTP";
                        }
                        coordX = "";
                        coordY = "";
                        coordZ = "";
                        stationPending = true;
                    }
                    else if (stationPending && oszCodigo == "XYZ")
                    {
                        if (oszVal.Length > 0 || oszVal2.Length > 0)
                        {
                            oszVal = oszVal.Trim();
                            oszVal2 = oszVal2.Trim();
                            oszVal3 = oszVal3.Trim();
                            // If any of the three values has a '.', all are multiplied by 10000;
                            // otherwise by 10. So "1234.5" gives "12345000" and "12345" gives
                            // "123450".
                            if (oszVal.IndexOf('.') != -1 || oszVal2.IndexOf('.') != -1 || oszVal3.IndexOf('.') != -1)
                            {
                                coordX = $"{Convert.ToDouble(oszVal, doubleFormatProvider) * 10000.0,4:0.#}";
                                coordY = $"{Convert.ToDouble(oszVal2, doubleFormatProvider) * 10000.0,4:0.#}";
                                coordZ = $"{Convert.ToDouble(oszVal3, doubleFormatProvider) * 10000.0,4:0.#}";
                            }
                            else
                            {
                                coordX = $"{Convert.ToDouble(oszVal, doubleFormatProvider) * 10.0,4:0.#}";
                                coordY = $"{Convert.ToDouble(oszVal2, doubleFormatProvider) * 10.0,4:0.#}";
                                coordZ = $"{Convert.ToDouble(oszVal3, doubleFormatProvider) * 10.0,4:0.#}";
                            }
                            string savedDesc = descricao;
                            // For RUIDE_RTS_865R, and for FOIF650 when the previous record was SS,
                            // Y is passed in the X slot and X in the Y slot.
                            if ((selectedModel == DataColectorModel.FOIF650 && previousCode == "SS") || selectedModel == DataColectorModel.RUIDE_RTS_865R)
                            {
                                AdicionaCoordenada(ref registros, ref ponto, ref descricao, ref codigo, ref coordY, ref coordX, ref coordZ);
                            }
                            else
                            {
                                AdicionaCoordenada(ref registros, ref ponto, ref descricao, ref codigo, ref coordX, ref coordY, ref coordZ);
                            }
                            // The description is restored after the call, which takes it by ref,
                            // so the next XYZ of the same point still sees it.
                            descricao = savedDesc;
                            hasCoordinates = true;
                            stationPending = false;
                        }
                    }
                    else
                    {
                        // Any other record ends the pending station and clears the point name and
                        // description before trying the plain comma form.
                        stationPending = false;
                        ponto = "";
                        descricao = "";
                        string oszX = "";
                        string oszY = "";
                        string oszZ = "";
                        if (ParseRegistroCoordenadasFOIF(strRegistro, ref ponto, ref descricao, ref oszX, ref oszY, ref oszZ))
                        {
                            if (oszX.IndexOf('.') != -1 || oszY.IndexOf('.') != -1 || oszZ.IndexOf('.') != -1)
                            {
                                // In this form the parsed Y value becomes coordX and X becomes
                                // coordY, using the same scaling rule as above.
                                coordX = $"{Convert.ToDouble(oszY, doubleFormatProvider) * 10000.0,4:0.#}";
                                coordY = $"{Convert.ToDouble(oszX, doubleFormatProvider) * 10000.0,4:0.#}";
                                coordZ = $"{Convert.ToDouble(oszZ, doubleFormatProvider) * 10000.0,4:0.#}";
                            }
                            else
                            {
                                coordX = $"{Convert.ToDouble(oszY, doubleFormatProvider) * 10.0,4:0.#}";
                                coordY = $"{Convert.ToDouble(oszX, doubleFormatProvider) * 10.0,4:0.#}";
                                coordZ = $"{Convert.ToDouble(oszZ, doubleFormatProvider) * 10.0,4:0.#}";
                            }
                            string savedDesc = descricao;
                            AdicionaCoordenada(ref registros, ref ponto, ref descricao, ref codigo, ref coordX, ref coordY, ref coordZ);
                            descricao = savedDesc;
                            hasCoordinates = true;
                        }
                    }
                    previousCode = oszCodigo;
                    strRegistro = "";
                }
                else if (c != '\n')
                {
                    strRegistro += c;
                }
            }
            ma_oszBuffer = new StringBuilder();
            if (hasCoordinates)
            {
                for (int j = 0; j < registros.Count; j++)
                {
                    string value = registros[j];
                    ma_oszBuffer.Append(value);
                }
            }
            else
            {
                Cursor.Current = Cursors.Default;
                CPUserMessage.Show(CommunicationStringTable.IDS_NAO_COORDENADAS);
                return false;
            }
            FormataDadosPsion();
            Cursor.Current = Cursors.Default;
            return true;
        }

        /// <summary>
        /// Splits a plain coordinate line on commas. The extra comma appended first turns a
        /// four-field line "P,1,2,3" into five fields with an empty description. FOIF650 reads
        /// field 1 as X and field 2 as Y, and other models read them the other way round. It fails
        /// when fewer than five fields result or any coordinate is empty.
        /// </summary>
        private bool ParseRegistroCoordenadasFOIF(string oszRegistro, ref string oszPonto, ref string oszDesc, ref string oszX, ref string oszY, ref string oszZ)
        {
            string registro = oszRegistro;
            registro += ',';
            string[] fields = registro.Split(',');
            if (fields.Length < 5)
            {
                return false;
            }
            oszPonto = fields[0];
            if (selectedModel == DataColectorModel.FOIF650)
            {
                oszX = fields[1];
                oszY = fields[2];
            }
            else
            {
                oszY = fields[1];
                oszX = fields[2];
            }
            oszZ = fields[3];
            oszDesc = fields[4];
            if (oszX.Length == 0 || oszY.Length == 0 || oszZ.Length == 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Loads at most the first ten lines of the survey file into ma_oszBuffer so that
        /// PegaDadosObraFOIF can read job data from them, then empties the buffer again. Any
        /// earlier buffer content is lost even on failure. equipSerial receives the INST third
        /// value, and the equipment type is set to Theodolite. tachSerial and angleUnit are never
        /// written.
        /// </summary>
        private void GetFOIF_RUIDEJobData(ref string jobName, ref string operatorName, ref DateTime date, ref EquipmentType equipmentType, ref string equipSerial, ref string tachSerial, ref AngularUnit angleUnit)
        {
            string path = $"{AppCfg.Instance.SurveyPath}\\{currentDataFileName}";
            if (!File.Exists(path))
            {
                CPUserMessage.Show(string.Format(CommunicationStringTable.FileNotExist, path));
                return;
            }
            StreamReader streamReader = null;
            ma_oszBuffer = new StringBuilder();
            try
            {
                streamReader = File.OpenText(path);
                if (streamReader == null)
                {
                    CPUserMessage.Show(string.Format(CommunicationStringTable.FileOpenError, path));
                    return;
                }
                string line = "";
                int lineCount = 0;
                while ((line = streamReader.ReadLine()) != null)
                {
                    ma_oszBuffer.Append(line);
                    ma_oszBuffer.Append(oszCRLF);
                    lineCount++;
                    // Only the first ten lines are read; job data placed after them is not found.
                    if (lineCount == 10)
                    {
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(string.Format("{0} in GetFOIF_RUIDEJobData", ex.Message));
                streamReader?.Close();
                return;
            }
            streamReader.Close();
            PegaDadosObraFOIF(ref jobName, ref operatorName, ref date, ref equipSerial);
            equipmentType = EquipmentType.Theodolite;
            ma_oszBuffer = new StringBuilder();
        }

        /// <summary>
        /// Formats a GD5 download in two passes after NormalizaBufferTOPSURV. The first pass only
        /// checks that some line holds a data marker. The second passes each accepted line to
        /// LeLinhaMedicaoGD5, after which the target document gets its description and is saved. A
        /// coordinate download that normalization reports as changed goes to FormataCoordenadas210
        /// instead, and false is returned.
        /// </summary>
        private bool FormataDadosGD5()
        {
            Cursor.Current = Cursors.WaitCursor;
            bool normalized = false;
            try
            {
                normalized = NormalizaBufferTOPSURV();
                string linha = "";
                if (dataType == ReceivingDataType.COORDINATES)
                {
                    if (normalized)
                    {
                        FormataCoordenadas210();
                        Cursor.Current = Cursors.Default;
                        return false;
                    }
                    // An unnormalized coordinate download must contain "_ U" somewhere, or it is
                    // rejected before any line is read.
                    if (ma_oszBuffer.ToString().IndexOf("_ U") == -1)
                    {
                        Cursor.Current = Cursors.Default;
                        CPUserMessage.Show(CommunicationStringTable.IDS_NAO_COORDENADAS);
                        return false;
                    }
                }
                int index = 0;
                bool hasData = false;
                while (PegaLinhaDeDadosGts210(ref linha, ref index))
                {
                    // Lines whose second character is an apostrophe or '!' are ignored here. From
                    // index 2 the scan looks for '_' followed by '+' (coordinates only) or, two
                    // positions later, by '?' or 'U'. In "_ U", the 'U' two characters after '_'
                    // is found.
                    if (linha[1] != '\'' && linha[1] != '!')
                    {
                        int length = linha.Length;
                        for (int i = 2; i < length; i++)
                        {
                            char c = linha[i];
                            if (c != '_')
                            {
                                continue;
                            }
                            // Both look-ahead characters must exist; a '_' within the last two
                            // characters ends the scan of that line.
                            if (i + 2 > length - 1)
                            {
                                break;
                            }
                            c = linha[i + 1];
                            if (c == '+' && dataType == ReceivingDataType.COORDINATES)
                            {
                                hasData = true;
                                break;
                            }
                            c = linha[i + 2];
                            if (c == '?' || c == 'U')
                            {
                                hasData = true;
                                break;
                            }
                        }
                        if (hasData)
                        {
                            break;
                        }
                    }
                }
                if (!hasData)
                {
                    Cursor.Current = Cursors.Default;
                    if (dataType == ReceivingDataType.FIELDBOOK)
                    {
                        CPUserMessage.Show(CommunicationStringTable.IDS_NAO_MEDICOES);
                    }
                    else
                    {
                        CPUserMessage.Show(CommunicationStringTable.IDS_NAO_COORDENADAS);
                    }
                    return false;
                }
                // The second pass restarts from the first line.
                index = 0;
                while (PegaLinhaDeDadosGts210(ref linha, ref index))
                {
                    // '!' lines are always skipped, while apostrophe lines are skipped only for
                    // coordinates, so a field book reads them.
                    if ((dataType != ReceivingDataType.COORDINATES || linha[1] != '\'') && linha[1] != '!')
                    {
                        LeLinhaMedicaoGD5(linha);
                    }
                }
                Cursor.Current = Cursors.Default;
                if (dataType == ReceivingDataType.FIELDBOOK)
                {
                    // The field book drops its last sighting record through RemoveUltimoPV and is
                    // cleaned before saving. Its description names the collector model, indexed by
                    // selectedModel.
                    RemoveUltimoPV();
                    ClenUpFieldBookDoc(fieldbookDoc);
                    fieldbookDoc.Description = string.Format(CommunicationStringTable.String22, colectorsNames[(int)selectedModel]);
                }
                else
                {
                    coordinateDoc.Description = string.Format(CommunicationStringTable.String22, colectorsNames[(int)selectedModel]);
                }
                return SaveFormattedDocument(true);
            }
            catch (OutOfMemoryException)
            {
                Cursor.Current = Cursors.Default;
                if (dataType == ReceivingDataType.FIELDBOOK)
                {
                    RemoveUltimoPV();
                    ClenUpFieldBookDoc(fieldbookDoc);
                    fieldbookDoc.Description = string.Format(CommunicationStringTable.String22, colectorsNames[(int)selectedModel]);
                }
                return SaveFormattedDocument(true);
            }
            catch (Exception)
            {
                Cursor.Current = Cursors.Default;
                CPUserMessage.Show(CommunicationStringTable.UnexpectedError);
            }
            return false;
        }
    }
}
