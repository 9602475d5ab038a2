/*
 * Turns a received instrument data buffer into survey documents. GSI16 measurement words become
 * stations with their sights in a field book, and GSI coordinate words become coordinate points.
 * Files for the 210 formatter are sent either to a coordinate converter or, after a scan that
 * checks the data type, to a line-by-line measurement reader. The GSI methods pull words by code
 * through LeCampo and end their loop when a pass reads neither code 41 nor code 11. The station
 * and the current sight live in the ma_poEstacao and ma_poVisTot fields across loop passes, so a
 * reverse-face reading completes the sight made by an earlier direct reading. A successful
 * conversion ends in SaveFormattedDocument(true); a failure shows a message and returns false.
 */
using System;
using System.IO;
using System.Windows.Forms;

using SysaNix;
using CPGraphic.Document;
using TortaTix.Surveying;
using TortaTix.Surveying.Coordinates;

namespace Bentley.topoGRAPH.Dialogs.Surveying.Communication
{
    public partial class DlgCommunicationWizard : Bentley.topoGRAPH.Dialogs.DlgBasic.DlgParent
    {
        #region TopographicPoint

        #region FormataMedicao

        /// <summary>
        /// Builds field-book stations and sights from a GSI16 buffer and counts the sights added in
        /// inPoints. Returns false with a message when the format is bad or when no sight was
        /// added. Otherwise it cleans the field book and returns what SaveFormattedDocument(true)
        /// returns.
        /// </summary>
        private bool FormataMedicaoGSI16()
        {
            String campo = "";

            // All twelve word codes must read before conversion starts. The || chain stops at the
            // first failed read, and any failure rejects the whole file.
            if (!LeCampo(41, ref campo, false, true) ||
                !LeCampo(11, ref campo, false, true) ||
                !LeCampo(88, ref campo, false, true) ||
                !LeCampo(21, ref campo, false, true) ||
                !LeCampo(22, ref campo, false, true) ||
                !LeCampo(31, ref campo, false, true) ||
                !LeCampo(32, ref campo, false, true) ||
                !LeCampo(51, ref campo, false, true) ||
                !LeCampo(81, ref campo, false, true) ||
                !LeCampo(82, ref campo, false, true) ||
                !LeCampo(83, ref campo, false, true) ||
                !LeCampo(87, ref campo, false, true))
            {
                CPUserMessage.Show(CommunicationStringTable.DataFileFormatInvalid);
                return false;
            }

            String ptsNr = "", codigo = "";
            // Distances and heights arrive as integers scaled by 100000, so a slope distance read
            // as 1234567 becomes 12.34567.
            double factorDistancia = 100000.0;
            double flScmmToMeter = 100000.0;
            int inPoints = 0;

            // Each pass handles one record. A code-41 word updates codigo, a code-11 word starts a
            // station or sight record, and a pass that reads neither ends the loop.
            Cursor.Current = Cursors.WaitCursor;
            while (true)
            {
                campo = "";

                if (LeCampo(41, ref campo, false, true))
                {
                    TiraZeros(ref campo);
                    codigo = campo;
                    // The code-42 word that follows is read into campo and not used.
                    LeCampo(42, ref campo, false, true);
                }
                else if (LeCampo(11, ref campo, false, true))//Ponto
                {
                    //11 Pt no. identifier
                    TiraZeros(ref campo);
                    ptsNr = campo;
                    // Words 84 to 86 are read into campo and discarded, and the code-88 read below
                    // overwrites campo.
                    LeCampo(84, ref campo, false, true);
                    LeCampo(85, ref campo, false, true);
                    LeCampo(86, ref campo, false, true);

                    if (LeCampo(88, ref campo, false, true))//Altura do instrumento
                    {
                        TiraZeros(ref campo);
                        // A new station is made only when none exists or the current one already
                        // has sights. A station with no sights yet is reused, so repeated code-88
                        // records before any sight overwrite its name, description and height.
                        if (ma_poEstacao == null || ma_poEstacao.SightedPoints.Count > 0)
                        {
                            ma_poEstacao = new CPSurveyStation();
                            ma_poSecLei.Stations.Add(ma_poEstacao);//A estacao pertence a seccao Lei
                        }
                        ma_poEstacao.Name = ptsNr;
                        ma_poEstacao.Description = codigo;
                        // A height read as 150000 gives 1.5.
                        ma_poEstacao.InstrumentHeight = Convert.ToDouble(campo, doubleFormatProvider) / flScmmToMeter;
                    }
                    else//Visadas
                    {
                        // Sight records that come before any station record are skipped.
                        if (ma_poEstacao != null)
                        {
                            // reading is true when CheckAnguloVerticalGSI finds the vertical angle
                            // at 180 or below (direct face). It is false above 180, and the record
                            // is then handled as the reverse face of the last sight.
                            bool reading = !CheckAnguloVerticalGSI(true);
                            String anguloDir = "", anguloInv = "", distancia = "", distanciaHorizontal = "", alturaSinal = "";

                            // A missing horizontal angle aborts the whole conversion after the
                            // cursor is restored.
                            if (!LeCampo(21, ref anguloDir, false, true))
                            {
                                Cursor.Current = Cursors.Default;
                                CPUserMessage.Show(CommunicationStringTable.DataFileFormatInvalid);
                                return false;
                            }
                            // Keeps the last eight digits and puts the decimal point after the
                            // third, so 12345678 becomes 123.45678.
                            anguloDir = anguloDir.Substring(anguloDir.Length - 8);
                            anguloDir = anguloDir.Insert(3, ".");

                            // The code-22 read is not checked, and its text goes through the same
                            // eight-digit slicing as the horizontal angle.
                            LeCampo(22, ref anguloInv, false, true);
                            anguloInv = anguloInv.Substring(anguloInv.Length - 8);
                            anguloInv = anguloInv.Insert(3, ".");

                            LeCampo(31, ref distancia, false, true);
                            // The horizontal distance from word 32 is read but not stored. Words
                            // 51 and 81 to 83 are read into campo and discarded.
                            LeCampo(32, ref distanciaHorizontal, false, true);

                            LeCampo(51, ref campo, false, true);//Hz Line Indicador de linha

                            LeCampo(81, ref campo, false, true); // Easting
                            LeCampo(82, ref campo, false, true); // Northing
                            LeCampo(83, ref campo, false, true); // Height

                            // Word 87 holds the signal height, scaled like the instrument height.
                            LeCampo(87, ref alturaSinal, false, true);

                            // Sights are handled only when the last code-11 word gave a non-empty
                            // point number.
                            if (ptsNr.Length > 0)
                            {
                                bool isSight = false;

                                // codigo, the last code-41 value, picks the sight type by
                                // case-insensitive comparison with the table strings. A new sight
                                // object is made only on a direct-face reading, so a reverse-face
                                // reading keeps the previous ma_poVisTot.
                                if (string.Equals(codigo, CommunicationStringTable.IDS_RE, StringComparison.OrdinalIgnoreCase) ||
                                    string.Equals(codigo, CommunicationStringTable.IDS_LEICA_REINVERTIDA, StringComparison.OrdinalIgnoreCase) ||
                                    string.Equals(codigo, CommunicationStringTable.IDS_CHARRE, StringComparison.OrdinalIgnoreCase) ||
                                    string.Equals(codigo, CommunicationStringTable.IDS_RI, StringComparison.OrdinalIgnoreCase))
                                {
                                    isSight = true;

                                    if (reading)
                                    {
                                        ma_poVisTot = new CPSurveySightedPointTS();
                                        ma_poVisTot.TypeOfSight = SightType.BackSight;
                                        ma_poVisTot.Name = ptsNr;
                                    }
                                }
                                else if (string.Equals(codigo, CommunicationStringTable.IDS_VANTE, StringComparison.OrdinalIgnoreCase) ||
                                        string.Equals(codigo, CommunicationStringTable.IDS_LEICA_VANTEINVERTIDA, StringComparison.OrdinalIgnoreCase) ||
                                        string.Equals(codigo, CommunicationStringTable.IDS_CHARVANTE, StringComparison.OrdinalIgnoreCase) ||
                                        string.Equals(codigo, CommunicationStringTable.IDS_CHARVANTEINVERTIDA, StringComparison.OrdinalIgnoreCase))
                                {
                                    isSight = true;

                                    if (reading)
                                    {
                                        ma_poVisTot = new CPSurveySightedPointTS();
                                        ma_poVisTot.TypeOfSight = SightType.ForeSight;
                                        ma_poVisTot.Name = ptsNr;
                                    }
                                }
                                else if (string.Equals(codigo, CommunicationStringTable.IDS_LEICAAUXILIAR, StringComparison.OrdinalIgnoreCase) ||
                                        string.Equals(codigo, CommunicationStringTable.IDS_AUX, StringComparison.OrdinalIgnoreCase) ||
                                        string.Equals(codigo, CommunicationStringTable.IDS_CHARAUXILIAR, StringComparison.OrdinalIgnoreCase) ||
                                        string.Equals(codigo, CommunicationStringTable.IDS_CHARAUXILIARINVERTIDA, StringComparison.OrdinalIgnoreCase))
                                {
                                    // Auxiliary codes leave isSight false, so the block below
                                    // neither fills nor adds this sight object.
                                    if (reading)
                                    {
                                        ma_poVisTot = new CPSurveySightedPointTS();
                                        ma_poVisTot.TypeOfSight = SightType.Auxiliary;
                                        ma_poVisTot.Name = ptsNr;
                                    }
                                }
                                else
                                {
                                    //deve ser visada conjugada
                                    isSight = true;

                                    // Any other code also counts as a sight, but only once some
                                    // earlier sight exists. The new sight is then typed Unknown
                                    // and keeps the code as its description.
                                    if (ma_poVisTot != null)
                                    {
                                        if (reading)
                                        {
                                            ma_poVisTot = new CPSurveySightedPointTS();
                                            ma_poVisTot.TypeOfSight = SightType.Unknown;
                                            ma_poVisTot.Name = ptsNr;
                                            ma_poVisTot.Description = codigo;
                                        }
                                    }
                                }
                                if (isSight)
                                {
                                    // Direct-face values go into the new sight's direct angles.
                                    // Reverse-face values go into the reverse angles of the sight
                                    // left by an earlier pass, which pairs the two faces of one
                                    // point.
                                    if (ma_poVisTot != null)
                                    {
                                        //agrega informações
                                        if (reading)
                                        {
                                            ma_poVisTot.DirectHorizontalAngle.Degree = Convert.ToDouble(anguloDir, doubleFormatProvider);
                                            ma_poVisTot.DirectVerticalAngle.Degree = Convert.ToDouble(anguloInv, doubleFormatProvider);
                                        }
                                        else
                                        {
                                            ma_poVisTot.ReverseHorizontalAngle.Degree = Convert.ToDouble(anguloDir, doubleFormatProvider);
                                            ma_poVisTot.ReverseVerticalAngle.Degree = Convert.ToDouble(anguloInv, doubleFormatProvider);
                                        }
                                        if (reading)
                                            ma_poVisTot.SlopeDistance = (distancia.Length) == 0 ? null : Convert.ToDouble(distancia, doubleFormatProvider) / factorDistancia;
                                        if (reading)
                                            ma_poVisTot.SignalHeight = (alturaSinal.Length) == 0 ? null : Convert.ToDouble(alturaSinal, doubleFormatProvider) / flScmmToMeter;

                                        if (ma_poEstacao != null)
                                        {
                                            // Only direct-face readings add a sight to the station
                                            // and count toward inPoints. Reverse readings only
                                            // complete a sight made earlier.
                                            if (reading)
                                            {
                                                ma_poEstacao.SightedPoints.Add(ma_poVisTot);
                                                inPoints++;
                                            }
                                        }
                                        else
                                        {
                                            ma_poVisTot = null;//Erro na estrutura do documento
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                    break;
            }

            Cursor.Current = Cursors.Default;
            // When no sight was added, nothing is saved.
            if (inPoints == 0)//Medição no existe
            {
                CPUserMessage.Show(CommunicationStringTable.IDS_NODATA);
                return false;
            }
            
            this.ClenUpFieldBookDoc(fieldbookDoc);
            return this.SaveFormattedDocument(true);
        }

        /// <summary>
        /// Reports whether the vertical angle in the first " 22" word of LeicaJobBuffer is above
        /// 180 degrees. bGsi16 picks a 16- or 9-character field, and a missing word or blank value
        /// gives false.
        /// </summary>
        private bool CheckAnguloVerticalGSI(bool bGsi16)
        {
            // The search always starts at index 0, so the result comes from the first " 22" in the
            // buffer as it stands at the time of the call.
            int offset = LeicaJobBuffer.IndexOf(" 22", 0);
            if (offset != -1)
            {
                int lenFieldMini = bGsi16 ? 16 : 9;
                // The offset of 7 skips the space, the two code digits and four more characters to
                // land on the sign.
                String val = LeicaJobBuffer.Substring(offset + 7, lenFieldMini);
                val = val.Substring(val.Length - 8);
                val = val.Trim();

                // A blank value returns false, which the caller treats as a direct-face reading.
                if (val.Length == 0)
                    return false;

                // The 16 characters start at the sign, so the last 8 kept here end one digit before
                // the field's end: 270 degrees, "+0000000027000000", gives "02700000", 270 here,
                // and counts as above 180.
                double ang = Convert.ToDouble(val, doubleFormatProvider) / 10000;
                return ang > 180;
            }

            return false;
        }

        /// <summary>
        /// Reads GSI point records into coordinateDoc, taking X, Y and Z from words 84 to 86 or,
        /// when any of them is missing, from words 81 to 83. Any exception becomes a message and
        /// false. Otherwise the document is saved, even when no point was added.
        /// </summary>
        private bool FormataCoordenadasGSI()
        {
            string campo = "", codigo = "";

            Cursor.Current = Cursors.WaitCursor;

            try
            {

                // Coordinates carry five implied decimals, so 123456789 becomes 1234.56789 once
                // the point is inserted below.
                int iDefaultNrDecimalPlaces = 5;
                /*Variaveis temporárias para acumular pontos*/
                string pto, ptoX, ptoY, ptoZ;

                while (true)
                {
                    // codigo is kept and attached to every later point until another code-41 word
                    // replaces it.
                    if (LeCampo(41, ref campo, true, true))
                    {
                        TiraZeros(ref campo);
                        codigo = campo;
                    }
                    else if (LeCampo(11, ref campo, true, true))//Ponto
                    {
                        // The strings are declared outside the loop, so they are cleared here to
                        // keep values from the previous point from carrying over.
                        pto = ptoX = ptoY = ptoZ = "";
                        //11 Pt no. identifier
                        TiraZeros(ref campo);
                        pto = campo;

                        bool bX, bY, bZ;
                        bX = bY = bZ = false;
                        if (LeCampo(84, ref campo, true, true))
                        {
                            ptoX = campo;
                            bX = true;
                        }
                        if (LeCampo(85, ref campo, true, true))
                        {
                            ptoY = campo;
                            bY = true;
                        }
                        if (LeCampo(86, ref campo, true, true))
                        {
                            ptoZ = campo;
                            bZ = true;
                        }
                        // Word 88 is read into campo and discarded.
                        LeCampo(88, ref campo, true, true);
                        
                        // Measurement words are read only when a coordinate is missing. Words 81
                        // to 83 then overwrite whichever of X, Y and Z they carry, even values
                        // already found in 84 to 86.
                        if (!bX || !bY || !bZ)
                        {
                            LeCampo(21, ref campo, true, true);
                            LeCampo(22, ref campo, true, true);
                            LeCampo(31, ref campo, true, true); // Distance
                            LeCampo(32, ref campo, true, true);
                            LeCampo(51, ref campo, true, true); //Hz Line Indicador de linha
                            if (LeCampo(81, ref campo, true, true))//Easting ou X
                            {
                                ptoX = campo;
                                bX = true;
                            }
                            if (LeCampo(82, ref campo, true, true))//Northing ou Y
                            {
                                ptoY = campo;
                                bY = true;
                            }
                            if (LeCampo(83, ref campo, true, true))//Height ou Z
                            {
                                ptoZ = campo;
                                bZ = true;
                            }
                            LeCampo(87, ref campo, true, true);
                        }


                        if (pto.Length > 0)
                        {
                            // A point is stored only when it has a non-empty number and all three
                            // coordinates; otherwise it is dropped without a message.
                            if (bX && bY && bZ)
                            {
                                // A value shorter than five characters makes Insert throw, and the
                                // general catch turns that into a message and false.
                                ptoX = ptoX.Insert(ptoX.Length - iDefaultNrDecimalPlaces, ".");
                                double ptoXD = Convert.ToDouble(ptoX, doubleFormatProvider);

                                ptoY = ptoY.Insert(ptoY.Length - iDefaultNrDecimalPlaces, ".");
                                double ptoYD = Convert.ToDouble(ptoY, doubleFormatProvider);

                                ptoZ = ptoZ.Insert(ptoZ.Length - iDefaultNrDecimalPlaces, ".");
                                double ptoZD = Convert.ToDouble(ptoZ, doubleFormatProvider);

                                CPCoordinate poCoord = new CPCoordinate(pto, codigo, ptoXD, ptoYD, ptoZD);
                                this.coordinateDoc.CoordinatePoints.Add(poCoord);
                            }
                        }
                    }
                    else
                        break;
                }

            }
            catch (OutOfMemoryException)
            {
                // Memory exhaustion gets its own message, tagged with the method name.
                CPUserMessage.Show(SurveyStringTable.InsufficientMemory + "-FormataCoordenadasGSI");
                return false;
            }
            catch (System.Exception e)
            {
                CPUserMessage.Show(e.Message + " FormataCoordenadasGSI");
                return false;
            }
            return this.SaveFormattedDocument(true);
        }

        #endregion

        #region Format Module 210
        /// <summary>
        /// 'Esse método terá logica somente para 210 pois somente a Sokkia com a saída C21 esta sendo utilizada
        /// </summary>
        /// <returns></returns>
        private bool FormataDados210()
        {
            Cursor.Current = Cursors.WaitCursor;

            // Converte o arquivo bruto do FC100 em um arquivo para ser lido
            // pelas rotinas do topograf
            // Este arquivo apenas transforma para o SDR20 as informacoes que
            // o FC100 r'escreve com intuito de ser usado com um SDR21
            bool isFC100 = false;
            try
            {
                // For these four models NormalizaBufferFC100 runs first, and its result alone
                // decides, together with the extension test, whether the file goes to
                // FormataCoordenadas210.
                if (selectedModel == DataColectorModel.GPT1000i ||
                    selectedModel == DataColectorModel.GPT1000iA ||
                    selectedModel == DataColectorModel.FC100 ||
                    selectedModel == DataColectorModel.FC100A)
                {
                    isFC100 = NormalizaBufferFC100();
                }

                //Apaga carateres estranhos
                for (int i = 0; i < ma_oszBuffer.Length; i++)
                {
                    // Null characters become spaces, so the later character tests see spaces
                    // instead of '\0'.
                    if (ma_oszBuffer[i] == '\0')
                        ma_oszBuffer[i] = ' ';
                }

                string szLinha = "";
                string ext = Path.GetExtension(currentDataFileName);
                // ma_obraOnFormata takes the file name without its folder or extension.
                ma_obraOnFormata = Path.GetFileNameWithoutExtension(currentDataFileName);

                // The extension test is case-insensitive through ToUpper. .C21 files and
                // normalized FC100-family buffers skip the type scan below.
                if (ext.ToUpper() == ".C21" || isFC100)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    return FormataCoordenadas210();
                }

                //Verifica se há S AR, para determinar se é observação ou coordenadas
                //Determina o tipo de dados que será formatado
                bool bAR = false;
                // next is the read position that PegaLinhaDeDadosGts210 advances. It is reset to 0
                // before the second pass.
                int next = 0;

                //Verificar se é coordenada, se positivo, puxar no método específico
                while (PegaLinhaDeDadosGts210(ref szLinha, ref next))
                {
                    //se a linha começa com ' é o cabeçalho dos dados, se é ! um cabeçalho cheio de espaços ignora
                    if (szLinha[1] != '\'')
                    {
                        // Lines with ' as their second character are headers and are skipped. For
                        // FC100 and GPT1000i, but not their A variants, lines with ! in that place
                        // are skipped too.
                        if ((selectedModel == DataColectorModel.FC100 || selectedModel == DataColectorModel.GPT1000i) && szLinha[1] == '!')
                            continue;

                        // The scan looks for '_' and takes the character two places after it as
                        // the record code. A '_' too near the end of the line ends the scan of
                        // that line.
                        for (int i = 2, Total = szLinha.Length; i < Total; i++)
                        {
                            char c = szLinha[i];

                            //Verifica se tem tratamento especial para os dados para linha que tem código é só S SD 
                            if (c == '_')
                            {
                                // O código da medição aparece depois do _
                                if (i + 2 > Total - 1)
                                    break;

                                c = szLinha[i + 2];

                                //Entra aqui quando receber coordenada
                                if (c == 'U' || c == '/' || c == 'W')
                                {
                                    // U, / or W marks a coordinate record, which settles the type
                                    // only when COORDINATES data is expected.
                                    if (dataType == ReceivingDataType.COORDINATES)
                                    {
                                        bAR = true;
                                        break;
                                    }
                                }

                                if (selectedModel == DataColectorModel.FC100 || selectedModel == DataColectorModel.FC100A || selectedModel == DataColectorModel.GPT1000i || selectedModel == DataColectorModel.GPT1000iA)
                                {
                                    // For the FC100 family a '<' code is accepted whatever the
                                    // data type.
                                    if (c == '<') // Reinversao
                                    {
                                        bAR = true;
                                        break;
                                    }
                                }

                                // For FIELDBOOK data the codes ?, W, R, ( and * are accepted. The
                                // break inside the case only leaves the switch, so the bAR test
                                // after it leaves the for loop. Every other path moves on to the
                                // next character.
                                switch (c)
                                {
                                    case '?':
                                    case 'W':
                                    case 'R':
                                    case '(':
                                    case '*':
                                        {
                                            if (dataType == ReceivingDataType.FIELDBOOK)
                                            {
                                                bAR = true;
                                                break;
                                            }
                                            continue;
                                        }
                                    default:
                                        continue;
                                }

                                if (bAR)
                                    break;
                            }
                        }
                        // Stops reading lines at the first accepted record.
                        if (bAR)
                            break;
                    }
                }

                //Verificar se linha é valida para o formato
                if (!bAR && dataType == ReceivingDataType.FIELDBOOK)
                {
                    // If no record matched the expected type, the file is rejected with a message
                    // for that type. Other data types go on to the second pass.
                    Cursor.Current = Cursors.Default;
                    CPUserMessage.Show(CommunicationStringTable.String20);
                    return false;
                }

                if (!bAR && dataType == ReceivingDataType.COORDINATES)
                {
                    Cursor.Current = Cursors.Default;
                    CPUserMessage.Show(CommunicationStringTable.String21);
                    return false;
                }

                //Caso seja medição
                next = 0;
                // The second pass reads the whole buffer from the start. For FIELDBOOK data,
                // header lines are passed to LeLinhaMedicaoGts210; for COORDINATES they are
                // skipped.
                while (PegaLinhaDeDadosGts210(ref szLinha, ref next))
                {
                    if (dataType == ReceivingDataType.COORDINATES && szLinha[1] == '\'')
                        continue;

                    if ((selectedModel == DataColectorModel.FC100 || selectedModel == DataColectorModel.GPT1000i) && szLinha[1] == '!')
                        continue;

                    //acumula dados do CPFormatter
                    LeLinhaMedicaoGts210(szLinha);
                }

                Cursor.Current = Cursors.Default;
                // RemoveUltimoPV runs only for field-book data.
                if (dataType == ReceivingDataType.FIELDBOOK && fieldbookDoc != null)
                    RemoveUltimoPV();
                this.ClenUpFieldBookDoc(fieldbookDoc);
                // The description names the collector by indexing colectorsNames with the selected
                // model's numeric value.
                fieldbookDoc.Description = string.Format(CommunicationStringTable.String22, colectorsNames[(int)selectedModel]);
                return this.SaveFormattedDocument(true);

            }
            catch (InsufficientMemoryException)
            {
                // Only InsufficientMemoryException lands here. A plain OutOfMemoryException, its
                // base type, goes to the general handler and shows the unexpected-error message.
                Cursor.Current = Cursors.Default;
                CPUserMessage.Show(SurveyStringTable.InsufficientMemory);
            }
            catch (Exception)
            {
                Cursor.Current = Cursors.Default;
                CPUserMessage.Show(CommunicationStringTable.UnexpectedError);
            }

            // Both handlers fall through to here, so any exception yields false after its message.
            return false;
        }
        #endregion
        #endregion
    }
}
