using System;
using System.Collections.Generic;
using System.Globalization;
using TortaTix.Roads.Exchange.Document;
using System.Text.RegularExpressions;

namespace TortaTix.Roads.Exchange.DocParser.PI
{
	/// <summary>
	/// Classe base para objetos que analisem o conteudo do tipo CPPlainDocument em busca
	/// de cordenadas que serao utilizadas para gerar alinhamentos
	/// </summary>
	public abstract class CPPointIParser : CPDocParser
	{
		/// <summary>
		/// Obtem ou define a marca que indica um comentario no texto.
		/// </summary>
		public string CommentMarker { get; set; }

		protected List<CPPointILineInfo> ParsedLines { get; private set; }

		protected CPPointIParser(string commentMarker)
		{
			this.CommentMarker = commentMarker;
			this.ParsedLines = new List<CPPointILineInfo>();
		}

		/// <summary>
		/// Analisa o conteudo do CPPlainDocument em busca de informacoes de pontos
		/// </summary>
		/// <returns>Uma lista de objetos CPGeomObjects que representam alinhamentos vertical/horizontal</returns>
		public override object Parse()
		{
			if (this.Document == null)
				return null;

			if (!this.Document.IsLoaded)
				this.Document.Load();

			// Returns null, not an empty collection, when the document is missing or has no lines.
			if (((CPPlainDocument)this.Document).FileLines.Count == 0)
				return null;

			ParseLines((CPPlainDocument)this.Document);
			return BuildObjects();
		}

		protected double ConvertToDouble(string value, int lineNumber)
		{
			// Every character other than digits, '.' and '-' is stripped, so "1,234.5 m" reads as
			// 1234.5. Text with no digits at all becomes infinity instead of an error.
			string rvalue = Regex.Replace(value, @"[^\d\.\-]", "");
			if (rvalue.Length == 0)
				return double.PositiveInfinity;

			try {
				return double.Parse(rvalue, CultureInfo.InvariantCulture);
			}
			catch (Exception) {
				throw new Exception(string.Format("Invalid value '{0}' at line {1}", value, lineNumber));
			}
		}

		protected abstract System.Collections.ICollection BuildObjects();

		protected abstract bool ColumnCountOK(int count);

		protected virtual CPPointILineInfo ParseLine(string line, int lineNumber)
		{
			string[] columns = line.Split(new char[] { '\t' });
			if (!ColumnCountOK(columns.Length))
				throw new Exception(string.Format("Line {0}: Invalid column count", lineNumber));

			int pointType = -1;
			try {
				// The first column is the point type and must be an integer; the second and third
				// columns are not range-checked.
				pointType = Convert.ToInt32(columns[0]);
			}
			catch (Exception) {
				throw new Exception(string.Format("Line {0}: Invalid PHI type", lineNumber));
			}

			CPPointILineInfo lineInfo = new CPPointILineInfo(pointType, ConvertToDouble(columns[1], lineNumber), ConvertToDouble(columns[2], lineNumber), lineNumber);
			for (int n = 3; n < columns.Length; n++) {
				var value = ConvertToDouble(columns[n], lineNumber);

				// Auxiliary columns from the fourth onward must not be negative; zero and infinity
				// (empty cells) are accepted.
				if (value < 0f)
					throw new Exception(string.Format("Line {0}: Values must be greater than zero.", lineNumber));

				lineInfo.AuxiliarPoints.Add(value);
			}

			return lineInfo;
		}

		protected void ParseLines(CPPlainDocument document)
		{
			CPPointILineInfo info = null;
			this.ParsedLines.Clear();

			for (int n = 0; n < document.FileLines.Count; n++) {
				var line = document.FileLines[n];
				// Line numbers in error messages are 1-based file lines, comment lines included.
				if (line.StartsWith(this.CommentMarker))
					continue;

				info = ParseLine(line, n + 1);
				if (info != null)
					this.ParsedLines.Add(info);
			}
		}
	}
}
