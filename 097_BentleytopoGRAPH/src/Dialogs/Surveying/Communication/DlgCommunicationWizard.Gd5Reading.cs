/*
 * Parses one line of GD5 instrument output and adds it to the survey being received. In fieldbook
 * mode, a line with a quote at index 1 opens a new station. In coordinates mode, a line marked 'U'
 * becomes a coordinate point. Any other line is a sighting that fills the current station's
 * pending sighted point. Calls share state through fields: the current station, its pending point,
 * and the indices of the last backsight, foresight and radial shot, which later inverted readings
 * use to find the sighting they complete.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO.Ports;
using Bentley.topoGRAPH.Dialogs.DlgBasic;
using SysaNix;
using CPControls;
using TortaTix.General;
using TortaTix.Surveying;
using TortaTix.Surveying.Coordinates;
using Bentley.topoGRAPH;

namespace Bentley.topoGRAPH.Dialogs.Surveying.Communication
{
    public partial class DlgCommunicationWizard : DlgParent
    {
        private void LeLinhaMedicaoGD5(string oszLinhaDeDados)
        {
            // The sighting-type codes are read once from the string table; the prefix code parsed
            // from the line is compared against them below to decide how the reading is stored.
            string IDD_CHARRE = CommunicationStringTable.IDS_CHARRE;
            string IDD_CHARVANTE = CommunicationStringTable.IDS_CHARVANTE;
            string IDD_CHARREINVERTIDA = CommunicationStringTable.IDS_CHARREINVERTIDA;
            string IDD_CHARVANTEINVERTIDA = CommunicationStringTable.IDS_CHARVANTEINVERTIDA;
            string IDD_CHARAUXILIAR = CommunicationStringTable.IDS_CHARAUXILIAR;
            string IDD_CHARAUXILIARINVERTIDA = CommunicationStringTable.IDS_CHARAUXILIARINVERTIDA;
            string IDD_CHARINTERSECAO = CommunicationStringTable.IDS_CHARINTERSECAO;
            string oszDado = "";
            string oszNomePonto = "";
            string oszDescricao = "";
            string oszHv = "";
            string oszAngH = "";
            string oszAngV = "";
            string oszAltPv = "";
            string oszPrefixCod = "";
            int nPos = 0;
            
            try
            {
                // ambas as estacoes tem pq iniciar com '
                if (this.dataType == ReceivingDataType.FIELDBOOK && oszLinhaDeDados[1] == '\'')
                {
                    // Resetting the last-sighting indices stops inverted readings of the new
                    // station from being written onto sightings of the previous one.
                    this.ma_nUltimaRe = -1;
                    this.ma_nUltimaVante = -1;
                    this.ma_nUltimaIrrad = -1;
                    this.RemoveUltimoPV();
                    // The new station always starts with one empty sighted point, so the
                    // observation lines that follow have a pending point to fill.
                    this.ma_poEstacao = new CPSurveyStation();
                    this.ma_poSecLei.Stations.Add(this.ma_poEstacao);
                    this.ma_poVisTot = new CPSurveySightedPointTS();
                    this.ma_poEstacao.SightedPoints.Add(this.ma_poVisTot);

                    // pegar codigo da estacao
                    nPos = this.PegaDado(ref oszNomePonto, oszLinhaDeDados, 2, 15);
                    this.ma_poEstacao.Name = oszNomePonto;
                    nPos = PegaDado(ref oszDescricao, oszLinhaDeDados, nPos, 15);
                    this.TrocaJogoVelhaPorVirgula(ref oszDescricao);
                    this.ma_poEstacao.Description = oszDescricao;

                    oszAltPv = "";
                    // Instrument height is a 5-character field; an empty or non-numeric value
                    // makes Convert throw, and the generic catch reports it.
                    nPos = PegaDado(ref oszAltPv, oszLinhaDeDados, nPos, 5);
                    var altitude = Convert.ToDouble(oszAltPv, this.doubleFormatProvider);
                    this.ma_poEstacao.InstrumentHeight = altitude;
                    return;
                }
                // Subtracting one lets the scan below pre-increment and start exactly at the
                // position PegaDado returned.
                nPos = PegaDado(ref oszNomePonto, oszLinhaDeDados, 2, 15) - 1;
                    
                char chr = '\0';
                int numero = oszLinhaDeDados.Length;
                do
                {
                    // If the line ends before any '?' or 'U' marker is found, it carries no
                    // measurement and is ignored.
                    if (((nPos = nPos + 1) >= numero)) { return; }
                    chr = oszLinhaDeDados[nPos];
                    // A '*' not followed by '+' skips the character after it, because the loop
                    // increments again; setting chr to a space keeps the loop from stopping.
                    if (((chr == '*') && (oszLinhaDeDados[nPos + 1] != '+'))) { nPos = nPos + 1; chr = ' '; }
                }
                while ((((chr != '?') && (chr != 'U'))));

                // A 'U' line in any mode other than coordinates is not handled here; it falls
                // through as a sighting with default angles.
                if (chr == 'U' && this.dataType == ReceivingDataType.COORDINATES)
                {
                    // The three 9-character fields are read as Y, X and Z in that order; stepping
                    // back one position before each of the last two compensates for where PegaDado
                    // leaves nPos.
                    nPos = this.PegaDado(ref oszHv, oszLinhaDeDados, nPos + 1, 9);
                    nPos = this.PegaDado(ref oszAngH, oszLinhaDeDados, nPos - 1, 9);
                    nPos = this.PegaDado(ref oszAngV, oszLinhaDeDados, nPos - 1, 9);
                    nPos = this.PegaDado(ref oszDescricao, oszLinhaDeDados, nPos + 14, 15);

                    oszAngH = oszAngH.Replace(",", ".");
                    oszHv = oszHv.Replace(",", ".");
                    oszAngV = oszAngV.Replace(",", ".");

                    // Values are in thousandths, so "123456" becomes 123.456; a missing field
                    // becomes positive infinity so the point is still added.
                    var X = oszAngH.Length == 0 ? double.PositiveInfinity : Convert.ToDouble(oszAngH, this.doubleFormatProvider) / 1000;
                    var Y = oszHv.Length == 0 ? double.PositiveInfinity : Convert.ToDouble(oszHv, this.doubleFormatProvider) / 1000;
                    var Z = oszAngV.Length == 0 ? double.PositiveInfinity : Convert.ToDouble(oszAngV, this.doubleFormatProvider) / 1000;

                    this.TrocaJogoVelhaPorVirgula(ref oszDescricao);
                    this.coordinateDoc.CoordinatePoints.Add(new CPCoordinate(oszNomePonto,oszDescricao,X,Y,Z));
                    return;
                }
                // Sighting lines that arrive before any station line are dropped.
                if (this.ma_poEstacao == null) { return; }

                oszPrefixCod = "";

                oszAngH = "";
                var vAngH = new CPAngle();
                var vAngV = new CPAngle();
                if ((chr == '?'))
                {
                    oszDado = "";
                    // The 48-character block holds fixed columns: slope distance at 0–7, vertical
                    // angle at 9–15, horizontal angle at 17–23, and horizontal distance at 26–33.
                    // If the block is shorter than 34 characters, Substring throws and the generic
                    // catch reports the error.
                    nPos = this.PegaDado(ref oszDado, oszLinhaDeDados, nPos + 2, 48);

                    oszAngH = oszDado.Substring(0, 8);
                    this.ma_poVisTot.SlopeDistance = (Convert.ToDouble(oszAngH, this.doubleFormatProvider) / 1000);
                    oszAngH = oszDado.Substring(9, 7);
                    this.InterAng(oszAngH, out vAngV, false);

                    oszAngH = oszDado.Substring(17, 7);
                    this.InterAng(oszAngH, out vAngH, false);

                    oszAngH = oszDado.Substring(26, 8);
                    this.ma_poVisTot.HorizontalDistance = (Convert.ToDouble(oszAngH, this.doubleFormatProvider) / 1000);


                }
                // A leading '*' on the code is blanked and trimmed, so "*RE" compares equal to the
                // plain code.
                nPos = this.PegaDado(ref oszPrefixCod, oszLinhaDeDados, nPos, 15);
                if ((oszPrefixCod.Length > 0) && (oszPrefixCod[0] == '*'))
                {
                    var sb = new StringBuilder(oszPrefixCod);
                    sb[0] = ' ';
                    oszPrefixCod = sb.ToString().Trim();
                }
                var oszAltura = "";
                nPos = this.PegaDado(ref oszAltura, oszLinhaDeDados, nPos, 6);
                // The signal height and name go on the pending point even when the line turns out
                // to be an inverted reading. In that case the point is not replaced, so the next
                // line overwrites them.
                this.ma_poVisTot.SignalHeight = (Convert.ToDouble(oszAltura, this.doubleFormatProvider));
                this.ma_poVisTot.Name = oszNomePonto;
                // A vertical angle above π radians (180°) marks a second-face reading. Direct
                // codes are mapped to their inverted forms, an intersection becomes "XI" and
                // anything else becomes "II", so the branches below attach it to the earlier
                // sighting instead of creating a new one.
                var xyz = vAngV.Radian > Math.PI;
                if ((xyz && ((oszPrefixCod != IDD_CHARREINVERTIDA) && (oszPrefixCod != IDD_CHARVANTEINVERTIDA) && (oszPrefixCod != IDD_CHARAUXILIARINVERTIDA))))
                {
                    if ((oszPrefixCod == IDD_CHARRE)) { oszPrefixCod = IDD_CHARREINVERTIDA; }
                    else if ((oszPrefixCod == IDD_CHARVANTE)) { oszPrefixCod = IDD_CHARVANTEINVERTIDA; }
                    else if ((oszPrefixCod == IDD_CHARAUXILIAR)) { oszPrefixCod = IDD_CHARAUXILIARINVERTIDA; }
                    else if ((oszPrefixCod == IDD_CHARINTERSECAO)) { oszPrefixCod = "XI"; }
                    else { oszPrefixCod = "II"; }
                }
                if ((oszPrefixCod == IDD_CHARRE))
                {
                    this.ma_poVisTot.DirectHorizontalAngle = vAngH;
                    this.ma_poVisTot.DirectVerticalAngle = vAngV;
                    this.ma_poVisTot.TypeOfSight = SightType.BackSight;
                    // The pending point is the last item in SightedPoints, so Count − 1 is its
                    // index. It is recorded before a fresh pending point is appended.
                    this.ma_nUltimaRe = this.ma_poEstacao.SightedPoints.Count - 1;
                    this.ma_poVisTot = new CPSurveySightedPointTS();
                    this.ma_poEstacao.SightedPoints.Add(this.ma_poVisTot);
                }
                else if ((oszPrefixCod == IDD_CHARREINVERTIDA))
                {
                    // An inverted backsight with no earlier direct backsight at this station is
                    // silently discarded.
                    if (this.ma_nUltimaRe != -1)
                    {
                        var pe = ma_poEstacao.SightedPoints[ma_nUltimaRe];
                        pe.ReverseHorizontalAngle = vAngH;
                        pe.ReverseVerticalAngle = vAngV;
                    }
                }
                else if ((oszPrefixCod == IDD_CHARVANTEINVERTIDA))
                {
                    if ((this.ma_nUltimaVante != -1))
                    {
                        var pe = this.ma_poEstacao.SightedPoints[this.ma_nUltimaVante];
                        pe.ReverseHorizontalAngle = vAngH;
                        pe.ReverseVerticalAngle = vAngV;
                    }
                }
                else if ((oszPrefixCod == IDD_CHARVANTE))
                {
                    this.ma_poVisTot.DirectHorizontalAngle = vAngH;
                    this.ma_poVisTot.DirectVerticalAngle = vAngV;
                    this.ma_poVisTot.TypeOfSight = SightType.ForeSight;
                    this.ma_nUltimaVante = this.ma_poEstacao.SightedPoints.Count - 1;
                    this.ma_poVisTot = new CPSurveySightedPointTS();
                    this.ma_poEstacao.SightedPoints.Add(this.ma_poVisTot);
                }
                else if ((oszPrefixCod == IDD_CHARAUXILIAR))
                {
                    this.ma_poVisTot.DirectHorizontalAngle = vAngH;
                    this.ma_poVisTot.DirectVerticalAngle = vAngV;
                    this.ma_poVisTot.TypeOfSight = SightType.Auxiliary;
                    // Auxiliary sightings share ma_nUltimaVante with foresights, so an inverted
                    // auxiliary completes whichever of the two came last.
                    this.ma_nUltimaVante = this.ma_poEstacao.SightedPoints.Count - 1;
                    this.TrocaJogoVelhaPorVirgula(ref oszPrefixCod);
                    this.ma_poVisTot.Description = oszPrefixCod;
                    this.ma_poVisTot = new CPSurveySightedPointTS();
                    this.ma_poEstacao.SightedPoints.Add(this.ma_poVisTot);
                }
                else if ((oszPrefixCod == IDD_CHARAUXILIARINVERTIDA))
                {
                    if ((this.ma_nUltimaVante != -1))
                    {
                        var pe = this.ma_poEstacao.SightedPoints[this.ma_nUltimaVante];
                        pe.ReverseHorizontalAngle = vAngH;
                        pe.ReverseVerticalAngle = vAngV;
                    }
                }
                else if ((oszPrefixCod == "XI") || (oszPrefixCod == "II")) 
                {
                    // "XI" and "II" both complete the last radial shot or intersection. The last
                    // one was recorded in the final branch.
                    if ((this.ma_nUltimaIrrad != -1))
                    {
                        var pe = this.ma_poEstacao.SightedPoints[this.ma_nUltimaIrrad];
                        pe.ReverseHorizontalAngle = vAngH;
                        pe.ReverseVerticalAngle = vAngV;
                    }
                }
                else
                {
                    this.ma_poVisTot.DirectHorizontalAngle = vAngH;
                    this.ma_poVisTot.DirectVerticalAngle = vAngV;
                    this.ma_nUltimaIrrad = this.ma_poEstacao.SightedPoints.Count - 1;
                    this.TrocaJogoVelhaPorVirgula(ref oszPrefixCod);
                    // The code is upper-cased only to test for the intersection marker. An
                    // intersection keeps the upper-cased text minus its first character, while a
                    // radial shot keeps its original case.
                    string oszTemp = oszPrefixCod.ToUpper();
                    if ((oszTemp.Length > 0) && (oszTemp[0] == IDD_CHARINTERSECAO[0])) { this.ma_poVisTot.TypeOfSight = SightType.Intersection; oszPrefixCod = oszTemp.Remove(0, 1); }
                    else { this.ma_poVisTot.TypeOfSight = SightType.RadialShot; }
                    this.ma_poVisTot.Description = oszPrefixCod;
                    // A description starting with '.' has that character replaced by '#'.
                    if ((this.ma_poVisTot.Description.Length > 0) && (this.ma_poVisTot.Description[0] == '.'))
                    {
                        var sb = new StringBuilder(this.ma_poVisTot.Description);
                        sb[0] = '#';
                        this.ma_poVisTot.Description = sb.ToString();
                    }
                    this.ma_poVisTot = new CPSurveySightedPointTS();
                    this.ma_poEstacao.SightedPoints.Add(this.ma_poVisTot);
                }
            }
            catch (OutOfMemoryException)
            {
                // Both handlers restore the cursor and show a message, then return normally, so
                // the caller can carry on with the next line.
                Cursor.Current = Cursors.Default;
                CPUserMessage.Show(SurveyStringTable.InsufficientMemory, MessageType.Error);
            }
            catch (Exception)
            {
                Cursor.Current = Cursors.Default;
                CPUserMessage.Show(CommunicationStringTable.UnexpectedError, MessageType.Error);
            }
        }
    }
}
