/*
 * Receives survey data from total stations and data collectors over a serial port, and turns
 * received 3TA5/Yom3 data into table input for the communication wizard. InitiateDataReception
 * opens the port and starts reception. The per-model protocol handlers then take the incoming
 * characters, add them to ma_oszBuffer, show the running count in labelReceptionMessage, and call
 * MudaBotaoReceber with the end-of-reception text when their model's end marker arrives. Framed
 * protocols first collect a frame in ma_oszBuffTemp or ma_oszBufferCST205, check it, and answer
 * ACK or NAK on the port. State lives in shared fields such as ma_bIniciou, ma_nFase and
 * ma_bFlagEot, so it carries from one call to the next. FormataDados_3TA5_Yom3 rewrites a received
 * buffer into lines that FormataDadosPsion turns into the table.
 */
#region Using Directives

using System;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Windows.Forms;
using System.Collections.Generic;

using Janus.Windows.GridEX;
using Janus.Windows.UI.Dock;
using Janus.Windows.GridEX.EditControls;
using Bentley.Interop.MicroStationDGN;
using Bentley.ECObjects.Instance;

using SysaNix;
using CPControls;
using CPEngineControl;
using TortaTix.General;
using CPGraphic;
using Bentley.topoGRAPH.Dialogs.DlgBasic;

#endregion Using Directives

namespace Bentley.topoGRAPH.Dialogs.Surveying.Communication
{
    public partial class DlgCommunicationWizard : DlgParent
    {
        #region Útil para formação do arquivo temporario para tabela

        /// <summary>
        /// Formatação de dados para equipamentos Yome3 e 3TA5
        /// </summary>
        private void FormataDados_3TA5_Yom3()
        {
            // These strings keep their values from one record to the next. oszOffset_3,
            // oszAtributos_1 to oszAtributos_3 and oszAltRef are never assigned in this method, so
            // every AdicionaPV and AdicionaCoordenada call receives them as empty strings.
            var oszOffset_1 = "";
            var oszEstacao = "";
            var oszCodigo = "";
            var oszAltAnt = "";
            var oszAzimute = "";
            var oszAtributos_1 = "";
            var oszMedAzimute = "";
            var oszZenital = "";
            var oszMedZenital = "";
            var oszAltRef = "";
            var oszRe = "";
            var oszAtributos_3 = "";
            var oszAtributos_2 = "";
            var oszOffset_3 = "";
            var oszX = "";
            var oszY = "";
            var oszZ = "";
            // These two remember the last station written to dt, so repeated station records with
            // the same name and height produce only one station line.
            var oszUltimaEstacao = "";
            var oszUltimaAltura = "";
            var szJob = "";
            var szOperator = "";
            // szData is never filled here, so AdicionaObra always gets an empty date.
            var szData = "";
            var oszEquip = "";

            var dt = new List<string>();
            // In field book mode the job header comes from the dialog's controls. In coordinate
            // mode it is built from fixed values.
            if (dataType == ReceivingDataType.FIELDBOOK)
            {
                szOperator = editOperator.Text;
                oszEquip = comboBoxEquipment.Text;
                szJob = editJob.Text;
            }
            else
            {
                szJob = "SyteTec";
                szOperator = "TG3D";
                oszEquip = "001";
            }

            // dt collects the output lines in order, and this header line is always first.
            AdicionaObra(ref dt, szJob, szOperator, szData, oszEquip, "S");

            var oszFields = new List<string>();

            // Pego os dados originais e zero ((ma_oszBuffer)
            oszDataBuffer = ma_oszBuffer.ToString();
            // ma_oszBuffer is emptied so that it can hold the rewritten lines. If no record yields
            // data, it stays empty and the received text remains only in oszDataBuffer.
            ma_oszBuffer = new StringBuilder();

            Cursor.Current = Cursors.WaitCursor;
            var bHaDados = false;

            // The loop runs while LeLinha3TA5 returns true, and oszFields is read as the fields of
            // that record. Field 0 is a record code whose characters choose the branch below.
            while (LeLinha3TA5(ref oszFields))
            {
                // The first character of nReg is the record class and the second is the subtype.
                // For measurements, the third is the angle unit, so a measurement code must have
                // at least three characters.
                var nReg = oszFields[0];
                if (dataType == ReceivingDataType.FIELDBOOK)
                {
                    //Estacao
                    if (nReg[0] == '0')
                    {
                        var oszNome = oszFields[1];
                        var oszAlts = oszFields[2];
                        var oszAltDouble = "";
                        oszAltDouble = string.Format("{0:0.}", Convert.ToDouble(oszFields[6], doubleFormatProvider) * 1000.0);
                        // A station line is written only when the name or the height changes. Two
                        // records in a row for E1 at 1.500 give one line; E1 at 1.550 next gives a
                        // second line.
                        if (oszUltimaEstacao.CompareTo(oszNome) != 0 || oszUltimaAltura.CompareTo(oszAltDouble) != 0)
                        {
                            oszUltimaEstacao = oszNome;
                            oszUltimaAltura = oszAltDouble;
                            AdicionaEstacao(ref dt, ref oszNome, ref oszAlts, ref oszAltDouble, true);
                        }
                    }
                    //Medicoes
                    else if (nReg[0] == '2')
                    {
                        // The unit character is passed to Angulo3TA5 for both the horizontal and
                        // the vertical angle of this record.
                        var nUnit = nReg[2];
                        //Dados Topograficos
                        if (nReg[1] == '0')
                        {
                            oszEstacao = oszFields[1];
                            oszCodigo = oszFields[2];
                            // Backsight distance and antenna height use the same
                            // metre-to-millimetre scaling as the station height.
                            oszRe = string.Format("{0:0.}", Convert.ToDouble(oszFields[3], doubleFormatProvider) * 1000.0);
                            oszAltAnt = string.Format("{0:0.}", Convert.ToDouble(oszFields[6], doubleFormatProvider) * 1000.0);
                            var oszAzi = Angulo3TA5(oszFields[4], nUnit);
                            var oszLinha = Angulo3TA5(oszFields[5], nUnit);

                            // Point codes map to line types: 0→R, 1→N, 2→V, 3→M, 4→A, 5→M, and
                            // anything else→I. Codes 0 to 5 clear oszCodigo. Codes 1, 3 and 5 pass
                            // their angles through oszMedAzimute/oszMedZenital; the rest use
                            // oszAzimute/oszZenital.
                            if (oszCodigo == "0")	// RE tem tratamento específico
                            {
                                oszOffset_1 = "R";
                                oszCodigo = "";

                                oszAzimute = oszAzi;
                                oszZenital = oszLinha;
                                AdicionaPV(ref dt, ref oszOffset_1, ref oszEstacao, ref oszCodigo, ref oszOffset_3, ref oszAltAnt,
                                    ref oszAzimute, ref oszAtributos_1, ref oszZenital, ref oszAtributos_3, ref oszAtributos_2, ref oszRe, ref oszAltRef, true);
                                bHaDados = true;
                            }
                            else if (oszCodigo == "1")
                            {
                                oszOffset_1 = "N";
                                oszCodigo = "";

                                oszMedAzimute = oszAzi;
                                oszMedZenital = oszLinha;
                                AdicionaPV(ref dt, ref oszOffset_1, ref oszEstacao, ref oszCodigo, ref oszOffset_3, ref oszAltAnt,
                                    ref oszMedAzimute, ref oszAtributos_1, ref oszMedZenital, ref oszAtributos_3, ref oszAtributos_2, ref oszRe, ref oszAltRef, true);
                                bHaDados = true;
                            }
                            else if (oszCodigo == "2")
                            {
                                oszOffset_1 = "V";
                                oszCodigo = "";

                                oszAzimute = oszAzi;
                                oszZenital = oszLinha;
                                AdicionaPV(ref dt, ref oszOffset_1, ref oszEstacao, ref oszCodigo, ref oszOffset_3, ref oszAltAnt,
                                    ref oszAzimute, ref oszAtributos_1, ref oszZenital, ref oszAtributos_3, ref oszAtributos_2, ref oszRe, ref oszAltRef, true);
                                bHaDados = true;
                            }
                            else if (oszCodigo == "3")
                            {
                                oszOffset_1 = "M";
                                oszCodigo = "";

                                oszMedAzimute = oszAzi;
                                oszMedZenital = oszLinha;
                                AdicionaPV(ref dt, ref oszOffset_1, ref oszEstacao, ref oszCodigo, ref oszOffset_3, ref oszAltAnt,
                                    ref oszMedAzimute, ref oszAtributos_1, ref oszMedZenital, ref oszAtributos_3, ref oszAtributos_2, ref oszRe, ref oszAltRef, true);
                                bHaDados = true;
                            }
                            else if (oszCodigo == "4")
                            {
                                oszOffset_1 = "A";
                                oszCodigo = "";

                                oszAzimute = oszAzi;
                                oszZenital = oszLinha;
                                AdicionaPV(ref dt, ref oszOffset_1, ref oszEstacao, ref oszCodigo, ref oszOffset_3, ref oszAltAnt,
                                    ref oszAzimute, ref oszAtributos_1, ref oszZenital, ref oszAtributos_3, ref oszAtributos_2, ref oszRe, ref oszAltRef, true);
                                bHaDados = true;
                            }
                            else if (oszCodigo == "5")
                            {
                                oszOffset_1 = "M";
                                oszCodigo = "";

                                oszMedAzimute = oszAzi;
                                oszMedZenital = oszLinha;
                                AdicionaPV(ref dt, ref oszOffset_1, ref oszEstacao, ref oszCodigo, ref oszOffset_3, ref oszAltAnt,
                                    ref oszMedAzimute, ref oszAtributos_1, ref oszMedZenital, ref oszAtributos_3, ref oszAtributos_2, ref oszRe, ref oszAltRef, true);
                                bHaDados = true;
                            }
                            else
                            {
                                oszOffset_1 = "I";

                                oszAzimute = oszAzi;
                                oszZenital = oszLinha;
                                AdicionaPV(ref dt, ref oszOffset_1, ref oszEstacao, ref oszCodigo, ref oszOffset_3, ref oszAltAnt,
                                    ref oszAzimute, ref oszAtributos_1, ref oszZenital, ref oszAtributos_3, ref oszAtributos_2, ref oszRe, ref oszAltRef, true);
                                bHaDados = true;
                            }
                        }
                    }
                }
                else
                {
                    //Dados de Coordenadas
                    if (nReg[0] == '1' && nReg[1] == '1')
                    {
                        oszEstacao = oszFields[1];
                        oszCodigo = oszFields[2];
                        oszX = oszFields[4];
                        // Field 3 is taken as Y and field 4 as X, so the record lists Y before X.
                        oszY = oszFields[3];
                        oszZ = oszFields[5];

                        // A point without X or Y is skipped. Z is optional, and a blank Z is
                        // passed on blank.
                        if (oszX.Length > 0 && oszY.Length > 0)
                        {
                            // X and Y are scaled by 10000 and rounded, with at least 4 characters,
                            // so 12.3456 gives "123456" and 0.0001 gives "   1". Z is scaled by
                            // 1000 with at least 3 characters, so 0.5 gives "500".
                            oszX = string.Format("{0,4:0.}", Convert.ToDouble(oszX, doubleFormatProvider) * 10000.0);
                            oszY = string.Format("{0,4:0.}", Convert.ToDouble(oszY, doubleFormatProvider) * 10000.0);
                            if (oszZ.Length > 0)
                                oszZ = string.Format("{0,3:0.}", Convert.ToDouble(oszZ, doubleFormatProvider) * 1000.0);
                            AdicionaCoordenada(ref dt, ref oszEstacao, ref oszCodigo, ref oszOffset_3, ref oszX, ref oszY, ref oszZ);
                            bHaDados = true;
                        }
                    }
                }
            }

            // Agora itero na lista para formar o buffer que servirá como base para a geração da tabela
            if (bHaDados)
            {
                for (var i = 0; i < dt.Count; i++)
                {
                    var oszLinha = dt[i];
                    ma_oszBuffer.Append(oszLinha);
                }
            }
            else
            {
                // When no data is found, the user sees the message that fits the mode and
                // FormataDadosPsion is not called.
                Cursor.Current = Cursors.Default;
                if (dataType == ReceivingDataType.FIELDBOOK)
                {
                    CPUserMessage.Show(CommunicationStringTable.IDS_NAO_MEDICOES);
                    return;
                }
                CPUserMessage.Show(CommunicationStringTable.IDS_NAO_COORDENADAS);
                return;
            }
            // FormataDadosPsion reads the rebuilt ma_oszBuffer, so it must run after the append
            // loop.
            FormataDadosPsion();
            Cursor.Current = Cursors.Default;
        }
        #endregion Útil para formação do arquivo temporario para tabela

        #region Arquiteturas que tratam recepção de mensagens

        /// <summary>
        ///  This function accumulates the terminal input
        ///  and shows messages about reception
        /// </summary>
        /// <param name="dataBuffer">Mensagem recebida pela serial</param>
        private void Protocolo210(string dataBuffer)
        {
            // A frame may arrive over several calls, so its progress is kept in ma_bIniciou and
            // ma_oszBuffTemp between calls.
            foreach (var ch in dataBuffer)
            {
                // Outside a frame only STX and EOT matter, and every other character is dropped.
                if (!ma_bIniciou)
                {
                    //Início da mensagem
                    if (ch == '\x2')
                    {
                        // STX starts a new frame. The continue keeps STX itself out of
                        // ma_oszBuffTemp.
                        ma_oszBuffTemp = new StringBuilder();
                        ma_bIniciou = true;
                        continue;
                    }
                    // EOT outside a frame ends the transfer. It is acknowledged, and the reception
                    // end is reported with the total length.
                    if (ch == '\x4')
                    {
                        commManager.commPort.Write(chACK, 0, 1);
                        string oszMessage = String.Format(CommunicationStringTable.EndOfReception, ma_oszBuffer.Length);
                        MudaBotaoReceber(oszMessage, true);
                        // The break stops this call, so any characters that follow in the same
                        // chunk are not read.
                        break;
                    }
                    else
                        continue;
                }

                //Verifica fim de registro
                if (ch == '\x3')
                {
                    //Somatorio do registro para saber se a mensagem está OK
                    if (!BCC())
                    {
                        // After NAK, ma_bIniciou is cleared so that the resent frame is collected
                        // again from its STX.
                        commManager.commPort.Write(chNAK, 0, 1);
                        ma_bIniciou = false;
                        break;
                    }
                    else
                    {
                        // Only the first 128 characters are kept. The checksum part is dropped,
                        // and BCC has already guaranteed a 132-character frame.
                        ma_oszBuffer.Append(ma_oszBuffTemp.ToString().Substring(0, 128));
                        ma_bIniciou = false;
                        WriteReceiveMessage(labelReceptionMessage, String.Format(CommunicationStringTable.Receiving, ma_oszBuffer.Length));
                        commManager.commPort.Write(chACK, 0, 1);
                        break;
                    }
                }

                ma_oszBuffTemp.Append(ch);
            }
        }

        /// <summary>
        ///  Protocolo de checksum
        /// </summary>
        /// <returns>True - Mensagem OK, False - Mensagem ERROU</returns>
        private bool BCC()
        {
            // A valid frame has exactly 132 characters. Characters 0 to 128 are covered by the
            // XOR, and the last three are that XOR written as decimal digits. For example, an XOR
            // of 65 must end in "065".
            int nSoma = 0, nTam = ma_oszBuffTemp.Length;
            if (nTam != 132)
                return false;

            for (int i = 0; i < 129; i++)
                nSoma = nSoma ^ ma_oszBuffTemp[i];

            string oszRec = ma_oszBuffTemp.ToString().Substring(ma_oszBuffTemp.Length - 3);
            // If the last three characters are not digits, Convert.ToInt32 throws instead of
            // returning false.
            Int32 nRec = Convert.ToInt32(oszRec);

            return (nRec == nSoma);
        }



        /// <summary>
        /// Trata recepção de mensagens do coletor Zeiss Ret2
        /// </summary>
        /// <param name="dataBuffer"></param>
        private void Protocolo220(string dataBuffer)
        {
            // While ma_nFase is 0 no STX has arrived yet, and the first data of any kind stops
            // ENQ_TIMER.
            if (ma_nFase == 0)
            {
                ENQ_TIMER.Enabled = false;
            }

            foreach (var ch in dataBuffer)
            {
                // Every character, STX included, is added first. STX then replaces the builder, so
                // a frame begins with the character after STX.
                ma_oszBuffTemp.Append(ch);
                Console.Write(ch);

                //Fim de mensagem
                if (ch=='\n')
                {
                    if (ma_nFase == -1)
                    {
                        // After EOT the next line feed is answered with ACK and reception ends
                        // without a BCC check.
                        commManager.commPort.Write(chACK, 0, 1);
                        var oszMessage = string.Format(CommunicationStringTable.EndOfReception, ma_oszBuffer.Length);
                        MudaBotaoReceber(oszMessage, true);
                        break;
                    }

                    // The frame is cut to 132 characters so BCC can verify it. A frame shorter
                    // than 132 characters is kept as it is, and BCC rejects it.
                    if (ma_oszBuffTemp.Length > 132)
                        ma_oszBuffTemp = new StringBuilder(ma_oszBuffTemp.ToString().Substring(0, 132));

                    if (!BCC())
                    {
                        // After NAK, ma_nFase and ma_oszBuffTemp are left as they are until the
                        // next STX. The break skips the rest of this chunk.
                        commManager.commPort.Write(chNAK, 0, 1);
                        break;
                    }
                    // Only the 128 data characters are kept. ma_oszBuffTemp is not cleared here,
                    // and the next STX clears it.
                    ma_oszBuffer.Append(ma_oszBuffTemp.ToString().Substring(0, 128));

                    WriteReceiveMessage(labelReceptionMessage, String.Format(CommunicationStringTable.Receiving, ma_oszBuffer.Length));
                    commManager.commPort.Write(chACK, 0, 1);
                }
                else if (ch == '\x2')
                {
                    ma_oszBuffTemp = new StringBuilder();
                    ma_nFase = 1;
                }
                else if (ch == '\x4')
                {
                    // EOT only marks the end. The reply waits for the line feed that follows.
                    ma_nFase = -1;
                }
            }
        }

        /// <summary>
        /// Adds every character, the closing EOT included, to ma_oszBuffer, and reports the end
        /// when EOT arrives or the new count otherwise. Nothing is sent back, and there is no
        /// framing or checksum.
        /// </summary>
        private void ProtocoloGTS600(char c)
        {
            if (c == '\x4')
            {
                ma_oszBuffer.Append(c);
                string oszMessage = String.Format(CommunicationStringTable.EndOfReception, ma_oszBuffer.Length);
                MudaBotaoReceber(oszMessage, true);
            }
            else
            {
                ma_oszBuffer.Append(c);
                string szMessage = String.Format(CommunicationStringTable.Receiving, ma_oszBuffer.Length);
                WriteReceiveMessage(labelReceptionMessage, szMessage);
            }
        }

        /// <summary>
        /// Enche uma string auxiliar com os dados recebidos pejla porta de comunicação
        /// Dados vindos do Psion
        /// </summary>
        /// <param name="dataBuffer"></param>
        private void ProtocoloPsion(string dataBuffer)
        {
            // Characters before the first ENQ are dropped.
            foreach (var ch in dataBuffer)
            {
                //Interpreta mensagem para ver se chegou o ENQ
                if (!ma_bIniciou)
                {
                    // ENQ is stored as the first character of ma_oszBuffer, and a single ENQ is
                    // written back to the port as the reply.
                    if (ch == '\x5')
                    {
                        ma_oszBuffer.Append('\x5');
                        WriteReceiveMessage(labelReceptionMessage, CommunicationStringTable.String29);
                        ma_bIniciou = true;
                        char[] arENQ = { '\x5' };
                        commManager.commPort.Write(arENQ, 0, 1);
                    }
                }
                else
                {
                    // EOT reports the end but is not stored. The continue keeps the loop going, so
                    // characters after it in the same chunk are still added.
                    if (ch == '\x4')
                    {
                        string oszMessage = String.Format(CommunicationStringTable.EndOfReception, ma_oszBuffer.Length);
                        MudaBotaoReceber(oszMessage, true);
                        continue;
                    }

                    ma_oszBuffer.Append(ch);
                    // A carriage return is added after each line feed, so "\n" is stored as
                    // "\n\r".
                    if (ch == '\n')
                    {
                        ma_oszBuffer.Append('\r');
                    }
                    WriteReceiveMessage(labelReceptionMessage, String.Format(CommunicationStringTable.Receiving, ma_oszBuffer.Length));
                }
            }
        }

        /// <summary>
        /// Metodo responsável por criar uma lista com os nomes
        /// dos pontos  ne um registro auxiliar. Aloca memória
        /// para cada nome das novas obras
        /// </summary>
        private void GeodimetroNomes()
        {
            // The name list is rebuilt on each call. ma_oszBufferObras is only appended to here.
            ma_aoszNomes.Clear();

            string oszSearch = "";
            string oszRetorno = (string.Format("{0}{1}", '\x0D', '\x0A'));

            // The tag before each name depends on the mode: "50=" for field book and "15="
            // otherwise.
            if (radioFieldBook.Checked)
            {
                oszSearch = "50=";
            }
            else
            {
                oszSearch = "15=";
            }
            string oszAux = ma_oszBuffTemp.ToString();

            int nRes = oszAux.IndexOf(oszSearch);
            // Nothing is read if there is no tag, or if the first tag has no CRLF after it.
            if (nRes == -1) return;

            int nFinal = oszAux.IndexOf(oszRetorno, nRes);
            if (nFinal == -1) return;
            while (true)
            {
                // The name lies between the 3-character tag and the CRLF. With "50=OBRA1\r\n" at
                // index 10, nFinal is 18, the size is 5 and the name is "OBRA1".
                int nNameSize = nFinal - nRes - 3;
                if (nNameSize >= 0)
                {
                    string oszName = oszAux.Substring(nRes + 3, nNameSize);
                    ma_aoszNomes.Add(oszName);
                    nNameSize = oszName.Length;
                    //Retorno do nome do ponto padronizado com 15 caracteres
                    for (int i = nNameSize; i < 15; i++)
                    {
                        oszName += ' ';
                    }

                    ma_oszBufferObras.Append(oszName);
                    // The next search starts at the CRLF just found. The loop ends at the first
                    // tag with no CRLF after it, and that last name is not added.
                    nRes = oszAux.IndexOf(oszSearch, nFinal);
                    if (nRes == -1) break;

                    nFinal = oszAux.IndexOf(oszRetorno, nRes);
                    if (nFinal == -1) break;
                }
            }
        }

        /// <summary>
        /// Enche uma string auxiliar com os dados recebidos pejla porta de comunicação
        /// Dados vindos do Geodimetro
        /// </summary>
        /// <param name="c"></param>
        private void ProtocoloGeodimetro(char c)
        {
            // ma_nOperacao chooses how a character is handled. In NADA every character is dropped.
            if (ma_nOperacao == ColectorOperation.NADA)
            {
                return;
            }
            if (ma_nOperacao == ColectorOperation.PEGA_GEO_NOMES)
            {
                // The '>' prompt ends the name listing and is not stored. Names are parsed only
                // while ma_oszBufferObras is empty, so a later '>' skips parsing and sends the
                // signal again.
                if (c == '>')
                {
                    if (ma_oszBufferObras.Length == 0)
                        GeodimetroNomes();
                    // If parsing found no names, nothing is reported and collection goes on.
                    if (ma_oszBufferObras.Length > 0)
                    {
                        MudaBotaoReceber(String.Format(CommunicationStringTable.String28), true);
                        ma_bInterrompeu = true;
                    }
                    return;
                }
                ma_oszBuffTemp.Append(c);
                return;
            }
            if (ma_nOperacao == ColectorOperation.PEGA_GEO_DADOS)
            {
                // In data mode the closing '>' is stored before the end of reception is reported.
                ma_oszBuffer.Append(c);
                if (c == '>')
                {
                    string oszMessage = String.Format(CommunicationStringTable.EndOfReception, ma_oszBuffer.Length);
                    MudaBotaoReceber(oszMessage, true);
                    return;
                }
                WriteReceiveMessage(labelReceptionMessage, String.Format(CommunicationStringTable.Receiving, ma_oszBuffer.Length));
            }
        }

        /// <summary>
        /// Enche uma string auxiliar com os dados recebidos pejla porta de comunicação
        /// Dados vindos do Leica
        /// </summary>
        /// <param name="dataBuffer"></param>
        private void ProtocoloLeica(string dataBuffer)
        {
            // Coloquei ma_bLeicaIniciou pq fogo estava caindo neste IF quando era apenas a ordenação de pontos
            if (ma_bLeicaIniciou)
            {
                // Once reception has started, each new chunk disables the end timer. For GEOMAX
                // field books the timer is re-armed below, so it is left running only after the
                // last chunk.
                LEICA_ENDRECEPTION_TIMER.Enabled = false;
            }

            foreach (var c in dataBuffer)
            {
                // Ctrl-Z (0x1A) reports the end and is not stored. The continue still adds any
                // characters that follow it.
                if (c == '\x1A')
                {
                    string oszMessage = String.Format(CommunicationStringTable.EndOfReception, ma_oszBuffer.Length);
                    MudaBotaoReceber(oszMessage, true);
                    continue;
                }
                ma_oszBuffer.Append(c);
                WriteReceiveMessage(labelReceptionMessage, String.Format(CommunicationStringTable.Receiving, ma_oszBuffer.Length));
                // The flag is set only after a character has been stored, so a chunk holding only
                // 0x1A does not set it.
                ma_bLeicaIniciou = true;
            }

            /* 
             * Verifico se estou na fase de Importacao, no caso de GEOMAX=ZOOM 2030, 
             * e deixo esperar mais 5 segundo para caso tenha diferenciacao de linha no momento da substituicao do FIELD BOOK
             */
            if (dataType == ReceivingDataType.FIELDBOOK && selectedModel == DataColectorModel.GEOMAX_ZOOM2030)
            {
                // This runs after every chunk, and the timer was disabled at the top of the
                // method, so the 5000 passed here counts from the most recent chunk.
                SetLEICA_ENDRECEPTION_TIMER(5000);
            }
        }

        /// <summary>
        /// Enche uma string auxiliar com os dados recebidos pejla porta de comunicação
        ///  dados vindos da estação total Trimble5303DR
        /// </summary>
        /// <param name="c"></param>
        private void ProtocoloTrimbleT3305DR(char c)
        {
            ma_oszBuffer.Append(c);
            // After each character the last five stored characters are compared with the end
            // marker oszFim3305Dr.
            string oszAux = ma_oszBuffer.Length >= 5 ? ma_oszBuffer.ToString().Substring(ma_oszBuffer.Length - 5, 5) : "";

            if (oszAux == oszFim3305Dr)
            {
                // The marker is kept in the buffer and a CRLF is added after it before the end is
                // reported.
                ma_oszBuffer.Append('\r');
                ma_oszBuffer.Append('\n');
                string oszMessage = String.Format(CommunicationStringTable.EndOfReception, ma_oszBuffer.Length);
                MudaBotaoReceber(oszMessage, true);
                return;
            }
            WriteReceiveMessage(labelReceptionMessage, String.Format(CommunicationStringTable.Receiving, ma_oszBuffer.Length));
        }

        /// <summary>
        /// Enche uma string auxiliar com os dados recebidos pejla porta de comunicação
        /// Dados vindos do Yom3 e 3TA5
        /// </summary>
        /// <param name="c"></param>
        private void ProtocoloYom3_3TA5(char c)
        {
            //Caracter hexa FF
            if (c == 255)
            {
                string oszMessage = String.Format(CommunicationStringTable.EndOfReception, ma_oszBuffer.Length);
                MudaBotaoReceber(oszMessage, true);
                return;
            }

            ma_oszBuffer.Append(c);
        }

        /// <summary>
        ///  Enche uma string auxiliar com os dados recebidos pejla porta de comunicação
        /// Dados vindos da estacao Sokkia ou Aerotech
        /// </summary>
        /// <param name="c"></param>
        private void ProtocoloSokkia(char c)
        {
            // Reception has two phases, split by ma_bFlagEot: data until ETX, then the checksum
            // characters.
            if (!ma_bFlagEot)
            {
                // ETX is not stored. It only switches the handler to collecting the checksum.
                if (c == '\x3')
                {
                    ma_bFlagEot = true;
                    return;
                }

                ma_oszBuffer.Append(c);

                WriteReceiveMessage(labelReceptionMessage, String.Format(CommunicationStringTable.Receiving, ma_oszBuffer.Length));
                return;
            }

            // Characters after ETX go to ma_oszCheckSum and not to the data buffer. The fifth of
            // them reports the end, and any later ones are still collected without another report.
            ma_oszCheckSum += c;
            ma_nByteCheckSum++;

            if (ma_nByteCheckSum == 5)
            {
                string oszMessage = String.Format(CommunicationStringTable.EndOfReception, ma_oszBuffer.Length);
                MudaBotaoReceber(oszMessage, true);
            }
        }

        /// <summary>
        ///  Enche uma string auxiliar com os dados recebidos pejla porta de comunicação
        /// </summary>
        /// <param name="dataBuffer"></param>
        private void ProtocoloFluxoGenerica(string dataBuffer)
        {
            // Characters are handled one at a time because the end tests look at each character
            // and at the last four stored.
            foreach (var c in dataBuffer)
            {
                ma_oszBuffer.Append(c);

                var oszEndOfData = "";
                // oszEndOfData holds the last four characters and is used only for the "EOF:" test
                // below.
                if (ma_oszBuffer.Length >= 4)
                    oszEndOfData = ma_oszBuffer.ToString().Substring(ma_oszBuffer.Length - 4, 4);

                bool bEndOfReception = false;
                // For these models EOT ends reception. It has already been stored in the buffer.
                if (selectedModel == DataColectorModel.FOIF
                    || selectedModel == DataColectorModel.FOIF650
                    || selectedModel == DataColectorModel.FOIF670680
                    || selectedModel == DataColectorModel.KOLIDA405R
                    || selectedModel == DataColectorModel.SOUTH_NTS352R)
                {
                    if (c == '\x4')
                        bEndOfReception = true;
                }
                else if (selectedModel == DataColectorModel.DTM302
                    || selectedModel == DataColectorModel.DTM300
                    || selectedModel == DataColectorModel.DTM362
                    || selectedModel == DataColectorModel.SANDING_755R
                    || selectedModel == DataColectorModel.RUIDE_RTS_825R)
                {
                    if (c == '\x1A')
                        bEndOfReception = true;
                }

                // For these models the timer is stopped on every character. Ctrl-Z, or stored text
                // ending in "EOF:", ends reception after a CRLF is added. In coordinate mode the
                // timer is set again with 3500 after each character, so it stays running only
                // after the last one.
                if (selectedModel == DataColectorModel.R300
                    || selectedModel == DataColectorModel.R400
                    || selectedModel == DataColectorModel.R100
                    || selectedModel == DataColectorModel.PCS300)
                {
                    FIM_DADOS_PENTAX_COORDS_TIMER.Enabled = false;

                    if (c == '\x1A'
                        || oszEndOfData == "EOF:")
                    {
                        ma_oszBuffer.Append('\r');
                        ma_oszBuffer.Append('\n');
                        bEndOfReception = true;
                    }
                    if (dataType == ReceivingDataType.COORDINATES)
                    {
                        SetFIM_DADOS_PENTAX_COORDS_TIMER(3500);
                    }
                }
                else if (selectedModel == DataColectorModel.ALCANCE_ATS602R)
                {
                    // This model has no end character here. Its timer is restarted with 3500 on
                    // every character.
                    FIM_DADOS_ALCANCE_TIMER.Enabled = false;
                    SetFIM_DADOS_ALCANCE_TIMER(3500);
                }

                // Models outside the lists above never set bEndOfReception, so for them only the
                // count is updated.
                if (bEndOfReception)
                {
                    string oszMessage = String.Format(CommunicationStringTable.EndOfReception, ma_oszBuffer.Length);
                    MudaBotaoReceber(oszMessage, true);
                }
                else
                    WriteReceiveMessage(labelReceptionMessage, String.Format(CommunicationStringTable.Receiving, ma_oszBuffer.Length));
            }
        }

        #region Útil: PROTOCOLO CST NIKON (series DTM, COLET)
        /// <summary>
        /// Protocolo para equipamentos Cassini DM-205 (802), DR-205 e CR-205.
        /// </summary>
        /// <param name="ch">caracter recebido</param>
        private void ProtocoloCST205(char ch)
        {
            // inicio de recepção
            if (ma_oszBufferCST205.Length == 0 && (ch == (char)6 || ch == (char)168))
            {
                ma_bIniciou = true;
                char[] arEoT = { (char)187 };
                commManager.commPort.Write(arEoT, 0, 1);
                SetCST_FIM_ESPERA_DADOS_TIMER(10000);
                return;
            }
            // Any character that is not a handshake stops the wait timer.
            CST_FIM_ESPERA_DADOS_TIMER.Enabled = false;
            // A 238 at a block boundary ends reception and reports the length of the translated
            // buffer.
            if (ma_oszBufferCST205.Length == 0 && ch == (char)238)
            {
                string oszMessage = String.Format(CommunicationStringTable.EndOfReception, ma_oszBuffer.Length);
                MudaBotaoReceber(oszMessage, true);
                return;
            }
            ma_oszBufferCST205.Append(ch);
            // Blocks are a fixed 43 bytes. An invalid block sends NAK and clears
            // ma_oszBufferCST205, so the next block is collected from the start.
            if (ma_oszBufferCST205.Length == 43)
            {
                if (BlocoCST205Valido())
                {
                    InterpretaBufferCST205();
                    // ma_nCounterCharNikon counts the raw bytes of accepted blocks, 43 per block.
                    ma_nCounterCharNikon = ma_nCounterCharNikon + 43;
                    WriteReceiveMessage(labelReceptionMessage, String.Format(CommunicationStringTable.Receiving, ma_oszBuffer.Length));
                    ma_oszBufferCST205 = new StringBuilder();
                    char[] arEoT1 = { (char)0 };
                    commManager.commPort.Write(arEoT1, 0, 1); // envia ACK
                    return;
                }
                char[] arEoT2 = { (char)1 };
                commManager.commPort.Write(arEoT2, 0, 1); // envia NACK
                ma_oszBufferCST205 = new StringBuilder();
            }

        }

        /// <summary>
        /// Protocolo de checksum, soma dos 42 primeiros caracteres do bloco
        /// </summary>
        /// <returns>true - Mensagem OK, false - Mensagem ERROU</returns>
        private bool BlocoCST205Valido()
        {
            // Byte 42 holds the checksum: the sum of bytes 0 to 41, modulo 256. A sum of 1000
            // needs a checksum byte of 232. It is called only when the block has 43 characters.
            char chCheckSum = ma_oszBufferCST205[42];
            int nSoma = 0;
            for (int i = 0; i < 42; i++)
            {
                nSoma += ma_oszBufferCST205[i];
            }
            int nCheck = nSoma % 256;
            return (nCheck == chCheckSum);
        }


        /// <summary>
        /// Recebe o buffer de bytes do instrumento e interpreta
        /// </summary>
        private void InterpretaBufferCST205()
        {
            string oszCode;
            string oszVersao;
            string oszSerie;
            string oszJob;
            string oszStationName;
            string oszStationElev;
            string oszZenital = "";
            string oszHz = "";
            string oszHzRe = "";
            string szTemp1;
            string oszTemp;
            string oszOffset_1 = "";
            float flSlope = 0;
            float flZenital = (float)0.0;
            float flHz = (float)0.0;
            float flVz = (float)0.0;
            float flInst = (float)0.0;
            int nHRes = 0;
            int nVRes = 0;
            int nHDec = 0;

            // The block is exactly 43 characters. Byte 0 chooses the record type, and each record
            // adds one text line to ma_oszBuffer.
            string buffer = ma_oszBufferCST205.ToString().Substring(0, 43);
            char chRegCode = buffer[0]; //Tipo do registro 

            // Tipos :
            // 129 - Instrumento
            // 130 - Job
            // 131 - Unidades de medida
            // 0 ou 3 - Look ou Next
            // 1 - Medição (Topo)
            // 5 - Backsight
            switch (chRegCode)
            {
                case (char)129:	//'Instrumento
                    // The instrument line reads "INST: <model>,V<version>,No<serial>" from
                    // characters 1–10, 11–14 and 15–22.
                    oszOffset_1 = "INST: ";
                    oszCode = LeDadosBufferCST205(1, 10);					// Modelo 1 a 10
                    oszVersao = LeDadosBufferCST205(11, 14);			// Versao 11 a 14
                    oszSerie = LeDadosBufferCST205(15, 22);					// Serial 15 a 22

                    oszCode.Trim();
                    oszVersao.Trim();
                    oszSerie.Trim();
                    oszOffset_1 += oszCode;
                    oszOffset_1 += ",V";
                    oszOffset_1 += oszVersao;
                    oszOffset_1 += ",No";
                    oszOffset_1 += oszSerie;
                    break;
                case (char)130:	//'Job
                    oszOffset_1 = "JOB: ";
                    oszJob = LeDadosBufferCST205(1, 8);                   // nome do JOB 1 a 8
                    oszJob.Trim();
                    oszOffset_1 += oszJob;
                    break;
                case (char)131:	//'Unidades
                    // Bytes 1 to 4 are written as decimal numbers, for example "UNIT: 1,0,2,0".
                    int H = buffer[1];
                    int V = buffer[2];
                    int P = buffer[3];
                    int D = buffer[4];
                    oszOffset_1 = string.Format("UNIT: {0},{1},{2},{3}", H, V, P, D);
                    break;
                case (char)0:
                case (char)3:	//'look ou next
                    //Lendo station
                    string oszStationType = chRegCode == (char)3 ? "STN: " : "CRD: ";
                    oszStationName = LeDadosBufferCST205(1, 8);				// id 1 a 8
                    // The elevation in characters 10–17 is taken as text. The numeric fields are
                    // read as binary with their byte order reversed.
                    oszStationElev = LeDadosBufferCST205(10, 17);
                    szTemp1 = LeDadosBufferCST205(19, 22, true);			// e, 19 a 22
                    flSlope = ConvertToFloat(szTemp1);
                    int nTemp0 = 0;
                    short nTemp1 = 0;
                    oszTemp = string.Format("{0:0.###}", flSlope);
                    oszTemp.Replace('.', ',');
                    szTemp1 = LeDadosBufferCST205(23, 26, true);					// n, 23 a 26 graus sexagesimais
                    nTemp0 = ConvertToInt(szTemp1);
                    szTemp1 = LeDadosBufferCST205(27, 28, true);					// n segundos
                    nTemp1 = ConvertToShort(szTemp1);
                    // Each angle is a 4-byte integer plus a 2-byte value in thousandths, so 123
                    // and 456 give 123.456. flVz and flInst are built the same way.
                    flHz = nTemp0 + nTemp1 / 1000.0f;
                    szTemp1 = LeDadosBufferCST205(29, 32, true);					// n
                    nTemp0 = ConvertToInt(szTemp1);
                    szTemp1 = LeDadosBufferCST205(33, 34, true);					// n
                    nTemp1 = ConvertToShort(szTemp1);
                    flVz = nTemp0 + nTemp1 / 1000.0f;
                    szTemp1 = LeDadosBufferCST205(35, 38, true);					// n
                    nTemp0 = ConvertToInt(szTemp1);
                    szTemp1 = LeDadosBufferCST205(39, 40, true);					// n
                    nTemp1 = ConvertToShort(szTemp1);
                    flInst = nTemp0 + nTemp1 / 1000.0f;

                    oszStationName.Trim();
                    oszStationElev.Trim();
                    // The line lists type, name, slope, Hz, Vz, instrument height and elevation,
                    // with numbers to at most three decimals. string.Format without a provider
                    // uses the current culture's decimal separator.
                    oszOffset_1 = string.Format("{0} {1},{2},{3:0.###},{4:0.###},{5:0.###},{6}", oszStationType, oszStationName, oszTemp, flHz, flVz, flInst, oszStationElev);
                    break;
                case (char)1:	//'Medicao
                    oszStationName = LeDadosBufferCST205(1, 8);						// id 1 a 8
                    oszStationElev = LeDadosBufferCST205(10, 17);
                    // In measurements, 19–22 is a float slope distance and 23–26 a float zenith
                    // angle. 27–30 and 31–34 are whole seconds for Hz and V.
                    szTemp1 = LeDadosBufferCST205(19, 22, true);						// 19 a 22 distancia inclinada
                    flSlope = ConvertToFloat(szTemp1);
                    szTemp1 = LeDadosBufferCST205(23, 26, true);						// angulo zenital
                    flZenital = ConvertToFloat(szTemp1);
                    szTemp1 = LeDadosBufferCST205(27, 30, true);						// hz segundos
                    nHRes = ConvertToInt(szTemp1);
                    szTemp1 = LeDadosBufferCST205(31, 34, true);						// v segundos
                    nVRes = ConvertToInt(szTemp1);
                    oszTemp = string.Format("{0:0.###}", flSlope);
                    oszTemp.Replace('.', ',');
                    string szZenr = string.Format("{0:0.###}", flZenital);
                    szZenr.Replace('.', ',');
                    oszHz = ConverteParaHms(nHRes);
                    oszZenital = ConverteParaHms(nVRes);

                    oszStationName.Trim();
                    oszStationElev.Trim();
                    // The field order is: name, slope, V as angle text, Hz as angle text, zenith
                    // as a number, elevation.
                    oszOffset_1 = string.Format("DIST: {0},{1},{2},{3},{4},{5}", oszStationName, oszTemp, oszZenital, oszHz, szZenr, oszStationElev);
                    break;
                // Codes 2 and 4 give no text, so only a CRLF is added. Codes not listed here do
                // the same.
                case (char)2:	//'?
                case (char)4:	//'?
                    break;
                case (char)5:	//'BS
                    // The backsight reads a float distance from 19–22 and seconds from 27–30 and
                    // 31–34. Bytes 23–26 are not read.
                    oszStationName = LeDadosBufferCST205(1, 8);						// id 1 a 8
                    oszStationElev = LeDadosBufferCST205(10, 17);
                    szTemp1 = LeDadosBufferCST205(19, 22, true);						// 19 a 22 h.distance
                    flSlope = ConvertToFloat(szTemp1);
                    oszTemp = string.Format("{0:0.###}", flSlope);
                    oszTemp.Replace('.', ',');
                    szTemp1 = LeDadosBufferCST205(27, 30, true);						// hz seconds
                    nHDec = ConvertToInt(szTemp1);
                    szTemp1 = LeDadosBufferCST205(31, 34, true);
                    nVRes = ConvertToInt(szTemp1);

                    oszHzRe = ConverteParaHms(nHDec);
                    oszZenital = ConverteParaHms(nVRes);

                    oszStationName.Trim();
                    oszStationElev.Trim();
                    oszOffset_1 = string.Format("BACKSIGHT: {0},{1},{2},{3},{4}", oszStationName, oszTemp, oszHzRe, oszZenital, oszStationElev);
                    break;
            }

            // Each record line ends with CRLF before it is added to ma_oszBuffer.
            oszOffset_1 += '\r';
            oszOffset_1 += '\n';
            ma_oszBuffer.Append(oszOffset_1);

            if (chRegCode == (char)131)
            {
                oszOffset_1 += "EDM: 15,1013,0,0,0,1,000000";
                oszOffset_1 += '\r';
                oszOffset_1 += '\n';
                ma_oszBuffer.Append(oszOffset_1);
            }
        }


        /// <summary>
        /// Le os dados do buffer conforme os tamanhos especificados em cada campos do protocolo.
        /// Se for Big Endian Converso
        /// </summary>
        /// <param name="inIdxIni"></param>
        /// <param name="inIdxFim"></param>
        /// <param name="bBigEndian"></param>
        /// <returns></returns>
        private string LeDadosBufferCST205(int inIdxIni, int inIdxFim, bool bBigEndian = false)
        {
            // The result holds only the field's characters. The Trim calls on the results discard
            // their return value, so any padding inside the field stays in the text written out.
            char[] arCst = new char[43];
            // The indexes are inclusive, so (19, 22) reads 4 characters. arCst has 43 slots, so a
            // field may span at most the whole block.
            int nTam = (inIdxFim - inIdxIni) + 1;
            string s = ma_oszBufferCST205.ToString().Substring(inIdxIni, nTam);
            for (int i = 0; i < nTam; i++)
            {
                arCst[i] = s[i];
            }
            // The bytes are reversed because BinaryReader reads little-endian. The bytes 41 20 00
            // 00 become 00 00 20 41, which ReadSingle returns as 10.0.
            if (bBigEndian)
            {
                // arAux has one slot more than the field, so the reversed string ends with an
                // extra '\0'. The readers take only the 2 or 4 bytes they need from the front.
                char[] arAux = new char[nTam + 1];
                int k = nTam - 1;
                int j = 0;
                while (k >= 0)
                {
                    arAux[j] = arCst[k];
                    k--;
                    j++;
                }
                string oszBE = new string(arAux);
                return oszBE;
            }
            string osz = new string(arCst, 0, nTam);
            return osz;
        }

        /// <summary>
        /// Converte de segundos para hms
        /// </summary>
        /// <param name="nSegundos"></param>
        /// <returns></returns>
        private string ConverteParaHms(int nSegundos)
        {
            // Seconds are divided by 3600 to give degrees, then multiplied by π/180. 5400 seconds
            // gives 1.5° and about 0.02618 rad.
            var rad = (nSegundos / 3600.0) * 0.017453292519943295;
            var a = new CPAngle(rad);
            string oszAux = a.ToString("d");
            // Commas are changed to dots, so the angle text uses a dot whatever separator CPAngle
            // writes.
            oszAux = oszAux.Replace(',', '.');
            return oszAux;
        }

        /// <summary>
        /// Converte de String para float
        /// </summary>
        /// <param name="valor"></param>
        /// <returns></returns>
        private float ConvertToFloat(string valor)
        {
            // The characters go back to bytes through the port's encoding, the one that made them,
            // so the bytes read match the bytes the instrument sent.
            byte[] myByteArray = StrToByteArray(valor);

            //create the stream
            MemoryStream myStream = new MemoryStream(myByteArray);
            myStream.Seek(0, SeekOrigin.Begin);

            //create the binary reader
            BinaryReader myBreader = new BinaryReader(myStream);
            //Give the output
            float oResult = myBreader.ReadSingle();

            return oResult;
        }

        /// <summary>
        /// Converte de String para int
        /// </summary>
        /// <param name="valor"></param>
        /// <returns></returns>
        private int ConvertToInt(string valor)
        {
            byte[] myByteArray = StrToByteArray(valor);

            //create the stream
            MemoryStream myStream = new MemoryStream(myByteArray);
            myStream.Seek(0, SeekOrigin.Begin);

            //create the binary reader
            BinaryReader myBreader = new BinaryReader(myStream);
            //Give the output
            int oResult = myBreader.ReadInt32();

            return oResult;
        }

        /// <summary>
        /// Converte de String para short
        /// </summary>
        /// <param name="valor"></param>
        /// <returns></returns>
        private short ConvertToShort(string valor)
        {
            byte[] myByteArray = StrToByteArray(valor);

            //create the stream
            MemoryStream myStream = new MemoryStream(myByteArray);
            myStream.Seek(0, SeekOrigin.Begin);

            //create the binary reader
            BinaryReader myBreader = new BinaryReader(myStream);
            //Give the output
            short oResult = myBreader.ReadInt16();

            return oResult;
        }

        /// <summary>
        /// Converte de string para um array de bytes
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public byte[] StrToByteArray(string str)
        {
            // The port's Encoding sets the byte values, so the same text gives different bytes
            // under another port encoding.
            return commManager.commPort.Encoding.GetBytes(str);
        }
        #endregion Útil: PROTOCOLO CST NIKON (series DTM, COLET)
        #endregion Arquiteturas que tratam recepção de mensagens

        #region Métodos que executam operações da tab pages

        /// <summary>
        /// Method: InitiateDataReception --> Configures the Serial Port and Initiates the
        /// data reception process
        /// </summary>
        /// <returns>
        /// True -> Data receceived properly
        /// False -> Data not received
        /// </returns>
        private bool InitiateDataReception(bool surveyData)
        {
            // dataType is set before the port opens because the protocol handlers and the
            // formatting code branch on it.
            dataType = surveyData ? ReceivingDataType.FIELDBOOK : ReceivingDataType.COORDINATES;

            if (commManager.OpenPort())
            {
                ma_bPortaAberta = true;
                // Invoke runs each change on the thread that owns the control. While reception
                // runs, Stop is enabled and Next and Previous are disabled.
                buttonStopRec.Invoke(new EventHandler((object sender, EventArgs e) => {buttonStopRec.Enabled = true;}));
                buttonNext.Invoke(new EventHandler((object sender, EventArgs e) => {buttonNext.Enabled = false;}));
                buttonPrevious.Invoke(new EventHandler((object sender, EventArgs e) => {buttonPrevious.Enabled = false;}));
                ma_bDataReceived = false;

                InitialReceiveMessage();

                commManager.SetReceiveThreshold(1);

                // These Nikon/COLET/DR48 models use DataReceptionNikon, and every other model uses
                // DataReception.
                if (selectedModel == DataColectorModel.COLET48 || selectedModel == DataColectorModel.DR48 || selectedModel == DataColectorModel.DTM310 || selectedModel == DataColectorModel.DTM400 || selectedModel == DataColectorModel.DTM500 || selectedModel == DataColectorModel.DTM700 || selectedModel == DataColectorModel.DTM800)
                {
                    DataReceptionNikon();
                }
                else
                {
                    DataReception();
                }
                // The result is true as soon as the port opens, not when data arrives. It is false
                // only when OpenPort fails, and then no button changes.
                return true;
            }
            return false;
        }

        /// <summary>
        /// Executa após receber dados do coletor DGN, DAT ou TXT, inicializa o timer de formação de tabela
        /// </summary>
        /// <param name="o"></param>
        /// <param name="e"></param>
        private void OnFORMAT_TAB_TIMER(object o, EventArgs e)
        {
            // The timer is disabled first, so this handler runs once for each time it is enabled.
            this.FORMAT_TAB_TIMER.Enabled = false;
            if (checkFormatData.Checked)
            {
                // With checkFormatData checked, the wizard goes on as if Next had been clicked, on
                // the UI thread.
                buttonNext.Invoke(new EventHandler((object sender, EventArgs e1) => {buttonNext_Click(this, new EventArgs());}));
            }
            else
            {
                // Without it, Next is disabled and Finish is enabled, so the user can finish
                // without formatting.
                buttonNext.Invoke(new EventHandler((object sender, EventArgs e1) => {this.buttonNext.Enabled = false;}));
                buttonFinish.Invoke(new EventHandler((object sender, EventArgs e1) => {this.buttonFinish.Enabled = true;}));
            }
        }

        #endregion Métodos que executam operações da tab pages
    }
}
