/*
 * Parses Leica GSI text received by the communication wizard into survey data: total-station
 * field-book observations for each job, or a list of coordinate points. FormataDadosCadLeica
 * splits the shared LeicaTextBuffer into the jobs in ma_aoLeicaJobs. It copies each job's slice
 * into LeicaJobBuffer and lets the field-book overload consume it word by word, loading the next
 * job's header into the dialog controls between jobs. Field reads go through LeCampo, which only
 * takes a word off the front of LeicaJobBuffer when its two-digit word index matches the requested
 * one, so the order of calls must follow the order of words in each record. Stations and sights
 * build up in the ma_poSecLei, ma_poEstacao and ma_poVisTot fields, and points in coordinateDoc,
 * before SaveFormattedDocument is called.
 */
using System;
using System.Text;
using System.Windows.Forms;
using SysaNix;
using TortaTix;
using TortaTix.Surveying;
using TortaTix.Surveying.Coordinates;
using CPGraphic.Document;

using CPEngineControl;
using Janus.Windows.GridEX.EditControls;
using Janus.Windows.EditControls;
using Janus.Windows.CalendarCombo;
using Bentley.topoGRAPH.Dialogs.DlgBasic;

namespace Bentley.topoGRAPH.Dialogs.Surveying.Communication
{
    public partial class DlgCommunicationWizard : DlgParent
    {
        /// <summary>
        /// Returns false without parsing when no GSI text was received; otherwise the result is
        /// that of the final SaveFormattedDocument call. If no job is found, the loop is skipped
        /// and only the save runs.
        /// </summary>
        private bool FormataDadosCadLeica()
        {
            if (LeicaTextBuffer.Length == 0)
                return false;

            // Jobs are only searched for while the list is still empty, so a list filled earlier
            // is reused as it is.
            if (ma_aoLeicaJobs.Count == 0)
                GetLeicaJobsFromGSI(LeicaTextBuffer);

            for (int i = 0; i < ma_aoLeicaJobs.Count; i++)
            {
                S_OBRA_LEICA obra = ma_aoLeicaJobs[i];

                // A job with both bounds known gets only its own slice, e.g. bufferIni 120 and
                // bufferFim 480 give the 360 characters starting at offset 120. A job missing
                // either bound is parsed from the whole received text.
                if (obra.bufferIni != -1 && obra.bufferFim != -1)
                    LeicaJobBuffer = LeicaTextBuffer.Substring(obra.bufferIni, obra.bufferFim - obra.bufferIni);
                else
                    LeicaJobBuffer = LeicaTextBuffer;

                // The overload consumes LeicaJobBuffer as it reads, so the slice must be assigned
                // before each job is parsed.
                FormataDadosCadLeica(obra);
                ClenUpFieldBookDoc(fieldbookDoc);
                // After job i is parsed, the controls are loaded with job i+1's header, ready for
                // its turn; nothing is loaded after the last job.
                if (i < ma_aoLeicaJobs.Count - 1)
                    FillLeicaJobData(ma_aoLeicaJobs[i + 1]);
            }

            //salva ultima obra
            return SaveFormattedDocument(true);

        }

        /// <summary>
        /// Copies a job header into the wizard's controls: the job name goes to both the job and
        /// document-name boxes, the operator to both the operator and author boxes, and the serial
        /// into the equipment combo's text.
        /// </summary>
        private void FillLeicaJobData(S_OBRA_LEICA leicaJob)
        {
            //se nao zera o calendarDate, dava erro nas exibicoes posteriores
            calendarDate.Value = new DateTime();
            editJob.Text = leicaJob.oszNomeObra;
            editOperator.Text = leicaJob.oszOperador;
            calendarDate.Value = leicaJob.data;
            comboBoxEquipment.Text = leicaJob.oszSerie;
            editDocName.Text = leicaJob.oszNomeObra;
            editAuthor.Text = leicaJob.oszOperador;
        }


        /// <summary>
        /// Reads one GSI word with word index nCod from the front of LeicaJobBuffer into oszCampo,
        /// keeping only the signed data part, and removes the word from the buffer on success. An
        /// empty buffer or a different index returns false, and the word then stays in the buffer,
        /// so callers can probe optional words one after another. On an index mismatch, oszCampo is
        /// left holding the raw text that was examined, not an empty string.
        /// </summary>
        private bool LeCampo(int nCod, ref string oszCampo, bool bCoord, bool bGsi16 = false)
        {
            oszCampo = "";
            if (LeicaJobBuffer.Length == 0)
                return false;
            // The fixed width is 15 = 2 index digits + 4 info characters + sign + 8 data digits;
            // the width of 23 allows 16 data digits.
            int nLarCampo = 15;//comprimento padrao do campo GSI 8
            if (bGsi16)//caso o checkbox de exportar GSI16 esteja marcado, compimento deve ser 23
                nLarCampo = 23;
            
            // Token mode takes a whole space-delimited token instead of a fixed width, so values
            // of any length are accepted.
            if (bCoord)
            {
                int nN = LeicaJobBuffer.IndexOf(' ', 0);
                if (nN == -1)
                {
                    // With no space left, the token runs to the end, and a space is appended so
                    // that Substring(nN + 1) below stays in range.
                    nN = LeicaJobBuffer.Length;
                    LeicaJobBuffer += ' ';
                }
                oszCampo = LeicaJobBuffer.Substring(0, nN);
                StringBuilder oszWi = new StringBuilder();
                
                // A leading '*' is skipped when the index digits are read, so "*81..00+0001234567"
                // and "81..00+0001234567" both give index 81.
                if (oszCampo[0] == '*')
                {
                    if (oszCampo.Length < 3)
                        return false;
                    oszWi.Append(oszCampo[1]);
                    oszWi.Append(oszCampo[2]);
                }
                else
                {
                    if (oszCampo.Length < 2)
                        return false;
                    oszWi.Append(oszCampo[0]);
                    oszWi.Append(oszCampo[1]);
                }
                
                // Both characters must parse as a number equal to nCod. This is checked before the
                // buffer is changed, so a mismatch leaves the token for the next probe.
                if (!CPUtils.IsNumeric(oszWi.ToString(), ".") || nCod != Convert.ToInt32(oszWi.ToString()))
                    return false;

                //RETIRA OS CARACTERES QUE NÃO SE REFEREM AS COORDENADAS, EX: SH
                int nPosN = oszCampo.IndexOf('+');
                // The value starts at the first '+', or at the first '-' only when there is no
                // '+'; e.g. "81..00+0001234567" becomes "+0001234567". A token with neither sign
                // fails even though its index matched, and it is not consumed.
                if(nPosN == -1)
                {
                    nPosN = oszCampo.IndexOf('-');
                    if (nPosN == -1)
                        return false;
                }
                oszCampo = oszCampo.Substring(nPosN);
                
                // Consumes the token, its separating space and any further spaces, so the next
                // token starts at index 0.
                LeicaJobBuffer = LeicaJobBuffer.Substring(nN + 1);
                while (LeicaJobBuffer.Length > 0)
                {
                    if (LeicaJobBuffer[0] == ' ')
                        LeicaJobBuffer = LeicaJobBuffer.Substring(1);
                    else
                        break;
                }
            }
            else
            {
                // Fixed-width mode first discards every leading character that is not a digit,
                // such as separators or a '*', so the slice starts on the index digits. This
                // skipping stays in effect even when the read then fails.
                while (LeicaJobBuffer.Length > 0 && (LeicaJobBuffer[0] < '0' || LeicaJobBuffer[0] > '9'))
                    LeicaJobBuffer = LeicaJobBuffer.Substring(1);
                // Too few characters left for a whole word counts as end of data and leaves
                // oszCampo empty.
                if (LeicaJobBuffer.Length < nLarCampo)
                    return false;
                oszCampo = LeicaJobBuffer.Substring(0, nLarCampo);
                StringBuilder oszWi = new StringBuilder();
                oszWi.Append(oszCampo[0]);
                oszWi.Append(oszCampo[1]);
                // The slice is assigned before the index check, so on a mismatch oszCampo holds
                // the raw 15 or 23 characters while the buffer still starts with them.
                if (!CPUtils.IsNumeric(oszWi.ToString(), ".") || nCod != Convert.ToInt32(oszWi.ToString()))
                    return false;
                // Drops the index and info characters up to the sign; e.g. "21.324+09012345"
                // becomes "+09012345".
                while (oszCampo[0] != '+' && oszCampo[0] != '-')
                    oszCampo = oszCampo.Substring(1);
                // Only a matching word is consumed, exactly nLarCampo characters; its trailing
                // separator is skipped by the next fixed-width call.
                LeicaJobBuffer = LeicaJobBuffer.Substring(nLarCampo);
            }
            return true;
        }

        /// <summary>
        /// Verifica se o próximo ângulo vertical (campo 22) é maior que 180 graus
        /// </summary>
        /// <returns></returns>
        private bool CheckAnguloVerticalLeica()
        {
            //V ; cálculos automáticos para o ângulo horizontal e a distância
            int indexV = LeicaJobBuffer.IndexOf(" 22", 0);
            if (indexV != -1)
            {
                // Skipping the space and the 6 index and info characters lands on the sign, and 9
                // characters cover the sign and 8 digits; e.g. " 22.324+27012345" gives
                // "+27012345". The first such word still in the buffer is examined without being
                // consumed, so calling this before a record's WI 22 is read tests that record's
                // vertical angle.
                string anguloV = LeicaJobBuffer.Substring(indexV + 7, 9);
                anguloV = anguloV.Trim();
                if (anguloV.Length == 0)
                    return false;
                // The 8 digits carry five implied decimals: 27012345 / 100000 = 270.12345, above
                // 180, so the result is true, while 09012345 gives 90.12345 and false. Callers
                // treat false as a first-face reading.
                double anguloVD = Convert.ToDouble(anguloV, this.doubleFormatProvider) / 100000;
                return anguloVD > 180;
            }
            return false;
        }

        /// <summary>
        /// Lê as medições da obra Leica do buffer e preenche a caderneta de campo
        /// </summary>
        private void FormataDadosCadLeica(S_OBRA_LEICA pObra)
        {

            // Text that IsLeicaFieldBookDatFormat rejects is reported to the user, and nothing is
            // parsed for this job.
            if (!IsLeicaFieldBookDatFormat(LeicaJobBuffer))
            {
                CPUserMessage.Show(CommunicationStringTable.IDS_NAO_MEDICOES, MessageType.Message);
                return;
            }

            // State carried across records of this job: oszPMedido keeps the last plain WI 41
            // value, oszCodLeica and code come from a SEC record and serve only the next WI 11
            // sight, and szObs collects COMANDO values until a first-face WI 11 sight takes them.
            string oszPMedido = "";
            string oszCodLeica = "";
            string code = "";
            string szObs = "";

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            // Each pass reads one record, which must start with a WI 41 command or code word or
            // with a WI 11 point word; anything else ends the loop.
            while (true)
            {
                string dat = "";
                if (LeCampo(41, ref dat, false, false))
                {
                    TiraZeros(ref dat);
                    // The WI 41 value, after TiraZeros, selects the kind of record by comparison
                    // with the command strings.
                    if (String.Equals(dat, CommunicationStringTable.IDS_OCUPAR, StringComparison.OrdinalIgnoreCase) ||
                        String.Equals(dat, CommunicationStringTable.IDS_ESTACAO, StringComparison.OrdinalIgnoreCase))//Novo comando de definição de Descarga: CT = Comando Topográfico
                    {
                        // A station with no sightings yet is reused instead of adding another, so
                        // consecutive station records without observations only rename that same
                        // station.
                        if (ma_poEstacao == null || ma_poEstacao.SightedPoints.Count != 0)
                        {
                            // New stations are appended to ma_poSecLei, so they keep the order in
                            // which they appear in the file.
                            ma_poEstacao = new TortaTix.Surveying.CPSurveyStation();
                            ma_poSecLei.Stations.Add(ma_poEstacao);
                        }

                        string astr = "";
                        LeCampo(42, ref astr, false, false);
                        TiraZeros(ref astr);
                        dat = "";
                        LeCampo(43, ref dat, false, false);
                        TiraZeros(ref dat);
                        // The station name joins the WI 42 and WI 43 values, e.g. "A" and "12"
                        // give "A12".
                        ma_poEstacao.Name = astr + dat;

                        dat = "";
                        LeCampo(44, ref dat, false, false);
                        // Instrument height is the WI 44 value divided by 1000, so "+00001550"
                        // gives 1.55; an empty value stores PositiveInfinity.
                        ma_poEstacao.InstrumentHeight = (dat.Length == 0 ? double.PositiveInfinity : Convert.ToDouble(dat, this.doubleFormatProvider) / 1000);
                        // WI 45 and 46 are read only to move past them; their values are
                        // discarded.
                        LeCampo(45, ref dat, false, false);
                        LeCampo(46, ref dat, false, false);

                    }

                    else if (String.Equals(dat, CommunicationStringTable.IDS_RE, StringComparison.OrdinalIgnoreCase) ||
                             String.Equals(dat, CommunicationStringTable.IDS_LEICA_REINVERTIDA, StringComparison.OrdinalIgnoreCase) ||
                             String.Equals(dat, CommunicationStringTable.IDS_CHARRE, StringComparison.OrdinalIgnoreCase) ||
                             String.Equals(dat, CommunicationStringTable.IDS_CHARREINVERTIDA, StringComparison.OrdinalIgnoreCase))//Novo comando de definição de Descarga: CT = Comando Topográfico
                    {
                        // A vertical angle of 180 degrees or less counts as the first face and
                        // starts a new backsight attached to the station. Above 180, the readings
                        // go to the reverse members of the sight already in ma_poVisTot, pairing
                        // the second face with the previous first-face sight.
                        bool bIsDirect = !CheckAnguloVerticalLeica();
                        if (bIsDirect)
                        {
                            ma_poVisTot = new TortaTix.Surveying.CPSurveySightedPointTS();
                            ma_poVisTot.TypeOfSight = SightType.BackSight;
                            ma_poEstacao.AddSightedPoint(ma_poVisTot);
                        }


                        // A second-face reading with no earlier sight gets a fresh backsight that
                        // is not added to any station.
                        if (ma_poVisTot == null)
                        {
                            ma_poVisTot = new TortaTix.Surveying.CPSurveySightedPointTS();
                            ma_poVisTot.TypeOfSight = SightType.BackSight;
                        }
                        //nao setado
                        string astr = "";
                        LeCampo(42, ref astr, false, false);
                        TiraZeros(ref astr);
                        dat = "";
                        LeCampo(43, ref dat, false, false);
                        TiraZeros(ref dat);
                        if (bIsDirect)
                            ma_poVisTot.Name = astr + dat;
                        dat = "";
                        LeCampo(44, ref dat, false, false);//altura da mira
                        LeCampo(45, ref dat, false, false);
                        LeCampo(46, ref dat, false, false);//altura instrumental


                        // Everything below needs the WI 11 word. Without it, ma_poVisTot is
                        // cleared, so a following second-face reading has no earlier sight to pair
                        // with.
                        if (LeCampo(11, ref dat, false, false))
                        {//angulo azimutal
                            // A first-face sight that got no name from WI 42 and 43 takes the WI
                            // 11 value as its name.
                            if (bIsDirect && ma_poVisTot.Name.Length == 0)
                            { 
                                TiraZeros(ref dat);
                                ma_poVisTot.Name = dat;
                            }
                            LeCampo(21, ref dat, false, false);

                            // A point is inserted after the fourth character, which keeps the sign
                            // plus three integer degree digits: "+09012345" becomes "+090.12345",
                            // parsed as 90.12345.
                            dat = dat.Insert(4, ".");
                            if (bIsDirect)
                                ma_poVisTot.DirectHorizontalAngle.Degree = Convert.ToDouble(dat, this.doubleFormatProvider);
                            else
                                ma_poVisTot.ReverseHorizontalAngle.Degree = Convert.ToDouble(dat, this.doubleFormatProvider);
                            LeCampo(22, ref dat, false, false);

                            dat = dat.Insert(4, ".");
                            if (bIsDirect)
                                ma_poVisTot.DirectVerticalAngle.Degree = Convert.ToDouble(dat, this.doubleFormatProvider);
                            else
                                ma_poVisTot.ReverseVerticalAngle.Degree = Convert.ToDouble(dat, this.doubleFormatProvider);
                            
                            //distancia inclinada
                            LeCampo(31, ref dat, false, false);
                            // Slope distance (WI 31) and signal height (WI 87) are divided by 1000
                            // and stored only for the first face; an empty value stores null. WI
                            // 51 and 88 are read past and discarded.
                            if (bIsDirect)
                                ma_poVisTot.SlopeDistance = (dat.Length != 0 ? Convert.ToDouble(dat, this.doubleFormatProvider) / 1000 : null);

                            LeCampo(51, ref dat, false, false);

                            //altura do prisma
                            LeCampo(87, ref dat, false, false);
                            if (bIsDirect)
                                ma_poVisTot.SignalHeight = (dat.Length != 0 ? Convert.ToDouble(dat, this.doubleFormatProvider) / 1000 : null);
                            LeCampo(88, ref dat, false, false);

                            //CHANGE:version 20.02.04 se originou de uma vante RE/RR não faz sentido adicionar a basepoint não setado
                            if (ma_poEstacao != null)
                            {
                                // Without a current station, the sight is dropped by clearing
                                // ma_poVisTot; with one, only a first-face sight is added to its
                                // SightedPoints.
                                if (bIsDirect)
                                    ma_poEstacao.SightedPoints.Add(ma_poVisTot);
                            }
                            else
                                ma_poVisTot = null;
                        }
                        else
                            ma_poVisTot = null;
                    }
                    else if (String.Equals(dat, CommunicationStringTable.IDS_VANTE, StringComparison.OrdinalIgnoreCase) ||
                        String.Equals(dat, CommunicationStringTable.IDS_LEICA_VANTEINVERTIDA, StringComparison.OrdinalIgnoreCase) ||
                        String.Equals(dat, CommunicationStringTable.IDS_CHARVANTE) || 
                        String.Equals(dat, CommunicationStringTable.IDS_CHARVANTEINVERTIDA))
                    {
                        // Same face handling as the branch above, except that a new first-face
                        // sight is only added to the station at the end, not when it is created.
                        // The last two string tests for this branch are case-sensitive, unlike the
                        // first two.
                        bool bIsReverseED = !CheckAnguloVerticalLeica();
                        if (bIsReverseED)
                        {
                            ma_poVisTot = new TortaTix.Surveying.CPSurveySightedPointTS();
                            ma_poVisTot.TypeOfSight = SightType.BackSight;
                        }
                        //nao setado
                        string astr = "";
                        LeCampo(42, ref astr, false, false);
                        TiraZeros(ref astr);
                        dat = "";
                        LeCampo(43, ref dat, false, false);
                        TiraZeros(ref dat);
                        if (bIsReverseED)
                            ma_poVisTot.Name = astr + dat;
                        dat = "";
                        LeCampo(44, ref dat, false, false);//altura da mira
                        LeCampo(45, ref dat, false, false);
                        LeCampo(46, ref dat, false, false);//altura instrumental


                        if (LeCampo(11, ref dat, false, false))
                        {//angulo azimutal
                            if (bIsReverseED && ma_poVisTot.Name.Length == 0)
                            {
                                TiraZeros(ref dat);
                                ma_poVisTot.Name = dat;
                            }
                            LeCampo(21, ref dat, false, false);

                            dat = dat.Insert(4, ".");
                            if (bIsReverseED)
                                ma_poVisTot.DirectHorizontalAngle.Degree = Convert.ToDouble(dat, this.doubleFormatProvider);
                            else
                                ma_poVisTot.ReverseHorizontalAngle.Degree = Convert.ToDouble(dat, this.doubleFormatProvider);
                            LeCampo(22, ref dat, false, false);

                            dat = dat.Insert(4, ".");
                            if (bIsReverseED)
                                ma_poVisTot.DirectVerticalAngle.Degree = Convert.ToDouble(dat, this.doubleFormatProvider);
                            else
                                ma_poVisTot.ReverseVerticalAngle.Degree = Convert.ToDouble(dat, this.doubleFormatProvider);

                            //distancia inclinada
                            LeCampo(31, ref dat, false, false);
                            if (bIsReverseED)
                                ma_poVisTot.SlopeDistance = (dat.Length != 0 ? Convert.ToDouble(dat, this.doubleFormatProvider) / 1000 : null);

                            LeCampo(51, ref dat, false, false);

                            //altura do prisma
                            LeCampo(87, ref dat, false, false);
                            if (bIsReverseED)
                                ma_poVisTot.SignalHeight = (dat.Length != 0 ? Convert.ToDouble(dat, this.doubleFormatProvider) / 1000 : null);
                            LeCampo(88, ref dat, false, false);

                            //CHANGE:version 20.02.04 se originou de uma vante RE/RR não faz sentido adicionar a basepoint não setado
                            if (ma_poEstacao != null)
                            {
                                if (bIsReverseED)
                                    ma_poEstacao.SightedPoints.Add(ma_poVisTot);
                            }
                            else
                                ma_poVisTot = null;
                        }
                        else
                            ma_poVisTot = null;
                    }
                    else if (String.Equals(dat, CommunicationStringTable.IDS_LEICAAUXILIAR) ||
                        String.Equals(dat, CommunicationStringTable.IDS_AUX) ||
                        String.Equals(dat, CommunicationStringTable.IDS_CHARAUXILIAR) || 
                        String.Equals(dat, CommunicationStringTable.IDS_CHARAUXILIARINVERTIDA))//Novo comando de definição de Descarga: CT = Comando Topográfico
                    {
                        // Auxiliary records follow the same face logic, creating the sight with
                        // SightType.Auxiliary; all four string tests for this branch are
                        // case-sensitive.
                        bool bIsAux = !CheckAnguloVerticalLeica();
                        if (bIsAux)
                        {
                            ma_poVisTot = new TortaTix.Surveying.CPSurveySightedPointTS();
                            ma_poVisTot.TypeOfSight = SightType.Auxiliary;
                        }
                        //nao setado
                        string astr = "";
                        LeCampo(42, ref astr, false, false);
                        TiraZeros(ref astr);
                        dat = "";
                        LeCampo(43, ref dat, false, false);
                        TiraZeros(ref dat);
                        if (bIsAux)
                            ma_poVisTot.Name = astr + dat;
                        dat = "";
                        LeCampo(44, ref dat, false, false);//altura da mira
                        LeCampo(45, ref dat, false, false);
                        LeCampo(46, ref dat, false, false);//altura instrumental


                        if (LeCampo(11, ref dat, false, false))
                        {//angulo azimutal
                            if (bIsAux && ma_poVisTot.Name.Length == 0)
                            {
                                TiraZeros(ref dat);
                                ma_poVisTot.Name = dat;
                            }
                            LeCampo(21, ref dat, false, false);

                            dat = dat.Insert(4, ".");
                            if (bIsAux)
                                ma_poVisTot.DirectHorizontalAngle.Degree = Convert.ToDouble(dat, this.doubleFormatProvider);
                            else
                                ma_poVisTot.ReverseHorizontalAngle.Degree = Convert.ToDouble(dat, this.doubleFormatProvider);
                            LeCampo(22, ref dat, false, false);

                            dat = dat.Insert(4, ".");
                            if (bIsAux)
                                ma_poVisTot.DirectVerticalAngle.Degree = Convert.ToDouble(dat, this.doubleFormatProvider);
                            else
                                ma_poVisTot.ReverseVerticalAngle.Degree = Convert.ToDouble(dat, this.doubleFormatProvider);

                            //distancia inclinada
                            LeCampo(31, ref dat, false, false);
                            if (bIsAux)
                                ma_poVisTot.SlopeDistance = (dat.Length != 0 ? Convert.ToDouble(dat, this.doubleFormatProvider) / 1000 : null);

                            LeCampo(51, ref dat, false, false);

                            //altura do prisma
                            LeCampo(87, ref dat, false, false);
                            if (bIsAux)
                                ma_poVisTot.SignalHeight = (dat.Length != 0 ? Convert.ToDouble(dat, this.doubleFormatProvider) / 1000 : null);
                            LeCampo(88, ref dat, false, false);

                            //CHANGE:version 20.02.04 se originou de uma vante RE/RR não faz sentido adicionar a basepoint não setado
                            if (ma_poEstacao != null)
                            {
                                if (bIsAux)
                                    ma_poEstacao.SightedPoints.Add(ma_poVisTot);
                            }
                            else
                                ma_poVisTot = null;
                        }
                        else
                            ma_poVisTot = null;
                    }
                    else if (String.Equals(dat, "COMANDO", StringComparison.OrdinalIgnoreCase))//BUG:20.02.2 chave GSI com nome igual a COMANDO não estava sendo reconhecido como uma chave
                    {
                        // Each non-empty WI 42 to 46 value is appended with a leading comma, so
                        // "A" and "B" give ",A,B". The text is kept until the next first-face WI
                        // 11 sight uses it in its description.
                        if (LeCampo(42, ref dat, false, false))
                        {
                            TiraZeros(ref dat);
                            if (dat.Length > 0)
                                szObs += ',' + dat;
                        }
                        if (LeCampo(43, ref dat, false, false))
                        {
                            TiraZeros(ref dat);
                            if (dat.Length > 0)
                                szObs += ',' + dat;
                        }
                        if (LeCampo(44, ref dat, false, false))
                        {
                            TiraZeros(ref dat);
                            if (dat.Length > 0)
                                szObs += ',' + dat;
                        }
                        if (LeCampo(45, ref dat, false, false))
                        {
                            TiraZeros(ref dat);
                            if (dat.Length > 0)
                                szObs += ',' + dat;
                        }
                        if (LeCampo(46, ref dat, false, false))
                        {
                            TiraZeros(ref dat);
                            if (dat.Length > 0)
                                szObs += ',' + dat;
                        }
                    }
                    else if (String.Equals(dat, "SEC", StringComparison.OrdinalIgnoreCase))
                    {
                        // WI 42, 43 and 44 fill astr, szn and szr only when present; WI 45 and 46
                        // are read past.
                        string astr = "";
                        string szn = "";
                        string szr = "";
                        if (LeCampo(42, ref dat, false, false))
                        {
                            TiraZeros(ref dat);
                            astr = dat;
                        }
                        if (LeCampo(43, ref dat, false, false))
                        {
                            TiraZeros(ref dat);
                            szn = dat;
                        }
                        if (LeCampo(44, ref dat, false, false))
                        {
                            TiraZeros(ref dat);
                            szr = dat;
                            // Values longer than three characters get a comma after the second
                            // character: "1234" becomes "12,34".
                            if (szr.Length > 3)
                                szr = szr.Insert(2, ",");
                        }
                        // The next WI 11 sight takes code as its name and oszCodLeica as its
                        // description, e.g. astr "10" and szr "12,34" give ".10+12,34".
                        code = szn;
                        oszCodLeica = "." + astr + '+' + szr;
                        LeCampo(45, ref dat, false, false);
                        LeCampo(46, ref dat, false, false);
                    }
                    else if (String.Equals(dat, CommunicationStringTable.IDS_INICIO, StringComparison.OrdinalIgnoreCase))
                    {//FIX:version 20.02.05 adição de obra parada a meio do arquivo
                        // Their WI 42 to 44 words are consumed and ignored, so such a record does
                        // not stop parsing.
                        LeCampo(42, ref dat, false, false);
                        LeCampo(43, ref dat, false, false);
                        LeCampo(44, ref dat, false, false);
                    }
                    else
                    {//ok
                        // Any other WI 41 value is kept in oszPMedido and ends the description of
                        // each later WI 11 sight without SEC data, until another such record
                        // replaces it.
                        TiraZeros(ref dat);
                        oszPMedido = dat;
                        LeCampo(42, ref dat, false, false);
                        LeCampo(43, ref dat, false, false);
                        LeCampo(44, ref dat, false, false);
                        LeCampo(45, ref dat, false, false);
                        LeCampo(46, ref dat, false, false);
                    }

                }
                else if (LeCampo(11, ref dat, false, false))
                {//leitura dos angulos HZ e V dos visados
                    // A record starting directly with WI 11 uses the same face test: the first
                    // face creates a new backsight, and the second face fills the reverse readings
                    // of ma_poVisTot.
                    bool bIsVisRR = !CheckAnguloVerticalLeica();
                    if (bIsVisRR)
                    {
                        ma_poVisTot = new TortaTix.Surveying.CPSurveySightedPointTS();
                        ma_poVisTot.TypeOfSight = SightType.BackSight;
                    }
                    TiraZeros(ref dat);

                    if (bIsVisRR)
                    {
                        // The name prefers the code from a preceding SEC record over the WI 11
                        // value.
                        if (code.Length > 0)
                            ma_poVisTot.Name = code;
                        else
                            ma_poVisTot.Name = dat;

                        // The description is the SEC text if there is any. Otherwise it is the
                        // pending COMANDO text followed by '-', then oszPMedido; e.g. ",A,B" and
                        // "P1" give ",A,B-P1". The COMANDO text is cleared once used.
                        if (oszCodLeica.Length > 0)
                            ma_poVisTot.Description = oszCodLeica;
                        else
                        {
                            ma_poVisTot.Description = "";
                            if (szObs.Length > 0)
                            {
                                ma_poVisTot.Description += szObs + '-';
                                szObs = "";
                            }
                            ma_poVisTot.Description += oszPMedido;
                        }
                    }

                    dat = "";
                    LeCampo(21, ref dat, false, false);
                    dat = dat.Insert(4, ".");
                    if (bIsVisRR)
                        ma_poVisTot.DirectHorizontalAngle.Degree = Convert.ToDouble(dat, this.doubleFormatProvider);
                    else
                        ma_poVisTot.ReverseHorizontalAngle.Degree = Convert.ToDouble(dat, this.doubleFormatProvider);

                    dat = "";
                    LeCampo(22, ref dat, false, false);

                    dat = dat.Insert(4, ".");
                    if (bIsVisRR)
                        ma_poVisTot.DirectVerticalAngle.Degree = Convert.ToDouble(dat, this.doubleFormatProvider);
                    else
                        ma_poVisTot.ReverseVerticalAngle.Degree = Convert.ToDouble(dat, this.doubleFormatProvider);

                    dat = "";
                    // Slope distance and signal height are stored only for the first face, divided
                    // by 1000, so "+00012345" gives 12.345.
                    LeCampo(31, ref dat, false, false);//SD
                    if (bIsVisRR)
                        ma_poVisTot.SlopeDistance = (dat.Length != 0 ? Convert.ToDouble(dat, this.doubleFormatProvider) / 1000 : null);

                    //Read measured Slop distance
                    LeCampo(51, ref dat, false, false);

                    dat = "";
                    LeCampo(87, ref dat, false, false);
                    if (bIsVisRR)
                        ma_poVisTot.SignalHeight = (dat.Length != 0 ? Convert.ToDouble(dat, this.doubleFormatProvider) / 1000 : null);
                    dat = "";
                    LeCampo(88, ref dat, false, false);

                    //CHANGE:version 20.02.04 se originou de uma vante RE/RR não faz sentido adicionar a basepoint não setado
                    if (ma_poEstacao != null)
                    {
                        if (bIsVisRR)
                            ma_poEstacao.SightedPoints.Add(ma_poVisTot);
                    }
                    else
                        ma_poVisTot = null;

                    // SEC data serves a single sight, so it is cleared here after either face.
                    oszCodLeica = "";
                    code = "";
                }
                else
                {
                    // A record beginning with any other word index, or too little text left, ends
                    // this job's parsing.
                    break;
                }
            }
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Reads coordinate points from LeicaJobBuffer in token mode, adds them to coordinateDoc,
        /// and returns the result of SaveFormattedDocument. It returns false without saving when
        /// the first WI 11 token is missing, when a point lacks WI 81, 82 or 83, or when parsing
        /// throws.
        /// </summary>
        private bool FormataDadosCoordLeica()
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            string name = "";
            // The first WI 11 token must be present and is consumed before the loop.
            if (!LeCampo(11, ref name, true, false))
                return false;
            try
            {
                int precision = 3;
                // Four implied decimals are used when any WI 81 or 82 token still in the buffer
                // matches the literal "81...6+"-style patterns checked here, otherwise three.
                if (LeicaJobBuffer.IndexOf("81...6+", 0) != -1 || LeicaJobBuffer.IndexOf("81...6-", 0) != -1 || LeicaJobBuffer.IndexOf("82...6+", 0) != -1 || LeicaJobBuffer.IndexOf("82...6-", 0) != -1)
                    precision = 4;
                // Points are read while the buffer starts with another WI 11 token.
                while (LeCampo(11, ref name, true, false))
                {
                    // Each iteration requires WI 81, 82 and 83 tokens in that order.
                    if (!LeCampo(81, ref name, true, false) || !LeCampo(82, ref name, true, false) || !LeCampo(83, ref name, true, false))
                        return false;

                    string oszName = "";
                    string code = "";
                    double dblX = Double.PositiveInfinity;
                    double dblY = Double.PositiveInfinity;
                    double dblZ = Double.PositiveInfinity;
                    TiraZeros(ref name);
                    oszName = name;
                    LeCampo(81, ref name, true, false);
                    // A point is added only when both its WI 81 and WI 82 values are numeric; a
                    // non-numeric value skips the point.
                    if (CPUtils.IsNumeric(name, "."))
                    {
                        // A value without '.' gets one inserted precision digits from the end:
                        // with precision 3, "+0001234567" becomes "+0001234.567", i.e. 1234.567.
                        // When the WI 81 value already has a point, none is inserted into any
                        // coordinate, and WI 81 is stored as Y and WI 82 as X.
                        bool useDecimal = true;
                        if (name.IndexOf('.') == -1)
                            useDecimal = false;

                        if (!useDecimal)
                        {
                            name = name.Insert(name.Length - precision, ".");
                            dblX = Convert.ToDouble(name, this.doubleFormatProvider);
                        }
                        else
                            dblY = Convert.ToDouble(name, this.doubleFormatProvider);
                        LeCampo(82, ref name, true, false);
                        if (CPUtils.IsNumeric(name, "."))
                        {
                            if (!useDecimal)
                            {
                                name = name.Insert(name.Length - precision, ".");
                                dblY = Convert.ToDouble(name, this.doubleFormatProvider);
                            }
                            else
                                dblX = Convert.ToDouble(name, this.doubleFormatProvider);
                            LeCampo(83, ref name, true, false);
                            // An empty WI 83 value leaves Z at PositiveInfinity.
                            if (name.Length > 0)
                            {
                                if (!useDecimal)
                                    name = name.Insert(name.Length - precision, ".");
                                dblZ = Convert.ToDouble(name, this.doubleFormatProvider);
                            }
                            // A trailing WI 41 token, when present, becomes the point's code;
                            // otherwise the code is empty.
                            if (LeCampo(41, ref name, true, false))
                            {
                                TiraZeros(ref name);
                                code = name;
                            }
                            coordinateDoc.CoordinatePoints.Add(new CPCoordinate(oszName, code, dblX, dblY, dblZ));
                        }
                    }
                }

            }
            catch (OutOfMemoryException)
            {
                // Failures are reported with the method name appended, the cursor is reset and
                // false is returned, so nothing is saved.
                CPUserMessage.Show(SurveyStringTable.InsufficientMemory + "-FormataDadosCoordLeica", MessageType.Message);
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                return false;
            }
            catch (Exception exp)
            {
                CPUserMessage.Show(exp.Message + " FormataDadosCoordLeica", MessageType.Message);
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                return false;
            }
            bool result = SaveFormattedDocument(true);
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            return result;
        }

        /// <summary>
        /// Copies the first job's header into the ref arguments when any job exists; with no jobs,
        /// each argument keeps its incoming value. When it copies, the equipment type is set to
        /// DistanceMeter; tachSerial and angleUnit are not assigned in either case.
        /// </summary>
        private void GetFirstLeicaJobData(ref string jobName, ref string operatorName, ref DateTime date, ref EquipmentType equipmentType, ref string equipSerial, ref string tachSerial, ref AngularUnit angleUnit)
        {
            if (ma_aoLeicaJobs.Count > 0)
            {
                S_OBRA_LEICA infoJobLeica = ma_aoLeicaJobs[0];
                jobName = infoJobLeica.oszNomeObra;
                operatorName = infoJobLeica.oszOperador;
                date = infoJobLeica.data;
                equipmentType = EquipmentType.DistanceMeter;
                equipSerial = infoJobLeica.oszEquipamento;
            }
            
        }

        
    }
}
