/*
 * Lets the user pick a traverse, radial-shot or coordinate document of the current project and
 * finds the point whose name equals the station name given to the constructor. Choosing a radio
 * button refills the list through PopulateListBox. Selecting an entry in the list enables OK. The
 * OK handler then searches the chosen document according to its DocInfoType. A found point is
 * copied into SelectedPoint; otherwise a message is shown and SelectedPoint is set to null, and
 * the dialog still closes with OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Bentley.topoGRAPH.Dialogs.DlgBasic;
using SysaNix;
using TortaTix.Point;
using TortaTix.Surveying;
using CPGraphic.Document;
using TortaTix.Surveying.Coordinates;

namespace Bentley.topoGRAPH.Dialogs.Surveying
{
    public partial class DlgSearchCoordinates : DlgParent
    {
        /// <summary>
        /// Chooses which documents PopulateListBox lists; Coordinates covers both topographic and
        /// UTM documents.
        /// </summary>
        private enum FileType
        {
            Traverse,
            RadialShots,
            Coordinates
        }

        /// <summary>
        /// Read by the caller after the dialog closes; it holds the matched point, or null when no
        /// point with that name was found.
        /// </summary>
        public CPPoint3D SelectedPoint { get; set; }
        private CPGraphDocSurveyFieldBook fieldBookDoc;
        private string stationName;

        /// <summary>
        /// pointName is the name searched for in whichever document the user picks; the field book
        /// supplies the traverses, the radial shots and the project content.
        /// </summary>
        public DlgSearchCoordinates(CPGraphDocSurveyFieldBook fieldBookDoc, string pointName)
        {
            InitializeComponent();
            this.fieldBookDoc = fieldBookDoc;
            this.stationName = pointName;
        }
        /// <summary>
        /// Clears the list and refills it with document infos. Traverses and radial shots come from
        /// the field book's own entry in the project content, found by its Guid. Coordinates come
        /// from the whole project, with topographic documents first and UTM documents after them.
        /// The list shows each entry's Name.
        /// </summary>
        private void PopulateListBox(FileType typeOfFile)
        {
            listBoxFiles.Items.Clear();
            List<CPDocumentInfo> docInfos = null;
            if (typeOfFile == FileType.Traverse)
            {
                CPDocumentInfo info = this.fieldBookDoc.CurrentProjectDoc.Content.Find(fieldBookDoc.Guid);
                docInfos = info.Get(DocInfoType.Traverse);
            }
            else if (typeOfFile == FileType.RadialShots)
            {
                CPDocumentInfo info = this.fieldBookDoc.CurrentProjectDoc.Content.Find(fieldBookDoc.Guid);
                docInfos = info.Get(DocInfoType.RadialShots);
            }
            else
            {
                docInfos = this.fieldBookDoc.CurrentProjectDoc.Content.Get(DocInfoType.Topographic);
                docInfos.AddRange(this.fieldBookDoc.CurrentProjectDoc.Content.Get(DocInfoType.UTM));
            }
            foreach (CPDocumentInfo info in docInfos)
            {
                listBoxFiles.Items.Add(info);
            }
        }
        /// <summary>
        /// Checking the traverse option fires its CheckedChanged handler, which fills the list, so
        /// the dialog opens showing traverses; OK is enabled only if an entry is already selected.
        /// </summary>
        private void DlgSearchCoordinates_Load(object sender, EventArgs e)
        {
            rbTraverses.Checked = true;
            buttonOk.Enabled = listBoxFiles.SelectedItems.Count > 0;
        }

        /// <summary>
        /// Each radio handler acts only when its own button becomes checked, so unchecking the
        /// previous button does not trigger another refill.
        /// </summary>
        private void rbTraverses_CheckedChanged(object sender, EventArgs e)
        {
            if (rbTraverses.Checked)
            {
                PopulateListBox(FileType.Traverse);
            }
        }

        private void rbRadialshots_CheckedChanged(object sender, EventArgs e)
        {
            if (rbRadialshots.Checked)
            {
                PopulateListBox(FileType.RadialShots);
            }
        }

        private void rbCoordinates_CheckedChanged(object sender, EventArgs e)
        {
            if (rbCoordinates.Checked)
            {
                PopulateListBox(FileType.Coordinates);
            }
        }

        /// <summary>
        /// Keeps OK disabled until a document is selected, so buttonOk_Click works on a selected
        /// entry.
        /// </summary>
        private void listBoxFiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            buttonOk.Enabled = listBoxFiles.SelectedItems.Count > 0;
        }

        /// <summary>
        /// Looks up stationName in the selected document, branching on the entry's DocInfoType.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            CPPoint3D p = null;
            CPDocumentInfo info = (CPDocumentInfo)listBoxFiles.SelectedItem;
            if (info.DocInfoType == DocInfoType.Traverse)
            {
                // Traverse and radial-shot entries are matched to the field book's objects by
                // Guid.
                CPSurveyTraverse traverse = fieldBookDoc.Traverses.FirstOrDefault(t => t.Guid == info.Guid);
                CPSurveyTraversePoint ex = traverse.Points.Find(stationName);
                if (ex != null)
                {
                    p = new CPPoint3D(ex.Point);
                }
            }
            else if (info.DocInfoType == DocInfoType.RadialShots)
            {
                CPSurveyRadialShots shots = fieldBookDoc.RadialShots.FirstOrDefault(rs => rs.Guid == info.Guid);
                CPSurveyRadialShotPoint p1 = null;
                // Stations are searched in order, and the first station holding a shot with that
                // name wins.
                foreach (CPRadialShotStation s in shots.Stations)
                {
                    p1 = s.RadialShots.Find(stationName);
                    if (p1 != null)
                    {
                        p = new CPPoint3D(p1.Point);
                        break;
                    }
                }
            }
            else if (info.DocInfoType == DocInfoType.Topographic)
            {
                // An already open document is used through MainObject; otherwise a new document is
                // created and loaded from the bytes stored in the project model under
                // GraphDocFileID.
                CPGraphDocTopographic doc = null;
                if (info.MainObject != null)
                {
                    doc = (CPGraphDocTopographic)info.MainObject;
                }
                else
                {
                    doc = new CPGraphDocTopographic(fieldBookDoc.CurrentProjectDoc, "", "", fieldBookDoc.Settings, null, 0);
                    byte[] content = fieldBookDoc.CurrentProjectDoc.ReadDataFromProjectModel(info.GraphDocFileID);
                    // With no stored data, a message naming the document is shown and the handler
                    // returns before setting DialogResult, so the dialog stays open for another
                    // choice.
                    if (content == null)
                    {
                        string message = String.Format(SurveyStringTable.String1, info.Name);
                        CPUserMessage.Show(message, MessageType.Message);
                        return;
                    }
                    doc.LoadFromMemory(content);
                }
                // Names are compared exactly and case-sensitively, and the first matching
                // coordinate is used.
                foreach (CPCoordinate toc in doc.CoordinatePoints)
                {
                    if (toc.Name == stationName)
                    {
                        p = new CPPoint3D(toc.Point);
                        break;
                    }
                }
            }
            else if (info.DocInfoType == DocInfoType.UTM)
            {
                // Same lookup as the topographic branch, applied to a UTM document.
                CPGraphDocUTM doc = null;
                if (info.MainObject != null)
                {
                    doc = (CPGraphDocUTM)info.MainObject;
                }
                else
                {
                    byte[] content = fieldBookDoc.CurrentProjectDoc.ReadDataFromProjectModel(info.GraphDocFileID);
                    if (content == null)
                    {
                        string message = String.Format(SurveyStringTable.String1, info.Name);
                        CPUserMessage.Show(message, MessageType.Message);
                        return;
                    }
                    doc = new CPGraphDocUTM(fieldBookDoc.CurrentProjectDoc, "", "", fieldBookDoc.Settings, null, 0);
                    doc.LoadFromMemory(content);
                }
                foreach (CPCoordinate c in doc.CoordinatePoints)
                {
                    if (c.Name == stationName)
                    {
                        p = new CPPoint3D(c.Point);
                        break;
                    }
                }
            }
            // When no branch matched the name, a message names the station and SelectedPoint is
            // cleared.
            if (p == null)
            {
                string message = String.Format(SurveyStringTable.String3, stationName);
                CPUserMessage.Show(message, MessageType.Message);
                SelectedPoint = null;
            }
            else
            {
                SelectedPoint = new CPPoint3D(p);
            }
            // DialogResult is set to OK in both cases, so callers must test SelectedPoint for null
            // to know whether a point was found.
            this.DialogResult = DialogResult.OK;
        }
    }
}
