/*
 * Footer variant of the drag panel that adds a designer-built heading label and keeps base
 * initialization unchanged.
 */
using System.Windows.Forms;

namespace CPControls
{
    public partial class CPDragPanelFooter : CPDragPanel
    {
        public CPDragPanelFooter()
        {
            InitializeComponent();
        }

        public override void InitializeControls()
        {
            base.InitializeControls();            
        }
    }
}
