using System;
using System.Windows.Forms;
using TortaTix.General;
using TortaTix.Surveying;
using CPGraphic.Document;

namespace Bentley.topoGRAPH.Dialogs.LandLot.Division
{
    /// <summary>
    /// Summary description for DlgDivideByPoint.
    /// </summary>
    public partial class DlgDivideByPoint : DlgDivide
    {
        /// <summary>
        /// Construtor padrão
        /// </summary>
        public DlgDivideByPoint()
		{	
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Sobrecarga do Construtor
        /// </summary>
        /// <param name="drawDoc">Caixa de Desenho</param>
        /// <param name="point">Ponto de Divisão</param>
        /// <param name="divisionLineAzimuth">Azimute da linha de divisão</param>
        /// <param name="totalArea">Área Total</param>
        /// <param name="areaA">Área A</param>
        /// <param name="areaB">Área B</param>
        public DlgDivideByPoint( CPGraphDoc drawDoc, CPTopographicPoint point
            , CPAzimuth divisionLineAzimuth, double totalArea, double areaA, double areaB ) : base( drawDoc, totalArea, areaA, areaB, false, false )
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Dividing by a point needs only one new point number, so the second field and its
            // label are hidden.
            editSecond.Visible = false;
            labelSecond.Visible = false;

            
            // The first field's label is reused for the new point's number.
            labelFirst.Text			= LandLotStrings.Point;
            editPointNumber.Text	= point.Name;
            // The counter is added to 1, so a counter of 12 proposes "13".
            editFirst.Text          = (drawDoc.PointNumberCounter + 1).ToString();

            // The counter advances when the dialog is built, before the user confirms or cancels,
            // so the next dialog proposes a number built from the next counter value.
            drawDoc.PointNumberCounter++;
        }

        private void DlgDivideByPoint_Load( object sender, System.EventArgs e )
        {
        }

        protected override void btOk_Click( object sender, System.EventArgs e )
        {
            // Confirmation is handled entirely by the base dialog.
            base.btOk_Click (sender, e);
        }

        #region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        #endregion

    }
}
