using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Text;
using SysaNix;
using TortaTix;
using TortaTix.General;
using TortaTix.Surveying;
using TortaTix.Surveying.Coordinates;
using CPGraphic.Document;
using Janus.Windows.CalendarCombo;
using Janus.Windows.GridEX.EditControls;
using Microsoft.Win32;
using Bentley.General;

namespace Bentley.topoGRAPH.Dialogs.Surveying.Communication
{
public partial class DlgCommunicationWizard : DlgBasic.DlgParent
{
	/// <summary>
	/// Returns true only when every pending document passes the checks and, with bSave set, each
	/// one was stored without an exception.
	/// </summary>
	public bool SaveFormattedDocument(bool bSave)
	{
		// The checks run over every pending document before anything is written, so one document
		// without survey sessions or coordinate points aborts the whole save with a warning and
		// leaves the project untouched.
		if (dataType == ReceivingDataType.FIELDBOOK) {
			foreach (CPGraphDocSurveyFieldBook fieldBookDoc in fieldBookDocArray) {
				if (fieldBookDoc == null ||
				    fieldBookDoc.SurveySessions == null ||
				    fieldBookDoc.SurveySessions.Count == 0) {
					CPUserMessage.Show(string.Format(CommunicationStringTable.FieldBookDataNotComplete, fieldBookDoc.Name), MessageType.Warning);
					return false;
				}
			}
		} else if (dataType == ReceivingDataType.COORDINATES) {
			foreach (CPGraphDocTopographic coordinateDoc in coordinateDocArray) {
				if (coordinateDoc == null ||
				    coordinateDoc.CoordinatePoints == null ||
				    coordinateDoc.CoordinatePoints.Count == 0) {
					CPUserMessage.Show(
						string.Format(CommunicationStringTable.CoordinateDataNotComplete, coordinateDoc.Name), MessageType.Warning);
					return false;
				}
			}
		}
		
		try {
			// With bSave false only the checks and the button switch run, and nothing is stored.
			if (bSave) {
				if (dataType == ReceivingDataType.FIELDBOOK) {
					foreach (CPGraphDocSurveyFieldBook fieldBookDoc in fieldBookDocArray) {
						// Each document is turned into bytes, stored in the project model under
						// its GraphDocFileID, and then registered with the project.
						byte[] fieldBook = fieldBookDoc.SaveToMemory(null);
						currentProjectDoc.WriteDataToProjectModel(fieldBookDoc.GraphDocFileID, fieldBook);
						currentProjectDoc.AddDocument(fieldBookDoc);
					}
					// Emptying the pending list leaves nothing for a repeated call to add again;
					// if an exception stops the loop partway, the list is kept and documents
					// already written stay in the project.
					fieldBookDocArray.Clear();
				} else if (dataType == ReceivingDataType.COORDINATES) {
					foreach (CPGraphDocTopographic coordinateDoc in coordinateDocArray) {
						byte[] coordinateDocMemory= coordinateDoc.SaveToMemory(null);
						currentProjectDoc.WriteDataToProjectModel(coordinateDoc.GraphDocFileID, coordinateDocMemory);
						currentProjectDoc.AddDocument(coordinateDoc);
					}
					coordinateDocArray.Clear();
				}
			}
		} catch (Exception e) {
			CPUserMessage.Show(e.Message + "SaveFormattedDocument.", MessageType.Warning);
			return false;
		}
	
		// Invoke runs the enable changes on the thread that owns the buttons, so the method can be
		// called from another thread; Next is turned off and Finish on only after a successful
		// pass.
		buttonNext.Invoke(new EventHandler(delegate {buttonNext.Enabled = false; }));
		buttonFinish.Invoke(new EventHandler(delegate {buttonFinish.Enabled = true; }));
		return true;
	}

	/// <summary>
	/// Drops unnamed sighted points from ma_poEstacao and, when fewer than two sightings remain,
	/// removes the last entry of ma_poSecLei.Stations; nothing happens when ma_poEstacao is null.
	/// </summary>
	void RemoveUltimoPV()
	{
		if (ma_poEstacao != null) {
			int numSightedPoints = ma_poEstacao.SightedPoints.Count;
			int nSize = numSightedPoints;
			
			// Remove quaisquer pontos visados que tem nomes não definidos
			if (numSightedPoints > 1) {
				// Walking backwards keeps the indices still to be visited valid while RemoveAt
				// shifts later items; the pass runs only with at least two points, so a single
				// unnamed point is kept.
				for (int i = nSize - 1; i >= 0; i--) {
					
					CPSurveySightedPointTS sightedPoint = ma_poEstacao.SightedPoints[i];
					if (sightedPoint != null && sightedPoint.Name.Length == 0) {
						ma_poEstacao.SightedPoints.RemoveAt(i);
					}
				}
			}
			
			numSightedPoints = ma_poEstacao.SightedPoints.Count;
			// Example: three points, two of them unnamed, leave one, so the last station is
			// removed; a station that starts with one or zero points loses its station entry
			// without the name pass.
			if (numSightedPoints < 2) {
				int numStations = ma_poSecLei.Stations.Count;
				if (numStations > 0) {
					// Remove a última estação que não tem leitras
					ma_poSecLei.Stations.RemoveAt(numStations - 1);
				}
			}
		}
	}

	/// <summary>
	/// Resets the date control, asks the reader for selectedModel for the first job's values, and
	/// copies them into the job, operator, date, equipment, document-name and author controls.
	/// </summary>
	void FillFirstJobData()
	{
		// A path ending in job7.txt gives job7, which is the fallback job and document name.
		string strFileName = Path.GetFileNameWithoutExtension(Path.GetFileName(currentDataFileName));
		string strJob = "";
		string strOperator = "";
		DateTime dtDate = default(DateTime);
		EquipmentType nEquipmentType;
		nEquipmentType = default(EquipmentType);
		string strEquipment = "";
		string strSerialNumber = "";
		AngularUnit nUnit;
		nUnit = default(AngularUnit);
		// dtDate is default(DateTime) here, so the control is cleared before any reader runs, and
		// the same default is written back later if the reader leaves dtDate unchanged.
		calendarDate.Value = dtDate;

		if (selectedModel == DataColectorModel.PSION) {
			GetFirstPsionJobData(ref strJob, ref strOperator, ref dtDate, 
			                     ref nEquipmentType, ref strEquipment, ref strSerialNumber, ref nUnit);
		} else if (selectedModel == DataColectorModel.LEICA || selectedModel == DataColectorModel.GEOMAX_ZOOM2030) {
			// GetLeicaJobs is called before reading the first job's data for these two models
			// only.
			GetLeicaJobs();
			GetFirstLeicaJobData(ref strJob, ref strOperator, ref dtDate, 
			                     ref nEquipmentType, ref strEquipment, ref strSerialNumber, ref nUnit);
		} else if (selectedModel == DataColectorModel.SOKKIA || selectedModel == DataColectorModel.SOKKIA_SETK || selectedModel == DataColectorModel.KOLIDA445 ||
			selectedModel == DataColectorModel.TOPCON_OS_SERIES_SOKKIA || selectedModel == DataColectorModel.TOPCON_ES_SERIES_SOKKIA) {
			GetSokkiaJobData(ref strJob, ref strOperator, ref dtDate, 
			                 ref nEquipmentType, ref strEquipment, ref strSerialNumber, ref nUnit);
		} else if (selectedModel == DataColectorModel.R100 || selectedModel == DataColectorModel.R300 || 
			selectedModel == DataColectorModel.R400 || selectedModel == DataColectorModel.PCS300) {
			GetPentaxAuxJobData(ref strJob, ref strOperator, ref dtDate, 
			                    ref nEquipmentType, ref strEquipment, ref strSerialNumber, ref nUnit);
		} else if (selectedModel == DataColectorModel.S600 || selectedModel == DataColectorModel.S500 || selectedModel == DataColectorModel.C100) {
			GetGeodimeterJobData(ref strJob, ref strOperator, ref dtDate, 
			                     ref nEquipmentType, ref strEquipment, ref strSerialNumber, ref nUnit);
		} else if (selectedModel == DataColectorModel.DTM330 || selectedModel == DataColectorModel.DTM510 || selectedModel == DataColectorModel.RUIDE_RTS_825R) {
			GetNikon_DTM330_510_RUIDE825JobData(ref strJob, ref strOperator, ref dtDate, 
			                                    ref nEquipmentType, ref strEquipment, ref strSerialNumber, ref nUnit);
		} else if (selectedModel == DataColectorModel.FOIF || selectedModel==DataColectorModel.FOIF650 || selectedModel == DataColectorModel.RUIDE_RTS_865R ) {
			GetFOIF_RUIDEJobData(ref strJob, ref strOperator, ref dtDate, 
			                     ref nEquipmentType, ref strEquipment, ref strSerialNumber, ref nUnit);
		} else if (selectedModel == DataColectorModel.FOIF670680) {
			GetFOIF_670680JobData(ref strJob, ref strOperator, ref dtDate, 
			                      ref nEquipmentType, ref strEquipment, ref strSerialNumber, ref nUnit);
		} else if (selectedModel == DataColectorModel.FOIF6805) {
			GetFOIF_6800JobData(ref strJob, ref strOperator, ref dtDate, 
			                              ref nEquipmentType, ref strEquipment, ref strSerialNumber, ref nUnit);
		} else if (selectedModel == DataColectorModel.TOPSURVGTS7 || selectedModel == DataColectorModel.TOPCON_OS_SERIES_TOPSURV)  {
			GetGTS7JobData(ref strJob, ref strOperator, ref dtDate, 
			               ref nEquipmentType, ref strEquipment, ref strSerialNumber, ref nUnit);
		} else if (selectedModel == DataColectorModel.GTS600 || selectedModel == DataColectorModel.SOUTH_NTS352R || selectedModel == DataColectorModel.GEODETIC_GW2) {
			GetGTS600JobData(ref strJob, ref strOperator, ref dtDate, 
			                 ref nEquipmentType, ref strEquipment, ref strSerialNumber, ref nUnit);
		} else if (selectedModel == DataColectorModel.CST205) {
			GetCST205JobData(ref strJob, ref strOperator, ref dtDate, 
			                 ref nEquipmentType, ref strEquipment, ref strSerialNumber, ref nUnit);
		} else if (selectedModel == DataColectorModel.MTS802R) {
			GetMTS802RJobData(ref strJob, ref strOperator, ref dtDate, 
			                  ref nEquipmentType, ref strEquipment, ref strSerialNumber, ref nUnit);
		} else {
			// Models without a reader get the file name for job and document and the current date;
			// operator, equipment and author keep whatever they held.
			editJob.Text = strFileName;
			calendarDate.Value = DateTime.Now;
			editDocName.Text = strFileName;
			return;
		}
		// An empty job from the reader falls back to the file name; the document name then follows
		// the job and the author follows the operator.
		if (strJob.Length == 0) {
			strJob = strFileName;
		}
		editJob.Text = strJob;
		editOperator.Text = strOperator;
		calendarDate.Value = dtDate;
		comboBoxEquipment.Text = strEquipment;
		editDocName.Text = strJob;
		editAuthor.Text = strOperator;
	}

	
	/// <summary>
	/// Fills the same controls from one header line parsed by GetJobDataFromPsionLine; unlike
	/// FillFirstJobData, an empty job is not replaced by the file name.
	/// </summary>
	void FillPsionJobData(string strLine)
	{
		string strJob = "";
		string strOperator = "";
		DateTime dtDate = default(DateTime);
		EquipmentType nEquipmentType;
		nEquipmentType = default(EquipmentType);
		string strEquipment = "";
		string strSerialNumber = "";
		AngularUnit nUnit;
		nUnit = default(AngularUnit);
		calendarDate.Value = dtDate;
		
		GetJobDataFromPsionLine(strLine,
		                        ref strJob, ref strOperator, ref dtDate, 
		                        ref nEquipmentType, ref strEquipment, ref strSerialNumber,
		                        ref nUnit);

		editJob.Text = strJob ;
		editOperator.Text = strOperator;
		calendarDate.Value = dtDate;
		comboBoxEquipment.Text = strEquipment;
		editDocName.Text = strJob;
		editAuthor.Text = strOperator;
	}

	/// <summary>
	/// Follows the same steps as FillPsionJobData, also through GetJobDataFromPsionLine, for an SDR
	/// header line.
	/// </summary>
	void FillSDRJobData(string strLine)
	{
		string strJob = "";
		string strOperator = "";
		DateTime dtDate = default(DateTime);
		EquipmentType nEquipmentType;
		nEquipmentType = default(EquipmentType);
		string strEquipment = "";
		string strSerialNumber = "";
		AngularUnit nUnit;
		nUnit = default(AngularUnit);
		calendarDate.Value = dtDate;
		
		GetJobDataFromPsionLine(strLine,
		                        ref strJob, ref strOperator, ref dtDate, 
		                        ref nEquipmentType, ref strEquipment, ref strSerialNumber,
		                        ref nUnit);

		editJob.Text = strJob;
		editOperator.Text = strOperator;
		calendarDate.Value = dtDate;
		comboBoxEquipment.Text = strEquipment;
		editDocName.Text = strJob;
		editAuthor.Text = strOperator;
	}

	
	// Percorre a string oszSource e cria una lista a partir dela onde 
	// aos elementos do array são eliminados os caracteres de ENTER e LF
	void ConvertBufferToArray(string oszSource, ref List<string> aoszDestiny)
	{
		// The destination is emptied first, so its earlier contents are lost.
		aoszDestiny.Clear();

		// Each pass takes the text before the next oszCRLF and removes it together with two
		// separator characters; text after the last separator is never added, so the source must
		// end with one to keep its final line.
		int n = oszSource.IndexOf(oszCRLF, 0);
		while (n != -1) {
			aoszDestiny.Add(
				oszSource.Substring(0, n));
				oszSource = oszSource.Remove(0, n + 2);
				n = oszSource.IndexOf(oszCRLF, 0);
		}
	}

	// Esta função tem como objetivo extrair a ID da obra do ficheiro.
	// Na óptica da leitura de obra não vai ser feita mais nenhuma operação
	// de leitura para além da extracção da ID da obra
	StreamReader OpenFileForJobData()
	{
		// The path is SurveyPath and currentDataFileName joined by a backslash; a missing file
		// shows a warning and returns null.
		string filePath = AppCfg.Instance.SurveyPath + "\\" + currentDataFileName;
		if (!File.Exists(filePath)) {
			CPUserMessage.Show(String.Format(CommunicationStringTable.FileNotExist, filePath), MessageType.Warning);
			return null;
		}

		StreamReader fileStreamReader = null;
		// Open failures are written only to the console and return null, so callers must check for
		// null; a returned reader belongs to the caller, who must close it.
		try {
			fileStreamReader = File.OpenText(filePath);
			if (fileStreamReader == null) {
				CPUserMessage.Show(String.Format(CommunicationStringTable.FileOpenError, filePath), MessageType.Warning);
			}
		} catch (Exception ex) {
			Console.WriteLine(ex.Message + " in OpenFileForJobData");
			return null;
		}
		return fileStreamReader;
	}

	// Devolve true se for a editDocName já foi inserida na lista
	bool ExistFieldbookDoc()
	{
		// Leading and trailing blanks in the document name are ignored in the lookup.
		return existingFieldBookDocNames.Contains(editDocName.Text.Trim());
	}

	// Devolve true se for a editDocName já foi inserida na lista
	bool ExistCoordinateDoc()
	{
		// Uses the same trimmed lookup, here against the names of existing coordinate documents.
		return existingCoordsDocNames.Contains(editDocName.Text.Trim());
	}

	void FormataDadosAlcanceATS602R (string oszExt)
	{
		string IDS_CHARRE 				  = CommunicationStringTable.IDS_CHARRE;
		string IDS_CHARVANTE			  = CommunicationStringTable.IDS_CHARVANTE;

		// oszExtension is kept in a field and later decides whether angles are converted from
		// seconds and whether coordinate lines use the .COO column layout.
		oszExtension = oszExt;
		List<string> aszBuffer = new List<string>();
		List<string> aszLineBuffer = new List<string>();
		LeLinhasBuffer(ref aszLineBuffer);

		// Primeria parte do ficheiro
		string oszNameJ = editJob.Text;
		string oszOperator = editOperator.Text;
		string oszDate = "";
		oszDate = calendarDate.Value.ToString("dd.MM.yyyy");
		string oszEquip = comboBoxEquipment.Text;
		AdicionaObra(ref aszBuffer, oszNameJ, oszOperator, oszDate, oszEquip, "S");
		// A precisão a usar nas medições (não foi possível determinar) é 4.
		if (dataType == ReceivingDataType.FIELDBOOK)
			AdicionaPrecisaoLinear(ref aszBuffer, 4);

		tipoLeitura teLeitura = tipoLeitura._NENHUM;
		string szNiv1	= "";
		string szNiv2	= "";
		string szDado3	= "";
		string szDado4	= "";
		string szNiv3	= "";
		string szNiv4	= "";
		string szNiv5	= "";
		string szNiv6	= "";
		string szDado5	= "";
		string szDado6	= "";
		string szNiv7	= "";
		string szNiv8	= "";
		string szNiv9	= "";
		string szNiv10	= "";
		string szNiv11	= "";
		string szNiv12	= "";
		string oszEstacao = "";
		// bLastRecordIsStation becomes true at the first station and is never cleared, so it only
		// drops backsight, foresight and value lines that come before any station.
		bool bLastRecordIsStation = false;
		bool bEscreveuUmRegisto = false;
		foreach (string aszDado in aszLineBuffer) {
			List<string> aszDados = new List<string>();
			ParseLinhaAlcance(aszDado, ref aszDados);
			// The first field is the record code; codes are compared upper-cased, so est and EST
			// match.
			string strCode = aszDados[0];
			
			// Processa registo por registo
			if (dataType == ReceivingDataType.FIELDBOOK) {
				
				// NEZ and ENZ coordinate lines are skipped in field-book mode.
				if ((strCode.ToUpper().CompareTo("NEZ") != 0) &&
				( strCode.ToUpper().CompareTo("ENZ") != 0)) {
					
					// Estação
					if (strCode.ToUpper().CompareTo("EST") == 0 || strCode.ToUpper().CompareTo("STA") == 0) {
						teLeitura = tipoLeitura._ESTACAO;		
						
						//Re
					} else if (strCode.ToUpper().CompareTo("SA") == 0 || 	// Backsight
					           strCode.ToUpper().CompareTo("RE") == 0 ||	// Reference
					           strCode.ToUpper().CompareTo("SS") == 0) {	// SeeSyou

						if (!bLastRecordIsStation) {
							continue;
						}						
						// A backsight only stores its point and sets the sighting code to
						// IDS_CHARRE; its record is written when the following HV or HVD line
						// arrives.
						teLeitura = tipoLeitura._RE;		
						oszEstacao = IDS_CHARRE;
						
						//Visada (Vante)
					} else if (strCode.ToUpper().CompareTo("DI") == 0 ||	// Distance
					           strCode.ToUpper().CompareTo("SD") == 0) {	// Sight Distance

						if (!bLastRecordIsStation) {
							continue;
						}

						teLeitura = tipoLeitura._VANTE;
						oszEstacao = IDS_CHARVANTE;
					} else {
						if (!bLastRecordIsStation) {
							continue;
						}
						// Any other code after a station is treated as a measurement line for the
						// last stored point.
						teLeitura = tipoLeitura._VALOR;	
					}

					// Registo da Estação, do RE ou da Vante
					if (teLeitura != tipoLeitura._VALOR) {
						szNiv1 = aszDados[1]; // Nome do ponto
						
						// Height is field 2 in metres, scaled by 1000 and rounded: 1.55 gives
						// 1550.
						szNiv3 = string.Format("{0:0.}", Convert.ToDouble(aszDados[2], doubleFormatProvider) * 1000); // Valor Horizontal
						szNiv2 = aszDados[3]; //Descrição
						
						
						// Only a station is written here; backsight and foresight values wait in
						// szNiv1 to szNiv3 for the next measurement line.
						if (teLeitura == tipoLeitura._ESTACAO) {
							AdicionaEstacao(ref aszBuffer, ref szNiv1, ref szNiv2, ref szNiv3, true);
							bLastRecordIsStation = true;
						}
						
					} else {
						// szDado3 takes the stored height, and the two angle strings are reset.
						szDado3 = szNiv3;
						szDado4 = szDado5 = "";
						
						
						// HV carries the vertical angle, then the horizontal angle; HVD adds a
						// slope distance in field 3; any other value line is skipped.
						if (strCode.ToUpper().CompareTo("HV") == 0) {
							szDado4 = ConverteSegundosParaGMS(aszDados[1], oszExtension); // Valor V-Angle -> o Zenite
							szDado5 = ConverteSegundosParaGMS(aszDados[2], oszExtension); // Valor H-Angle -> o Azimute							
						} else if (strCode.ToUpper().CompareTo("HVD") == 0) {
							szDado4 = ConverteSegundosParaGMS(aszDados[1], oszExtension); // Valor V-Angle -> o Zenite
							szDado5 = ConverteSegundosParaGMS(aszDados[2], oszExtension); // Valor H-Angle -> o Azimute

							szDado6 = aszDados[3];

							szDado6.Replace(',', '.');
							double dDado6 = Convert.ToDouble(szDado6, doubleFormatProvider);
							// The distance is scaled by 10000 and rounded, right-aligned in at
							// least four characters: 12.3456 gives 123456.
							szDado6 = string.Format("{0,4:0.}", (dDado6) * 10000);
						} else {
							continue;
						}
						
						double d4 = Convert.ToDouble(szDado4, doubleFormatProvider);
						double d5 = Convert.ToDouble(szDado5, doubleFormatProvider);
						bool bSair = false;
						// A horizontal value above 180 switches the record to the second layout:
						// 200 passes this test, 180 does not.
						if (Convert.ToDouble(szDado5, doubleFormatProvider) > 180) {
							bSair = true;
						}
						
						// Angles become seven-digit integers in units of 1/10000: 92.1234 gives
						// 0921234.
						if (szDado4.Length>0)
							szDado4 = string.Format("{0:0000000.}",	(d4 * 10000));
						
						if (szDado5 != "")
							szDado5 = string.Format("{0:0000000.}", (d5 * 10000));

						
						// get back to the original values, it not, in the 2 cases of calc angel >180, 
						// we will step in error 
						szNiv7 = szNiv1;
						szNiv8 = szNiv2;
						szDado3 = szNiv3;
						
						// In the over-180 case the angles go to the szNiv9 and szNiv10 argument
						// slots and the distance is dropped. The code becomes N after a backsight
						// and M otherwise. oszEstacao keeps the changed value for later lines
						// until another backsight or foresight code resets it.
						if (bSair) { 						
							szNiv9 = szDado4;
							szNiv10 = szDado5;							
							szDado4 = "";
							szDado5 = "";
							szDado6 = "";
							
							if (oszEstacao == IDS_CHARRE) {
								oszEstacao = "N";
							} else {
								oszEstacao = "M";
							}
							AdicionaPV(ref aszBuffer, ref oszEstacao, ref szNiv7, ref szNiv8, ref szNiv12,
							           ref szDado3, ref szNiv9, ref szNiv11, ref szNiv10, ref szNiv4,
							           ref szNiv5, ref szDado6, ref szNiv6, true);
							bEscreveuUmRegisto = true;
						} else {
							// In the normal case the angles go in the szDado4 and szDado5 slots
							// and the distance in szDado6.
							AdicionaPV(ref aszBuffer, ref oszEstacao, ref szNiv7, ref szNiv8, ref szNiv12,
							           ref szDado3, ref szDado4, ref szNiv11, ref szDado5, ref szNiv4,
							           ref szNiv5, ref szDado6, ref szNiv6, !bSair);
							bEscreveuUmRegisto = true;
						}
						teLeitura = tipoLeitura._NENHUM;
					}
				}
				
			} else { // Modo coordenadas
				
				// In coordinate mode every line that reaches the write below produces one
				// coordinate record, and an empty value keeps its zero-filled default.
				string szDado1	= "";
				string szDado2	= "";
				string szDadoZ	= "";
				string szCoordNiv1	= "00000";
				string szCoordNiv2	= "00000";
				string szCoordNiv3	= "0000";
				
				// A .COO line carries the code, Y, X, Z and a fifth field on one line; other
				// extensions need an SC line followed by an NEZ or ENZ line.
				if (oszExtension.ToUpper().CompareTo(".COO") == 0) {
				
					// Código
					szNiv7 = aszDados[0];

					// Diâmetro
					szNiv8 = aszDados[4];

					// Coodenada Y
					szDado2 = aszDados[1];

					// Coordenada X
					szDado1 = aszDados[2];

					// Coordenada Z
					szDadoZ = aszDados[3];

				} else {
					
					// Código Levantametno/SetOut
					if (strCode.ToUpper().CompareTo("SC") == 0) {
						// An SC line stores the code and description and sets _LEVANT_COORD for
						// the next line; the SC line itself is not written.
						teLeitura = tipoLeitura._LEVANT_COORD;			
						szNiv7 = aszDados[1];
						szNiv8 = aszDados[3];
						continue;
					}
					
					// Only the line right after SC gets values, because teLeitura is reset after
					// each write. Both orders put the same axis into szDado2: fields ENZ,100,200,5
					// give szDado1 100 and szDado2 200.
					if (teLeitura == tipoLeitura._LEVANT_COORD) {
						if (strCode.ToUpper().CompareTo("NEZ") == 0 ||
						    strCode.ToUpper().CompareTo("ENZ") == 0) {
							if (strCode.ToUpper().CompareTo("NEZ") == 0) {
								szDado2 = aszDados[1];
								szDado1 = aszDados[2];
								szDadoZ = aszDados[3];
							} else if (strCode.ToUpper().CompareTo("ENZ") == 0) {
								szDado2 = aszDados[2];
								szDado1 = aszDados[1];
								szDadoZ = aszDados[3];
							}					
						}
					}
				}
				
				// Plan coordinates are scaled by 10000 and Z by 1000, then rounded: 123.4567 gives
				// 1234567, and a Z of 5.25 gives 5250.
				if (szDado2.Length > 0)
					szCoordNiv1 = string.Format("{0,4:0.}",	(Convert.ToDouble(szDado2, doubleFormatProvider) * 10000));
				if (szDado1.Length > 0)
					szCoordNiv2 = string.Format("{0,4:0.}",	(Convert.ToDouble(szDado1, doubleFormatProvider) * 10000));
				if (szDadoZ.Length > 0)
					szCoordNiv3  = string.Format("{0,3:0.}",	(Convert.ToDouble(szDadoZ, doubleFormatProvider) * 1000));

				AdicionaCoordenada(ref aszBuffer, ref	szNiv7,
				                   ref szNiv8, ref	szNiv12, ref	szCoordNiv1, ref szCoordNiv2, ref szCoordNiv3);
				bEscreveuUmRegisto = true;
				teLeitura = tipoLeitura._NENHUM;				
			}
		}
		
		// ma_oszBuffer is replaced even when nothing was written, so in that case it ends empty.
		ma_oszBuffer = new StringBuilder();
		if (bEscreveuUmRegisto) { 
			for (int i = 0; i < aszBuffer.Count; i++) {
				string oszLinhaString = aszBuffer[i];
				ma_oszBuffer.Append(oszLinhaString);
			}
		} else {
			Cursor.Current = Cursors.Default;
			if (dataType == ReceivingDataType.FIELDBOOK) {
				CPUserMessage.Show(CommunicationStringTable.IDS_NAO_MEDICOES, MessageType.Warning);
			} else {
				CPUserMessage.Show(CommunicationStringTable.IDS_NAO_COORDENADAS, MessageType.Warning);
			}
			return;
		}
		
		// FormataDadosPsion runs only after at least one record was produced.
		FormataDadosPsion();
		Cursor.Current = Cursors.Default;
	}

	/**
	 * Esta função parte uma linha de medição/coodernada do ficheiro ats602r / axtlp em várias cordas.
	 */
	void ParseLinhaAlcance(string oszLinhaDado, ref List<string> aoszDados)
	{
		StringBuilder strBuilder = new StringBuilder(oszLinhaDado);
		// Only the first space becomes a comma, so the code is split from the rest while later
		// spaces are removed by trimming: "HV 12.5, 30" gives HV, 12.5 and 30.
		int nPosDelim = oszLinhaDado.IndexOf(' ', 0);
		if (nPosDelim >= 0)
			strBuilder[nPosDelim] = ',';
		string[] str = strBuilder.ToString().Split(','); ;
		for (int i = 0; i < str.Length; i++) {
			// Fields are appended without clearing aoszDados, so callers pass a new list.
			aoszDados.Add(str[i].Trim());
		}
	}

	//	+++ This method takes a scole string (segundos) and converts it to a string with degrees
	string ConverteSegundosParaGMS(string strSeg, string ext)
	{
		strSeg.Replace(',', '.');
		// Only the .AlcTxt extension, in any letter case, converts the value; other extensions
		// return the input text unchanged.
		if(String.Compare(ext, ".AlcTxt", true) != 0)
			return strSeg;

		double dSeg = Convert.ToDouble(strSeg, doubleFormatProvider);

		// This is the number of arc seconds in a radian, so 648000 seconds gives pi radians, that
		// is 180 degrees.
		double dSegRad = 206264.80624709636;
		double dRed = dSeg / dSegRad;

		// Transforms angle into decimal format
		CPAngle angle = new CPAngle(dRed);
		//Get the angle in degree format with 0 decimals
		string angString = angle.ToString("d0").Replace(',', '.');
		return angString;
	}
	

	// ======================================================================================================
	//Filtra os dados lido do ficheiro .CS e distribui pelo sitio correcto

	void FormataDados_CST205()
	{
		// Field-book mode builds measurement records; any other data type builds coordinate
		// records.
		if (dataType == ReceivingDataType.FIELDBOOK) {
			FormataDadosCadCST205();
		} else {
			FormataDadosCoordCST205();
		}	
	}

	// Esta função trata os dados dado no caderno 
	void FormataDadosCadCST205()
	{
		string IDS_CHARRE = CommunicationStringTable.IDS_CHARRE;
		string IDS_CHARVANTE = CommunicationStringTable.IDS_CHARVANTE;
		string IDS_CHARAUXILIAR = CommunicationStringTable.IDS_CHARAUXILIAR;
		string IDS_CHARIRRADIADO = CommunicationStringTable.IDS_CHARIRRADIADO;
		string IDS_RE = CommunicationStringTable.IDS_RE;
		string IDS_VANTE = CommunicationStringTable.IDS_VANTE;
		string IDS_AUX = CommunicationStringTable.IDS_AUX;
		string IDS_CHARINTERSECAO = CommunicationStringTable.IDS_CHARINTERSECAO;

		string szNiv1 = "";
		string NivNomeEst = "";
		string szNiv2 = "";
		string szNiv3 = "";
		string szNiv4 = "";
		string szNiv5 = "";
		string NivCodigo = "";
		string szNiv7 = "";
		string szNiv8 = "";
		string szNiv9 = "";
		string szNiv10 = "";
		string szNiv11 = "";
		string szNiv12 = "";
		string szNiv13 ="";
		string szNiv14 = "";
		string szNiv6 = "";
		string szNiv16 = "";
		bool bPalavraChave = false;
		bool bInverterEstacao = false;
		bool bPrimeiraEstacao = false;
		bool bEscreveuUmRegisto = false;
		
		List<string> lstLineBuffer = new List<string>();
		List<string> lstOszBuffer = new List<string>();
		// LeLinhasBuffer supplies the raw lines, and lstLineBuffer collects the output records,
		// starting with the job header.
		LeLinhasBuffer(ref lstOszBuffer);

		String strNumJob = editJob.Text;
		String oszOperator = editOperator.Text;
		string oszDate = "";
		oszDate = calendarDate.Value.ToString("dd.MM.yyyy");
		string oszEquip = comboBoxEquipment.Text;

		AdicionaObra(ref lstLineBuffer, strNumJob, oszOperator, oszDate, oszEquip, "S");

		Cursor.Current = Cursors.WaitCursor;
		// O mais normal é que o formato seja (SECA, METROS) assim é bom colocar estes
		// valores como defeito de tal modo que se os pontos das linhas UNIT não forem
		// percorridas correctamente o programa fique com estes valores
		string strUnidAng = "S";
		string strUnidLin = "M";
		LeUnidadesCST205(lstOszBuffer, ref strUnidAng, ref strUnidLin);
		bool bEscreveuUmRegisto1 = false;
		
		double dContaMetrica = 0;
		// E aqui que começa o tratamento dos dados
		for (int i = 0; i < lstOszBuffer.Count; i++) {
			string szLinhaBuffer = lstOszBuffer[i];
			if (szLinhaBuffer.Length == 0) continue;
			
			string oszTipoMed = "";
			string oszH = "";
			string oszNomePV = "";
			string oszDesc = "";
			// Lines the parser rejects, either with too few fields or with another type, are
			// skipped, as are parsed types other than STN and DIST.
			if (ParseRegistroMedicoesCST205(szLinhaBuffer, ref oszTipoMed, ref oszNomePV, ref oszDesc,
			                           ref szNiv12, ref szNiv10, ref oszH, ref szNiv13)) {
				if (oszTipoMed != "STN" && oszTipoMed != "DIST") continue;

				string szDescricao = "";
				// A station is only stored here and is written by the first DIST line after it, so
				// a station with no distance lines produces no record.
				if (oszTipoMed == "STN") {
					szNiv1 = oszNomePV;
					// Height fields joined as 1.550 give a station height of 1550.
					szNiv3 = string.Format("{0:0.}", Convert.ToDouble(oszH, doubleFormatProvider) * 1000);
					szNiv6 = szDescricao = oszDesc;
					bPrimeiraEstacao = true;
				} else if (oszTipoMed == "DIST") {
					dContaMetrica = 0;
					if (bPrimeiraEstacao) { // Faz a primeira estação e depois apaga a flag
						AdicionaEstacao(ref lstLineBuffer, ref szNiv1, ref szNiv6, ref szNiv3, true);
						bPrimeiraEstacao = false;
					}
					szNiv7 = oszNomePV;
					szNiv2 = string.Format("{0:0.}", Convert.ToDouble(oszH, doubleFormatProvider) * 1000);
					NivNomeEst = szDescricao = oszDesc;
					
					bPalavraChave = true;
					bEscreveuUmRegisto1 = false;
					// The description is upper-cased and matched against the backsight, foresight,
					// auxiliary and intersection labels; anything else is a radiated point, which
					// is the only case that keeps its description as the point's label.
					szDescricao = szDescricao.ToUpper();
					bInverterEstacao = false;
					if ((szDescricao == IDS_CHARRE) || (szDescricao == IDS_RE) || (szDescricao == "Re")) {
						NivCodigo = IDS_CHARRE;
					} else if ((szDescricao == IDS_CHARVANTE) ||	(szDescricao == "VA") || (szDescricao == IDS_VANTE)) {
						NivCodigo = IDS_CHARVANTE;
					} else if ((szDescricao == IDS_CHARAUXILIAR) || (szDescricao == IDS_AUX)) {
						NivCodigo = IDS_CHARAUXILIAR;
					} else if ((szDescricao == IDS_CHARINTERSECAO)) {
						NivCodigo = IDS_CHARINTERSECAO;
					} else {
						bEscreveuUmRegisto1 = true;
						NivCodigo = IDS_CHARIRRADIADO;
					}	
					
					// Azimute
					double dAngHoriz = Convert.ToDouble(szNiv10, doubleFormatProvider);
					// Zenite
					double dAngVert = Convert.ToDouble(szNiv12, doubleFormatProvider);
					// Distância inclinada
					double dDistInclin = Convert.ToDouble(szNiv13, doubleFormatProvider); 
					
					// dContaMetrica holds the vertical angle for the over-180 test below.
					dContaMetrica = dAngVert;
					if (bInverterEstacao) {
						szNiv8 = string.Format("{0:0000000.}", dAngHoriz * 10000);
						szNiv14 = string.Format("{0:0000000.}", dAngVert * 10000);
					} else {
						// Angles are scaled to seven-digit integers: 123.4567 gives 1234567, and
						// 92.5 gives 0925000.
						szNiv10 = string.Format("{0:0000000.}", dAngHoriz * 10000);
						szNiv12 = string.Format("{0:0000000.}", dAngVert * 10000);
					}
					// A zero slope distance becomes an empty field; 45.678 gives 45678.
					if (dDistInclin == 0) {
						szNiv13 = "";
					} else {
						szNiv13 = string.Format("{0,4:0.}", dDistInclin * 1000);
					}
					
					if (bPalavraChave) {
						if (!bInverterEstacao && !bEscreveuUmRegisto1) {
							NivNomeEst = "";
						}
						
						// A vertical angle above 180, such as 270, moves both angles into the
						// szNiv8 and szNiv14 slots and clears the distance; the record is then
						// written with code N after a backsight label and M otherwise.
						if (!bInverterEstacao && dContaMetrica > 180) {
							bInverterEstacao = true;
							szNiv8 = szNiv10;
							szNiv14 = szNiv12;
							szNiv10 = "";
							szNiv12 = "";
							szNiv13 = "";
						}
						
						if (bInverterEstacao) {
							if (Convert.ToDouble(szNiv14, doubleFormatProvider) != 0) {
								if (NivCodigo == IDS_CHARRE) {
									NivCodigo = "N";
								} else {
									NivCodigo = "M";
								}
								AdicionaPV(ref lstLineBuffer, ref NivCodigo, ref szNiv7, ref NivNomeEst, ref szNiv11, ref szNiv2,
								           ref szNiv8, ref szNiv9, ref szNiv14, ref szNiv4, ref szNiv5, ref szNiv13, ref szNiv16, true);
							}
							bInverterEstacao = false;
						} else {
							AdicionaPV(ref lstLineBuffer, ref NivCodigo, ref szNiv7, ref NivNomeEst, ref szNiv11, ref szNiv2,
							           ref szNiv10, ref szNiv9, ref szNiv12, ref szNiv4, ref szNiv5, ref szNiv13, ref szNiv16, !bInverterEstacao);
						}						
						bEscreveuUmRegisto = true;		//				to know if some shot was writen...
						bPalavraChave = false;
					}		
				}
			}
		}
		// If no DIST line produced a record, ma_oszBuffer is left empty, a warning is shown and
		// FormataDadosPsion is not called.
		ma_oszBuffer = new StringBuilder();

		if (bEscreveuUmRegisto) {
			for (int i = 0; i < lstLineBuffer.Count; i++) {
				string szLinhaBuffer = lstLineBuffer[i];
				ma_oszBuffer.Append(szLinhaBuffer);
			}		
		} else {  // para caso nao existirem registos de medições
			Cursor.Current = Cursors.Default;
			CPUserMessage.Show(CommunicationStringTable.IDS_NAO_MEDICOES, MessageType.Warning);
			return;
		}
				
		FormataDadosPsion();
		
		Cursor.Current = Cursors.Default;
	}	

	/** Para descobrir as unidades que parecem na linha UNIT:.
	 * 
	 * RECEIVED: UNIT: 1 0
	 * RECEIVED: UNIT: 0 1
	 * AS UNIDADES SÃO (1,0) -> PES,SECAS
	 *              E (0,1) -> METROS,GRAUS  
	 * 
	 * Esta função devolve as devidas unidades atravéz da String passada por referência. */
	void LeUnidadesCST205(List<string> arrayLinhas, ref string oszUniAng, ref string oszUniLinear)
	{
		// Every line is scanned, so when there are several UNIT lines the last one decides.
		for (int i = 0; i < arrayLinhas.Count; i++) {
			List<string> aoszDados = new List<string>();
			ParseLinhaCSV(arrayLinhas[i], ref aoszDados, ',');
			if (aoszDados[0].StartsWith("UNIT:", StringComparison.Ordinal)) {
				string oszTemp = aoszDados[0];
				oszTemp = oszTemp.Remove(0, 5);
				oszTemp = oszTemp.Trim();
				// Subtracting 48, the character code of '0', turns a digit character into its
				// value: '1' gives 1. The digit after UNIT: sets the linear unit, and the first
				// character of the second field sets the angular unit; digits other than 0 or 1
				// leave the current values.
				int uniA = oszTemp[0] - 48;

				int uniB = aoszDados[1][0] - 48;

				if (uniA == 0) {
					oszUniLinear = "M";
				} else if (uniA == 1) {
					oszUniLinear = "F";
				}

				if (uniB == 0) {
					oszUniAng = "S";
				} else if (uniB == 1) {
					oszUniAng = "C";
				}
			}
		}
	}
	
	/** Parse ao registo de medição dos pontos trigonométricos. A variável
	 * oszTipoMed	: Identifica o tipo de medição, se medição da estação/distancia
	 * oszNome		: Identifica Nome do Ponto Levantado da estação/distancia
	 * oszDesc		: Identifica Descrição do Ponto Levantado da estação/distancia
	 * oszAV		: Ângulo Vertical
	 * oszAH		: Ângulo Horizontal
	 * oszH			: Valor da medição da estação/distancia
	 * oszDI		: Distancia inclinada */
	bool ParseRegistroMedicoesCST205(string strRegistro,
	                                  ref string oszTipoMed,
	                                  ref string oszNome,
	                                  ref string oszDesc,
	                                  ref string oszAV,
	                                  ref string oszAH,
	                                  ref string oszH,
	                                  ref string oszDI)
	{
		List<string> aoszCampos = new List<string>();
		ParseLinhaCST205(strRegistro, ref aoszCampos);
		oszTipoMed = aoszCampos[0];
		// STN needs at least 8 fields and DIST at least 9; fewer fields return false before any
		// output except the type is set.
		if (( oszTipoMed == "STN" && aoszCampos.Count < 8 ) || ( oszTipoMed == "DIST" && aoszCampos.Count < 9 ) ) { 
			return false;
		}
		if (oszTipoMed == "STN") {
			oszNome = aoszCampos[1];
			// The height arrives split over two fields and is joined again with a dot: 1 and 550
			// give 1.550.
			oszH = aoszCampos[2];
			oszH = oszH + ".";
			oszH = oszH + aoszCampos[3];
			oszDesc = aoszCampos[7];
		} else if (oszTipoMed == "DIST") {
			// Example: DIST:P5,1,600,123.4567,92.1234,45,678,RE gives name P5, height 1.600,
			// horizontal angle 123.4567, vertical angle 92.1234, slope distance 45.678 and
			// description RE.
			oszNome = aoszCampos[1];
			oszH = aoszCampos[2];
			oszH = oszH + ".";
			oszH = oszH + aoszCampos[3];
			oszAH = aoszCampos[4];
			oszAV = aoszCampos[5];
			oszDI = aoszCampos[6];
			oszDI = oszDI + ".";
			oszDI = oszDI + aoszCampos[7];
			oszDesc = aoszCampos[8];
		} else {
			// Any other record type returns false, with only the type output set.
			return false;
		}
		return true;
	}
	
	/** Fraciona uma string.
	* Devolve uma List<string> por referencia com os elementos da String passada,
	* separados por vírgulas ou dois pontos.
	* */
	void ParseLinhaCST205(string oszLinha,
	                       ref List<string> oaszDados)
	{
		int i;
		// Colons become commas first, so STN:P1 splits the same way as STN,P1.
		oszLinha = oszLinha.Replace(':', ',');

		oaszDados.Clear();

		// Each pass cuts at the next comma and trims. Empty fields between two commas are kept,
		// but an empty remainder at the end is not added: a,,b, gives a, an empty field and b.
		while ((i = oszLinha.IndexOf(',', 0)) != -1) {
			string oszString = oszLinha.Substring(0, i);
			oszString = oszString.Trim();
			oaszDados.Add(oszString);
			oszLinha = oszLinha.Remove(0, i+1);
		}

		oszLinha = oszLinha.Trim();
		if (oszLinha.Length > 0) {
			oaszDados.Add(oszLinha);
		}
	}

}
}
