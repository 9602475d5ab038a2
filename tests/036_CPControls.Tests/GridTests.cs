using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CPControls;
using CPControls.UndoRedo;
using Janus.Windows.GridEX;
using SysaNix;
using TortaTix.General;
using Xunit;

namespace CPControls.Tests
{
    public class Point3
    {
        public string Name { get; set; }
        public string Code { get; set; }
        public double X { get; set; }
        public CPAngle Angle { get; set; }
        public int Side { get; set; }
    }

    /// <summary>A saved object as 097's codes grid binds them: the base's own properties are not browsable.</summary>
    public class Coded : CPObject
    {
        public string Code { get; set; }
    }

    /// <summary>A grid in a shown form, as 097's editors hold one; Press sends a key as the user types it.</summary>
    internal class TestGrid : CPGridEX
    {
        public Form Form;
        public BindingList<Point3> Points = new BindingList<Point3>
        {
            new Point3 { Name = "P1", Code = "", X = 1234.5, Angle = new CPAngle(Math.PI / 2), Side = 2 },
            new Point3 { Name = "P2", Code = "ab", X = 10, Angle = new CPAngle(0), Side = 1 },
            new Point3 { Name = "P3", Code = "cab", X = 20, Angle = new CPAngle(Math.PI), Side = 1 },
        };

        public TestGrid()
        {
            Form = new Form { Width = 600, Height = 300 };
            this.Dock = DockStyle.Fill;
            Form.Controls.Add(this);
            this.SetDataBinding(Points, null);
            this.RetrieveStructure();
            this.SetTextColumn("Name", "Name", 0, 60);
            this.SetTextColumn("Code", "Code", 1, 60);
            this.SetDimensionColumn("X", "X", 2, 80, 3);
            this.SetAngleColumn("Angle", "Angle", 3, 80, AngularUnit.Degree, 2);
            this.SetDropDownListColumn("Side", "Side", 4, 60, new object[] { 1, "Left", 2, "Right" });
            this.SetReadOnlyColumn("Name");
            Form.Show();
            Application.DoEvents();
        }

        public void Press(Keys keys)
        {
            this.OnKeyDown(new KeyEventArgs(keys));
        }

        /// <summary>Types text into a cell through the grid's editor.</summary>
        public bool Type(int row, string key, string text)
        {
            this.CurrentCell = this.Rows[row].Cells[this.Columns[key].Index];
            if (!this.BeginEdit(true))
                return false;
            this.EditingControl.Text = text;
            this.NotifyCurrentCellDirty(true);
            this.EndEdit();
            return true;
        }
    }

    /// <summary>Answers the next modal window of the given type name.</summary>
    internal class Answer : IDisposable
    {
        private readonly Timer timer = new Timer { Interval = 100 };
        private int seen;

        public Answer(string formType, Action<Form> act)
        {
            timer.Tick += (s, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == formType && f.Visible);
                // Answered on the tick after it shows, once the window has filled itself.
                if (form == null || seen++ == 0)
                    return;
                timer.Stop();
                act(form);
            };
            timer.Start();
        }

        public static Control Find(Control parent, string name)
        {
            return parent.Controls.Find(name, true).FirstOrDefault();
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }

    public class GridTests
    {
        [Fact]
        public void TypedColumnsShowAndParseInTheirUnitAndAnEditIsUndone()
        {
            using (TestGrid grid = new TestGrid())
            {
                GridEXRow row = grid.GetRow(0);
                Assert.Equal(1234.5.ToString("#,###,##0.000"), row.Cells["X"].Text);
                Assert.Equal("Right", row.Cells["Side"].Text);
                Assert.Equal(new CPAngle(Math.PI / 2).ToString(2, AngularUnit.Degree), row.Cells["Angle"].Text);
                Assert.IsType<CPTagColumnDimension>(grid.RootTable.Columns["X"].Tag);

                int pushes = 0;
                grid.PushUndoEvent += g => pushes++;
                Assert.True(grid.Type(0, "X", 12.25.ToString("0.00")));
                Assert.True(grid.Type(0, "Side", "Left"));
                Assert.Equal(12.25, grid.Points[0].X);
                Assert.Equal(1, grid.Points[0].Side);
                Assert.Equal(2, pushes);
                Assert.False(grid.Type(0, "Name", "Q"));

                grid.UndoManager.Undo();
                grid.UndoManager.Undo();
                Assert.Equal(1234.5, grid.Points[0].X);
                Assert.Equal(2, grid.Points[0].Side);
                grid.UndoManager.Redo();
                Assert.Equal(12.25, grid.Points[0].X);
                Assert.True(grid.HasUndo);
                Assert.True(grid.HasRedo);
            }
        }

        [Fact]
        public void DeletedRowsComeBackTogetherOnUndo()
        {
            using (TestGrid grid = new TestGrid())
            {
                grid.SelectionMode = Janus.Windows.GridEX.SelectionMode.MultipleSelectionByRow;
                grid.Rows[0].Selected = true;
                grid.Rows[2].Selected = true;
                grid.Delete();
                Assert.Equal(new[] { "P2" }, grid.Points.Select(p => p.Name));
                grid.UndoManager.Undo();
                Assert.Equal(new[] { "P1", "P2", "P3" }, grid.Points.Select(p => p.Name));
                Assert.Equal(3, grid.RowCount);
            }
        }

        [Fact]
        public void ColumnLayoutComesBack()
        {
            CPGridExColumnPropertiesCollection saved;
            using (TestGrid grid = new TestGrid())
            {
                grid.RootTable.Columns["Code"].Visible = false;
                grid.RootTable.Columns["X"].Width = 120;
                grid.RootTable.Columns["Side"].Position = 0;
                saved = grid.GetGridColumnsProperties();
                // visible first, each group in position order
                Assert.Equal(new[] { "Side", "Name", "X", "Angle", "Code" }, saved.Select(c => c.Id));
            }
            MemoryStream stream = new MemoryStream();
            saved.SerializeOut(new BinaryWriter(stream));
            stream.Position = 0;
            CPGridExColumnPropertiesCollection read = new CPGridExColumnPropertiesCollection();
            read.SerializeIn(new BinaryReader(stream));

            using (TestGrid grid = new TestGrid())
            {
                grid.SetGridColumnsProperties(read);
                Assert.Equal(new[] { "Side", "Name", "X", "Angle" }, grid.Columns.Cast<DataGridViewColumn>().Select(c => c.Name));
                Assert.False(grid.RootTable.Columns["Code"].Visible);
                Assert.Equal(120, grid.RootTable.Columns["X"].Width);
                Assert.Equal("Side", grid.RootTable.Columns[0].Key);
            }
        }

        [Fact]
        public void ClipboardKeysCopyCutAndPasteTabSeparatedText()
        {
            using (TestGrid grid = new TestGrid())
            {
                grid.ClearSelection();
                grid.Rows[0].Cells["Code"].Selected = true;
                grid.Rows[0].Cells["X"].Selected = true;
                grid.Press(Keys.Control | Keys.C);
                Assert.Equal("\t" + 1234.5.ToString("#,###,##0.000"), Clipboard.GetText());

                Clipboard.SetText("zz\t7\nyy\t8");
                grid.Row = 2;
                grid.Col = 1;
                grid.Press(Keys.Control | Keys.V);
                Assert.Equal(7, grid.Points[2].X);
                Assert.Equal("zz", grid.Points[2].Code);
                Assert.Equal(8, grid.Points[3].X);
                Assert.Equal(4, grid.RowCount);

                grid.ClearSelection();
                grid.Rows[1].Cells["Code"].Selected = true;
                grid.Press(Keys.Control | Keys.X);
                Assert.Equal("ab", Clipboard.GetText());
                Assert.Equal("", grid.Points[1].Code);
            }
        }

        [Fact]
        public void PasteFillsAGridInBoundMode()
        {
            using (TestGrid grid = new TestGrid { BoundMode = BoundMode.Bound })
            {
                Clipboard.SetText("zz");
                grid.Row = 1;
                grid.Col = 1;
                grid.Press(Keys.Control | Keys.V);
                Assert.Equal("zz", grid.Points[1].Code);
            }
        }

        [Fact]
        public void PropertiesNotBrowsableMakeNoColumnsAndAreNotCopied()
        {
            using (CPGridEX grid = new CPGridEX())
            {
                grid.SetDataBinding(new BindingList<Coded> { new Coded { Code = "A1" } }, null);
                grid.RetrieveStructure();
                grid.SetTextColumn("Code", "Code", 0, 60);
                Assert.Equal(new[] { "Code" }, grid.RootTable.Columns.Cast<GridEXColumn>().Select(c => c.Key));
                grid.SelectionMode = Janus.Windows.GridEX.SelectionMode.MultipleSelectionByRow;
                grid.Rows[0].Selected = true;
                grid.Copy();
                Assert.Equal("A1", Clipboard.GetText());
            }
        }

        [Fact]
        public void FindMakesTheMatchCurrentAndReplaceChangesIt()
        {
            using (TestGrid grid = new TestGrid())
            {
                grid.Row = 0;
                grid.Col = 0;
                using (new Answer("DlgCPGridEXFind", dlg =>
                {
                    Answer.Find(dlg, "editFind").Text = "CAB";
                    ((Button)Answer.Find(dlg, "buttonFind")).PerformClick();
                    dlg.Close();
                }))
                {
                    grid.Press(Keys.Control | Keys.F);
                }
                Assert.Equal(2, grid.Row);
                Assert.Equal(1, grid.Col);

                using (new Answer("DlgCPGridEXReplace", dlg =>
                {
                    Answer.Find(dlg, "editFind").Text = "ab";
                    Answer.Find(dlg, "editReplace").Text = "XY";
                    ((CheckBox)Answer.Find(dlg, "checkMatchWholeContent")).Checked = true;
                    ((Button)Answer.Find(dlg, "buttonReplace")).PerformClick();
                    dlg.Close();
                }))
                {
                    grid.Press(Keys.Control | Keys.H);
                }
                Assert.Equal("XY", grid.Points[1].Code);
                Assert.Equal("cab", grid.Points[2].Code);
            }
        }
    }
}
