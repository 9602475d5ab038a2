using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using CPGraphic.Document;
using TortaTix.Surveying;
using TortaTix.Surveying.Coordinates;
using Bentley.topoGRAPH.Dialogs.DlgBasic;

namespace Bentley.topoGRAPH.Dialogs.Surveying.Intersections
{
    /// <summary>
    /// Intersections of a field book against a coordinate document of the project, forward or backward
    /// (CPSurveyFieldbook.CalculateIntersections). OK adds the points found to the coordinate document and
    /// saves it in the project.
    /// </summary>
    public class DlgFieldBookIntersections : DlgParent
    {
        private readonly CPProjectDoc projectDoc;
        private readonly CPGraphDocSurveyFieldBook fieldbookDoc;
        private readonly bool backward;
        private readonly List<CPGraphDocTopographic> visibleDocs;
        private readonly List<CPDocumentInfo> existingDocInfos;

        private readonly ComboBox comboDocument = new ComboBox();
        private readonly ListView listResults = new ListView();
        private readonly Button buttonOk = new Button();

        private CPGraphDocTopographic coordinateDoc;
        private readonly List<CPCoordinate> results = new List<CPCoordinate>();

        public DlgFieldBookIntersections(CPProjectDoc projectDoc, CPGraphDocSurveyFieldBook fieldbookDoc, bool backWardIntersection,
            List<CPGraphDocTopographic> visibleDocs, List<CPDocumentInfo> existingDocInfos)
        {
            this.projectDoc = projectDoc;
            this.fieldbookDoc = fieldbookDoc;
            this.backward = backWardIntersection;
            this.visibleDocs = visibleDocs ?? new List<CPGraphDocTopographic>();
            this.existingDocInfos = existingDocInfos ?? new List<CPDocumentInfo>();

            this.Name = "DlgFieldBookIntersections";
            this.Text = fieldbookDoc.Name;
            this.ClientSize = new Size(420, 300);
            this.MinimizeBox = this.MaximizeBox = false;

            comboDocument.DropDownStyle = ComboBoxStyle.DropDownList;
            comboDocument.SetBounds(12, 12, 396, 21);
            foreach (CPGraphDocTopographic doc in this.visibleDocs)
                comboDocument.Items.Add(doc.Name);
            foreach (CPDocumentInfo info in this.existingDocInfos)
                if (!comboDocument.Items.Contains(info.Name))
                    comboDocument.Items.Add(info.Name);
            comboDocument.SelectedIndexChanged += delegate { Calculate(); };

            listResults.View = View.Details;
            listResults.FullRowSelect = true;
            listResults.SetBounds(12, 42, 396, 210);
            listResults.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            listResults.Columns.Add(SurveyStringTable.Name, 130);
            listResults.Columns.Add(SurveyStringTable.Easting, 130);
            listResults.Columns.Add(SurveyStringTable.Northing, 130);

            buttonOk.Text = "OK";
            buttonOk.SetBounds(252, 264, 75, 23);
            buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonOk.Enabled = false;
            buttonOk.Click += buttonOk_Click;
            Button buttonCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            buttonCancel.SetBounds(333, 264, 75, 23);
            buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

            this.Controls.AddRange(new Control[] { comboDocument, listResults, buttonOk, buttonCancel });
            this.CancelButton = buttonCancel;
        }

        /// <summary>The points found for the chosen coordinate document.</summary>
        public List<CPCoordinate> Results
        {
            get { return results; }
        }

        /// <summary>
        /// Chooses the coordinate document by name (an open one, else one read from the project) and
        /// calculates the intersections against it.
        /// </summary>
        public void SelectDocument(string name)
        {
            comboDocument.SelectedItem = name;
        }

        private CPGraphDocTopographic OpenDocument(string name)
        {
            foreach (CPGraphDocTopographic doc in visibleDocs)
                if (doc.Name == name)
                    return doc;
            foreach (CPDocumentInfo info in existingDocInfos)
            {
                if (info.Name != name)
                    continue;
                byte[] data = projectDoc.ReadDataFromProjectModel(info.GraphDocFileID);
                if (data == null)
                    return null;
                CPGraphDocTopographic doc = new CPGraphDocTopographic(projectDoc, "", "", projectDoc.Settings, null, 0L);
                doc.LoadFromMemory(data);
                return doc;
            }
            return null;
        }

        private void Calculate()
        {
            results.Clear();
            listResults.Items.Clear();
            coordinateDoc = comboDocument.SelectedItem == null ? null : OpenDocument((string)comboDocument.SelectedItem);
            if (coordinateDoc != null)
            {
                CPCoordinateCollection intersections = new CPCoordinateCollection();
                List<string> messages = null;
                fieldbookDoc.Fieldbook.CalculateIntersections(backward, true, coordinateDoc.CoordinatePoints, ref intersections, ref messages);
                results.AddRange(intersections);
            }
            foreach (CPCoordinate point in results)
                listResults.Items.Add(new ListViewItem(new string[] { point.Name,
                    point.Point.X.ToString("0.000", CultureInfo.CurrentCulture), point.Point.Y.ToString("0.000", CultureInfo.CurrentCulture) }));
            buttonOk.Enabled = results.Count > 0;
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            foreach (CPCoordinate point in results)
                coordinateDoc.CoordinatePoints.Add(point);
            projectDoc.WriteDataToProjectModel(coordinateDoc.GraphDocFileID, coordinateDoc.SaveToMemory(null));
            this.DialogResult = DialogResult.OK;
        }
    }
}
