/*
 * Lets the user pick survey sessions and their stations from a tri-state checkbox tree, then trims
 * the report's session collection to that pick. LoadObjects builds one top-level node per session
 * of the field book held by GraphDoc, with one child per station, in collection order. Filtering
 * then walks the tree by position and removes the unchecked sessions and stations from a new list,
 * so the tree and the incoming collection must list sessions and stations in the same order.
 * Validation needs a checked session, and the two buttons set every node's check and state image
 * together.
 */
using Bentley.MicroStation;
using Bentley.Windowing;
using SysaNix;
using CPControls;
using TortaTix.Surveying;
using CPGraphic.Document;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Bentley.topoGRAPH.Reporting.Filters
{
    /// <summary>
    /// Implementa a classe que permite escolher pontos topográficos do tipo estação.
    /// </summary>
    public partial class ReportFilterFieldBook : ReportFilterBase
    {
        //========================================================================
        // Properties
        //========================================================================
        private CPGraphDoc GraphDoc
        {
            // Set once by the constructor; LoadObjects reads the field book from it rather than
            // from the report sources it is given.
            get;set;
        }

        //========================================================================
        // Methods
        //========================================================================
        public ReportFilterFieldBook(CPGraphDoc graphDoc)
        {
            InitializeComponent();
            this.GraphDoc = graphDoc;
        }

        #region Herdado

        protected override object Filtering(object o)
        {
            // Because the list is new, removing whole sessions below never changes the incoming
            // collection; station removals act on whatever each session's Copy returns.
            CPSurveySessionCollection newList = new CPSurveySessionCollection();
            foreach (CPSurveySession session in (CPSurveySessionCollection)o)
            {
                newList.Add(session.Copy());
            }

            // Positions in newList and in the current session's Stations; each starts equal to the
            // matching tree node's position and is adjusted as entries are removed.
            int selectedIndex = 0; int selectedIndex2 = 0;
            foreach (TreeNode x in treeSession.Nodes)
            {
                // Only partially checked sessions are walked station by station; fully checked
                // sessions are kept whole.
                if (x.StateImageIndex == (int)TriStateCheckBoxStates.PartialChecked)
                {
                    selectedIndex2 = 0;
                    foreach (TreeNode y in x.Nodes)
                    {
                        if (y.StateImageIndex == (int)TriStateCheckBoxStates.UnChecked)
                        {
                            newList[selectedIndex].Stations.RemoveAt(selectedIndex2);
                            // Stepping back before the increment keeps the index on the same slot,
                            // since RemoveAt shifts later stations down. With stations A,B,C and B
                            // unchecked, B is removed at 1, the index goes 1→0→1, and C, now at 1,
                            // is tested there.
                            selectedIndex2--;
                        }
                        selectedIndex2++;
                    }
                }
                else if (x.StateImageIndex == (int)TriStateCheckBoxStates.UnChecked)
                {
                    newList.RemoveAt(selectedIndex);
                    // The same step-back keeps the next session node aligned with newList after a
                    // whole session is removed.
                    selectedIndex--;
                }
                selectedIndex++;
            }

            return newList;
        }

        public override void LoadObjects(List<CPReportSource> o)
        {
            CPGraphDocSurveyFieldBook docFieldBook = GraphDoc as CPGraphDocSurveyFieldBook;
            CPSurveySessionCollection surveySessions = docFieldBook.Fieldbook.SurveySessions;
            // Clearing first lets repeated calls rebuild the tree without duplicate nodes.
            treeSession.Nodes.Clear();
            TreeNode nodeSession, nodeStation;
            foreach (CPSurveySession session in surveySessions)
            {
                nodeSession = new TreeNode();
                nodeSession.Name = session.Name;
                nodeSession.Text = session.Name;
                foreach (CPSurveyStation station in session.Stations)
                {
                    nodeStation = new TreeNode();
                    nodeStation.Name = station.Name;
                    nodeStation.Text = station.Name;
                    nodeSession.Nodes.Add(nodeStation);
                }
                treeSession.Nodes.Add(nodeSession);
            }
            treeSession.Refresh();
        }

        /// <summary>
        /// Passes on the first top-level session node whose Checked is true; station nodes are not
        /// inspected. Otherwise it warns and blocks applying.
        /// </summary>
        protected override bool Validation()
        {
            foreach (TreeNode session in treeSession.Nodes)
            {
                if (session.Checked)
                return true;
            }
            SysaNix.CPUserMessage.ShowWarning(ReportFilterBaseStrings.No_station_selected);
            return false;
        }

        #endregion

        private void ReportFilterFieldBook_Shown(object sender, EventArgs e)
        {
            treeSession.Refresh();
        }

        /// <summary>
        /// Both Checked and StateImageIndex are set because Validation reads Checked while
        /// Filtering reads StateImageIndex.
        /// </summary>
        private void btnCheckAll_Click(object sender, EventArgs e)
        {
            foreach (TreeNode session in this.treeSession.Nodes)
            {
                session.Checked = true;
                session.StateImageIndex = (int)TriStateCheckBoxStates.Checked;
                foreach (TreeNode station in session.Nodes)
                {
                    station.Checked = true;
                    station.StateImageIndex = (int)TriStateCheckBoxStates.Checked;
                }
            }
            this.treeSession.Refresh();
        }

        /// <summary>
        /// Mirrors btnCheckAll_Click, so both properties of every node agree after clearing.
        /// </summary>
        private void btnCheckClear_Click(object sender, EventArgs e)
        {
            foreach (TreeNode session in this.treeSession.Nodes)
            {
                session.Checked = false;
                session.StateImageIndex = (int)TriStateCheckBoxStates.UnChecked;
                foreach (TreeNode station in session.Nodes)
                {
                    station.Checked = false;
                    station.StateImageIndex = (int)TriStateCheckBoxStates.UnChecked;
                }
            }
            this.treeSession.Refresh();
        }

    }
}
