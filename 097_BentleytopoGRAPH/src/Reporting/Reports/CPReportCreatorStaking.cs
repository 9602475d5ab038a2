using System.Collections.Generic;
using CPControls;
using Bentley.topoGRAPH.EngineViewer;

namespace Bentley.topoGRAPH.Reporting.Reports
{
	public class CPReportCreatorStaking : CPReportCreator
	{
		/// <summary>
		/// Visão do documento atual
		/// </summary>
		private CPDocView docView;

		/// <summary>
        /// Cria dados do relatório
        /// </summary>
        /// <returns>Os dados do relatório</returns>
		public override List<CPReportSource> CreateReportData()
		{
			// Reads the first grid of the active view; with no view or no grid there is no report
			// and null is returned.
			this.docView = AppCfg.Instance.CurrentGraphView.DocView;
			if(docView == null || docView.Grids == null || docView.Grids.Count == 0)
			{
				return null;
			}
			CPGridEX grid = docView.Grids[0];

			//filtra grid
			if (this.Delegatefilter != null)
			{
                // The filter may return a different grid, which is what gets copied into the
                // report.
                grid = (CPGridEX)this.Delegatefilter(grid);
			}

			// carrega os dados da grid no dataTable
			CPReportDetails report = new CPReportDetails();
            report.LoadFromGridEX(grid);

            return new List<CPReportSource>() { report };
		}
	}
}
