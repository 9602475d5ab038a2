/*
 * Turns survey data files from AppCfg.Instance.SurveyPath into job headers or platform-format
 * lines. GetLeicaJobs picks a reader by file extension (TXT, DAT, or GSI for anything else), and
 * each reader fills the shared list ma_aoLeicaJobs with S_OBRA_LEICA records. FormataDadosMTS802R,
 * FormataDadosNikon and FormataDadosNikonRawV200 build a list of lines with AdicionaObra,
 * AdicionaEstacao, AdicionaPV and AdicionaCoordenada. They copy those lines into ma_oszBuffer and
 * then call FormataDadosPsion, so ma_oszBuffer is the hand-off between steps. SeparaLinhas reads
 * ma_oszBuffer and then empties it, so FormataDadosNikonRawV200 must run while the buffer still
 * holds the received raw text.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;

using Janus.Windows.GridEX;
using Janus.Windows.GridEX.EditControls;
using Janus.Windows.CalendarCombo;



using Bentley.topoGRAPH.Support;

using SysaNix;
using CPControls;
using TortaTix;
using TortaTix.Point;
using TortaTix.Surveying;

using Bentley.topoGRAPH.Dialogs.DlgBasic;

namespace Bentley.topoGRAPH.Dialogs.Surveying.Communication
{
    /// <summary>
    /// Summary description for DlgCommunicationWizard.
    /// </summary>
    public partial class DlgCommunicationWizard : DlgParent
    {
        #region LeicaJobs
        /// <summary>
        /// Reads a text export line by line, taking the job and operator from the line containing
        /// "Job :" and the date from the line containing "Date :". Once those and a "Temp °C" line
        /// have all been seen, it adds one S_OBRA_LEICA to ma_aoLeicaJobs and stops reading.
        /// Returns true when reading ends without an exception, even if nothing was added because a
        /// marker was missing. Any exception is shown as a warning and the method returns false.
        /// </summary>
        private bool GetLeicaJobsFromTxt(string dataFilePath)
        {

            string oszNomeObra = "";
            string oszOperador = "";
            DateTime data = DateTime.Now;
            bool lTemObra = false;
            bool lTemData = false;
            // Set by the "Temp °C" line; it is the third of the three flags that must all be true
            // before the job is added.
            bool lApagouEqupto = false;

            StreamReader aqContent = null;
            bool lSucces = false;

            try
            {

                using (aqContent = new StreamReader(dataFilePath))
                {
                    string sCampo = "";

                    while ((sCampo = aqContent.ReadLine()) != null)
                    {
                        string s1 = sCampo.Trim();

                        // Matching uses the trimmed copy, but the splits below use the untrimmed
                        // sCampo, so a leading tab would shift every field by one.
                        if (s1.IndexOf("Job :", 0) != -1)// se nao encontra retorna -1
                        {
                            string[] valores;
                            // The job must be in the first tab field and the operator in the
                            // second. PegaValor keeps only the last word of each: "Job : ABC"
                            // gives "ABC". A line with no tab has no valores[1], and the resulting
                            // exception goes to the general catch.
                            valores = sCampo.Split('\t');
                            oszNomeObra = PegaValor(valores[0]);
                            oszOperador = PegaValor(valores[1]);
                            lTemObra = true;
                        }

                        if (s1.IndexOf("Date :", 0) != -1)// se nao encontra retorna -1
                        {

                            string[] valores;
                            valores = sCampo.Split('\t');

                            string sCampoData = valores[0];
                            // For "Date : Y.M.D", removing spaces gives "Date:Y.M.D", and dropping
                            // the first five characters removes "Date:" and leaves "Y.M.D".
                            sCampoData = sCampoData.Replace(" ", "");
                            sCampoData = sCampoData.Remove(0, 5);
                            valores = sCampoData.Split('.');

                            // Fields run year.month.day. A day outside 1..31 or a month outside
                            // 1..12 is replaced by 1. A day that is in range but too large for the
                            // month still makes the DateTime constructor throw, which ends in the
                            // general catch.
                            int mes = Convert.ToInt32(valores[1]);
                            int dia = Convert.ToInt32(valores[2]);
                            int ano = Convert.ToInt32(valores[0]);

                            if (dia < 1 || dia > 31)
                                dia = 1;
                            if (mes < 1 || mes > 12)
                                mes = 1;

                            DateTime dataAux = new DateTime(ano, mes, dia);
                            data = dataAux;
                            lTemData = true;

                        }

                        // Matched on the untrimmed line. Only the presence of this line matters
                        // for deciding when the job is complete.
                        if (sCampo.IndexOf("Temp °C") != -1)
                        {
                            string[] valores = sCampo.Split('\t');
                            double temp = ConverteDouble(valores[0]);
                            double pressure = ConverteDouble(valores[1]);
                            lApagouEqupto = true;
                        }

                        // The break after the Add means at most one job is taken from a text file,
                        // even if later lines contain more job headers.
                        if (lTemObra)
                            if (lTemData)
                                if (lApagouEqupto)
                                {
                                    // A text file gives no buffer span, time, instrument or
                                    // serial, so those fields are set to zero or empty.
                                    S_OBRA_LEICA leicaJob = new S_OBRA_LEICA();
                                    leicaJob.bufferIni = 0;
                                    leicaJob.oszNomeObra = oszNomeObra;
                                    leicaJob.oszOperador = oszOperador;
                                    leicaJob.data = data;
                                    leicaJob.oszHora = "";
                                    leicaJob.oszEquipamento = "";
                                    leicaJob.oszSerie = "";
                                    leicaJob.bufferFim = 0;

                                    ma_aoLeicaJobs.Add(leicaJob);
                                    break;
                                }


                    }
                }

                lSucces = true;
            }

            catch (FileNotFoundException)
            {
                CPUserMessage.Show(string.Format(CommunicationStringTable.FileNotFound, dataFilePath), SysaNix.MessageType.Warning);
            }
            catch (FileLoadException)
            {
                CPUserMessage.Show(string.Format(CommunicationStringTable.FileOpenError, dataFilePath), SysaNix.MessageType.Warning);
            }
            catch (OutOfMemoryException)
            {
                CPUserMessage.Show(SurveyStringTable.InsufficientMemory + "-GetLeicaJobsFromTxt", SysaNix.MessageType.Warning);
            }
            catch (Exception e)
            {
                CPUserMessage.Show(e.Message + " GetLeicaJobsFromTxt", SysaNix.MessageType.Warning);
            }

            return lSucces;

        }

        /// <summary>
        /// Trims the input and returns its last space-separated word. The loop walks back from the
        /// end until it hits a space, leaving posEspaco at that index, or at -1 when there is no
        /// space. tamVal is then the length of the trailing word. For "Job : ABC" (length 9, last
        /// space at 5), tamVal is 3 and the result is "ABC". With no space the whole string is
        /// returned, and an empty input returns "".
        /// </summary>
        private string PegaValor(string oszDado)
        {
            bool lTemConteudo = false;
            oszDado = oszDado.Trim();//Corta Espaços

            int posEspaco;
            for (posEspaco = oszDado.Length - 1; posEspaco >= 0; posEspaco--)
            {
                if (oszDado[posEspaco] == ' ')
                    break;
                else
                    lTemConteudo = true; //tem caracter diferente de zero

            }
            oszDado.Trim();

            int tamVal = oszDado.Length - posEspaco - 1;

            if (!lTemConteudo)
                return "";

            return oszDado.Substring(oszDado.Length - tamVal);
        }

        /// <summary>
        /// Turns '=' into a space so that text like "Temp °C=21,5" splits, then takes the last word
        /// the same way PegaValor does. It changes a decimal comma to a point ("21,5" becomes
        /// "21.5") and converts with doubleFormatProvider when IsNumeric accepts the text.
        /// </summary>
        private double ConverteDouble(string oszDado)
        {
            bool lTemConteudo = false;

            oszDado.Trim();//Corta Espaços
            oszDado = oszDado.Replace("=", " ");//Neste caso quando tem = ele não conta como espaco

            int posEspaco;
            for (posEspaco = oszDado.Length - 1; posEspaco >= 0; posEspaco--)
            {
                if (oszDado[posEspaco] == ' ')
                    break;
                else
                    lTemConteudo = true; //tem caracter diferente de zero
            }

            int tamVal = oszDado.Length - posEspaco - 1;
            string auxdado = oszDado.Substring(oszDado.Length - tamVal);

            auxdado = auxdado.Replace(",", "."); // unico caso em que a máquina utiliza ponto pequeno

            if (lTemConteudo & SysaNix.CPUtils.IsNumeric(auxdado, "."))
            {
                return (Convert.ToDouble(auxdado, doubleFormatProvider));
            }

            // PositiveInfinity is the "no number" result, used instead of throwing. Callers must
            // test for it rather than catch a format error.
            return double.PositiveInfinity;
        }

        /// <summary>
        /// Empties ma_aoLeicaJobs, builds the path from SurveyPath and currentDataFileName, and
        /// dispatches by extension, compared in upper case so ".txt" and ".TXT" behave the same.
        /// Returns false only when the file does not exist. Otherwise it returns true whether or
        /// not the chosen reader succeeded, so callers learn the outcome from ma_aoLeicaJobs.
        /// </summary>
        private bool GetLeicaJobs()
        {

            ma_aoLeicaJobs.Clear();

            string strDataFilePath = String.Format("{0}\\{1}", AppCfg.Instance.SurveyPath, currentDataFileName);

            if (!File.Exists(strDataFilePath))
            {
                CPUserMessage.Show(string.Format(CommunicationStringTable.FileNotExist, strDataFilePath), SysaNix.MessageType.Warning);
                return false;
            }

            //Conferindo o Formato DAT ou TXT para a Leica
            string strExtension = System.IO.Path.GetExtension(currentDataFileName);
            if (strExtension.ToUpper() == ".TXT")
            {
                GetLeicaJobsFromTxt(strDataFilePath);
            }
            else if (strExtension.ToUpper() == ".DAT")
            {
                GetLeicaJobsFromDAT(strDataFilePath);
            }
            else
            {
                // lê o arquivo e o trata como GSI
                string content = "";
                // The GSI parser runs only when ReadFileContent succeeds. If it fails, the jobs
                // list stays empty.
                if (ReadFileContent(strDataFilePath, ref content))
                {
                    // é um GSI
                    GetLeicaJobsFromGSI(content);
                }
            }


            return true;

        }

        /// <summary>
        /// Finds each job marker (IDS_LEICA_JOB) in the buffer, then searches forward for the
        /// operator, date, time, instrument and serial markers and the literal "41....", in that
        /// order. Each field is the text between the end of one marker and the start of the next.
        /// bufferIni records where the "41...." marker starts, and bufferFim records the next job
        /// marker, so later code can slice out this job's block.
        /// </summary>
        private void GetLeicaJobsFromGSI(string oszBuffer)
        {
            // Processa o buffer lido do arquivo
            int nPos = 0;
            ma_aoLeicaJobs.Clear();

            // The loop ends only when no job marker is found after nPos.
            while (true)
            {
                // procura a primeira ocorrencia de obra
                int styleListPos = oszBuffer.IndexOf(CommunicationStringTable.IDS_LEICA_JOB, nPos);
                if (styleListPos == -1)
                    break;

                // A partir da posicao da obra encontrada, avanca ate encontrar Operador:
                int operPos = oszBuffer.IndexOf(CommunicationStringTable.IDS_LEICA_OPERATOR, styleListPos);
                // Each search starts from the previous marker's position, so all markers must be
                // present and in this order. The Substring arithmetic below relies on every
                // position being found and increasing.
                int datePos = oszBuffer.IndexOf(CommunicationStringTable.IDS_LEICA_DATE, operPos);
                int timePos = oszBuffer.IndexOf(CommunicationStringTable.IDS_LEICA_TIME, datePos);
                int instrumentPos = oszBuffer.IndexOf(CommunicationStringTable.IDS_LEICA_INSTRUMENT, timePos);
                int serialPos = oszBuffer.IndexOf(CommunicationStringTable.IDS_LEICA_SERIAL, instrumentPos);
                int pt = oszBuffer.IndexOf("41....", serialPos);
                int nextStyleList = oszBuffer.IndexOf(CommunicationStringTable.IDS_LEICA_JOB, pt);
                // When there is no later job, the last job ends at Length - 1. The no-marker
                // fallback below uses Length instead.
                if (nextStyleList == -1)
                    nextStyleList = oszBuffer.Length - 1;

                // Obtém os dados de nome de obra
                styleListPos += 5;
                string oszStyleListName = oszBuffer.Substring(styleListPos, operPos - styleListPos);
                // Removes a leading sign and leading zeros from the field, so "+0000ABC" becomes
                // "ABC".
                TiraZeros(ref oszStyleListName);

                // Obtem os dados do operador
                operPos = operPos + 9;
                string szOper = oszBuffer.Substring(operPos, datePos - operPos);
                TiraZeros(ref szOper);

                // Obtém os dados de data
                datePos = datePos + 5;
                string oszDate = oszBuffer.Substring(datePos, timePos - datePos);
                TiraZeros(ref oszDate);

                // Obtém os dados de hora
                timePos = timePos + 5;
                string oszTime = oszBuffer.Substring(timePos, instrumentPos - timePos);
                TiraZeros(ref oszTime);

                // Obtém os dados de Instrumento
                instrumentPos = instrumentPos + 12;
                string oszInstrument = oszBuffer.Substring(instrumentPos, serialPos - instrumentPos);
                TiraZeros(ref oszInstrument);

                // Obtem os dados do numero de serie
                serialPos = serialPos + 16;
                string oszSerial = oszBuffer.Substring(serialPos, pt - serialPos);
                TiraZeros(ref oszSerial);

                // Finalmente, adiciona a obra e o operador na lista de obras
                S_OBRA_LEICA stj = new S_OBRA_LEICA();
                stj.bufferIni = pt;
                stj.oszNomeObra = oszStyleListName;
                stj.oszOperador = szOper;
                // The date text runs day.month.year and is reordered into DateTime(year, month,
                // day). A field with fewer than three dot-separated parts, or a non-numeric part,
                // throws here.
                string[] day_month_year = oszDate.Split('.');
                stj.data = new DateTime(Convert.ToInt32(day_month_year[2]), Convert.ToInt32(day_month_year[1]), Convert.ToInt32(day_month_year[0]));
                stj.oszHora = oszTime;
                stj.oszEquipamento = oszInstrument;
                stj.oszSerie = oszSerial;
                stj.bufferFim = nextStyleList;
                ma_aoLeicaJobs.Add(stj);
                // Passa para a proxima obra
                nPos = pt;
            }
            // obras sem nome: usa o nome do arquivo
            if (ma_aoLeicaJobs.Count == 0)
            {
                S_OBRA_LEICA stj = new S_OBRA_LEICA();
                stj.bufferIni = 0;
                stj.oszNomeObra = Path.GetFileNameWithoutExtension(currentDataFileName);
                stj.oszOperador = "";
                stj.data = DateTime.Now;
                stj.oszHora = "";
                stj.oszEquipamento = "";
                stj.oszSerie = "";
                stj.bufferFim = oszBuffer.Length;
                ma_aoLeicaJobs.Add(stj);
            }
        }

        /// <summary>
        /// Removes one leading '+' or '-' and then every leading '0', so "+000123" becomes "123"
        /// and "+000000" becomes "". The field must hold at least one character, because the first
        /// character is read before any length check.
        /// </summary>
        private void TiraZeros(ref string oszCampo)
        {
            // Primeiro apaga os + e -; eles podem estar na frente dos zeros
            if (oszCampo[0] == '+' || oszCampo[0] == '-')
                oszCampo = oszCampo.Substring(1);

            // Agora apaga os zeros
            while (oszCampo.Length > 0 && oszCampo[0] == '0')
                oszCampo = oszCampo.Substring(1);
            // agora, salta os "espaços" em branco
            oszCampo.Trim();
        }
        /// <summary>
        /// Reads lines up to the first one containing "41....+00INICIO" and builds one job from it,
        /// then stops. The line is split on single spaces. Fields 1, 2 and 3 lose fixed 9, 10 and 9
        /// character prefixes to give the job name, the operator and a six-digit date.
        /// </summary>
        private void GetLeicaJobsFromDAT(string dataFilePath)
        {

            StreamReader fileDataCollector = null;
            string oszCampo;

            try
            {
                using (fileDataCollector = new StreamReader(dataFilePath))
                {
                    while ((oszCampo = fileDataCollector.ReadLine()) != null)
                    {

                        oszCampo.Trim();

                        if (oszCampo.IndexOf("41....+00INICIO", 0) != -1)
                        {
                            S_OBRA_LEICA detalheObra = new S_OBRA_LEICA();

                            ma_aoLeicaJobs.Add(detalheObra);

                            string[] valores;
                            valores = oszCampo.Split(' ');

                            // -1 marks a job with no buffer span, unlike the 0 used by the text
                            // reader.
                            detalheObra.bufferIni = detalheObra.bufferFim = -1;
                            string sCampoObra = valores[1].Trim();
                            detalheObra.oszNomeObra = sCampoObra.Substring(9, sCampoObra.Length - 9);
                            string sCampoOperador = valores[2].Trim();
                            detalheObra.oszOperador = sCampoOperador.Substring(10, sCampoOperador.Length - 10);
                            string sCampoData = valores[3].Trim();
                            string sCampoData1 = sCampoData.Substring(9, sCampoData.Length - 9);

                            // The date digits run ddmmyy, and the two-digit year is placed in
                            // 2000–2099. Fewer than six digits, or a value that is not a valid day
                            // or month, throws and is reported by the catch blocks.
                            int dia = Convert.ToInt32(sCampoData1.Substring(0, 2));
                            int mes = Convert.ToInt32(sCampoData1.Substring(2, 2));
                            int ano = Convert.ToInt32(sCampoData1.Substring(4, 2)) + 2000;
                            detalheObra.data = new DateTime(ano, mes, dia);

                            break;
                        }


                    }
                }
            }
            catch (FileNotFoundException)
            {
                CPUserMessage.Show(string.Format(CommunicationStringTable.FileNotFound, dataFilePath), SysaNix.MessageType.Warning);
            }
            catch (FileLoadException)
            {
                CPUserMessage.Show(string.Format(CommunicationStringTable.FileOpenError, dataFilePath), SysaNix.MessageType.Warning);
            }
            catch (OutOfMemoryException)
            {
                CPUserMessage.Show(SurveyStringTable.InsufficientMemory + "-GetLeicaJobsFromDAT", SysaNix.MessageType.Warning);
            }
            catch (Exception e)
            {
                CPUserMessage.Show(e.Message + " GetLeicaJobsFromDAT", SysaNix.MessageType.Warning);
            }

        }

        #endregion

        #region MTS-802R
        /// <summary>
        /// Reads the buffered lines and writes a job header from the dialog controls. Each STN,
        /// DIST or ANG record is then parsed: a station is held back and written only just before
        /// its first observation, and each observation becomes one AdicionaPV line. Angles become
        /// degrees ×10000 and heights and distances ×1000, as whole-number text. If no observation
        /// was written, it shows IDS_NAO_MEDICOES and returns before FormataDadosPsion, leaving
        /// ma_oszBuffer empty.
        /// </summary>
        private void FormataDadosMTS802R()
        {
            string oszCHARRE = CommunicationStringTable.IDS_CHARRE;
            string oszCHARVANTE = CommunicationStringTable.IDS_CHARVANTE;
            string CHARREINVERTIDA = CommunicationStringTable.IDS_CHARREINVERTIDA;
            string CHARVANTEINVERTIDA = CommunicationStringTable.IDS_CHARVANTEINVERTIDA;
            string oszCHARAUXILIAR = CommunicationStringTable.IDS_CHARAUXILIAR;
            string CHARAUXILIARINVERTIDA = CommunicationStringTable.IDS_CHARAUXILIARINVERTIDA;
            string oszCHARIRRADIADO = CommunicationStringTable.IDS_CHARIRRADIADO;
            string oszCHARRE2 = CommunicationStringTable.IDS_RE;
            string oszCHARCHANTE2 = CommunicationStringTable.IDS_VANTE;
            string oszCHARAURILIAR2 = CommunicationStringTable.IDS_AUX;
            string CHARINTERSECAO = CommunicationStringTable.IDS_CHARINTERSECAO;

            string NomeEstacao = "";
            string DescEstacao = "";
            string AlturaEquipEstacao = "";
            string TipoVisada = "";
            string NomePonto = "";
            string DescPonto = "";
            string AlturaPonto = "";
            string AH = "";
            string szCampo7 = "";
            string AHInvertido = "";
            string AV = "";
            string AVInvertido = "";
            string szCampo12 = "";
            string DI = "";
            string szCampo9 = "";
            string szCampo10 = "";
            string szCampo4 = "";

            bool lSegundaVisada = false;
            bool lEscreveuSTN = false;
            bool lIrradiado = false;
            bool lInvertida = false;

            List<string> arqPadraoPlataforma = new List<string>();
            List<string> aoszBufferTemp = new List<string>();


            LeLinhasBuffer(ref aoszBufferTemp);

            string operador = editOperator.Text;
            string job = editJob.Text;
            string data = calendarDate.Value.ToString("dd.MM.yyyy");
            string equipSerial = comboBoxEquipment.Text;
            AdicionaObra(ref arqPadraoPlataforma, job, operador, data, equipSerial, "S");


            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            // Defaults passed by ref to LeUnidadesCST205, which receives the buffered lines and
            // may overwrite them.
            string anggonio = "S";
            string nivelBolha = "M";
            LeUnidadesCST205(aoszBufferTemp, ref anggonio, ref nivelBolha);

            bool lExisteMedicaoRegValido = false;
            double AnguloVertical = 0.0;
            string NomeLido = "";
            string DescLida = "";

            for (int i = 0; i < aoszBufferTemp.Count; i++)
            {

                string szBuffer = aoszBufferTemp[i];

                // Se a linha está vazia simplesmente
                // pula fora para a próxima linha
                if (szBuffer.Length == 0)
                    continue;

                // These are reset for every record because the parser assigns only the fields that
                // record type carries. NomeLido and DescLida are not reset, so a STN record with
                // no description keeps the previous record's description.
                string NomeClasse = "";
                AV = "";
                AH = "";
                string H = "";
                DI = "";

                if (!ParseRegistroMedicoesMTS802R(ref szBuffer, ref NomeClasse, ref NomeLido, ref DescLida,
                                                  ref AV, ref AH, ref H, ref DI))
                    continue;

                if (NomeClasse != "STN" && NomeClasse != "DIST" && NomeClasse != "ANG")
                    continue;

                string descricao = "";

                if (NomeClasse == "STN")
                {
                    lEscreveuSTN = true;

                    // Não escreve o STN ainda
                    NomeEstacao = NomeLido;
                    // The height in metres becomes whole millimetres: "1.600" becomes 1600,
                    // formatted as "1600".
                    AlturaEquipEstacao = String.Format("{0:0.}", Convert.ToDouble(H, doubleFormatProvider)
                        * 1000);

                    DescEstacao = descricao = DescLida;
                }
                else if (NomeClasse == "DIST" || NomeClasse == "ANG")
                {
                    AnguloVertical = 0.0;
                    // The held station is written once, before its first DIST or ANG. Clearing the
                    // flag stops the same station from being written again for its later
                    // observations.
                    if (lEscreveuSTN)
                    {
                        AdicionaEstacao(ref arqPadraoPlataforma,
                                    ref NomeEstacao,
                                    ref DescEstacao,
                                    ref AlturaEquipEstacao,
                                    true);

                        lEscreveuSTN = false;
                    }

                    NomePonto = NomeLido;
                    AlturaPonto = String.Format("{0:0.}", Convert.ToDouble(H, doubleFormatProvider)
                            * 1000);
                    DescPonto = descricao = DescLida;

                    lSegundaVisada = true;
                    lIrradiado = false;
                    descricao = descricao.ToUpper();
                    lInvertida = false;

                    // The description is upper-cased and compared with the string-table codes. A
                    // match sets TipoVisada to that code; any other description sets
                    // oszCHARIRRADIADO and lIrradiado.
                    if (descricao == oszCHARRE || oszCHARRE2 == descricao || descricao == "Re")
                        TipoVisada = oszCHARRE;
                    else if (descricao == oszCHARVANTE || descricao == "VA" || oszCHARCHANTE2 == descricao)
                        TipoVisada = oszCHARVANTE;
                    else if (descricao == oszCHARAUXILIAR || descricao == oszCHARAURILIAR2)
                        TipoVisada = oszCHARAUXILIAR;
                    else if (descricao == CHARINTERSECAO)
                        TipoVisada = CHARINTERSECAO;
                    else
                    {
                        lIrradiado = true;
                        TipoVisada = oszCHARIRRADIADO;
                    }

                    double dbAnguloAH = Convert.ToDouble(AH, doubleFormatProvider);
                    double dbAnguloAV = Convert.ToDouble(AV, doubleFormatProvider);
                    double dbDistancia = 0.0;
                    // ANG records carry no distance, so dbDistancia stays 0 and DI is written
                    // empty.
                    if (NomeClasse == "DIST")
                        dbDistancia = Convert.ToDouble(DI, doubleFormatProvider);

                    AnguloVertical = dbAnguloAV;

                    // Seven-digit, zero-padded angle text: 293.5 becomes "2935000" and 72.0
                    // becomes "0720000".
                    AH = String.Format("{0:0000000.}", dbAnguloAH * 10000.0);
                    AV = String.Format("{0:0000000.}", dbAnguloAV * 10000.0);

                    // The distance is given in millimetres, right-aligned to width 4: 12.345
                    // becomes "12345" and 0.5 becomes " 500".
                    if (dbDistancia == 0.0)
                        DI = "";
                    else
                        DI = String.Format("{0,4:0.}", dbDistancia * 1000.0);

                    if (lSegundaVisada)
                    {
                        // lInvertida was set false above, so this clears the point description for
                        // every shot except a side shot.
                        if (!lInvertida && !lIrradiado)
                            DescPonto = "";

                        // Leitura invertida: ângulo vertical acima de 180
                        if (!lInvertida && AnguloVertical > 180.0)
                        {
                            lInvertida = true;
                            AHInvertido = AH;
                            AVInvertido = AV;
                            AH = "";
                            AV = "";
                            DI = "";
                        }

                        if (lInvertida)
                        {
                            // AVInvertido is the ×10000 text, parsed back to a number. When it is
                            // zero, nothing is written for this record. Otherwise the type becomes
                            // "N" if it was oszCHARRE, and "M" for any other type.
                            if (Convert.ToDouble(AVInvertido, doubleFormatProvider) != 0.0)
                            {
                                if (TipoVisada == oszCHARRE)
                                {
                                    TipoVisada = "N";
                                }
                                else
                                {
                                    TipoVisada = "M";
                                }

                                AdicionaPV(ref arqPadraoPlataforma,
                                           ref TipoVisada, ref NomePonto, ref DescPonto,
                                           ref szCampo4, ref AlturaPonto, ref AHInvertido,
                                           ref szCampo7, ref AVInvertido, ref szCampo9,
                                           ref szCampo10, ref DI, ref szCampo12, true);
                            }

                            lInvertida = false;
                        }
                        else
                        {
                            AdicionaPV(ref arqPadraoPlataforma,
                                       ref TipoVisada, ref NomePonto, ref DescPonto,
                                       ref szCampo4, ref AlturaPonto, ref AH,
                                       ref szCampo7, ref AV, ref szCampo9,
                                       ref szCampo10, ref DI, ref szCampo12, !lInvertida);
                        }

                        // This flag is set even when a reversed record with a zero vertical angle
                        // wrote nothing, so it records that an observation was processed.
                        lExisteMedicaoRegValido = true;
                        lSegundaVisada = false;
                    }
                }

            }


            // Lines are joined without adding oszCRLF, unlike the two Nikon formatters, which add
            // oszCRLF after each line.
            ma_oszBuffer = new StringBuilder();
            if (lExisteMedicaoRegValido)
            {
                for (int i = 0; i < arqPadraoPlataforma.Count; i++)
                {
                    string str = arqPadraoPlataforma[i];
                    ma_oszBuffer.Append(str);
                }
            }
            else
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                CPUserMessage.Show(CommunicationStringTable.IDS_NAO_MEDICOES, SysaNix.MessageType.Warning);

                return;
            }

            FormataDadosPsion();

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

        }

        #region PARSING ROUTINES
        /// <summary>
        /// Turns every ':' into ',' and splits the line on commas, trimming each field. Empty
        /// fields between consecutive commas are kept as "", but an empty last field is dropped.
        /// For example, "STN, A1, 1.600" gives ["STN","A1","1.600"], and "JOB:X" gives ["JOB","X"].
        /// </summary>
        private void ParseLinhaMTS802R(string oszLinha, ref List<string> oaszDados)
        {
            int posVirgula = -1;
            oszLinha = oszLinha.Replace(':', ',');

            oaszDados.Clear();
            while ((posVirgula = oszLinha.IndexOf(',', 0)) != -1)
            {
                string szCampo = oszLinha.Substring(0, posVirgula);
                szCampo = szCampo.Trim();
                oaszDados.Add(szCampo);

                oszLinha = oszLinha.Remove(0, posVirgula + 1);
            }

            oszLinha = oszLinha.Trim();
            if (oszLinha.Length > 0)
                oaszDados.Add(oszLinha);

        }

        /// <summary>
        /// Classifies a record by its first field and its field count. In the first layout numbers
        /// keep their decimal point: STN has 6 or 7 fields and DIST has 7. In the second, the two
        /// halves of each decimal value are separate fields and are rejoined with ".", so "13" and
        /// "734" become "13.734"; STN has 8 fields, DIST 9 and ANG 7. A 7-field STN always takes
        /// the first branch. Any other combination returns false, and the caller skips it.
        /// </summary>
        private bool ParseRegistroMedicoesMTS802R(ref string strRegistro, ref string oszTipoMed,
                                      ref string oszNome, ref string oszDesc,
                                      ref string oszAV, ref string oszAH,
                                      ref string oszH, ref string oszDI)
        {
            List<string> oaszPar = new List<string>();
            ParseLinhaMTS802R(strRegistro, ref oaszPar);

            // Needs at least one field. The caller guarantees this by skipping blank lines.
            oszTipoMed = oaszPar[0];

            // STN STN001 1, 3, 1.600, STN STN001 DESC 
            if ((oszTipoMed == "STN") && ((oaszPar.Count == 6) || (oaszPar.Count == 7))
            // A/H DIST STN002 293.5 72. 0. 8016. 0. 1.600  STN002 DESC
                || ((oszTipoMed == "DIST") && (oaszPar.Count == 7)))
            {
                if (oszTipoMed == "STN")
                {
                    oszNome = oaszPar[1];
                    oszH = oaszPar[2];
                    // The description is optional. Without it, oszDesc keeps the value the caller
                    // passed in.
                    if (oaszPar.Count > 6)
                        oszDesc = oaszPar[6];

                }
                else if (oszTipoMed == "DIST")
                {
                    oszNome = oaszPar[1];
                    oszH = oaszPar[2];
                    oszAH = oaszPar[3];
                    oszAV = oaszPar[4];
                    oszDI = oaszPar[5];
                    oszDesc = oaszPar[6];
                }
            }
            else if (((oszTipoMed == "STN") && ((oaszPar.Count == 7) || (oaszPar.Count == 8)))
                || ((oszTipoMed == "DIST") && (oaszPar.Count == 9))
                || ((oszTipoMed == "ANG") && (oaszPar.Count == 7)))
            {
                // STN,  STN007,  13,  734,  2.174,  SO AFLORAMENTO ERODIDO,  STN007,  V  ESPARSO,  AFLORAMENTO
                // DIST,  RF078,  81,  900,  4.626,  88,  426,  6,  7481,  SO AFLORAMENTO DE ARENITOS,  RF078,  V  ESPARSO,  O
                // ANG,  P62,  86,  340,  4.704,  86,  340,  SEM ALVO OPACO,  V  OPACO,  A
                if (oszTipoMed == "STN")
                {
                    oszNome = oaszPar[1];
                    oszH = oaszPar[2];
                    oszH = oszH + "." + oaszPar[3];
                    if (oaszPar.Count > 7)
                        oszDesc = oaszPar[7];
                }
                else if (oszTipoMed == "DIST")
                {
                    oszNome = oaszPar[1];
                    oszH = oaszPar[2];
                    oszH = oszH + "." + oaszPar[3];
                    oszAH = oaszPar[4];
                    oszAV = oaszPar[5];
                    oszDI = oaszPar[6];
                    // The distance is rejoined from two fields in the same way as the height.
                    oszDI = oszDI + "." + oaszPar[7];
                    oszDesc = oaszPar[8];
                }
                else if (oszTipoMed == "ANG")
                {
                    oszNome = oaszPar[1];
                    oszH = oaszPar[2];
                    oszH = oszH + "." + oaszPar[3];
                    oszAH = oaszPar[4];
                    oszAV = oaszPar[5];
                    oszDesc = oaszPar[6];
                }
            }
            else
            {
                return false;
            }

            return true;

        }

        #endregion

        /// <summary>
        /// Reads the data file until it has seen both a record starting "JOB:" (the job name after
        /// the colon) and one starting "INST:" (equipSerial from the third comma field, minus its
        /// first two characters). jobName and equipSerial are cleared and date is set to today only
        /// after the file is found to exist. operatorName, equipmentType, tachSerial and angleUnit
        /// are not assigned here. Errors are written to the console only.
        /// </summary>
        private void GetMTS802RJobData(ref string jobName, ref string operatorName, ref DateTime date,
                                        ref EquipmentType equipmentType, ref string equipSerial, ref string tachSerial,
                                        ref AngularUnit angleUnit)
        {
            string strDataFilePath = String.Format("{0}\\{1}", AppCfg.Instance.SurveyPath, currentDataFileName);
            if (!File.Exists(strDataFilePath))
            {
                CPUserMessage.Show(string.Format(CommunicationStringTable.FileNotExist, strDataFilePath), SysaNix.MessageType.Warning);
                return;
            }

            //Lendo o Arquivo
            StreamReader fileData = null;
            jobName = "";
            equipSerial = "";
            date = DateTime.Today;

            try
            {
                fileData = File.OpenText(strDataFilePath);

                string szCampo = "";
                bool lTemRegPositivo = false;
                bool lPegouOperador = false;

                while ((szCampo = fileData.ReadLine()) != null)
                {
                    string[] fieldData = szCampo.Split(',');
                    string szReg = fieldData[0].Trim();

                    // szReg is the text before the first comma. A first field shorter than four or
                    // five characters makes Substring throw, which ends the read in the catch and
                    // keeps whatever was already found.
                    if (szReg.Substring(0, 4) == "JOB:")
                    {
                        string[] parJob = szReg.Split(':');
                        if (parJob.Length > 1)
                            jobName = parJob[1].Trim();
                        lTemRegPositivo = true;
                        if (lPegouOperador)
                            break;
                    }
                    if (szReg.Substring(0, 5) == "INST:")
                    {
                        // The third comma field with its first two characters removed becomes
                        // equipSerial.
                        string operador = fieldData[2].Trim();

                        equipSerial = operador.Substring(2, operador.Length - 2);

                        lPegouOperador = true;
                        if (lTemRegPositivo)
                            break;

                    }
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine("{0} in GetMTS802RJobData", ex.Message);
                if (fileData != null)
                    fileData.Close();
                return;
            }
            fileData.Close();
        }

        #endregion

        #region FORMAT ROUTINES

        /// <summary>
        /// Reads every line of the data file, writes a job header, and then converts each line. For
        /// a FIELDBOOK, a line is an observation with nine comma fields. Otherwise a line is a
        /// coordinate record. Read errors are shown, but the method goes on with whatever lines
        /// were read and always returns true.
        /// </summary>
        private bool FormataDadosNikon()
        {

            string oszOperador;
            string sEquipSerial;
            string sJobName;
            System.DateTime datedata = DateTime.Now;

            List<string> listaLinhasArquivo = new List<string>();

            //Lendo o Arquivo
            string strDataFilePath = AppCfg.Instance.SurveyPath + "\\" + currentDataFileName;
            ma_aoszCoordenadas.Clear();

            try
            {

                using (StreamReader aqContent = new StreamReader(strDataFilePath))
                {
                    string sCampo = "";

                    while ((sCampo = aqContent.ReadLine()) != null)
                    {
                        listaLinhasArquivo.Add(sCampo);
                    }
                }

            }
            catch (FileNotFoundException)
            {
                CPUserMessage.Show(string.Format(CommunicationStringTable.FileNotFound, strDataFilePath), SysaNix.MessageType.Warning);
            }
            catch (FileLoadException)
            {
                CPUserMessage.Show(string.Format(CommunicationStringTable.FileOpenError, strDataFilePath), SysaNix.MessageType.Warning);
            }
            catch (Exception e)
            {
                CPUserMessage.Show(e.Message + " FormataDadosNikon", SysaNix.MessageType.Warning);
            }

            // Header values come from the dialog only for a field book. For coordinates, fixed
            // literals and the current date are used.
            if (dataType == ReceivingDataType.FIELDBOOK)
            {
                oszOperador = editOperator.Text;
                sEquipSerial = comboBoxEquipment.Text;
                sJobName = editJob.Text;

                datedata = calendarDate.Value;
            }
            else
            {
                sJobName = "SyteTec";
                oszOperador = "TG3D";
                sEquipSerial = "001";
            }

            List<string> arquivoPadraoPlataforma = new List<string>();

            // The angle flag is "C" when the application's angular unit is Grade, and "S" for any
            // other unit.
            string oszFlagT = AppCfg.Instance.AppSettings.AngularUnits == SysaNix.AngularUnit.Grade ? "C" : "S";

            // Day and month are not zero-padded and the year has two digits: day 5, month 3 of a
            // year ending in 07 gives "5.3.07".
            string oszAno = datedata.Year.ToString().Substring(2, 2);
            string oszData = String.Format("{0}.{1}.{2}", datedata.Day, datedata.Month, oszAno);

            AdicionaObra(ref arquivoPadraoPlataforma, sJobName, oszOperador,
                         oszData, sEquipSerial, oszFlagT);


            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            string sStation = "";
            int atributoAnterior = 0;

            for (int i = 0; i < listaLinhasArquivo.Count; i++)
            {
                string line = listaLinhasArquivo[i];
                string[] camposLinha = line.Split(',');

                if (dataType == ReceivingDataType.FIELDBOOK)
                {
                    // ESTACAO, PONTO, ATRIBUTO, DESCRICAO, ALT. INSTRUMENTO, ALT. ALVO, ANG. HORIZONTAL, ANG. VERTICAL, DISTANCIA
                    string szEstacao = camposLinha[0];
                    string szPonto = camposLinha[1];
                    string szAtributo = camposLinha[2];
                    string szDesc = camposLinha[3];

                    string szHinst = camposLinha[4];
                    // Values are scaled the same way as in the other formatters: heights and
                    // distances ×1000 (an instrument height of 1.55 becomes "1550", a target
                    // height of 1.5 becomes " 1500" at width 5), and angles ×10000 as seven digits
                    // (90.1234 becomes "0901234"). "0.#" keeps one decimal place when the scaled
                    // value is fractional.
                    szHinst = String.Format("{0:0.#}", Convert.ToDouble(szHinst, doubleFormatProvider) * 1000.0d);
                    string szH = camposLinha[5];
                    szH = String.Format("{0,5:0.#}", Convert.ToDouble(szH, doubleFormatProvider) * 1000.0d);
                    string szAH = camposLinha[6];
                    szAH = String.Format("{0:0000000.#}", Convert.ToDouble(szAH, doubleFormatProvider) * 10000.0d);
                    string szAV = camposLinha[7];
                    szAV = String.Format("{0,7:0000000.#}", Convert.ToDouble(szAV, doubleFormatProvider) * 10000.0d);
                    string szDIST = camposLinha[8];
                    szDIST = String.Format("{0,4:0.#}", Convert.ToDouble(szDIST, doubleFormatProvider) * 1000.0d);

                    string szCampo9 = "";
                    string szCampo10 = "";
                    string szCampo12 = "";
                    string szCampo4 = "";

                    // A station line is written whenever the station name differs from the
                    // previous line's. It uses an empty description and that line's instrument
                    // height, and consecutive lines of the same station share it.
                    if ((sStation.Length == 0) || (sStation.Length > 0 && sStation != szEstacao))
                    {
                        sStation = szEstacao;
                        string szDescEstacao = "";
                        AdicionaEstacao(ref arquivoPadraoPlataforma, ref szEstacao, ref szDescEstacao, ref szHinst, false);
                    }

                    int attrib = System.Convert.ToInt32(szAtributo);
                    string szPF;

                    // Attribute codes map as follows: 0 to "R", 1 to "V", 2 to "A", any other
                    // value except -99 to "I". -99 gives "N" when the previous line's attribute
                    // was 0 and "M" otherwise. atributoAnterior starts at 0 and carries across
                    // stations, so -99 on the first line gives "N".
                    switch (attrib)
                    {
                        case -99:
                            if (atributoAnterior == 0)
                                szPF = "N";
                            else
                                szPF = "M";
                            break;
                        case 0:
                            szPF = "R";
                            break;
                        case 1:
                            szPF = "V";
                            break;
                        case 2:
                            szPF = "A";
                            break;
                        default:
                            szPF = "I";
                            break;
                    }

                    string szCampo7 = "";
                    AdicionaPV(ref arquivoPadraoPlataforma,
                               ref szPF, ref szPonto, ref szDesc, ref szCampo4, ref szH, ref szAH,
                               ref szCampo7, ref szAV, ref szCampo9,
                               ref szCampo10, ref szDIST, ref szCampo12, true);

                    atributoAnterior = attrib;
                }
                else
                {

                    // Coordinate line layout: field 0 is the value component, field 2 the point
                    // id, and fields 3, 4 and 5 are north, east and elevation. North and east are
                    // scaled ×10000 and elevation ×1000, so 1234.56789 becomes "12345678.9". Field
                    // 1 is not read.
                    string ValueComponent = camposLinha[0];
                    string szPtId = camposLinha[2];
                    string North = camposLinha[3];
                    North = String.Format("{0,4:0.#}", (Convert.ToDouble(North, doubleFormatProvider) * 10000.0d));

                    string East = camposLinha[4];
                    East = String.Format("{0,4:0.#}", (Convert.ToDouble(East, doubleFormatProvider) * 10000.0d));

                    string Ortometric = camposLinha[5];
                    Ortometric = String.Format("{0,3:0.#}", (Convert.ToDouble(Ortometric, doubleFormatProvider) * 1000.0d));

                    string szDesc = "";

                    AdicionaCoordenada(ref arquivoPadraoPlataforma,
                                ref ValueComponent, ref szPtId, ref szDesc, ref North, ref East, ref Ortometric);

                }

            }
            // Each line is followed by oszCRLF before FormataDadosPsion runs.
            ma_oszBuffer = new StringBuilder();
            foreach (string s in arquivoPadraoPlataforma)
            {
                ma_oszBuffer.Append(s);
                ma_oszBuffer.Append(oszCRLF);
            }

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            FormataDadosPsion();

            return true;
        }

        #endregion

        #region Nikon RawV200
        /// <summary>
        /// Splits the current ma_oszBuffer into lines, which also empties it. It formats them as
        /// coordinates when dataType is COORDINATES and as a field book otherwise, rebuilds
        /// ma_oszBuffer with oszCRLF after each line, and passes it to FormataDadosPsion. It always
        /// returns true.
        /// </summary>
        private bool FormataDadosNikonRawV200()
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            List<string> dataLines = SeparaLinhas();

            List<string> arqPadraoPlataforma = new List<string>();

            if (dataType == ReceivingDataType.COORDINATES)
                FormataCoordenadasNikon(ref dataLines, ref arqPadraoPlataforma);
            else
                FormataCadernetaNikonRawV200(ref dataLines, ref arqPadraoPlataforma);

            ma_oszBuffer = new StringBuilder();
            foreach (string s in arqPadraoPlataforma)
            {
                ma_oszBuffer.Append(s);
                ma_oszBuffer.Append(oszCRLF);
            }

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            FormataDadosPsion();

            return true;
        }

        /// <summary>
        /// Cuts the text at each '\r' and removes that character and the one after it, so every
        /// line, the last included, must end in "\r" plus one more character. For example,
        /// "A1\r\nB2\r\n" gives ["A1","B2"]. Once two or fewer characters remain, they are
        /// discarded.
        /// </summary>
        private List<string> SeparaLinhas()
        {
            List<string> aoszLinhas = new List<string>();

            string szBuffer = ma_oszBuffer.ToString();
            // The shared buffer is emptied here, so it stays empty until the caller refills it.
            ma_oszBuffer = new StringBuilder();
            while (szBuffer.Length > 2)
            {
                int endLinePos = szBuffer.IndexOf('\r');
                string linha = szBuffer.Substring(0, endLinePos);
                aoszLinhas.Add(linha);
                szBuffer = szBuffer.Remove(0, endLinePos + 2);
            }

            return aoszLinhas;
        }

        private void FormataCoordenadasNikon(ref List<string> aoszLinhas, ref List<string> aArquivo)
        {
            FormataCoordenadasNikonRuide(ref aoszLinhas, ref aArquivo);
        }

        private void FormataCadernetaNikonRawV200(ref List<string> aoszLinhas, ref List<string> aArquivo)
        {
            FormataCadernetaNikonRawV200Ruide(ref aoszLinhas, ref aArquivo);
        }

        /// <summary>
        /// Writes a header from fixed literals rather than the dialog fields. It then converts each
        /// line with exactly five comma fields: component, east, north, elevation, point id. Lines
        /// with any other field count are skipped. Empty numeric fields stay empty, while filled
        /// ones are scaled ×10000 for east and north and ×1000 for elevation.
        /// </summary>
        private void FormataCoordenadasNikonRuide(ref List<string> aoszLinhas, ref List<string> aArquivo)
        {
            AdicionaObra(ref aArquivo, "SyteTec", "TG3D", "01.01.12", "001", "S");

            string szDesc = "";
            for (int i = 0; i < aoszLinhas.Count; i++)
            {
                List<string> aoszCampos = new List<string>();
                SeparaCamposNikonRawV200(aoszLinhas[i], ref aoszCampos);

                if (aoszCampos.Count == 5)
                {
                    string szValueComponent = aoszCampos[0];
                    string szPtId = aoszCampos[4];
                    string North = "";
                    string East = "";
                    string Ortometric = "";

                    if (aoszCampos[1].Length > 0)
                        East = String.Format("{0:0.#}",
                            (Convert.ToDouble(aoszCampos[1], doubleFormatProvider) * 10000.0d));
                    if (aoszCampos[2].Length > 0)
                        North = String.Format("{0:0.#}",
                            (Convert.ToDouble(aoszCampos[2], doubleFormatProvider) * 10000.0d));
                    if (aoszCampos[3].Length > 0)
                        Ortometric = String.Format("{0:0.#}",
                            (Convert.ToDouble(aoszCampos[3], doubleFormatProvider) * 1000.0d));

                    // The two calls differ only in argument order. For RUIDE_RTS_825R, East goes
                    // in the slot that other models, and FormataDadosNikon, fill with North.
                    if (selectedModel == DataColectorModel.RUIDE_RTS_825R)
                        AdicionaCoordenada(ref aArquivo,
                                    ref szValueComponent, ref szPtId, ref szDesc, ref East, ref North, ref Ortometric);
                    else
                        AdicionaCoordenada(ref aArquivo,
                                    ref szValueComponent, ref szPtId, ref szDesc, ref North, ref East, ref Ortometric);
                }

            }
        }

        /// <summary>
        /// Strips any trailing '\r' and '\n' characters and splits on commas. Fields are not
        /// trimmed, so spaces stay inside them, and consecutive commas give empty fields.
        /// </summary>
        private void SeparaCamposNikonRawV200(string oszLinha, ref List<string> aoszCampos)
        {
            string oszNovaLinha = oszLinha;
            while (oszNovaLinha.Length > 0 &&
                   (oszNovaLinha[oszNovaLinha.Length - 1] == '\r' || oszNovaLinha[oszNovaLinha.Length - 1] == '\n'))
                oszNovaLinha = oszNovaLinha.Remove(oszNovaLinha.Length - 1, 1);

            aoszCampos.Clear();
            aoszCampos.AddRange(oszNovaLinha.Split(','));

            return;
        }
        #endregion
    }
}
