/*
 * Converts Pentax data-collector text held in ma_oszBuffer into the wizard's fieldbook or
 * coordinate lines, and then passes them to the Psion translation. The fieldbook path first
 * normalises the buffer: IncluiCRLF adds record breaks, IncluiCodigoRTD adds placeholder RTD
 * records, and PegaDadosObraPentax reads the job header. After that, "nnnnCODE:value@" records are
 * scanned and station and point lines are emitted through the Adiciona* helpers. Coordinate text
 * and the comma-separated list in ma_aoszLinha follow the same pattern: the output lines are
 * collected in a list, ma_oszBuffer is replaced with their concatenation, and FormataDadosPsion is
 * called. FormataDadosPsion splits that buffer back into lines and dispatches on dataType. The
 * selected R100 or PCS300 model changes how stations and point ids are built.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.XML;
using Bentley.ECSystem;
using Bentley.Interop.MicroStationDGN;
using Bentley.MicroStation;
using Bentley.topoGRAPH.Dialogs.DlgBasic;
using Bentley.Windowing;
using SysaNix;
using CPEngineControl;
using TortaTix;
using TortaTix.Surveying;

#pragma warning disable 1591
namespace Bentley.topoGRAPH.Dialogs.Surveying.Communication
{
  public partial class DlgCommunicationWizard : DlgParent
  {
    /// <summary>
    /// Walks the CR-ended records, keeping the latest station and point readings in locals. A
    /// station line is written on INH and a point line on RTD; an EOF record flushes both.
    /// </summary>
    private bool FormataDadosCadernetaPentax()
    {
      string oszStation = "";
      string oszInstrAltura = "";
      string oszPrism = "";
      string oszPrismAltura = "";
      string oszPrismLado = "";
      string oszFaseCalada = "";
      string oszFaseNatural = "";
      string oszREcalada = "";
      string oszRenatural = "";
      string oszVcalada = "";
      string oszVnatural = "";
      string oszTemperatura = "";
      string oszPressao = "";
      string oszSlopeDistance = "";
      string oszZenithAngle = "";
      string oszTargetPoint = "";
      string oszHorizAngle = "";
      string oszStationNumber = "";
      string oszTemp = "";
      // bSTASTC marks a station waiting to be written, bPVfound a point waiting to be written, and
      // bInverted that the current readings belong to the inverted face.
      bool bSTASTC = false;
      bool bSTCfound = false;
      bool bPVfound = false;
      bool bPPDfound = false;
      bool bInverted = false;
      List<string> aoszOut = new List<string>();

      string oszJobName = "";
      string oszOperator = "";
      string oszDate = "";
      string oszEquipment = "";

      // Must run before IncluiCodigoRTD and PegaDadosObraPentax, because both scan for the '\r'
      // record ends that IncluiCRLF may insert.
      bool bCRLFIncluded = IncluiCRLF();
      IncluiCodigoRTD();

      DateTime tDate = default(DateTime);
      PegaDadosObraPentax(ref oszJobName, ref oszOperator, ref tDate, ref oszEquipment);
      oszDate = tDate.ToString("dd.MM.yyyy");

      AdicionaObra(ref aoszOut, oszJobName, oszOperator, oszDate, oszEquipment, "S");
      AdicionaPrecisaoLinear(ref aoszOut, 4);

      String line = "";

      Cursor.Current = Cursors.WaitCursor;
      int buffSize = ma_oszBuffer.Length;
      double dHAngle = 0.0;
      for (int ctr = 0; ctr < buffSize; ctr++)
      {
        char actChar = ma_oszBuffer[ctr];
        if (actChar == '\r')
        {
          if (line.Length == 0) continue;
          if (bCRLFIncluded)
          {
            // The parser drops the last character of every value, so when breaks were inserted the
            // appended ")" is what gets dropped.
            line = line + ")";
          }
          string code = "";
          string value = "";
          ParseRegistroMedicoesPentax(line, ref code, ref value);
          // Records without a ':' separator, or whose value is empty, are skipped, so later
          // value[0] accesses always have a character.
          if ((code.Length == 0) || (value.Length == 0))
          {
            line = "";
            continue;
          }

          // An EOF record runs the station and point flushes below whatever readings preceded it.
          bool bEndOfFile = (code == "EOF");
          if (code == "STA")
          {
            // For these models the STA value loses its leading zeros, so "0012" becomes "12", and
            // bSTCfound tells the next STS to combine it.
            if (selectedModel == DataColectorModel.R100 || 
                selectedModel == DataColectorModel.PCS300)
            {
              bSTCfound = true;
              while (value.Length > 0 && value[0] == '0')
              {
                value = value.Remove(0, 1);
              }
              oszStationNumber = value;
            }
          }
          else if (code == "STS")
          {
            oszStation = value;
            if (selectedModel == DataColectorModel.R100 ||
                selectedModel == DataColectorModel.PCS300)
            {
              // After an STA record, the STS value also serves as instrument height, and the
              // station name is that value plus the stripped number, e.g. "A" and "12" give "A12".
              if (bSTCfound)
              {
                oszInstrAltura = value;
                oszStation = value + oszStationNumber;
              }
            }
            bSTASTC = true;
          }
          else if (code == "STC")
          {
            oszInstrAltura = value;
          }
          else if (code == "INH")
          {
            double dAux = Convert.ToDouble(value, doubleFormatProvider);
            // Scaled by 1000 with at most one decimal, so 1.5 becomes "1500".
            oszPrismAltura = String.Format("{0:0.#}", dAux * 1000.0);
          }
          else if (code == "PPT")
          {
            // Clearing dHAngle keeps an RTV reading from the previous point from triggering the
            // face swap for the new one.
            dHAngle = 0.0;
            if (selectedModel == DataColectorModel.R100 ||
                selectedModel == DataColectorModel.PCS300)
            {
              // The zero-stripped PPT value becomes the target point when the following PPD value
              // carries no backsight, foresight or auxiliary marker.
              oszPressao = value;
              while (oszPressao.Length > 0 && oszPressao[0] == '0')
              {
                oszPressao = oszPressao.Remove(0, 1);
              }
            }
          }
          else if (code == "PPD" ||
                   bEndOfFile)
          {
            dHAngle = 0.0;
            if (selectedModel == DataColectorModel.R100 ||
                selectedModel == DataColectorModel.PCS300)
            {
              // A leading marker character becomes the prism type and the rest of the value the
              // target point; otherwise the point is irradiated and the whole value is kept in
              // oszREcalada.
              string oszAux = value[0].ToString();
              if ((oszAux == CommunicationStringTable.IDS_CHARRE) ||
                  (oszAux == CommunicationStringTable.IDS_CHARVANTE) ||
                  (oszAux == CommunicationStringTable.IDS_CHARAUXILIAR))
              {
                oszPrism = oszAux;
                oszREcalada = value[0].ToString();
                value = value.Remove(0, 1);
                oszTargetPoint = value;
              }
              else
              {
                bPPDfound = true;
                oszPrism = CommunicationStringTable.IDS_CHARIRRADIADO;
                oszREcalada = value;
                oszTargetPoint = oszPressao;
              }
            }
            else
            {
              oszTargetPoint = value;
            }
            bPVfound = true;
          }
          else if (code == "PPC")
          {
            bPPDfound = false;
            oszREcalada = value;
            string oszAux1 = value;
            oszAux1 = oszAux1.ToUpper();
            bInverted = false;
            // Inverted-marker variants set bInverted, each marker family maps to its base marker,
            // and anything else is an irradiated point whose oszREcalada is kept when the point is
            // written.
            if (oszAux1 == CommunicationStringTable.IDS_CHARREINVERTIDA ||
                oszAux1 == CommunicationStringTable.IDS_CHARVANTEINVERTIDA ||
                oszAux1 == CommunicationStringTable.IDS_CHARAUXILIARINVERTIDA)
            {
              bInverted = true;
            }
            if ((oszAux1 == CommunicationStringTable.IDS_CHARRE) ||
                (oszAux1 == CommunicationStringTable.IDS_RE) ||
                (oszAux1 == CommunicationStringTable.IDS_CHARREINVERTIDA))
            {
              oszPrism = CommunicationStringTable.IDS_CHARRE;
            }
            else if ((oszAux1 == CommunicationStringTable.IDS_CHARVANTE) ||
                     (oszAux1 == CommunicationStringTable.IDS_VANTE) ||
                     (oszAux1 == CommunicationStringTable.IDS_CHARVANTEINVERTIDA))
            {
              oszPrism = CommunicationStringTable.IDS_CHARVANTE;
            }
            else if ((oszAux1 == CommunicationStringTable.IDS_CHARAUXILIAR) ||
                     (oszAux1 == CommunicationStringTable.IDS_AUX) ||
                     (oszAux1 == CommunicationStringTable.IDS_CHARAUXILIARINVERTIDA))
            {
              oszPrism = CommunicationStringTable.IDS_CHARAUXILIAR;
            }
            else
            {
              bPPDfound = true;
              oszPrism = CommunicationStringTable.IDS_CHARIRRADIADO;
            }
          }
          else if (code == "PPH")
          {
            if (!bInverted)
            {
              // Stored only for the natural face, scaled by 1000 in a width of three.
              oszPrismLado = String.Format("{0,3:0.#}", Convert.ToDouble(value, doubleFormatProvider) * 1000.0);
            }
          }
          else if (code == "RTH")
          {
            if (bInverted)
            {
              // The reading is scaled by 10000 into seven zero-padded digits, so 45.5 gives
              // "0455000"; the bInverted flag set by the last PPC picks the slot.
              oszFaseCalada = String.Format("{0:0000000.#}", Convert.ToDouble(value, doubleFormatProvider) * 10000.0);
            }
            else
            {
              oszFaseNatural = String.Format("{0:0000000.#}", Convert.ToDouble(value, doubleFormatProvider) * 10000.0);
            }
          }
          else if (code == "RTV")
          {
            // The raw RTV value is also kept in dHAngle for the face test done when the point is
            // written.
            dHAngle = Convert.ToDouble(value, doubleFormatProvider);
            if (bInverted)
            {
              oszVcalada = String.Format("{0:0000000.#}", Convert.ToDouble(value, doubleFormatProvider) * 10000.0);
            }
            else
            {
              oszVnatural = String.Format("{0:0000000.#}", Convert.ToDouble(value, doubleFormatProvider) * 10000.0);
            }
          }
          else if (code == "RTD")
          {
            if (!bInverted)
            {
              // A zero distance leaves the field empty; otherwise it is scaled by 10000, so 10.25
              // gives "102500". Distances on the inverted face are ignored.
              if (Convert.ToDouble(value, doubleFormatProvider) == 0.0)
              {
                oszSlopeDistance = "";
              }
              else
              {
                oszSlopeDistance = String.Format("{0,4:0.#}", Convert.ToDouble(value, doubleFormatProvider) * 10000.0);
              }
            }
          }
          // The station is written at INH so that the prism height read after STS and STC is
          // included. The flags are cleared so it is written only once.
          if ((code == "INH") || bEndOfFile)
          {
            if (bSTASTC)
            {
              AdicionaEstacao(ref aoszOut, ref oszStation, ref oszInstrAltura, ref oszPrismAltura, true);
              bSTASTC = false;
              bSTCfound = false;
            }
          }
          if ((code == "RTD") || bEndOfFile)
          {
            if (bPVfound)
            {
              // With no inverted marker, an RTV reading above 180 makes the point count as
              // inverted: the natural readings move into the calada slots, and the natural
              // readings and slope distance are emptied.
              if ((!bInverted) && (dHAngle > 180.0))
              {
                bInverted = true;
                oszFaseCalada = oszFaseNatural;
                oszVcalada = oszVnatural;
                oszFaseNatural = "";
                oszVnatural = "";
                oszSlopeDistance = "";
              }
              if (!bInverted && !bPPDfound)
              {
                oszREcalada = "";
              }
              if (bInverted)
              {
                // An inverted point is written only if its vertical reading is nonzero, with the
                // marker replaced by "N" for a backsight and "M" otherwise. bInverted is then
                // reset so the next point starts on the natural face.
                if (Convert.ToDouble(oszVcalada, doubleFormatProvider) != 0.0)
                {
                  if (oszPrism == CommunicationStringTable.IDS_CHARRE)
                  {
                    oszPrism = "N";
                  }
                  else
                  {
                    oszPrism = "M";
                  }
                  AdicionaPV(ref aoszOut, ref oszPrism, ref oszTargetPoint, ref oszREcalada,
                                        ref oszHorizAngle, ref oszPrismLado, ref oszFaseCalada,
                                        ref oszRenatural, ref oszVcalada, ref oszZenithAngle,
                                        ref oszTemperatura, ref oszSlopeDistance, ref oszTemp, true);
                }
                bInverted = false;
              }
              else
              {
                AdicionaPV(ref aoszOut, ref oszPrism, ref oszTargetPoint, ref oszREcalada,
                                      ref oszHorizAngle, ref oszPrismLado, ref oszFaseNatural,
                                      ref oszRenatural, ref oszVnatural, ref oszZenithAngle,
                                      ref oszTemperatura, ref oszSlopeDistance, ref oszTemp, !bInverted);
              }
              bPVfound = false;
            }
            // Inside the RTD/EOF block these tests are met only by an EOF record, which restarts a
            // pending station and point from its value.
            if ((code == "STS") || bEndOfFile)
            {
              bSTASTC = true;
              oszStation = value;
            }
            if ((code == "PPD") || bEndOfFile)
            {
              oszTargetPoint = value;
              bPVfound = true;
            }
          }
          line = "";
        }
        else if (actChar != '\n')
        {
          line = line + actChar;
        }
      }

      // The output lines are joined with no separator added between them.
      ma_oszBuffer = new StringBuilder();
      for (int i = 0; i < aoszOut.Count; i++)
      {
        String s = aoszOut[i];
        ma_oszBuffer.Append(s);
      }

      Cursor.Current = Cursors.Default;

      // The result of FormataDadosPsion is not checked; this method returns true either way.
      FormataDadosPsion();

      return true;
    }

    /// <summary>
    /// Reads records only up to the first PPT or PPD, taking STL as the job name and DAT as the
    /// date. The operator and equipment references are left as passed in.
    /// </summary>
    private void PegaDadosObraPentax(ref string oszObra, ref string oszOperador,
                               ref DateTime oData,
                               ref string oszEquipamento)
    {
      int year = 2000;
      int day = 1;
      int month = 1;

      string line = "";
      string oszDate = "";

      int buffSize = ma_oszBuffer.Length;
      for (int ctr = 0; ctr < buffSize; ctr++)
      {
        char actChar = ma_oszBuffer[ctr];
        if (actChar == '\r')
        {
          string code = "";
          string value = "";
          ParseRegistroMedicoesPentax(line, ref code, ref value);
          line = "";
          if ((code == "PPT") || (code == "PPD"))
          {
            break;
          }
          else if (code == "STL")
          {// Pega o número da obra
            oszObra = value;
          }
          else if (code == "DAT")
          {// Pega a data
            oszDate = value;

            // The parser delivers DAT as day, month and year digits, so the day and month come
            // from the first four characters and the year from the last four.
            day = Convert.ToInt32(oszDate.Substring(0, 2));
            month = Convert.ToInt32(oszDate.Substring(2, 2));
            year = Convert.ToInt32(oszDate.Substring(oszDate.Length - 4, 4));
          }
        }
        else
        {
          if (actChar != '\n')
          {
            line = line + actChar;
          }
        }
      }

      // Without a DAT record, or with a year below 1900, the current time is used; otherwise
      // midnight on the parsed date.
      if ((oszDate.Length == 0) || (year < 1900))
      {
        oData = DateTime.Now;
        return;
      }
      else
      {
        oData = new DateTime(year, month, day, 0, 0, 0);
      }
    }

    /// <summary>
    /// Writes a fixed job header dated today, then turns each comma-separated coordinate record
    /// into one coordinate line.
    /// </summary>
    private bool FormataDadosCoordenadaPentax()
    {
      List<string> aoszOut = new List<string>();

      DateTime Date = DateTime.Today;
      string oszDate = Date.ToString("dd.MM.yyyy");

      string oszJobName = "SyteTec";
      string oszOperator = "Tg3D";
      string oszEquipment = "1";

      AdicionaObra(ref aoszOut, oszJobName, oszOperator, oszDate, oszEquipment, "S");

      AdicionaPrecisaoLinear(ref aoszOut, 4);
      AdicionaPrecisaoCota(ref aoszOut, 4);

      String line = "";


      Cursor.Current = Cursors.WaitCursor;
      int buffSize = ma_oszBuffer.Length;
      for (int ctr = 0; ctr < buffSize; ctr++)
      {
        char actChar = ma_oszBuffer[ctr];
        if (actChar == '\r')
        {
          if (line.Length == 0)
            continue;
          string code = "";
          string oszPointValue = "";
          string oszYValue = "";
          string oszXValue = "";
          string oszZValue = "";
          string oszPointDescricao = "";
          // Arguments reach the parser's X and Y parameters crosswise, so the record's second
          // field lands in oszXValue and its third in oszYValue.
          ParseRegistroCoordenadasPentax(line, ref code, ref oszYValue, ref oszXValue, ref oszZValue, ref oszPointDescricao);

          // Records missing any of the three coordinate values are skipped; an empty point id is
          // still passed on.
          if ((oszYValue.Length == 0) || (oszXValue.Length == 0) || (oszZValue.Length == 0))
          {
            line = "";
            continue;
          }
          if (code.Length == 0)
          {
            line = "PTP";
          }
          string oszStrYValue = "";
          string oszStrXValue = "";
          string oszStrZValue = "";
          // Scaled by 10000 with at most one decimal, so 1234.5 becomes "12345000"; oszPointValue
          // stays empty.
          oszStrXValue = String.Format("{0,4:0.#}", Convert.ToDouble(oszXValue, doubleFormatProvider) * 10000.0);
          oszStrYValue = String.Format("{0,4:0.#}", Convert.ToDouble(oszYValue, doubleFormatProvider) * 10000.0);
          oszStrZValue = String.Format("{0,4:0.#}", Convert.ToDouble(oszZValue, doubleFormatProvider) * 10000.0);
          AdicionaCoordenada(ref aoszOut, ref code, ref oszPointDescricao, ref oszPointValue, ref oszStrXValue, ref oszStrYValue, ref oszStrZValue);
          line = "";
        }
        else
        {
          if (actChar != '\n')
          {
            line = line + actChar;
          }
        }
      }

      ma_oszBuffer = new StringBuilder();
      for (int i = 0; i < aoszOut.Count; i++)
      {
        String s = aoszOut[i];
        ma_oszBuffer.Append(s);
      }

      Cursor.Current = Cursors.Default;

      FormataDadosPsion();

      return true;
    }

    /// <summary>
    /// Tries the 21 codePentax entries in array order and returns the position of the first entry
    /// found at or after n0, which need not be the earliest position of any code. Returns -1 when
    /// none occurs.
    /// </summary>
    private int ProcuraCodigo(int n0)
    {
      int nPos = -1;
      for (int ctr = 0; ctr < 21; ctr++)
      {
        if ((nPos = ma_oszBuffer.ToString().IndexOf(codePentax[ctr], n0)) != -1) break;
      }
      return nPos;
    }

    private bool IncluiCRLF()
    {
      int n = ProcuraCodigo(0);
      // Se não encontrou nenhum código desconsidera
      if (n == -1) return true;
      // The second search starts one past the first hit, so the slice taken below spans from one
      // code hit to the next.
      int nNext = ProcuraCodigo(n + 1);
      if (nNext == -1) return true;
      string line = ma_oszBuffer.ToString();
      string s = line.Substring(n, nNext - n);
      int ctr = 0;
      // A CR or LF in that slice means the data already has record breaks, so the buffer is left
      // untouched and false is returned.
      if (s.IndexOf('\r') != -1 || s.IndexOf('\n') != -1)return false;
      IList<int> idArray = new List<int>();
      for (ctr = 0; ctr < 21; ctr++)
      {
        string oszCode = codePentax[ctr];
        nNext = n;
        // Enquanto encontrar o código na string do arquivo
        while ((nNext = line.IndexOf(oszCode, nNext + 1)) != -1)
        {
          // Only hits followed by ':' or '*' count. The break goes four characters before the
          // code, so a prefix such as the 0001 of 0001RTD starts the new line. Hits at index four
          // or lower get no break.
          if (line[nNext + 3] != ':' && line[nNext + 3] != '*')continue;
          if (nNext > 4)idArray.Add(nNext - 4);
        }
      }

      // Usado para reposicionar as ocorrencias no buffer uma vez que o tamanho do buffer mudou em relação ao original
      // Nesta implementação foi necessario ordenar as posições de forma acendente
      int size = idArray.Count;
      // After pass ctr, idArray[ctr] holds the smallest remaining position, because p1 follows
      // every swap.
      for (ctr = 0; ctr < size - 1; ctr++)
      {
        int p1 = idArray[ctr];
        for (int j = ctr + 1; j < size; j++)
        {
          int p2 = idArray[j];
          if (p1 > p2)
          {
            idArray[ctr] = p2;
            idArray[j] = p1;
            //Inverto as posições para que a próxima comparação seja na ordem correta
            int aux = p1;
            p1 = p2;
            p2 = aux;
          }
        }
      }

      // Reposiciono as quebras de linha de acordo com as posições ordenadas dos códigos
      for (ctr = idArray.Count - 1; ctr >= 0; ctr--)
      {
        // Inserting from the highest position down keeps the lower positions valid; going forward
        // would shift each later offset by the length of oszCRLF.
        ma_oszBuffer.Insert(idArray[ctr], oszCRLF);
      }
      // Inclui CRLF e EOF no final do arquivo
      ma_oszBuffer.Append('\r');
      // The final '\r' makes the scanning loops, which act only on '\r', process the last record.
      ma_oszBuffer.Append('\n');
      ma_oszBuffer.Append('4');
      ma_oszBuffer.Append('\x1A');// EOF
      return true;
    }

    /// <summary>
    /// Before every PPT record except the first, inserts "0001RTD:0000.0000@" plus CRLF (20
    /// characters) unless the preceding record is RTD. This way the formatter, which writes a
    /// pending point only on RTD or EOF, flushes each point before the next one starts.
    /// </summary>
    private void IncluiCodigoRTD()
    {
      string ostrCode = "";
      string line = "";
      int i = 0; // índice de navegação no arquivo
      int size = 0;

      string oszRTD = "";
      oszRTD = String.Format("0001RTD:0000.0000@{0}{1}", '\r', '\n');
      
      int sizeRTD = oszRTD.Length;
      size = ma_oszBuffer.Length;
      bool bUseRTDAsMainData = true;

      for (i = 0; i < size; i++)
      {
        // Parse de cada registro seguindo o padrão .MES
        // nnnnCHAR:value@CRLF onde n são números e CHAR
        // é o código de identificação de valor
        char actChar = ma_oszBuffer[i];
        if (actChar == '\r')
        {
          // fim de linha
          if (line.Length == 0) continue;
          string code = "";
          string value = "";
          ParseRegistroMedicoesPentax(line, ref code, ref value);
          if (code.Length == 0)
          {
            line = "";
            continue;
          }

          if (code == "PPT")
          {
            // The first PPT has no earlier point to flush, so it only clears the flag.
            if (bUseRTDAsMainData)
            {
              bUseRTDAsMainData = false;
              line = "";
              continue;
            }
            // ostrCode holds the code of the previous parsed record.
            if (ostrCode != "RTD")
            {
              // Inserir agora um novo RTD antes da medição em PPT
              // pegar a posição da string line no buffer e inserir
              // inserir string RTD antes da primeira ocorrência do código
              int n0;
              n0 = i;
              // Scans back to the '\n' that ends the previous line and inserts after it, giving
              // the RTD its own line. Adding 20 to i and size keeps i on the same '\r'.
              while (--n0 > 0)
              {
                if (ma_oszBuffer[n0] == '\n')
                {
                  ma_oszBuffer.Insert(n0 + 1, oszRTD);
                  i += sizeRTD;
                  size += sizeRTD;
                  break;
                }
              }
              // With no '\n' before this PPT, the rest of the buffer gets no placeholders.
              if (n0 <= 0)
              {
                return;
              }
            }
          }
          ostrCode = code;
          line = "";
        }
        else
        {
          if (actChar != '\n')
          {
            line = line + actChar;
          }
        }
      }
    }

    /// <summary>
    /// Worked case: "0001RTD:0000.0000@" yields code "RTD" and value "0000.0000".
    /// </summary>
    private void ParseRegistroMedicoesPentax(string oszRegistro, ref string oszCodigo, ref string oszValor)
    {
      string oszValueSpec = "";
      // e.g. DAT formato "001DAT*WWDD100805102127"
      int n = oszRegistro.IndexOf("DAT*", 0);
      // The year is the four characters right after "DAT*", the month starts five characters later
      // and the day three after that. They are joined as day, month, year for PegaDadosObraPentax.
      if (n != -1)
      {
        oszCodigo = "DAT";
        string oszAno = oszRegistro.Substring(n + 4, 4);
        string oszMes = oszRegistro.Substring(n + 9, 2);
        string oszDia = oszRegistro.Substring(n + 12, 2);
        oszValor = oszDia + oszMes + oszAno;
        return;
      }

      // Faz o parse para códigos em geral (p.ex: STS/STC/PPT)
      n = oszRegistro.IndexOf(':', 0);
      // With ':' missing or in first place, the outputs stay as passed, and callers skip the
      // record on their empty defaults.
      if (n < 1) return;
      int nLength = oszRegistro.Length - n - 1;
      string sTaux = oszRegistro.Substring(oszRegistro.Length - nLength, nLength);
      int m = sTaux.Length - 1;
      if (m < 0) return; // Apenas para garantir que não retorne vazio
      // The trailing character, the '@' of the record format, is dropped, so a one-character value
      // comes back empty.
      oszValor = sTaux.Substring(0, m);
      int ctr = 0;
      // Leading digits are skipped, and the code is the text between them and the ':', which also
      // stops this loop.
      while (oszRegistro[ctr] >= '0' && oszRegistro[ctr] <= '9')
      {
        oszValueSpec = oszValueSpec + oszRegistro[ctr++];
      }
      oszCodigo = oszRegistro.Substring(ctr, n-ctr );
    }

    /// <summary>
    /// Splits a record of the form PT,Y,X,Z,DESC. The appended comma terminates the last field;
    /// fields past the fifth are ignored and missing fields leave their outputs unchanged.
    /// </summary>
    private void ParseRegistroCoordenadasPentax(string oszRegistro, ref string oszPonto,
                                          ref string oszX, ref string oszY, ref string oszZ,
                                          ref string oszDesc)
    {
      string oszReg = oszRegistro;
      int n = -1;
      int count = 0;
      // faz o parse de coordenadas na forma PT,Y,X,Z,DESC
      oszReg = oszReg + ',';
      while ((n = oszReg.IndexOf(',', 0)) != -1)
      {
        string oszNum = oszReg.Substring(0, n);
        switch (count++)
        {
          case 0:
                  // Remove os zeros na frente do id do ponto no Pentax R100, dada a limitação de caracteres
                  while(selectedModel == DataColectorModel.R100 ||
                        selectedModel == DataColectorModel.PCS300)
                  {
                    if (oszNum.Length == 0 || oszNum[0] != '0') break;
                    oszNum = oszNum.Remove(0, 1);
                  }
                  oszPonto = oszNum;
                  break;
          case 1: 
                  oszY = oszNum;
                  break;
          case 2: 
                  oszX = oszNum;
                  break;
          case 3: 
                  oszZ = oszNum;
                  break;
          case 4: 
                  oszDesc = oszNum;
                  break;
        }
        oszReg = oszReg.Remove(0, n + 1);
      }
    }

    /// <summary>
    /// Reads the job name and date from the head of the current survey file into the references;
    /// equipmentType always ends as Unknown, and tachSerial and angleUnit are left untouched.
    /// </summary>
    private void GetPentaxAuxJobData(ref string jobName, ref string operatorName, 
                                      ref DateTime date, ref EquipmentType equipmentType, 
                                      ref string equipSerial, ref string tachSerial,
                                      ref AngularUnit angleUnit)
    {
      char[] charBuffer = new char[500];

      string path = string.Format(@"{0}\{1}", AppCfg.Instance.SurveyPath, currentDataFileName);

      if (!File.Exists(path))
      {
        CPUserMessage.Show(string.Format(CommunicationStringTable.FileNotExist, path), 
                                         MessageType.Message);
        return;
      }

      var ficheiro = new System.IO.FileInfo(path);
      // At most the first 500 characters are read, which is enough because PegaDadosObraPentax
      // stops at the first point record.
      int size = ficheiro.Length < 500 ? (int)ficheiro.Length : 500;

      try
      {
        using (var reader = new StreamReader(path, System.Text.Encoding.Default))
        {
          // Read blocks of block characters.
          reader.ReadBlock(charBuffer, 0, size);
        }
      }
      catch (Exception ex)
      {
        Console.WriteLine("{0} in GetFirstSokkiaJobData", ex.Message);
        return;
      }

      this.ma_oszBuffer = new StringBuilder();
      // The whole 500-element array is appended, so a shorter file leaves NUL characters after its
      // text.
      ma_oszBuffer.Append(charBuffer);

      // Inclui CRLF e EOF no final do buffer, para que o processo reconheça
      IncluiCRLF();

      PegaDadosObraPentax(ref jobName, ref operatorName, ref date, ref equipSerial);

      // The buffer is emptied so the header read leaves no data behind.
      this.ma_oszBuffer = new StringBuilder();
      equipmentType = EquipmentType.Unknown;
    }

    /// <summary>
    /// Builds fieldbook lines from the comma-separated records in ma_aoszLinha, whose fields 0 to 8
    /// are used by index, so each nonempty record needs at least nine fields.
    /// </summary>
    private bool FormataDadosCadernetaPen()
    {
      string oszStation="";
      string oszNumero="";
      string oszLado="";
      string oszZenithAngle="";
      string oszHorizAngle="";
      string oszInstrAltura = "";
      string oszIdObra = "";
      string oszDate = "";
      string oszTPrismIndex = "";

      DateTime Date = DateTime.Today;

      List<string> aoszOut = new List<string>();
      List<string> aoszDados = new List<string>();

      oszDate = Date.ToString("dd.MM.yyyy");

      AdicionaObra(ref aoszOut, this.jobName, oszIdObra, oszDate, oszTPrismIndex, "S");

      String line = "";

      Cursor.Current = Cursors.WaitCursor;

      for (int i = 0; i < this.ma_aoszLinha.Count; i++)
      {
        if (!this.LeLinhaMedicaoPen(ma_aoszLinha[i], ref aoszDados))
        {
          continue;
        }
        line = aoszDados[0];
        // A new value in field 0 starts a station, with the height from field 4 scaled by 1000, so
        // "1.5" gives "1500".
        if (oszNumero != line)
        {
          oszStation = CommunicationStringTable.IDS_STR_EST;
          oszInstrAltura = aoszDados[4];
          oszInstrAltura = String.Format("{0,3:0.#}", Convert.ToDouble(oszInstrAltura, doubleFormatProvider) * 1000.0);
          oszNumero = line;
        }
        // oszStation is set to the point marker right after, so a station line is written only for
        // the first record of each station number.
        if (oszStation == CommunicationStringTable.IDS_STR_EST)
        {
          String oszTemp = "";
          AdicionaEstacao(ref aoszOut, ref line, ref oszTemp, ref oszInstrAltura, true);
        }

        oszStation = CommunicationStringTable.IDS_STR_PV;
        oszZenithAngle = aoszDados[6];
        // Field 3 picks the side: 0 is R, 1 is V, 3 is I. An empty or other value skips the point,
        // though its station line may already be written.
        int n = (aoszDados[3]).Length == 0 ? -1 : Convert.ToInt32(aoszDados[3]);
        if (n == 0)
        {
          oszLado = CommunicationStringTable.IDS_STR_R;
        }
        else if (n == 1)
        {
          oszLado = CommunicationStringTable.IDS_STR_V;
        }
        else if (n == 3)
        {
          oszLado = CommunicationStringTable.IDS_STR_I;
        }
        else
        {
          continue;
        }
        if (oszStation == CommunicationStringTable.IDS_STR_PV)
        {
          String oszPCHAR = aoszDados[1];
          String oszPointValue = aoszDados[2];
          String oszPHA = "";
          String oszPHL = "";
          String oszRH = "";
          String oszRV = "";
          String oszt = "";
          String ostd = "";
          String ostdrd = "";
          oszZenithAngle = "";
          // The horizontal angle is scaled by 1000 (12.5 gives "12500"), fields 6 and 7 by 10000
          // into seven padded digits, and field 8 by 1000.
          oszHorizAngle = String.Format("{0,5:0.#}", Convert.ToDouble(aoszDados[5], doubleFormatProvider) * 1000.0);
          Double odTmp = Convert.ToDouble(aoszDados[6], doubleFormatProvider);
          Double odODI = Convert.ToDouble(aoszDados[7], doubleFormatProvider);
          Double odHd = Convert.ToDouble(aoszDados[8], doubleFormatProvider);
          oszRV = String.Format("{0:0000000.#}", odODI * 10000.0);
          oszZenithAngle = String.Format("{0:0000000.#}", odTmp * 10000.0);
          ostd = String.Format("{0,4:0.#}", odHd * 1000.0);
          AdicionaPV(ref aoszOut, ref oszLado, ref oszPCHAR, ref oszPointValue,
                                ref oszPHA, ref oszHorizAngle, ref oszRV,
                                ref oszPHL, ref oszZenithAngle, ref oszRH,
                                ref oszt, ref ostd, ref ostdrd, true);
        }
      }

      ma_oszBuffer = new StringBuilder();
      for (int i = 0; i < aoszOut.Count; i++)
      {
        String s = aoszOut[i];
        ma_oszBuffer.Append(s);
      }

      Cursor.Current = Cursors.Default;

      this.FormataDadosPsion();

      return true;
    }

    /// <summary>
    /// An empty line returns false with the list cleared; otherwise the list is replaced by the
    /// comma split, keeping empty fields.
    /// </summary>
    private bool LeLinhaMedicaoPen(string oszLinha, ref List<string> aoszDados)
    {
      aoszDados.Clear();

      if (0 == oszLinha.Length)
      {
        return false;
      }

      string[] oszOut = oszLinha.Split(new char[] { ',' });
      aoszDados = oszOut.ToList();
     
      return true;
    }

    /// <summary>
    /// Splits the buffer into lines and sends them to the fieldbook or coordinate translator by
    /// dataType; any other type returns false.
    /// </summary>
    private bool FormataDadosPsion()
    {
      List<string> aszBuffer = BufferToList();
      if (this.dataType == ReceivingDataType.FIELDBOOK)
      {
        return TranslateMedToFieldBook(aszBuffer);
      }
      return this.dataType == ReceivingDataType.COORDINATES && TranslateCorToCoordinate(aszBuffer);
    }

    /// <summary>
    /// Moves the buffer text into a list, one line per '\n' with the '\n' included. Once two or
    /// fewer characters remain, they go back to ma_oszBuffer.
    /// </summary>
    private List<string> BufferToList()
    {
      List<string> aszOut = new List<string>();
      string oszBuffer = this.ma_oszBuffer.ToString();
      ma_oszBuffer.Clear();

      int cr;
      int ctr = 0;
      while (oszBuffer.Length > 2)
      {
        cr = oszBuffer.IndexOf('\n') + 1; // para que leia o '\r' corretamente
        string sLine = oszBuffer.Substring(0, cr);

        //linha não tratada que possua "\0005" como marca de início e "@" como separador entre valores
        if (sLine.Contains('@'))
        {
          // The comparison is against character code 5, so the first '@' line lacking that lead
          // character gets '\x05' prefixed.
          if (aszOut.Count == 0 && sLine[0] != 5)
          {
            sLine = '\x005' + sLine;
          }
          // Splits after the first '@', so "A@B\r\n" adds "A@" and "B\r\n".
          int n = sLine.IndexOf('@');
          string oszFirst = sLine.Substring(0, n + 1);
          string oszLast = sLine.Substring(n + 1, sLine.Length - n - 1);
          aszOut.Add(oszFirst);
          ctr++;
          aszOut.Add(oszLast);
          ctr++;
          // ctr counts split pieces. The second '@' line brings it to 4 and breaks before the
          // Remove, so that line is in the list and also stays at the start of the remainder.
          if (ctr > 2)
          {
            break;
          }
        }
        else
        {
          aszOut.Add(sLine);
        }

        oszBuffer = oszBuffer.Remove(0, cr);
      }

      this.ma_oszBuffer = new StringBuilder(oszBuffer);
      return aszOut;
    }
  }
}
#pragma warning restore 1591
