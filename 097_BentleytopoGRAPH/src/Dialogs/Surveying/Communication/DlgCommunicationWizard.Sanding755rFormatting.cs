/*
 * Turns the text held in LeicaJobBuffer into either a survey field book or a coordinate list,
 * chosen by dataType in FormataDados_SANDING755R. Both readers pull numbered fields from the
 * shared buffer through LeCampo in a fixed order, so each record's fields must be read in sequence
 * even when their values are thrown away. The field-book reader keeps the current station and
 * sighted point in ma_poEstacao and ma_poVisTot across records, which lets a later reverse-face
 * reading fill in a sight created earlier. The remaining helpers build pipe-separated text lines
 * for an output list, and coordinates are deduplicated through ma_aoszCoordenadas.
 */
using Bentley.topoGRAPH.Dialogs.DlgBasic;
using SysaNix;
using TortaTix.Surveying;
using CPGraphic.Document;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Bentley.topoGRAPH.Dialogs.Surveying.Communication;

public partial class DlgCommunicationWizard : DlgParent
{
	/// <summary>
	/// Appends one coordinate line to aArquivo unless an equal key is already in
	/// ma_aoszCoordenadas, then empties every ref argument so the caller can reuse its variables
	/// for the next point.
	/// </summary>
	private void AdicionaCoordenada(ref List<string> aArquivo, ref string oszNome, ref string oszDesc, ref string oszCodLinha, ref string oszNorte, ref string oszEste, ref string oszCota)
	{
		// The output line keeps name, description and line code, while the key drops the
		// description and line code, so two points with the same name and coordinates count as
		// duplicates even when their descriptions differ.
		string line = "";
		string key = "";
		line += "&";
		key += "&";
		line += oszNome;
		key += oszNome;
		line += "|";
		key += "|";
		line += oszDesc;
		// The line code follows the description directly, with no separator, giving for example
		// "&P1|MUROL1|N|E|Z|" for name P1, description MURO and code L1.
		line += oszCodLinha;
		line += "|";
		line += oszNorte;
		key += oszNorte;
		line += "|";
		key += "|";
		line += oszEste;
		key += oszEste;
		line += "|";
		key += "|";
		line += oszCota;
		key += oszCota;
		line += "|";
		key += "|";
		// Both strings end in CR LF, so the key stored in ma_aoszCoordenadas includes the line
		// break and is compared with it.
		line += '\r';
		line += '\n';
		key += '\r';
		key += '\n';
		bool found = false;
		// Linear scan, so adding n points costs O(n²) string comparisons.
		for (int i = 0; i < ma_aoszCoordenadas.Count; i++)
		{
			string existing = ma_aoszCoordenadas[i];
			if (existing == key)
			{
				found = true;
				break;
			}
		}
		// The key is recorded only when the line is written, which keeps ma_aoszCoordenadas and
		// the written lines in step.
		if (!found)
		{
			ma_aoszCoordenadas.Add(key);
			aArquivo.Add(line);
		}
		// Clearing happens even when the point was a duplicate and nothing was added.
		oszNome = (oszDesc = (oszNorte = (oszEste = (oszCota = (oszCodLinha = "")))));
	}

	/// <summary>
	/// Writes a delta line with an empty description slot ("||") and no duplicate check, then
	/// clears the name and the three deltas.
	/// </summary>
	private void AdicionaLocacao(ref List<string> aArquivo, ref string oszNome, ref string oszDeltaNorte, ref string oszDeltaEste, ref string oszDeltaCota)
	{
		string line = "";
		line += "&";
		line += oszNome;
		line += "||";
		line += oszDeltaNorte;
		line += "|";
		line += oszDeltaEste;
		line += "|";
		line += oszDeltaCota;
		line += "|";
		line += '\r';
		line += '\n';
		aArquivo.Add(line);
		oszNome = "";
		oszDeltaNorte = "";
		oszDeltaEste = "";
		oszDeltaCota = "";
	}

	/// <summary>
	/// Skips the point entirely when either planimetric value is +Infinity, the marker used
	/// throughout this file for "not read"; a missing elevation only leaves the elevation slot
	/// empty.
	/// </summary>
	private void AdicionaPonto(ref List<string> aArquivo, string oszPV, string oszDesc, double dNorte, double dEste, double dAlt)
	{
		if (dNorte != double.PositiveInfinity && dEste != double.PositiveInfinity)
		{
			// Scales by 10000 and rounds to a whole number, right-aligned in at least four
			// characters, e.g. 12.3456 gives "123456" and 0.0012 gives "  12".
			string oszNorte = string.Format("{0,4:0.}", dNorte * 10000.0);
			string oszEste = string.Format("{0,4:0.}", dEste * 10000.0);
			string oszCota = "";
			if (dAlt != double.PositiveInfinity)
			{
				// Elevation is scaled by 1000 instead, e.g. 1.234 gives "1234" and 0.05 gives "
				// 50".
				oszCota = string.Format("{0,3:0.}", dAlt * 1000.0);
			}
			string oszCodLinha = "";
			// oszPV and oszDesc are value parameters here, so the clearing done by
			// AdicionaCoordenada does not reach this method's caller.
			AdicionaCoordenada(ref aArquivo, ref oszPV, ref oszDesc, ref oszCodLinha, ref oszNorte, ref oszEste, ref oszCota);
		}
	}

	private bool FormataDados_SANDING755R()
	{
		// Field-book data goes to the measurement reader and any other data type to the coordinate
		// reader; each returns false on failure or when there is nothing to save.
		if (dataType == ReceivingDataType.FIELDBOOK)
		{
			return FormataDadosMedicao755R();
		}
		return FormataDadosCoordenadas755R();
	}

	/// <summary>
	/// Keeps the first character (the sign) and the last eight characters, dropping any padding in
	/// between; the field must be at least eight characters long or Substring throws.
	/// </summary>
	private void TiraZeroAngulos(ref string oszCampo)
	{
		string sign = oszCampo.Substring(0, 1);
		// Example: "+0000012345678" becomes "+12345678", which the callers then turn into
		// "+123.45678" by inserting a point at index 4.
		string digits = oszCampo.Substring(oszCampo.Length - 8, 8);
		oszCampo = sign + digits;
	}

	/// <summary>
	/// Reports whether the next line of the buffer contains the tags 45 through 49, and so whether
	/// those extra fields must be read to keep the field sequence aligned.
	/// </summary>
	private bool TemCodigosExtras()
	{
		string firstLine = "";
		// This loop changes the shared buffer: every leading character that is not a digit is
		// removed permanently, before LeCampo reads again.
		while (LeicaJobBuffer.Length > 0 && (LeicaJobBuffer[0] < '0' || LeicaJobBuffer[0] > '9'))
		{
			int length = LeicaJobBuffer.Length - 1;
			LeicaJobBuffer = LeicaJobBuffer.Substring(1, length);
		}
		// The bound Length - 1 means a buffer with no CR or LF before its last character leaves
		// firstLine empty, and the method then returns false.
		for (int i = 0; i < LeicaJobBuffer.Length - 1; i++)
		{
			if (LeicaJobBuffer[i] == '\r' || LeicaJobBuffer[i] == '\n')
			{
				firstLine = LeicaJobBuffer.Substring(0, i);
				break;
			}
		}
		// "45" is searched without a leading space because it can be the first tag on the line,
		// whereas 46 to 49 need a preceding space.
		if (firstLine.IndexOf("45", 0) != -1 && firstLine.IndexOf(" 46", 0) != -1 && firstLine.IndexOf(" 47", 0) != -1 && firstLine.IndexOf(" 48", 0) != -1 && firstLine.IndexOf(" 49", 0) != -1)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Reads records in a loop: a record with field 41 is a control or code record chosen by its
	/// text, a record with field 11 but no 41 is a radial shot, and the loop ends when neither is
	/// found.
	/// </summary>
	private bool FormataDadosMedicao755R()
	{
		// The wait cursor is reset only after the loop ends; a conversion that throws inside the
		// loop leaves it set.
		Cursor.Current = Cursors.WaitCursor;
		string code = "";
		string commands = "";
		string sectionDescription = "";
		string sectionName = "";
		int count = 0;
		while (true)
		{
			string field = "";
			// Field 41 carries the record keyword; TiraZeros trims it before the case-insensitive
			// comparisons below.
			if (LeCampo(41, ref field, false, true))
			{
				TiraZeros(ref field);
				if (string.Compare(field, "OCUPAR", ignoreCase: true) == 0 || string.Compare(field, "ESTACAO", ignoreCase: true) == 0)
				{
					// A station that has no sighted points yet is reused instead of duplicated, so
					// consecutive occupy records only rename it.
					if (ma_poEstacao == null || ma_poEstacao.SightedPoints.Count > 0)
					{
						ma_poEstacao = new CPSurveyStation();
						ma_poSecLei.Stations.Add(ma_poEstacao);
					}
					string prefix = "";
					LeCampo(42, ref prefix, false, true);
					TiraZeros(ref prefix);
					LeCampo(43, ref field, false, true);
					TiraZeros(ref field);
					// The station name is field 42 followed by field 43, e.g. prefix "A" and field
					// "12" give "A12".
					ma_poEstacao.Name = prefix + field;
					LeCampo(44, ref field, false, true);
					// Field 44 is divided by 100, while the heights read in sight records are
					// divided by 1000.
					ma_poEstacao.InstrumentHeight = Convert.ToDouble(field, doubleFormatProvider) / 100.0;
					// Fields 84, 85 and 86 are read only to advance past them, and field 88
					// supplies a second height.
					LeCampo(84, ref field, false, true);
					LeCampo(85, ref field, false, true);
					LeCampo(86, ref field, false, true);
					LeCampo(88, ref field, false, true);
					double readHeight = Convert.ToDouble(field, doubleFormatProvider) / 100.0;
					// The field 88 value replaces the height only when the station height is still
					// +Infinity and the new value is nonzero.
					if (ma_poEstacao.InstrumentHeight == double.PositiveInfinity && readHeight != 0.0)
					{
						ma_poEstacao.InstrumentHeight = readHeight;
					}
					continue;
				}
				if (string.Compare(field, "RE", ignoreCase: true) == 0 || string.Compare(field, "REINV", ignoreCase: true) == 0)
				{
					// The match above ignores case but this test does not, so only an exact
					// uppercase "RE" counts as a direct reading and anything else, including "re",
					// is handled as the reverse face.
					bool direct = field.CompareTo("RE") == 0;
					// When CheckAnguloVerticalLeica returns true the reading is treated as the
					// reverse face of the current sight, even when the keyword says direct.
					if (direct && CheckAnguloVerticalLeica())
					{
						direct = false;
					}
					if (direct)
					{
						ma_poVisTot = new CPSurveySightedPointTS();
						ma_poVisTot.TypeOfSight = SightType.BackSight;
					}
					// A reverse reading with no sight in progress gets a fresh back sight so the
					// reverse angles have somewhere to go; that sight is never added to the
					// station.
					if (ma_poVisTot == null)
					{
						ma_poVisTot = new CPSurveySightedPointTS();
						ma_poVisTot.TypeOfSight = SightType.BackSight;
					}
					string prefix = "";
					LeCampo(42, ref prefix, false, true);
					TiraZeros(ref prefix);
					LeCampo(43, ref field, false, true);
					TiraZeros(ref field);
					if (direct)
					{
						ma_poVisTot.Name = prefix + field;
					}
					LeCampo(44, ref field, false, true);
					// Field 11 must follow for the sight to be kept; without it the sight in
					// progress is dropped.
					if (LeCampo(11, ref field, false, true))
					{
						// Field 11 names the sight only when fields 42 and 43 gave an empty name.
						if (direct && ma_poVisTot.Name.Length == 0)
						{
							TiraZeros(ref field);
							ma_poVisTot.Name = field;
						}
						LeCampo(21, ref field, false, true);
						TiraZeroAngulos(ref field);
						// After TiraZeroAngulos a point is inserted after the sign and three
						// digits, e.g. "+09012345" becomes "+090.12345".
						field = field.Insert(4, ".");
						if (direct)
						{
							ma_poVisTot.DirectHorizontalAngle.Degree = Convert.ToDouble(field, doubleFormatProvider);
						}
						else
						{
							ma_poVisTot.ReverseHorizontalAngle.Degree = Convert.ToDouble(field, doubleFormatProvider);
						}
						LeCampo(22, ref field, false, true);
						TiraZeroAngulos(ref field);
						field = field.Insert(4, ".");
						if (direct)
						{
							ma_poVisTot.DirectVerticalAngle.Degree = Convert.ToDouble(field, doubleFormatProvider);
						}
						else
						{
							ma_poVisTot.ReverseVerticalAngle.Degree = Convert.ToDouble(field, doubleFormatProvider);
						}
						LeCampo(31, ref field, false, true);
						double slopeDistance = double.PositiveInfinity;
						if (field.Length > 0)
						{
							slopeDistance = Convert.ToDouble(field, doubleFormatProvider) / 1000.0;
						}
						// Unlike the other sight branches, this one writes the slope distance for
						// both faces, so a reverse reading overwrites the direct distance, with
						// +Infinity when field 31 is empty.
						ma_poVisTot.SlopeDistance = slopeDistance;
						// Field 51 is read only to advance; field 87 supplies the signal height,
						// which is stored only for the direct face.
						LeCampo(51, ref field, false, true);
						LeCampo(87, ref field, false, true);
						double signalHeight = double.PositiveInfinity;
						if (field.Length > 0)
						{
							signalHeight = Convert.ToDouble(field, doubleFormatProvider) / 1000.0;
						}
						if (direct)
						{
							ma_poVisTot.SignalHeight = signalHeight;
						}
						LeCampo(88, ref field, false, true);
						double instrumentHeight = double.PositiveInfinity;
						if (field.Length > 0)
						{
							instrumentHeight = Convert.ToDouble(field, doubleFormatProvider) / 1000.0;
						}
						// A sight can fill in the station height only while the station still has
						// +Infinity there, so the first height found wins.
						if (ma_poEstacao != null && ma_poEstacao.InstrumentHeight == double.PositiveInfinity && instrumentHeight != double.PositiveInfinity)
						{
							ma_poEstacao.InstrumentHeight = instrumentHeight;
						}
						// Only direct readings are added and counted; a reverse reading updates a
						// sight that was already added.
						if (ma_poEstacao != null)
						{
							if (direct)
							{
								ma_poEstacao.SightedPoints.Add(ma_poVisTot);
								count++;
							}
						}
						else
						{
							// With no current station the sight is discarded, so a reverse reading
							// that follows has nothing earlier to complete.
							ma_poVisTot = null;
						}
					}
					else
					{
						ma_poVisTot = null;
					}
					continue;
				}
				// Forward sights are parsed like back sights but also handle the extra fields 45
				// to 49, and their slope distance is written only for the direct face and only
				// when field 31 had a value.
				bool forward = string.Compare(field, "VANTE", ignoreCase: true) == 0;
				bool forwardReverse = string.Compare(field, "VANTEINV", ignoreCase: true) == 0;
				if (forward || forwardReverse)
				{
					if (forward && CheckAnguloVerticalLeica())
					{
						forward = false;
					}
					if (forward)
					{
						ma_poVisTot = new CPSurveySightedPointTS();
						ma_poVisTot.TypeOfSight = SightType.BackSight;
					}
					string prefix = "";
					LeCampo(42, ref prefix, false, true);
					TiraZeros(ref prefix);
					LeCampo(43, ref field, false, true);
					TiraZeros(ref field);
					if (forward)
					{
						ma_poVisTot.Name = prefix + field;
					}
					LeCampo(44, ref field, false, true);
					// Fields 45 to 49 are read only when the next line carries those tags, so that
					// LeCampo(11) below starts at the right field.
					if (TemCodigosExtras())
					{
						LeCampo(45, ref field, false, true);
						LeCampo(46, ref field, false, true);
						LeCampo(47, ref field, false, true);
						LeCampo(48, ref field, false, true);
						LeCampo(49, ref field, false, true);
					}
					if (LeCampo(11, ref field, false, true))
					{
						if (forward && ma_poVisTot.Name.Length == 0)
						{
							TiraZeros(ref field);
							ma_poVisTot.Name = field;
						}
						LeCampo(21, ref field, false, true);
						TiraZeroAngulos(ref field);
						field = field.Insert(4, ".");
						if (forward)
						{
							ma_poVisTot.DirectHorizontalAngle.Degree = Convert.ToDouble(field, doubleFormatProvider);
						}
						else
						{
							ma_poVisTot.ReverseHorizontalAngle.Degree = Convert.ToDouble(field, doubleFormatProvider);
						}
						LeCampo(22, ref field, false, true);
						TiraZeroAngulos(ref field);
						field = field.Insert(4, ".");
						if (forward)
						{
							ma_poVisTot.DirectVerticalAngle.Degree = Convert.ToDouble(field, doubleFormatProvider);
						}
						else
						{
							ma_poVisTot.ReverseVerticalAngle.Degree = Convert.ToDouble(field, doubleFormatProvider);
						}
						LeCampo(31, ref field, false, true);
						double slopeDistance = double.PositiveInfinity;
						if (field.Length > 0)
						{
							slopeDistance = Convert.ToDouble(field, doubleFormatProvider) / 1000.0;
						}
						if (forward && slopeDistance != double.PositiveInfinity)
						{
							ma_poVisTot.SlopeDistance = slopeDistance;
						}
						LeCampo(51, ref field, false, true);
						LeCampo(87, ref field, false, true);
						double signalHeight = double.PositiveInfinity;
						if (field.Length > 0)
						{
							signalHeight = Convert.ToDouble(field, doubleFormatProvider) / 1000.0;
						}
						if (forward)
						{
							ma_poVisTot.SignalHeight = signalHeight;
						}
						LeCampo(88, ref field, false, true);
						double instrumentHeight = double.PositiveInfinity;
						if (field.Length > 0)
						{
							instrumentHeight = Convert.ToDouble(field, doubleFormatProvider) / 1000.0;
						}
						if (ma_poEstacao != null && ma_poEstacao.InstrumentHeight == double.PositiveInfinity && instrumentHeight != double.PositiveInfinity)
						{
							ma_poEstacao.InstrumentHeight = instrumentHeight;
						}
						if (ma_poEstacao != null)
						{
							if (forward)
							{
								ma_poEstacao.SightedPoints.Add(ma_poVisTot);
								count++;
							}
						}
						else
						{
							ma_poVisTot = null;
						}
					}
					else
					{
						ma_poVisTot = null;
					}
					continue;
				}
				if (string.Compare(field, "AUXILIAR", ignoreCase: true) == 0 || string.Compare(field, "AUX", ignoreCase: true) == 0)
				{
					// Auxiliary sights use the same face rule as the other sights:
					// CheckAnguloVerticalLeica returning true makes this a reverse reading of the
					// sight in progress.
					bool auxiliary = !CheckAnguloVerticalLeica();
					if (auxiliary)
					{
						ma_poVisTot = new CPSurveySightedPointTS();
						ma_poVisTot.TypeOfSight = SightType.Auxiliary;
					}
					string prefix = "";
					LeCampo(42, ref prefix, false, true);
					TiraZeros(ref prefix);
					LeCampo(43, ref field, false, true);
					TiraZeros(ref field);
					if (auxiliary)
					{
						ma_poVisTot.Name = prefix + field;
					}
					LeCampo(44, ref field, false, true);
					if (LeCampo(11, ref field, false, true))
					{
						if (auxiliary && ma_poVisTot.Name.Length == 0)
						{
							TiraZeros(ref field);
							ma_poVisTot.Name = field;
						}
						LeCampo(21, ref field, false, true);
						TiraZeroAngulos(ref field);
						field = field.Insert(4, ".");
						if (auxiliary)
						{
							ma_poVisTot.DirectHorizontalAngle.Degree = Convert.ToDouble(field, doubleFormatProvider);
						}
						else
						{
							ma_poVisTot.ReverseHorizontalAngle.Degree = Convert.ToDouble(field, doubleFormatProvider);
						}
						LeCampo(22, ref field, false, true);
						TiraZeroAngulos(ref field);
						field = field.Insert(4, ".");
						if (auxiliary)
						{
							ma_poVisTot.DirectVerticalAngle.Degree = Convert.ToDouble(field, doubleFormatProvider);
						}
						else
						{
							ma_poVisTot.ReverseVerticalAngle.Degree = Convert.ToDouble(field, doubleFormatProvider);
						}
						LeCampo(31, ref field, false, true);
						double slopeDistance = double.PositiveInfinity;
						if (field.Length > 0)
						{
							slopeDistance = Convert.ToDouble(field, doubleFormatProvider) / 1000.0;
						}
						if (auxiliary)
						{
							ma_poVisTot.SlopeDistance = slopeDistance;
						}
						LeCampo(51, ref field, false, true);
						LeCampo(87, ref field, false, true);
						double signalHeight = double.PositiveInfinity;
						if (field.Length > 0)
						{
							signalHeight = Convert.ToDouble(field, doubleFormatProvider) / 1000.0;
						}
						if (auxiliary)
						{
							ma_poVisTot.SignalHeight = signalHeight;
						}
						LeCampo(88, ref field, false, true);
						double instrumentHeight = double.PositiveInfinity;
						if (field.Length > 0)
						{
							instrumentHeight = Convert.ToDouble(field, doubleFormatProvider) / 1000.0;
						}
						if (ma_poEstacao != null && ma_poEstacao.InstrumentHeight == double.PositiveInfinity && instrumentHeight != double.PositiveInfinity)
						{
							ma_poEstacao.InstrumentHeight = instrumentHeight;
						}
						if (ma_poEstacao != null)
						{
							if (auxiliary)
							{
								ma_poEstacao.SightedPoints.Add(ma_poVisTot);
								count++;
							}
						}
						else
						{
							ma_poVisTot = null;
						}
					}
					else
					{
						ma_poVisTot = null;
					}
					continue;
				}
				// Collects up to five command values from fields 42 to 46 into commands, each
				// prefixed by a comma, e.g. "A" and "B" give ",A,B"; empty values are skipped.
				if (field.CompareTo("COMANDO") == 0)
				{
					if (LeCampo(42, ref field, false, true))
					{
						TiraZeros(ref field);
						if (field.Length > 0)
						{
							commands = commands + ',' + field;
						}
					}
					if (LeCampo(43, ref field, false, true))
					{
						TiraZeros(ref field);
						if (field.Length > 0)
						{
							commands = commands + ',' + field;
						}
					}
					if (LeCampo(44, ref field, false, true))
					{
						TiraZeros(ref field);
						if (field.Length > 0)
						{
							commands = commands + ',' + field;
						}
					}
					if (LeCampo(45, ref field, false, true))
					{
						TiraZeros(ref field);
						if (field.Length > 0)
						{
							commands = commands + ',' + field;
						}
					}
					if (LeCampo(46, ref field, false, true))
					{
						TiraZeros(ref field);
						if (field.Length > 0)
						{
							commands = commands + ',' + field;
						}
					}
					continue;
				}
				// A section record supplies the name and description for the next radial shot
				// only; both are cleared once that shot is read.
				if (field.CompareTo("SEC") == 0)
				{
					string stakeCode = "";
					string stakeName = "";
					string stakeOffset = "";
					if (LeCampo(42, ref field, false, true))
					{
						TiraZeros(ref field);
						stakeCode = field;
					}
					if (LeCampo(43, ref field, false, true))
					{
						TiraZeros(ref field);
						stakeName = field;
					}
					if (LeCampo(44, ref field, false, true))
					{
						TiraZeros(ref field);
						stakeOffset = field;
						// A comma is inserted after the second character of offsets longer than
						// three characters, e.g. "12500" becomes "12,500".
						if (stakeOffset.Length > 3)
						{
							stakeOffset = stakeOffset.Insert(2, ",");
						}
					}
					sectionName = stakeName;
					// Example: code "7" and offset "12,500" give the description ".7+12,500".
					sectionDescription = "." + stakeCode + "+" + stakeOffset;
					LeCampo(45, ref field, false, true);
					LeCampo(46, ref field, false, true);
					continue;
				}
				// Start records carry nothing used here, but fields 42 to 44 must still be
				// consumed.
				if (field.CompareTo("INICIO") == 0)
				{
					LeCampo(42, ref field, false, true);
					LeCampo(43, ref field, false, true);
					LeCampo(44, ref field, false, true);
					continue;
				}
				// Any other keyword becomes the point code for later radial shots; it is never
				// reset, so it stays in use until another code record replaces it.
				TiraZeros(ref field);
				code = field;
				LeCampo(42, ref field, false, true);
				LeCampo(43, ref field, false, true);
				LeCampo(44, ref field, false, true);
				if (TemCodigosExtras())
				{
					LeCampo(45, ref field, false, true);
					LeCampo(46, ref field, false, true);
					LeCampo(47, ref field, false, true);
					LeCampo(48, ref field, false, true);
					LeCampo(49, ref field, false, true);
				}
				continue;
			}
			// No keyword field and no field 11 means the buffer holds no more records, which is
			// the only exit from the loop.
			if (!LeCampo(11, ref field, false, true))
			{
				break;
			}
			// A radial shot is new only when CheckAnguloVerticalLeica returns false; otherwise its
			// angles go to the reverse side of whatever sight is in progress.
			bool observed = !CheckAnguloVerticalLeica();
			if (observed)
			{
				ma_poVisTot = new CPSurveySightedPointTS();
				ma_poVisTot.TypeOfSight = SightType.RadialShot;
			}
			TiraZeros(ref field);
			if (observed)
			{
				// A pending section name takes priority over the name in field 11.
				if (sectionName.Length > 0)
				{
					ma_poVisTot.Name = sectionName;
				}
				else
				{
					ma_poVisTot.Name = field;
				}
				if (sectionDescription.Length > 0)
				{
					ma_poVisTot.Description = sectionDescription;
				}
				else
				{
					ma_poVisTot.Description = "";
					// Without a section description, the description is the pending commands plus
					// '-' followed by the current code, e.g. ",A,B-" + "MURO"; the commands are
					// cleared after one use but the code is not.
					if (commands.Length > 0)
					{
						ma_poVisTot.Description = ma_poVisTot.Description + commands + '-';
						commands = "";
					}
					ma_poVisTot.Description += code;
				}
			}
			LeCampo(21, ref field, false, true);
			TiraZeroAngulos(ref field);
			field = field.Insert(4, ".");
			if (observed)
			{
				ma_poVisTot.DirectHorizontalAngle.Degree = Convert.ToDouble(field, doubleFormatProvider);
			}
			else
			{
				ma_poVisTot.ReverseHorizontalAngle.Degree = Convert.ToDouble(field, doubleFormatProvider);
			}
			LeCampo(22, ref field, false, true);
			TiraZeroAngulos(ref field);
			field = field.Insert(4, ".");
			if (observed)
			{
				ma_poVisTot.DirectVerticalAngle.Degree = Convert.ToDouble(field, doubleFormatProvider);
			}
			else
			{
				ma_poVisTot.ReverseVerticalAngle.Degree = Convert.ToDouble(field, doubleFormatProvider);
			}
			LeCampo(31, ref field, false, true);
			double sightDistance = double.PositiveInfinity;
			if (field.Length > 0)
			{
				sightDistance = Convert.ToDouble(field, doubleFormatProvider) / 1000.0;
			}
			if (observed)
			{
				ma_poVisTot.SlopeDistance = sightDistance;
			}
			LeCampo(51, ref field, false, true);
			LeCampo(87, ref field, false, true);
			double sightSignalHeight = double.PositiveInfinity;
			if (field.Length > 0)
			{
				sightSignalHeight = Convert.ToDouble(field, doubleFormatProvider) / 1000.0;
			}
			if (observed)
			{
				ma_poVisTot.SignalHeight = sightSignalHeight;
			}
			LeCampo(88, ref field, false, true);
			double sightInstrumentHeight = double.PositiveInfinity;
			if (field.Length > 0)
			{
				sightInstrumentHeight = Convert.ToDouble(field, doubleFormatProvider) / 1000.0;
			}
			if (ma_poEstacao != null && ma_poEstacao.InstrumentHeight == double.PositiveInfinity && sightInstrumentHeight != double.PositiveInfinity)
			{
				ma_poEstacao.InstrumentHeight = sightInstrumentHeight;
			}
			if (ma_poEstacao != null)
			{
				if (observed)
				{
					ma_poEstacao.SightedPoints.Add(ma_poVisTot);
					count++;
				}
			}
			else
			{
				ma_poVisTot = null;
			}
			// Section data applies to one shot only, so it is cleared even when the shot was a
			// reverse reading or was discarded.
			sectionName = "";
			sectionDescription = "";
		}
		Cursor.Current = Cursors.Default;
		// Only sights that were added to a station count; a file that yields none shows the
		// no-data message and saves nothing.
		if (count == 0)
		{
			CPUserMessage.Show(CommunicationStringTable.IDS_NODATA);
			return false;
		}
		// The field book is cleaned up before it is saved, and the result of the save is returned.
		ClenUpFieldBookDoc(fieldbookDoc);
		return SaveFormattedDocument(true);
	}

	/// <summary>
	/// Reads point records beginning with field 11 into coordinateDoc, with fields 81, 82 and 83
	/// giving the two planimetric values and the elevation; any exception shows its message and
	/// returns false without saving.
	/// </summary>
	private bool FormataDadosCoordenadas755R()
	{
		string field = "";
		string lineBreak = "";
		lineBreak += '\r';
		lineBreak += '\n';
		Cursor.Current = Cursors.WaitCursor;
		try
		{
			// Number of implied decimal places in values that carry no decimal point.
			int decimals = 3;
			string doubleReturn = "";
			doubleReturn += '\r';
			doubleReturn += '\r';
			string singleReturn = "";
			singleReturn += '\r';
			LeicaJobBuffer.Replace(doubleReturn, singleReturn);
			// Each pass handles one point; the loop ends when LeCampo finds no further field 11.
			while (LeCampo(11, ref field, true, true))
			{
				string name = "";
				string description = "";
				double coordX = double.PositiveInfinity;
				double coordY = double.PositiveInfinity;
				double elevation = double.PositiveInfinity;
				TiraZeros(ref field);
				name = field;
				// Whether field 81 contains a '.' decides how all three values of this point are
				// parsed, and also which of fields 81 and 82 becomes X and which becomes Y.
				LeCampo(81, ref field, true, true);
				bool hasDecimalPoint = true;
				// Example without a point: "1234567" gets a point three places from the end,
				// "1234.567", and goes to X; the field needs at least three characters or Insert
				// throws into the general catch.
				if (field.IndexOf('.') == -1)
				{
					hasDecimalPoint = false;
				}
				if (!hasDecimalPoint)
				{
					field = field.Insert(field.Length - decimals, ".");
					coordX = Convert.ToDouble(field, doubleFormatProvider);
				}
				else
				{
					// With a point present, commas are turned into points first, and field 81 is
					// stored as Y instead of X.
					field = field.Replace(",", ".");
					coordY = Convert.ToDouble(field, doubleFormatProvider);
				}
				LeCampo(82, ref field, true, true);
				if (!hasDecimalPoint)
				{
					field = field.Insert(field.Length - decimals, ".");
					coordY = Convert.ToDouble(field, doubleFormatProvider);
				}
				else
				{
					field = field.Replace(",", ".");
					coordX = Convert.ToDouble(field, doubleFormatProvider);
				}
				LeCampo(83, ref field, true, true);
				if (!hasDecimalPoint)
				{
					field = field.Insert(field.Length - decimals, ".");
				}
				else
				{
					field = field.Replace(",", ".");
				}
				// An empty elevation field leaves the elevation at +Infinity; this check applies
				// only to values written with a point, since an empty field without one has
				// already made Insert throw.
				if (field.Length > 0)
				{
					elevation = Convert.ToDouble(field, doubleFormatProvider);
				}
				// A CR LF left in front of the next record is removed so that the next LeCampo(11)
				// starts at the record.
				string remaining = LeicaJobBuffer.ToString();
				if (remaining.Substring(0, 2).CompareTo(lineBreak) == 0)
				{
					LeicaJobBuffer = LeicaJobBuffer.Remove(0, 2);
				}
				// The description is always empty for points read this way.
				coordinateDoc.CoordinatePoints.Add(new TortaTix.Surveying.Coordinates.CPCoordinate(name, description, coordX, coordY, elevation));
			}
		}
		catch (OutOfMemoryException)
		{
			// The method name is appended to the message so the report shows where the failure
			// happened; the wait cursor is reset before returning false.
			SysaNix.CPUserMessage.Show(SurveyStringTable.InsufficientMemory + "-FormataDadosCoordLeica");
			Cursor.Current = Cursors.Default;
			return false;
		}
		catch (Exception ex)
		{
			SysaNix.CPUserMessage.Show(ex.Message + " FormataDadosCoordLeica");
			Cursor.Current = Cursors.Default;
			return false;
		}
		// The wait cursor is reset only after the save call returns.
		bool result = SaveFormattedDocument(true);
		Cursor.Current = Cursors.Default;
		return result;
	}
}
