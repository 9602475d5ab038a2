using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Bentley.Internal.MicroStation;
using CPControls;
using CPControls.UndoRedo;
using Janus.Windows.EditControls;
using Janus.Windows.GridEX.EditControls;
using SysaNix;
using TortaTix.General;
using TortaTix.Point;
using TortaTix.Roads.Sections;
using TortaTix.Surveying;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CPControls.Tests
{
    /// <summary>The controls of 097's dialogs, each in a shown form; On raises a control's event as WinForms does.</summary>
    public class JobTests
    {
        private static Form Show(params Control[] controls)
        {
            Form form = new Form { Width = 500, Height = 300 };
            form.Controls.AddRange(controls);
            form.Show();
            Application.DoEvents();
            return form;
        }

        private static void On(Control control, string name, EventArgs e)
        {
            typeof(Control).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
        }

        [Fact]
        public void AngleBoxKeepsWhatIsTypedInRadians()
        {
            CPAngleEditBox box = new CPAngleEditBox { Decimals = 4 };
            using (Show(box))
            {
                // degrees are typed as degrees.minutesseconds
                box.Text = 45.30.ToString();
                On(box, "OnLeave", EventArgs.Empty);
                Assert.Equal(45.5 * Math.PI / 180, box.Value.Radian, 9);
                Assert.Equal(new CPAngle(45.5 * Math.PI / 180).ToString("D4"), box.Text);
                // focus in and out again, nothing typed
                On(box, "OnEnter", EventArgs.Empty);
                On(box, "OnLeave", EventArgs.Empty);
                Assert.Equal(45.5 * Math.PI / 180, box.Value.Radian, 9);

                box.AngularUnit = AngularUnit.Grade;
                box.Text = "100";
                On(box, "OnLeave", EventArgs.Empty);
                Assert.Equal(Math.PI / 2, box.Value.Radian, 9);

                box.Text = "";
                On(box, "OnLeave", EventArgs.Empty);
                Assert.Equal(double.PositiveInfinity, box.Value.Radian);
                box.SetValue(Math.PI);
                Assert.NotEqual("", box.Text);
                box.SetValue(double.PositiveInfinity);
                Assert.Equal("", box.Text);
            }
        }

        [Fact]
        public void AngleBoxKeepsAFinerAngleSetFromCodeWhenOnlyFocusPasses()
        {
            CPAngleEditBox box = new CPAngleEditBox();
            using (Show(box))
            {
                box.SetValue(0.123456789);
                On(box, "OnEnter", EventArgs.Empty);
                On(box, "OnLeave", EventArgs.Empty);
                Assert.Equal(0.123456789, box.Value.Radian, 12);
            }
        }

        [Fact]
        public void NumericBoxShowsItsUnitAndEmptyIsInfinity()
        {
            // as 097's designers set it up
            CPNumericEditBox box = new CPNumericEditBox();
            box.DecimalDigits = 3;
            box.FormatString = "0.000 m";
            box.LinearUnit = MeasurementSystem.Metric;
            box.RealValue = double.PositiveInfinity;
            box.ShowUnit = true;
            using (Show(box))
            {
                Assert.Equal("", box.Text);
                box.RealValue = 12.5;
                Assert.Equal(12.5.ToString("0.000") + " m", box.Text);
                box.LinearUnit = MeasurementSystem.English;
                Assert.Equal(12.5.ToString("0.000") + " ft", box.Text);
                box.ShowUnit = false;
                Assert.Equal(12.5.ToString("0.000"), box.Text);

                box.Text = 7.25.ToString() + " ft";
                On(box, "OnValidating", new System.ComponentModel.CancelEventArgs());
                Assert.Equal(7.25, box.RealValue);
                box.Text = "";
                On(box, "OnValidating", new System.ComponentModel.CancelEventArgs());
                Assert.Equal(double.PositiveInfinity, box.RealValue);
            }
        }

        [Fact]
        public void ReportPanelsTakeDroppedControlsThatMoveAndComeBackFromTheStream()
        {
            CPDragPanelHeader header = new CPDragPanelHeader { Location = new Point(0, 0), Size = new Size(400, 80) };
            CPDragPanelFooter footer = new CPDragPanelFooter { Location = new Point(0, 100), Size = new Size(400, 80) };
            using (Show(header, footer))
            {
                header.SetFont(new Font(FontFamily.GenericSansSerif, 9));
                Action<CPDragPanel, TextContent, Point> drop = (panel, content, at) =>
                {
                    Point screen = panel.PointToScreen(at);
                    DragEventArgs e = new DragEventArgs(new DataObject(content), 0, screen.X, screen.Y, DragDropEffects.Move, DragDropEffects.Move);
                    On(panel, "OnDragEnter", e);
                    On(panel, "OnDragDrop", e);
                };
                drop(header, new TextContent(ControlReportContent.ProjectName, ControlReportType.Text, "Project", true, "Project: "), new Point(30, 10));
                drop(header, new TextContent(ControlReportType.Line, ""), new Point(30, 60));
                drop(footer, new TextContent(ControlReportType.Picture, ""), new Point(200, 5));

                CPLabelReport label = header.GetControls().OfType<CPLabelReport>().Single();
                Assert.Equal(new Point(30, 10), label.Location);
                Assert.Equal(ControlReportContent.ProjectName, label.Content);
                Assert.Equal(new Point(0, 60), header.GetControls().OfType<CPLineReport>().Single().Location);
                Assert.Equal(new Point(200, 5), footer.GetControls().OfType<CPPictureReport>().Single().Location);

                header.CurrentControl = label;
                header.InitDragging();
                header.MoveControl(100, 20);
                header.EndDragging();
                Assert.Equal(new Point(100, 20), label.Location);
                Assert.False(header.Dragging);

                // a label that moves vertically keeps its X
                label.MoveDirection = ControlReportMoveDirection.Vertical;
                header.InitDragging();
                header.MoveControl(150, 40);
                header.EndDragging();
                Assert.Equal(new Point(100, 40), label.Location);

                // written and read back as 040's report settings do: the type, then the control
                label.ControlPosition = new CPPoint2D(25, 5);
                CPPictureReport picture = footer.GetControls().OfType<CPPictureReport>().Single();
                picture.Image = new Bitmap(4, 3);
                MemoryStream stream = new MemoryStream();
                BinaryWriter writer = new BinaryWriter(stream);
                foreach (ICPControlReport control in header.GetControls().Concat(footer.GetControls()))
                {
                    writer.Write((int)control.ControlType);
                    control.SerializeOut(writer);
                }
                stream.Position = 0;
                BinaryReader reader = new BinaryReader(stream);
                ICPControlReport[] read = new ICPControlReport[3];
                for (int i = 0; i < 3; i++)
                {
                    ControlReportType type = (ControlReportType)reader.ReadInt32();
                    read[i] = type == ControlReportType.Line ? new CPLineReport() : type == ControlReportType.Picture ? new CPPictureReport() : new CPLabelReport();
                    read[i].SerializeIn(reader);
                }
                CPLabelReport label2 = read.OfType<CPLabelReport>().Single();
                Assert.Equal("Project", label2.Text);
                Assert.Equal("Project: ", label2.Prompt);
                Assert.Equal(ControlReportContent.ProjectName, label2.Content);
                Assert.Equal(25, label2.ControlPosition.X);
                Assert.Single(read.OfType<CPLineReport>());
                Assert.Equal(new Size(4, 3), read.OfType<CPPictureReport>().Single().Image.Size);
            }
        }

        [Fact]
        public void AFileDraggedOverAReportPanelIsRefusedAndLeavesItsControls()
        {
            CPDragPanelHeader header = new CPDragPanelHeader { Location = new Point(0, 0), Size = new Size(400, 80) };
            using (Show(header))
            {
                header.SetFont(new Font(FontFamily.GenericSansSerif, 9));
                Point screen = header.PointToScreen(new Point(30, 10));
                DragEventArgs text = new DragEventArgs(new DataObject(new TextContent(ControlReportContent.ProjectName, ControlReportType.Text, "Project", true, "Project: ")),
                    0, screen.X, screen.Y, DragDropEffects.Move, DragDropEffects.Move);
                On(header, "OnDragEnter", text);
                On(header, "OnDragDrop", text);
                CPLabelReport label = header.GetControls().OfType<CPLabelReport>().Single();

                DragEventArgs file = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { "/tmp/report.txt" }),
                    0, screen.X, screen.Y, DragDropEffects.Copy, DragDropEffects.Copy);
                On(header, "OnDragEnter", file);
                Assert.Equal(DragDropEffects.None, file.Effect);
                On(header, "OnDragLeave", EventArgs.Empty);
                Assert.Same(label, header.GetControls().OfType<CPLabelReport>().Single());
            }
        }

        [Fact]
        public void PointNamesRunOnFromTheCounter()
        {
            EditVariousPoints points = new EditVariousPoints();
            using (Show(points))
            {
                points.FillNames(17, 3);
                points.SetTabNames("Start", "", "End");
                Assert.True(points.GetProperties());
                Assert.Equal(new[] { "17", "18", "19" }, new[] { points.Pt1Name, points.Pt2Name, points.Pt3Name });
                Assert.Equal("Start", points.Controls.Find("uiTabPage1", true).Single().Text);
                Assert.Equal("End", points.Controls.Find("uiTabPage3", true).Single().Text);
                Assert.NotEqual("", points.Controls.Find("uiTabPage2", true).Single().Text);
            }
        }

        [Fact]
        public void BasicUndoBringsTheOldValueBackAndRedoReappliesIt()
        {
            CPUndoBasicManager manager = new CPUndoBasicManager();
            EditBox edit = new EditBox();
            UIComboBox combo = new UIComboBox();
            UIComboBoxItem east = combo.Items.Add("E", 1), west = combo.Items.Add("W", -1);
            TreeView tree = new TreeView();
            using (Show(edit, combo, tree))
            {
                edit.Text = "new";
                manager.Push(new CPUndoEditControl(edit) { PreviousValue = "old", CurrentValue = "new" });
                combo.SelectedItem = west;
                manager.Push(new CPUndoComboBox(combo) { PreviousValue = east, CurrentValue = west });
                TreeNode root = tree.Nodes.Add("Session");
                TreeNode node = root.Nodes.Add("Station");
                manager.Push(new CPUndoTreeView(tree, TreeViewUndoOpCode.OpCodeNodeDeleted, node, root));
                root.Nodes.Remove(node);
                CPSurveySession session = new CPSurveySession();
                CPSurveyStation e0 = new CPSurveyStation("E0", "", 1.5), e2 = new CPSurveyStation("E2", "", 1.5);
                session.Stations.Add(e0);
                session.Stations.Add(new CPSurveyStation("E1", "", 1.5));
                session.Stations.Remove(e0);
                manager.Push(new CPUndoSurveySession(session, SurveySessionUndoOpCode.OpCodeStationDeleted, e0, 0));
                session.Stations.Add(e2);
                manager.Push(new CPUndoSurveySession(session, SurveySessionUndoOpCode.OpCodeStationAdded, e2, 1));
                // profiles are given back to the dialog, which restores them
                CPSectionProfileInfo profile = new CPSectionProfileInfo();
                manager.Push(new CPUndoSectionProfileInfo(profile) { OperationType = ProfileInfoUndoOperation.ProfileInfoModified });
                var seen = new System.Collections.Generic.List<ActionType>();
                manager.OnAfterUndoRedoEvent = (action, type) => { if (action is CPUndoSectionProfileInfo) seen.Add(type); };

                for (int i = 0; i < 6; i++)
                    manager.Undo();
                Assert.Equal("old", edit.Text);
                Assert.Same(east, combo.SelectedItem);
                Assert.Same(root, node.Parent);
                Assert.Equal(new[] { "E0", "E1" }, session.Stations.Select(s => s.Name));

                for (int i = 0; i < 6; i++)
                    manager.Redo();
                Assert.Equal("new", edit.Text);
                Assert.Same(west, combo.SelectedItem);
                Assert.Null(node.Parent);
                Assert.Equal(new[] { "E1", "E2" }, session.Stations.Select(s => s.Name));
                Assert.Equal(new[] { ActionType.Undo, ActionType.Redo }, seen.ToArray());
                Assert.Throws<InvalidOperationException>(() => manager.Redo());
            }
        }

        [Fact]
        public void TriStateTreeChecksChildrenAndShowsMixedParents()
        {
            CPTriStateTreeView tree = new CPTriStateTreeView { CheckBoxes = true };
            using (Show(tree))
            {
                TreeNode book = tree.Nodes.Add("Book");
                TreeNode s1 = book.Nodes.Add("S1"), s2 = book.Nodes.Add("S2");
                TreeNode p1 = s1.Nodes.Add("P1"), p2 = s1.Nodes.Add("P2");
                s1.Checked = true;
                Assert.True(p1.Checked && p2.Checked);
                Assert.Equal((int)TriStateCheckBoxStates.PartialChecked, book.StateImageIndex);
                p2.Checked = false;
                Assert.Equal((int)TriStateCheckBoxStates.PartialChecked, s1.StateImageIndex);
                Assert.False(s1.Checked);
                s2.Checked = true;
                p2.Checked = true;
                Assert.Equal((int)TriStateCheckBoxStates.Checked, book.StateImageIndex);
                Assert.True(book.Checked);
            }
        }

        [Fact]
        public void ExportWritesTheGridRowsToTheChosenFile()
        {
            string dir = Path.Combine(Path.GetTempPath(), "036export");
            Directory.CreateDirectory(dir);
            using (TestGrid grid = new TestGrid())
            {
                // the first cell shown is an empty one
                grid.RootTable.Columns["Name"].Visible = false;
                string path = "";
                MSDocumentManager.AnswerFileName = Path.Combine(dir, "rows.csv");
                Assert.True(grid.ExportToCSV(ref path));
                Assert.Equal(dir, path);
                string[] lines = File.ReadAllText(Path.Combine(dir, "rows.csv")).Split('\n');
                Assert.Equal(3, lines.Length);
                Assert.Equal(new[] { "", 1234.5.ToString("#,###,##0.000") }, lines[0].Split('\t').Take(2));

                MSDocumentManager.AnswerFileName = Path.Combine(dir, "rows.xml");
                grid.ExportToExcel(ref path, "Points");
                string xml = File.ReadAllText(Path.Combine(dir, "rows.xml"));
                Assert.Contains("Points", xml);
                Assert.Contains(">cab<", xml);
                Assert.Contains(">Right<", xml);
            }
        }
    }
}
