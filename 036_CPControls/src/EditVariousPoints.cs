/*
 * Holds up to three points, each on its own tab with a name and a description box. FillNames seeds
 * the names with consecutive numbers and sets how many points are in use, and GetProperties then
 * copies the boxes into the public properties, checking only that many points.
 */
using SysaNix;
using System;
using System.Windows.Forms;

namespace CPControls
{
    public partial class EditVariousPoints : UserControl
    {
        /// <summary>
        /// Defaults to 3, so GetProperties checks all three tabs if FillNames is never called.
        /// </summary>
        private int quantity = 3;

        public int NumberCounter { get; set; }

        public string Pt1Name { get; set; }
        public string Pt1Desc { get; set; }
        public string Pt2Name { get; set; }
        public string Pt2Desc { get; set; }
        public string Pt3Name { get; set; }
        public string Pt3Desc { get; set; }

        public EditVariousPoints()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        public void HideTab(int index)
        {
            var tabPage = tabControl.TabPages[index];
            tabPage.TabVisible = false;
            tabControl.Invalidate();
        }

        /// <summary>
        /// An empty argument keeps that tab's current caption.
        /// </summary>
        public void SetTabNames(string tab1 = "", string tab2 = "", string tab3 = "")
        {   
            if (tab1.Length > 0)
                uiTabPage1.Text = tab1;

            if (tab2.Length > 0)
                uiTabPage2.Text = tab2;

            if (tab3.Length > 0)
                uiTabPage3.Text = tab3;
        }

        /// <summary>
        /// The parameter hides the NumberCounter property, which stays unchanged; FillNames(10, 2)
        /// sets the names to "10" and "11" and leaves the third box as it was.
        /// </summary>
        public void FillNames(int NumberCounter, int qty)
        {
            quantity = qty;
            editPt1.Text = NumberCounter.ToString();

            if (quantity > 1)
            {
                NumberCounter++;
                editPt2.Text = NumberCounter.ToString();
            }

            if (quantity > 2)
            {
                NumberCounter++;
                editPt3.Text = NumberCounter.ToString();
            }
        }

        /// <summary>
        /// Returns false at the first empty name, keeping the properties already set; a point
        /// beyond quantity keeps its earlier values.
        /// </summary>
        public bool GetProperties()
        {          
            Pt1Name = editPt1.Text;
            Pt1Desc = editDesc1.Text;

            if (Pt1Name.Length == 0)
                return false;

            if (quantity > 1)
            {
                Pt2Name = editPt2.Text;
                if (Pt2Name.Length == 0)
                    return false;
                Pt2Desc = editDesc2.Text;
            }

            if (quantity > 2)
            {
                Pt3Name = editPt3.Text;
                if (Pt3Name.Length == 0)
                    return false;
                Pt3Desc = editDesc3.Text;
            }            

            return true;
        }
        
    }
}
