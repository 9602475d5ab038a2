/*
 * Converts survey text received in ma_oszBuffer into the program's internal job records and then
 * calls FormataDadosPsion. There are three record layouts: the CST205 coordinates, the 670/680
 * fieldbook or coordinates, and the 6800 fieldbook or coordinates. Each formatter first gets lines
 * from LeLinhasBuffer, which also empties the buffer. It then parses each line with a
 * layout-specific parser and scales numbers into whole-number strings. Output lines are collected
 * through AdicionaObra, AdicionaEstacao, AdicionaPV or AdicionaCoordenada. The fieldbook
 * formatters hold a station as pending until its first sighting, and turn a sighting whose
 * vertical angle exceeds 180 into an inverted sighting. If nothing usable was found, a message is
 * shown and ma_oszBuffer is left empty.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using SysaNix;
using TortaTix.Surveying;
using TortaTix.General;
using Bentley.topoGRAPH.Dialogs.DlgBasic;

namespace Bentley.topoGRAPH.Dialogs.Surveying.Communication
{
	public partial class DlgCommunicationWizard : DlgParent
	{
		/// <summary>
		/// Builds a coordinate job from CST205 lines. The header uses the job name from editJob,
		/// the "Tg3D" standard, today's date and an empty level. A line is kept only if it parses
		/// as a coordinate record with both N and E present.
		/// </summary>
		private void FormataDadosCoordCST205()
		{
			List<string> arrayDados = new List<string>();
			string jobName = editJob.Text;
			string standard = "Tg3D";
			string angleUnit = "S";
			string distUnit = "M";

			string date = DateTime.Today.ToString("dd.MM.yyyy");
			string idLevel = "";

			Cursor.Current = Cursors.WaitCursor;

			List<string> arrayLinhas = new List<string>();
			LeLinhasBuffer(ref arrayLinhas);
			LeUnidadesCST205(arrayLinhas, ref angleUnit, ref distUnit);
			AdicionaObra(ref arrayDados, jobName, standard, date, idLevel, "S");

			bool bOkCoordinates = false;

			for (int i = 0; i < arrayLinhas.Count; i++)
			{
				string str = arrayLinhas[i];
				if (str.Length == 0)
					continue;

				string oszNome, oszDesc, oszN, oszE, oszZ;

				oszNome = "";
				oszDesc = "";
				oszN = "";
				oszE = "";
				oszZ = "";

				// Each name, description and coordinate is reset to empty before parsing, so a
				// rejected line leaves nothing behind for the next iteration.
				if (!ParseRegistroCoordenadasCST205(str, ref oszNome, ref oszDesc, ref oszN, ref oszE, ref oszZ))
					continue;

				// Both N and E are required here, as in the FOIF 670/680 reader.
				if (oszE.Length <= 0 || oszN.Length <= 0)
					continue;

				// cuidado com esses valores .toString("4d")
				string x = string.Format("{0,4:0.}", Convert.ToDouble(oszE, doubleFormatProvider) * 10000d);
				// E and N are multiplied by 10000 and rounded to whole numbers, padded to at least
				// 4 characters. For example, 1234.5678 gives "12345678" and 0.01 gives " 100".
				string y = string.Format("{0,4:0.}", Convert.ToDouble(oszN, doubleFormatProvider) * 10000d);
				string z = "";
				// Z uses a factor of 1000 here, not 10000, so 12.345 gives "12345". Z stays empty
				// when the field is empty.
				if (oszZ.Length > 0)
					z = string.Format("{0,3:0.}", Convert.ToDouble(oszZ, doubleFormatProvider) * 1000d);
			
				string extra = "";

				// N (y) is passed before E (x).
				AdicionaCoordenada(ref arrayDados, ref oszNome, ref oszDesc, ref extra, ref y, ref x, ref z);
				bOkCoordinates = true;
			}


			// The buffer already holds nothing after LeLinhasBuffer. Replacing it here means that
			// on the failure path it stays empty, and on success it holds only the formatted lines
			// that FormataDadosPsion reads next.
			ma_oszBuffer = new StringBuilder();
			if (bOkCoordinates)
			{
				for (int i = 0; i < arrayDados.Count; i++)
				{
					string str = arrayDados[i];
					ma_oszBuffer.Append(str);
				}
			}
			else
			{
				Cursor.Current = Cursors.Default;
				CPUserMessage.Show(Bentley.topoGRAPH.Dialogs.Surveying.Communication.CommunicationStringTable.IDS_NAO_COORDENADAS, MessageType.Message);
				return;
			}

			FormataDadosPsion();

			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Accepts only lines whose first CST205 field is STN or CRD and which have at least 8
		/// fields. For example, "STN,P1,PV,s,100.0,200.0,10.0,MURO" gives the name P1, N 100.0, E
		/// 200.0, Z 10.0 and the description MURO. Fields 2 and 3 are ignored.
		/// </summary>
		private bool ParseRegistroCoordenadasCST205(string strRegistro,
			ref string oszNome,
			ref string oszDesc,
			ref string oszN,
			ref string oszE,
			ref string oszZ)
		{
			List<string> aDados = new List<string>();
			ParseLinhaCST205(strRegistro, ref aDados);

			string s = aDados[0];
			if ((s != "STN" && s != "CRD") || aDados.Count < 8)
				return false;

			if (s == "STN" || s == "CRD")
			{
				// STN, nom,PV CCC,s,N,E,Z,DES
				oszNome = aDados[1];
				oszN = aDados[4];
				oszE = aDados[5];
				oszZ = aDados[6];
				oszDesc = aDados[7];
			}
			else
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Reads job data for CST205 the same way as for the RUIDE layout, by handing every
		/// argument to GetFOIF_RUIDEJobData.
		/// </summary>
		private void GetCST205JobData(ref string jobName, ref string operatorName, ref DateTime date, ref EquipmentType equipmentType, ref string equipSerial, ref string tachSerial, ref AngularUnit angleUnit)
		{
			GetFOIF_RUIDEJobData(ref jobName, ref operatorName, ref date, ref equipmentType, ref equipSerial, ref tachSerial, ref angleUnit);
		}
		#region FOIF_670680

		/// <summary>
		/// Any dataType other than FIELDBOOK or COORDINATES produces no formatting at all, and the
		/// buffer is left untouched.
		/// </summary>
		private void FormataDadosFOIF670680()
		{
			if (dataType == ReceivingDataType.FIELDBOOK)
			{
				FormataDadosCadernetaFOIF670680();
			}
			else if (dataType == ReceivingDataType.COORDINATES)
			{
				FormataDadosCoordenadaFOIF670680();
			}
		}

		/// <summary>
		/// Turns 670/680 fieldbook lines into station and sighting records. A C line defines a
		/// station, which is written out only when its first E or D sighting arrives. Each sighting
		/// is classified by its description into backsight, foresight, auxiliary, intersection or
		/// radiated, and its angles and distance are scaled before being written.
		/// </summary>
		private void FormataDadosCadernetaFOIF670680()
		{
			string textoRE = CommunicationStringTable.IDS_CHARRE;
			string textoVante = CommunicationStringTable.IDS_CHARVANTE;
			string textoREInvertida = CommunicationStringTable.IDS_CHARREINVERTIDA;
			string textoVanteInvertida = CommunicationStringTable.IDS_CHARVANTEINVERTIDA;
			string textoAuxiliar = CommunicationStringTable.IDS_CHARAUXILIAR;
			string textoAuxiliarInvertida = CommunicationStringTable.IDS_CHARAUXILIARINVERTIDA;
			string textoIrradiado = CommunicationStringTable.IDS_CHARIRRADIADO;
			string textoRE1 = CommunicationStringTable.IDS_RE;
			string textoVante1 = CommunicationStringTable.IDS_VANTE;
			string textoAuxiliar1 = CommunicationStringTable.IDS_AUX;
			string textoIntersecao = CommunicationStringTable.IDS_CHARINTERSECAO;

			string oszEstacaoNome = "";
			string oszEstacaoDescNum = "";
			string oszEstacaoDescAltura = "";
			string oszPVTipo = "";
			string oszPVNome = "";
			string oszPVDescNum = "";
			string oszPVDescAltura = "";
			string oszAH = "";
			string oszAH_Bidim = "";
			string oszPVAH = "";
			string oszAV = "";
			string oszPVAV = "";
			string oszPVDescDist = "";
			string oszDI = "";
			string oszExtra = "";
			string oszInclinação = "";
			string oszS = "";


			bool bOkEstacaoAdicionada = false;
			bool bOkParcial = false;
			bool bOkMedicoes = false;
			bool bInvertid = false; //Para os telescópios invertidos
			List<string> newLines = new List<string>();
			List<string> arrayLinhas = new List<string>();
			LeLinhasBuffer(ref arrayLinhas);

			string jobName = editJob.Text;
			string operatorName = editOperator.Text;
			string jobEquipmentSN = LeEquipamentoFOIF670680(arrayLinhas);
			String date = calendarDate.Value.ToString("dd.MM.yyyy");

			AdicionaObra(ref newLines, jobName, operatorName, date, jobEquipmentSN, "S");
			AdicionaDecimoSegundo(ref newLines);

			Cursor.Current = Cursors.WaitCursor;

			bool bOkObra = false;
			double dOldAV = 0; // Pega o último AV lido para ver se muda de faixa (invertido)

			try
			{
				for (int i = 0; i < arrayLinhas.Count; i++)
				{
					string str = arrayLinhas[i];
					if (str.Length == 0)
						continue;
				
					char chCodigo = '\0';
					string oszNome = "";
					string oszDesc = "";
					string oszH = "";
				
					oszAV = "";
					oszAH = "";
					oszDI = "";


					if (!ParseRegistroMedicoesFOIF670680(str, ref chCodigo, ref oszNome, ref oszDesc, ref oszAV, ref oszAH, ref oszH, ref oszDI))
					{
						continue;
					}
				
					// A D line carries no distance. It is given a distance of "0.00" and then
					// handled as an E sighting, so its DI ends up empty at the DI step below.
					if (chCodigo == 'D')
					{
						oszDI = "0.00";
						chCodigo = 'E';
					}
				
					// Estações e visadas
					if (chCodigo == 'C' || chCodigo == 'E') //ST ou REM
					{
						string oszTemp = "";
						if (chCodigo == 'C')
						{
							bOkParcial = true;
							oszEstacaoNome = oszNome;
							// The station height is taken in metres and written in millimetres, so
							// "1.5" becomes "1500".
							oszEstacaoDescAltura = string.Format("{0:0.}", Convert.ToDouble(oszH, doubleFormatProvider) * 1000d);
							oszEstacaoDescNum = oszTemp = oszDesc;
						}
						else if (chCodigo == 'E') //REM
						{
							dOldAV = 0;
						
							// adiciona estação parcial se necessário 
							if (bOkParcial)
							{
								// The pending station is written only once, just before its first
								// sighting. A station line that has no sightings after it is never
								// written.
								AdicionaEstacao(ref newLines, ref oszEstacaoNome, ref oszEstacaoDescNum, ref oszEstacaoDescAltura, true);
								bOkParcial = false;
							}
						
							oszPVNome = oszNome;
							oszPVDescAltura = string.Format("{0:0.}", Convert.ToDouble(oszH, doubleFormatProvider) * 1000d);
							oszPVDescNum = oszTemp = oszDesc;
							bOkEstacaoAdicionada = true;
							bOkMedicoes = false;
							oszTemp = oszTemp.ToUpper();
						
							// The description is upper-cased before it is compared, so the codes
							// match regardless of case. "0" means backsight, "1" or VA means
							// foresight and "2" means auxiliary.
							if (oszTemp == "0" || oszTemp == textoRE || oszTemp == textoRE1 ||
								oszTemp == "Re")
							{
								oszPVTipo = textoRE;
							}
							else if (oszTemp == "1" || oszTemp == textoVante || oszTemp == "VA" ||
									 oszTemp == textoVante1)
							{
								oszPVTipo = textoVante;
							}
							else if (oszTemp == "2" || oszTemp == textoAuxiliar ||
									 oszTemp == textoAuxiliar1)
							{
								oszPVTipo = textoAuxiliar;
							}
							else if (oszTemp == textoIntersecao)
							{
								oszPVTipo = textoIntersecao;
							}
							else
							{
								// Only radiated points set bOkMedicoes, which keeps their
								// description. Classified sightings lose the description further
								// down, because the description was the type code.
								bOkMedicoes = true;
								oszPVTipo = textoIrradiado;
							}
                            bInvertid = false;
						
							// The angles are read as decimal degrees and passed through
							// ConverteParaSexagesimal before scaling. The distance is used as
							// read.
							double dAH = ConverteParaSexagesimal(Convert.ToDouble(oszAH, doubleFormatProvider));
							double dAV = ConverteParaSexagesimal(Convert.ToDouble(oszAV, doubleFormatProvider));
							double dDI = Convert.ToDouble(oszDI, doubleFormatProvider);

							dOldAV = dAV;

							// AH
							if (bInvertid)
							{
								oszPVAH = string.Format("{0:00000000.}", dAH * 100000d);
							}
							else
							{
								// The converted angle is scaled by 100000 and zero-padded to 8
								// digits. For example, 12.3456 becomes "01234560".
								oszAH = string.Format("{0:00000000.}", dAH * 100000d);
							}
						
							// AV
							if (bInvertid)
							{
								oszPVAV = string.Format("{0:00000000.}", dAV * 100000d);
							}
							else
							{
								oszAV = string.Format("{0:00000000.}", dAV * 100000d);
							}
						
							// DI
							if (dDI == 0)
							{
								oszDI = "";
							}
							else
							{
								// The distance is written in millimetres, padded to at least 4
								// characters. For example, 25.432 gives "25432", and a zero
								// distance gives an empty field.
								oszDI = string.Format("{0,4:0.}", dDI * 1000d);
							}

							if (bOkEstacaoAdicionada)
							{
								if (!bInvertid && !bOkMedicoes)
								{
									// A backsight, foresight, auxiliary or intersection sighting
									// drops its description text. Only radiated points pass it to
									// AdicionaPV.
									oszPVDescNum = "";
								}
							
								// AV > 180 Adiciona uma visada invertida
								if (!bInvertid && dOldAV > 180.0)
								{
									// When the vertical angle is above 180, the formatted angles
									// move into the inverted fields. The normal angle and distance
									// strings are then emptied, so only the inverted pair reaches
									// AdicionaPV.
									bInvertid = true;
								
									oszPVAH = oszAH;
									oszPVAV = oszAV;
									oszDI = oszAV = oszAH = "";
								}

								if (bInvertid)
								{
									double tempAV = Convert.ToDouble(oszPVAV, doubleFormatProvider);
									if (tempAV != 0)
									{
										if (oszPVTipo == textoRE)
											oszPVTipo = "N";
										else
											oszPVTipo = "M";

										// An inverted backsight is written with type "N" and any
										// other inverted sighting with type "M". The flag is then
										// cleared so the next sighting starts over as normal.
										AdicionaPV(ref newLines, ref oszPVTipo, ref oszPVNome, ref oszPVDescNum,
											ref oszS, ref oszPVDescAltura, ref oszPVAH, ref oszAH_Bidim, ref oszPVAV,
											ref oszExtra, ref oszInclinação, ref oszDI, ref oszPVDescDist, true);
									}

									bInvertid = false;
								}
								else
								{
									// The normal path writes the sighting with its own type and
									// the last argument true.
									AdicionaPV(ref newLines, ref oszPVTipo, ref oszPVNome, ref oszPVDescNum,
												ref oszS, ref oszPVDescAltura, ref oszAH, ref oszAH_Bidim, ref oszAV,
												ref oszExtra, ref oszInclinação, ref oszDI, ref oszPVDescDist, !bInvertid);
								}

								bOkObra = true;
								bOkEstacaoAdicionada = false;
							}
						}

					}
				}
			}
			catch (Exception ex)
			{
				// A parse or conversion error, such as a non-numeric angle, stops reading at that
				// line. Records gathered before it are still written out if any sighting was
				// already added.
				CPUserMessage.Show("FormataDadosCadernetaFOIF670680() = " + ex.Message, MessageType.Message);
			}


			ma_oszBuffer = new StringBuilder();
			if (bOkObra)
			{
				for (int i = 0; i < newLines.Count; i++)
				{
					string temp = newLines[i];
					ma_oszBuffer.Append(temp);
				}
			}
			else
			{
				Cursor.Current = Cursors.Default;
				CPUserMessage.Show(Bentley.topoGRAPH.Dialogs.Surveying.Communication.CommunicationStringTable.IDS_NAO_MEDICOES, MessageType.Message);
				return;
			}

			FormataDadosPsion();

			Cursor.Current = Cursors.Default;
		}
		
		/// <summary>
		/// Splits the buffer into lines at each '\r', drops every '\n' and skips empty lines. Text
		/// after the last '\r' is not kept. For example, "A\r\nB\r\n\r\nC" yields "A" and "B" only.
		/// </summary>
		private void LeLinhasBuffer(ref List<string> arrayLinhas)
		{
			arrayLinhas.Clear();
			string str = "";
			int len = ma_oszBuffer.Length;
			for (int i = 0; i < len; i++)
			{
				char ch = ma_oszBuffer[i];
				if (ch == '\r')
				{
					if (str.Length == 0)
						continue;
					arrayLinhas.Add(str);
					str = "";
				}
				else if (ch != '\n')
					str += ch;
			}

			// The buffer is emptied here. Every caller must rebuild ma_oszBuffer from the returned
			// lines before anything else reads it.
			ma_oszBuffer = new StringBuilder();
		}

		/// <summary>
		/// Returns the second space-separated field of the first line whose first field is "03NM",
		/// or an empty string if no line matches.
		/// </summary>
		private string LeEquipamentoFOIF670680(List<string> arrayLinhas)
		{
			for (int i = 0; i < arrayLinhas.Count; ++i)
			{
				List<string> parseArray = new List<string>();
				ParseLinhaCSV(arrayLinhas[i], ref parseArray, ' ');
				if (parseArray[0] == "03NM")
				{
					return parseArray[1];
				}
			}
			return "";
		}
		/// <summary>
		/// Splits on every single separator and trims each piece. Consecutive separators yield
		/// empty fields, and an empty line yields one empty field, so index 0 always exists.
		/// </summary>
		private void ParseLinhaCSV(string oszLinha, ref List<string> oaszDados, char separator)
		{
			oaszDados.Clear();
			string[] temp = oszLinha.Split(separator);

			for (int i = 0; i < temp.Length; ++i)
			{
				oaszDados.Add(temp[i].Trim());
			}
		}

		/// <summary>
		/// Splits one 670/680 fieldbook line on commas. Fields after the first are trimmed. Note
		/// that AV comes before AH: "E,P2,1,90.1234,45.0,1.6,25.432" gives AV 90.1234, AH 45.0,
		/// height 1.6 and distance 25.432.
		/// </summary>
		private bool ParseRegistroMedicoesFOIF670680(string strRegistro,
			ref char chCodigo,
			ref string oszNome,
			ref string oszDesc,
			ref string oszAV,
			ref string oszAH,
			ref string oszH,
			ref string oszDI)
		{
			string[] aDados = strRegistro.Split(',');
			int numArgs = aDados.Length;

			if (numArgs < 5)
				return false;

			// The record code is the first character of field 0, so "C1" is treated the same as
			// "C".
			chCodigo = aDados[0][0];

			if (chCodigo != 'C' && chCodigo != 'D' && chCodigo != 'E')
				return false;
			// C and E records need 7 fields, and D records need 6.
			if ((chCodigo == 'C' && numArgs < 7) ||
				(chCodigo == 'D' && numArgs < 6) ||
				(chCodigo == 'E' && numArgs < 7))
				return false;

			oszNome = aDados[1].Trim();
			oszDesc = aDados[2].Trim();

			// A C line only sets the name, the description and the station height from field 6.
			// The angle and distance outputs keep whatever the caller passed in.
			if (chCodigo == 'C')
			{
				oszH = aDados[6].Trim();
			}
			else
			{
				oszAV = aDados[3].Trim();
				oszAH = aDados[4].Trim();
				oszH = aDados[5].Trim();
				if (chCodigo == 'E')
					oszDI = aDados[6].Trim();
			}

			return true;
		}

		/// <summary>
		/// Treats dDec as decimal degrees, converts it to radians for CPAngle.Radian, and returns
		/// the angle's Degree property.
		/// </summary>
		private double ConverteParaSexagesimal(double dDec)
		{
			CPAngle oAngle = new CPAngle();
			oAngle.Radian = dDec * System.Math.PI / 180.0;
			return oAngle.Degree;
		}

		/// <summary>
		/// Scans the received data file for the first "03NM" line to get the equipment serial.
		/// jobName and tachSerial are never changed here.
		/// </summary>
		private void GetFOIF_670680JobData(ref string jobName, ref string operatorName, ref DateTime date, ref EquipmentType equipmentType, ref string equipSerial, ref string tachSerial, ref AngularUnit angleUnit)
		{
			// The file is looked up in AppCfg's SurveyPath under currentDataFileName. When it is
			// missing, none of the outputs are set.
			string fileName = AppCfg.Instance.SurveyPath + "\\" + currentDataFileName;
			if (!File.Exists(fileName))
			{
				CPUserMessage.Show(string.Format(CommunicationStringTable.FileNotExist, fileName), MessageType.Message);
				return;
			}

			StreamReader reader = null;
			try
			{
				reader = File.OpenText(fileName);
				if (reader == null)
				{
					CPUserMessage.Show(string.Format(CommunicationStringTable.FileOpenError, fileName), MessageType.Message);
					return;
				}

				string strLine = "";
				List<string> arrayParser;
				// Reading stops at the first "03NM" line. If there is none, equipSerial keeps the
				// value passed in.
				while ((strLine = reader.ReadLine()) != null)
				{
					arrayParser = new List<string>();
					ParseLinhaCSV(strLine, ref arrayParser, ' ');
					string header = arrayParser[0];
					if (header == "03NM")
					{
						equipSerial = arrayParser[1];
						break;
					}
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine("{0} in GetFOIF_670680JobData", ex.Message);
				if (reader != null)
					reader.Close();
				return;
			}
			reader.Close();

			// Não temos esses dados na FOIF, colocar na leitura da caderneta
			angleUnit = AngularUnit.Degree;
			// The angle unit, date, equipment type and operator are set only when the file was
			// read without an exception.
			date = DateTime.Today;
			equipmentType = EquipmentType.TotalStation;
			operatorName = "";
		}

		/// <summary>
		/// Builds a coordinate job from 670/680 A, B or C lines. The header uses a fixed job name,
		/// the "Tg3D" standard, today's date and level "1".
		/// </summary>
		private void FormataDadosCoordenadaFOIF670680()
		{
			List<string> arrayDados = new List<string>();
			DateTime now = DateTime.Today;
			string date = now.ToString("dd.MM.yyyy");
			string nameFile = "SyteTec";
			string standard = "Tg3D";
			string idLevel = "1";

			AdicionaObra(ref arrayDados, nameFile, standard, date, idLevel, "S");
			// A precision of 4 is declared for both linear values and heights. N, E and Z below
			// are each scaled by 10000, which keeps four decimal places.
			AdicionaPrecisaoLinear(ref arrayDados, 4);
			AdicionaPrecisaoCota(ref arrayDados, 4);

			Cursor.Current = Cursors.WaitCursor;

			List<string> arrayLinhas = new List<string>();
			LeLinhasBuffer(ref arrayLinhas);

			bool bOkCoordinates = false;

			for (int i = 0; i < arrayLinhas.Count; i++)
			{
				string str = arrayLinhas[i];
				if (str.Length == 0)
					continue;
				char chCodigo = '\0';
				string oszID = "";
				string oszDesc = "";
				string extra = "";
				string oszN = "";
				string oszE = "";
				string oszZ = "";
				string x;
				string y;
				string z;
				if (ParseRegistroCoordenadasFOIF670680(str, ref chCodigo, ref oszID, ref oszDesc, ref oszN, ref oszE, ref oszZ))
				{
					// A point is skipped when N or E is empty.
					if (oszE.Length <= 0 || oszN.Length <= 0)
						continue;

					// For example, E 1234.5678 becomes "12345678". Unlike the CST205 path, Z here
					// also uses a factor of 10000.
					x = string.Format("{0,4:0.}", Convert.ToDouble(oszE, doubleFormatProvider) * 10000d);
					y = string.Format("{0,4:0.}", Convert.ToDouble(oszN, doubleFormatProvider) * 10000d);
					z = "";
					if (oszZ.Length > 0)
						z = string.Format("{0,4:0.}", Convert.ToDouble(oszZ, doubleFormatProvider) * 10000d);
					extra = "";
					// N (y) is passed before E (x), the same order as in the CST205 path.
					AdicionaCoordenada(ref arrayDados, ref oszID, ref oszDesc, ref extra, ref y, ref x, ref z);
					bOkCoordinates = true;
				}
			}
			ma_oszBuffer = new StringBuilder();
			if (bOkCoordinates)
			{
				for (int i = 0; i < arrayDados.Count; i++)
				{
					string temporary = arrayDados[i];
					ma_oszBuffer.Append(temporary);
				}
			}
			else
			{
				Cursor.Current = Cursors.Default;
				CPUserMessage.Show(Bentley.topoGRAPH.Dialogs.Surveying.Communication.CommunicationStringTable.IDS_NAO_COORDENADAS, MessageType.Message);
				return;
			}

			FormataDadosPsion();

			Cursor.Current = Cursors.Default;
		}


		/// <summary>
		/// Reads an A line as name, N, E, Z, or a B or C line as name, description, N, E, Z. For
		/// example, "B,P1,MURO,100.0,200.0,10.0,x" gives N 100.0, E 200.0 and Z 10.0. A B or C line
		/// needs 7 fields even though only 6 are read.
		/// </summary>
		private bool ParseRegistroCoordenadasFOIF670680(string strRegistro,
			ref char chCodigo,
			ref string oszNome,
			ref string oszDesc,
			ref string oszN,
			ref string oszE,
			ref string oszC)
		{
			List<string> aDados = new List<string>();
			ParseLinhaCSV(strRegistro, ref aDados, ',');
			int numArgs = aDados.Count;

			if (numArgs < 5)
				return false;

			// Field 0 is trimmed by ParseLinhaCSV, so the code character is the first non-blank
			// one.
			chCodigo = aDados[0][0];

			if (chCodigo != 'A' && chCodigo != 'B' && chCodigo != 'C')
				return false;

			if ((chCodigo == 'A' && numArgs < 5) ||
				(chCodigo == 'B' && numArgs < 7) ||
				(chCodigo == 'C' && numArgs < 7))
				return false;

			int index = 1;
			oszNome = aDados[index];
			oszDesc = "";
			index++;

			// The description shifts N, E and Z one field to the right for B and C lines.
			if (chCodigo == 'B' || chCodigo == 'C')
			{
				oszDesc = aDados[index];
				index++;
			}

			oszN = aDados[index++];
			oszE = aDados[index++];
			oszC = aDados[index];

			return true;
		}
		#endregion

		#region FOIF6800

		/// <summary>
		/// FIELDBOOK selects the fieldbook path. Every other data type goes to coordinates.
		/// </summary>
		private void FormataDadosFOIF6800()
		{
			if (dataType == ReceivingDataType.FIELDBOOK)
				FormataDadosCadernetaFOIF6800();
			else
				FormataDadosCoordenadaFOIF6800();
		}

		/// <summary>
		/// Turns 6800 fieldbook lines into station and sighting records. The header comes from
		/// LeDadosCabecalhoRTS6800, and the distance unit must be meters. Only "U," records from
		/// the first one onward are read. ST opens a pending station, while BS, DP and RP become
		/// sightings. There is no exception handler here, so a non-numeric angle, height or
		/// distance throws out of this method.
		/// </summary>
		private void FormataDadosCadernetaFOIF6800()
		{
			string textoRE = CommunicationStringTable.IDS_CHARRE;
			string textoVante = CommunicationStringTable.IDS_CHARVANTE;
			string textoREInvertida = CommunicationStringTable.IDS_CHARREINVERTIDA;
			string textoVanteInvertida = CommunicationStringTable.IDS_CHARVANTEINVERTIDA;
			string textoAuxiliar = CommunicationStringTable.IDS_CHARAUXILIAR;
			string textoAuxiliarInvertida = CommunicationStringTable.IDS_CHARAUXILIARINVERTIDA;
			string textoIrradiado = CommunicationStringTable.IDS_CHARIRRADIADO;
			string textoRE1 = CommunicationStringTable.IDS_RE;
			string textoVante1 = CommunicationStringTable.IDS_VANTE;
			string textoAuxiliar1 = CommunicationStringTable.IDS_AUX;
			string textoIntersecao = CommunicationStringTable.IDS_CHARINTERSECAO;

			string oszEstacaoNome = "";
			string oszEstacaoDescNum = "";
			string oszEstacaoDescAltura = "";
			string oszPVTipo = "";
			string oszPVNome = "";
			string oszPVDescNum = "";
			string oszPVDescAltura = "";
			string oszAH = "";
			string oszAH_Bidim = "";
			string oszPVAH = "";
			string oszAV = "";
			string oszPVAV = "";
			string oszPVDescDist = "";
			string oszDI = "";
			string oszExtra = "";
			string oszInclinação = "";
			string oszS = "";


			bool bOkEstacaoAdicionada = false;
			bool bOkParcial = false;
			bool bOkMedicoes = false;
			bool bInvertid = false; //Para os telescópios invertidos
			List<string> arrayDados = new List<string>();

			List<string> arrayLinhas = new List<string>();
			LeLinhasBuffer(ref arrayLinhas);

			List<string> arrayDadosCabec = new List<string>();
			// The header list has a fixed order: 0 Scale, 1 AnglUnit, 2 DistUnit, 3 CoorType, 4
			// HA, 5 VA, 6 K, 7 Inst, 8 S/N, 9 user and 10 date.
			LeDadosCabecalhoRTS6800(arrayLinhas, ref arrayDadosCabec);

			string jobName = "";
			// The user becomes the starting operator name and the S/N value the starting equipment
			// serial. PegaDadosObraFOIF may then change them, along with the job name and the
			// date.
			string operatorName = arrayDadosCabec[9];
			string date = "";
			string equipmentSN = arrayDadosCabec[8];
			DateTime today = DateTime.Today;
			PegaDadosObraFOIF(ref jobName, ref operatorName, ref today, ref equipmentSN);
			date = today.ToString("dd.MM.yyyy");




			AdicionaObra(ref arrayDados, jobName, operatorName, date, equipmentSN, "S");

			Cursor.Current = Cursors.WaitCursor;

			string distUnit = arrayDadosCabec[2];

			// The comparison ignores case, so "Meter" and "METER" pass. Any other unit shows a
			// message and returns with ma_oszBuffer already emptied by LeLinhasBuffer.
			if (distUnit.ToLower().CompareTo("meter") != 0)
			{
				CPUserMessage.Show(Bentley.topoGRAPH.Dialogs.Surveying.Communication.CommunicationStringTable.UNIT_MUSTBE_METRIC, MessageType.Message);
				return;
			}

			bool bOkObra = false;
			double dOldAV = 0; // Pega o último AV lido para ver se muda de faixa (invertido)

			
			int ii;
			// Finds the first line starting with "U,". The records loop below starts there, so
			// header lines before it are never parsed as records.
			for (ii = 0; ii < arrayLinhas.Count; ii++)
			{
				if (arrayLinhas[ii].Substring(0, 2) == "U,")
				{
					break;
				}
			}

			string sCode = "";
			string sID = "";
			string sNAT = "";
			string sH = "";
			string sExtra = "";
			for (; ii < arrayLinhas.Count; ii++)
			{
				string linha = arrayLinhas[ii];
				if (linha.Substring(0, 2) != "U,")
					continue;
				if (linha.Length == 0)
					continue;
				if (linha.Substring(4, 0) == "U,NT")
					continue;

				// Only lines that split into exactly 13 comma fields reach this point. sCode, sID
				// and the other fields are then overwritten for the current line.
				if (!ParseRegistroMedicoesFOIF6800(linha, ref sCode, ref sID, ref sNAT, ref oszAV, ref oszAH, ref sH, ref oszDI, ref sExtra))
				{
					continue;
				}

				// The height is passed through CPMath.Fix with 3 and later scaled by 1000 into
				// millimetres, as in the 670/680 path.
				double dH = CPMath.Fix(Convert.ToDouble(sH, doubleFormatProvider), 3);

				// Codes other than ST, BS, DP and RP are skipped before any state changes.
				if (sCode != "ST" && sCode != "BS" && sCode != "DP" && sCode != "RP")
				{
					continue;
				}

				string oszTemp = "";
				// An RP record with both angles blank carries no measurement and is skipped.
				if (sCode == "RP")
				{
					oszAH = oszAH.Trim();
					oszAV = oszAV.Trim();
					if (oszAH.Length == 0 && oszAV.Length == 0)
						continue;
				}

				if (sCode == "ST")
				{
					bOkParcial = true;
					oszEstacaoNome = sID;
					oszEstacaoDescAltura = string.Format("{0:0.}", dH * 1000d);
					oszEstacaoDescNum = oszTemp = sNAT ;
				}
				else
				{
					dOldAV = 0;
					
					// adiciona estação parcial se necessário 
					if (bOkParcial)
					{
						AdicionaEstacao(ref arrayDados, ref oszEstacaoNome, ref oszEstacaoDescNum, ref oszEstacaoDescAltura, true);
						bOkParcial = false;
					}
					
					oszPVNome = sID;
					oszPVDescAltura = string.Format("{0:0.}", dH * 1000d);
					oszPVDescNum = oszTemp = sNAT ;
					bOkEstacaoAdicionada = true;
					bOkMedicoes = false;
					oszTemp = oszTemp.ToUpper();
					bInvertid = false;

					// BS is always a backsight, whatever its description says. The other codes are
					// classified by description as in the 670/680 path, except that "0" is not
					// mapped to a backsight here.
					if (sCode == "BS")
					{
						oszPVTipo = textoRE;
					}
					else if (oszTemp == "1" || oszTemp == textoVante || oszTemp == "VA" || oszTemp == textoVante1)
					{
						oszPVTipo = textoVante;
					}
					else if (oszTemp == "2" || oszTemp == textoAuxiliar || oszTemp == textoAuxiliar1)
					{
						oszPVTipo = textoAuxiliar;
					}
					else if (oszTemp == textoIntersecao)
					{
						oszPVTipo = textoIntersecao;
					}
					else
					{
						bOkMedicoes = true;
						oszPVTipo = textoIrradiado;
					}

					// Unlike the 670/680 path, these angles are not passed through
					// ConverteParaSexagesimal. An empty distance field makes this conversion
					// throw.
					double dAH = Convert.ToDouble(oszAH, doubleFormatProvider);
					double dAV = Convert.ToDouble(oszAV, doubleFormatProvider);
					double dDI = Convert.ToDouble(oszDI, doubleFormatProvider);
					
					dOldAV = dAV;

					// AH
					if (bInvertid)
					{
						oszPVAH = string.Format("{0:0000000.}", dAH * 10000d);
					}
					else
					{
						// The angle is scaled by 10000 and zero-padded to 7 digits. For example,
						// 12.3456 becomes "0123456" and 123.4567 becomes "1234567".
						oszAH = string.Format("{0:0000000.}", dAH * 10000d);
					}
					
					// AV
					if (bInvertid)
					{
						oszPVAV = string.Format("{0:0000000.}", dAV * 10000d);
					}
					else
					{
						oszAV = string.Format("{0:0000000.}", dAV * 10000d);
					}

					
					// DI
					if (dDI == 0)
					{
						oszDI = "";
					}
					else
					{
						// The distance is written in millimetres with a minimum width of 4. For
						// example, 25.432 gives "25432".
						oszDI = string.Format("{0,4:0.}", dDI * 1000d);
					}
					
					if (bOkEstacaoAdicionada)
					{
						if (!bInvertid && !bOkMedicoes)
						{
							oszPVDescNum = "";
						}
						
						// AV > 180 Adiciona uma visada invertida
						if (!bInvertid && dOldAV > 180.0)
						{
							bInvertid = true;
							
							oszPVAH = oszAH;
							oszPVAV = oszAV;
							oszDI = oszAV = oszAH = "";
						}
						
						if (bInvertid)
						{
							// As in the 670/680 path, a sighting above 180 is written only with
							// its inverted angles, with type "N" for a backsight and "M"
							// otherwise.
							double tempAV = Convert.ToDouble(oszPVAV, doubleFormatProvider);
							if (tempAV != 0)
							{
								if (oszPVTipo == textoRE)
									oszPVTipo = "N";
								else
									oszPVTipo = "M";
									
								AdicionaPV(ref arrayDados, ref oszPVTipo, ref oszPVNome, ref oszPVDescNum, ref oszS, ref oszPVDescAltura, ref oszPVAH, ref oszAH_Bidim, ref oszPVAV, ref oszExtra, ref oszInclinação, ref oszDI, ref oszPVDescDist, true);
							}
							bInvertid = false;
						}
						else
						{
							AdicionaPV(ref arrayDados, ref oszPVTipo, ref oszPVNome, ref oszPVDescNum, ref oszS, ref oszPVDescAltura, ref oszAH, ref oszAH_Bidim, ref oszAV, ref oszExtra, ref oszInclinação, ref oszDI, ref oszPVDescDist, !bInvertid);
						}
						
						bOkObra = true;
						bOkEstacaoAdicionada = false;
					}
				}
			}

			// The buffer was emptied by LeLinhasBuffer. It receives the collected lines only when
			// at least one sighting was written.
			ma_oszBuffer = new StringBuilder();
			if (bOkObra)
			{
				for (ii = 0; ii < arrayDados.Count; ii++)
				{
					string strTemp = arrayDados[ii];
					ma_oszBuffer.Append(strTemp);
				}
			}
			else
			{
				Cursor.Current = Cursors.Default;
				CPUserMessage.Show(Bentley.topoGRAPH.Dialogs.Surveying.Communication.CommunicationStringTable.IDS_NAO_MEDICOES, MessageType.Message);
				return;
			}

			FormataDadosPsion();

			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Always returns true and always adds exactly 11 entries, so the fixed indices used by the
		/// caller are safe. A key that is not found contributes an empty string.
		/// </summary>
		private bool LeDadosCabecalhoRTS6800(List<string> arrayLinhas, ref List<string> arrayCabec)
		{
			arrayCabec.Add(LeValorCabecalhoRTS6800("Scale", arrayLinhas));
			arrayCabec.Add(LeValorCabecalhoRTS6800("AnglUnit", arrayLinhas));
			arrayCabec.Add(LeValorCabecalhoRTS6800("DistUnit", arrayLinhas));
			arrayCabec.Add(LeValorCabecalhoRTS6800("CoorType", arrayLinhas));
			arrayCabec.Add(LeValorCabecalhoRTS6800("HA", arrayLinhas));
			arrayCabec.Add(LeValorCabecalhoRTS6800("VA", arrayLinhas));
			arrayCabec.Add(LeValorCabecalhoRTS6800("K", arrayLinhas));
			arrayCabec.Add(LeValorCabecalhoRTS6800("Inst", arrayLinhas));
			arrayCabec.Add(LeValorCabecalhoRTS6800("S/N", arrayLinhas));

			// Usuário e data
			string sTemp = LeValorCabecalhoRTS6800("U", arrayLinhas);
			// The U value has the form "date|user". The user is stored at index 9 and the date at
			// index 10, and a single space stands in for a missing part. For example, "|OP1" gives
			// the user OP1 and an empty date.
			List<string> aUserParse = new List<string>();
			ParseLinhaCSV(sTemp, ref aUserParse, '|');
			if (aUserParse.Count > 1)
			{
				arrayCabec.Add(aUserParse[1]);
			}
			else
			{
				arrayCabec.Add(" ");
			}

			if (aUserParse.Count > 0)
			{
				arrayCabec.Add(aUserParse[0]);
			}
			else
			{
				arrayCabec.Add(" ");
			}
			return true;
		}

		/// <summary>
		/// Uses the first line that starts with the key and splits it on ':'. Unless the key is the
		/// "U" header, the second piece is returned only if the first piece equals the key exactly.
		/// Otherwise the search moves on to later lines, and an empty string is returned if none
		/// match.
		/// </summary>
		private string LeValorCabecalhoRTS6800(string chave, List<string> arrayLinhas)
		{
			int len = chave.Length;
			for (int i = 0; i < arrayLinhas.Count; ++i)
			{
				if (arrayLinhas[i].StartsWith(chave, StringComparison.Ordinal))
				{
					List<string> aParser = new List<string>();
					string temp = arrayLinhas[i];
					ParseLinhaCSV(temp, ref aParser, ':');
					if (aParser.Count > 1)
					{
						//Assegura que a linha (header) é válida; e deixa o UserName e data juntos
						string sHeaderValido = aParser[0];
						string sTemp1 = ""; //Guarda valor da var no formato string
						// A U header returns its Date and User values joined by '|'. A line that
						// starts with the key but has no Date or User piece lets the search
						// continue.
						if (sHeaderValido[0] == 'U')
						{
							for (int j = 0; j < aParser.Count; j++)
							{
								// The piece after "Date" is cut at its first comma. When the line
								// has exactly 10 pieces, the result is returned as "date| " with
								// no user.
								if (aParser[j].IndexOf("Date") != -1)
								{
									string vTemp1 = aParser[j + 1];
									List<string> aParser1 = new List<string>();
									ParseLinhaCSV(vTemp1, ref aParser1, ',');
									sTemp1 = aParser1[0];
									if (aParser.Count == 10)
									{
										sTemp1 = sTemp1 + "| ";
										return sTemp1;
									}
								}
								// The piece after "User" is appended after a '|'. If no Date piece
								// came first, the result starts with '|' and the date part is
								// empty.
								if (aParser[j].IndexOf("User") != -1)
								{
									sTemp1 = sTemp1 + "|";
									sTemp1 = sTemp1 + aParser[j + 1];
									return sTemp1;
								}
							}

						}
						else if (sHeaderValido == chave)
						{
							// For example, the line "DistUnit:meter" with the key "DistUnit"
							// returns "meter".
							return aParser[1];
						}
					}
				}
			}
			return "";
		}

		/// <summary>
		/// Reads a 13-field 6800 record. Field 1 is the code, 2 the point id, 3 the distance, 4 AH,
		/// 5 AV, 9 the instrument height, 10 the target height, 11 the description and 12 the extra
		/// value.
		/// </summary>
		private bool ParseRegistroMedicoesFOIF6800(string strRegistro, ref string oszCodigo, ref string oszNome, ref string oszDesc, ref string oszAV, ref string oszAH, ref string oszH, ref string oszDI, ref string oszExtra)
		{
			List<string> aDados = new List<string>();
			ParseLinhaCSV(strRegistro, ref aDados, ',');

			// A line with any other field count is rejected. This covers header lines, which the
			// caller may also pass in.
			if (aDados.Count != 13)
				return false;

			oszCodigo = aDados[1];
			oszNome = aDados[2];
			oszH = aDados[9];
			oszDesc = aDados[11];
			oszExtra = aDados[12];

			// An ST record keeps the instrument height from field 9 and returns before the angles
			// and distance are read. The caller's previous angle strings are left unchanged.
			if (oszCodigo == "ST")
				return true;

			oszH = aDados[10];
			oszAV = aDados[5];
			oszAH = aDados[4];
			oszDI = aDados[3];


			return true;
		}

		#endregion


    }
}
