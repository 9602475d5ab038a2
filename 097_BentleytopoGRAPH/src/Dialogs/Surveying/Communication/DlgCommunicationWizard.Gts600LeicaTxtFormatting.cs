/*
 * Rebuilds raw instrument downloads into the entry list that FormataDadosPsion then consumes,
 * replacing the shared ma_oszBuffer with the new entries. The two GTS600 routines scan
 * ma_oszBuffer one character at a time and cut it into records ended by '\r'. They turn those
 * records into formatted entries in a local list and only then swap that list into the buffer. The
 * Leica text path fills LeicaTextFileContent and reads it line by line through ReadLineOfText,
 * whose cursor textFilePos is shared with RecolheLeiturasStationCadLeicaTxt; that helper rewinds
 * the cursor so the outer loop can see the next station header. In the Leica path, direct and
 * reversed face readings of the same point are reordered into adjacent pairs so the station
 * formatters can write or average them together, and numeric fields are scaled by a power of ten
 * and written as digit strings without a decimal point.
 */
#region

using System;
using System.Collections.Generic;
using System.IO;
using SysaNix;

#endregion

namespace Bentley.topoGRAPH.Dialogs.Surveying.Communication
{
    public partial class DlgCommunicationWizard : Bentley.topoGRAPH.Dialogs.DlgBasic.DlgParent
    {
        #region Gts600

        //**************************************************************************
        //***************************   GTS600   ***********************************
        //**************************************************************************
        private bool FormataMedicaoGts600()
        {
            // These strings hold the fields of the measurement being assembled and persist across
            // records. BS, FS or SS starts a measurement, and later HV, SD, CTL or RES_OBS records
            // fill or overwrite its fields. The measurement is only written when the next BS, FS,
            // SS or STN record arrives. A field that no record touches keeps its previous value,
            // so a value can carry over into the next measurement.
            string oszObra = "";
            string oszOperador = "";
            string oszData = "";
            string oszModelo = "";
            string oszPV = "";
            string oszAH = "";
            string oszAHe = "";
            string oszAV = "";
            string oszEstacao = "";
            string oszDI = "";
            string oszHI = "";
            string oszHS = "";
            string oszPPM = "";
            string oszCodigo = "";
            string oszHA = "";
            string oszCodigoEstacao = "";
            string oszVA = "";
            string oszCT_Sentido = "";
            string oszCT_Pesagem = "";
            string oszCoordEste = "";
            string oszCoordNorte = "";
            string oszCoordAlt = "";
            // Holds the first letter of the angle unit field; 'D' selects AngularUnit.Degree and
            // any other letter selects AngularUnit.Grade.
            char cTemp = 'D';
            // bConfiguracaoStation is set by an XYZ record and cleared once a coordinate is
            // written, so in COORDINATES mode a pending measurement produces a coordinate only
            // when an XYZ record came before it. bTemMedicao stays true from a BS, FS or SS record
            // until the flush that writes that measurement.
            bool bConfiguracaoStation = false;
            bool bTemMedicao = false;
            bool bPrimeiraLeituraFaceDireta = false;
            bool bFaceDuplaInvertida = false;
            // When code translation is on, the code table must load first; a zero result from
            // LeArquivoCodigosGts600 returns false before this method touches the buffer or shows
            // the wait cursor.
            if (bTranslateCode && LeArquivoCodigosGts600() == 0)
                return false;

            // aDados collects the finished output entries; aoszLeiturasStation holds the current
            // station's header and readings until the next STN record hands them on to aDados.
            List<string> aDados = new List<string>();
            List<string> aoszLeiturasStation = new List<string>();
            string ma_oszLinha = "";
            List<string> ma_aoszCampos = new List<string>();
            // Stays Degree until a UNIT or UNITS record changes it; whichever value is in force
            // when a station is flushed is passed to CopiaDadosFormatoMed.
            AngularUnit nUnidadeAngular = AngularUnit.Degree;
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            // A synthetic STN record with its own '\r' is appended after the real data so the loop
            // meets one more STN at the end. That branch is what writes the last pending
            // measurement and passes the last station's readings on, so without it the final
            // station would never reach aDados.
            string szStationComoFinalPost = string.Format("STN  _Final_,0,_Final{0}", '\r');
            ma_oszBuffer.Append(szStationComoFinalPost);

            //
            //Formacao do cabecalho
            //
            oszObra = this.editJob.Text;
            oszOperador = this.editOperator.Text;
            oszData = this.calendarDate.Value.ToString("dd.MM.yyyy");
            oszModelo = this.comboBoxEquipment.Text;
            // The header entry goes into aDados before any data, built from the dialog's job,
            // operator and equipment text and from the date as day.month.four-digit-year.
            AdicionaObra(ref aDados, oszObra, oszOperador, oszData, oszModelo, "S");

            bool bExistemDados = false;
            // Characters accumulate in ma_oszLinha until a '\r', which triggers parsing of that
            // record; '\n' is ignored, so both CR and CRLF endings work.
            for (int i = 0; i < ma_oszBuffer.Length; i++)
            {
                char cCaracter = ma_oszBuffer[i];
                // A 0x04 character is dropped wherever it appears and never reaches a record.
                if (cCaracter == 0x04)
                    continue;
                if (cCaracter == '\r')
                {
                    ma_oszLinha = ma_oszLinha.Trim();
                    string oszIdentificador = "";
                    ma_aoszCampos.Clear();
                    if (ma_oszLinha.Length > 0)
                    {
                        // LeCamposGts600 yields the keyword that selects the branch below and
                        // fills ma_aoszCampos, which each branch reads by position, so a record
                        // must carry at least as many fields as its branch reads.
                        oszIdentificador = LeCamposGts600(ma_oszLinha, ref ma_aoszCampos);
                        // _FIM_DE_DADOS_ and GTS-600 records produce no output and leave all
                        // pending state as it was.
                        if (oszIdentificador == "_FIM_DE_DADOS_")
                            ; // Passa
                        else
                            if (oszIdentificador == "GTS-600")
                        {
                            string oszModeloEquipamento = ma_aoszCampos[0];
                        }
                        else
                                if (oszIdentificador == "UNITS")
                        {
                            // Only the first character of the second field matters. For UNITS,
                            // "DEG" gives Degree and "GON" gives Grade, while lowercase "deg"
                            // gives Grade because UNITS compares without upper-casing. The UNIT
                            // branch below upper-cases first, so "deg" gives Degree there.
                            char cDistancia = ma_aoszCampos[0][0];
                            cTemp = ma_aoszCampos[1][0];
                            nUnidadeAngular = (cTemp == 'D' ? AngularUnit.Degree : AngularUnit.Grade);
                        }
                        else
                                    if (oszIdentificador == "UNIT")
                        {
                            char cDistancia = ma_aoszCampos[0].ToUpper()[0];
                            cTemp = ma_aoszCampos[1].ToUpper()[0];
                            nUnidadeAngular = (cTemp == 'D' ? AngularUnit.Degree : AngularUnit.Grade);
                        }
                        else
                                        if (oszIdentificador == "XYZ")
                        {
                            // XYZ scales the first two fields by 10000 and the third by 1000 and
                            // rounds away the fraction, so "12.3456" becomes "123456" and an
                            // altitude of "5.25" becomes "5250". An empty third field keeps the
                            // previous oszCoordAlt. The record then arms bConfiguracaoStation for
                            // the next coordinate flush.
                            oszCoordEste = String.Format("{0,4:0.}", Convert.ToDouble(ma_aoszCampos[0], doubleFormatProvider) * 10000.0);
                            oszCoordNorte = String.Format("{0,4:0.}", Convert.ToDouble(ma_aoszCampos[1], doubleFormatProvider) * 10000.0);
                            if (ma_aoszCampos[2].Length > 0)
                                oszCoordAlt = String.Format("{0,3:0.}", Convert.ToDouble(ma_aoszCampos[2], doubleFormatProvider) * 1000.0);
                            bConfiguracaoStation = true;
                        }
                        else
                                            if (oszIdentificador == "STN")
                        {
                            // STN first flushes any pending measurement into the previous station.
                            // When that station holds more than one entry, it passes them with
                            // aDados to CopiaDadosFormatoMed and clears the list; with one or no
                            // entries the list is kept and the new station header from
                            // AdicionaEstacao is added after it. The second field is scaled by
                            // 1000, so "1.55" becomes "1550".
                            oszEstacao = ma_aoszCampos[0];
                            oszAH = String.Format("{0:0.}", Convert.ToDouble(ma_aoszCampos[1], doubleFormatProvider) * 1000);
                            oszCodigoEstacao = ma_aoszCampos[2];
                            if (bTemMedicao)
                            {
                                // In COORDINATES mode the pending measurement becomes a coordinate
                                // entry in aDados only if an XYZ record armed
                                // bConfiguracaoStation; otherwise it is dropped. In other modes it
                                // becomes a reading in aoszLeiturasStation and waits for the next
                                // STN.
                                if (dataType == ReceivingDataType.COORDINATES)
                                {
                                    if (bConfiguracaoStation)
                                    {
                                        AdicionaCoordenada(ref aDados, ref oszPV, ref oszCodigo, ref oszHA, ref oszCoordNorte, ref oszCoordEste, ref oszCoordAlt);
                                        bExistemDados = true;
                                        bConfiguracaoStation = false;
                                    }
                                }
                                else
                                {
                                    AdicionaPV(ref aoszLeiturasStation, ref oszCT_Sentido, ref oszPV, ref oszCodigo, ref oszHA, ref oszAV, ref oszDI, ref oszPPM, ref oszVA, ref oszHI, ref oszHS, ref oszAHe, ref oszCT_Pesagem, !bFaceDuplaInvertida || !bPrimeiraLeituraFaceDireta);
                                    bExistemDados = true;
                                }
                                bTemMedicao = false;
                            }
                            if (aoszLeiturasStation.Count > 1)
                            {
                                CopiaDadosFormatoMed(ref aoszLeiturasStation, ref aDados, nUnidadeAngular);
                                aoszLeiturasStation.Clear();
                            }
                            AdicionaEstacao(ref aoszLeiturasStation, ref oszEstacao, ref oszCodigoEstacao, ref oszAH, true);
                        }
                        else
                                                if (oszIdentificador == "BKB")
                        {
                            // BKB fills the direction, point and distance strings but does not
                            // mark a measurement as pending. Its values are therefore written only
                            // through a later BS, FS or SS measurement, which replaces
                            // oszCT_Sentido and oszPV but keeps oszDI unless HV or SD follows. The
                            // distance is scaled by 10000 and padded to seven digits, so "12.5"
                            // becomes "0125000".
                            oszCT_Sentido = "R";
                            oszPV = ma_aoszCampos[0];
                            string oszCodigoRe = ma_aoszCampos[1];
                            oszDI = String.Format("{0:0000000.}", Convert.ToDouble(ma_aoszCampos[2], doubleFormatProvider) * 10000);
                        }
                        else
                                                    if (oszIdentificador == "BS" || oszIdentificador == "FS" || oszIdentificador == "SS")
                        {
                            // A new BS, FS or SS closes the previous measurement the same way STN
                            // does, so each measurement is written with the fields gathered
                            // between its own record and the next one.
                            if (bTemMedicao)
                            {
                                if (dataType == ReceivingDataType.COORDINATES)
                                {
                                    if (bConfiguracaoStation)
                                    {
                                        AdicionaCoordenada(ref aDados, ref oszPV, ref oszCodigo, ref oszHA, ref oszCoordNorte, ref oszCoordEste, ref oszCoordAlt);
                                        bExistemDados = true;
                                        bConfiguracaoStation = false;
                                    }
                                }
                                else
                                {
                                    AdicionaPV(ref aoszLeiturasStation, ref oszCT_Sentido, ref oszPV, ref oszCodigo, ref oszHA, ref oszAV, ref oszDI, ref oszPPM, ref oszVA, ref oszHI, ref oszHS, ref oszAHe, ref oszCT_Pesagem, !bFaceDuplaInvertida || !bPrimeiraLeituraFaceDireta);
                                    bExistemDados = true;
                                }
                                bTemMedicao = false;
                            }

                            // The direction letter is "R" for BS, "V" for FS and "I" for SS. The
                            // second field is scaled by 1000, so "90.5" becomes "90500". Only FS
                            // passes its code through TraduzCodigo when translation is on; SS
                            // keeps its code as read, and BS leaves the previous oszCodigo in
                            // place.
                            if (oszIdentificador == "BS")
                            {
                                oszCT_Sentido = "R";
                                oszPV = ma_aoszCampos[0];
                                oszAV = String.Format("{0:0.}", Convert.ToDouble(ma_aoszCampos[1], doubleFormatProvider) * 1000);
                            }
                            else
                            if (oszIdentificador == "FS")
                            {
                                oszCT_Sentido = "V";
                                oszPV = ma_aoszCampos[0];
                                oszAV = String.Format("{0:0.}", Convert.ToDouble(ma_aoszCampos[1], doubleFormatProvider) * 1000);
                                if (bTranslateCode)
                                    oszCodigo = TraduzCodigo(ma_aoszCampos[2]);
                                else
                                    oszCodigo = ma_aoszCampos[2];
                                string oszAlturaAlvo = ma_aoszCampos[3];
                            }
                            else
                                if (oszIdentificador == "SS")
                            {
                                oszCT_Sentido = "I";
                                oszPV = ma_aoszCampos[0];
                                oszAV = String.Format("{0:0.}", Convert.ToDouble(ma_aoszCampos[1], doubleFormatProvider) * 1000);
                                oszCodigo = ma_aoszCampos[2];
                                string oszAlturaAlvo = ma_aoszCampos[3];
                            }
                            // Marks the measurement as pending so the HV, SD, CTL or RES_OBS
                            // records that follow can still fill its fields before the next flush.
                            bTemMedicao = true;
                        }
                        else
                                                    if (oszIdentificador == "CTL")
                        {
                            string oszHALido = ma_aoszCampos[0];
                            string oszHAErro = ma_aoszCampos[1];
                            string oszDistanciaCTL = ma_aoszCampos[2];
                            // A non-zero first field becomes oszHA wrapped in brackets, so "45"
                            // becomes "[45]". A zero leaves the previous oszHA unchanged, so an
                            // earlier value can carry into this measurement.
                            if (Convert.ToInt32(oszHALido) != 0)
                            {
                                oszHA = string.Format("[{0}]", oszHALido);
                                int dotPos = oszHA.IndexOf('.');
                                if (dotPos != -1)
                                {
                                    System.Text.StringBuilder sb = new System.Text.StringBuilder(oszHA);
                                    sb[dotPos] = '-';
                                    oszHA = sb.ToString();
                                }
                            }
                        }
                        else
                                                        if (oszIdentificador == "HV")
                        {
                            // HV scales both fields by 10000 and pads them to seven digits, so
                            // "90.1234" becomes "0901234".
                            oszDI = String.Format("{0:0000000.}", Convert.ToDouble(ma_aoszCampos[0], doubleFormatProvider) * 10000);
                            oszVA = String.Format("{0:0000000.}", Convert.ToDouble(ma_aoszCampos[1], doubleFormatProvider) * 10000);
                        }
                        else
                                                            if (oszIdentificador == "SD")
                        {
                            oszDI = String.Format("{0:0000000.}", Convert.ToDouble(ma_aoszCampos[0], doubleFormatProvider) * 10000);
                            oszVA = String.Format("{0:0000000.}", Convert.ToDouble(ma_aoszCampos[1], doubleFormatProvider) * 10000);
                            // SD also sets oszAHe from the third field scaled by 1000 and
                            // right-aligned to at least four characters, so "1.6" becomes "1600".
                            oszAHe = String.Format("{0,4:0.}", Convert.ToDouble(ma_aoszCampos[2], doubleFormatProvider) * 1000);
                        }
                        else
                                                                if (oszIdentificador == "OFFSET")
                        {
                            string oszDeltaAH = ma_aoszCampos[0];
                            string oszDeltaAV = ma_aoszCampos[1];
                            string oszDeltaDI = ma_aoszCampos[2];
                        }
                        else
                                                                    if (oszIdentificador == "PTL_OFF")
                        {
                            string oszDeltaAH = ma_aoszCampos[0];
                            string oszDeltaAV = ma_aoszCampos[1];
                            string oszDeltaHS = ma_aoszCampos[2];
                        }
                        else
                                                                        if (oszIdentificador == "MLM")
                        {
                            string oszMed1 = ma_aoszCampos[0];// 	Medição 1
                            string oszMed2 = ma_aoszCampos[1];//     Medição 2
                            string oszMed3 = ma_aoszCampos[2];//     Medição 3
                            string oszDesvio = ma_aoszCampos[3];//     Variância da medição
                            string oszDesvioPadrao = ma_aoszCampos[4];//     Desvio padrão macro 	        
                        }
                        else
                                                                            if (oszIdentificador == "RES_OBS")
                        {
                            // RES_OBS overwrites oszPV and oszAV without marking a measurement
                            // pending, so these values only reach output through a measurement
                            // that is already pending.
                            oszPV = ma_aoszCampos[0];
                            oszAV = String.Format("{0:0.}", Convert.ToDouble(ma_aoszCampos[1], doubleFormatProvider) * 1000);
                            string oszIdentificadorTipoResultado = ma_aoszCampos[2];//     Identificador do tipo de resultado. 	        
                        }
                        else 
                            if (oszIdentificador == "JOB" || oszIdentificador == "NAME" || oszIdentificador == "INST" ||
                            oszIdentificador == "DATE" || oszIdentificador == "WINTS" || oszIdentificador == "NOTE" ||
                            oszIdentificador == "SCALE" || oszIdentificador == "ATMOS" || oszIdentificador == "NTS350R")
                        {
                        }
                        else
                        {
                            string oszMensagem = string.Format(CommunicationStringTable.ControlWordNotDefined + "{0}", oszIdentificador);
                            SysaNix.CPUserMessage.Show(oszMensagem, MessageType.Message);
                        }
                    }
                    // Cleared after every terminator, including empty records, so the next record
                    // starts fresh.
                    ma_oszLinha = "";
                }
                else
                    if (cCaracter == '\n')
                    ; // Passa
                else
                    ma_oszLinha += cCaracter;
            }

            // The input buffer is replaced even when nothing was written. bExistemDados becomes
            // true only when a measurement is flushed, so input without any BS, FS or SS record
            // ends with an empty buffer, a message chosen by dataType and a false result.
            ma_oszBuffer = new System.Text.StringBuilder();
            if (bExistemDados)
            {
                for (int i = 0; i < aDados.Count; i++)
                {
                    string oszLinha = aDados[i];
                    ma_oszBuffer.Append(oszLinha);
                }
            }
            else
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                if (dataType == ReceivingDataType.FIELDBOOK)
                    SysaNix.CPUserMessage.Show(CommunicationStringTable.IDS_NAO_MEDICOES, MessageType.Message);
                else
                    SysaNix.CPUserMessage.Show(CommunicationStringTable.IDS_NAO_COORDENADAS, MessageType.Message);
                return false;
            }

            // FormataDadosPsion works on the rebuilt buffer; the cursor is reset afterwards, as it
            // is on the empty-data return.
            this.FormataDadosPsion();

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            return true;
        }

        /// <summary>
        /// GTS600 jobs read their header values exactly as GTS7 jobs do, by handing every reference
        /// straight to GetGTS7JobData.
        /// </summary>
        private void GetGTS600JobData(ref string jobName, ref string operatorName, ref DateTime date, ref TortaTix.Surveying.EquipmentType equipmentType, ref string equipSerial, ref string tachSerial, ref AngularUnit angleUnit)
        {
            GetGTS7JobData(ref jobName, ref operatorName, ref date, ref equipmentType, ref equipSerial, ref tachSerial, ref angleUnit);
        }

        //**************************************************************************
        private bool FormataCoordenadasGts600()
        {
            string oszCodigo = "";
            string oszCoordEste, oszCoordNorte, oszCoordAlt;
            oszCoordEste = oszCoordNorte = oszCoordAlt = null;
            string oszData = null;
            string oszPV = null;
            string oszObra = null;
            List<string> aDados = new List<string>();
            string ma_oszLinha = "";
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            oszObra = this.editJob.Text;
            oszData = this.calendarDate.Value.ToString("dd.MM.yyyy");

            // The header entry is a 0x05 character followed by "@#", the job name, the date and
            // fixed separators. Unlike the coordinate entries, it has no line terminator of its
            // own.
            string oszStation = "";
            oszStation += (char)0x05;
            oszStation += "@";
            oszStation += "#";
            oszStation += oszObra;
            oszStation += "|";
            oszStation += "|";
            oszStation += oszData;
            oszStation += "||";
            oszStation += "||S|";
            aDados.Add(oszStation);
            bool bTemMedicao = false;
            // Records end at '\r' and 0x0A characters are skipped; unlike the measurement path, no
            // other control character is filtered.
            for (int i = 0; i < ma_oszBuffer.Length; i++)
            {
                char cCaracter = ma_oszBuffer[i];
                if (cCaracter == '\r')
                {
                    ma_oszLinha = ma_oszLinha.Trim();
                    // Each record must hold at least four commas: the point name comes before the
                    // first, three numbers follow, and the code comes after the fourth and may be
                    // empty. For "P1,100.5,200.25,10.1,TREE" this gives point "P1", oszCoordEste
                    // "1005000", oszCoordNorte "2002500", oszCoordAlt "10100" and code "TREE".
                    // With fewer commas a Substring call receives a negative argument and throws.
                    int iPrimeiraVirgula = -1, iSegundaVirgula = -1;
                    iPrimeiraVirgula = ma_oszLinha.IndexOf(',', 0);
                    oszPV = ma_oszLinha.Substring(0, iPrimeiraVirgula);
                    oszPV = oszPV.Trim();

                    for (int j = 0; j < 3; j++)
                    {
                        // Each pass reads the text between the previous comma and the next one.
                        // The first two values are scaled by 10000 and the third by 1000, and the
                        // start then moves to the comma just found.
                        iSegundaVirgula = ma_oszLinha.IndexOf(',', iPrimeiraVirgula + 1);
                        string oszValor = ma_oszLinha.Substring(iPrimeiraVirgula + 1,
                                                                iSegundaVirgula - iPrimeiraVirgula - 1);
                        oszValor = oszValor.Trim();
                        if (j == 0)
                            oszCoordEste = String.Format("{0,4:0.}",
                                                         Convert.ToDouble(oszValor, doubleFormatProvider) * 10000.0);
                        else if (j == 1)
                            oszCoordNorte = String.Format("{0,4:0.}",
                                                          Convert.ToDouble(oszValor, doubleFormatProvider) * 10000.0);
                        else
                            oszCoordAlt = String.Format("{0,3:0.}",
                                                        Convert.ToDouble(oszValor, doubleFormatProvider) * 1000.0);
                        iPrimeiraVirgula = iSegundaVirgula;
                    }
                    // iLength counts the characters after the fourth comma, so the code is the
                    // record's tail; in the example above that is the four characters of "TREE".
                    int iLength = ma_oszLinha.Length - iSegundaVirgula - 1;
                    // no caso de coordenadas, pode ser que o id do alvo seja opcional
                    oszCodigo = ma_oszLinha.Substring(ma_oszLinha.Length - iLength, iLength);
                    oszCodigo = oszCodigo.Trim();
                    oszStation = "&";
                    oszStation += oszPV;
                    oszStation += "|";
                    oszStation += oszCodigo;
                    oszStation += "|";

                    // North is written before east, the reverse of their order in the record,
                    // giving "&P1|TREE|2002500|1005000|10100|" plus CRLF for the example above.
                    oszStation += oszCoordNorte;
                    oszStation += "|";
                    oszStation += oszCoordEste;
                    oszStation += "|";
                    oszStation += oszCoordAlt;
                    oszStation += "|";
                    oszStation += '\r';
                    oszStation += '\n';
                    aDados.Add(oszStation);
                    bTemMedicao = true;
                    ma_oszLinha = "";
                }
                else
                    if (cCaracter != 0x0A)
                    ma_oszLinha += cCaracter;
            }

            // As in the measurement path, the buffer is emptied first and refilled only when at
            // least one record was converted; otherwise a message chosen by dataType is shown and
            // false is returned.
            ma_oszBuffer = new System.Text.StringBuilder();
            if (bTemMedicao)
            {
                for (int i = 0; i < aDados.Count; i++)
                {
                    string oszLinha = aDados[i];
                    ma_oszBuffer.Append(oszLinha);
                }
            }
            else
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                if (dataType == ReceivingDataType.FIELDBOOK)
                    SysaNix.CPUserMessage.Show(CommunicationStringTable.IDS_NAO_MEDICOES, MessageType.Message);
                else
                    SysaNix.CPUserMessage.Show(CommunicationStringTable.IDS_NAO_COORDENADAS, MessageType.Message);
                return false;
            }

            this.FormataDadosPsion();

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            return true;
        }
        #endregion Gts600

        #region Leica Txt

        private bool FormataLeicaTxt(string oszArquivo)
        {
            string oszOperador, oszEquipamento, oszObra;
            DateTime date = System.DateTime.Now;
            // The file is looked up under SurveyPath with a backslash separator; only the file
            // name comes from the caller.
            string oszArqMedicao = AppCfg.Instance.SurveyPath + "\\" + oszArquivo;

            // Dados do Cabecalho
            if (dataType == ReceivingDataType.FIELDBOOK)
            {
                oszOperador = this.editOperator.Text;
                oszEquipamento = this.comboBoxEquipment.Text;
                oszObra = this.editJob.Text;
                DateTime dataLida = this.calendarDate.Value;
                date = this.calendarDate.Value;
            }
            else
            {
                oszObra = "SurveyJob";
                oszOperador = "TG3D";
                date = new DateTime(2012, 1, 1);
                oszEquipamento = "001";
            }
            // Reset so ReadLineOfText starts at the beginning of the content;
            // RecolheLeiturasStationCadLeicaTxt moves the same cursor while stations are read.
            textFilePos = 0;
            List<string> aDados = new List<string>();
            // The unit letter follows the application setting: "C" for Grade and "S" for anything
            // else.
            string oszUnidadeMedida = AppCfg.Instance.AppSettings.AngularUnits == AngularUnit.Grade ? "C" : "S";

            // The header date has no zero padding for the day or month and keeps only the last two
            // digits of the year.
            string szAno = date.Year.ToString().Substring(2, 2);
            string szData = string.Format("{0}.{1}.{2}", date.Day, date.Month, szAno);
            AdicionaObra(ref aDados, oszObra, oszOperador, szData, oszEquipamento, oszUnidadeMedida);
            // AdicionaPrecisaoLinear and AdicionaDecimoSegundo add their entries right after the
            // header, ahead of every station.
            AdicionaPrecisaoLinear(ref aDados, 4);
            AdicionaDecimoSegundo(ref aDados);
            bool bExistemPVs = false;

            //     Faz a leitura dos dados do arquivo de texto (CadLeica)
            try
            {
                // Constructing the StreamReader throws FileNotFoundException for a missing file,
                // which the matching catch below reports; the lines themselves come from
                // LeicaTextFileContent.
                using (StreamReader SLeituraDados = new StreamReader(oszArqMedicao))
                {
                    string szTextFromFile;
                    // If ReadFileContent fails, the method returns false at once and leaves
                    // ma_oszBuffer unchanged.
                    if (!ReadFileContent(oszArqMedicao, ref LeicaTextFileContent))
                        return false;

                    szTextFromFile = "";
                    while ((szTextFromFile = ReadLineOfText()) != null)
                    {
                        szTextFromFile.Trim();
                        // At the top level, separator lines starting with "===" and end markers
                        // are skipped; while searching for the backsight, the same lines abandon
                        // the station instead.
                        if (szTextFromFile.IndexOf("===") == 0
                            || szTextFromFile.IndexOf("END OF FILE") != -1)
                            continue;

                        #region Coleta dados da Station
                        // A station header is used only when a "Backsight :" line follows it
                        // before any "===" or "END OF FILE" line. Readings are gathered starting
                        // after that backsight line.
                        if (szTextFromFile.IndexOf("Station   :") != -1)
                        {
                            string oszLinhaStation = szTextFromFile;
                            string oszLinhaBackSight = "";

                            // Procura BackSight e Termina 
                            bool bEOF = false;
                            while ((szTextFromFile = ReadLineOfText()) != null)
                            {
                                szTextFromFile.Trim();
                                if (szTextFromFile.IndexOf("===") == 0 || szTextFromFile.IndexOf("END OF FILE") != -1)
                                {
                                    bEOF = true;
                                    break;
                                }
                                if (szTextFromFile.IndexOf("Backsight :") != -1)
                                {
                                    // Coleta PV de re
                                    oszLinhaBackSight = szTextFromFile;
                                    break;
                                }
                            }
                            // RecolheLeiturasStationCadLeicaTxt rewinds textFilePos to just after
                            // the last reading it kept, so the outer loop re-reads the line that
                            // ended the block and can start the next station from it.
                            if (!bEOF)
                            {
                                List<string> aoszLeiturasStation = new List<string>();
                                RecolheLeiturasStationCadLeicaTxt(ref aoszLeiturasStation);
                                // A station without readings is skipped entirely; the method's
                                // result is true only if at least one station had readings.
                                if (aoszLeiturasStation.Count > 0)
                                {
                                    bExistemPVs = true;
                                    if (dataType == ReceivingDataType.FIELDBOOK)
                                        FormataStationMedicao(ref aDados, oszLinhaStation, oszLinhaBackSight, ref aoszLeiturasStation);
                                    else
                                        FormataStationCoordenadas(ref aDados, oszLinhaStation, oszLinhaBackSight, ref aoszLeiturasStation);
                                }
                            }
                        }
                        #endregion
                    }
                    
                    // The buffer is rebuilt and FormataDadosPsion called whenever the file was
                    // read, even if no station had readings; in that case only the header entries
                    // remain.
                    ma_oszBuffer = new System.Text.StringBuilder();
                    for (int i = 0; i < aDados.Count; i++)
                    {
                        string oszLinha = aDados[i];
                        ma_oszBuffer.Append(oszLinha);
                    }
                    this.FormataDadosPsion();
                }
            }
            catch (System.IO.FileNotFoundException)
            {
                SysaNix.CPUserMessage.Show(String.Format(CommunicationStringTable.FileNotFound, oszArqMedicao), MessageType.Message);
            }
            catch (System.IO.FileLoadException)
            {
                SysaNix.CPUserMessage.Show(String.Format(CommunicationStringTable.FileOpenError, oszArqMedicao), MessageType.Message);
            }
            catch (System.OutOfMemoryException)
            {
                SysaNix.CPUserMessage.Show(SurveyStringTable.InsufficientMemory + "-FormataLeicaTxt", MessageType.Message);
            }
            catch (Exception exp)
            {
                SysaNix.CPUserMessage.Show(exp.Message + " FormataLeicaTxt", MessageType.Message);
            }
            return bExistemPVs;
        }

        private void RecolheLeiturasStationCadLeicaTxt(ref List<string> aoszLeiturasStation)
        {
            // Salva Posicao
            int iPos = textFilePos;
            // iPos starts at the position after the backsight line and advances only when a
            // reading is kept. Once the cursor is restored, skipped header lines and the line that
            // ended the block are therefore read again by the caller.
            string szLinha = "";
            bool bFaceDuplaInvertida = false;
            while ((szLinha = ReadLineOfText()) != null)
            {
                szLinha.Trim();
                if (szLinha.Length == 0)
                    continue;
                // Column header lines containing "Point ID" or "Date :" are skipped; a line
                // starting with "===" or another station header ends the block.
                if (szLinha.IndexOf("Point ID") != -1 || szLinha.IndexOf("Date :") != -1)
                    continue;
                if (szLinha.IndexOf("===") == 0 || szLinha.IndexOf("Station   :") != -1)
                    break;
                aoszLeiturasStation.Add(szLinha);
                // Once any reading has the reversed face, bFaceDuplaInvertida stays true and
                // enables the search for reversed partners of direct readings below.
                if (!bFaceDuplaInvertida)
                    bFaceDuplaInvertida = (LeFaceCodeLeicaTxt(szLinha) == Leica_Face.FACE_INVERTIDA);
                // Atualiza Posicao
                iPos = textFilePos;
            }

            // Reorders readings so each direct reading is immediately followed by its reversed
            // partner, which the station formatters then treat as a pair. For [A reversed, B
            // direct, A direct], index 0 finds the direct A at index 2 and moves it to index 0,
            // giving [A direct, A reversed, B direct], and i skips past the pair. When the station
            // has no reversed reading, direct readings stay where they are.
            for (int i = 0; i < aoszLeiturasStation.Count; i++)
            {
                Leica_Face nFace = LeFaceCodeLeicaTxt(aoszLeiturasStation[i]);
                string oszId = LePointIDLeicaTxt(aoszLeiturasStation[i]);
                if (nFace == Leica_Face.FACE_INVERTIDA)
                {
                    int iIdx = BuscaDireta(aoszLeiturasStation, i, oszId);
                    if (iIdx != -1)
                    {
                        MoveLinha(aoszLeiturasStation, i, iIdx);
                        i++;
                    }
                }
                else if (nFace == Leica_Face.FACE_DIRETA)
                {
                    if (bFaceDuplaInvertida)
                    {
                        int iIdx = BuscaInvertida(aoszLeiturasStation, i, oszId);
                        if (iIdx != -1)
                        {
                            MoveLinha(aoszLeiturasStation, i + 1, iIdx);
                            i++;
                        }
                    }
                }
            }

            // Restaura 
            textFilePos = iPos;
        }

        // Nova de linha ou fim de arquivo
        private string ReadLineOfText()
        {
            // Returns null once the cursor reaches the end; otherwise it returns the next line
            // including its terminator and moves textFilePos past it.
            if (textFilePos >= LeicaTextFileContent.Length)
                return null;
            int i = -1;
            System.Text.StringBuilder szLinha = new System.Text.StringBuilder();
            char c = '\x0';
            i = textFilePos;
            for (; i < LeicaTextFileContent.Length; ++i)
            {
                c = LeicaTextFileContent[i];
                szLinha.Append(c);
                // CRLF is kept as is, a lone '\r' is returned with a '\n' appended, and a lone
                // '\n' ends the line unchanged. For "AB\r\nC" the first call returns "AB\r\n" and
                // leaves the cursor at 4, and the second returns "C" without a terminator.
                if (c == '\r')
                {
                    if (i + 1 < LeicaTextFileContent.Length && LeicaTextFileContent[i + 1] == '\n')
                        continue;
                    szLinha.Append('\n');
                    break;
                }
                else if (c == '\n')
                    break;
            }
            // When the content ends without a terminator, i equals the length, so the cursor goes
            // one past the end and the next call returns null.
            textFilePos = i + 1;
            return szLinha.ToString();
        }

        // dados medição linha de station

        private void FormataStationMedicao(ref List<string> aArquivo, string oszLinhaStation, string oszLinhaBackSight, ref List<string> aoszLeiturasStation)
        {
            string oszMedicaoStation, oszMedicaoRe;
            string oszAlturaInstrumento = "";
            string oszCodigo = "";

            double dAH_RE = 0.0;
            double dHI = -1.0;
            /* Coleta  PV de estacao	    */
            string[] oszCamposStation = oszLinhaStation.Split('\t');
            // Fields are tab-separated. The name comes from field 0 of each line through
            // PegaValor, the station's field 4 gives dHI and the backsight's field 5 gives dAH_RE.
            oszMedicaoStation = PegaValor(oszCamposStation[0]);
            /* Coleta PV de re */
            string[] oszCamposRe = oszLinhaBackSight.Split('\t');
            oszMedicaoRe = PegaValor(oszCamposRe[0]);

            double dTemp1 = ConverteDouble(oszCamposStation[1]);
            double dTemp2 = ConverteDouble(oszCamposStation[2]);
            double dTemp3 = ConverteDouble(oszCamposStation[3]);
            dHI = ConverteDouble(oszCamposStation[4]);

            double dTemp4 = ConverteDouble(oszCamposRe[1]);
            double dTemp5 = ConverteDouble(oszCamposRe[2]);
            double dTemp6 = ConverteDouble(oszCamposRe[3]);
            dAH_RE = ConverteDouble(oszCamposRe[5]);

            // dAH_RE is scaled by 100000 and padded to eight digits, so 123.4567 gives "12345670";
            // dHI is scaled by 1000, so 1.6 gives "1600".
            oszAlturaInstrumento = String.Format("{0:00000000.}", dAH_RE * 100000.0);
            string oszAltAlvo = String.Format("{0:0.}", dHI * 1000);
            AdicionaEstacao(ref aArquivo, ref oszMedicaoStation, ref oszCodigo, ref oszAltAlvo, false);

            string oszMedicaoRE_PV = "", oszMedicaoRE_AH = "", oszMedicaoRE_AV = "", oszMedicaoRE_DIST = "", oszMedicaoRE_Code = "";
            string oszMedicaoRE_Pesagem = "", oszMedicaoRE_HI = "", oszMedicaoRE_PPM = "";

            string oszCT_Sentido = "", oszMedicaoRE_PV_DESV = "", oszMedicaoRE_Code_DESV = "";
            string oszMedicaoRE_DIST_COR = "", oszMedicaoRE_AH_GRD = "", oszMedicaoRE_AV_GRD = "";
            string oszMedicaoRE_HS = "", oszMedicaoRE_DIST_DESV = "", oszMedicaoRE_AH_DEG_DESV = "";
            string oszMedicaoRE_AV_DEG_DESV = "", oszMedicaoRE_AH_GRD_DESV = "";
            string oszMedicaoRE_AV_GRD_DESV = "", oszMedicaoRE_HE = "";
            Leica_Face nFaceAnterior = Leica_Face.FACE_DIRETA, nFaceAtual = Leica_Face.FACE_DIRETA;

            string szLinha;
            int iLinhas = aoszLeiturasStation.Count;
            // Procura última posição dos dados de station
            bool bIgnoraUltimaLinha = false;

            string oszFaceMedicao = "R";
            string oszMedicaoRE_TEMP = oszMedicaoRe;
            // The backsight entry is written first with direction "R", carrying
            // oszAlturaInstrumento in the slot that readings fill with oszMedicaoRE_AH_GRD.
            // oszMedicaoRe is passed by reference, so it is saved and restored, because the loop
            // compares every reading's point name with it.
            AdicionaPVLeica(ref aArquivo, ref oszFaceMedicao, ref oszMedicaoRe, ref oszMedicaoRE_Code, ref oszMedicaoRE_HI, ref oszMedicaoRE_HS,
                            ref oszMedicaoRE_AH, ref oszMedicaoRE_Pesagem, ref oszMedicaoRE_AV, ref oszAlturaInstrumento, ref oszMedicaoRE_AV_GRD,
                            ref oszMedicaoRE_DIST, ref oszMedicaoRE_DIST_COR, true);
            oszMedicaoRe = oszMedicaoRE_TEMP;
            // This is the index of that backsight entry. It is removed after the loop when a
            // reading targets the backsight point, so the backsight then appears only as the
            // measured reading.
            int nLastStationData = aArquivo.Count - 1;
            for (int i = 0; i < iLinhas; i++)
            {
                szLinha = aoszLeiturasStation[i];
                // Temperature lines update ma_dTemp and ma_dPressao from their first two fields
                // and produce no entry.
                if (szLinha.IndexOf("Temp °C :") != -1)
                {
                    string[] aDados = szLinha.Split('\t');
                    ma_dTemp = ConverteDouble(aDados[0]);
                    ma_dPressao = ConverteDouble(aDados[1]);
                    continue;
                }
                ParseLinhaLeicaTxt(szLinha, ref nFaceAtual, ref oszMedicaoRE_Code, ref oszMedicaoRE_PV,
                                     ref oszMedicaoRE_AH, ref oszMedicaoRE_AV, ref oszMedicaoRE_DIST,
                                     ref oszMedicaoRE_HS, ref oszMedicaoRE_PPM);

                // The direction letter is "R" when the reading targets the backsight point;
                // otherwise it is "V" for code "1", "A" for code "2" and "I" for any other code.
                string oszMedicaoRE_CT_Sentido = "I";
                if (oszMedicaoRE_PV == oszMedicaoRe)
                {
                    oszMedicaoRE_CT_Sentido = "R";
                    bIgnoraUltimaLinha = true;
                }
                else
                    if (oszMedicaoRE_Code == "1")
                    oszMedicaoRE_CT_Sentido = "V";
                else
                        if (oszMedicaoRE_Code == "2")
                    oszMedicaoRE_CT_Sentido = "A";

                oszCT_Sentido = oszMedicaoRE_CT_Sentido;
                bool bProcessaUnicaLinha = false;
                // A direct reading followed by a reversed one is written as a pair: the direct
                // entry gets the mean of both distances and the reversed entry keeps its own.
                // Distances "12345" and "12355" become 1.2345 and 1.2355, whose average 1.235 is
                // written back as "12350". The extra i++ consumes the reversed line.
                if ((i + 1) < iLinhas)
                {
                    szLinha = aoszLeiturasStation[i + 1];
                    nFaceAnterior = LeFaceCodeLeicaTxt(aoszLeiturasStation[i + 1]);
                    if (nFaceAtual == Leica_Face.FACE_DIRETA && nFaceAnterior == Leica_Face.FACE_INVERTIDA)
                    {
                        ParseLinhaLeicaTxt(szLinha, ref nFaceAtual, ref oszMedicaoRE_Code_DESV, ref oszMedicaoRE_PV_DESV,
                                             ref oszMedicaoRE_AH_DEG_DESV, ref oszMedicaoRE_AV_DEG_DESV, ref oszMedicaoRE_DIST_DESV,
                                             ref oszMedicaoRE_HE, ref oszMedicaoRE_PPM);
                        double d1 = Convert.ToDouble(oszMedicaoRE_DIST, doubleFormatProvider) / 10000.0;
                        double d2 = Convert.ToDouble(oszMedicaoRE_DIST_DESV, doubleFormatProvider) / 10000.0;
                        double dAux = (d1 + d2) / 2.0;
                        oszMedicaoRE_DIST = string.Format("{0,5:0.}", dAux * 10000.0);
                        AdicionaPVLeica(ref aArquivo, ref oszCT_Sentido, ref oszMedicaoRE_PV, ref oszMedicaoRE_Code, ref oszMedicaoRE_HI,
                                          ref oszMedicaoRE_HS, ref oszMedicaoRE_AH, ref oszMedicaoRE_Pesagem, ref oszMedicaoRE_AV,
                                          ref oszMedicaoRE_AH_GRD, ref oszMedicaoRE_AV_GRD, ref oszMedicaoRE_DIST, ref oszMedicaoRE_DIST_COR, true);

                        oszCT_Sentido = oszMedicaoRE_CT_Sentido;
                        oszMedicaoRE_AH_GRD_DESV = oszMedicaoRE_AH_DEG_DESV;
                        oszMedicaoRE_AV_GRD_DESV = oszMedicaoRE_AV_DEG_DESV;
                        AdicionaPVLeica(ref aArquivo, ref oszCT_Sentido, ref oszMedicaoRE_PV_DESV, ref oszMedicaoRE_Code_DESV, ref oszMedicaoRE_HI, 
                                          ref oszMedicaoRE_HE, ref oszMedicaoRE_AH_DEG_DESV, ref oszMedicaoRE_Pesagem, ref oszMedicaoRE_AV_DEG_DESV, 
                                          ref oszMedicaoRE_AH_GRD_DESV, ref oszMedicaoRE_AV_GRD_DESV, ref oszMedicaoRE_DIST_DESV, ref oszMedicaoRE_DIST_COR, true);
                        bProcessaUnicaLinha = true;
                        i++;
                    }
                }
                // Any other reading, including a reversed reading with no direct reading just
                // before it, is written alone.
                if (!bProcessaUnicaLinha)
                {
                    AdicionaPVLeica(ref aArquivo, ref oszCT_Sentido, ref oszMedicaoRE_PV, ref oszMedicaoRE_Code, ref oszMedicaoRE_HI,
                                      ref oszMedicaoRE_HS, ref oszMedicaoRE_AH, ref oszMedicaoRE_Pesagem, ref oszMedicaoRE_AV,
                                      ref oszMedicaoRE_AH_GRD, ref oszMedicaoRE_AV_GRD, ref oszMedicaoRE_DIST, ref oszMedicaoRE_DIST_COR,
                                      true);
                }
            }

            if (bIgnoraUltimaLinha)
                aArquivo.RemoveAt(nLastStationData);
        }

        private void FormataStationCoordenadas(ref List<string> aArquivo, string oszLinhaStation, string oszLinhaBackSight, ref List<string> aoszLeiturasStation)
        {
            /* Coleta  PV de estacao	    */
            string[] oszCamposStation = oszLinhaStation.Split('\t');
            // Station and backsight become points with empty codes, taking fields 1, 2 and 3 of
            // their lines as north, east and altitude.
            string oszMedicaoStation = PegaValor(oszCamposStation[0]);
            /* Coleta PV de re */
            string[] oszCamposRe = oszLinhaBackSight.Split('\t');
            string oszMedicaoRe = PegaValor(oszCamposRe[0]);

            double dAlt, dNorte, dEste;
            dNorte = ConverteDouble(oszCamposStation[1]);
            dEste = ConverteDouble(oszCamposStation[2]);
            dAlt = ConverteDouble(oszCamposStation[3]);
            AdicionaPonto(ref aArquivo, oszMedicaoStation, "", dNorte, dEste, dAlt);

            double dAlt_RE, dNorte_RE, dEste_RE;
            dNorte_RE = ConverteDouble(oszCamposRe[1]);
            dEste_RE = ConverteDouble(oszCamposRe[2]);
            dAlt_RE = ConverteDouble(oszCamposRe[3]);
            AdicionaPonto(ref aArquivo, oszMedicaoRe, "", dNorte_RE, dEste_RE, dAlt_RE);

            string szLinha;
            Leica_Face nFaceAtual = Leica_Face.FACE_DIRETA, nFaceAnterior = Leica_Face.FACE_DIRETA;
            int iLinhasDados = aoszLeiturasStation.Count;
            string szCodigoAlvo = "";
            string szPV = "";
            double dTemp1 = 0.0, dTemp2 = 0.0, dTemp3 = 0.0;
            for (int i = 0; i < iLinhasDados; i++)
            {
                szLinha = aoszLeiturasStation[i];
                // Temperature lines are skipped here; coordinates come from fields 9 to 11 of each
                // reading.
                if (szLinha.IndexOf("Temp °C :") != -1)
                    continue;
                ParseLinhaCoordenadasLeicaTxt(szLinha, ref nFaceAtual, ref szPV, ref dNorte, ref dEste, ref dAlt);
                bool bProcessaUnicaLinha = false;
                if ((i + 1) < iLinhasDados)
                {
                    szLinha = aoszLeiturasStation[i + 1];
                    nFaceAnterior = LeFaceCodeLeicaTxt(aoszLeiturasStation[i + 1]);
                    // A direct reading followed by a reversed one becomes a single point named
                    // after the direct reading, with each coordinate averaged by CalculaMedia; i++
                    // consumes the reversed line.
                    if (nFaceAtual == Leica_Face.FACE_DIRETA && nFaceAnterior == Leica_Face.FACE_INVERTIDA)
                    {
                        ParseLinhaCoordenadasLeicaTxt(szLinha, ref nFaceAtual, ref szCodigoAlvo, ref dTemp1, ref dTemp2, ref dTemp3);
                        double dF1Norte = CalculaMedia(dNorte, dTemp1);
                        double dF1Este = CalculaMedia(dEste, dTemp2);
                        double dF1Alt = CalculaMedia(dAlt, dTemp3);
                        AdicionaPonto(ref aArquivo, szPV, "", dF1Norte, dF1Este, dF1Alt);
                        bProcessaUnicaLinha = true;
                        i++;
                    }
                }
                if (!bProcessaUnicaLinha)
                {
                    AdicionaPonto(ref aArquivo, szPV, "", dNorte, dEste, dAlt);
                }
            }
        }
        // Arquivo Texto - metodo auxiliar
        private Leica_Face LeFaceCodeLeicaTxt(string oszLinha)
        {
            // An empty line or an empty face field counts as FACE_DIRETA. Otherwise field 1 is
            // converted to an integer and cast, so the line needs a tab and a numeric face field.
            string[] aszCampos = null;
            if(oszLinha.Length > 0)
            {
                aszCampos = oszLinha.Split('\t');
                string oszFace = aszCampos[1];
                oszFace.Trim();
                if (oszFace.Length > 0)
                    return (Leica_Face)Convert.ToInt32(oszFace);
            }
            return Leica_Face.FACE_DIRETA;
        }

        private string LePointIDLeicaTxt(string oszLinha)
        {
            // Field 0 of the tab-separated line is the point ID; an empty line yields an empty ID.
            string[] aszCampos = null;
            if (oszLinha.Length > 0)
            {
                aszCampos = oszLinha.Split('\t');
                string oszID = aszCampos[0];
                oszID.Trim();
                return oszID;
            }
            return "";
        }
        /// <summary>
        /// Looks only at the first later line with the same ID: its index is returned if it is a
        /// direct reading, and -1 is returned otherwise or when no later line matches.
        /// </summary>
        private int BuscaDireta(List<string> aoszLinhasStation, int idxInicial, string oszId)
        {
            int iPosReturn = -1;
            for (int i = idxInicial + 1; i < aoszLinhasStation.Count; ++i)
            {
                string szIDPontoAtual = LePointIDLeicaTxt(aoszLinhasStation[i]);
                if (szIDPontoAtual == oszId)
                {
                    if (LeFaceCodeLeicaTxt(aoszLinhasStation[i]) != Leica_Face.FACE_DIRETA)
                        break;
                    iPosReturn = i;
                    break;
                }

            }
            return iPosReturn;
        }

        /// <summary>
        /// Mirrors BuscaDireta: the first later line with the same ID counts only if it is a
        /// reversed reading.
        /// </summary>
        private int BuscaInvertida(List<string> aoszLinhasStation, int idxInicial, string oszId)
        {
            int iPosReturn = -1;
            for (int i = idxInicial + 1; i < aoszLinhasStation.Count; ++i)
            {
                string szIDPontoAtual = LePointIDLeicaTxt(aoszLinhasStation[i]);
                if (szIDPontoAtual == oszId)
                {
                    if (LeFaceCodeLeicaTxt(aoszLinhasStation[i]) != Leica_Face.FACE_INVERTIDA)
                        break;
                    iPosReturn = i;
                    break;
                }

            }
            return iPosReturn;
        }

        /// <summary>
        /// Removes the line at idxF2 and inserts it at idxF1. Callers pass an idxF2 greater than
        /// idxF1, so the lines in between shift down by one; moving index 3 to index 1 in [a,b,c,d]
        /// gives [a,d,b,c].
        /// </summary>
        private void MoveLinha(List<string> aoszLinhasStation, int idxF1, int idxF2)
        {
            if (idxF2 == idxF1)
                return;
            string oszLinha = aoszLinhasStation[idxF2];
            aoszLinhasStation.RemoveAt(idxF2);
            aoszLinhasStation.Insert(idxF1, oszLinha);
        }

        private void ParseLinhaLeicaTxt(string oszLinha, ref Leica_Face nFace, ref string oszCodigo, ref string oszPV, 
                                    ref string oszAH, ref string oszAV, ref string oszDI, ref string oszHS, ref string oszPPM)
        {
            // Field layout: 0 is the point, 1 the face and 2 the code. Fields 3 and 4 are scaled
            // by 100000 and padded to eight digits, field 5 is scaled by 10000 and right-aligned
            // to five characters, field 7 is scaled by 1000 and field 6 is copied unchanged. For
            // example, field 3 "45.12345" becomes "04512345" and field 5 "12.345" becomes
            // "123450".
            string[] aDados = oszLinha.Split('\t');
            string oszFace = aDados[1]; oszFace.Trim();
            nFace = (Leica_Face)Convert.ToInt32(oszFace);
            oszCodigo = aDados[2]; oszCodigo.Trim();
            oszPV = aDados[0]; oszPV.Trim();
            oszAH = aDados[3]; oszAH.Trim();
            oszAH = string.Format("{0:00000000.}", Convert.ToDouble(oszAH, doubleFormatProvider) * 100000.0);
            oszAV = aDados[4]; oszAV.Trim();
            oszAV = string.Format("{0:00000000.}", Convert.ToDouble(oszAV, doubleFormatProvider) * 100000.0);
            oszDI = aDados[5]; oszDI.Trim();
            oszDI = string.Format("{0,5:0.}", Convert.ToDouble(oszDI, doubleFormatProvider) * 10000.0);
            oszHS = aDados[7]; oszHS.Trim();
            oszHS = string.Format("{0,5:0.}", Convert.ToDouble(oszHS, doubleFormatProvider) * 1000.0);
            oszPPM = aDados[6]; oszPPM.Trim();
        }

        private void ParseLinhaCoordenadasLeicaTxt(string oszLinha, ref Leica_Face nFace, ref string oszPV, ref double dNorte, ref double dEste, ref double dAlt)
        {
            // PositiveInfinity marks a coordinate whose field IsNumeric rejects, so CalculaMedia
            // can ignore it.
            dNorte = dEste = dAlt = double.PositiveInfinity;
            string[] aDados = oszLinha.Split('\t');
            string oszFace = aDados[1]; oszFace.Trim();
            nFace = (Leica_Face)Convert.ToInt32(oszFace);
            oszPV = aDados[0]; oszPV.Trim();
            string oszNorte = aDados[9]; oszNorte.Trim();
            if (SysaNix.CPUtils.IsNumeric(oszNorte, "."))
                dNorte = Convert.ToDouble(oszNorte, doubleFormatProvider);
            string oszEste = aDados[10]; oszEste.Trim();
            if (SysaNix.CPUtils.IsNumeric(oszEste, "."))
                dEste = Convert.ToDouble(oszEste, doubleFormatProvider);
            string oszAlt = aDados[11]; oszAlt.Trim();
            if (SysaNix.CPUtils.IsNumeric(oszAlt, "."))
                dAlt = Convert.ToDouble(oszAlt, doubleFormatProvider);
        }
        
        /// <summary>
        /// Averages two coordinates, ignoring one that is PositiveInfinity: (100.0, 100.4) gives
        /// 100.2, (100.0, PositiveInfinity) gives 100.0, and two missing values give
        /// PositiveInfinity.
        /// </summary>
        private double CalculaMedia(double d1, double d2)
        {
            if (d1 != double.PositiveInfinity && d2 != double.PositiveInfinity)
                return ((d1 + d2) / 2.0);
            if (d1 != double.PositiveInfinity)
                return d1;
            return d2;
        }
        #endregion

    }
}
