using System.Collections.Generic;


namespace Bentley.topoGRAPH.Reporting.Reports
{
	/// <summary>
	/// Builds no data: the report always gets an empty source list.
	/// </summary>
	public class CPReportCreatorServiceNotes : CPReportCreator
	{	
		/// <summary>
		/// Cria dados do relatório
		/// </summary>
		/// <returns>Os dados do relatório</returns>
		public override List<CPReportSource> CreateReportData()
		{
			List<CPReportSource> sources = new List<CPReportSource>();

			return sources;
		}
	}
}
