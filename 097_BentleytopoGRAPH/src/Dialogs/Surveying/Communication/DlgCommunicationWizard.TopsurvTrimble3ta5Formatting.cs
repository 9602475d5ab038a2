/*
 * Turns raw surveying text into station and sighted-point objects, or into reformatted output
 * lines, using fixed column positions. LeLinhaMedicaoTOPSURV handles one line per call and keeps
 * its progress in shared fields: the current station, the pending sighted point and the indices of
 * the last back sight, fore sight and radial shot. Lines must therefore arrive in order, with a
 * station line before its measurements. FormataDadosTrimble3305Dr reads the text already in
 * ma_oszBuffer, builds new lines through the Adiciona helpers, writes them back to ma_oszBuffer
 * and passes them to FormataDadosPsion. The remaining helpers convert angle units or cut
 * fixed-width records from oszDataBuffer.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Janus.Windows.GridEX;
using Janus.Windows.EditControls;
using Bentley.topoGRAPH.Dialogs.DlgBasic;
using Janus.Windows.CalendarCombo;

namespace Bentley.topoGRAPH.Dialogs.Surveying.Communication
{
    public partial class DlgCommunicationWizard : DlgParent
    {
        /// <summary>
        /// Parses one line into ma_poEstacao and ma_poVisTot. The ref parameter is only read, never
        /// reassigned. Any exception is caught at the end and reported, so the caller can go on to
        /// the next line. Changes made before the failure remain in place.
        /// </summary>
        private void LeLinhaMedicaoTOPSURV(ref string oszLinhaDeDados)
        {
            // The branch chosen for a sight is picked by comparing the code field read from the
            // line with these table strings.
            string oszCharRe = CommunicationStringTable.IDS_CHARRE;
            string oszCharVante = CommunicationStringTable.IDS_CHARVANTE;
            string oszReInvertida = CommunicationStringTable.IDS_CHARREINVERTIDA;
            string oszVanteInvertida = CommunicationStringTable.IDS_CHARVANTEINVERTIDA;
            string oszAux = CommunicationStringTable.IDS_CHARAUXILIAR;
            string oszAuxInvertida = CommunicationStringTable.IDS_CHARAUXILIARINVERTIDA;
            string oszIntersecao = CommunicationStringTable.IDS_CHARINTERSECAO;

            string oszPon = "";
            string oszTmp = "";
            string oszTex = "";
            int nIndChar = 0;

            try
            {
                // In fieldbook mode, an apostrophe as the second character marks a new station.
                // The three indices go back to -1 so that reverse readings cannot attach to points
                // of the previous station.
                if (this.dataType == DlgCommunicationWizard.ReceivingDataType.FIELDBOOK && oszLinhaDeDados[1] == '\'')
                {
                    this.ma_nUltimaRe = -1;
                    this.ma_nUltimaVante = -1;
                    this.ma_nUltimaIrrad = -1;
                    RemoveUltimoPV();
                    // The new station starts with one empty sighted point, which is the slot the
                    // next measurement fills. Each branch that fills it appends a fresh one.
                    // Because the slot stays last, Count - 1 taken before that append is the index
                    // of the point just filled.
                    this.ma_poEstacao = new TortaTix.Surveying.CPSurveyStation();
                    this.ma_poSecLei.Stations.Add(this.ma_poEstacao);
                    this.ma_poVisTot = new TortaTix.Surveying.CPSurveySightedPointTS();
                    this.ma_poEstacao.SightedPoints.Add(this.ma_poVisTot);

                    // The station line has three fields: name from column 2 (width 15), then
                    // description (width 15), then instrument height (width 5). Each PegaDado call
                    // starts where the previous one ended.
                    nIndChar = PegaDado(ref oszPon, oszLinhaDeDados, 2, 15);
                    this.ma_poEstacao.Name = oszPon;
                    nIndChar = PegaDado(ref oszTex, oszLinhaDeDados, nIndChar, 15);
                    TrocaJogoVelhaPorVirgula(ref oszTex);
                    this.ma_poEstacao.Description = oszTex;
                    oszTmp = "";
                    nIndChar = PegaDado(ref oszTmp, oszLinhaDeDados, nIndChar, 5);
                    // A non-numeric height throws and is caught below. The station is already
                    // added by then and keeps its name and description.
                    double dHi = Convert.ToDouble(oszTmp, this.doubleFormatProvider);
                    this.ma_poEstacao.InstrumentHeight = dHi;
                    return;
                }
                // The name field of a measurement line starts at the same column. One is
                // subtracted because the loop below increments before it reads, so the scan begins
                // at the index PegaDado returned.
                nIndChar = PegaDado(ref oszPon, oszLinhaDeDados, 2, 15) - 1;
                
                char chTip;
                int nTamLinha = oszLinhaDeDados.Length;
                // Scans forward for the record marker: '?' for a line with distances and angles,
                // '<' for an angle-only reference. A line with neither marker is ignored.
                do
                {
                    if (++nIndChar >= nTamLinha)
                        return;
                    chTip = oszLinhaDeDados[nIndChar];
                }
                while ((chTip != '?') && (chTip != '<'));

                // A measurement has nowhere to go until a station line has created ma_poEstacao,
                // so the line is dropped.
                if (chTip == '\0' || this.ma_poEstacao == null)
                    return;

                oszTmp = "";
                TortaTix.General.CPAngle angh = new TortaTix.General.CPAngle();
                TortaTix.General.CPAngle angv = new TortaTix.General.CPAngle();
                bool bRe = false;
                // For '<' the 24 characters after the marker are read, and characters 8–14 give
                // the horizontal angle. Both distances are cleared and the vertical angle stays at
                // its default. bRe forces a back sight whatever the code field says.
                if (chTip == '<')
                {
                    string oszAux1 = "";
                    nIndChar = PegaDado(ref oszAux1, oszLinhaDeDados, nIndChar + 1, 24);
                    char chAux = oszAux1[20];
                    oszTmp = oszAux1.Substring(0, 7);
                    TortaTix.General.CPAngle angAux = new TortaTix.General.CPAngle();
                    InterAng(oszTmp, out angAux, false);
                    oszTmp = oszAux1.Substring(8, 7);
                    InterAng(oszTmp, out angh, false);
                    this.ma_poVisTot.SlopeDistance = null;
                    this.ma_poVisTot.HorizontalDistance = null;
                    bRe = true;
                }
                else if (chTip == '?')
                {
                    // For '?' one more character after the marker is skipped before 48 characters
                    // are read. The layout is: 0–7 slope distance, 9–15 vertical angle, 17–23
                    // horizontal angle, 26–33 horizontal distance. Both distances are divided by
                    // 1000, so "00012345" gives 12.345.
                    string oszAux1 = "";
                    nIndChar = PegaDado(ref oszAux1, oszLinhaDeDados, nIndChar + 2, 48);
                    int index = (chTip == '(' || chTip == '*')
                        ? 27
                        : 24;
                    char chAux = oszAux1[index];
                    oszTmp = oszAux1.Substring(0, 8);
                    this.ma_poVisTot.SlopeDistance = Convert.ToDouble(oszTmp, this.doubleFormatProvider) / 1000;
                    oszTmp = oszAux1.Substring(9, 7);
                    InterAng(oszTmp, out angv, false);
                    oszTmp = oszAux1.Substring(17, 7);
                    InterAng(oszTmp, out angh, false);
                    oszTmp = oszAux1.Substring(26, 8);
                    this.ma_poVisTot.HorizontalDistance = Convert.ToDouble(oszTmp, this.doubleFormatProvider) / 1000;
                }

                // The next field, up to 15 characters, holds the sight code or point description.
                // A leading '*' is blanked and the text trimmed, so "*ABC" compares as "ABC".
                nIndChar = PegaDado(ref oszTmp, oszLinhaDeDados, nIndChar, 15);
                if (oszTmp.Length > 0 && oszTmp[0] == '*')
                {
                    StringBuilder oSB = new StringBuilder(oszTmp);
                    oSB[0] = ' ';
                    oszTmp = oSB.ToString().Trim();
                }
                string oszAlt = "";
                // The signal height field is read in both cases so the position advances. For a
                // '<' line it is discarded and the height set to null.
                nIndChar = PegaDado(ref oszAlt, oszLinhaDeDados, nIndChar, 6);
                if (bRe == true)
                    this.ma_poVisTot.SignalHeight = null;
                else
                    this.ma_poVisTot.SignalHeight = Convert.ToDouble(oszAlt, this.doubleFormatProvider);
                this.ma_poVisTot.Name = oszPon;
                // A vertical angle above π means a reverse-face reading. If the code does not
                // already name one of the three reverse types, it is remapped to its reverse form.
                // The intersection code becomes "XI" and anything else "II", and both are then
                // handled by the radial-shot reverse branch.
                if ((angv.Radian > Math.PI) && (oszTmp != oszReInvertida))         /* Indica que é ponto silgado em visada invertida e que não foi definido corretamente o Tipo de Visada */
                    if ((oszTmp != oszVanteInvertida) && (oszTmp != oszAuxInvertida))
                    {
                        if (oszTmp == oszCharRe)                        /* Indica que deveria ser uma Re e foi sinalado errado com um Vante */
                            oszTmp = oszReInvertida;
                        else if (oszTmp == oszCharVante)                    /* Indica que deveria ser uma Vante e foi sinalado errado com uma Re */
                            oszTmp = oszVanteInvertida;
                        else if (oszTmp == oszAux)
                            oszTmp = oszAuxInvertida;
                        else if (oszTmp == oszIntersecao)                   /* Indica que deveria ser uma intersecção e foi sinalado errado com uma intersecção */
                            oszTmp = "XI";
                        else
                            oszTmp = "II";                              /* Indica que deveria ser uma irradiação e foi sinalado errado com uma irradiação */
                    }
                // The reference sight is stored as a back sight with the marker description
                // "_Referência_". A later measured back sight for the same name can then find it
                // and replace it.
                if (bRe == true)
                {
                    this.ma_poVisTot.DirectHorizontalAngle = angh;
                    this.ma_poVisTot.DirectVerticalAngle = angv;
                    this.ma_poVisTot.TypeOfSight = TortaTix.Surveying.SightType.BackSight;
                    this.ma_nUltimaRe = this.ma_poEstacao.SightedPoints.Count - 1;
                    this.ma_poVisTot.Description = "_Referência_";
                    this.ma_poVisTot = new TortaTix.Surveying.CPSurveySightedPointTS();
                    this.ma_poEstacao.SightedPoints.Add(this.ma_poVisTot);
                }
                else if (oszTmp == oszCharRe)
                {
                    // Before a new back sight is stored, the previous one is checked. If it is a
                    // '<' reference with the same name it is removed. Otherwise only its marker
                    // description is cleared. Example: [ref A, pending] with ma_nUltimaRe 0 and a
                    // back sight to A leaves [pending]. The new back sight then fills index 0.
                    if (this.ma_nUltimaRe != -1)
                    {
                        TortaTix.Surveying.CPSurveySightedPointTS oSPoint = this.ma_poEstacao.SightedPoints[this.ma_nUltimaRe];
                        if (string.Compare(oSPoint.Description, "_Referência_", false) == 0 &&
                            this.ma_poVisTot.Name.CompareTo(oSPoint.Name) == 0)
                            this.ma_poEstacao.SightedPoints.RemoveAt(this.ma_nUltimaRe);
                        else
                            oSPoint.Description = "";
                    }
                    this.ma_poVisTot.DirectHorizontalAngle = angh;
                    this.ma_poVisTot.DirectVerticalAngle = angv;
                    this.ma_poVisTot.TypeOfSight = TortaTix.Surveying.SightType.BackSight;
                    this.ma_nUltimaRe = this.ma_poEstacao.SightedPoints.Count - 1;
                    this.ma_poVisTot = new TortaTix.Surveying.CPSurveySightedPointTS();
                    this.ma_poEstacao.SightedPoints.Add(this.ma_poVisTot);
                }
                else if (oszTmp == oszReInvertida)
                {
                    // A reverse reading creates no point. It adds reverse angles to the last back
                    // sight, and with none recorded the line has no effect. The pending slot keeps
                    // the name set above but is not added.
                    if (this.ma_nUltimaRe != -1)
                    {
                        TortaTix.Surveying.CPSurveySightedPointTS oSPoint = this.ma_poEstacao.SightedPoints[this.ma_nUltimaRe];
                        oSPoint.ReverseHorizontalAngle = angh;
                        oSPoint.ReverseVerticalAngle = angv;
                    }
                }
                else if (oszTmp == oszVanteInvertida)
                {
                    // Reverse fore-sight angles go to the point at ma_nUltimaVante. That index is
                    // also set by auxiliary sights, so the reading attaches to whichever of the
                    // two came last.
                    if (this.ma_nUltimaVante != -1)
                    {
                        TortaTix.Surveying.CPSurveySightedPointTS oSPoint = this.ma_poEstacao.SightedPoints[this.ma_nUltimaVante];
                        oSPoint.ReverseHorizontalAngle = angh;
                        oSPoint.ReverseVerticalAngle = angv;
                    }
                }
                else if (oszTmp == oszCharVante)
                {
                    // A direct fore sight fills the pending slot and records its index for later
                    // reverse readings.
                    this.ma_poVisTot.DirectHorizontalAngle = angh;
                    this.ma_poVisTot.DirectVerticalAngle = angv;
                    this.ma_poVisTot.TypeOfSight = TortaTix.Surveying.SightType.ForeSight;
                    this.ma_nUltimaVante = this.ma_poEstacao.SightedPoints.Count - 1;
                    this.ma_poVisTot = new TortaTix.Surveying.CPSurveySightedPointTS();
                    this.ma_poEstacao.SightedPoints.Add(this.ma_poVisTot);
                }
                else if (oszTmp == oszAux)
                {
                    // Auxiliary sights share ma_nUltimaVante with fore sights, so either reverse
                    // type can complete them.
                    this.ma_poVisTot.DirectHorizontalAngle = angh;
                    this.ma_poVisTot.DirectVerticalAngle = angv;
                    this.ma_poVisTot.Description = oszTmp;
                    this.ma_poVisTot.TypeOfSight = TortaTix.Surveying.SightType.Auxiliary;
                    this.ma_nUltimaVante = this.ma_poEstacao.SightedPoints.Count - 1;
                    oszTex = this.ma_poVisTot.Description;
                    TrocaJogoVelhaPorVirgula(ref oszTex);
                    this.ma_poVisTot.Description = oszTex;
                    this.ma_poVisTot = new TortaTix.Surveying.CPSurveySightedPointTS();
                    this.ma_poEstacao.SightedPoints.Add(this.ma_poVisTot);
                }
                else if (oszTmp == oszAuxInvertida)
                {
                    // Reverse auxiliary angles use the same index as reverse fore sights.
                    if (this.ma_nUltimaVante != -1)
                    {
                        TortaTix.Surveying.CPSurveySightedPointTS oSPoint = this.ma_poEstacao.SightedPoints[this.ma_nUltimaVante];
                        oSPoint.ReverseHorizontalAngle = angh;
                        oSPoint.ReverseVerticalAngle = angv;
                    }
                }
                else if (oszTmp == "XI" || oszTmp == "II")
                {
                    // "XI" and "II" mostly come from the remapping above. Their reverse angles go
                    // to the last radial shot or intersection.
                    if (this.ma_nUltimaIrrad != -1)
                    {
                        TortaTix.Surveying.CPSurveySightedPointTS oSPoint = this.ma_poEstacao.SightedPoints[this.ma_nUltimaIrrad];
                        oSPoint.ReverseHorizontalAngle = angh;
                        oSPoint.ReverseVerticalAngle = angv;
                    }
                }
                else
                {
                    // Any other code is a radial shot whose description is the code text itself.
                    // If the upper-cased text starts with the first character of the intersection
                    // code, the sight becomes an intersection. That character is stripped and the
                    // rest is kept in upper case. Otherwise the original case is kept.
                    this.ma_poVisTot.DirectHorizontalAngle = angh;
                    this.ma_poVisTot.DirectVerticalAngle = angv;
                    this.ma_poVisTot.Description = oszTmp;
                    this.ma_nUltimaIrrad = this.ma_poEstacao.SightedPoints.Count - 1;
                    string strTmp = oszTmp;
                    strTmp = strTmp.ToUpper();
                    if (strTmp.Length > 0 && strTmp[0] == oszIntersecao[0])
                    {
                        this.ma_poVisTot.TypeOfSight = TortaTix.Surveying.SightType.Intersection;
                        oszTmp = strTmp.Remove(0, 1);
                    }
                    else
                        this.ma_poVisTot.TypeOfSight = TortaTix.Surveying.SightType.RadialShot;
                    TrocaJogoVelhaPorVirgula(ref oszTmp);
                    // As the inline comment says, a leading '.' becomes '#', so ".12" is stored as
                    // "#12".
                    if (oszTmp.Length > 0 && oszTmp[0] == '.')       /* Ponto commo . entender ponto da hp como #.nn */
                    {
                        StringBuilder oSB = new StringBuilder(oszTmp);
                        oSB[0] = '#';
                        oszTmp = oSB.ToString();
                    }
                    this.ma_poVisTot.Description = oszTmp;
                    this.ma_poVisTot = new TortaTix.Surveying.CPSurveySightedPointTS();
                    this.ma_poEstacao.SightedPoints.Add(this.ma_poVisTot);
                }

                return;
            }
            catch (OutOfMemoryException)
            {
                // The cursor is reset because a caller may have set the wait cursor. The exception
                // is swallowed after the message.
                System.Windows.Forms.Cursor.Current = Cursors.Default;
                SysaNix.CPUserMessage.Show(SurveyStringTable.InsufficientMemory, SysaNix.MessageType.Error);
            }
            catch
            {
                System.Windows.Forms.Cursor.Current = Cursors.Default;
                SysaNix.CPUserMessage.Show(CommunicationStringTable.UnexpectedError, SysaNix.MessageType.Error);
            }
        }


        /// <summary>
        /// Fills a list with a job header and with station, measurement or coordinate lines built
        /// from "For M5" records. Records after a line reading "END" are ignored. Returns false
        /// with a message when no measurement or coordinate line was produced. Otherwise it writes
        /// the lines to ma_oszBuffer and calls FormataDadosPsion.
        /// </summary>
        private bool FormataDadosTrimble3305Dr()
        {
            string oszEquipamento = "";
            string oszOperador = "";
            string oszData = "";
            string oszJob = "";
            string oszRefDeOriVOn = "";
            string oszRefDeOriHOn = "";
            string oszNomeDoPonto = "";
            string oszNomeDaEstacao = "";
            string oszTexto = "";
            string oszAux = "";
            string oszResult = "";
            string oszCodigo = "";
            string oszChaves = "";
            string oszEsq = "";
            string oszHA = "";
            string oszAltSinal = "";
            string oszDistReflet = "";
            string oszDist = "";
            string oszAltRef = "";
            string oszDir = "";
            string oszZen = "";
            string oszOpcoes = "";
            string oszUniAng = "DMS";
            string oszUniDist = "m";
            bool bClrMren = false;
            bool bClrMcen = false;
            List<string> aoszLinha = new List<string>();

            // Fieldbook mode takes job, operator and equipment from the dialog. Other modes use
            // fixed literals.
            if (dataType == DlgCommunicationWizard.ReceivingDataType.FIELDBOOK)
            {
                oszOperador = editOperator.Text;
                oszEquipamento = comboBoxEquipment.Text;
                oszJob = editJob.Text;
            }
            else
            {
                oszJob = "SyteTec";
                oszOperador = "TG3D";
                oszEquipamento = "001";
            }

            /**********************
            * COMECA A GERAR O JOB*
            **********************/
            AdicionaObra(ref aoszLinha, oszJob, oszOperador, oszData, oszEquipamento, "S");

            /********************
             * FINALIZA O JOB   *
             ********************/
            this.ma_oszBuffer.Append('\r');							/* Caractere de retorno seria para o tabtal */
            // The text in ma_oszBuffer ends with CR LF before ConvertBufferToArray splits it into
            // lines.
            this.ma_oszBuffer.Append('\n');							/* Caractere de mundança de linha CRLF,para o editor ser MicroStation */
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            /********************
             * COMECA A TRABALHA*
             * NO JOB EM MEMORIA*
             ********************/
            ConvertBufferToArray(this.ma_oszBuffer.ToString(), ref this.ma_aoszLinha);
            // The buffer is emptied once its text has been split, so only the generated lines are
            // written back to it at the end.
            this.ma_oszBuffer = new StringBuilder();
            // Signal and instrument heights start at "0.000" and keep the last TH/IH values for
            // all later records.
            oszAltSinal = "0.000";
            oszHA = "0.000";
            string oszEstacao = "";
            string oszEstacaoHA = "";
            string oszMedAux = "";
            int nTip = -1;
            bool bTem = false;
            foreach (string oszUmaLinha in this.ma_aoszLinha)
            {
                if (oszUmaLinha.CompareTo("END") == 0)
                    break;
                if (oszUmaLinha.Length == 0)
                    continue;
                // Only records whose first six characters are "For M5" are used.
                var oszTmp = oszUmaLinha.Substring(0, 6);
                if (oszTmp.CompareTo("For M5") == 0)
                {
                    // Fixed columns: distance unit 67–70, type digit 31, operator 32–35, station
                    // name 36–41, point name 42–47. Three flag/value pairs follow at 49/52, 72/75
                    // and 95/98, with 2-character flags and 14-character values. A record with an
                    // empty first or second flag is skipped.
                    oszUniDist = oszUmaLinha.Substring(67, 4);
                    oszUniDist = oszUniDist.Trim();
                    oszTexto = "";
                    var chTipo = oszUmaLinha[31];
                    // The type digit becomes a number by subtracting '0', so '4' gives 4.
                    nTip = chTipo - '0';
                    oszOperador = oszUmaLinha.Substring(32, 4);
                    oszOperador = oszOperador.Trim();
                    oszNomeDaEstacao = oszUmaLinha.Substring(36, 6);
                    oszNomeDaEstacao = oszNomeDaEstacao.Trim();
                    oszNomeDoPonto = oszUmaLinha.Substring(42, 6);
                    oszNomeDoPonto = oszNomeDoPonto.Trim();
                    var szFlag1 = oszUmaLinha.Substring(49, 2);
                    szFlag1 = szFlag1.Trim();
                    if (szFlag1.Length == 0)
                    {
                        continue;
                    }
                    var szValor1 = oszUmaLinha.Substring(52, 14);
                    szValor1 = szValor1.Trim();
                    var szFlag2 = oszUmaLinha.Substring(72, 2);
                    szFlag2 = szFlag2.Trim();
                    if (szFlag2.Length == 0)
                    {
                        continue;
                    }
                    var szValor2 = oszUmaLinha.Substring(75, 14);
                    szValor2 = szValor2.Trim();
                    var szFlag3 = oszUmaLinha.Substring(95, 2);
                    szFlag3 = szFlag3.Trim();
                    var szValor3 = oszUmaLinha.Substring(98, 14);
                    szValor3 = szValor3.Trim();
                    szFlag1 = szFlag1.ToUpper();
                    szFlag2 = szFlag2.ToUpper();
                    // An X and Y pair in either order marks a coordinate record. It is used only
                    // in coordinates mode and skipped otherwise.
                    if ((szFlag1[0] == 'X' && szFlag2[0] == 'Y') ||
                        (szFlag1[0] == 'Y' && szFlag2[0] == 'X'))
                    {
                        if (this.dataType == DlgCommunicationWizard.ReceivingDataType.COORDINATES)
                        {
                            string szXTmp, szYTmp;
                            if (szFlag1[0] == 'X')
                            {
                                szXTmp = szValor1;
                                szYTmp = szValor2;
                            }
                            else
                            {
                                szXTmp = szValor2;
                                szYTmp = szValor1;
                            }
                            // Y and X are scaled by 10000 and the third value by 1000, then
                            // rounded with a minimum width. For example, 123.4567 becomes
                            // "1234567". The measurement-named variables carry these values to
                            // AdicionaCoordenada.
                            oszDist = string.Format("{0,4:0.}",
                                Convert.ToDouble(szYTmp, this.doubleFormatProvider) * 10000);
                            oszDir = string.Format("{0,4:0.}",
                                Convert.ToDouble(szXTmp, this.doubleFormatProvider) * 10000);
                            oszZen = string.Format("{0,3:0.}",
                                Convert.ToDouble(szValor3, this.doubleFormatProvider) * 1000);

                            AdicionaCoordenada(ref aoszLinha, ref oszNomeDoPonto, ref oszOperador,
                                ref oszAux, ref oszDist, ref oszDir, ref oszZen);
                            bTem = true;
                        }
                        continue;
                    }

                    // SD or HD marks a measurement, and TH with IH marks a height record. Both are
                    // used only in fieldbook mode.
                    if (szFlag1 == "SD" || szFlag1 == "HD" || (szFlag1 == "TH" && szFlag2 == "IH"))
                    {
                        if (this.dataType == DlgCommunicationWizard.ReceivingDataType.FIELDBOOK)
                        {
                            if (szFlag1 == "TH" && szFlag2 == "IH")
                            {
                                // IH and TH values times 1000 become the instrument and signal
                                // heights, so "1.5" becomes "1500".
                                oszHA = string.Format("{0:0.}",
                                    Convert.ToDouble(szValor2, this.doubleFormatProvider) * 1000);
                                oszAltSinal = string.Format("{0:0.}",
                                    Convert.ToDouble(szValor1, this.doubleFormatProvider) * 1000);
                            }
                            else if (nTip != -1)
                            {
                                /********************
                                 * Unidade das Linhas*
                                 ********************/
                                oszUniAng = oszUmaLinha.Substring(90, 4);
                                // The angle unit comes from columns 90–93. The horizontal angle is
                                // converted to decimal degrees, then times 10000 with seven padded
                                // digits: 123.4567° gives "1234567". Types 4 and 5 store it in
                                // oszOpcoes; other types use oszChaves.
                                oszUniAng = oszUniAng.Trim();
                                /********************
                                 * Joga Angulo Horiz*
                                 ********************/
                                ConverteAnguloTrimble3305dr(ref szValor2, oszUniAng);
                                if (nTip > 3 && nTip < 6)
                                {
                                    oszOpcoes = string.Format("{0:0000000.}",
                                        Convert.ToDouble(szValor2, this.doubleFormatProvider)
                                        * 10000);
                                    bClrMren = true;
                                }
                                else
                                {
                                    oszChaves = string.Format("{0:0000000.}",
                                        Convert.ToDouble(szValor2, this.doubleFormatProvider)
                                        * 10000);
                                    bClrMren = false;
                                }

                                /*************************
                                * Converte Angulo Vertical*
                                *************************/
                                oszResult = "";
                                // For SD, the first value times 1000 is the slope distance. The
                                // vertical angle comes from the third value, and its format
                                // depends on the field at columns 113–116.
                                if (szFlag1 == "SD")
                                {
                                    string oszNomInc = oszUmaLinha.Substring(113, 4);
                                    oszNomInc = oszNomInc.Trim();
                                    oszDistReflet = string.Format("{0,4:0.}",
                                        Convert.ToDouble(szValor1, this.doubleFormatProvider) * 1000);
                                    // A leading '%' means the third value is a percent grade,
                                    // turned into a zenith-style angle of 90° plus or minus
                                    // atan(|grade|/100). Example: 10 gives atan(0.1) = 5.7106°,
                                    // then 95.7106°, then "0957106". Zero gives 90°.
                                    if (oszNomInc[0] == '%')
                                    {
                                        double fAngV = Convert.ToDouble(szValor3, this.doubleFormatProvider)
                                                       / 100;
                                        double fResult = Math.Atan(Math.Abs(fAngV));
                                        if (fAngV > 0)
                                            fResult += Math.PI / 2;
                                        else
                                            fResult = Math.PI / 2 - fResult;
                                        TortaTix.General.CPAngle ang = new TortaTix.General.CPAngle();
                                        ang.Radian = fResult;
                                        double fGrd = ang.Degree;
                                        oszResult = string.Format("{0:0000000.}",
                                            fGrd * 10000);
                                    }
                                    else
                                    {
                                        ConverteAnguloTrimble3305dr(ref szValor3, oszUniAng);
                                        oszResult = string.Format("{0:0000000.}",
                                            Convert.ToDouble(szValor3, this.doubleFormatProvider)
                                            * 10000);
                                    }
                                }
                                else if (szFlag1 == "HD")
                                {
                                    // For HD, the first value times 1000 goes to oszAltRef. The
                                    // zenith comes from atan2 of the third value over the
                                    // distance. Example: 5 over 100 gives 2.8624°, and since 5 is
                                    // not negative the result is 87.1376°, or "0871376".
                                    oszAltRef = string.Format("{0,4:0.}",
                                        Convert.ToDouble(szValor1, this.doubleFormatProvider) * 1000);
                                    double fDist = Convert.ToDouble(szValor1, this.doubleFormatProvider);
                                    double fH = Convert.ToDouble(szValor3, this.doubleFormatProvider);
                                    double fResult = Math.Abs(Math.Atan2(fH, fDist));
                                    fResult = (fH < 0)
                                        ? fResult + Math.PI / 2
                                        : Math.PI / 2 - fResult;
                                    TortaTix.General.CPAngle ang =
                                        new TortaTix.General.CPAngle(fResult);
                                    double fGrd = ang.Degree; //Graus decimais
                                    oszResult = string.Format("{0:0000000.}",
                                        fGrd * 10000);  //segundo
                                    oszResult = oszResult.Replace(',', '.');
                                }

                                // Types 4 and 5 keep the vertical angle in oszMedAux and set the
                                // second flag, matching the horizontal-angle choice above.
                                if (nTip > 3 && nTip < 6)
                                {
                                    oszMedAux = oszResult;
                                    bClrMcen = true;
                                }
                                else
                                {
                                    oszZen = oszResult;
                                    bClrMcen = false;
                                }

                                /********************
                                 * Mudanca de Estacao*
                                 ********************/
                                if (string.Compare(oszEstacao, oszNomeDaEstacao) != 0 ||
                                    string.Compare(oszEstacaoHA, oszHA) != 0)
                                {
                                    oszEstacao = oszNomeDaEstacao;
                                    oszEstacaoHA = oszHA;
                                    AdicionaEstacao(ref aoszLinha, ref oszNomeDaEstacao, ref oszTexto,
                                        ref oszHA, true);
                                    oszHA = oszEstacaoHA;
                                }

                                /********************
                                 * Associa Jogo Velha*
                                 ********************/
                                switch (nTip)
                                {
                                    case 0:
                                        oszCodigo = "R";
                                        break;
                                    case 1:
                                        oszCodigo = "V";
                                        break;
                                    case 2:
                                        oszCodigo = "A";
                                        break;
                                    case 3:
                                        oszCodigo = "I";
                                        break;
                                    case 4:
                                        oszCodigo = "N";
                                        break;
                                    case 5:
                                        oszCodigo = "M";
                                        break;
                                    default:
                                        oszCodigo = "I";
                                        break;
                                }
                                // A copy of the signal height is passed, so the ref call cannot
                                // change the value kept for later records.
                                string oszTemp = oszAltSinal;
                                // When both angles went to the type 4/5 slots, those slots are
                                // written and the flags reset. In the else branch the last
                                // argument is always true, because that branch only runs when at
                                // least one flag is false.
                                if (bClrMren != false && bClrMcen != false)
                                {
                                    AdicionaPV(ref aoszLinha, ref oszCodigo, ref oszNomeDoPonto,
                                        ref oszOperador, ref oszAux, ref oszTemp,
                                        ref oszOpcoes, ref oszEsq, ref oszMedAux,
                                        ref oszRefDeOriVOn, ref oszRefDeOriHOn, ref oszDistReflet, ref oszAltRef, true);
                                    bClrMren = bClrMcen = false;
                                    bTem = true;
                                }
                                else
                                {
                                    AdicionaPV(ref aoszLinha, ref oszCodigo, ref oszNomeDoPonto,
                                        ref oszOperador, ref oszAux, ref oszTemp,
                                        ref oszChaves, ref oszEsq, ref oszZen,
                                        ref oszRefDeOriVOn, ref oszRefDeOriHOn, ref oszDistReflet, ref oszAltRef,
                                        (bClrMren != true || bClrMcen != true));
                                    bTem = true;
                                }
                            }
                        }
                    }
                }
            }


            if (!bTem)
            {
                // Nothing was generated, so the message depends on the mode. The raw text is
                // already gone from ma_oszBuffer at this point.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                if (this.dataType == DlgCommunicationWizard.ReceivingDataType.FIELDBOOK)
                    SysaNix.CPUserMessage.Show(CommunicationStringTable.IDS_NAO_MEDICOES,
                        SysaNix.MessageType.Error);
                else
                    SysaNix.CPUserMessage.Show(CommunicationStringTable.IDS_NAO_COORDENADAS,
                        SysaNix.MessageType.Error);

                return false;
            }

            int nCount = aoszLinha.Count;
            // Lines are appended with no separator added here, and FormataDadosPsion then reads
            // the combined buffer.
            for (int i = 0; i < nCount; i++)
            {
                string oszLinhaDeDados = aoszLinha[i];
                this.ma_oszBuffer.Append(oszLinhaDeDados);
            }

            FormataDadosPsion();
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            return true;
        }

        /// <summary>
        /// Rewrites an angle string in decimal degrees. DMS is returned unchanged. GON or GRD are
        /// grads, DEG is degrees, and MIL is grads divided by 16, so 6400 mils gives 400 grads, or
        /// 360°.
        /// </summary>
        private void ConverteAnguloTrimble3305dr(ref string oszVal, string oszUni)
        {
            oszUni = oszUni.ToUpper();
            if (oszUni == "DMS")
                return;
            double dVal = Convert.ToDouble(oszVal, this.doubleFormatProvider);
            TortaTix.General.CPAngle ang = new TortaTix.General.CPAngle();
            if (oszUni == "GON" || oszUni == "GRD")
                ang.Grade = dVal;
            else if (oszUni == "DEG")
                ang.Degree = dVal;
            else if (oszUni == "MIL")
                ang.Grade = dVal / 16;

            // A comma from the current culture is replaced by a period, so the text always uses a
            // period as its decimal mark.
            oszVal = ang.Degree.ToString();
            oszVal = oszVal.Replace(',', '.');
        }

        /// <summary>
        /// Takes one record of seven 12-character fields (84 characters) from the front of
        /// oszDataBuffer, trims each field and consumes any CR/LF after it. With fewer than 84
        /// characters it returns false, leaving the buffer unchanged and the list empty. A first
        /// field that is not 4 characters long also returns false, but the record is still
        /// consumed.
        /// </summary>
        private bool LeLinha3TA5(ref List<string> aoszCampos)
        {
            const int numcampos = 7;
            const int tamcampo = 12;
            aoszCampos.Clear();
            if (this.oszDataBuffer.Length < (numcampos * tamcampo))
                return false;
            for (int i = 0; i < numcampos; i++)
            {
                string oszTmp = this.oszDataBuffer.Substring(tamcampo * i, tamcampo);
                oszTmp = oszTmp.Trim();
                aoszCampos.Add(oszTmp);
            }
            this.oszDataBuffer = (this.oszDataBuffer.Remove(0, (tamcampo * numcampos)));
            while ((this.oszDataBuffer.Length > 0) &&
                   (this.oszDataBuffer[0] == '\r' || this.oszDataBuffer[0] == '\n'))
                this.oszDataBuffer = (this.oszDataBuffer.Remove(0, 1));
            if (aoszCampos[0].Length != 4)
                return false;
            return true;
        }

        /// <summary>
        /// Turns an angle scaled by 10000 into degrees times 10000 with seven padded digits. '0'
        /// means grads, '1' degrees, and any other code is read as degrees through a radian
        /// conversion. Example: "1000000" with '0' is 100 grads, which is 90°, giving "0900000".
        /// </summary>
        private string Angulo3TA5(string oszAng, char chUniAng)
        {
            double dTmp = Convert.ToDouble(oszAng, this.doubleFormatProvider) / 10000;
            TortaTix.General.CPAngle ang = new TortaTix.General.CPAngle();
            if (chUniAng == '0')
                ang.Grade = dTmp;
            else if (chUniAng == '1')
                ang.Degree = dTmp;
            else
                ang.Radian = TortaTix.General.CPAngle.DegreeToRadian(dTmp);
            string oszTemp = string.Format("{0:0000000.}", (ang.Degree * 10000));
            oszTemp = oszTemp.Replace(',', '.');
            return oszTemp;
        }
    }
}
