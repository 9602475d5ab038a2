/*
 * Converts text received from GTS-210-style data collectors into survey stations and sights, or
 * into coordinate points. LeLinhaMedicaoGts210 handles one line. A fieldbook line whose second
 * character is an apostrophe opens a new station. Any other line is scanned for a marker
 * character, and that marker selects the fixed-width layout used to read the fields. The fields
 * ma_poEstacao, ma_poVisTot and the three ma_nUltima indexes carry state from one line to the
 * next, so a station line must come before its sights. FormataCoordenadas210 pulls lines from
 * ma_oszBuffer through PegaLinhaDeDadosGts210 and saves the document.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Bentley.MicroStation.WinForms;
using Bentley.topoGRAPH.Dialogs.DlgBasic;
using SysaNix;
using TortaTix.General;
using TortaTix.Surveying;
using TortaTix.Surveying.Coordinates;
using CPGraphic.Document;
using Bentley.topoGRAPH.Dialogs.Surveying;

namespace Bentley.topoGRAPH.Dialogs.Surveying.Communication
{
	public partial class DlgCommunicationWizard
		: DlgParent
	{
		/// <summary>
		/// Parses one line. In coordinates mode it may add a point; otherwise it fills the pending
		/// sight of the current station. Reverse-face readings are written onto an earlier sight,
		/// found by its stored index.
		/// </summary>
		private void LeLinhaMedicaoGts210(string oszLinhaDeDados)
		{
			// Sight codes. A code not listed here is handled as a radiation, with the code kept as
			// the sight's description.
			const string RE="R";
			const string AVANTE="V";
			const string REINVERSO="RI";
			const string VANTEINVERSO="VI";
			const string DESGUIE="A";
			const string DESGUIEINVERSO="AI";
			const string INVALIDO="X";

			int idx=0;
			string oszItemData="";

			try
			{
				// Fieldbook station line: the name starts at index 2, followed by the description
				// and the instrument height.
				if((dataType == ReceivingDataType.FIELDBOOK) && (oszLinhaDeDados[1]=='\''))
				{
					// Sinaliza que não existe RE e vante
					ma_nUltimaRe = -1;
					ma_nUltimaVante = -1;
					ma_nUltimaIrrad = -1;

					RemoveUltimoPV();

					// Cria nova estacao de leitura
					ma_poEstacao = new CPSurveyStation();
					// The station is appended to the reading section, so stations keep the order
					// in which they were received.
					ma_poSecLei.Stations.Add(ma_poEstacao);

					// Cria uma visada total
					ma_poVisTot = new CPSurveySightedPointTS();
					// A blank sight always sits at the end of the station's list. A direct reading
					// fills it, and a new blank is then appended.
					ma_poEstacao.SightedPoints.Add(ma_poVisTot);

					// Pega o nome da estacao
					string oszDadoEstacao="";
					idx = PegaDado(ref oszDadoEstacao, oszLinhaDeDados, 2, 15);
					ma_poEstacao.Name = oszDadoEstacao;
					idx = PegaDado(ref oszDadoEstacao, oszLinhaDeDados, idx, 15);
					ma_poEstacao.Description = oszDadoEstacao;
					TrocaJogoVelhaPorVirgula(ref oszDadoEstacao);
					ma_poEstacao.Description = oszDadoEstacao;

					// Pega a altura do aparelho
					idx = PegaDado(ref oszItemData, oszLinhaDeDados, idx, 5);
					// The instrument height is not scaled, unlike the distances read below.
					ma_poEstacao.InstrumentHeight = 
						Convert.ToDouble(oszItemData,doubleFormatProvider);
					return;
				}

				string oszAux;
				double x,y,z;
				

				// Inicializa as strings
				string oszProxCoorX="";

				// Obtem os dados no formato [XY]17
				idx = PegaDado(ref oszProxCoorX, oszLinhaDeDados, 2, 15) - 1;
				// The point name was read from index 2. The returned index is stepped back one,
				// because the loop below increments before it reads.
				char c;

				// Walks forward one character at a time until a layout marker is found. If the
				// line ends first, it is ignored.
				for(;;)
				{
					idx++;
					if(idx >= oszLinhaDeDados.Length)
					{
						return;
					}

					c = oszLinhaDeDados[idx];

					// A '*' counts as the TPS605 marker only when '+' follows it. Otherwise it is
					// skipped and treated as a blank.
					if((c=='*')&&(oszLinhaDeDados[idx + 1]!='+')) //Identifica visada alinhada I'Vante
					{
						idx++;
						c = ' ';
					}

					if((c == '?')	//Distancia inclinada para ponto com coordenadas desconhecidas
						||(c == 'U')	//Coordenadas do ponto trigonométrico
						||(c == '<')    //Leitura angular até horizontal (DAT-GTS-700)
						||(c == 'W')    //Coordenadas de Ré+Lv no formato do GTS-700
						||(c == '/')    //Coordenadas de ponto no formato do GTS-700
						||(c == 'R')	//Leitura angular e distância horizontal para alvo desconhecido
						||(c == '(')    //DAT-GTS-500 leitura angular com disância a horizontal
						||(c == '*' ))	//DAT-TPS-605 leitura angular com distância a horizontal
						break;			//SOKKIA Leitura angular				
				}

				// Inicializa as strings
				string oszProxCoorY="";
				string oszProxCoorZ="";
				string oszCoorX="";
				string oszDescr="";

				// Obtem a descricao se necessario
				if(c == 'U' && dataType== ReceivingDataType.COORDINATES)
				{
					// 'U' layout: Z, Y and X come in that order, 9 characters each. Each is
					// divided by 1000, so "000123456" gives 123.456. Stepping back one index
					// before each read lines up the next field.
					idx = PegaDado(ref oszProxCoorZ, oszLinhaDeDados, idx+1 , 9);
					z=double.Parse(oszProxCoorZ,doubleFormatProvider)/1000.0;
					idx = PegaDado(ref oszProxCoorY, oszLinhaDeDados, idx-1 , 9);
					y=double.Parse(oszProxCoorY,doubleFormatProvider)/1000.0;
					idx = PegaDado(ref oszCoorX, oszLinhaDeDados, idx-1 , 9);
					x=double.Parse(oszCoorX,doubleFormatProvider)/1000.0;
					idx = PegaDado(ref oszDescr, oszLinhaDeDados, idx+14 , 15);
					TrocaJogoVelhaPorVirgula(ref oszDescr);

					coordinateDoc.CoordinatePoints.Add(new CPCoordinate(oszProxCoorX, oszDescr, y, z, x));
					return;
				}

				if(c == '/' && dataType== ReceivingDataType.COORDINATES)
				{
					// '/' layout: 11-character fields divided by 10000, so "00012345678" gives
					// 1234.5678. The description starts 15 characters after the last coordinate.
					idx = PegaDado(ref oszProxCoorZ, oszLinhaDeDados, idx+1 , 11);
					z=double.Parse(oszProxCoorZ,doubleFormatProvider)/10000.0;
					idx = PegaDado(ref oszProxCoorY, oszLinhaDeDados, idx-1 , 11);
					y=double.Parse(oszProxCoorY,doubleFormatProvider)/10000.0;
					idx = PegaDado(ref oszCoorX, oszLinhaDeDados, idx-1 , 11);
					x=double.Parse(oszCoorX,doubleFormatProvider)/10000.0;
					idx = PegaDado(ref oszDescr, oszLinhaDeDados, idx+15 , 15);
					TrocaJogoVelhaPorVirgula(ref oszDescr);
					
					coordinateDoc.CoordinatePoints.Add(new CPCoordinate(oszProxCoorX, oszDescr, y, z, x));
					return;
				}

				if(c == 'W' && dataType== ReceivingDataType.COORDINATES)
				{
					// 'W' layout: the coordinates begin 30 characters after the marker, with the
					// same 11-character, /10000 fields as '/'.
					idx = PegaDado(ref oszProxCoorZ, oszLinhaDeDados, idx+30 , 11);
					z=double.Parse(oszProxCoorZ,doubleFormatProvider)/10000.0;
					idx = PegaDado(ref oszProxCoorY, oszLinhaDeDados, idx-1 , 11);
					y=double.Parse(oszProxCoorY,doubleFormatProvider)/10000.0;
					idx = PegaDado(ref oszCoorX, oszLinhaDeDados, idx-1 , 11);
					x=double.Parse(oszCoorX,doubleFormatProvider)/10000.0;
					idx = PegaDado(ref oszDescr, oszLinhaDeDados, idx+16 , 15);
					TrocaJogoVelhaPorVirgula(ref oszDescr);
					
					coordinateDoc.CoordinatePoints.Add(new CPCoordinate(oszProxCoorX, oszDescr, y, z, x));
					return;
				}

				// Outside coordinates mode, coordinate-only lines carry no sight and are dropped.
				if((c == '/'|| c == 'U') && dataType!= ReceivingDataType.COORDINATES)
					return;

				// Sight lines that arrive before any station line have nowhere to go and are
				// ignored.
				if(ma_poEstacao==null)
					return;

				oszAux = "";

				CPAngle oaVertical = null;
				CPAngle oaHorizontal = null;


				// Angles-only reading. In the 24-character block, character 20 is 'd' for degrees
				// and anything else means grade. angleUnit is set before InterAng runs, and both
				// distances are cleared.
				if(c=='<') //1.Dat GTS700
				{
					string oszTpsData="";
					idx = PegaDado(ref oszTpsData, oszLinhaDeDados, idx + 1, 24);
					if(oszTpsData[20] == 'd')
						angleUnit = AngularUnit.Degree;
					else
						angleUnit = AngularUnit.Grade;
					oszAux = oszTpsData.Substring( 0, 7 );
					InterAng(oszAux, out oaVertical);
					oszAux = oszTpsData.Substring( 8, 7 );
					InterAng(oszAux, out oaHorizontal);
					ma_poVisTot.SlopeDistance = null;
					ma_poVisTot.HorizontalDistance = null;
				}
				else if(c=='?' || c=='R' || c == '(' || c=='*')
				{
					string oszTpsData="";
					// The block starts two past the marker. The unit flag is at 27 for the '(' and
					// '*' layouts and at 24 for '?' and 'R'.
					idx = PegaDado(ref oszTpsData, oszLinhaDeDados, idx+2, 48);
					int angStartPos = (c=='(') || (c == '*') ? 27 : 24;
					if(oszTpsData[angStartPos] == 'd')
						angleUnit = AngularUnit.Degree;
					else
						angleUnit = AngularUnit.Grade;
					if(c=='R')
					{
						// 'R': 8-character horizontal distance divided by 1000, then 7-character
						// vertical and horizontal angles.
						oszAux = oszTpsData.Substring( 0, 8 );
						ma_poVisTot.HorizontalDistance = Convert.ToDouble(oszAux,doubleFormatProvider)/1000.0;
						oszAux = oszTpsData.Substring( 9, 7 );
						InterAng(oszAux, out oaVertical);
						oszAux = oszTpsData.Substring( 17, 7 );
						InterAng(oszAux, out oaHorizontal);
					}
					else if(c=='*')
					//Sokkia - TPS605
					{
						// '*': 9-character distance divided by 10000 and 8-character angles, read
						// with the extra InterAng flag. idx moves 7 further so the code field is
						// found after this longer block.
						oszAux = oszTpsData.Substring( 0, 9 );
						ma_poVisTot.HorizontalDistance = Convert.ToDouble(oszAux,doubleFormatProvider)/10000.0;
						oszAux = oszTpsData.Substring( 10, 8 );
						InterAng(oszAux, out oaVertical, true);
						oszAux = oszTpsData.Substring( 19, 8 );
						InterAng(oszAux, out oaHorizontal, true);
						idx = idx + 7;
					}
					else if(c=='?')
					{
						// '?': 8-character slope distance divided by 1000, then the angles in the
						// same positions as 'R'.
						oszAux = oszTpsData.Substring( 0, 8 );
						ma_poVisTot.SlopeDistance = Convert.ToDouble(oszAux,doubleFormatProvider)/1000.0;
						oszAux = oszTpsData.Substring( 9, 7 );
						InterAng(oszAux, out oaVertical);
						oszAux = oszTpsData.Substring( 17, 7 );
						InterAng(oszAux, out oaHorizontal);
					}
					else
					//Sokkia CX 100
					{
						// '(' : the same widths as '*', but the first field is stored as slope
						// distance.
						oszAux = oszTpsData.Substring( 0, 9 );
						ma_poVisTot.SlopeDistance = Convert.ToDouble(oszAux,doubleFormatProvider)/10000.0;
						oszAux = oszTpsData.Substring( 10, 8 );
						InterAng(oszAux, out oaVertical, true);
						oszAux = oszTpsData.Substring( 19, 8 );
						InterAng(oszAux, out oaHorizontal, true);
						idx = idx + 7;
					}
					//Leitura direta distancia horizontal
					if (selectedModel != DataColectorModel.FC100 && selectedModel != DataColectorModel.FC100A
						&& selectedModel != DataColectorModel.GPT1000i && selectedModel != DataColectorModel.GPT1000iA)
					{
						if(c=='?')
						{
							oszAux = oszTpsData.Substring( 26, 8 );
							ma_poVisTot.HorizontalDistance = Convert.ToDouble(oszAux,doubleFormatProvider)/1000.0;
						}
						else if(c=='(') //DAT SOKKIA 500
						{
							oszAux = oszTpsData.Substring( 29, 9 );
							ma_poVisTot.HorizontalDistance = Convert.ToDouble(oszAux,doubleFormatProvider)/10000.0;
						}
					}
				}
				else
				{
					// Only a 'W' line outside coordinates mode reaches this branch: its
					// 78-character block has the unit flag at 27 and a slope distance in the first
					// 8 characters.
					string oszTpsData="";
					idx = PegaDado(ref oszTpsData, oszLinhaDeDados, idx+2, 78);
					if(oszTpsData[27] == 'd')
						angleUnit = AngularUnit.Degree;
					else
						angleUnit = AngularUnit.Grade;
					if(c=='W')
					{
						oszAux = oszTpsData.Substring( 0, 8 );
						ma_poVisTot.SlopeDistance = Convert.ToDouble(oszAux,doubleFormatProvider)/1000.0;
					}
					oszAux = oszTpsData.Substring( 10, 7 );
					InterAng(oszAux, out oaVertical);
					oszAux = oszTpsData.Substring( 19, 7 );
					InterAng(oszAux, out oaHorizontal);
					ma_poVisTot.HorizontalDistance = null;
				}

				// The code takes up to 15 characters. A leading '*' is blanked and the result
				// trimmed, so "*V" becomes "V".
				string Cod="";
				idx = PegaDado(ref Cod, oszLinhaDeDados, idx, 15);
				StringBuilder codigosb = new StringBuilder(Cod);
				if(codigosb.Length > 0)
				{
					//Caractere ignorado no GeoCETE
					if( codigosb[0]=='*' )
						codigosb[0] = ' ';
					Cod = codigosb.ToString().Trim();
				}
				string Alt="";
				idx = PegaDado(ref Alt, oszLinhaDeDados, idx , 6);
				// The signal height is not scaled. The sight takes the point name read at the
				// start of the line.
				ma_poVisTot.SignalHeight = Convert.ToDouble(Alt,doubleFormatProvider);
				ma_poVisTot.Name = oszProxCoorX;

				// A vertical angle over pi radians marks a second-face reading. For example, 270
				// degrees is about 4.71 rad, so code "V" becomes "VI", "X" becomes "XI" and an
				// unknown code becomes "II".
				bool observacaoInvertida = (oaVertical.Radian > Math.PI);
				if(observacaoInvertida && Cod!=REINVERSO && Cod!=VANTEINVERSO && Cod!=DESGUIEINVERSO)
				{
					if(Cod==RE)
						Cod=REINVERSO;
					else if(Cod==AVANTE)
						Cod=VANTEINVERSO;
					else if(Cod==DESGUIE)
						Cod=DESGUIEINVERSO;
					else if(Cod==INVALIDO)
						Cod = "XI";
					else
						Cod = "II";
				}

				// Backsight: fills the pending sight and remembers its index so a later "RI" can
				// complete it, then appends a new blank sight.
				if(Cod==RE)
				{
					ma_poVisTot.DirectHorizontalAngle = oaHorizontal;
					ma_poVisTot.DirectVerticalAngle = oaVertical;
					ma_poVisTot.TypeOfSight = SightType.BackSight;
					ma_poVisTot.Description = "";
					ma_nUltimaRe = ma_poEstacao.SightedPoints.Count-1;

					ma_poVisTot = new CPSurveySightedPointTS();
					ma_poEstacao.SightedPoints.Add(ma_poVisTot);
				}
				else if(Cod == REINVERSO)
				{
					// The reverse reading goes onto the last backsight. If this station has none,
					// the reading is dropped.
					if(ma_nUltimaRe!=-1)
					{
						CPSurveySightedPointTS oPv = ma_poEstacao.SightedPoints[ma_nUltimaRe];
						oPv.ReverseHorizontalAngle = oaHorizontal;
						oPv.ReverseVerticalAngle = oaVertical;
					}
				}
				else if(Cod ==VANTEINVERSO)
				{
					if(ma_nUltimaVante!=-1)
					{
						CPSurveySightedPointTS oVante = ma_poEstacao.SightedPoints[ma_nUltimaVante];
						oVante.ReverseHorizontalAngle = oaHorizontal;
						oVante.ReverseVerticalAngle = oaVertical;
					}
				}
				else if(Cod==AVANTE)
				{
					ma_poVisTot.DirectHorizontalAngle = oaHorizontal;
					ma_poVisTot.DirectVerticalAngle = oaVertical;
					ma_poVisTot.TypeOfSight = SightType.ForeSight;
					ma_poVisTot.Description = "";
					// The foresight index is kept for "VI" lines.
					ma_nUltimaVante = ma_poEstacao.SightedPoints.Count-1;

					ma_poVisTot = new CPSurveySightedPointTS();
					ma_poEstacao.SightedPoints.Add(ma_poVisTot);
				}
				else if(Cod == DESGUIE)
				{
					ma_poVisTot.DirectHorizontalAngle = oaHorizontal;
					ma_poVisTot.DirectVerticalAngle = oaVertical;
					ma_poVisTot.Description = "";
					ma_poVisTot.TypeOfSight = SightType.Auxiliary;
					// Auxiliary sights share the foresight index, so "AI" and "VI" both pair with
					// the most recent "V" or "A".
					ma_nUltimaVante = ma_poEstacao.SightedPoints.Count-1;
					ma_poVisTot = new CPSurveySightedPointTS();
					ma_poEstacao.SightedPoints.Add(ma_poVisTot);
				}
				else if(Cod==DESGUIEINVERSO)
				{
					if(ma_nUltimaVante!=-1)
					{
						CPSurveySightedPointTS oVante = ma_poEstacao.SightedPoints[ma_nUltimaVante];
						oVante.ReverseHorizontalAngle = oaHorizontal;
						oVante.ReverseVerticalAngle = oaVertical;
					}
				}
				else if(Cod=="XI" || Cod=="II")
				{
					// "XI" and "II" complete the most recent radiation, meaning a sight stored
					// under any other code.
					if(ma_nUltimaIrrad!=-1)
					{
						CPSurveySightedPointTS oPv = ma_poEstacao.SightedPoints[ma_nUltimaIrrad];
						oPv.ReverseHorizontalAngle = oaHorizontal;
						oPv.ReverseVerticalAngle = oaVertical;
					}
				}
				else if(c=='U')
					return;			// Sai do metodo pois o codigo nao eh de uma visada
				else
				{
					// Radiation: the code becomes the description, and the index is kept for a
					// later "XI" or "II".
					ma_poVisTot.DirectHorizontalAngle = oaHorizontal;
					ma_poVisTot.DirectVerticalAngle = oaVertical;
					ma_poVisTot.Description = Cod;
					ma_nUltimaIrrad = ma_poEstacao.SightedPoints.Count-1;
					oszProxCoorY = Cod;
					oszProxCoorY = oszProxCoorY.ToUpper();
					
					// For the FC100 and GPT1000i families, a code starting with X or x makes the
					// sight Unknown. Any other code makes it a foresight.
					if (selectedModel == DataColectorModel.FC100 || selectedModel == DataColectorModel.FC100A
						|| selectedModel == DataColectorModel.GPT1000i || selectedModel == DataColectorModel.GPT1000iA)
					{
						if (oszProxCoorY.Length > 0 && oszProxCoorY[0]==INVALIDO[0] )
						{
							ma_poVisTot.TypeOfSight = SightType.Unknown;
							ma_poVisTot.Description = ma_poVisTot.Description.Remove(0, 1);
						}
						else
						{
							ma_poVisTot.TypeOfSight = SightType.ForeSight;
						}
					}
					//Como no SOKKIA é impossivel conhencer a distancia horizontal
					//consideraremos que o X como sendo uma visada invalida
					else if(Cod==INVALIDO)
					{
						// For other models, only the exact code "X" is Unknown.
						ma_poVisTot.TypeOfSight = SightType.Unknown;
					}
					else
					{
						ma_poVisTot.TypeOfSight = SightType.ForeSight;
					}
					string aux = Cod;
					TrocaJogoVelhaPorVirgula(ref aux);
					ma_poVisTot.Description = aux;
					if(ma_poVisTot.Description.Length > 0)
					{
						StringBuilder desc = new StringBuilder(ma_poVisTot.Description);
						// A leading '.' in the description is replaced by '#'.
						if(desc[0] == '.')
							desc[0] = '#';
						ma_poVisTot.Description = desc.ToString();
					}

					ma_poVisTot = new CPSurveySightedPointTS();
					ma_poEstacao.SightedPoints.Add(ma_poVisTot);
				}
			}
			catch(InsufficientMemoryException)
			{
				// Only memory errors are caught here. Parse and index errors pass to the caller.
				CPUserMessage.Show( SurveyStringTable.InsufficientMemory, MessageType.Error);
			}
		}

		/// <summary>
		/// Builds coordinate points from underscore-separated lines, then saves the formatted
		/// document and returns whether the save succeeded.
		/// </summary>
		private bool FormataCoordenadas210()
		{
			Cursor.Current = Cursors.WaitCursor;

			try
			{
				string oszLinhaDeDados="";
				int idx=0;

				while( PegaLinhaDeDadosGts210(ref oszLinhaDeDados, ref idx ) )
				{
					// Lines shorter than 51 characters are skipped.
					if(oszLinhaDeDados.Length >= 51)// Se criamos um coord
					{
						// Every accepted line starts with '_'. Replacing it with 'n' stops it
						// being read as an empty first field, and the appended '_' closes the last
						// field.
						StringBuilder linhaDeDados = new StringBuilder(oszLinhaDeDados.Trim());
						List<string> vetCoord = new List<string>();
						int iFound=-1;

						if(linhaDeDados[linhaDeDados.Length-1] != '_')
							linhaDeDados.Append('_');
						linhaDeDados[0]='n';
						// Cuts off one field per pass up to the next '_' and removes it from the
						// buffer together with the separator.
						while((iFound=linhaDeDados.ToString().IndexOf('_',0))!=-1)
						{
							//Pega a linha até o caracter '_'
							string coord = linhaDeDados.ToString().Substring(0, iFound);
							coord = coord.Trim();
							//Remove as informações extras
							int iPlus=coord.IndexOf('+');
							// If the field has a '+', that character and the one before it are
							// removed, so "a+1234" becomes "1234". Otherwise the leading character
							// is dropped, so "nPT1" becomes "PT1".
							if(iPlus!=-1)
								coord = coord.Remove(iPlus-1,2);
							else
							//Remove o ultimo proximo-coordenado
								coord = coord.Remove(0,1);
							vetCoord.Add(coord);
							linhaDeDados = linhaDeDados.Remove(0,iFound+1);
						}			
						// Only lines that split into exactly four fields become points, read in
						// the order name, Y, X, Z, with each value divided by 1000.
						if(vetCoord.Count == 4)
						{
							string NomeCoord = vetCoord[0];
							NomeCoord = NomeCoord.Trim();

							string yCoord = vetCoord[1];
							yCoord = yCoord.Trim();

							string xCoord = vetCoord[2];
							xCoord = xCoord.Trim();

							string zCoord = vetCoord[3];
							zCoord = zCoord.Trim();

							double x = double.Parse(xCoord,doubleFormatProvider)/1000.0;
							double y = double.Parse(yCoord,doubleFormatProvider)/1000.0;
							double z = double.Parse(zCoord,doubleFormatProvider)/1000.0;
							coordinateDoc.CoordinatePoints.Add(new CPCoordinate(NomeCoord, "", x, y, z));
						}
					}
				}	
				Cursor.Current = Cursors.Default;
				// Reached only when every line has parsed. Errors are shown to the user, and the
				// method then returns false.
				return (this.SaveFormattedDocument(true));
			}
			catch(InsufficientMemoryException)
			{
				CPUserMessage.Show( SurveyStringTable.InsufficientMemory + "FormataCoordenadas210", MessageType.Error);
			}
			catch(Exception e)
			{
				CPUserMessage.Show( e.Message, MessageType.Error);
			}
			return false;
		}

		/// <summary>
		/// Copies the next line of ma_oszBuffer, starting at nIdx, up to the first '\r'. It returns
		/// false when the line is shorter than 3 characters or does not start with '_', which ends
		/// the caller's loop.
		/// </summary>
		private bool PegaLinhaDeDadosGts210(ref String oszLinhaDeDados, ref int nIdx)
		{
			// IN
			int nTamanhoBuffer = ma_oszBuffer.Length;

			// OUT
			// Limpa a string de saida
			oszLinhaDeDados = "";

			int nCountLinhaDados;

			// Copia a linha ate o fim da linha
			for (nCountLinhaDados = nIdx; nCountLinhaDados < nTamanhoBuffer; nCountLinhaDados++ )
			{
				char c = ma_oszBuffer[nCountLinhaDados];
				if(c == '\r')
				{ // fim da linha
					// A line that does not start with '_' ends the reading even if more data
					// follows it.
					if ( oszLinhaDeDados.Length < 3 || oszLinhaDeDados[0]!='_' )
						return false;
					break;
				} 
				// Copia caracteres
				oszLinhaDeDados += c;
			}
			// Covers the last line of the buffer when it has no '\r'. In that case nIdx moves past
			// the end, so the next call reads an empty line and returns false.
			if(oszLinhaDeDados.Length < 3 || oszLinhaDeDados[0]!='_')
				return false;

			// Antes de sair pega os extras \r\n da linha atual 
			for( nIdx = nCountLinhaDados + 2;nIdx < nTamanhoBuffer;nIdx++ )
			{
				char c = ma_oszBuffer[nIdx];
				if( c != '\r'&&c != '\n' ) break;
			}
					
			return true;
		}
		/// <summary>
		/// Chooses the formatter from the data file's extension.
		/// </summary>
		private bool FormataDadosGts600()
		{    
			//Verifica se deve gerar como medição ou coordenada baseado
			//na extensão do arquivo
			string aux = System.IO.Path.GetExtension(currentDataFileName);
			// ".C60", in any case, selects coordinate output. Every other extension selects
			// measurement output.
			if (string.Compare(aux, ".C60", true) == 0)
				return FormataCoordenadasGts600();
			return FormataMedicaoGts600();
		}
	}
}
