/*
 * Prepares received survey-instrument data and drives the serial-communication timers for the
 * wizard. NormalizaBufferFC100 and NormalizaBufferTOPSURV test the text in ma_oszBuffer for the "_
 * x", "_ y" and "_ z" markers and walk its '_' separators, and PegaDado reads one '_'-terminated
 * field from a data line starting at a given offset. CreateReceptionTimers always creates two
 * System.Timers.Timer instances and then a group chosen by selectedModel. The Set* methods arm one
 * timer with an interval, and the two DisableAll* methods switch off every reception or
 * transmission timer that exists. Most Set* methods have no null check and need their timer
 * created beforehand, while a few create theirs on first use.
 */
namespace Bentley.topoGRAPH.Dialogs.Surveying.Communication
{
    using global::System;
    using media = global::System.Timers;

    public partial class DlgCommunicationWizard : Bentley.topoGRAPH.Dialogs.DlgBasic.DlgParent
    {
        /// <summary>
        /// Returns true only when the buffer text contains all three of "_ x", "_ y" and "_ z". The
        /// scans below work on originalBuffer, a string read from ma_oszBuffer; this method never
        /// writes to ma_oszBuffer.
        /// </summary>
        private bool NormalizaBufferFC100()
        {
            int init = -1;
            int end = -1;
            int delimiter = -1;
            bool isRW5RawData = false;
            string originalBuffer = ma_oszBuffer.ToString();

            // The ETX (0x03) block removal runs only when all three markers are present; otherwise
            // the method goes straight to the '_' scan.
            if ((originalBuffer.Contains("_ x")) && (originalBuffer.Contains("_ y")) && (originalBuffer.Contains("_ z")))
            {
                isRW5RawData = true;

                string oszSTX = string.Format("{0}", (char)0x02);
                originalBuffer.Replace(oszCRLF, "");
                originalBuffer.Replace(oszSTX, "");

                init = 1;
                end = originalBuffer.Length - 1;

                // The search starts at index 1, so an ETX at index 0 is never examined.
                delimiter = originalBuffer.IndexOf((char)0x03, init);
                while (delimiter != -1)
                {
                    if (delimiter < end)
                    {
                        // Deletes the ETX and the four characters before it; for example, an ETX
                        // at index 8 removes indices 4 through 8. The ETX must sit at index 4 or
                        // later, or Remove throws ArgumentOutOfRangeException. end keeps the
                        // length from before any removal, so later tests compare against that
                        // original length.
                        originalBuffer = originalBuffer.Remove(delimiter - 4, 5);
                    }
                    // After a removal the search resumes at delimiter - 3 in the shortened string
                    // (index 5 in the example above). An ETX at or past end is left in place and
                    // the search moves one past it; at the string's length IndexOf returns -1 and
                    // the loop ends.
                    init = (delimiter < end) ? delimiter - 3 : delimiter + 1;
                    delimiter = originalBuffer.IndexOf((char)0x03, init);
                }
            }

            // The '_' (0x5f) scan starts at index 2. end is the last valid index, so delimiter + 1
            // can be read inside the loop.
            init = 2;
            end = originalBuffer.Length - 1;

            delimiter = originalBuffer.IndexOf((char)0x5f, init);
            while (delimiter != -1)
            {
                // An underscore in the last position has no following character, so it is passed
                // over.
                if (delimiter < end)
                {
                    char ch = originalBuffer[delimiter + 1];
                    if ((ch == '\'') || (ch == '!') || (ch == '+'))
                    {
                        originalBuffer.Insert(delimiter, oszCRLF);
                        end += 2;
                    }
                }
                // Math.Min caps the start index at the string length, where IndexOf returns -1
                // instead of throwing. The +3 skips the underscore and the two characters after
                // it.
                init = Math.Min(delimiter + 3, originalBuffer.Length);
                delimiter = originalBuffer.IndexOf((char)0x5f, init);
            }
            return isRW5RawData;
        }

        /// <summary>
        /// Returns the same three-marker flag as NormalizaBufferFC100, tested before any change.
        /// Unlike that method, it rewrites ma_oszBuffer: it strips four characters per fixed-size
        /// block, removes STX, ETX and CRLF, inserts CRLF before selected underscores and
        /// overwrites the last underscore with carriage returns.
        /// </summary>
        private bool NormalizaBufferTOPSURV()
        {
            bool retorno = false;
            // oszCRLF is declared locally as CR followed by LF. It hides the class member of the
            // same name that NormalizaBufferFC100 uses.
            string oszCRLF = string.Format("{0}{1}", (char)0x0d, (char)0x0a);
            string oszSTX = string.Format("{0}", (char)0x02);
            string oszETX = string.Format("{0}", (char)0x03);
            string buf = ma_oszBuffer.ToString();

            if ((buf.IndexOf("_ x") != -1) && (buf.IndexOf("_ y") != -1) && (buf.IndexOf("_ z") != -1))
            {
                retorno = true;
            }

            buf = "";
            int end;
            int init;

            // Remove o UNLOCK SITE
            end = ma_oszBuffer.Length;
            // Marks four characters at index 129 and then every 136 characters. For a
            // 300-character buffer it overwrites indices 129–132 and 265–268, then stops at 401.
            // Only init < end is checked, so a buffer that ends fewer than four characters after a
            // marked position makes the indexer throw.
            init = 129;
            while (init < end)
            {
                ma_oszBuffer[init] = 'X';
                ma_oszBuffer[init + 1] = 'X';
                ma_oszBuffer[init + 2] = 'X';
                ma_oszBuffer[init + 3] = 'X';
                init += 136;
            }
            // Replace removes every "XXXX" run in the buffer, including any that were already part
            // of the received text, not only the ones written above.
            ma_oszBuffer.Replace("XXXX", "");

            // STX, ETX and CRLF are removed only after the block strip, so the 129/136 positions
            // above still index the buffer as received.
            ma_oszBuffer.Replace(oszSTX, "");
            ma_oszBuffer.Replace(oszETX, "");
            ma_oszBuffer.Replace(oszCRLF, "");

            // buf holds the cleaned text. The inserts below go into buf only, and ma_oszBuffer
            // receives them only when the last-underscore step rebuilds it from buf.
            init = 2;
            end = ma_oszBuffer.Length - 1;
            buf = ma_oszBuffer.ToString();
            int delimiter = buf.IndexOf((char)0x5f, init);

            while (delimiter != -1)
            {
                if (delimiter < end)
                {
                    char ch = buf[delimiter + 1];
                    if ((ch == '\'') || (ch == '!') || (ch == '+'))
                    {
                        // Inserts CR LF before the underscore, and end grows by 2 so it stays
                        // buf.Length - 1. For example, "AB_'X" becomes "AB\r\n_'X" and end goes
                        // from 4 to 6.
                        buf = buf.Insert(delimiter, oszCRLF);
                        end += 2;
                    }
                }
                // After an insert the underscore has moved to delimiter + 2, so starting at
                // delimiter + 3 resumes just past it (index 5 in the example). Without an insert,
                // the same step also skips the two characters after the underscore.
                init = Math.Min(delimiter + 3, buf.Length);
                delimiter = buf.IndexOf((char)0x5f, init);
            }

            // Colocar um CRLF no fim do buffer
            delimiter = buf.ToString().LastIndexOf('_');
            // When buf has no underscore, ma_oszBuffer keeps the text from after the STX/ETX/CRLF
            // removal and receives none of the CRLF inserts made in buf.
            if (delimiter != -1)
            {
                ma_oszBuffer = new System.Text.StringBuilder(buf);
                // Both the last underscore and the character after it become 0x0d. An underscore
                // at the very end of buf puts delimiter + 1 out of range for the indexer.
                ma_oszBuffer[delimiter] = (char)0x0d;
                ma_oszBuffer[delimiter + 1] = (char)0x0d;
            }

            return retorno;
        }

        /// <summary>
        /// Reads one field of oszLinhaDeDados, starting at offset, into oszDado (trimmed) and
        /// returns the offset for the next read. Reading stops at an underscore, at the end of the
        /// line, or once lenCampo characters are collected. A backquote (0x60) discards what has
        /// been collected so far. offset must be inside the line on entry or the indexer throws.
        /// </summary>
        private int PegaDado(ref string oszDado, string oszLinhaDeDados, int offset, int lenCampo)
        {
            char ch;
            oszDado = "";

            int lenBuff = oszLinhaDeDados.Length;

            while (true)
            {
                // offset moves past every character read, including the terminator.
                ch = oszLinhaDeDados[offset++];

                if (ch == (char)0x5f)
                {
                    break;
                }

                // For example, "AB`CD_" read from offset 0 yields "CD".
                if (ch == (char)0x60)
                {
                    oszDado = "";
                    continue;
                }

                // The length test runs after the next character has been read, so that character
                // is consumed but not kept. For example, "ABCD_" with lenCampo 2 yields "AB" and
                // returns 3, pointing at 'D'.
                if (oszDado.Length >= lenCampo)
                {
                    oszDado = oszDado.Trim();
                    return offset;
                }

                oszDado = oszDado + ch;
                // Ends the loop when the line runs out; the returned offset is then the line
                // length plus one.
                if (offset >= lenBuff)
                {
                    break;
                }
            }
            oszDado = oszDado.Trim();
            // Skips one more position past the terminator. For example, "AB_CD" from offset 0
            // yields "AB" and returns 4, so the next read starts at 'D'.
            offset = offset + 1;
            return offset;
        }

        /// <summary>
        /// Holds the serial line in the break state for Delay(1) and then releases it. Does nothing
        /// when commManager is null.
        /// </summary>
        private void LigaTeclado()
        {
            if (commManager != null)
            {
                commManager.SetBreak(true);
                Delay(1);
                commManager.SetBreak(false);
            }
        }

        /// <summary>
        /// Stores the "M" command terminated by chCR in ma_oszComando, leaves ma_nOperacao at
        /// COMANDO_M and arms COMANDO_M_TIMER for 100 ms. Nothing is written to the port in this
        /// method itself.
        /// </summary>
        private void IniciaCommGeodimetro()
        {
            ma_nOperacao = ColectorOperation.TESTANDO_GEO;
            ma_oszComando = "M";
            ma_oszComando = ma_oszComando + chCR;
            ma_nOperacao = ColectorOperation.COMANDO_M;
            // CreateReceptionTimers creates COMANDO_M_TIMER only for S600, S500 and C100, and
            // SetCOMANDO_M_Timer has no null check.
            SetCOMANDO_M_Timer(100);
        }

        /// <summary>
        /// Creates FORMAT_TAB_TIMER and FECHAR_SERIAL_TIMER in every case, plus at most one model
        /// group chosen by the else-if chain; a model in none of the lists gets only those two. The
        /// timers start disabled with the default AutoReset of true, so once a Set* method enables
        /// one it raises Elapsed every interval until disabled. No SynchronizingObject is set here,
        /// so the handlers run on thread-pool threads.
        /// </summary>
        private void CreateReceptionTimers()
        {
            FORMAT_TAB_TIMER = new media.Timer();
            FORMAT_TAB_TIMER.Elapsed += new media.ElapsedEventHandler(OnFORMAT_TAB_TIMER);

            FECHAR_SERIAL_TIMER = new media.Timer();
            FECHAR_SERIAL_TIMER.Elapsed += new media.ElapsedEventHandler(OnReceptionFECHAR_SERIAL_TIMER);

            if (
                 (selectedModel == DataColectorModel.GTS220) ||
                 (selectedModel == DataColectorModel.GTS210) ||
                 (selectedModel == DataColectorModel.GTS310) ||
                 (selectedModel == DataColectorModel.NTS325) ||
                 (selectedModel == DataColectorModel.NTS355R) ||
                 (selectedModel == DataColectorModel.NTS300R) ||
                 (selectedModel == DataColectorModel.CTS3000) ||
                 (selectedModel == DataColectorModel.GEODETIC_G2)
               )
            {
                ENQ_TIMER = new media.Timer();
                ENQ_TIMER.Elapsed += new media.ElapsedEventHandler(OnENQ_TIMER);

                GTS220_FIM_TIMER = new media.Timer();
                GTS220_FIM_TIMER.Elapsed += new media.ElapsedEventHandler(OnGTS220_FIM_TIMER);
            }
            else if ((selectedModel == DataColectorModel.COLET48) ||
                      (selectedModel == DataColectorModel.DR48) ||
                      (selectedModel == DataColectorModel.DTM310) ||
                      (selectedModel == DataColectorModel.DTM400) ||
                      (selectedModel == DataColectorModel.DTM500) ||
                      (selectedModel == DataColectorModel.DTM700) ||
                      (selectedModel == DataColectorModel.DTM800)
                    )
            {
                // For this group only NIKON_SEND_TIMER is created here. It is the timer
                // SetNIKON_SEND_TIMER arms and DisableAllTransmissionTimer switches off.
                NIKON_SEND_TIMER = new media.Timer();
                NIKON_SEND_TIMER.Elapsed += new media.ElapsedEventHandler(OnNIKON_TIMER);
            }
            else if ((selectedModel == DataColectorModel.DTM330) ||
                      (selectedModel == DataColectorModel.DTM510))
            {
                RAW2_FIM_TIMER = new media.Timer();
                RAW2_FIM_TIMER.Elapsed += new media.ElapsedEventHandler(OnRAW2_FIM_TIMER);
            }
            else if ((selectedModel == DataColectorModel.LEICA) ||
                      (selectedModel == DataColectorModel.GEOMAX_ZOOM2030))
            {
                // GC.KeepAlive keeps each timer reachable at least up to that call. Both timers
                // stay disabled until SetLEICA_FIM_TIMER or SetLEICA_ENDRECEPTION_TIMER enables
                // them.
                LEICA_FIM_TIMER = new media.Timer();
                LEICA_FIM_TIMER.Elapsed += new media.ElapsedEventHandler(OnLEICA_FIM_TIMER);
                GC.KeepAlive(LEICA_FIM_TIMER);
                LEICA_ENDRECEPTION_TIMER = new media.Timer();
                LEICA_ENDRECEPTION_TIMER.Elapsed += new media.ElapsedEventHandler(OnLEICA_ENDRECEPTION_TIMER);
                GC.KeepAlive(LEICA_ENDRECEPTION_TIMER);
            }
            else if (selectedModel == DataColectorModel.KERN)
            {
                // Only KERN gets PSION_FIM_TIMER, which SetPSION_FIM_TIMER needs.
                PSION_FIM_TIMER = new media.Timer();
                PSION_FIM_TIMER.Elapsed += new media.ElapsedEventHandler(OnPSION_FIM_TIMER);
            }
            else if ((selectedModel == DataColectorModel.S600) ||
                      (selectedModel == DataColectorModel.S500) ||
                      (selectedModel == DataColectorModel.C100))
            {
                // COMANDO_M_TIMER and COMANDO_OM_TIMER are in the lists of both DisableAll*
                // methods, so either method stops them.
                COMANDO_M_TIMER = new media.Timer();
                COMANDO_M_TIMER.Elapsed += new media.ElapsedEventHandler(OnCOMANDO_M_TIMER);

                COMANDO_OM_TIMER = new media.Timer();
                COMANDO_OM_TIMER.Elapsed += new media.ElapsedEventHandler(OnCOMANDO_OM_TIMER);

                GEODIMETRO_TIMER = new media.Timer();
                GEODIMETRO_TIMER.Elapsed += new media.ElapsedEventHandler(OnGEODIMETRO_TIMER);

                GEODIMETRO_FIM_TIMER = new media.Timer();
                GEODIMETRO_FIM_TIMER.Elapsed += new media.ElapsedEventHandler(OnGEODIMETRO_FIM_TIMER);
            }
            else if (selectedModel == DataColectorModel.GTS600)
            {
                // Only GTS600 gets GTS600_FIM_TIMER, and SetGTS600_FIM_TIMER has no null check.
                GTS600_FIM_TIMER = new media.Timer();
                GTS600_FIM_TIMER.Elapsed += new media.ElapsedEventHandler(OnGTS600_FIM_TIMER);
            }
            else if (selectedModel == DataColectorModel.ALCANCE_ATS602R)
            {
                FIM_DADOS_ALCANCE_TIMER = new media.Timer();
                FIM_DADOS_ALCANCE_TIMER.Elapsed += new media.ElapsedEventHandler(OnFIM_DADOS_ALCANCE_TIMER);
            }
        }

        /// <summary>
        /// Switches off each reception timer that exists and skips null ones, so it works whatever
        /// model was selected and whichever first-use timers were created. The timers are kept, so
        /// a later Set* call can re-arm them. Setting Enabled to false does not stop an Elapsed
        /// handler that is already running or queued on a thread-pool thread.
        /// </summary>
        private void DisableAllReceptionTimer()
        {
            if (ENQ_TIMER != null)
            {
                ENQ_TIMER.Enabled = false;
            }
            if (COMANDO_M_TIMER != null)
            {
                COMANDO_M_TIMER.Enabled = false;
            }
            if (COMANDO_OM_TIMER != null)
            {
                COMANDO_OM_TIMER.Enabled = false;
            }
            if (GEODIMETRO_TIMER != null)
            {
                GEODIMETRO_TIMER.Enabled = false;
            }
            if (GEODIMETRO_FIM_TIMER != null)
            {
                GEODIMETRO_FIM_TIMER.Enabled = false;
            }
            if (GTS220_FIM_TIMER != null)
            {
                GTS220_FIM_TIMER.Enabled = false;
            }
            if (PSION_FIM_TIMER != null)
            {
                PSION_FIM_TIMER.Enabled = false;
            }
            if (RAW2_FIM_TIMER != null)
            {
                RAW2_FIM_TIMER.Enabled = false;
            }
            if (LEICA_FIM_TIMER != null)
            {
                LEICA_FIM_TIMER.Enabled = false;
            }
            if (GTS600_FIM_TIMER != null)
            {
                GTS600_FIM_TIMER.Enabled = false;
            }
            if (T3305DR_FIM_TIMER != null)
            {
                T3305DR_FIM_TIMER.Enabled = false;
            }
            if (_3TA5_FIM_TIMER != null)
            {
                _3TA5_FIM_TIMER.Enabled = false;
            }
            if (SOKKIA_FIM_TIMER != null)
            {
                SOKKIA_FIM_TIMER.Enabled = false;
            }
            if (CST_FIM_TIMER != null)
            {
                CST_FIM_TIMER.Enabled = false;
            }
            if (CST_FIM_ESPERA_DADOS_TIMER != null)
            {
                CST_FIM_ESPERA_DADOS_TIMER.Enabled = false;
            }
            if (GENERICA_FLUXO_FIM_TIMER != null)
            {
                GENERICA_FLUXO_FIM_TIMER.Enabled = false;
            }
            if (FIM_DADOS_PENTAX_COORDS_TIMER != null)
            {
                FIM_DADOS_PENTAX_COORDS_TIMER.Enabled = false;
            }
            if (FIM_DADOS_ALCANCE_TIMER != null)
            {
                FIM_DADOS_ALCANCE_TIMER.Enabled = false;
            }
        }

        /// <summary>
        /// Uses the same null-checked pattern as DisableAllReceptionTimer, for the transmission
        /// timers.
        /// </summary>
        private void DisableAllTransmissionTimer()
        {
            if (FECHAR_SERIAL_TIMER != null)
            {
                FECHAR_SERIAL_TIMER.Enabled = false;
            }
            if (COMANDO_M_TIMER != null)
            {
                COMANDO_M_TIMER.Enabled = false;
            }
            if (COMANDO_OM_TIMER != null)
            {
                COMANDO_OM_TIMER.Enabled = false;
            }
            if (GEODIMETRO_TRANSMISSION_TIMER != null)
            {
                GEODIMETRO_TRANSMISSION_TIMER.Enabled = false;
            }
            if (GEODIMETRO_SEND_TIMER != null)
            {
                GEODIMETRO_SEND_TIMER.Enabled = false;
            }
            if (PSION_SEND_TIMER != null)
            {
                PSION_SEND_TIMER.Enabled = false;
            }
            if (GTS220_SEND_TIMER != null)
            {
                GTS220_SEND_TIMER.Enabled = false;
            }
            if (FLUXO_CONTINUO_SEND_TIMER != null)
            {
                FLUXO_CONTINUO_SEND_TIMER.Enabled = false;
            }
            if (NIKON_SEND_TIMER != null)
            {
                NIKON_SEND_TIMER.Enabled = false;
            }
            if (LEICA_INIT_TIMER != null)
            {
                LEICA_INIT_TIMER.Enabled = false;
            }
            if (LEICA_SEND_TIMER != null)
            {
                LEICA_SEND_TIMER.Enabled = false;
            }
            if (SOKKIA_SEND_TIMER != null)
            {
                SOKKIA_SEND_TIMER.Enabled = false;
            }
            if (GENERICA_FLUXO_SEND_TIMER != null)
            {
                GENERICA_FLUXO_SEND_TIMER.Enabled = false;
            }
            if (KOLIDA445_SEND_TIMER != null)
            {
                KOLIDA445_SEND_TIMER.Enabled = false;
            }
            if (KOLIDA445_FIM_ESPERA_TIMER != null)
            {
                KOLIDA445_FIM_ESPERA_TIMER.Enabled = false;
            }
            if (DTM300_SEND_TIMER != null)
            {
                DTM300_SEND_TIMER.Enabled = false;
            }
            if (DTM300_FIM_ESPERA_TIMER != null)
            {
                DTM300_FIM_ESPERA_TIMER.Enabled = false;
            }
            if (CST205_TIMEOUT_TIMER != null)
            {
                CST205_TIMEOUT_TIMER.Enabled = false;
            }
            if (CST205_TIMEOUTBCC_TIMER != null)
            {
                CST205_TIMEOUTBCC_TIMER.Enabled = false;
            }
            if (CST205_MANDAZEROAA_TIMER != null)
            {
                CST205_MANDAZEROAA_TIMER.Enabled = false;
            }
            if (CST205_MANDAAA_TIMER != null)
            {
                CST205_MANDAAA_TIMER.Enabled = false;
            }
            if (CST205_MANDAZEROEE_TIMER != null)
            {
                CST205_MANDAZEROEE_TIMER.Enabled = false;
            }
            if (CST205_MANDAEE_TIMER != null)
            {
                CST205_MANDAEE_TIMER.Enabled = false;
            }
            if (CST205_MANDAUMAA_TIMER != null)
            {
                CST205_MANDAUMAA_TIMER.Enabled = false;
            }
            if (NIKON_TIMER != null)
            {
                NIKON_TIMER.Enabled = false;
            }
            if (T3305DR_SEND_TIMER != null)
            {
                T3305DR_SEND_TIMER.Enabled = false;
            }
            if (GENERICA_XONXOFF_SEND_TIMER != null)
            {
                GENERICA_XONXOFF_SEND_TIMER.Enabled = false;
            }
        }

        /// <summary>
        /// This and the other Set* methods set Interval before Enabled, so the new interval applies
        /// to the run that starts here. Setting Interval on a timer that is already enabled
        /// restarts its countdown. FORMAT_TAB_TIMER must already exist; CreateReceptionTimers
        /// creates it for every model.
        /// </summary>
        private void SetFORMAT_TAB_TIMER(int miliSec)
        {
            FORMAT_TAB_TIMER.Interval = miliSec;
            FORMAT_TAB_TIMER.Enabled = true;
            GC.KeepAlive(FORMAT_TAB_TIMER);
        }

        private void SetFECHAR_SERIAL_TIMER(int miliSec)
        {
            FECHAR_SERIAL_TIMER.Interval = miliSec;
            FECHAR_SERIAL_TIMER.Enabled = true;
            GC.KeepAlive(FECHAR_SERIAL_TIMER);
        }

        /// <summary>
        /// CreateReceptionTimers does not create NIKON_TIMER, and this method has no null check, so
        /// the timer must exist before the call.
        /// </summary>
        private void SetNIKON_TIMER(int miliSec)
        {
            NIKON_TIMER.Interval = miliSec;
            NIKON_TIMER.Enabled = true;
            GC.KeepAlive(NIKON_TIMER);
        }

        /// <summary>
        /// ENQ_TIMER exists only after CreateReceptionTimers ran for one of the eight models in its
        /// first group.
        /// </summary>
        private void SetENQ_TIMER(int miliSec)
        {
            ENQ_TIMER.Interval = miliSec;
            ENQ_TIMER.Enabled = true;
            GC.KeepAlive(ENQ_TIMER);
        }

        private void SetCOMANDO_M_Timer(int miliSec)
        {
            COMANDO_M_TIMER.Interval = miliSec;
            COMANDO_M_TIMER.Enabled = true;
            GC.KeepAlive(COMANDO_M_TIMER);
        }

        private void SetCOMANDO_OM_Timer(int miliSec)
        {
            COMANDO_OM_TIMER.Interval = miliSec;
            COMANDO_OM_TIMER.Enabled = true;
            GC.KeepAlive(COMANDO_OM_TIMER);
        }

        private void SetGEODIMETRO_TIMER(int miliSec)
        {
            GEODIMETRO_TIMER.Interval = miliSec;
            GEODIMETRO_TIMER.Enabled = true;
            GC.KeepAlive(GEODIMETRO_TIMER);
        }

        private void SetGEODIMETRO_FIM_TIMER(int miliSec)
        {
            GEODIMETRO_FIM_TIMER.Interval = miliSec;
            GEODIMETRO_FIM_TIMER.Enabled = true;
            GC.KeepAlive(GEODIMETRO_FIM_TIMER);
        }

        /// <summary>
        /// Needs the timer that CreateReceptionTimers creates for the same eight-model group as
        /// ENQ_TIMER.
        /// </summary>
        private void SetGTS220_FIM_TIMER(int miliSec)
        {
            GTS220_FIM_TIMER.Interval = miliSec;
            GTS220_FIM_TIMER.Enabled = true;
            GC.KeepAlive(GTS220_FIM_TIMER);
        }

        /// <summary>
        /// Needs PSION_FIM_TIMER, which CreateReceptionTimers creates only for KERN.
        /// </summary>
        private void SetPSION_FIM_TIMER(int miliSec)
        {
            PSION_FIM_TIMER.Interval = miliSec;
            PSION_FIM_TIMER.Enabled = true;
            GC.KeepAlive(PSION_FIM_TIMER);
        }

        /// <summary>
        /// Needs RAW2_FIM_TIMER, which CreateReceptionTimers creates only for DTM330 and DTM510.
        /// </summary>
        private void SetRAW2_FIM_TIMER(int miliSec)
        {
            RAW2_FIM_TIMER.Interval = miliSec;
            RAW2_FIM_TIMER.Enabled = true;
            GC.KeepAlive(RAW2_FIM_TIMER);
        }

        /// <summary>
        /// Needs LEICA_FIM_TIMER, which CreateReceptionTimers creates only for LEICA and
        /// GEOMAX_ZOOM2030.
        /// </summary>
        private void SetLEICA_FIM_TIMER(int miliSec)
        {
            LEICA_FIM_TIMER.Interval = miliSec;
            LEICA_FIM_TIMER.Enabled = true;
            GC.KeepAlive(LEICA_FIM_TIMER);
        }

        /// <summary>
        /// Same model condition as SetLEICA_FIM_TIMER; both LEICA timers are created together.
        /// </summary>
        private void SetLEICA_ENDRECEPTION_TIMER(int miliSec)
        {
            LEICA_ENDRECEPTION_TIMER.Interval = miliSec;
            LEICA_ENDRECEPTION_TIMER.Enabled = true;
            GC.KeepAlive(LEICA_ENDRECEPTION_TIMER);
        }

        private void SetGTS600_FIM_TIMER(int miliSec)
        {
            GTS600_FIM_TIMER.Interval = miliSec;
            GTS600_FIM_TIMER.Enabled = true;
            GC.KeepAlive(GTS600_FIM_TIMER);
        }

        /// <summary>
        /// Creates the timer on first use. OnT3305DR_FIM_TIMER is attached to Elapsed only
        /// when the timer is created.
        /// </summary>
        private void SetT3305DR_FIM_TIMER(int miliSec)
        {
            if (T3305DR_FIM_TIMER == null)
            {
                T3305DR_FIM_TIMER = new media.Timer();
                T3305DR_FIM_TIMER.Elapsed += new media.ElapsedEventHandler(OnT3305DR_FIM_TIMER);
            }
            T3305DR_FIM_TIMER.Interval = miliSec;
            T3305DR_FIM_TIMER.Enabled = true;
        }

        /// <summary>
        /// Created on first use. The Elapsed handler is attached once, at creation.
        /// </summary>
        private void Set_3TA5_FIM_TIMER(int miliSec)
        {
            if (_3TA5_FIM_TIMER == null)
            {
                _3TA5_FIM_TIMER = new media.Timer();
                _3TA5_FIM_TIMER.Elapsed += new media.ElapsedEventHandler(On_3TA5_FIM_TIMER);
            }
            // Enabling a timer that is already running only changes its interval and restarts the
            // countdown; no second timer is made.
            _3TA5_FIM_TIMER.Interval = miliSec;
            _3TA5_FIM_TIMER.Enabled = true;
        }

        /// <summary>
        /// Created on first use. The Elapsed handler is attached once, at creation.
        /// </summary>
        private void SetSOKKIA_FIM_TIMER(int miliSec)
        {
            if (SOKKIA_FIM_TIMER == null)
            {
                SOKKIA_FIM_TIMER = new media.Timer();
                SOKKIA_FIM_TIMER.Elapsed += new media.ElapsedEventHandler(OnSOKKIA_FIM_TIMER);
            }
            SOKKIA_FIM_TIMER.Interval = miliSec;
            SOKKIA_FIM_TIMER.Enabled = true;
        }

        /// <summary>
        /// Created on first use. The Elapsed handler is attached once, at creation.
        /// </summary>
        private void SetCST_FIM_TIMER(int miliSec)
        {
            if (CST_FIM_TIMER == null)
            {
                CST_FIM_TIMER = new media.Timer();
                CST_FIM_TIMER.Elapsed += new media.ElapsedEventHandler(OnCST_FIM_TIMER);
            }
            CST_FIM_TIMER.Interval = miliSec;
            CST_FIM_TIMER.Enabled = true;
        }

        /// <summary>
        /// Created on first use. The Elapsed handler is attached once, at creation.
        /// </summary>
        private void SetGENERICA_FLUXO_FIM_TIMER(int miliSec)
        {
            if (GENERICA_FLUXO_FIM_TIMER == null)
            {
                GENERICA_FLUXO_FIM_TIMER = new media.Timer();
                GENERICA_FLUXO_FIM_TIMER.Elapsed += new media.ElapsedEventHandler(OnGENERICA_FLUXO_FIM_TIMER);
            }
            GENERICA_FLUXO_FIM_TIMER.Interval = miliSec;
            GENERICA_FLUXO_FIM_TIMER.Enabled = true;
        }

        /// <summary>
        /// Created on first use. The Elapsed handler is attached once, at creation.
        /// </summary>
        private void SetFIM_DADOS_PENTAX_COORDS_TIMER(int miliSec)
        {
            if (FIM_DADOS_PENTAX_COORDS_TIMER == null)
            {
                FIM_DADOS_PENTAX_COORDS_TIMER = new media.Timer();
                FIM_DADOS_PENTAX_COORDS_TIMER.Elapsed += new media.ElapsedEventHandler(OnFIM_DADOS_PENTAX_COORDS_TIMER);
            }
            FIM_DADOS_PENTAX_COORDS_TIMER.Interval = miliSec;
            FIM_DADOS_PENTAX_COORDS_TIMER.Enabled = true;
        }

        /// <summary>
        /// Created on first use. CreateReceptionTimers already creates it for ALCANCE_ATS602R, so
        /// the handler is attached here only when the timer is created here.
        /// </summary>
        private void SetFIM_DADOS_ALCANCE_TIMER(int miliSec)
        {
            if (FIM_DADOS_ALCANCE_TIMER == null)
            {
                FIM_DADOS_ALCANCE_TIMER = new media.Timer();
                FIM_DADOS_ALCANCE_TIMER.Elapsed += new media.ElapsedEventHandler(OnFIM_DADOS_ALCANCE_TIMER);
            }
            FIM_DADOS_ALCANCE_TIMER.Interval = miliSec;
            FIM_DADOS_ALCANCE_TIMER.Enabled = true;
        }

        /// <summary>
        /// Created on first use. The Elapsed handler is attached once, at creation.
        /// </summary>
        private void SetCST_FIM_ESPERA_DADOS_TIMER(int miliSec)
        {
            if (CST_FIM_ESPERA_DADOS_TIMER == null)
            {
                CST_FIM_ESPERA_DADOS_TIMER = new media.Timer();
                CST_FIM_ESPERA_DADOS_TIMER.Elapsed += new media.ElapsedEventHandler(OnCST_FIM_ESPERA_DADOS_TIMER);
            }
            CST_FIM_ESPERA_DADOS_TIMER.Interval = miliSec;
            CST_FIM_ESPERA_DADOS_TIMER.Enabled = true;
        }

        /// <summary>
        /// CreateReceptionTimers creates none of the send-side timers armed from here on except
        /// NIKON_SEND_TIMER. Each of these setters dereferences its timer without a check, so the
        /// timer must exist before the call.
        /// </summary>
        private void SetGTS220_SEND_TIMER(int miliSec)
        {
            GTS220_SEND_TIMER.Interval = miliSec;
            GTS220_SEND_TIMER.Enabled = true;
            GC.KeepAlive(GTS220_SEND_TIMER);
        }

        private void SetLEICA_INIT_TIMER(int miliSec)
        {
            LEICA_INIT_TIMER.Interval = miliSec;
            LEICA_INIT_TIMER.Enabled = true;
            GC.KeepAlive(LEICA_INIT_TIMER);
        }

        private void SetLEICA_SEND_TIMER(int miliSec)
        {
            LEICA_SEND_TIMER.Interval = miliSec;
            LEICA_SEND_TIMER.Enabled = true;
            GC.KeepAlive(LEICA_SEND_TIMER);
        }

        private void SetSOKKIA_SEND_TIMER(int miliSec)
        {
            SOKKIA_SEND_TIMER.Interval = miliSec;
            SOKKIA_SEND_TIMER.Enabled = true;
            GC.KeepAlive(SOKKIA_SEND_TIMER);
        }

        private void SetT3305DR_SEND_TIMER(int miliSec)
        {
            T3305DR_SEND_TIMER.Interval = miliSec;
            T3305DR_SEND_TIMER.Enabled = true;
            GC.KeepAlive(T3305DR_SEND_TIMER);
        }

        private void SetGENERICA_FLUXO_SEND_TIMER(int miliSec)
        {
            GENERICA_FLUXO_SEND_TIMER.Interval = miliSec;
            GENERICA_FLUXO_SEND_TIMER.Enabled = true;
            GC.KeepAlive(GENERICA_FLUXO_SEND_TIMER);
        }

        private void SetGENERICA_XONXOFF_SEND_TIMER(int miliSec)
        {
            GENERICA_XONXOFF_SEND_TIMER.Interval = miliSec;
            GENERICA_XONXOFF_SEND_TIMER.Enabled = true;
            GC.KeepAlive(GENERICA_XONXOFF_SEND_TIMER);
        }

        private void SetKOLIDA445_SEND_TIMER(int miliSec)
        {
            KOLIDA445_SEND_TIMER.Interval = miliSec;
            KOLIDA445_SEND_TIMER.Enabled = true;
            GC.KeepAlive(KOLIDA445_SEND_TIMER);
        }

        private void SetKOLIDA445_FIM_ESPERA_TIMER(int miliSec)
        {
            KOLIDA445_FIM_ESPERA_TIMER.Interval = miliSec;
            KOLIDA445_FIM_ESPERA_TIMER.Enabled = true;
            GC.KeepAlive(KOLIDA445_FIM_ESPERA_TIMER);
        }

        private void SetDTM300_SEND_TIMER(int miliSec)
        {
            DTM300_SEND_TIMER.Interval = miliSec;
            DTM300_SEND_TIMER.Enabled = true;
            GC.KeepAlive(DTM300_SEND_TIMER);
        }

        private void SetDTM300_FIM_ESPERA_TIMER(int miliSec)
        {
            DTM300_FIM_ESPERA_TIMER.Interval = miliSec;
            DTM300_FIM_ESPERA_TIMER.Enabled = true;
            GC.KeepAlive(DTM300_FIM_ESPERA_TIMER);
        }

        private void SetCST205_TIMEOUT_TIMER(int miliSec)
        {
            CST205_TIMEOUT_TIMER.Interval = miliSec;
            CST205_TIMEOUT_TIMER.Enabled = true;
            GC.KeepAlive(CST205_TIMEOUT_TIMER);
        }

        private void SetCST205_TIMEOUTBCC_TIMER(int miliSec)
        {
            CST205_TIMEOUTBCC_TIMER.Interval = miliSec;
            CST205_TIMEOUTBCC_TIMER.Enabled = true;
            GC.KeepAlive(CST205_TIMEOUTBCC_TIMER);
        }

        private void SetCST205_MANDAZEROAA_TIMER(int miliSec)
        {
            CST205_MANDAZEROAA_TIMER.Interval = miliSec;
            CST205_MANDAZEROAA_TIMER.Enabled = true;
            GC.KeepAlive(CST205_MANDAZEROAA_TIMER);
        }

        private void SetCST205_MANDAAA_TIMER(int miliSec)
        {
            CST205_MANDAAA_TIMER.Interval = miliSec;
            CST205_MANDAAA_TIMER.Enabled = true;
            GC.KeepAlive(CST205_MANDAAA_TIMER);
        }

        private void SetCST205_MANDAZEROEE_TIMER(int miliSec)
        {
            CST205_MANDAZEROEE_TIMER.Interval = miliSec;
            CST205_MANDAZEROEE_TIMER.Enabled = true;
            GC.KeepAlive(CST205_MANDAZEROEE_TIMER);
        }

        private void SetCST205_MANDAEE_TIMER(int miliSec)
        {
            CST205_MANDAEE_TIMER.Interval = miliSec;
            CST205_MANDAEE_TIMER.Enabled = true;
            GC.KeepAlive(CST205_MANDAEE_TIMER);
        }

        private void SetCST205_MANDAUMAA_TIMER(int miliSec)
        {
            CST205_MANDAUMAA_TIMER.Interval = miliSec;
            CST205_MANDAUMAA_TIMER.Enabled = true;
            GC.KeepAlive(CST205_MANDAUMAA_TIMER);
        }

        /// <summary>
        /// NIKON_SEND_TIMER comes from CreateReceptionTimers for COLET48, DR48, DTM310, DTM400,
        /// DTM500, DTM700 and DTM800.
        /// </summary>
        private void SetNIKON_SEND_TIMER(int miliSec)
        {
            NIKON_SEND_TIMER.Interval = miliSec;
            NIKON_SEND_TIMER.Enabled = true;
            GC.KeepAlive(NIKON_SEND_TIMER);
        }

        private void SetPSION_SEND_TIMER(int miliSec)
        {
            PSION_SEND_TIMER.Interval = miliSec;
            PSION_SEND_TIMER.Enabled = true;
            GC.KeepAlive(PSION_SEND_TIMER);
        }

        private void SetGEODIMETRO_TRANSMISSION_TIMER(int miliSec)
        {
            GEODIMETRO_TRANSMISSION_TIMER.Interval = miliSec;
            GEODIMETRO_TRANSMISSION_TIMER.Enabled = true;
            GC.KeepAlive(GEODIMETRO_TRANSMISSION_TIMER);
        }

        private void SetGEODIMETRO_SEND_TIMER(int miliSec)
        {
            GEODIMETRO_SEND_TIMER.Interval = miliSec;
            GEODIMETRO_SEND_TIMER.Enabled = true;
            GC.KeepAlive(GEODIMETRO_SEND_TIMER);
        }

        private void SetFLUXO_CONTINUO_SEND_TIMER(int miliSec)
        {
            FLUXO_CONTINUO_SEND_TIMER.Interval = miliSec;
            FLUXO_CONTINUO_SEND_TIMER.Enabled = true;
            GC.KeepAlive(FLUXO_CONTINUO_SEND_TIMER);
        }

        /// <summary>
        /// Holds six raw-data format settings as public fields: distance unit, angle unit,
        /// coordinate order, azimuth zero, vertical-angle zero and horizontal-angle type.
        /// </summary>
        public class SNikonRawV200Cfg
        {
            public RawDistanceUnit nDistUnits;
            public RawAngleUnit nAngleUnits;
            public RawCoordOrder nCoordOrder;
            public RawAzimuthZero nZeroAz;
            public RawVertAngZero nZeroVA;
            public RawHorizAngType nHARawData;

            /// <summary>
            /// Copies each argument into the field of the same position: du, au, co, azz, vaz and
            /// hat fill the six fields in declaration order.
            /// </summary>
            public SNikonRawV200Cfg(RawDistanceUnit du, RawAngleUnit au, RawCoordOrder co, RawAzimuthZero azz, RawVertAngZero vaz, RawHorizAngType hat)
            {
                nDistUnits = du;
                nAngleUnits = au;
                nCoordOrder = co;
                nZeroAz = azz;
                nZeroVA = vaz;
                nHARawData = hat;
            }
        }
    }
}
