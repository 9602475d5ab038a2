/*
 * Converts a buffer of raw instrument records, one "code=value" per line, into the program's own
 * fixed-width field-book lines. FormataDadosGeodimetro first has VerificaGeodimetroVantes and
 * ProcuraVisadaGeodimetro rewrite code 5 lines that name a point already given on a 2= or 62= line
 * to code 97, then parses oszGeoBuffer record by record. Station, point and job records write out
 * whatever is pending before starting a new item. SubstituiAltura back-fills instrument heights
 * that arrive after their station line, and the finished lines go back into ma_oszBuffer for
 * FormataDadosPsion. GetGeodimeterJobData reads job header values from a separate file, and
 * FormataDadosGSI picks a formatter by dataType.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using Bentley.Interop.MicroStationDGN;
using Bentley.Windowing;
using Bentley.ECObjects;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.topoGRAPH.Dialogs.DlgBasic;
using Bentley.topoGRAPH;
using Janus.Windows.GridEX;
using SysaNix;
using TortaTix.Surveying;
using CPEngineControl;


namespace Bentley.topoGRAPH.Dialogs.Surveying.Communication
{
	public partial class DlgCommunicationWizard : Bentley.topoGRAPH.Dialogs.DlgBasic.DlgParent
	{
		/// <summary>
		/// Returns false when the code table fails to load or when no observation or coordinate
		/// line was produced; otherwise it leaves the converted text in ma_oszBuffer after
		/// FormataDadosPsion has run, and returns true.
		/// </summary>
		private bool FormataDadosGeodimetro()
		{   
			string jobName = "";
			string operatorName = "";
			string date = "";
			string equip = "";
			// leituras do arquivo de visadas
			string strCodeHI = "";
			string strHInst = "";
			string strHSignal = "";
			string strCodeDist = "";
			string strDist = "";
			string strHorizDist = "";
			string strCodeAngH = "";
			string strAngHAm = "";
			string strAngVAm = "";
			string strAngHRef = "";
			string strAngHAv = "";
			string strAngVAv = "";
			string strDesc = "";
			string strPointNumber = "";
			string strStationDesc = "";
			string strEast = "";
			string strNorth = "";
			string strHeight = "";
			string strCode = "";

			// leituras de coordenadas
			string strDeltaN = "";
			string strDeltaE = "";
			string strDeltaCota = "";
			string strCodeName = "";


			// bPrintedStation means a station record has been read but its line not yet written;
			// b21 means an observation is pending; b22 and mb22 mark that the second-face
			// horizontal and vertical angles were read.
			bool bPrintedStation = false;
			bool bReceivedData = false;
			bool b21 = false, b22 = false;
	
			bool mb22 = false;

			// LeArquivoCodigos as shown always returns 1, so this exit is taken only if that
			// method changes.
			if (bTranslateCode == true && LeArquivoCodigos() == 0)
				return false;

			// angUnit is passed on to every job header written by AdicionaObra.
			string angUnit = (ma_nTipoAngDadosGeodimetro == 0) ? "S" : "C";

			List<string> aArquivo = new List<string>();
			string oszBufferLocal = "";
				
			jobName = editJob.Text;
			operatorName = editOperator.Text;
			date = calendarDate.Value.ToString("dd.MM.yyyy");
			equip = comboBoxEquipment.Text;
			
			// A job header is always the first entry, so later station and observation lines
			// belong to it.
			AdicionaObra(ref aArquivo, jobName, operatorName, date, equip, angUnit);
			
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

			// Removes '>' characters at the end of the buffer, skipping CR and LF, and stops at
			// the first other character; "A\r>\r\n>" becomes "A\r\r\n". Removing while walking
			// backwards leaves the lower indexes valid.
			int _len = ma_oszBuffer.Length;
			for (int _i = _len - 1; _i >= 0; _i--)
			{
				char _ch = ma_oszBuffer[_i];
				if ((_ch == '\r') || (_ch == '\n')) continue;
				if (_ch != '>') break;

				ma_oszBuffer.Remove(_i, 1);
			}
			// The appended '\r' terminates the last record so the parse loop below processes it.
			ma_oszBuffer.Append('\r');

			oszGeoBuffer = ma_oszBuffer.ToString();

			// The rewrite must run before parsing, because the parser chooses strCodeAngH "V" from
			// code 97.
			VerificaGeodimetroVantes();

			// bControlAlturas stays set while a station line still holds the "HH.HHH" placeholder;
			// bGravouColimacao records whether any observation or coordinate line was written.
			bool bControlAlturas = false, bGravouColimacao = false;
			for(int _i = 0; _i < oszGeoBuffer.Length; _i++)
			{
				char _ch = oszGeoBuffer[_i];
				// Both '\r' and '>' end a record; '\n' is dropped from the text that is collected.
				if((_ch == '\r') || (_ch == '>'))
				{
					// An empty record, such as two terminators in a row, keeps code 5 and is
					// handled as that record type.
					int nCode = 5;
					string strName = "", strRest = "";

					if(oszBufferLocal.Length > 0)
					{
						int i = 0;
						while((i < oszBufferLocal.Length) && ((oszBufferLocal[ i ] != 0) && (oszBufferLocal[ i ] != '=')))//local
							strName += oszBufferLocal[i++];

						if((i < oszBufferLocal.Length) && (oszBufferLocal[i] == '='))
						{
							// Convert.ToInt32 throws FormatException when the text before '=' is
							// not an integer, and nothing here catches it.
							nCode = Convert.ToInt32(strName);
							while(++i < oszBufferLocal.Length)
								strRest += oszBufferLocal[i];
						}
						else
						{
							// A record without '=' is discarded without touching any pending
							// state.
							oszBufferLocal = "";
							continue;
						}
					}

					GEO_CODE CurrCode = (GEO_CODE)nCode;
					switch(CurrCode)
					{
						// A new station first writes the item still pending: a station that has no
						// observations yet, or else the last observation. Each item is written
						// only when the next station, point or job record arrives.
						case GEO_CODE.ESTACAO :
							if(bReceivedData)
							{
								AdicionaObra(ref aArquivo, jobName, operatorName, date, equip, angUnit);
								strHInst = "";
								bReceivedData = false;
							}
							else if(bPrintedStation)
							{
								// The placeholder is written when the height has not been read
								// yet; a later HI record replaces it through SubstituiAltura.
								if(strHInst == "")					// para permitir que não leamos a altura do instrumento antes da estação:
								{	strHInst = "HH.HHH";					// necessario para solução genérica, para outros itens bastaria colocar
									bControlAlturas = true;}			// o nome do equipamento no file.NET ao lado de IDS_JOB_ATT
								AdicionaEstacao(ref aArquivo, ref strPointNumber, ref strStationDesc, ref strHInst, true);
								bPrintedStation = false;
							}
							else if(b21)
							{
								if(dataType == ReceivingDataType.COORDINATES)
								{		AdicionaCoordenada(ref aArquivo, ref strDesc, ref strCodeName, ref strCode, ref strNorth, ref strEast, ref strHeight);		bGravouColimacao = true;		}
								else if(dataType == ReceivingDataType.SETOUT)
								{		AdicionaLocacao(ref aArquivo, ref strDesc, ref strDeltaN, ref strDeltaE, ref strDeltaCota);				bGravouColimacao = true;	}
								else
								{
									// When both second-face angles were read, two lines are
									// written: face one with the current code, then face two.
									if(b22 && mb22)
									{
										// A face-one vertical angle of zero suppresses both lines,
										// but the face flags are still cleared.
										if( Convert.ToDouble(strAngVAm, doubleFormatProvider) != 0)
										{
											AdicionaPV(ref aArquivo, ref strCodeAngH, ref strDesc, ref strCodeName,	ref strCode, ref strHSignal,	ref strAngHAm,	ref strAngHRef,	ref strAngVAm,	ref strCodeHI, ref strCodeDist, ref strDist, ref strHorizDist, !(b22 && mb22));
											bGravouColimacao = true;

											// The second-face line gets code "N" when the first
											// was "R", and "M" for every other code.
											if(strCodeAngH == "R") strCodeAngH = "N"; else strCodeAngH = "M";	// bem simples eh?
											AdicionaPV(ref aArquivo, ref strCodeAngH, ref strDesc, ref strCodeName,	ref strCode, ref strHSignal,	ref strAngHAv,	ref	strAngHRef,	ref strAngVAv,	ref strCodeHI, ref strCodeDist, ref strDist, ref strHorizDist, true);
											bGravouColimacao = true;
										}

										b22 = mb22 = false;
									}
									else	
									{	
										AdicionaPV(	ref aArquivo, ref strCodeAngH, ref strDesc, ref strCodeName, ref strCode, ref strHSignal, ref strAngHAm, ref strAngHRef, ref strAngVAm, ref strCodeHI, ref strCodeDist, ref strDist, ref strHorizDist, !(b22 && mb22));
										bGravouColimacao = true;	
									}
								}

								b21 = false;
							}
							// The station becomes the pending item; its point number is the record
							// value, and its height is cleared until an HI record arrives.
							bPrintedStation = true;
							strHInst = "";		
							strPointNumber = strRest;
							break;

						case GEO_CODE.HI :
							// The height is turned into an integer in millimetres: "1.523" gives
							// "1523".
							strHInst = string.Format("{0:0.}", (Convert.ToDouble(strRest, doubleFormatProvider) * 1000));
							// The flag is cleared only when a placeholder line was actually
							// patched.
							if(bControlAlturas && SubstituiAltura(ref aArquivo, strHInst))
								bControlAlturas = false;
							break;

						case GEO_CODE.DESCRICAO :
							if(bTranslateCode)
								strCodeName = TraduzCodigo(strRest);
							else
								strCodeName = strRest;
							break;

						// Point records flush the pending item the same way as a station, then
						// become the pending observation.
						case GEO_CODE.PONTO :
						case GEO_CODE.RE :
						case GEO_CODE.VANTE :
							if(bReceivedData)
							{
								AdicionaObra(ref aArquivo, jobName, operatorName, date, equip, angUnit);
								bReceivedData = false;
							}
							else if(bPrintedStation)
							{
								if(strHInst == "")					// para permitir que não leamos a altura do instrumento antes da estação:
								{	strHInst = "HH.HHH";						// necessario para solução genérica, para outros itens bastaria colocar
									bControlAlturas = true;}				// o nome do equipamento no file.NET ao lado de IDS_JOB_ATT
								AdicionaEstacao(ref aArquivo, ref strPointNumber, ref strStationDesc, ref strHInst, true);
								bPrintedStation = false;
							}
							else if( b21)
							{
								if(dataType == ReceivingDataType.COORDINATES)
								{		AdicionaCoordenada(ref aArquivo, ref strDesc, ref strCodeName, ref strCode, ref strNorth, ref strEast, ref strHeight);		bGravouColimacao = true;		}
								else if(dataType == ReceivingDataType.SETOUT)
								{		AdicionaLocacao(ref aArquivo, ref strDesc, ref strDeltaN, ref strDeltaE, ref strDeltaCota);				bGravouColimacao = true;      }
								else
								{
									if(b22 && mb22)
									{
										if( Convert.ToDouble(strAngVAm, doubleFormatProvider) != 0)
										{
											AdicionaPV(	ref aArquivo, ref strCodeAngH,	ref strDesc,	ref strCodeName, ref strCode, ref strHSignal,	ref  strAngHAm, ref strAngHRef,	ref strAngVAm,	ref strCodeHI, ref strCodeDist, ref strDist, ref strHorizDist, !(b22 && mb22));
											bGravouColimacao = true;

											if(strCodeAngH == "R") strCodeAngH = "N"; else strCodeAngH = "M";	// bem simples eh?
											AdicionaPV(	ref aArquivo, ref strCodeAngH,	ref strDesc,	ref strCodeName, ref strCode, ref strHSignal,	ref  strAngHAv,	ref	strAngHRef,	ref strAngVAv,	ref strCodeHI, ref strCodeDist, ref strDist, ref strHorizDist, true);
											bGravouColimacao = true;
										}

										b22 = mb22 = false;
									}
									else	
									{
										AdicionaPV(	ref aArquivo, ref strCodeAngH,	ref strDesc,	ref strCodeName, ref strCode, ref strHSignal, ref strAngHAm, ref strAngHRef, ref strAngVAm, ref strCodeHI, ref strCodeDist, ref strDist, ref strHorizDist, !(b22 && mb22));
										bGravouColimacao = true;	
									}
								}

								b21 = false;
							}
							b21 = true;
							// An empty record reaches this point with code 5, sets b21 and skips
							// to the next character, leaving strDesc and strCodeAngH unchanged.
							if(oszBufferLocal.Length == 0)
								continue;
							strDesc = strRest;
							// Code 62 gives "R" and code 97, the rewritten foresight, gives "V";
							// any other value starting with 'A' gives "A", and everything else
							// gives "I".
							if(nCode == 62)
								strCodeAngH = "R";
							else if(nCode == 97)
								strCodeAngH = "V";
							else if(strRest[0] == 'A')
								strCodeAngH = "A";
							else
								strCodeAngH = "I";
							break;

						case GEO_CODE.HS :
							// The signal height is in millimetres, as with the instrument height:
							// "1.5" gives "1500".
							strHSignal = string.Format("{0:0.}", (Convert.ToDouble(strRest, doubleFormatProvider) * 1000));
							break;

						case GEO_CODE.AH :
							// Angles are scaled by 10000 and zero-padded to seven digits:
							// "123.4567" gives "1234567" and "12.5" gives "0125000".
							strAngHAm = string.Format("{0:0000000.}",(Convert.ToDouble(strRest, doubleFormatProvider) * 10000));
							break;

						case GEO_CODE.AH_REF :
							strAngHRef = string.Format("{0:0000000.}",(Convert.ToDouble(strRest, doubleFormatProvider) * 10000));
							break;

						case GEO_CODE.AV :
							strAngVAm = string.Format("{0:0000000.}",(Convert.ToDouble(strRest, doubleFormatProvider) * 10000));
							break;

						case GEO_CODE.AHI :
							strAngHAv = string.Format("{0:0000000.}",(Convert.ToDouble(strRest, doubleFormatProvider) * 10000));
							// Only the combination of b22 and mb22 turns on the two-face output.
							b22 = true;
							break;

						case GEO_CODE.AVI :
							strAngVAv = string.Format("{0:0000000.}",(Convert.ToDouble(strRest, doubleFormatProvider) * 10000));
							mb22 = true;
							break;

						// These codes overwrite the face-one angles and do not set the second-face
						// flags.
						case GEO_CODE.AHIRR :
							strAngHAm = string.Format("{0:0000000.}",(Convert.ToDouble(strRest, doubleFormatProvider) * 10000));
							break;

						case GEO_CODE.AVIRR :
							strAngVAm = string.Format("{0:0000000.}",(Convert.ToDouble(strRest, doubleFormatProvider) * 10000));
							break;

						case GEO_CODE.DISTANCIA :
							// Distances are in millimetres and right-aligned to at least four
							// characters: "3.2" gives "3200" and "0.05" gives "  50".
							strDist = string.Format("{0,4:0.}", (Convert.ToDouble(strRest, doubleFormatProvider) * 1000));
							break;

						case GEO_CODE.DIST_REDUZ :
							strHorizDist = string.Format("{0,4:0.}", (Convert.ToDouble(strRest, doubleFormatProvider) * 1000));
							break;

						// Job records flush pending items like a station; the new job name is used
						// by the next header.
						case GEO_CODE.AREAFILE :
						case GEO_CODE.OBRA :
							if(bReceivedData)
							{
								AdicionaObra(ref aArquivo, jobName, operatorName, date, equip, angUnit);
							}
							else if(bPrintedStation)
							{
								if(strHInst.Length == 0)					// para permitir que não leamos a altura do instrumento antes da estação:
								{	strHInst = "HH.HHH"; 					// necessario para solução genérica, para outros itens bastaria colocar
									bControlAlturas = true; }				// o nome do equipamento no file.NET ao lado de IDS_JOB_ATT
								AdicionaEstacao(ref aArquivo, ref strPointNumber, ref strStationDesc, ref strHInst, true);
								bPrintedStation = false;
							}
							else if(b21)
							{
								if(dataType == ReceivingDataType.COORDINATES)
								{		AdicionaCoordenada(ref aArquivo, ref strDesc, ref strCodeName, ref strCode, ref strNorth, ref strEast, ref strHeight);		bGravouColimacao = true;		}	
								else if(dataType == ReceivingDataType.SETOUT)
								{		AdicionaLocacao(ref aArquivo, ref strDesc, ref strDeltaN, ref strDeltaE, ref strDeltaCota);				bGravouColimacao = true;	}
								else if(dataType == ReceivingDataType.FIELDBOOK)
								{
									if(b22 && mb22)
									{
										if( Convert.ToDouble(strAngVAm, doubleFormatProvider) != 0)
										{
											AdicionaPV(ref aArquivo, ref strCodeAngH, ref strDesc, ref strCodeName, ref strCode, ref strHSignal, ref strAngHAm, ref strAngHRef, ref strAngVAm, ref strCodeHI, ref strCodeDist, ref strDist, ref strHorizDist, !(b22 && mb22));
											bGravouColimacao = true;

											if(strCodeAngH == "R") strCodeAngH = "N"; else strCodeAngH = "M";	// bem simples eh?
											AdicionaPV(ref aArquivo, ref strCodeAngH, ref strDesc, ref strCodeName, ref strCode, ref strHSignal, ref strAngHAv, ref strAngHRef, ref strAngVAv, ref strCodeHI, ref strCodeDist, ref strDist, ref strHorizDist, true);
											bGravouColimacao = true;
										}

										b22 = mb22 = false;
									}
									else	
									{	
										AdicionaPV(	ref aArquivo, ref strCodeAngH, ref strDesc, ref strCodeName, ref strCode, ref strHSignal, ref strAngHAm, ref strAngHRef, ref strAngVAm, ref strCodeHI, ref strCodeDist,  ref strDist, ref strHorizDist, !(b22 && mb22));
										bGravouColimacao = true;	
									}
								}
								b21 = false;
							}
							jobName = strRest;
							break;

						case GEO_CODE.NORTE	:
						case GEO_CODE.NORTE1 :
							// Coordinates are scaled by 10000 with a minimum width of four:
							// "12.34" gives "123400".
							strNorth = string.Format("{0,4:0.}", (Convert.ToDouble(strRest, doubleFormatProvider) * 10000));
							break;
						
						case GEO_CODE.ESTE :
						case GEO_CODE.ESTE1 :
							strEast = string.Format("{0,4:0.}", (Convert.ToDouble(strRest, doubleFormatProvider) * 10000));
							break;

						case GEO_CODE.COTA :
						case GEO_CODE.COTA1 :
							// Heights use a factor of 1000 and a minimum width of three: "0.05"
							// gives " 50".
							strHeight = string.Format("{0,3:0.}", (Convert.ToDouble(strRest, doubleFormatProvider) * 1000));
							break;
						
						case GEO_CODE.DELTANORTE :
							strDeltaN = string.Format("{0,4:0.}", (Convert.ToDouble(strRest, doubleFormatProvider) * 10000));
							break;
						
						case GEO_CODE.DELTAESTE :
							strDeltaE = string.Format("{0,4:0.}", (Convert.ToDouble(strRest, doubleFormatProvider) * 10000));
							break;

						case GEO_CODE.DELTACOTA :
							strDeltaCota = string.Format("{0,3:0.}", (Convert.ToDouble(strRest, doubleFormatProvider) * 1000));
							break;
						
						case GEO_CODE.CODLINHA :
							if(strRest.Trim().Length > 0 && Convert.ToDouble(strRest, doubleFormatProvider) != 0)	
							{	strCode = string.Format("[{0}]", strRest) ;
								int i;
								// Only the first '.' is replaced: "12.3" becomes "[12-3]".
								if( (i = strCode.IndexOf('.')) != -1)
								{
									StringBuilder sbf = new StringBuilder(strCode);
									sbf[i] = '-';
									strCode = sbf.ToString();
									}
								}  
							break;
					} // case
					// The record is consumed; every path that reaches the end of the switch clears
					// the collected text.
					oszBufferLocal = "";  // dados lidos
				}
				else if(_ch != '\n')
					oszBufferLocal += _ch;
			}

			// The original input is dropped here; on failure ma_oszBuffer stays empty.
			ma_oszBuffer = new System.Text.StringBuilder();
			// grava o buffer de dados a serem traduzidos
			if( bGravouColimacao )
			{
				// Lines are concatenated with no separator added between them.
				for(int i = 0; i < aArquivo.Count; i++)
				{
					string szBuf = aArquivo[i];
					ma_oszBuffer.Append(szBuf);
				}
			}
			else
			{
				// The wait cursor is reset before the warning is shown; the message depends on
				// whether measurements or coordinates were expected.
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
				if(dataType == ReceivingDataType.FIELDBOOK)
					CPUserMessage.Show(CommunicationStringTable.IDS_NAO_MEDICOES,MessageType.Warning);
				else
					CPUserMessage.Show(CommunicationStringTable.IDS_NAO_COORDENADAS,MessageType.Warning);
				return false;
			}
		
			// FormataDadosPsion works further on the lines just placed in ma_oszBuffer.
			FormataDadosPsion();

			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			return true;
		}
		
		/// <summary>
		/// Returns 1 unconditionally; callers treat 0 as a failure to load the code table.
		/// </summary>
		private int LeArquivoCodigos()
		{
			return 1; // OK
		}
		
		// Esta funcao vai procurar por VISADA GEODIMETRO no buffer de dados
		private void VerificaGeodimetroVantes()
		{	
			// Lines with code 2 or 62 carry a point name, and code 5 lines with the same value are
			// turned into code 97 below.
			const String strLineNumber = "2=";
			const String strOldLineNumber = "62=";

			int nLenBuf = oszGeoBuffer.Length;

			int nBuscaInicio = 0;
			int _n = 0;

			// inicializa o vetor..
			ma_anCode.Clear();
			do 
			{
				_n = -1;

				int _i = oszGeoBuffer.IndexOf(strOldLineNumber, nBuscaInicio);
				int _i2 = oszGeoBuffer.IndexOf(strLineNumber, nBuscaInicio);

				// The earlier match wins; a "2=" one character after "62=" is only the tail of
				// that "62=", so the 62 match is used.
				if (_i != -1  &&  _i2 != -1)
				{
					if (_i2 == (_i+1))
					{
						_i2 = -1;
						_n = _i;
					}
					else if (_i < _i2)
						_n = _i;
					else 
						_n = _i2;
				}
				else if (_i  != -1)
					_n = _i;
				else if (_i2 != -1)
				  	_n = _i2;

				if (_n != -1)
				{ 
					char _c = '\n';
					// A match counts only at the start of the buffer or right after CR or LF, so
					// text such as "12=" is ignored.
					if (_n > 0)
						_c = oszGeoBuffer[_n - 1];
					if( (_c == '\n') || (_c == '\r') )
					{
						string strNameVisada = "";
						bool bAchouNomeCode = false;
						for (int i = _n; i < nLenBuf; i++)
						{
							char _ch = oszGeoBuffer[i];
							//le até o final da linha
							if (_ch == '\r') break;
							if (_ch == '\n') continue;
						
							if (!bAchouNomeCode)
							{
								// estamos procurando o nome do codigo
								if ((_ch == '='))
									bAchouNomeCode = true;
							}
							else
							{
								strNameVisada += _ch;
							}
						}
						// The value is everything after the first '=' up to the next '\r'; an
						// empty value is not searched for.
						if(strNameVisada.Length > 0)
							ProcuraVisadaGeodimetro(strNameVisada, _n + 1);
					}
				}

				// Searching resumes two characters past the match; the loop ends when neither code
				// is found.
				nBuscaInicio = _n + 2;
			} while (_n != -1);
			
			// set up..
			ma_anCode.Sort();	
			
			// Positions are sorted and edited from the highest down, because each edit lengthens
			// the buffer and would shift any later index.
			for (int i = ma_anCode.Count-1; i >= 0 ; i--) 
			{
				int nPos = ma_anCode[i];
				char _ch;
				int j = 0;
				// retira o codigo antigo
				do
				{
					// Removes the code digits: "5=" loses one character and "05=" loses two; then
					// "97" is inserted, giving "97=".
					oszGeoBuffer = oszGeoBuffer.Remove(nPos, 1);
					_ch = oszGeoBuffer[nPos];
					j++;
				}
				while( (_ch >= '0' && _ch <= '9') && (j <= 1) );

				// substitui pelo novo
				oszGeoBuffer = oszGeoBuffer.Insert(nPos, "97");
			}
		}
		
		// Esta funcao vai procurar por VISADA GEODIMETRO no buffer de dados
		private void ProcuraVisadaGeodimetro(string oszNome, int nPosPular)
		{
			// Finds each line whose value equals oszNome and whose code is 5, and adds that line's
			// start index to ma_anCode once.
			const String strLineNumber = "=";
			string strVisada = strLineNumber + oszNome;
			int nBuscaInicio = 0;
			int _n = 0;

			do 
			{
				// Procura a string "=NOME"
				_n = oszGeoBuffer.IndexOf(strVisada, nBuscaInicio);

				// desconsidera a visada anterior e localiza o codigo para substituicao
				if (_n != -1 && _n != nPosPular  &&  _n >= 2)
				{
					int nBusca = _n;
					string strVis = strVisada;	// "=nome"
					char _ch = oszGeoBuffer[nBusca];	// começa com "="
					while ( (_ch != 0) && (_ch != '\n') && (_ch != '\r') )
					{
						// Only characters after the name are appended, so strVis equals strVisada
						// only when nothing follows the name on that line.
						if (nBusca-_n > oszNome.Length) strVis += _ch;
						nBusca++;
						_ch = oszGeoBuffer[nBusca];
					}
					// verifica se são realmente iguais ("=nome" = strVisada)
					if (String.Compare(strVis,strVisada, true) == 0)
					{
						// continua a busca recuando para trás..
						nBusca = _n;
						_ch = oszGeoBuffer[nBusca];
						while ( (_ch != 0) && (_ch != '\n') && (_ch != '\r') )
						{
							nBusca--;
							_ch = oszGeoBuffer[nBusca];
						}
						// nBusca now points at the first character of the line, so the text up to
						// '=' is the record code.
						nBusca++;
						// retira o pedaco..faz a string do codigo da visada
						string strTempCode = oszGeoBuffer.Substring(nBusca, (_n-nBusca));	// ....\r911=visada
						// transforma para int
						int j = Convert.ToInt32(strTempCode);
						// Only code 5 lines are collected; the check above keeps a position from
						// being added twice.
						if (j == 5)
						{
							// não cola na lista, eh normal..
							bool achou = false;
							for (int i = 0; i < ma_anCode.Count; i++)
							{
								if (ma_anCode[i] == nBusca) 
								{
									achou = true;
									break;
								}
							}
							if (!achou)
								ma_anCode.Add(nBusca);
						}
					}
				}
				// Searching resumes one character after the match until IndexOf finds nothing.
				nBuscaInicio = _n+1;
			} while (_n != -1);
		}
		
		/// <summary>
		/// Searches from the last line back and fills the first line that holds the
		/// placeholder. It returns false when no such line exists.
		/// </summary>
		private bool SubstituiAltura(ref List<string> aArquivo, string oszHI)
		{
			//nova versao: inverte para trabalhar a ordem: aArquivo[nCount-1] na geodimeter

			for(int _i = aArquivo.Count - 1; _i >= 0; _i--)
			{
				// Replace swaps every placeholder on the line; the second test fails only when
				// oszHI itself contains the placeholder.
				string strLine = aArquivo[_i];
				string strSubstLinha = strLine.Replace("HH.HHH", oszHI);

				if(strLine.IndexOf("HH.HHH") != -1 && strSubstLinha.IndexOf("HH.HHH") == -1)
				{
					aArquivo[_i] = strSubstLinha;
					return true;
				}
			}

			return false; 
		}
		
		/// <summary>
		/// Only jobName, operatorName, date and equipSerial are assigned; the other ref parameters
		/// keep the caller's values.
		/// </summary>
		private void GetGeodimeterJobData(ref string jobName, ref string operatorName, ref System.DateTime date, ref TortaTix.Surveying.EquipmentType equipmentType, ref string equipSerial, ref string tachSerial, ref SysaNix.AngularUnit angleUnit)
		{
			StreamReader reader = null;
			try
			{
				// When no file can be opened, every ref parameter is left unchanged.
				if ((reader = OpenFileForJobData()) == null)
					return;

				string sBuffer = "";
				int nCarat = 0;
				while ((sBuffer = reader.ReadLine()) != null)
				{
					// Each line is expected as "code=value"; a line without '=' makes sTokens[1]
					// throw, which the catch handles.
					string[] sTokens = sBuffer.Split('=');
					GEO_CODE geoCode = (GEO_CODE)(Convert.ToInt32(sTokens[0]));
					if (geoCode == GEO_CODE.OBRA)
					{
						jobName = sTokens[1];
						nCarat++;
					}
					else if (geoCode == GEO_CODE.OPERADOR)
					{
						operatorName = sTokens[1];
						nCarat++;
					}
					else if (geoCode == GEO_CODE.DATA)
					{
						nCarat++;
						string sData = "";
						// Without a dot, characters 0-1, 3-4 and 8-9 give day, month and year:
						// "25-12-2003" gives 25-12-03. With a dot, characters 7-8, 5-6 and 2-3 are
						// used: "2003.1225" gives 25-12-03.
						if (sTokens[1].IndexOf('.') == -1)
						{
							sData = "";
							sData += sTokens[1][0];
							sData += sTokens[1][1];
							sData += "-";
							sData += sTokens[1][3];
							sData += sTokens[1][4];
							sData += "-";
							sData += sTokens[1][8];
							sData += sTokens[1][9];
						}
						else
						{
							sData = "";
							sData += sTokens[1][7];
							sData += sTokens[1][8];
							sData += "-";
							sData += sTokens[1][5];
							sData += sTokens[1][6];
							sData += "-";
							sData += sTokens[1][2];
							sData += sTokens[1][3];
						}
						string[] dd_mm_yy = sData.Split('-');
						int nDD = Convert.ToInt32(dd_mm_yy[0]);
						int nMM = Convert.ToInt32(dd_mm_yy[1]);
						int nYY = Convert.ToInt32(dd_mm_yy[2]);
						// A two-digit year below 80 is taken as 20xx and any other as 19xx: "03"
						// gives 2003 and "95" gives 1995.
						if (nYY < 80)
							nYY += 2000;
						else
							nYY += 1900;
						date = new System.DateTime(nYY, nMM, nDD, 0, 0, 0);
					}
					else if (geoCode == GEO_CODE.EQUIPAMENTO)
					{
						equipSerial = sTokens[1];
						nCarat++;
					}
					// Reading stops after four matching lines, and a repeated code also counts
					// toward the four.
					if (nCarat >= 4)
						break;
				}
			}
			catch (System.Exception ex)
			{
				// On any exception the message goes to the console, and values already read stay
				// in the ref parameters.
				System.Console.WriteLine(string.Format(
					"{0} in GetGeodimeterJobData", ex.Message));
				reader.Close();
				return;
			}

			reader.Close();
		}
		
		// converte para os textos adequados para cada caixinha do psion
		private bool FormataDadosGSI()
		{
			// FIELDBOOK data goes to the measurement formatter, and every other data type goes to
			// the coordinate formatter.
			if (dataType == ReceivingDataType.FIELDBOOK)
				return FormataMedicaoGSI16();
			else
				return FormataCoordenadasGSI();
		}
	}
}
