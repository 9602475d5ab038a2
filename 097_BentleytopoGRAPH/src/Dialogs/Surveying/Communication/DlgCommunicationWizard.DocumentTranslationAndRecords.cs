/*
 * Converts between a pipe-delimited line format and the wizard's field-book and coordinate
 * documents. TranslateMedToFieldBook and TranslateCorToCoordinate read the lines, apply the
 * precision and angle-unit marker lines, and fill the documents before saving them.
 * CreateSurveySession has to run before any '&' reading line is translated, because the session
 * object it creates receives the stations. GetFirstPsionJobData and GetJobDataFromPsionLine pull
 * only the job header. The Adiciona* helpers write the same format in the other direction, one
 * CRLF-terminated string per line.
 */
#region Usings
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Bentley.topoGRAPH.Dialogs.DlgBasic;
using SysaNix;
using TortaTix.Surveying;
using TortaTix.Surveying.Coordinates;
using CPGraphic.Document;
#endregion

namespace Bentley.topoGRAPH.Dialogs.Surveying.Communication
{
	public partial class DlgCommunicationWizard : DlgParent
	{
		/// <summary>
		/// Builds stations and sighted points in the current session (ma_poSecLei) from the lines.
		/// It carries state from line to line: the active station, whether one has been opened
		/// since the last '@' (bCriaEstacao), and whether a point has been started (bCriaPV).
		/// Returns false if no line starts with 0x05 or no session exists. Returns true with no
		/// save on a second '#' line. Otherwise it returns the result of SaveFormattedDocument.
		/// </summary>
		private bool TranslateMedToFieldBook(List<string> MedArray)
		{
			bool bFirstJobLine = true;

			// Divisor for distances, replaced by a '§n' line; e.g. '§3' gives 10^3, so a raw
			// distance of 12345 becomes 12.345.
			double dDistPrec = 1000.00;
			int i = 0;
			bool bValidObra = false;
			bool bCriaPonto = true;

			try
			{
				// Pre-pass: at least one line must start with character 0x05 before anything is
				// translated.
				for (i = 0; i < MedArray.Count(); i++)
				{
					if (MedArray[i][0] == 0x05)
					{
						bValidObra = true;
						break;
					}
				}

				if (!bValidObra)
				{
					CPUserMessage.Show(string.Format(CommunicationStringTable.MedFileInvalid, this.currentDataFileName));
					return false;
				}

				bool bCriaEstacao = false;
				bool bCriaPV = false;
				// Copy sources for the first non-backsight point opened at each station, set when
				// a backsight ('R') line is read.
				CPSurveySightedPointTS ma_poOldVisTot = null;
				CPSurveySightedPointTach ms_poOldVisTachy = null;
				bool bAngGrados = false;

				try
				{
					for (i = 0; i < MedArray.Count(); i++)
					{
						string[] MedArraySplit = MedArray[i].Split('|');
						if (MedArraySplit[0].Length == 0)
							continue;

						bool bLinhaPV = false;

						// Only the middle fields are checked, from the second field to the one
						// before the last, so an empty trailing field does not count as data.
						for (int j = 1; j < MedArraySplit.Length - 1; j++)
						{
							string strVal = MedArraySplit[j];
							if (strVal.Length > 0)
							{
								bLinhaPV = true;
								break;
							}
						}
						// Lines with no data are skipped unless their first field, after leading
						// 0x05 characters are trimmed, starts with '§' or '^'.
						if (!bLinhaPV && MedArraySplit[0].TrimStart((char)0x05).IndexOfAny(new char[] { '§', '^' }) != 0)
							continue;

						if (MedArraySplit[0][0] == 0x05)       // Elimina ^E presente na leitura em Psion II
							MedArraySplit[0] = MedArraySplit[0].Remove(0, 1);

						if (MedArraySplit[0][0] == '&' && !bCriaPonto)
							continue;

						switch (MedArraySplit[0][0])
						{

							// Makes every later angle go through ParseAngle with bAngGrados set.
							case '^':
								bAngGrados = true;
								continue;

							case '§':
								// The digits after the marker are the exponent, so '§2' divides
								// later distances by 100.
								int nprec = Convert.ToInt32(MedArraySplit[0].Trim().Remove(0, 1));
								dDistPrec = Math.Pow(10, nprec);
								continue;

							// A job start: a previous job's document is cleaned up, and the
							// station and point flags are reset, so the next sight line clones a
							// station.
							case '@':
								if (!bFirstJobLine)
									this.ClenUpFieldBookDoc(this.fieldbookDoc);
								bCriaEstacao = bCriaPV = false;
								this.ma_poEstacao = null;
								continue;

							// The first '#' line only clears bFirstJobLine. A later one hands its
							// line to FillPsionJobData and leaves at once, skipping the cleanup
							// and save below.
							case '#':
								if (!bFirstJobLine)
								{
									FillPsionJobData(MedArray[i]);
									return true;
								}
								bFirstJobLine = false;
								continue;

							case '&':
								break;

							default:
								continue;
						}

						#region Psion Inteligent
						// Readings need the session created by CreateSurveySession; without one
						// the translation stops with false.
						if ((this.ma_poSecLei == null))
							return false;

						char tipo_linha = MedArraySplit[0][1];
						bool direit_reverso_psion = false;

						if (tipo_linha != 'E')
						{
							direit_reverso_psion = VerticalAngleIsReverse(MedArraySplit[5].Trim(), bAngGrados);
							if (direit_reverso_psion)
							{
								if (tipo_linha == 'R')
									tipo_linha = 'N';
								else if (tipo_linha == 'A' || tipo_linha == 'V' || tipo_linha == 'I' || tipo_linha == 'X')
									tipo_linha = 'M';
							}
						}

						if (tipo_linha == 'E')					//Estacao
						{
							this.ma_poEstacao = new CPSurveyStation();
							ma_poSecLei.Stations.Add(this.ma_poEstacao);
							this.ma_poEstacao.Name = MedArraySplit[1].Trim();
							this.ma_poEstacao.Description = MedArraySplit[2].Trim();
							string valor = MedArraySplit[3].Trim();
							// Height is divided by 1000, e.g. 1550 gives 1.55. An empty field
							// stores PositiveInfinity as the no-value marker.
							this.ma_poEstacao.InstrumentHeight = (valor.Length == 0) ? double.PositiveInfinity : Convert.ToDouble(valor, doubleFormatProvider) / 1000;
							bCriaEstacao = true;
							bCriaPV = false;
						}

						else if (tipo_linha == 'R' || tipo_linha == 'A' || tipo_linha == 'V' || tipo_linha == 'I' || tipo_linha == 'X')                                // Ré / Vante / Intermediário / Auxiliar
						{
							// A reading with no station opened since the last '@' line gets a new
							// station copying the previous one's name, description and height.
							// With no previous station at all, the line is dropped.
							if (!bCriaEstacao)
							{
								#region Cria nova Estacao c/ o Último PV
								if (ma_poEstacao != null)
								{
									CPSurveyStation nova_estacao = new CPSurveyStation();
									nova_estacao.InstrumentHeight = this.ma_poEstacao.InstrumentHeight;
									nova_estacao.Name = this.ma_poEstacao.Name;
									nova_estacao.Description = this.ma_poEstacao.Description;

									this.ma_poEstacao = nova_estacao;
									ma_poSecLei.Stations.Add(this.ma_poEstacao);
									bCriaEstacao = true;
								}
								else
									continue;
								#endregion
							}

							// The first non-backsight reading at a station clones the last
							// backsight point, if one exists, via the copy constructor. Later
							// readings get fresh points. Only total-station points are added to
							// the station here.
							if (tipo_linha != 'R' && !bCriaPV)
							{
								#region Cria novo PV
								if (this.EquipmentType != EquipmentType.Theodolite)
								{
									if (ma_poOldVisTot == null)
										ma_poVisTot = new CPSurveySightedPointTS();
									else
										ma_poVisTot = new CPSurveySightedPointTS(ma_poOldVisTot);
									this.ma_poEstacao.AddSightedPoint(ma_poVisTot);
								}
								else
								{
									if (ms_poOldVisTachy == null)
										ActualTachPoint = new CPSurveySightedPointTach();
									else
										ActualTachPoint = new CPSurveySightedPointTach(ms_poOldVisTachy);
								}
								bCriaPV = true;
								#endregion
							}

							else if (this.EquipmentType != EquipmentType.Theodolite)
							{
								ma_poVisTot = new CPSurveySightedPointTS();
								this.ma_poEstacao.AddSightedPoint(ma_poVisTot);
							}
							else
							{
								ActualTachPoint = new CPSurveySightedPointTach();
							}

							if (tipo_linha == 'I' || tipo_linha == 'X')
							{
								pointType = (tipo_linha == 'I') ? SightType.Intersection : SightType.RadialShot;
							}
							else if (tipo_linha == 'A')
							{
								pointType = SightType.Auxiliary;
							}
							else if (tipo_linha == 'V')
							{
								pointType = SightType.ForeSight;
							}
							else
							{
								// A backsight is remembered as the copy source for the next
								// station's first foresight-type point, and bCriaPV is set so
								// later readings get fresh points.
								if (this.EquipmentType != EquipmentType.Theodolite)
									ma_poOldVisTot = ma_poVisTot;
								else
									ms_poOldVisTachy = ActualTachPoint;

								this.pointType = SightType.BackSight;
								bCriaPV = true;
							}

							if (this.EquipmentType != EquipmentType.Theodolite)
								DefinePoint(MedArraySplit, ma_poVisTot, pointType);
							else
								DefinePoint(MedArraySplit, ActualTachPoint, pointType);

							if (this.EquipmentType != EquipmentType.Theodolite)
							{
								this.ma_poVisTot.TypeOfReading = ReadingType.Clockwise;

								string strAH;

								strAH = MedArraySplit[3].Trim();
								// Signal height uses a fixed divisor of 1000, while both distances
								// use the '§' divisor; empty fields become null.
								this.ma_poVisTot.SignalHeight = (strAH.Length != 0) ? Convert.ToDouble(strAH, doubleFormatProvider) / 1000.0 : null;

								strAH = MedArraySplit[4].Trim();
								this.ma_poVisTot.DirectHorizontalAngle = ParseAngle(strAH, bAngGrados);

								strAH = MedArraySplit[5].Trim();
								this.ma_poVisTot.DirectVerticalAngle = ParseAngle(strAH, bAngGrados);

								strAH = MedArraySplit[6].Trim();
								this.ma_poVisTot.SlopeDistance = (strAH.Length != 0) ? (double?)Convert.ToDouble(strAH, doubleFormatProvider) / dDistPrec : null;

								strAH = MedArraySplit[7].Trim();
								this.ma_poVisTot.HorizontalDistance = (strAH.Length != 0) ? (double?)Convert.ToDouble(strAH, doubleFormatProvider) / dDistPrec : null;
							}
							else
							{
								string strVal;
								strVal = MedArraySplit[3].Trim();
								// Tachymeter wire readings (fields 3, 8, 9) are divided by 1000,
								// with PositiveInfinity for empty fields, as for the station
								// height.
								this.ActualTachPoint.FioMedio = (strVal.Length == 0) ? double.PositiveInfinity : Convert.ToDouble(strVal, doubleFormatProvider) / 1000.0;

								strVal = MedArraySplit[4].Trim();
								this.ActualTachPoint.DirectHorizontalAngle = ParseAngle(strVal, bAngGrados);

								strVal = MedArraySplit[5].Trim();
								this.ActualTachPoint.DirectVerticalAngle = ParseAngle(strVal, bAngGrados);

								strVal = MedArraySplit[6].Trim();
								this.ActualTachPoint.SlopeDistance = (strVal.Length != 0) ? (double?)Convert.ToDouble(strVal, doubleFormatProvider) / dDistPrec : null;

								strVal = MedArraySplit[7];

								strVal = MedArraySplit[8].Trim();
								this.ActualTachPoint.FioSuperior = (strVal.Length == 0) ? double.PositiveInfinity : Convert.ToDouble(strVal, doubleFormatProvider) / 1000.0;

								strVal = MedArraySplit[9].Trim();
								this.ActualTachPoint.FioInferior = (strVal.Length == 0) ? double.PositiveInfinity : Convert.ToDouble(strVal, doubleFormatProvider) / 1000.0;
							}

							if (this.EquipmentType != EquipmentType.Theodolite)
								this.ma_poVisTot.Equipment = ma_oEquipPrinc;
						}
						else
						{
							direit_reverso_psion = true;
						}

						// Reverse angles go onto ma_poVisTot, the point created by the preceding
						// direct reading, so an N or M line must follow its direct line.
						if (direit_reverso_psion)
						{
							if (tipo_linha == 'N')
							{
								string strDir;
								strDir = MedArraySplit[4].Trim();
								this.ma_poVisTot.ReverseHorizontalAngle = ParseAngle(strDir, bAngGrados);

								strDir = MedArraySplit[5].Trim();
								this.ma_poVisTot.ReverseVerticalAngle = ParseAngle(strDir, bAngGrados);
								// After a reverse backsight, bCriaPV is set, so the following
								// readings get fresh points rather than clones.
								bCriaPV = true;
							}
							else
							{
								string strDir;
								strDir = MedArraySplit[4].Trim();
								this.ma_poVisTot.ReverseHorizontalAngle = ParseAngle(strDir, bAngGrados);

								strDir = MedArraySplit[5].Trim();
								this.ma_poVisTot.ReverseVerticalAngle = ParseAngle(strDir, bAngGrados);
							}
						}
						#endregion
					}
				}

				catch (Exception ex)
				{
					// A parse error stops the loop, but the partial document is still cleaned up
					// and saved below; i tells which line failed.
					Console.WriteLine(string.Format("{0} in line = {1} - TranslateMedToFieldBook()", ex.Message, i));
				}

				this.ClenUpFieldBookDoc(this.fieldbookDoc);
				return this.SaveFormattedDocument(true);
			}

			catch (Exception ex)
			{
				Console.WriteLine(string.Format("{0} em TranslateMedToFieldBook -  - DlgCommuncationWizard", ex.Message));
			}
			return false;
		}

		/// <summary>
		/// Adds one CPCoordinate per '&amp;' line after the 0x05 pre-check. '§n' sets the divisor
		/// for the horizontal fields and '£n' the one for height. A second '#' line goes to
		/// FillPsionJobData and returns true without saving.
		/// </summary>
		private bool TranslateCorToCoordinate(List<string> MedArray)
		{
			bool isFirstJobPoint = true;

			// Defaults: horizontal values divided by 10000, height by 1000; e.g. raw 1234567
			// becomes 123.4567.
			double Esca = 10000.00;
			double Alti = 1000.00;

			int i = 0;

			bool bValidObra = false;

			try
			{
				for (i = 0; i < MedArray.Count(); i++)
				{
					if (MedArray[i][0] == 0x05)
					{
						bValidObra = true;
						break;
					}
				}

				if (!bValidObra)
				{
					CPUserMessage.Show(string.Format(CommunicationStringTable.CorFileInvalid, this.currentDataFileName));
					return false;
				}

				for (i = 0; i < MedArray.Count(); i++)
				{
					string[] MedArraySplit = MedArray[i].Split('|');

					if (MedArraySplit[0].Length == 0)
						continue;

					if (MedArraySplit[0][0] == 0x05)       // Elimina ^E presente na leitura em Psion II
						MedArraySplit[0] = MedArraySplit[0].Remove(0, 1);

					switch (MedArraySplit[0][0])
					{
						case '@':
							continue;

						case '§':
							int nprec = Convert.ToInt32(MedArraySplit[0].Trim().Remove(0, 1));
							Esca = Math.Pow(10, nprec);
							continue;

						case '£':
							int nprecAlt = Convert.ToInt32(MedArraySplit[0].Trim().Remove(0, 1));
							Alti = Math.Pow(10, nprecAlt);
							continue;

						case '#':
							if (!isFirstJobPoint)
							{
								FillPsionJobData(MedArray[i]);
								return true;
							}

							isFirstJobPoint = false;
							continue;

						case '&':
							break;

						default:
							continue;
					}

					// Drops the '&' so field 0 holds only the point name.
					MedArraySplit[0] = MedArraySplit[0].Remove(0, 1);
					string ponto = MedArraySplit[0].Trim();
					string code = MedArraySplit[1].Trim();
					string strX = MedArraySplit[2].Trim();
					double north = (strX.Length == 0) ? double.PositiveInfinity : Convert.ToDouble(strX, doubleFormatProvider) / Esca;
					string strY = MedArraySplit[3].Trim();
					double east = (strY.Length == 0) ? double.PositiveInfinity : Convert.ToDouble(strY, doubleFormatProvider) / Esca;
					string strZ = MedArraySplit[4].Trim();
					double alti = (strZ.Length == 0) ? double.PositiveInfinity : Convert.ToDouble(strZ, doubleFormatProvider) / Alti;

					// Field 2 is stored as north and field 3 as east; the constructor takes east
					// before north.
					this.coordinateDoc.CoordinatePoints.Add(new CPCoordinate(ponto, code, east, north, alti));
				}

				return this.SaveFormattedDocument(true);
			}

			catch (Exception ex)
			{
				Console.WriteLine(string.Format("{0} em TranslateCorToCoordinate - DlgCommuncationWizard", ex.Message));
			}
			return false;
		}

		/// <summary>
		/// Appends a new session named from the current count plus one and makes it the target of
		/// later readings. It also sets the document's name and date, EquipmentType, angleUnit and
		/// the main equipment. Fields used: 1 operator, 2 date, 3 model, 4 serial, 6 angle unit.
		/// </summary>
		public void CreateSurveySession(string[] sessionArray)
		{
			int qtdSecao = this.fieldbookDoc.SurveySessions.Count;

			string strOper = sessionArray[1].Trim();

			this.ma_poSecLei = new CPSurveySession();
			this.ma_poSecLei.Name = this.ma_poSecLei.Name = string.Format(SurveyStringTable.SessionNumber, (qtdSecao + 1));
			this.fieldbookDoc.SurveySessions.Add(this.ma_poSecLei);
			this.ma_poSecLei.OperatorName = strOper;
			this.fieldbookDoc.Name = this.jobName;

			string strDia = "";
			string strMes = "";
			string strAno = "";
			string strData = sessionArray[2].Trim();
			strData = strData.Replace('-', '.');
			strData = strData.Replace('/', '.');
			// Dates accept '-', '/' or '.' as separators and are read day first; e.g. '05-07-98'
			// gives 5 July 1998, and a year of '03' gives 2003.
			string[] strDataSplit = strData.Split('.');
			strDia = strDataSplit[0];
			strMes = strDataSplit[1];
			strAno = strDataSplit[2];

			if (strDia.Length != 0 && strMes.Length != 0 && strAno.Length != 0)
			{
				int dia = Convert.ToInt16(strDia);
				int mes = Convert.ToInt16(strMes);
				int ano = Convert.ToInt16(strAno);

				if (ano < 80)
					ano += 2000;
				else
					ano += 1900;

				// Out-of-range day or month values fall back to 1.
				if (dia < 1 || dia > 31)
					dia = 1;
				if (mes < 1 || mes > 12)
					mes = 1;

				this.ma_poSecLei.Date = new DateTime(ano, mes, dia, 0, 0, 0);
			}
			else
				this.ma_poSecLei.Date = new DateTime(DateTime.UtcNow.Year, DateTime.UtcNow.Month, DateTime.UtcNow.Day, DateTime.UtcNow.Hour, DateTime.UtcNow.Minute, DateTime.UtcNow.Second);

			this.fieldbookDoc.Date = this.ma_poSecLei.Date;

			string strModelo = sessionArray[3].Trim();
			// Model digits 1–3 mean total station, 4–5 GNSS, 6 theodolite; any other first
			// character leaves EquipmentType as it was.
			switch (strModelo[0])
			{
				case '1':
				case '2':
				case '3': EquipmentType = EquipmentType.TotalStation;
					break;
				case '4':
				case '5': EquipmentType = EquipmentType.GNSS;
					break;
				case '6': EquipmentType = EquipmentType.Theodolite;
					break;
			}

			string strEquipamento = "";

			string strUniAng = "";
			strUniAng = sessionArray[6].Trim();
			// Only a leading 'S' selects degrees; any other character gives grades.
			angleUnit = (strUniAng[0] == 'S') ? AngularUnit.Degree : AngularUnit.Grade;

			if (EquipmentType == EquipmentType.TotalStation)
			{
				strEquipamento = sessionArray[4].Trim();

				// An empty or non-numeric serial takes the first entry of the equipment list.
				// Otherwise the serial is looked up, and if nothing matches, a new total station
				// is added and the list is saved to the equipment file.
				if (strEquipamento == "" || !CPUtils.IsNumeric(strEquipamento, "."))
					ma_oEquipPrinc = equipmentList[0];
				else
					ma_oEquipPrinc = equipmentList.FindByTypeAndSerial(EquipmentType.TotalStation, strEquipamento);

				if (ma_oEquipPrinc == null)
				{
					ma_oEquipPrinc = new CPEquipment();
					ma_oEquipPrinc.Name = "New Total Station";
					ma_oEquipPrinc.SerialNumber = strEquipamento;
					ma_oEquipPrinc.EquipmentType = EquipmentType.TotalStation;
					ma_oEquipPrinc.ReadingUnit = this.angleUnit;
					equipmentList.Add(ma_oEquipPrinc);
					equipmentList.Save(AppCfg.Instance.EquipmentFilePath);
				}
			}
			else if (EquipmentType == EquipmentType.GNSS)
			{
				sessionArray[4].Trim();
				sessionArray[5].Trim();
				ma_oEquipPrinc = new CPEquipment();
			}
			else
				sessionArray[4].Trim();

			this.ma_poSecLei.Equipment = ma_oEquipPrinc;
		}

		/// <summary>
		/// Sets the sight type, name (field 1) and description (field 2) on the point. A
		/// description starting with '.' has that character replaced by '#', e.g. '.ABC' becomes
		/// '#ABC'.
		/// </summary>
		public void DefinePoint(string[] medLineArray, CPSurveySightedPoint point, SightType type)
		{
			point.TypeOfSight = type;
			point.Name = medLineArray[1];
			point.Description = medLineArray[2];

			//Tratatemnto para pontos não identificado "."
			if (point.Description.Length != 0 && point.Description[0] == '.')
			{
				string descAux = "#" + point.Description.Substring(1);
				point.Description = descAux;
			}
		}

		/// <summary>
		/// Opens the data file under the survey path and parses the first line with '@' and '#' at
		/// positions 1 and 2. The ref arguments stay unchanged if the file is missing or no such
		/// line exists. Errors are logged, and the reader is closed in finally.
		/// </summary>
		private void GetFirstPsionJobData(ref string jobName, ref string operatorName, ref DateTime date, ref EquipmentType equipmentType, ref string equipSerial, ref string tachSerial, ref AngularUnit angleUnit)
		{
			string filePath = string.Format(@"{0}\{1}", AppCfg.Instance.SurveyPath, this.currentDataFileName);

			if (!File.Exists(filePath))
			{
				CPUserMessage.Show(string.Format(CommunicationStringTable.FileNotExist, filePath));
				return;
			}

			StreamReader SR = null;

			try
			{
				SR = File.OpenText(filePath);

				if (SR == null)
				{
					CPUserMessage.Show(string.Format(CommunicationStringTable.FileOpenError, filePath));
					return;
				}

				string sLinha = "";

				while ((sLinha = SR.ReadLine()) != null)
				{
					if (sLinha[1] == '@' && sLinha[2] == '#')
					{
						// Removing two characters leaves '#job|...', which GetJobDataFromPsionLine
						// trims further.
						sLinha = sLinha.Remove(0, 2);
						GetJobDataFromPsionLine(sLinha, ref jobName, ref operatorName, ref date, ref equipmentType, ref equipSerial, ref tachSerial, ref angleUnit);

						break;
					}
				}
			}

			catch (Exception ex)
			{
				Console.WriteLine(string.Format("{0} in GetPsionJobData", ex.Message));
			}

			finally
			{
				if (SR != null)
					SR.Close();
			}
		}

		private void GetJobDataFromPsionLine(string strLine, ref string jobName, ref string operatorName, ref DateTime date, ref EquipmentType equipmentType, ref string equipSerial, ref string tachSerial, ref AngularUnit angleUnit)
		{
			string[] arrayLine = strLine.Split('|');

			// Removes the first character of the job field and then one more leading '#' if
			// present.
			jobName = arrayLine[0].Trim().Remove(0, 1);
			if (jobName[0] == '#')
				jobName = jobName.Remove(0, 1);

			operatorName = arrayLine[1].Trim();

			string strDia = "";
			string strMes = "";
			string strAno = "";
			string strData = arrayLine[2].Trim();
			strData = strData.Replace('-', '.');
			strData = strData.Replace('/', '.');
			string[] strDataSplit = strData.Split('.');
			strDia = strDataSplit[0];
			strMes = strDataSplit[1];
			strAno = strDataSplit[2];

			if (strDia.Length != 0 && strMes.Length != 0 && strAno.Length != 0)
			{
				int dia = Convert.ToInt16(strDia);
				int mes = Convert.ToInt16(strMes);
				int ano = Convert.ToInt16(strAno);

				if (ano < 80)
					ano += 2000;
				else
					ano += 1900;

				if (dia < 1 || dia > 31)
					dia = 1;
				if (mes < 1 || mes > 12)
					mes = 1;

				date = new DateTime(ano, mes, dia, 0, 0, 0);
			}
			else
				date = new DateTime(DateTime.UtcNow.Year, DateTime.UtcNow.Month, DateTime.UtcNow.Day, DateTime.UtcNow.Hour, DateTime.UtcNow.Minute, DateTime.UtcNow.Second);

			// Same model-digit mapping as CreateSurveySession, written to the ref equipmentType.
			string strModelo = arrayLine[3].Trim();

			switch (strModelo[0])
			{
				case '1':
				case '2':
				case '3': equipmentType = EquipmentType.TotalStation;
					break;

				case '4':
				case '5': equipmentType = EquipmentType.GNSS;
					break;

				case '6': equipmentType = EquipmentType.Theodolite;
					break;
			}

			string strEquipamentoRaw = "";

			// Which serial fields are read depends on the dialog's EquipmentType property: field 4
			// for a total station, fields 4 and 5 for GNSS, and field 4 as the tach serial
			// otherwise.
			if (EquipmentType == EquipmentType.TotalStation)
				equipSerial = arrayLine[4].Trim();

			else if (EquipmentType == EquipmentType.GNSS)
			{
				equipSerial = arrayLine[4].Trim();
				tachSerial = arrayLine[5].Trim();
			}

			else
				tachSerial = arrayLine[4].Trim();

			strEquipamentoRaw = arrayLine[6].Trim();

			angleUnit = (strEquipamentoRaw[0] == 'S') ? AngularUnit.Degree : AngularUnit.Grade;
		}

		/// <summary>
		/// Writes the job header line as 0x05, '@', '#', then job|operator|date|1|equipment||unit|.
		/// Model digit '1' is read back as a total station, and field 5 is left empty.
		/// </summary>
		private void AdicionaObra(ref List<string> aArquivo, string oszObra, string oszOperador, string oszData, string oszEquipamento, string oszUniAng = "S")
		{
			string strLine = "";
			strLine += (char)0x05;
			strLine += '@';

			strLine += '#';
			strLine += oszObra;
			strLine += '|';

			strLine += oszOperador;
			strLine += '|';

			strLine += oszData;
			strLine += '|';

			//Tipo de equipamento
			strLine += '1';
			strLine += '|';

			strLine += oszEquipamento;
			strLine += '|';

			strLine += '|';

			strLine += oszUniAng;
			strLine += '|';

			strLine += (char)13;
			strLine += (char)10;
			aArquivo.Add(strLine);
		}

		/// <summary>
		/// Writes '§n|' plus CRLF; the readers split on '|' and use n as a power of ten, so n = 3
		/// divides distances by 1000.
		/// </summary>
		private void AdicionaPrecisaoLinear(ref List<string> aArquivo, int nPrec)
		{
			string strLine = "";
			string strValorRounded = "";
			strValorRounded = string.Format("{0}{1}", nPrec, '|');

			strLine += '§';
			strLine += strValorRounded;

			strLine += (char)13;
			strLine += (char)10;
			aArquivo.Add(strLine);
		}

		/// <summary>
		/// Writes '£n|' plus CRLF, which only TranslateCorToCoordinate reads, setting the height
		/// divisor to 10^n.
		/// </summary>
		private void AdicionaPrecisaoCota(ref List<string> aArquivo, int nPrec)
		{
			string strLine = "";
			string strValorRounded = "";
			strValorRounded = string.Format("{0}{1}", nPrec, '|');

			strLine += '£';
			strLine += strValorRounded;

			strLine += (char)13;
			strLine += (char)10;
			aArquivo.Add(strLine);
		}

		/// <summary>
		/// Writes a bare '^' line, which makes TranslateMedToFieldBook parse every later angle with
		/// bAngGrados set.
		/// </summary>
		private void AdicionaDecimoSegundo(ref List<string> aArquivo)
		{
			string strLine = "^";

			strLine += (char)13;
			strLine += (char)10;
			aArquivo.Add(strLine);
		}

		/// <summary>
		/// Writes '&amp;E|station|description|HI|' followed by six more separators, matching the
		/// fields the reader takes for a station (1 name, 2 description, 3 height). Only field-book
		/// transfers write the line, but bLimpa clears the ref strings in every case.
		/// </summary>
		private void AdicionaEstacao(ref List<string> aArquivo, ref string oszEstacao, ref string oszDescEstacao, ref string oszHI, bool bLimpa = true)
		{
			if (this.dataType == ReceivingDataType.FIELDBOOK)
			{
				string strLine = "";
				strLine += '&';					//Inicio de Linha
				strLine += 'E';					//Estação
				strLine += '|';
				strLine += oszEstacao;			//Estação
				strLine += '|';
				strLine += oszDescEstacao;		//Descrição Estação
				strLine += '|';
				strLine += oszHI;				//HI
				strLine += '|';
				strLine += '|';
				strLine += '|';
				strLine += '|';
				strLine += '|';
				strLine += '|';
				strLine += '|';

				strLine += (char)13;
				strLine += (char)10;

				aArquivo.Add(strLine);
			}

			if (bLimpa)
			{
				oszEstacao = "";
				oszDescEstacao = "";
				oszHI = "";
			}
		}

		/// <summary>
		/// Writes a reading line '&amp;type|point|description+code|HS|AH|AV|DI|DH|||'. Field
		/// positions match what TranslateMedToFieldBook reads; fields 8 and 9 stay empty, so a
		/// theodolite reader stores PositiveInfinity for them. When both reverse angles are
		/// present, a second N or M line repeats the reading with them.
		/// </summary>
		private void AdicionaPV(ref List<string> aArquivo, ref string oszTipo, ref string oszPV, ref string oszDescPV, ref string oszCodLinha, ref string oszHS, ref string oszAH, ref string oszAH_REF, ref string oszAV, ref string oszAHI, ref string oszAVI, ref string oszDI, ref string oszDH, bool bLimpa = true)
		{
			if (this.dataType == ReceivingDataType.FIELDBOOK)
			{
				string strLine = "";
				// A backsight with no horizontal angle takes the reference angle, which is then
				// cleared.
				if (oszTipo == "R" && oszAH == "" && oszAH_REF != "")
				{
					oszAH = oszAH_REF;
					oszAH_REF = "";
				}

				// For the model in this check, an intersection whose description starts with one
				// of two three-letter table prefixes (compared in upper case) is rewritten as
				// auxiliary 'A' or radial 'X'.
				if (oszTipo == "I" && this.selectedModel == DataColectorModel.GEODIMETRO)
				{
					int length = oszDescPV.Length;

					if (length >= 3)
					{
						string Prefix = oszDescPV.Substring(0, 3).ToUpper();

						if (Prefix == CommunicationStringTable.ids_AuxGeodimeter)
						{
							oszTipo = "A";
						}
						else if (Prefix == CommunicationStringTable.ids_IntGeodimeter)
						{
							oszTipo = "X";
						}
					}
				}

				strLine += '&';					//Inicio de Linha
				strLine += oszTipo;				//Tipo de Leitura
				strLine += '|';
				strLine += oszPV;				//Ponto
				strLine += '|';
				strLine += oszDescPV;			//Descrição
				strLine += oszCodLinha;
				strLine += '|';
				strLine += oszHS;				//HS
				strLine += '|';
				strLine += oszAH;				//Ângulo Horizontal
				strLine += '|';
				strLine += oszAV;				//Ângulo Vertical
				strLine += '|';
				strLine += oszDI;				//Distância inclinada
				strLine += '|';
				strLine += oszDH;				//Distância Horizontal
				strLine += '|';
				strLine += '|';
				strLine += '|';

				strLine += (char)13;
				strLine += (char)10;

				aArquivo.Add(strLine);

				if (oszAHI != "" && oszAVI != "")		//Ângulos Reverso
				{
					strLine = "&";

					if (oszTipo[0] == 'R')				//Ré
						strLine += "N";						//N = null
					else
						strLine += "M";						//M = mistos
					strLine += '|';

					strLine += oszPV;			//Ponto
					strLine += '|';
					strLine += oszDescPV;		//Descrição
					strLine += oszCodLinha;
					strLine += '|';

					strLine += oszHS;			//HS
					strLine += '|';

					strLine += oszAHI;			//Ângulo Horizontal
					strLine += '|';
					strLine += oszAVI;			//Ângulo Vertical
					strLine += '|';

					strLine += oszDI;			//Distância inclinada
					strLine += '|';
					strLine += oszDH;			//Distância Horizontal
					strLine += '|';
					strLine += '|';
					strLine += '|';

					strLine += (char)13;
					strLine += (char)10;

					aArquivo.Add(strLine);
				}
			}

			if (bLimpa)
			{
				// Clears every ref string except oszAH_REF, which is only cleared when it fills a
				// missing backsight angle.
				oszTipo = oszPV = oszDescPV = oszHS = oszAH = oszAV = oszAHI = oszAVI = oszDI = oszDH = oszCodLinha = "";
			}
		}

		/// <summary>
		/// Same line layout as AdicionaPV, but writes just one line: the reverse-face N or M line
		/// when both reverse angles are present, otherwise the direct reading.
		/// </summary>
		private void AdicionaPVLeica(ref List<string> aArquivo, ref string oszTipo, ref string oszPV, ref string oszDescPV, ref string oszCodLinha, ref string oszHS, ref string oszAH, ref string oszAH_REF, ref string oszAV, ref string oszAHI, ref string oszAVI, ref string oszDI, ref string oszDH, bool bLimpa = true)
		{
			if (this.dataType == ReceivingDataType.FIELDBOOK)
			{
				string strLine = "";

				if (oszTipo == "R" && oszAH.Length == 0 && oszAH_REF.Length > 0)
				{
					oszAH = oszAH_REF;
					oszAH_REF = "";
				}

				if (oszAHI.Length > 0 && oszAVI.Length > 0)		//Ângulos Reverso
				{
					strLine = "&";

					if (oszTipo[0] == 'R')				//Ré
						strLine += "N";						//N = null
					else
						strLine += "M";						//M = mistos

					strLine += '|';

					strLine += oszPV;			//Ponto
					strLine += '|';
					strLine += oszDescPV;		//Descrição
					strLine += oszCodLinha;
					strLine += '|';

					strLine += oszHS;			//HS
					strLine += '|';

					strLine += oszAHI;			//Ângulo Horizontal
					strLine += '|';
					strLine += oszAVI;			//Ângulo Vertical
					strLine += '|';

					strLine += oszDI;			//Distância inclinada
					strLine += '|';
					strLine += oszDH;			//Distância Horizontal
					strLine += '|';
					strLine += '|';
					strLine += '|';

					strLine += (char)13;
					strLine += (char)10;

					aArquivo.Add(strLine);
				}
				else
				{
					strLine = "&";					//Inicio de Linha
					strLine += oszTipo;				//Tipo de Leitura
					strLine += '|';
					strLine += oszPV;				//Ponto
					strLine += '|';
					strLine += oszDescPV;			//Descrição
					strLine += oszCodLinha;
					strLine += '|';
					strLine += oszHS;				//HS
					strLine += '|';
					strLine += oszAH;				//Ângulo Horizontal
					strLine += '|';
					strLine += oszAV;				//Ângulo Vertical
					strLine += '|';
					strLine += oszDI;				//Distância inclinada
					strLine += '|';
					strLine += oszDH;				//Distância Horizontal
					strLine += '|';
					strLine += '|';
					strLine += '|';

					strLine += (char)13;
					strLine += (char)10;

					aArquivo.Add(strLine);
				}
			}

			if (bLimpa)
			{
				oszTipo = oszPV = oszDescPV = oszHS = oszAH = oszAV = oszAHI = oszAVI = oszDI = oszDH = oszCodLinha = "";
			}
		}
	}
}
