/*
 * Reads fixed-column survey data files, whose header line starts with "00NMSDR33", into either
 * survey stations with sightings or a list of coordinate points, depending on dataType.
 * FormataDadosSokkia_KolidaKTS445 walks ma_aoszLinha record by record, slicing 1-based columns
 * with LeCampoSdr and using LeDataSdr, LePontoCoordenadaSdr and LeHsSdr for dates, points and
 * heights. The current station, the pending sighting and the last reflector height carry over from
 * one record to the next. GetSokkiaJobData reads just the first two usable lines for job details,
 * then empties ma_oszBuffer and ma_aoszLinha. The remaining helpers split '|'-separated and
 * space/comma records, map codes through ma_oszBuffCod, and pair direct sightings with reversed
 * readings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.ComponentModel;
using System.Windows.Forms;
using Bentley.topoGRAPH.Dialogs.DlgBasic;

namespace Bentley.topoGRAPH.Dialogs.Surveying.Communication
{
    partial class DlgCommunicationWizard
    {
        /// <summary>
        /// Parses the loaded lines and saves the result. Returns false when there are no lines, the
        /// header tag is wrong or any parse step throws; otherwise returns whatever
        /// SaveFormattedDocument(true) returns. The first two columns of each line give the record
        /// type, and types with no case in the switch are passed over with no action.
        /// </summary>
        private bool FormataDadosSokkia_KolidaKTS445()
        {
            string oszNome = "";
            string oszDesc = "";
            double dX = 0, dY = 0, dZ = 0;
            string oszLinha = "";
            string oszCampo = "";

            try
            {
                // The line list is rebuilt from the raw buffer only when it is empty, so lines
                // that were already split are parsed as they stand.
                if (ma_aoszLinha.Count == 0)
                    ConvertBufferToArray(ma_oszBuffer.ToString(), ref ma_aoszLinha);

                if (ma_aoszLinha.Count == 0)
                {
                    SysaNix.CPUserMessage.Show(CommunicationStringTable.IDS_NODATA, SysaNix.MessageType.Error);
                    return false;
                }

                //Identifica a linha inicial do arquivos de dados.
                while (ma_aoszLinha[0].Length < 9)
                    ma_aoszLinha.RemoveAt(0);

                // Lines shorter than nine characters were dropped from the front above, so this is
                // the first line long enough to carry the nine-character header tag.
                oszLinha = ma_aoszLinha[0];
                oszCampo = LeCampoSdr(oszLinha, 1, 9);

                if (oszCampo != "00NMSDR33")
                {
                    SysaNix.CPUserMessage.Show(CommunicationStringTable.DataFileFormatInvalid, SysaNix.MessageType.Error);
                    return false;
                }

                //Identifica a máquina que gerou os dados.
                string szLine = oszLinha;
                // Collapsing double spaces lets Split(' ') return the version tag as the second
                // token. Replace works on non-overlapping pairs, so a run of three spaces still
                // becomes two.
                szLine = szLine.Replace("  ", " ");
                string[] aszDados = szLine.Split(' ');

                //  Esta versão da máquina KOLIDA445, gera um espaço extra no TAG3
                //  que tem que ser retirado caso contrário o resto do processamento fica prejudicado.
                if (aszDados[1].ToUpper().CompareTo("V010.06.29") == 0)
                    oszLinha = oszLinha.Remove(20,1);

                //Determina a unidade angular e da distância na linha inicial do arquivo de dados.
                int nUnidAngular = oszLinha[40] - '0';
                // Both units are single digit characters at 0-based indexes 40 and 41 (columns 41
                // and 42), read after the optional space removal. For angles, digit 0 keeps values
                // as decimal degrees, 1 divides by 180 and 2 by 200 to get radians, and any other
                // digit shows the mils message. A distance digit of 2 makes every distance and
                // height below go through METERSFORFEET.
                int nUnidWLen = oszLinha[41] - '0';

                //Para a máquina KOLIDA445 a data se encontra na posição (24,40), para as demais máquinas a data é lida em (25,40)
                if (selectedModel == DataColectorModel.KOLIDA445)
                    LeDataSdr(oszLinha, 24, 40);
                else
                    LeDataSdr(oszLinha, 25, 40);

                // bTopcon stays true until a type 1 record says otherwise, and it decides how type
                // 9 vertical readings are stored. dAlturaInstrum holds the latest type 3 height
                // and starts at 0.0. Clearing ma_poVisTot and ma_poEstacao means no backsight is
                // pending and no station is open when the first record is read.
                bool bTopcon = true;
                Cursor.Current = Cursors.WaitCursor;
                double dAlturaInstrum = 0.0;
                ma_poVisTot = null;
                ma_poEstacao = null;

                for (int nIndice = 0; nIndice < ma_aoszLinha.Count; nIndice++)
                {
                    oszLinha = ma_aoszLinha[nIndice];
                    // The record type is the number in columns 1–2, so "09" gives 9. A non-numeric
                    // field makes Convert.ToInt32 throw, which ends the whole parse through the
                    // generic catch.
                    oszCampo = LeCampoSdr(oszLinha, 1, 2);
                    //Identificador do tipo de registro.
                    int nTipo = Convert.ToInt32(oszCampo);
                    switch (nTipo)
                    {
                        //Ponto fictício, bloco de corps e atributos.
                        case 4:
                        case 5:
                        case 6:
                        case 11:
                        case 12:
                        case 13:
                        case 14:
                            break;
                        case 10:
                            //Coordenada do ponto de instrumento.
                            if (dataType != ReceivingDataType.FIELDBOOK)
                                break;
                            // In fieldbook mode a type 10 record closes the current station. Type
                            // 9 sightings after it are still built but are added to no station
                            // until the next type 2.
                            ma_poEstacao = null;
                            break;
                        case 1:
                            //Registro de configuração da máquina/estação.
                            if (dataType != ReceivingDataType.FIELDBOOK)
                                break;
                            // Lines shorter than 88 characters keep the default. Otherwise the
                            // character at index 50 (column 51) must be '1' for the vertical
                            // reading to be used as read.
                            if (oszLinha.Length < 88)
                            {
                                bTopcon = true;
                                break;
                            }
                            bTopcon = oszLinha[50] == '1';
                            break;
                        case 2:
                            //Ponto de estação ou PF.
                            if (dataType == ReceivingDataType.FIELDBOOK)
                            {
                                // Each type 2 record in fieldbook mode opens a new station,
                                // appends it to ma_poSecLei.Stations at once and makes it the
                                // target for the following sightings.
                                ma_poEstacao = new TortaTix.Surveying.CPSurveyStation();
                                ma_poSecLei.Stations.Add(ma_poEstacao);
                                ma_poEstacao.Name = LeCampoSdr(oszLinha, 5, 20);

                                string szVal = LeCampoSdr(oszLinha, 69, 84);
                                szVal = szVal.Replace(',', '.');
                                double dVal = Convert.ToDouble(szVal, doubleFormatProvider);

                                if (nUnidWLen == 2)
                                    dVal *= SysaNix.CPConstants.METERSFORFEET;//Converte para metros.

                                ma_poEstacao.InstrumentHeight = dVal;
                            }
                            else
                            {
                                // In every non-fieldbook mode the station line is read as a
                                // coordinate point. With version 33 and type 2, the name comes
                                // from columns 5–20 and the description is empty.
                                LePontoCoordenadaSdr(33, nTipo, oszLinha, ref oszNome, ref oszDesc, ref dX, ref dY, ref dZ);
                                coordinateDoc.CoordinatePoints.Add(new TortaTix.Surveying.Coordinates.CPCoordinate(oszNome, oszDesc, dX, dY, dZ));
                            }

                            break;
                        case 3:
                            //Altura do refletor.
                            //Será utilizado para determinar a altura do sinal na proxima estação.
                            if (dataType != ReceivingDataType.FIELDBOOK)
                                break;
                            // The reflector height is only stored here. It is applied to each
                            // later type 9 sighting until another type 3 record replaces it, and
                            // an empty field gives PositiveInfinity.
                            dAlturaInstrum = LeHsSdr(oszLinha, nUnidWLen);
                            break;
                        case 7:
                        {
                            //Inicio de um bloco de visadas.
                            if (dataType != ReceivingDataType.FIELDBOOK)
                                break;
                            // A type 7 record opens a backsight that stays pending in ma_poVisTot.
                            // The next type 9 record then adds only its description and
                            // measurements to it instead of classifying a new sighting.
                            ma_poVisTot = new TortaTix.Surveying.CPSurveySightedPointTS();
                            ma_poVisTot.TypeOfSight = TortaTix.Surveying.SightType.BackSight;
                            ma_poVisTot.Name = LeCampoSdr(oszLinha, 21, 36);

                            // The horizontal angle comes from columns 37–52. With unit digit 1, a
                            // value of 90 becomes 90·π/180 ≈ 1.5708 rad. With digit 2, a value of
                            // 100 becomes 100·π/200 ≈ 1.5708 rad. Any other nonzero digit shows
                            // the message and stores 0.0.
                            string szAI = LeCampoSdr(oszLinha, 37, 52);
                            double dAI = 0.0;
                            double dVal = Convert.ToDouble(szAI, doubleFormatProvider);
                            if (nUnidAngular == 0)
                                ma_poVisTot.DirectHorizontalAngle.Degree = dVal; //Angulo em grau decimal.
                            else 
                            {
                                if (nUnidAngular == 1)
                                    dAI = dVal * Math.PI / 180.0;//Converte para radiano.
                                else if (nUnidAngular == 2)
                                    dAI = dVal * Math.PI / 200.0;//Converte para radiano
                                else
                                    SysaNix.CPUserMessage.Show(CommunicationStringTable.MilsNotSuported, SysaNix.MessageType.Error);

                                ma_poVisTot.DirectHorizontalAngle.Radian = dAI; 
                            }
                            break;
                        }
                        case 16:
                        case 17:
                        case 19:
                        case 20:
                        case 21:
                        case 22:
                        case 23:
                        case 24:
                            break;
                        case 8:
                        case 15:
                        case 18:
                        case 25:
                        case 26:
                            // These record types feed the coordinate list only in COORDINATES
                            // mode. With version 33 rules, types 8 and 18 take the description
                            // from columns 69–84, type 15 from 133–148, and types 25 and 26 get
                            // none.
                            if (dataType != ReceivingDataType.COORDINATES)
                                break;

                            LePontoCoordenadaSdr(33, nTipo, oszLinha, ref oszNome, ref oszDesc, ref dX, ref dY, ref dZ);
                            coordinateDoc.CoordinatePoints.Add(new TortaTix.Surveying.Coordinates.CPCoordinate(oszNome, oszDesc, dX, dY, dZ));
                            break;

                        case 9:
                            if (dataType != ReceivingDataType.FIELDBOOK)
                                break;
                            //Registro de visada de ponto. À ré ou vante.
                            oszDesc = LeCampoSdr(oszLinha, 85, 100);
                            // The description comes from columns 85–100. With no pending
                            // backsight, its upper-case form decides the sight type: strPoligonal,
                            // strEstacao, strVante or strV give ForeSight, strAuxiliar, strAux or
                            // strA give Auxiliary, and anything else gives RadialShot. The table
                            // strings are compared as they are, so only upper-case entries can
                            // match.
                            if (ma_poVisTot == null)
                            {
                                if (oszDesc.ToUpper().CompareTo(CommunicationStringTable.strPoligonal) == 0 ||
                                    oszDesc.ToUpper().CompareTo(CommunicationStringTable.strEstacao) == 0 ||
                                    oszDesc.ToUpper().CompareTo(CommunicationStringTable.strVante) == 0 ||
                                    oszDesc.ToUpper().CompareTo(CommunicationStringTable.strV) == 0)
                                {
                                    ma_poVisTot = new TortaTix.Surveying.CPSurveySightedPointTS();
                                    ma_poVisTot.TypeOfSight = TortaTix.Surveying.SightType.ForeSight;

                                    if (oszDesc.ToUpper().CompareTo(CommunicationStringTable.strVante) == 0 ||
                                        oszDesc.ToUpper().CompareTo(CommunicationStringTable.strV) == 0)
                                        ma_poVisTot.Description = oszDesc;
                                }
                                else if (oszDesc.ToUpper().CompareTo(CommunicationStringTable.strAuxiliar) == 0 ||
                                        oszDesc.ToUpper().CompareTo(CommunicationStringTable.strAux) == 0 ||
                                        oszDesc.ToUpper().CompareTo(CommunicationStringTable.strA) == 0)
                                {
                                    ma_poVisTot = new TortaTix.Surveying.CPSurveySightedPointTS();
                                    ma_poVisTot.TypeOfSight = TortaTix.Surveying.SightType.Auxiliary;

                                    if (oszDesc.ToUpper().CompareTo(CommunicationStringTable.strA) == 0)
                                        ma_poVisTot.Description = oszDesc;
                                }
                                else
                                {
                                    ma_poVisTot = new TortaTix.Surveying.CPSurveySightedPointTS();
                                    ma_poVisTot.TypeOfSight = TortaTix.Surveying.SightType.RadialShot;

                                    // A leading '.' in a radial description becomes '#', so ".12"
                                    // is stored as "#12". An empty description is stored as empty.
                                    StringBuilder ma_roszBuffer = new StringBuilder(oszDesc);
                                    if (ma_roszBuffer.Length > 0)
                                    {
                                        if (ma_roszBuffer[0] == '.') //troca de '.' para '#'
                                        ma_roszBuffer[0] = '#';
                                    }

                                    oszDesc = ma_roszBuffer.ToString();
                                    ma_poVisTot.Description = oszDesc;
                                }

                                ma_poVisTot.Name = LeCampoSdr(oszLinha, 21, 36);

                                // A sighting opened here takes its horizontal angle from columns
                                // 69–84, while a type 7 backsight uses 37–52. In this record,
                                // columns 37–52 are read as the slope distance further down.
                                string szAI = LeCampoSdr(oszLinha, 69, 84);
                                double dAI = 0.0;
                                double dVal = Convert.ToDouble(szAI, doubleFormatProvider);
                                if (nUnidAngular == 0)
                                    ma_poVisTot.DirectHorizontalAngle.Degree = dVal; //Angulo em grau decimal.
                                else
                                {
                                    if (nUnidAngular == 1)
                                        dAI = dVal * Math.PI / 180.0;//Converte para radiano.
                                    else if (nUnidAngular == 2)
                                        dAI = dVal * Math.PI / 200.0;//Converte para radiano
                                    else
                                        SysaNix.CPUserMessage.Show(CommunicationStringTable.MilsNotSuported, SysaNix.MessageType.Error);

                                    ma_poVisTot.DirectHorizontalAngle.Radian = dAI;
                                }
                            }
                            else
                            {
                                // With a backsight pending from a type 7 record, its name and
                                // horizontal angle are kept. Only the description is taken from
                                // this line, with the same '.' to '#' swap.
                                StringBuilder ma_roszBuffer = new StringBuilder(oszDesc);

                                if (ma_roszBuffer.Length > 0)
                                {
                                    if (ma_roszBuffer[0] == '.') //troca de '.' para '#'
                                        ma_roszBuffer[0] = '#';
                                 }
                                oszDesc = ma_roszBuffer.ToString();
                                ma_poVisTot.Description = oszDesc;
                            }

                            //Ângulo Zenital
                            string szZA = LeCampoSdr(oszLinha, 53, 68);
                            // The zenith angle comes from columns 53–68. Every unit digit ends in
                            // dZA as radians, and an unsupported digit leaves dZA at 0 after the
                            // message.
                            double dZA = 0;
                            // When bTopcon is false, the reading is stored as π/2 minus its value.
                            // For example, a 10° reading (0.1745 rad) is stored as 80° (1.3963
                            // rad).
                            double dZenital = Convert.ToDouble(szZA, doubleFormatProvider);

                            if (nUnidAngular == 0)
                            {
                                //Converte para radiano.
                                ma_poVisTot.DirectVerticalAngle.Degree = dZenital;
                                // Setting Degree and reading Radian back does the conversion for
                                // digit 0, so 90 gives π/2, and the later assignment writes the
                                // same radians again.
                                dZA = ma_poVisTot.DirectVerticalAngle.Radian;
                            }
                            else if (nUnidAngular == 1)
                                dZA = dZenital * Math.PI / 180.0;
                            else if (nUnidAngular == 2)
                                dZA = dZenital * Math.PI / 200.0;
                            else
                                SysaNix.CPUserMessage.Show(CommunicationStringTable.MilsNotSuported, SysaNix.MessageType.Error);

                            //Verifica se o angulo é zenital ou Horizontal.
                            if (!bTopcon)
                                dZA = Math.PI / 2 - dZA;

                            //Guarda o angulo zenital na unidade do lote.
                            ma_poVisTot.DirectVerticalAngle.Radian = dZA;

                            //Inclinado
                            string szDistInc = LeCampoSdr(oszLinha, 37, 52);
                            // The slope distance comes from columns 37–52, with commas as dots. An
                            // empty field leaves PositiveInfinity, and distance digit 2 converts
                            // feet to metres.
                            szDistInc = szDistInc.Replace(',', '.');
                            double dDistIncIni = Double.PositiveInfinity;

                            if (szDistInc.Length > 0)
                            {
                                dDistIncIni = Convert.ToDouble(szDistInc, doubleFormatProvider);

                                //Converte pé para metro.
                                if (nUnidWLen == 2)
                                    dDistIncIni *= SysaNix.CPConstants.METERSFORFEET;
                            }

                            ma_poVisTot.SlopeDistance = dDistIncIni;

                            // The signal height is the last type 3 value seen anywhere earlier in
                            // the file and is not reset per station. Without a current station
                            // (before any type 2 or after a type 10), the finished sighting is not
                            // added anywhere.
                            ma_poVisTot.SignalHeight = dAlturaInstrum;

                            //Configura visada
                            if (ma_poEstacao != null)
                                ma_poEstacao.SightedPoints.Add(ma_poVisTot);

                            ma_poVisTot = new TortaTix.Surveying.CPSurveySightedPointTS();
                            // ma_poVisTot ends as null, so the next type 9 record is classified
                            // from its own description unless a type 7 record opens a new
                            // backsight first.
                            ma_poVisTot = null;

                            break;
                    }
                }

                Cursor.Current = Cursors.WaitCursor;

                // Only fieldbook output passes through ClenUpFieldBookDoc. Both modes get a
                // description built from String22 and the entry of colectorsNames at index
                // (int)selectedModel.
                if (dataType == ReceivingDataType.FIELDBOOK)
                {
                    ClenUpFieldBookDoc(fieldbookDoc);
                    fieldbookDoc.Description = string.Format(CommunicationStringTable.String22, colectorsNames[((int)selectedModel)]);
                }
                else
                {
                    coordinateDoc.Description = string.Format(CommunicationStringTable.String22, colectorsNames[((int)selectedModel)]);
                }
                
                return SaveFormattedDocument(true);
            }
            catch (OutOfMemoryException)
            {
                // Memory exhaustion gets its own message. Every other exception shows the generic
                // message, including a FormatException from a bad number or date field and an
                // ArgumentOutOfRangeException from a column past the end of a short line. Both
                // paths return false.
                Cursor.Current = Cursors.Default;
                SysaNix.CPUserMessage.Show(SurveyStringTable.InsufficientMemory, SysaNix.MessageType.Error);
            }
            catch (Exception)
            {
                Cursor.Current = Cursors.Default;
                SysaNix.CPUserMessage.Show(CommunicationStringTable.UnexpectedError, SysaNix.MessageType.Error);
            }
            return false;
        }

        /// <summary>
        /// Fills the ref parameters from the header and second line of the current data file
        /// without parsing the rest. Only lines of at least nine characters count, and reading
        /// stops after the second. On a missing file, a read error or a wrong header, it shows a
        /// message or writes to the console and returns before any ref value is set. equipmentType
        /// is set to 0, operatorName to empty and equipSerial to "1".
        /// </summary>
        private void GetSokkiaJobData(ref string jobName, ref string operatorName,
                                    ref DateTime date, ref TortaTix.Surveying.EquipmentType equipmentType,
                                    ref string equipSerial, ref string tachSerial, ref SysaNix.AngularUnit angleUnit)
        {
            ma_aoszLinha.Clear();

            // The path is SurveyPath and currentDataFileName joined with a backslash.
            string szFileName = string.Format(@"{0}\{1}", AppCfg.Instance.SurveyPath, currentDataFileName);

            if (!File.Exists(szFileName))
            {
                SysaNix.CPUserMessage.Show(string.Format(CommunicationStringTable.FileNotExist, szFileName), SysaNix.MessageType.Error);
                return;
            }

            StreamReader sr = null;
            string oszLinha;
            int nQuantLinhas;

            try
            {
                sr = File.OpenText(szFileName);

                if (sr == null)
                {
                    SysaNix.CPUserMessage.Show(string.Format(CommunicationStringTable.FileOpenError, szFileName), SysaNix.MessageType.Error);
                    return;
                }

               oszLinha = "";
               nQuantLinhas = 0;

               while ((oszLinha = sr.ReadLine()) != null)
                {
                    // Short lines are skipped without being counted, matching the header search in
                    // FormataDadosSokkia_KolidaKTS445.
                    if (oszLinha.Length < 9)
                        continue;

                    ma_oszBuffer.Append(oszLinha);
                    ma_oszBuffer.Append(oszCRLF);

                    //Para a leitura das duas primeiras linhas 
                    nQuantLinhas++;
                    // Each kept line is appended to ma_oszBuffer followed by oszCRLF, so
                    // ConvertBufferToArray can split the text back into lines afterwards.
                    if (nQuantLinhas == 2)
                        break;
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine(string.Format("{0} in GetFirstSokkiaJobData", e.Message));
                if (sr != null)
                    sr.Close();
                return;
            }

            sr.Close();

            ConvertBufferToArray(ma_oszBuffer.ToString(), ref ma_aoszLinha);

            oszLinha = ma_aoszLinha[0];
            string oszCampo = LeCampoSdr(oszLinha, 1, 9);

            if (oszCampo != "00NMSDR33")
            {
                SysaNix.CPUserMessage.Show(CommunicationStringTable.DataFileFormatInvalid, SysaNix.MessageType.Error);
                return;
            }

            //Determina a unidade angular e da distância na linha inicial do arquivo de dados.
            int nUnidAngular = oszLinha[40] - '0';
            // Unit digits 0 and 1 both map to Degree, and 2 or any other digit maps to Grade.
            angleUnit = (nUnidAngular < 2) ? SysaNix.AngularUnit.Degree : SysaNix.AngularUnit.Grade;

            //Para a máquina KOLIDA445 a data se encontra na posição (24,40), para as demais máquinas a data é lida em (25,40)
            if (selectedModel == DataColectorModel.KOLIDA445)
                date = LeDataSdr(oszLinha, 24, 40);
            else
                date = LeDataSdr(oszLinha, 25, 40);
            
            //Ler a segunda linha que pegará o nome do job e nome do levantamento.
            if (ma_aoszLinha.Count > 1)
            {
                oszLinha = ma_aoszLinha[1];
                jobName = LeCampoSdr(oszLinha, 5, 20);
            }
            equipmentType = 0;
            operatorName = "";

            equipSerial = "1";

            // The buffer and the line list are both left empty. A later
            // FormataDadosSokkia_KolidaKTS445 call therefore rebuilds ma_aoszLinha from
            // ma_oszBuffer instead of reusing these header lines.
            ma_oszBuffer = new StringBuilder();
            ma_aoszLinha.Clear();
        }

        private string LeCampoSdr(string oszLinha, int nPosIni, int nPosFim)
        {
            // Columns are 1-based and inclusive at both ends. For nPosIni 5 and nPosFim 20 the
            // slice is Substring(4, 16). On a 12-character line, nPosFim is clipped to 12 and the
            // slice is Substring(4, 8). A start below 1 returns an empty string, and the result is
            // always trimmed, so an all-blank field reads as empty.
            string oszCampo = "";

            if (nPosIni < 1)
                return oszCampo;

            if (nPosFim > oszLinha.Length)
                nPosFim = oszLinha.Length;

            oszCampo = oszLinha.Substring(nPosIni - 1, nPosFim - nPosIni + 1);

            oszCampo = oszCampo.Trim();

            return oszCampo;
        }

        private DateTime LeDataSdr(string oszLinha, int nPosIni, int nPosFim)
        {
            // Returns today's date when the field is empty or a needed separator is missing.
            // Otherwise it builds a midnight DateTime from day, month and year parts taken from
            // one of two layouts.
            DateTime dtSistema = DateTime.Today;
            string oszData = "";
            string oszDia = "";
            string oszMes = "";
            string oszAno = "";
            oszData = LeCampoSdr(oszLinha, nPosIni, nPosFim);

            if (oszData.Length == 0)
                return dtSistema;

            string[] aszData = new string[4];
            aszData = oszData.Split('-');
            string oszPalavraMes = oszData.Substring(0, 3); //Abreviação do mês se houver
            // Index 0 is a filler, so the loop index 1–12 is the month number. "FEB" is also
            // accepted for month 2, besides the table's entry.
            string[] aszMeses = { "Nada", "Jan", "Fev", "Mar", "Apr", "May", "Jun",
                                             "Jul", "Aug", "Sep", "Oct", "Nov", "Dec"};
            int nMes = 0;

            //Le abreviação do mês.
            for (int i = 1; i < 13; i++)
            {
                string oszMesSdr = aszMeses[i];

                if (oszPalavraMes.ToUpper().CompareTo(oszMesSdr.ToUpper()) == 0 ||
                    (i == 2 && oszPalavraMes.ToUpper().CompareTo("FEB") == 0))
                    {
                        nMes = i;
                        break;
                    }
            }

            // When the field starts with a month word, the text split on '-' gives the day as the
            // second part and the year as the third.
            if (nMes > 0)
            {
                //Tira o dia

                oszDia = aszData[1];

                //Le o ano.
                oszAno = aszData[2];
            }
            else
            {
                //le o dia
                int nTam = oszData.IndexOf('-', 0);

                // Otherwise the day is the text before the first '-', the month is the text
                // between the first and second '-', and the year is the text after that up to the
                // first space. A field shaped DD-MON-YY hh:mm gives the parts DD, MON and YY.
                if (nTam == -1)
                    return dtSistema;

                oszDia = oszData.Substring(0, nTam);

                //le a data restante
                nTam = oszData.Length - nTam - 1;
                // nTam is now the length after the separator, so this keeps the remainder without
                // the '-'. For "ab-cd", IndexOf gives 2, nTam becomes 5−2−1 = 2, and the result is
                // "cd".
                oszData = oszData.Substring(oszData.Length - nTam, nTam);
                nTam = oszData.IndexOf('-', 0);

                if (nTam == -1)
                    return dtSistema;

                //Le o mês
                oszMes = oszData.Substring(0, nTam);

                //tira o mês da data salvando o ano.
                nTam = oszData.Length - nTam - 1;
                oszData = oszData.Substring(oszData.Length - nTam, nTam);

                //Le o ano.
                nTam = oszData.IndexOf(' ');

                if (nTam == -1)
                    return dtSistema;

                if (oszData.Length == 0)
                    return dtSistema;

                oszAno = oszData.Substring(0, nTam);
                string oszTmp;

                //Troca a posição do dia e ano caso a máquina seja Kolida445.
                if (selectedModel == DataColectorModel.KOLIDA445)
                {
                    // For KOLIDA445 the first part is the year, the third is the day, and the
                    // month is numeric. A field shaped YY-MM-DD rest therefore yields year YY,
                    // month MM and day DD.
                    oszTmp = oszAno;
                    oszAno = oszDia;
                    oszDia = oszTmp;
                }

                //converte mês sdr em mês para microstation.
                nMes = -1;

                // Other models accept Portuguese or English three-letter month names. An
                // unrecognised name leaves nMes at -1, which makes the DateTime constructor throw.
                if (selectedModel == DataColectorModel.KOLIDA445)
                    nMes = Convert.ToInt32(oszMes);
                else
                    if (oszMes.ToUpper().CompareTo("JAN") == 0)
                        nMes = 1;
                    else
                        if (oszMes.ToUpper().CompareTo("FEV") == 0 || oszMes.ToUpper().CompareTo("FEB") == 0)
                            nMes = 2;
                        else
                            if (oszMes.ToUpper().CompareTo("MAR") == 0)
                                nMes = 3;
                            else
                                if (oszMes.ToUpper().CompareTo("ABR") == 0 || oszMes.ToUpper().CompareTo("APR") == 0)
                                    nMes = 4;
                                else
                                    if (oszMes.ToUpper().CompareTo("MAI") == 0 || oszMes.ToUpper().CompareTo("MAY") == 0)
                                        nMes = 5;
                                    else
                                        if (oszMes.ToUpper().CompareTo("JUN") == 0)
                                            nMes = 6;
                                        else
                                            if (oszMes.ToUpper().CompareTo("JUL") == 0)
                                                nMes = 7;
                                            else
                                                if (oszMes.ToUpper().CompareTo("AGO") == 0 || oszMes.ToUpper().CompareTo("AUG") == 0)
                                                    nMes = 8;
                                                else
                                                    if (oszMes.ToUpper().CompareTo("SET") == 0 || oszMes.ToUpper().CompareTo("SEP") == 0)
                                                        nMes = 9;
                                                    else
                                                        if (oszMes.ToUpper().CompareTo("OUT") == 0 || oszMes.ToUpper().CompareTo("OCT") == 0)
                                                            nMes = 10;
                                                        else
                                                            if (oszMes.ToUpper().CompareTo("NOV") == 0)
                                                                nMes = 11;
                                                            else
                                                                if (oszMes.ToUpper().CompareTo("DEZ") == 0 || oszMes.ToUpper().CompareTo("DEC") == 0)
                                                                    nMes = 12;
            }

            // A day of 0 becomes 1.
            Int32 lentmpDay = Convert.ToInt32(oszDia);
            if (lentmpDay == 0)
                lentmpDay = 1;

            Int32 lentmpYear = Convert.ToInt32(oszAno);
            // Years 0–79 become 2000–2079 and 80–99 become 1980–1999, so 05 gives 2005 and 95
            // gives 1995. A four-digit year such as 2010 is kept.
            if (lentmpYear < 80)
                lentmpYear = lentmpYear + 2000;
            else
                if (lentmpYear < 1900)
                    lentmpYear = lentmpYear + 1900;

            // The time is midnight, and an out-of-range day for the month throws from the DateTime
            // constructor.
            dtSistema = new DateTime(lentmpYear, nMes, lentmpDay, 0, 0, 0);

            return dtSistema;
        }

        private void LePontoCoordenadaSdr(int nVersaoSDR, int nTipo, string oszLinha, ref string oszNome, ref string oszDesc, ref double dX, ref double dY, ref double dZ)
        {
            // Reads a point name, description and X/Y/Z from a fixed-column record. Version 33,
            // the only value passed in this file, uses 16-character fields, and any other version
            // uses the narrower columns of the else branch. Empty coordinate fields come back as
            // PositiveInfinity rather than zero.
            string oszcX = "";
            string oszcY = "";
            string oszcZ = "";

            if (nVersaoSDR == 33)
            {
                oszNome = LeCampoSdr(oszLinha, 5, 20);

                // Types 8 and 18 read the description from columns 69–84 and type 15 from 133–148.
                // Every other type gets an empty description.
                if (nTipo == 8 || nTipo == 18)
                    oszDesc = LeCampoSdr(oszLinha, 69, 84);
                else
                    if (nTipo == 2)
                        oszDesc = "";
                    else if (nTipo == 15)
                        oszDesc = LeCampoSdr(oszLinha, 133, 148);
                    else
                        oszDesc = "";

                //Pontos de estação são gravados no registro do tipo 2.
                if (selectedModel == DataColectorModel.SOKKIA || selectedModel == DataColectorModel.KOLIDA445 || 
                    selectedModel == DataColectorModel.TOPCON_OS_SERIES_SOKKIA ||
                    selectedModel == DataColectorModel.TOPCON_ES_SERIES_SOKKIA)
                {
                    // For SOKKIA, KOLIDA445 and the two TOPCON_*_SOKKIA models, X comes from
                    // columns 37–52 and Y from 21–36. Every other model reads them the other way
                    // round.
                    oszcX = LeCampoSdr(oszLinha, 37, 52);
                    oszcY = LeCampoSdr(oszLinha, 21, 36);
                }
                else
                {
                    oszcY = LeCampoSdr(oszLinha, 37, 52);
                    oszcX = LeCampoSdr(oszLinha, 21, 36);
                }

                oszcZ = LeCampoSdr(oszLinha, 53, 68);
            }
            else
            {
                // Names come from columns 5–8 with leading zeros removed, so "0042" becomes "42"
                // and "0000" becomes empty.
                oszNome = LeCampoSdr(oszLinha, 5, 8);

                //retira os "0" da frente do nome do ponto que pode ter vindo como préfixo do nome.
                while (oszNome.Length > 0 && oszNome[0] == '0')
                    oszNome = oszNome.Remove(0, 1);

                // oszDesc is ref, so in this branch a type other than 8, 2 or 15 keeps the
                // caller's previous description.
                if (nTipo == 8)
                    oszDesc = LeCampoSdr(oszLinha, 39, 54);
                else
                    if (nTipo == 2)
                        oszDesc = LeCampoSdr(oszLinha, 49, 64);
                    else
                        if (nTipo == 15)
                            oszDesc = "";

                // Coordinates here are 10-character fields: X in 9–18, Y in 19–28 and Z in 29–38.
                oszcY = LeCampoSdr(oszLinha, 19, 28);
                oszcX = LeCampoSdr(oszLinha, 9, 18);
                oszcZ = LeCampoSdr(oszLinha, 29, 38);
            }

            oszcX = oszcX.Replace(",", ".");
            oszcY = oszcY.Replace(",", ".");
            oszcZ = oszcZ.Replace(",", ".");

            // Commas were turned into dots above, so the provider reads them as decimal points. An
            // empty field gives PositiveInfinity.
            dX = (oszcX.Length == 0) ? Double.PositiveInfinity : Convert.ToDouble(oszcX, doubleFormatProvider);
            dY = (oszcY.Length == 0) ? Double.PositiveInfinity : Convert.ToDouble(oszcY, doubleFormatProvider);
            dZ = (oszcZ.Length == 0) ? Double.PositiveInfinity : Convert.ToDouble(oszcZ, doubleFormatProvider);
        }

        private double LeHsSdr(string oszLinha, int nUniLin)
        {
            // The height comes from columns 5–20, with commas as dots. An empty field returns
            // PositiveInfinity, and nUniLin 2 converts from feet through METERSFORFEET.
            string szVal = LeCampoSdr(oszLinha, 5, 20);
            szVal = szVal.Replace(',', '.');
            double dVal = Double.PositiveInfinity;

            if (szVal.Length > 0)
            {
                dVal = Convert.ToDouble(szVal, doubleFormatProvider);

                if (nUniLin == 2)
                    dVal *= SysaNix.CPConstants.METERSFORFEET;//Converte para metros.
            }

            return dVal;
        }

        // -Getac-
        private string TraduzCodigo(string oszCodigo)
        {
            // Example: with ma_oszBuffCod holding "AB=Fence\r\nB=Tree" and code "B", the first
            // "B=" at index 1 follows 'A' and is skipped. The next one, at index 10, follows '\n'
            // and is taken, so "Tree" is returned.
            oszCodigo = oszCodigo.Trim();
            if (oszCodigo.Length == 0)
                return oszCodigo;

            // Looks up "code=" in the code buffer and returns the text up to the end of that line.
            // With no match or an empty value, the trimmed code is returned. The code is only
            // matched at the start of a line.
            string oszCodAux = oszCodigo + "=";

            int nPos = ma_oszBuffCod.IndexOf(oszCodAux, 0);

            // A match at index 0 ends the loop at once and is accepted, since it starts the first
            // line.
            while (nPos > 0 && ma_oszBuffCod[nPos - 1] != '\n' && ma_oszBuffCod[nPos - 1] != '\r')
                nPos = ma_oszBuffCod.IndexOf(oszCodAux, nPos + 1);

            if (nPos == -1)
                return oszCodigo;

            nPos = ma_oszBuffCod.IndexOf("=", nPos) + 1;

            if (nPos == -1)
                return oszCodigo;

            string oszCodigoTradu = "";

            // Characters are copied up to the first CR or LF or the end of the buffer, without
            // trimming, so "B= Tree" returns " Tree".
            for (int i = ma_oszBuffCod.Length; nPos < i; ++nPos)
            {
                char c = ma_oszBuffCod[nPos];
                if (c == '\r' || c == '\n')
                    break;
                oszCodigoTradu += c;
            }

            if (oszCodigoTradu.Length == 0)
                return oszCodigo;

            return oszCodigoTradu;
        }

        private string LeDadoFormatoMed(string oszLinha, int nDado)
        {
            // Returns field nDado (1-based) of a '|'-separated line, trimmed: the text between bar
            // number nDado−1 and bar number nDado. For "A|B|C|" and nDado 2, the bars are at 1 and
            // 3, so nIni is 2, nFim is 3 and "B" is returned. With nDado 1 the text runs from
            // index 0 to the first bar, giving "A". Each field needs a closing bar to be found.
            int nCont = 0;
            int nIni = 0;
            int nFim = 0;

            for (int i = oszLinha.Length, cn = 0; cn < i; cn++)
            {
                if (oszLinha[cn] == '|')
                {
                    nCont++;

                    if (nCont == (nDado - 1))
                        nIni = cn + 1;
                    else
                        if (nCont == nDado)
                        {
                            nFim = cn;
                            break;
                        }
                }
            }

            string oszDado = oszLinha.Substring(nIni, nFim - nIni);
            oszDado = oszDado.Trim();

            return oszDado;
        }

        private bool TemInvertida(ref System.Collections.Generic.List<string> aEstacao, ref int nDir, ref int nInv, SysaNix.AngularUnit nLeituraAngular)
        {
            // Looks for a reversed reading of the sighting at nDir. It scans from the last entry
            // down for one with the same field 2 whose type character at index 1 is 'R', 'V' or
            // 'I'. It then compares the field-6 angles, parsed by InterAng, with the limit: 180
            // for Degree and 200 for any other unit.
            string szVisuada = aEstacao[nDir];
            string szPonto = LeDadoFormatoMed(szVisuada, 2);
            double dLimite = (nLeituraAngular == SysaNix.AngularUnit.Degree) ? 180.0 : 200.0;

            // Scanning stops at index 1. With nDir 0, as CopiaDadosFormatoMed passes it, an entry
            // is therefore never paired with itself, and on a false result nInv is left at 0.
            nInv = aEstacao.Count - 1;

            while (nInv >= 1)
            {
                string szVisuadaInv = aEstacao[nInv];

                //Se tem uma vante apontando para o mesmo ponto.
                if (szPonto == LeDadoFormatoMed(szVisuadaInv, 2))
                {
                    //Verifica se a visada retoma e depois vante ao mesmo ponto.
                    if (szVisuadaInv[1] == 'R' ||
                        szVisuadaInv[1] == 'V' ||
                        szVisuadaInv[1] == 'I')
                    {
                        //Calcula primeiro angulo da visada.
                        string szAng1 = LeDadoFormatoMed(szVisuada, 6);
                        string szAng2 = LeDadoFormatoMed(szVisuadaInv, 6);

                        TortaTix.General.CPAngle angVisada1 = new TortaTix.General.CPAngle();
                        TortaTix.General.CPAngle angVisada2 = new TortaTix.General.CPAngle();

                        InterAng(szAng1, out angVisada1, false);
                        InterAng(szAng2, out angVisada2, false);

                        // The entry whose angle reaches the limit is taken as the reversed one. A
                        // candidate at 225 with a direct 45 (Degree) returns true as is. A direct
                        // 225 with a candidate 45 swaps nDir and nInv, so nDir names the entry
                        // below the limit. If neither reaches the limit, the scan moves on to
                        // lower indexes.
                        if (angVisada2.Degree >= dLimite)
                        {
                            return true;
                        }
                        else
                            if (angVisada1.Degree >= dLimite)
                            {
                                //Inverte os indices da visada direta e da invertida.
                                int nI = nDir;
                                nDir = nInv;
                                nInv = nI;
                                return true;
                            }
                    }
                }
                --nInv;
            }
            return false;
        }

        private void CopiaDadosFormatoMed(ref System.Collections.Generic.List<string> aEstacao, ref System.Collections.Generic.List<string> aArquivo, SysaNix.AngularUnit nLeituraAngular)
        {
            // Moves every entry of aEstacao into aArquivo, leaving aEstacao empty. Each pass takes
            // the first entry. If its type character is 'R', 'V' or 'I', more than one entry
            // remains and TemInvertida finds a reversed reading, the direct entry and then the
            // reversed one are written and both are removed. Otherwise the first entry is copied
            // and removed alone.
            int nDir = 0;
            int nInv = 0;

            for (int i = aEstacao.Count; i > 0; )
            {
                string szVisada = aEstacao[0];

                if (szVisada[1] == 'R' ||
                    szVisada[1] == 'V' ||
                    szVisada[1] == 'I')
                {
                    //Se tem uma ré, verificar se é a única ré ou se existe uma vante apontando para ela
                    //e não existe uma sequencia de vante para a mesma só para por umas indexes no arquivo.
                    char nTmp = szVisada[1];
                    // The type character written into the reversed entry depends on the first
                    // entry's type: 'R' gives 'N', while 'V' and 'I' give 'M'.
                    char nVis = nTmp == 'R' ? 'N' : 'M';

                    // Example with Degree: an 'R' entry for point P1 at 45 in field 6, another
                    // entry, and an 'R' entry for P1 at 225. This writes the first entry, then the
                    // third with 'N' at index 1, and on the next pass the middle entry.
                    if (i > 1 && TemInvertida(ref aEstacao, ref nDir, ref nInv, nLeituraAngular))
                    {
                        szVisada = aEstacao[nDir];
                        aArquivo.Add(szVisada);

                        szVisada = aEstacao[nInv];
                        StringBuilder oszBuffAux = new StringBuilder(szVisada);
                        oszBuffAux[1] = nVis;
                        szVisada = oszBuffAux.ToString();

                        aArquivo.Add(szVisada);

                        //Tira estas estações da lista para o arquivo.
                        if (nInv > nDir)
                        {
                            // The higher index is removed first so that the lower index still
                            // points at the same entry.
                            aEstacao.RemoveAt(nInv);
                            aEstacao.RemoveAt(nDir);
                        }
                        else
                        {
                            aEstacao.RemoveAt(nDir);
                            aEstacao.RemoveAt(nInv);
                        }

                        // nDir goes back to 0 because TemInvertida may have swapped it, and the
                        // next pass starts again from the new first entry.
                        i = aEstacao.Count;
                        nDir = 0;
                        continue;
                    }
                }

                aArquivo.Add(szVisada);
                aEstacao.RemoveAt(0);
                i = aEstacao.Count;
            }
        }

        private string LeCamposGts600(string oszRegistro, ref List<string> aoszCampos)
        {
            // Splits a record into a tag and fields. The first space becomes a comma and the text
            // is split on commas. The first piece, trimmed, is returned, and the rest are appended
            // trimmed to aoszCampos, which is not cleared here. For "PT 1,2" the pieces are "PT",
            // "1" and "2", so "1", "2", "" and "" are appended and "PT" is returned. Padding
            // continues until at least four fields have been added.
            string oszRet;
            StringBuilder oszBuffLinha = new StringBuilder(oszRegistro);
            int nPos = oszRegistro.IndexOf(' ', 0);

            if (nPos == -1)
            {
                // A record with no space adds one empty field and is returned whole and untrimmed.
                aoszCampos.Add("");
                oszRet = oszRegistro;
                return oszRet;
            }

            oszBuffLinha[nPos] = ',';
            string[] aDadosGts = oszBuffLinha.ToString().Split(',');
            int nI = 0;
            nI = 1;

            for (; nI < aDadosGts.Length; ++nI)
                aoszCampos.Add(aDadosGts[nI].Trim());

            for (; nI < 5; ++nI)
                aoszCampos.Add("");

            oszRet = aDadosGts[0].Trim();

            return oszRet;
        }

        private int LeArquivoCodigosGts600()
        {
            return 1;
        }
    }
}
