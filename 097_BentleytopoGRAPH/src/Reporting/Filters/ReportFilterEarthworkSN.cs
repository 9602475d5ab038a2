using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace Bentley.topoGRAPH.Reporting.Filters
{
    /// <summary>
    /// Responsável por Implementar a classe responsável pelo filtro Stake&Grade do Report
    /// </summary>
    public partial class ReportFilterEarthworkSN : ReportFilterStakingGrade
    {
        /// <summary>
        /// The base constructor has already built the base controls and stored the interval. This
        /// only adds this form's own designer setup.
        /// </summary>
        public ReportFilterEarthworkSN(double interval) : base(interval)
        {
            InitializeComponent();
        }

        //Este override foi efetuado para ocultar a opção de nº de identificação para o EarthWorks.
        /// <summary>
        /// Carrega os combos que dependem do filtro escolhido.
        /// </summary>
        /// <param name="o">Lista de fontes do relatório; a primeira contém
        /// a tabela com as estacas.</param>
        public override void LoadObjects(List<CPReportSource> o)
        {
            //Se estiver em design mode (Aplicação em execução no VS) evita-se o crash aquando
            //se recompila o projecto. 
            if (this.DesignMode)
                return;

            cboChoice.Items.Clear();
            cboChoice.Items.Add(ReportFilterBaseStrings.Stake, (int)ReportFilterStakingGradeTypes.Stake);
            cboChoice.SelectedValue = (int)ReportFilterStakingGradeTypes.Stake;
            cboChoice.ReadOnly = true;

            DataTable Dados = (DataTable)((CPReportDetails)o[0]).DataSource;

            DataRowCollection Linhas = Dados.Rows;
            List<string> Estacas = new List<string>();
            foreach (DataRow r in Linhas)
            {
                // Stake text is read from the first column by position. The earthworks table must
                // keep the stake in column 0.
                Estacas.Add(r[0].ToString());
            }

            cboFrom2.DataSource = Estacas;
            cboTo2.DataSource = Estacas;
        }
    }
}
