/*
 * Header variant of the drag panel that resets its selection, drag and edit state when the control
 * loads.
 */
using System;
using System.Windows.Forms;

namespace CPControls
{
    public partial class CPDragPanelHeader : CPDragPanel
    {
        public CPDragPanelHeader()
        {
            InitializeComponent();            
        }

        private void CPDragPanelHeader_Load(object sender, EventArgs e)
        {
            this.InitializeControls();
        }
    }
}
