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
    /// Intersections of a field book against a coordinate document of the project. Forward: a
    /// point sighted from two stations of known coordinates, each oriented by a backsight of known
    /// coordinates, lies where the two sight lines cross. Backward (resection): a station of
    /// unknown coordinates that sighted three points of known coordinates is placed by Tienstra's
    /// formula. OK adds the points found to the coordinate document and saves it in the project.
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
                Dictionary<string, CPCoordinate> known = new Dictionary<string, CPCoordinate>();
                foreach (CPCoordinate coordinate in coordinateDoc.CoordinatePoints)
                    known[coordinate.Name] = coordinate;

                if (backward)
                    CalculateResections(known);
                else
                    CalculateForwardIntersections(known);
            }
            foreach (CPCoordinate point in results)
                listResults.Items.Add(new ListViewItem(new string[] { point.Name,
                    point.Point.X.ToString("0.000", CultureInfo.CurrentCulture), point.Point.Y.ToString("0.000", CultureInfo.CurrentCulture) }));
            buttonOk.Enabled = results.Count > 0;
        }

        private IEnumerable<CPSurveyStation> Stations()
        {
            foreach (CPSurveySession session in fieldbookDoc.Fieldbook.SurveySessions)
                foreach (CPSurveyStation station in session.Stations)
                    yield return station;
        }

        private static double Direction(CPSurveySightedPointTS sight)
        {
            if (sight.DirectHorizontalAngle == null)
                return double.PositiveInfinity;
            if (sight.ReverseHorizontalAngle == null)
                return sight.DirectHorizontalAngle.Radian;
            return sight.GetAverageHorizontalAngle();
        }

        private static double Azimuth(CPCoordinate from, CPCoordinate to)
        {
            double azimuth = Math.Atan2(to.Point.X - from.Point.X, to.Point.Y - from.Point.Y);
            return azimuth < 0 ? azimuth + 2 * Math.PI : azimuth;
        }

        /// <summary>
        /// Each station of known coordinates with a backsight of known coordinates gives, for each of
        /// its other sights to an unknown point, a line from the station at the sight's azimuth
        /// (backsight azimuth plus the turned angle). The first two lines from different stations
        /// to a point give the point.
        /// </summary>
        private void CalculateForwardIntersections(Dictionary<string, CPCoordinate> known)
        {
            Dictionary<string, List<KeyValuePair<CPCoordinate, double>>> lines = new Dictionary<string, List<KeyValuePair<CPCoordinate, double>>>();
            List<string> order = new List<string>();
            foreach (CPSurveyStation station in Stations())
            {
                CPCoordinate origin;
                if (!known.TryGetValue(station.Name, out origin))
                    continue;
                CPSurveySightedPointTS backsight = null;
                foreach (CPSurveySightedPointTS sight in station.SightedPoints)
                    if (sight.TypeOfSight == SightType.BackSight && known.ContainsKey(sight.Name) && !double.IsInfinity(Direction(sight)))
                    {
                        backsight = sight;
                        break;
                    }
                if (backsight == null)
                    continue;
                double orientation = Azimuth(origin, known[backsight.Name]) - Direction(backsight);

                foreach (CPSurveySightedPointTS sight in station.SightedPoints)
                {
                    if (sight == backsight || known.ContainsKey(sight.Name) || double.IsInfinity(Direction(sight)))
                        continue;
                    List<KeyValuePair<CPCoordinate, double>> list;
                    if (!lines.TryGetValue(sight.Name, out list))
                    {
                        list = new List<KeyValuePair<CPCoordinate, double>>();
                        lines.Add(sight.Name, list);
                        order.Add(sight.Name);
                    }
                    if (!list.Exists(l => l.Key == origin))
                        list.Add(new KeyValuePair<CPCoordinate, double>(origin, orientation + Direction(sight)));
                }
            }

            foreach (string name in order)
            {
                List<KeyValuePair<CPCoordinate, double>> list = lines[name];
                if (list.Count < 2)
                    continue;
                CPCoordinate a = list[0].Key, b = list[1].Key;
                double azA = list[0].Value, azB = list[1].Value;
                double denominator = Math.Sin(azA - azB);
                if (Math.Abs(denominator) < 1e-12)
                    continue;
                double t = ((b.Point.X - a.Point.X) * Math.Cos(azB) - (b.Point.Y - a.Point.Y) * Math.Sin(azB)) / denominator;
                results.Add(new CPCoordinate(name, "", a.Point.X + t * Math.Sin(azA), a.Point.Y + t * Math.Cos(azA), 0));
            }
        }

        /// <summary>
        /// A station of unknown coordinates that sighted three points of known coordinates is placed
        /// by Tienstra's formula from the three angles between its sights.
        /// </summary>
        private void CalculateResections(Dictionary<string, CPCoordinate> known)
        {
            foreach (CPSurveyStation station in Stations())
            {
                if (known.ContainsKey(station.Name) || results.Exists(r => r.Name == station.Name))
                    continue;
                List<CPCoordinate> points = new List<CPCoordinate>();
                List<double> directions = new List<double>();
                foreach (CPSurveySightedPointTS sight in station.SightedPoints)
                {
                    CPCoordinate point;
                    if (points.Count < 3 && known.TryGetValue(sight.Name, out point) && !double.IsInfinity(Direction(sight)) && !points.Contains(point))
                    {
                        points.Add(point);
                        directions.Add(Direction(sight));
                    }
                }
                if (points.Count < 3)
                    continue;

                // Tienstra needs A, B, C clockwise (directions grow clockwise).
                double cross = (points[1].Point.X - points[0].Point.X) * (points[2].Point.Y - points[0].Point.Y)
                             - (points[1].Point.Y - points[0].Point.Y) * (points[2].Point.X - points[0].Point.X);
                if (cross > 0)
                {
                    CPCoordinate p = points[1]; points[1] = points[2]; points[2] = p;
                    double d = directions[1]; directions[1] = directions[2]; directions[2] = d;
                }
                double alpha = Normalize(directions[2] - directions[1]);
                double beta = Normalize(directions[0] - directions[2]);
                double gamma = Normalize(directions[1] - directions[0]);

                double angleA = InteriorAngle(points[0], points[1], points[2]);
                double angleB = InteriorAngle(points[1], points[2], points[0]);
                double angleC = InteriorAngle(points[2], points[0], points[1]);

                double k1 = 1.0 / (Cot(angleA) - Cot(alpha));
                double k2 = 1.0 / (Cot(angleB) - Cot(beta));
                double k3 = 1.0 / (Cot(angleC) - Cot(gamma));
                double sum = k1 + k2 + k3;
                if (Math.Abs(sum) < 1e-12 || double.IsInfinity(sum) || double.IsNaN(sum))
                    continue;
                double x = (k1 * points[0].Point.X + k2 * points[1].Point.X + k3 * points[2].Point.X) / sum;
                double y = (k1 * points[0].Point.Y + k2 * points[1].Point.Y + k3 * points[2].Point.Y) / sum;
                results.Add(new CPCoordinate(station.Name, "", x, y, 0));
            }
        }

        private static double Normalize(double angle)
        {
            angle %= 2 * Math.PI;
            return angle < 0 ? angle + 2 * Math.PI : angle;
        }

        private static double Cot(double angle)
        {
            return Math.Cos(angle) / Math.Sin(angle);
        }

        /// <summary>The angle of the triangle at vertex, between the sides to the two others.</summary>
        private static double InteriorAngle(CPCoordinate vertex, CPCoordinate first, CPCoordinate second)
        {
            double a = Math.Atan2(first.Point.Y - vertex.Point.Y, first.Point.X - vertex.Point.X);
            double b = Math.Atan2(second.Point.Y - vertex.Point.Y, second.Point.X - vertex.Point.X);
            double angle = Math.Abs(a - b);
            return angle > Math.PI ? 2 * Math.PI - angle : angle;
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
