/*
 * Finds, loads and reshapes the text files that survey data collectors produce, working through
 * the shared StringBuilder ma_oszBuffer. GetDataFileExtension turns selectedModel and dataType
 * into a list of wildcard patterns joined by '|', and GetDataFileNames expands that list into file
 * names from the survey folder. FileToBuffer reads currentDataFileName from that folder into
 * ma_oszBuffer, or hands a fixed set of models to Tested_FileToBuffer; PEN and TGLINK lines go to
 * ma_aoszLinha instead. TrataArquivoC21M21 and ConverteFormatoDTM3000 then rewrite ma_oszBuffer in
 * place, so they only have text to work on after a loader has filled it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Bentley.MicroStation;
using Bentley.MicroStation.WinForms;
using SysaNix;
using TortaTix.General;

using Bentley.topoGRAPH.Dialogs.DlgBasic;
using IOS = System.IO;


namespace Bentley.topoGRAPH.Dialogs.Surveying.Communication {
	/// <summary>
	/// Dlg that generates a file to COR file
	/// </summary>
	public partial class DlgCommunicationWizard : DlgParent {

        /// <summary>
        /// Convert DTM3000 native format for Unitop format during reduction process
        /// DTM3000: XXXXd,YYYYd,ZZZZd,Nomeé,WWd,AAAA
        /// </summary>
		private bool ConverteFormatoDTM3000(){
		    // Converted lines collect here and replace ma_oszBuffer only at the end, because the
		    // loop below consumes the source buffer as it reads it.
		    StringBuilder bufferDestino = new StringBuilder();

			// Each pass removes one line from the front of ma_oszBuffer, so the loop ends when at
			// most one character is left; that single leftover character is dropped when the
			// buffer is replaced.
			while( ma_oszBuffer.Length > 1 )
            {
				// 4321-1003-test1,2.0719,0.5323,0.4873,2E,0.1081
				string oszLinha=PegaLinhaBuffer();
			    // PegaLinhaBuffer leaves CR LF on the line, so those two characters stay at the
			    // end of the last field. Split keeps empty fields, so field positions hold even
			    // when a value is missing.
			    List<String> aoszLinha = ParseLinhaBuffer(oszLinha, ',');
				string oszCodigo = aoszLinha[0]; //linha[0] primeiro caractere indica tipo de linha 1 2 3 so trabalham com 1

				// Only lines whose first field starts with '1' are converted; every other line is
				// read and dropped. The first field must be non-empty, and a '1' line needs at
				// least three fields with non-empty second and third ones, or the indexing throws.
				if(oszCodigo[0]=='1') {
					string oszTipo = aoszLinha[1];
					char chTipoMedida = 'D';
					char chTipoUnidade = 'M';
					double dFator = 1;
					// separa tipo de equipamento, no caso é 2 números pode ser 2L 2M ou 2F
				    String oszTipoEquip = aoszLinha[2];
				    // The first character of the third field picks the length factor: 'F' gives
				    // 0.3048006096012192, 'N' gives CPConstants.METERSFORFEET, and any other
				    // letter keeps 1. It is applied only to the instrument height in the
				    // field-book branch.
				    chTipoUnidade = oszTipoEquip[0];
				    if( 'F' == chTipoUnidade ) {
				        dFator=0.3048006096012192;
				    } else if( 'N' == chTipoUnidade ) {
				        dFator=CPConstants.METERSFORFEET;
				    }

				    // le 3º caractere que é o tipo de medida D=distancia R=DR
				    chTipoMedida = oszTipoEquip[1];
                    // Field-book downloads map to FIELDBOOK output, and every other dataType,
                    // SETOUT included, is written as COORDINATES.
                    DlgCommunicationWizard.FormattingDataType destinoTipoMedida = dataType == ReceivingDataType.FIELDBOOK ? FormattingDataType.FIELDBOOK : FormattingDataType.COORDINATES ;

					if( FormattingDataType.FIELDBOOK == destinoTipoMedida ) {
						// In field-book mode, only lines whose second field starts with '0'
						// produce output; the rest are skipped.
						if(oszTipo[0] == '0') 	{ //estacao somente

							string oszEstacao="";
							string oszPonto="";
							string oszAbert="";
							string oszAltInst="";
							string oszAltRef="";
							string oszAzim="";
							string oszZenit="";
							// The distance is never read from the line, so every output record
							// carries this fixed 0.000.
							string oszComp="0.000";

							// Fields 3 to 7 are mapped by position. Fields past index 7 are read
							// but ignored, and a short line leaves the missing values as empty
							// strings.
							for(int i = 3; i < aoszLinha.Count ; i++){ 
                                //le estação
								string field = aoszLinha[i];
								if(i == 3)
                                {
								    List<String> linhaDividida = new List<string>();
                                    // The station field is split on '-'. 'A-B-C' gives station A,
                                    // point B and C for oszAbert; 'A-B' sets oszAbert to 'Not
                                    // read'; a lone 'A' gives point '99' and an empty oszAbert.
                                    linhaDividida = ParseLinhaBuffer(field, '-');
								    int tam = linhaDividida.Count;
                                    oszEstacao = linhaDividida[0];

								    if( tam > 1 )
                                    {
                                        oszPonto = linhaDividida[1];
								        if( tam > 2 ) {
								            oszAbert = linhaDividida[2];
								        } else {
								            oszAbert = "Not read";
								        }
								    }else {
								        oszPonto="99";
								    }

								} else if(i==4) // le altura do intrumento
                                {
									field = field.Replace(",",".");
                					// The height is parsed with the invariant culture, scaled by
                					// the unit factor and printed with at most three decimals,
                					// using the current culture's decimal mark. For example, 1.5
                					// in an 'F' file gives 0.4572009144, which prints as 0.457.
                					oszAltInst = string.Format("{0:0.###}", Convert.ToDouble(field, System.Globalization.CultureInfo.InvariantCulture) * dFator);
								} else if(i==5) {
                                    //le H Azimute
                                    oszAzim = field.Replace(",", ".");
									// With measure type 'N', the raw value is divided by 16 before
									// going to CPAngle.GradeToRadian, so a reading of 1600 becomes
									// 100. The angle is then written with CPAngle's "d" format and
									// any comma is turned into a dot. Other measure types copy the
									// text unchanged.
									if( chTipoMedida == 'N' ) {
											double dblCalculo = Convert.ToDouble(oszAzim, System.Globalization.CultureInfo.InvariantCulture);
											double azimRad = CPAngle.GradeToRadian( dblCalculo/16);
											CPAngle azim = new CPAngle(azimRad);
											oszAzim = azim.ToString("d");
											oszAzim = oszAzim.Replace(',','.');
									}
								} else if(i==6) { //le V Zenith
									oszZenit = field.Replace(',','.');
									// Same conversion as for the azimuth, applied to the zenith
									// reading.
									if(chTipoMedida=='N') {
										double dblCalculo = Convert.ToDouble(oszZenit, System.Globalization.CultureInfo.InvariantCulture);
										double azimRad = CPAngle.GradeToRadian( dblCalculo/16);
										CPAngle azim = new CPAngle(azimRad);
										oszZenit = azim.ToString("d");
										oszZenit = oszZenit.Replace(',','.');
									}
								} else if(i==7) { // le altura do alvo
									// The target height is copied as text, with no unit factor and
									// no formatting.
									oszAltRef = field;
								}
							}

							String destinatario = "";
							// The values are joined with no separator, in this order: station,
							// oszAbert, point, an empty field, distance, target height, azimuth,
							// zenith, instrument height, then CR LF. This output order differs
							// from the input order.
							String bufferSaidaString = string.Format(
                                "{0}{1}{2}{3}{4}{5}{6}{7}{8}{9}{10}" ,
                                oszEstacao , oszAbert , oszPonto , destinatario , oszComp , oszAltRef , oszAzim , oszZenit , oszAltInst , '\r' , '\n' );

							bufferDestino.Append(bufferSaidaString);
						}
					} else {

						// Coordinate mode is the opposite of field-book mode: only lines whose
						// second field does not start with '0' are converted.
						if(oszTipo[0] != '0') {

							string  oszEstac="", oszInstrHt="", oszRefH="", oszTargetHt="";
							// Resetting the factor means coordinate values keep the units found in
							// the file, whatever unit letter the line carries.
							dFator = 1;


							for(int i = 3; i < aoszLinha.Count; i++) {
								string field = aoszLinha[i];
								field = field.Replace(",",".");

								if(i==3) {
									oszEstac = field;
								} else {
									double valueNum = Convert.ToDouble(field) * dFator;

									if(i==4) {
									    oszInstrHt = string.Format("{0:0.###}", valueNum);
									} else if(i==5) {
									    oszRefH = string.Format("{0:0.###}", valueNum);
									} else if(i==6) { 
                                        oszTargetHt = string.Format("{0:0.###}", valueNum);
									}
								}
							}

							string  oszLat="";

							String destinatario = "";
							// The output is the station, two empty fields, then the values from
							// fields 5, 4 and 6 in that order, then CR LF, again with no
							// separator.
							String bufferSaidaString = string.Format(
                                "{0}{1}{2}{3}{4}{5}{6}{7}" ,
                                oszEstac , destinatario , oszLat , oszRefH , oszInstrHt , oszTargetHt , '\r' , '\n');
							bufferDestino.Append( bufferSaidaString );
						}
					}
				}
			}

			// Swapping in the new builder is what hands the converted text to later steps. The
			// method has no failure path and returns true.
			ma_oszBuffer=bufferDestino;
			return true;
		}

        /// <summary>
        /// remove a próxima linha contida em m_szBuffer para oszLinha
        /// </summary>
		private string PegaLinhaBuffer() {
		    // Characters are copied one by one up to and including the first LF. The result and
		    // ma_oszBuffer share indices until the break, so result[i] is the character just
		    // copied.
		    StringBuilder result = new StringBuilder();
			int i;
			int iTam = ma_oszBuffer.Length;
			bool bEndLineFound = false;

			for(i=0; i < iTam; i++) {
				result.Append(ma_oszBuffer[i]);
				if(result[i]=='\n') {
					bEndLineFound = true;
					break;
				}
			}
			if( bEndLineFound ) {
				// When the LF is found without a CR before it, a CR is inserted before the LF, so
				// "ab\n" gives "ab\r\n". A line that is just "\n" (i == 0) is left as it is.
				if (i > 0 && result[i - 1] != '\r') {
					result.Insert(i, '\r');
				}
			} else {
				// With no LF, the whole remaining buffer becomes the line and CR LF is added, so
				// an empty buffer yields just CR LF.
				result.Append('\r');
				result.Append('\n');
			}
			// This removes the line from the source: i + 1 characters when an LF ended it, or all
			// iTam characters when none did, since i equals iTam after a full loop. For "ab\nc" it
			// removes 3 characters and leaves "c".
			ma_oszBuffer.Remove(0, Math.Min(i + 1, iTam));
			return result.ToString();
		}

        /// <summary>
        /// Quebra em um vetor os pedaços que possuém o caractere ch indicado na string oszLinha 
        /// </summary>
        private List<String> ParseLinhaBuffer(String oszLinha , Char ch ) {
		    // Split keeps empty entries, so "a,,b" gives three items and an empty string gives one
		    // empty item.
		    String[] arrayResult = oszLinha.Split(new char[]{ch});
		    List<string> result = new List<string>(arrayResult);
		    return result;
        }

        /// <summary>
        /// Trata arquivos do tipo construção do Brasil C21 e M21
        /// No primeiro caso o arquivo recebe lixo extra no começo e restos de informação no final
        /// No segundo caso recebe um lixo no começo
        /// </summary>
        private bool TrataArquivoC21M21() {
            WriteReceiveMessage(labelReceptionMessage, CommunicationStringTable.String14);

			// Control characters 0x02 and 0x04 are stripped everywhere, as is oszCRLF, so the text
			// becomes one run that is cut only at the 0x03 markers.
			string STX = string.Format("{0}" , (char)0x02);
			string EOT = string.Format("{0}" , (char)0x04);
			string oszOriginal = ma_oszBuffer.ToString();
			ma_oszBuffer = new StringBuilder();

			oszOriginal = oszOriginal.Replace(STX, "" );
			oszOriginal = oszOriginal.Replace(EOT, "" );
			oszOriginal = oszOriginal.Replace(oszCRLF, "" );

			// Each 0x03 found after index 4 closes a chunk: the text before it, cut to its first
			// 128 characters, is kept and removed from the source. For ABCDEF, 0x03, GH, the chunk
			// ABCDEF is kept and GH, with no 0x03 after it, is dropped. A 0x03 at index 0 to 4
			// ends the scan, and everything from there on is lost.
			int intETX = oszOriginal.IndexOf('\u0003', 0);
			while (intETX > -1 && intETX > 4) {
				oszOriginal = oszOriginal.Remove(intETX, 1);
				string substr = oszOriginal.Substring(0, intETX);
				ma_oszBuffer.Append(substr.Substring(0, Math.Min(128, substr.Length)));
				// The marker was removed first, so cutting intETX characters leaves the source
				// starting just after it.
				oszOriginal = oszOriginal.Remove(0, intETX);
				intETX = oszOriginal.IndexOf('\u0003', 0);
            }

			string oszNomomento = ma_oszBuffer.ToString();
			ma_oszBuffer = new StringBuilder();

			// An empty result (no ETX past index 4) leaves the buffer empty and returns false.
			if (oszNomomento.Length == 0)
				return false;
			// ch always holds the previous character, so each character is written one step late
			// and a line break can be placed in front of it.
			char ch = oszNomomento[0];
            int iStrLen = oszNomomento.Length;
            for (int i = 1; i < iStrLen; i++) {
				char ch2 = oszNomomento[i];

				// When a '+' or an apostrophe follows a '_' at index 2 or later, oszCRLF is
				// written before the '_', so each record starts with "_+" or "_'". For "xyz_+ab"
				// the output is "xyz", a break, then "_+ab".
				if(i > 2){
					if(ch2 == '+' || ch2 == '\'') {
						if(ch == '_')
							ma_oszBuffer.Append(oszCRLF);
					}
				}
				ma_oszBuffer.Append(ch);
				ch = ch2;
			}

			// The last character is still pending in ch after the loop, so it is written here,
			// followed by a closing oszCRLF.
			ma_oszBuffer.Append(ch);
			ma_oszBuffer.Append(oszCRLF);
			return true;
		}

        /// <summary>
        /// Retorna o tipo de extensão apropriado para o arquivo sendo baixado
        /// </summary>
        string GetDataFileExtension() {
            // This stays empty when no branch below matches, so an unlisted model in FIELDBOOK or
            // COORDINATES mode gets no base pattern.
            string oszExtension = "";

            // Branches are tested top to bottom and the first match sets the pattern, so a model
            // named in two branches gets the earlier one, and moving a model into an earlier
            // branch changes its pattern.
            if (dataType == ReceivingDataType.FIELDBOOK) {

                if (selectedModel == DataColectorModel.FC100) {
                    oszExtension = "*.MED";
                } else if (selectedModel == DataColectorModel.GTS210 ||
                    selectedModel == DataColectorModel.GTS310 ||
                    selectedModel == DataColectorModel.GTS220 ||
                    selectedModel == DataColectorModel.NTS325 ||
                    selectedModel == DataColectorModel.NTS355R ||
                    selectedModel == DataColectorModel.NTS300R ||
                    selectedModel == DataColectorModel.CTS3000 ||
                    selectedModel == DataColectorModel.KOLIDA405R ||
                    selectedModel == DataColectorModel.GEODETIC_G2 ) {
                    oszExtension = "*.M21";
                } else if (selectedModel == DataColectorModel.FC100 ||
                    selectedModel == DataColectorModel.GPT1000i || 
                    selectedModel == DataColectorModel.TOPSURVRAW || 
                    selectedModel == DataColectorModel.TOPCON_ES_SERIES ) {
                    oszExtension = "*.RAW";
                } else if (selectedModel == DataColectorModel.FC100A || 
                    selectedModel == DataColectorModel.GPT1000iA || 
                    selectedModel == DataColectorModel.TOPSURVGTS6 ) {
                    oszExtension = "*.GTS6";
                } else if (selectedModel == DataColectorModel.TOPSURVGTS7 || 
                    selectedModel == DataColectorModel.TOPCON_OS_SERIES_TOPSURV ) {
                    oszExtension = "*.GTS7";
                } else if (selectedModel == DataColectorModel.GTS700) {
                    oszExtension = "*.MSC";
                } else if (selectedModel == DataColectorModel.LEICA ||
                    selectedModel == DataColectorModel.GD5) {
                    oszExtension = "*.DAT";
                } else if (selectedModel == DataColectorModel.S600 ||
                    selectedModel == DataColectorModel.S500 ||
                    selectedModel == DataColectorModel.C100) {
                    oszExtension = "*.GEO";
                } else if (selectedModel == DataColectorModel.DTM330 ||
                    selectedModel == DataColectorModel.DTM510 ||
                    selectedModel == DataColectorModel.DTM302 ||
                    selectedModel == DataColectorModel.DTM362) {
                    oszExtension = "*.MNK";
                } else if (selectedModel == DataColectorModel.COLET48 ||
                    selectedModel == DataColectorModel.DR48 ||
                    selectedModel == DataColectorModel.DTM300 ||
                    selectedModel == DataColectorModel.DTM310 ||
                    selectedModel == DataColectorModel.DTM330 ||
                    selectedModel == DataColectorModel.DTM400 ||
                    selectedModel == DataColectorModel.DTM500 ||
                    selectedModel == DataColectorModel.DTM510 ||
                    selectedModel == DataColectorModel.DTM700 ||
                    selectedModel == DataColectorModel.DTM800) {
                    oszExtension = "*.MNI";
                } else if (selectedModel == DataColectorModel.SOKKIA ||
                    selectedModel == DataColectorModel.KOLIDA445 ||
                    selectedModel == DataColectorModel.TOPCON_OS_SERIES_SOKKIA ||
                    selectedModel == DataColectorModel.TOPCON_ES_SERIES_SOKKIA) {
                    oszExtension = "*.SDR";
                } else if (selectedModel == DataColectorModel.GTS600 ||
                    selectedModel == DataColectorModel.SOUTH_NTS352R) {
                    oszExtension = "*.M60";
                } else if (selectedModel == DataColectorModel.T3305DR) {
                    oszExtension = "*.CZJ";
                } else if (selectedModel == DataColectorModel.TGLINK) {
                    oszExtension = "*.ASC";
                } else if (selectedModel == DataColectorModel._3TA5 ||
                    selectedModel == DataColectorModel.CST205 ||
                    selectedModel == DataColectorModel.MTS802R ||
                    selectedModel == DataColectorModel.RUIDE_RTS_825R ||
                    selectedModel == DataColectorModel.GEODETIC_GT2 ||
                    selectedModel == DataColectorModel.GEODETIC_GW2) { 
                    oszExtension = "*.TXT";
                } else if (selectedModel == DataColectorModel.R400 ||
                    selectedModel == DataColectorModel.R300 ||
                    selectedModel == DataColectorModel.R100 ||
                    selectedModel == DataColectorModel.PCS300) {
                    oszExtension = "*.AUX";
                } else if (selectedModel == DataColectorModel.FOIF ||
                    selectedModel == DataColectorModel.FOIF650 ||
                    selectedModel == DataColectorModel.FOIF670680) {
                    oszExtension = "*.FOIF";
                } else if (selectedModel == DataColectorModel.PEN) {
                    oszExtension = "*.PEN";
                } else if (selectedModel == DataColectorModel.FOIF6805) {
                    oszExtension = "*.RTS";
                } else if (selectedModel == DataColectorModel.SANDING_755R) {
                    oszExtension = "*.GSI16";
                } else if (selectedModel == DataColectorModel.RUIDE_RTS_825R) {
                    oszExtension = "*.RUIDE";
                } else if (selectedModel == DataColectorModel.ALCANCE_ATS602R) {
                    // A value may already hold several patterns joined by '|', which
                    // GetDataFileNames splits.
                    oszExtension = "*.ALCTXT|*.Mea";
                }
            } else if (dataType == ReceivingDataType.COORDINATES) {

                if (selectedModel == DataColectorModel.FC100) {
                    oszExtension = "*.COR";
                } else if (selectedModel == DataColectorModel.GTS210 ||
                    selectedModel == DataColectorModel.GTS310 ||
                    selectedModel == DataColectorModel.GTS220 ||
                    selectedModel == DataColectorModel.NTS325 ||
                    selectedModel == DataColectorModel.NTS355R ||
                    selectedModel == DataColectorModel.NTS300R ||
                    selectedModel == DataColectorModel.CTS3000 ||
                    selectedModel == DataColectorModel.KOLIDA405R ||
                    selectedModel == DataColectorModel.GEODETIC_G2 ) {
                    oszExtension = "*.C21";
                } else if (selectedModel == DataColectorModel.FC100 ||
                    selectedModel == DataColectorModel.GPT1000i ||
                    selectedModel == DataColectorModel.TOPSURVRAW ||
                    selectedModel == DataColectorModel.TOPCON_ES_SERIES ) {
                    oszExtension = "*.RAW";
                } else if (selectedModel == DataColectorModel.FC100A ||
                    selectedModel == DataColectorModel.GPT1000iA ||
                    selectedModel == DataColectorModel.TOPSURVGTS6 ) {
                    oszExtension = "*.GTS6";
                } else if (selectedModel == DataColectorModel.TOPSURVGTS7 ||
                    selectedModel == DataColectorModel.TOPCON_OS_SERIES_TOPSURV) {
                    oszExtension = "*.GTS7";
                } else if (selectedModel == DataColectorModel.GTS700) {
                    oszExtension = "*.MSC";
                } else if (selectedModel == DataColectorModel.LEICA ||
                    selectedModel == DataColectorModel.GD5) {
                    oszExtension = "*.DAT";
                } else if (selectedModel == DataColectorModel.GEODIMETRO) {
                    oszExtension = "*.GEO";
                } else if (selectedModel == DataColectorModel.DTM330 ||
                    selectedModel == DataColectorModel.DTM510 ||
                    selectedModel == DataColectorModel.DTM302 ||
                    selectedModel == DataColectorModel.DTM362) {
                    oszExtension = "*.CNK";
                } else if (selectedModel == DataColectorModel.COLET48 ||
                    selectedModel == DataColectorModel.DR48 ||
                    selectedModel == DataColectorModel.DTM300 ||
                    selectedModel == DataColectorModel.DTM310 ||
                    selectedModel == DataColectorModel.DTM330 ||
                    selectedModel == DataColectorModel.DTM400 ||
                    selectedModel == DataColectorModel.DTM500 ||
                    selectedModel == DataColectorModel.DTM510 ||
                    selectedModel == DataColectorModel.DTM700 ||
                    selectedModel == DataColectorModel.DTM800) {
                    oszExtension = "*.CNI";
                } else if (selectedModel == DataColectorModel.SOKKIA ||
                    selectedModel == DataColectorModel.KOLIDA445 ||
                    selectedModel == DataColectorModel.TOPCON_OS_SERIES_SOKKIA ||
                    selectedModel == DataColectorModel.TOPCON_ES_SERIES_SOKKIA) {
                    oszExtension = "*.SDR";
                } else if (selectedModel == DataColectorModel.GTS600 ||
                    selectedModel == DataColectorModel.SOUTH_NTS352R) {
                    oszExtension = "*.C60";
                } else if (selectedModel == DataColectorModel.T3305DR) {
                    oszExtension = "*.CZJ";
                } else if (selectedModel == DataColectorModel.TGLINK) {
                    oszExtension = "*.ASC";
                } else if (selectedModel == DataColectorModel._3TA5 ||
                    selectedModel == DataColectorModel.CST205 ||
                    selectedModel == DataColectorModel.MTS802R ||            
					selectedModel == DataColectorModel.RUIDE_RTS_825R ||
                    selectedModel == DataColectorModel.GEODETIC_GT2 ||
                    selectedModel == DataColectorModel.GEODETIC_GW2 ) {
                    oszExtension = "*.TXT";
                } else if (selectedModel == DataColectorModel.R400 ||
                    selectedModel == DataColectorModel.R300 ||
                    selectedModel == DataColectorModel.R100 ||
                    selectedModel == DataColectorModel.PCS300) {
                    oszExtension = "*.CSV";
                } else if (selectedModel == DataColectorModel.FOIF ||
                    selectedModel == DataColectorModel.FOIF650 ||
                    selectedModel == DataColectorModel.FOIF670680) {
                    oszExtension = "*.FOIF";
                } else if (selectedModel == DataColectorModel.FOIF6805) {
                    oszExtension = "*.RTS";
                } else if (selectedModel == DataColectorModel.SANDING_755R) {
                    oszExtension = "*.GSI16";
                } else if (selectedModel == DataColectorModel.RUIDE_RTS_825R) {
                    oszExtension = "*.RUIDE";
                } else if (selectedModel == DataColectorModel.ALCANCE_ATS602R) {
                    oszExtension = "*.ALCTXT|*.Coo";
                }
            } else if (dataType == ReceivingDataType.SETOUT) {
                // Setout files use *.GEO whatever the model.
                oszExtension = "*.GEO";
            }

            // Extra patterns are appended after the base one. GTS700 gains *.TSC in every mode. In
            // coordinate mode, the listed models gain their field-book pattern, so GTS210 gives
            // "*.C21|*.M21" and GTS600 gives "*.C60|*.M60".
            if (selectedModel == DataColectorModel.GTS700) {
                oszExtension += "|*.TSC";
            } else if (dataType == ReceivingDataType.COORDINATES) {
                if (selectedModel == DataColectorModel.GTS210 ||
                    selectedModel == DataColectorModel.GTS310 ||
                    selectedModel == DataColectorModel.GTS600 ||
                    selectedModel == DataColectorModel.GTS220 ||
                    selectedModel == DataColectorModel.NTS325 ||
                    selectedModel == DataColectorModel.NTS355R ||
                    selectedModel == DataColectorModel.NTS300R ||
                    selectedModel == DataColectorModel.CTS3000 ||
                    selectedModel == DataColectorModel.KOLIDA405R ||
                    selectedModel == DataColectorModel.SOUTH_NTS352R ||
                    selectedModel == DataColectorModel.GEODETIC_G2) {
					if (selectedModel == DataColectorModel.GTS600) {
                        oszExtension += "|*.M60";
                    } else {
                        oszExtension += "|*.M21";
                    }
                }
            } else if (selectedModel == DataColectorModel.GD5 ||
                selectedModel == DataColectorModel.RUIDE_RTS_825R ||
                selectedModel == DataColectorModel.RUIDE_RTS_865R) {
                // This *.TXT addition is reached only outside coordinate mode and not for GTS700;
                // for example, GD5 in field-book mode gives "*.DAT|*.TXT".
                oszExtension += "|*.TXT";
            }

            // These additions apply in every mode. LEICA in field-book mode ends up as
            // "*.DAT|*.GSI|*.DAT"; the repeated pattern adds no name twice because
            // GetDataFileNames skips names it already holds.
            if (selectedModel == DataColectorModel.DTM302 || 
                selectedModel == DataColectorModel.DTM362) {
                oszExtension += "|*.SDR";
            } else if (selectedModel == DataColectorModel.LEICA || 
                selectedModel == DataColectorModel.GEOMAX_ZT20 || 
                selectedModel == DataColectorModel.GEOMAX_ZOOM2030) {
                oszExtension += "|*.GSI|*.DAT";
            }

            // FOIF650 in coordinate mode thus gives "*.FOIF|*.CSV".
            if (dataType == ReceivingDataType.COORDINATES &&
                selectedModel == DataColectorModel.FOIF650) {
                oszExtension += "|*.CSV";
            }

            return oszExtension;
        }

        /// <summary>
        /// Verifica todos os arquivos na pasta que seguem o padrão desejado
        /// "COR|RAW|*.GTS6|*.GTS7|*.MSC|*.TCNI|*.MED|*.SDR|*.M60|*.CZJ|*.ASC|*.DAT|*.MNK|*.TXT|*.M21|*.GEO|*.MNI|*.CZJ"
        /// </summary>
        List<String> GetDataFileNames(string actualFolder, string filePattern , string actualDataFileName) {
		    // The current file name, when non-empty, comes first and keeps the first position.
		    // Matches follow pattern by pattern, in the order given.
		    List<string> result = new List<string>();
            if( actualDataFileName.Length > 0 ) {
		        result.Add( actualDataFileName );
		    }

		    string[] patterns = filePattern.Split(new char[]{ '|' } );
		    foreach (string pattern in patterns) {
		        // Files are searched in AppCfg.Instance.SurveyPath, at the top level only. Nothing
		        // here catches a failure of GetFiles, so any exception reaches the caller.
		        string[] filePaths = IOS.Directory.GetFiles(AppCfg.Instance.SurveyPath, pattern , IOS.SearchOption.TopDirectoryOnly);
		        foreach (string filePath in filePaths) {
		            // Only the part after the last separator is kept, so names compare equal
		            // however the folder path was written.
		            int index = filePath.LastIndexOfAny(new char[] { '\\', IOS.Path.DirectorySeparatorChar });
		            string fileFinalName = filePath;
		            if (index != -1)
                    {
		                fileFinalName = filePath.Substring( index + 1);
		            }
                    // Contains compares case-sensitively, so names differing only in case are both
                    // listed. This check also keeps repeated patterns from adding a file twice.
                    if( !result.Contains(fileFinalName) ) {
                        result.Add(fileFinalName);
                    }
		        }
		    }
		    return result;
		}


        /// <summary>
        /// Abre o arquivo da Estação Total salvarndo-o na variável buffer 
        /// para que possa ser convertido para formato GTL
        /// </summary>
        private bool FileToBuffer() {
			// These models are read line by line through Tested_FileToBuffer, which clears the
			// buffer and ends each line with oszCRLF. The rest of this method, including the
			// cleanup at the end, is skipped for them.
			if( selectedModel == DataColectorModel.FC100		||	selectedModel==DataColectorModel.GTS210	|| 	selectedModel==DataColectorModel.GTS220	|| 
				selectedModel==DataColectorModel.GTS310		|| 	selectedModel==DataColectorModel.NTS325	||	selectedModel==DataColectorModel.NTS355R||
                selectedModel == DataColectorModel.NTS300R || selectedModel == DataColectorModel.FC100 || selectedModel == DataColectorModel.FC100A ||
			    selectedModel == DataColectorModel.GPT1000i || selectedModel == DataColectorModel.GPT1000iA || selectedModel == DataColectorModel.CTS3000 ||
                selectedModel == DataColectorModel.KOLIDA405R ||  selectedModel == DataColectorModel.GEODETIC_G2 ||
                selectedModel==DataColectorModel.SOKKIA		|| 	selectedModel==DataColectorModel.SOKKIA_SETK ||
                selectedModel == DataColectorModel.TOPCON_OS_SERIES_SOKKIA || selectedModel == DataColectorModel.TOPCON_ES_SERIES_SOKKIA) {
                return Tested_FileToBuffer(); 
		    }

            // The path is joined with a backslash, and currentDataFileName must already hold the
            // file to read.
            string oszFile = string.Format("{0}\\{1}" , AppCfg.Instance.SurveyPath ,  currentDataFileName );
            IOS.StreamReader pFile = null;
			try {
				// PEN files go to ma_aoszLinha as non-empty lines, and the buffer receives only
				// the model's entry in colectorsNames, not the file text.
				if(selectedModel==DataColectorModel.PEN) {
				    using (pFile = new IOS.StreamReader(oszFile)) {
				        ma_aoszLinha.Clear();
				        string chCharTmp = "";
				        while( (chCharTmp = pFile.ReadLine()) != null ) {
				            if( chCharTmp.Length > 0 ) {
				                ma_aoszLinha.Add(chCharTmp);
				            }
				        }
					}
					ma_oszBuffer.Append( colectorsNames[(int)selectedModel] );
				} else if(selectedModel==DataColectorModel.TGLINK) {
				    // TGLINK files go to ma_aoszLinha with a tab added to each non-empty line;
				    // ma_oszBuffer is not touched.
				    using (pFile = new IOS.StreamReader(oszFile)) {
				        ma_aoszLinha.Clear();
                        string chCharTmp = "";
				        while ((chCharTmp = pFile.ReadLine()) != null)
				        {
				            if (chCharTmp.Length > 0)
				            {
				                chCharTmp = chCharTmp +'\t';
				                ma_aoszLinha.Add(chCharTmp);
				            }
				        }
				    }
				} else {
				    // For other models the whole file is appended as is. The buffer is not cleared
				    // first, so the file text follows whatever ma_oszBuffer already held.
				    using (pFile = new IOS.StreamReader(oszFile)) {
                        ma_oszBuffer.Append(pFile.ReadToEnd());
				    }
				}

			} catch(IOS.FileNotFoundException) {
			    // Each failure shows a message and returns false. A missing folder is not a
			    // FileNotFoundException, so it lands in the general handler.
			    CPUserMessage.Show(string.Format(CommunicationStringTable.FileNotFound , oszFile), MessageType.Error );
                return false;
			} catch(IOS.FileLoadException) {
			    CPUserMessage.Show(string.Format(CommunicationStringTable.FileOpenError, oszFile), MessageType.Error );
				return false;
			} catch(OutOfMemoryException) {
			    CPUserMessage.Show( SurveyStringTable.InsufficientMemory + CommunicationStringTable.String15, MessageType.Error );
                return false;
			} catch(Exception ex) {
			    CPUserMessage.Show(ex.Message + CommunicationStringTable.String15, MessageType.Error );
                return false;
            }

            // Upper-casing the extension lets the LEICA check below treat .txt and .TXT alike.
            string oszExt = IOS.Path.GetExtension(currentDataFileName).ToUpper();

            //Check kind of instrument colector
            if(selectedModel==DataColectorModel.TOPSURVRAW||
                selectedModel==DataColectorModel.TOPSURVGTS6 ||
                selectedModel==DataColectorModel.TOPSURVGTS7 ||
                selectedModel == DataColectorModel.GD5 ||
                selectedModel == DataColectorModel.GEODETIC_GT2 ||
                selectedModel == DataColectorModel.TOPCON_ES_SERIES ||
                selectedModel == DataColectorModel.TOPCON_OS_SERIES_TOPSURV ||
				selectedModel == DataColectorModel.GTS600 ||
                selectedModel == DataColectorModel.GEODETIC_GW2 ||
                selectedModel == DataColectorModel.SOUTH_NTS352R) {
                // For this group, only NUL characters are turned into spaces.
                ma_oszBuffer.Replace('\0' , ' ');
			} else if (selectedModel != DataColectorModel.LEICA ||
                selectedModel == DataColectorModel.LEICA && oszExt != ".TXT" ||
                selectedModel == DataColectorModel.GEOMAX_ZT20 ||
                selectedModel == DataColectorModel.GEOMAX_ZOOM2030) {
                if (selectedModel != DataColectorModel.COLET48 ||
                    selectedModel != DataColectorModel.DR48 ||
                    selectedModel != DataColectorModel.DTM300 ||
                    selectedModel != DataColectorModel.DTM310 ||
                    selectedModel != DataColectorModel.DTM330 ||
                    selectedModel != DataColectorModel.DTM400 ||
                    selectedModel != DataColectorModel.DTM500 ||
                    selectedModel != DataColectorModel.DTM510 ||
                    selectedModel != DataColectorModel.DTM700 ||
                    selectedModel != DataColectorModel.DTM800) {
                    // Except for these four models, NUL characters become spaces. A LEICA .TXT
                    // file never gets this far and is left exactly as read.
                    if (!(selectedModel == DataColectorModel.SOKKIA ||
                        selectedModel == DataColectorModel.KOLIDA445 ||
                        selectedModel == DataColectorModel.TOPCON_OS_SERIES_SOKKIA ||
                        selectedModel == DataColectorModel.TOPCON_ES_SERIES_SOKKIA)) {
                        ma_oszBuffer.Replace('\0' , ' ');
						if (selectedModel == DataColectorModel.LEICA ||
                            selectedModel == DataColectorModel.GEOMAX_ZT20 || 
                            selectedModel == DataColectorModel.GEOMAX_ZOOM2030) {
                            // For LEICA and GEOMAX files, CR and LF also become spaces, so the
                            // whole file ends up on a single line.
                            ma_oszBuffer.Replace('\r', ' ');
                            ma_oszBuffer.Replace('\n', ' ');
                        }
                    }
                }
			}
			return true;
		}

        /// <summary>
        /// Abre o arquivo da Estação Total salvarndo-o na variável buffer 
        /// para que possa ser convertido para formato GTL
        /// </summary>
        private bool Tested_FileToBuffer() {
            // The buffer is cleared first, so a failed read loses its old contents and leaves
            // whatever part was read before the failure.
            ma_oszBuffer = new StringBuilder();
            string oszFile = string.Format("{0}\\{1}" , AppCfg.Instance.SurveyPath , currentDataFileName );
            bool bSuccess = false;
            IOS.StreamReader pFile = null;
			try {
			    using (pFile = new IOS.StreamReader(oszFile)) {
			        string chCharTmp = "";
			        // ReadLine strips CR LF, LF or CR endings, and each line is re-ended with
			        // oszCRLF. Mixed endings therefore come out uniform, and a last line without
			        // an ending gets one.
			        while ((chCharTmp = pFile.ReadLine()) != null) {
			            ma_oszBuffer.Append(chCharTmp);
			            ma_oszBuffer.Append(oszCRLF);
			        }
			        // An empty file still counts as success and leaves an empty buffer.
			        bSuccess = true;
			    }
			} catch (IOS.FileNotFoundException) {
                CPUserMessage.Show( string.Format(CommunicationStringTable.FileNotFound, oszFile), MessageType.Error );
			} catch (IOS.FileLoadException) {
			    CPUserMessage.Show(string.Format(CommunicationStringTable.FileOpenError, oszFile), MessageType.Error);
			} catch (OutOfMemoryException) {
			    CPUserMessage.Show( SurveyStringTable.InsufficientMemory + CommunicationStringTable.String16, MessageType.Error );
			} catch (Exception ex) {
			    CPUserMessage.Show(ex.Message + CommunicationStringTable.String15, MessageType.Error);
			}
			// Failures are already reported to the user above, so the caller only needs the false
			// result.
			return bSuccess;
		}

        /// <summary>
        /// Open a file in only one string
        /// </summary>
        private bool ReadFileContent(string dataFilePath, ref string fileContent) {
            IOS.StreamReader sr = null;
			bool bSuccess = false;

			try {
                // fileContent is assigned only when ReadToEnd finishes, so on any failure it keeps
                // the caller's value and false is returned after a message.
                using (sr = new IOS.StreamReader(dataFilePath)) {
                    fileContent = sr.ReadToEnd();
                }
				bSuccess = true;
			} catch (IOS.FileNotFoundException) {
                CPUserMessage.Show( string.Format(CommunicationStringTable.FileNotFound, dataFilePath ) , MessageType.Error );
			} catch (IOS.FileLoadException) {
                CPUserMessage.Show(string.Format(CommunicationStringTable.FileOpenError, dataFilePath), MessageType.Error);
			} catch (OutOfMemoryException) {
                CPUserMessage.Show( SurveyStringTable.InsufficientMemory + CommunicationStringTable.String15, MessageType.Error);
			} catch (Exception ex) {
                CPUserMessage.Show(ex.Message + CommunicationStringTable.String15, MessageType.Error);
			}
			return bSuccess;
		}
	}
}
