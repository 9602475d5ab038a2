using System;
using System.Linq;
using System.Windows.Forms;
using Bentley.topoGRAPH.Dialogs.Roads;
using Bentley.topoGRAPH.Dialogs.Roads.Superelevation_and_widening;
using Bentley.topoGRAPH.Dialogs.Sections;
using CPGraphic.Document;
using Janus.Windows.EditControls;
using SysaNix;
using TortaTix;
using TortaTix.Point;
using TortaTix.Roads.HorizontalAlignment;
using TortaTix.Roads.Sections.Template;
using TortaTix.Roads.Super;
using Xunit;

namespace Bentley.topoGRAPH.Tests
{
    /// <summary>
    /// The road and section dialogs as their callers open them: the stake insertions of a stakeout, the
    /// superelevation table's control points between two curves, a section template's new or edited object.
    /// </summary>
    public class RoadDialogTests
    {
        /// <summary>A road of a new project: its horizontal alignment through the points (x, y, radius: 0 for none).</summary>
        private static CPHAlignment Alignment (params double[] points)
        {
            TopoGraphSession.Load ();
            CPProjectDoc project = new CPProjectDoc ("Road", "survey");
            CPHAlignment h = new CPGraphDocRoad (project, project.Settings, "R1", "").HAlignment;
            for (int i = 0; i < points.Length; i += 3)
            {
                CPPoint3D at = new CPPoint3D (points[i], points[i + 1], 0);
                h.Phis.Add (points[i + 2] == 0 ? (CPPhi)new CPPhiPoint (at, h) : new CPPhiCircular (CircularPhiParameterType.Radius, points[i + 2], at, h));
            }
            string err = "";
            Assert.True (h.Phis.CalculateCurves (0, ref err), err);
            return h;
        }

        [Fact]
        public void InsertionsTypedForAStakeoutWithNoListAreInserted ()
        {
            CPHAlignment h = Alignment (0, 0, 0, 200, 0, 0);
            CPStakeout stakeout = new CPStakeout (h);
            h.Stakeouts.Add (stakeout);
            string err = "";
            Assert.True (stakeout.CalculateStakes (double.PositiveInfinity, double.PositiveInfinity, 20, ref err), err);
            stakeout.Insertions = null;
            string name = CPStakeFormatter.ToString (50, ((CPGraphDocRoad)h.Parent).Settings.RoadSettings.StakingNotation, 20);
            using (DlgInsertion dlg = new DlgInsertion (stakeout))
            {
                // A row added on the grid's new-row line, then Insert.
                TopoGraphSession.Answer ("DlgInsertion", form =>
                {
                    ((System.ComponentModel.BindingList<CPInsertion>)TopoGraphSession.Find<Janus.Windows.GridEX.GridEX> (form, "gridInsertion").DataSource).Add (new CPInsertion { StakeName = name, Progressive = 50 });
                    TopoGraphSession.Find<UIButton> (form, "btInsert").PerformClick ();
                }, DialogResult.None, () => Assert.Equal (DialogResult.OK, dlg.ShowDialog ()));
            }
            Assert.Equal (50, stakeout.Insertions.Single ().Progressive);
            Assert.Equal (50, stakeout.GetStakes ().Get (StakeType.Insertion, stakeout.Guid).Cast<CPStake> ().Single ().Progressive.Value, 6);
        }

        /// <summary>The superelevation table's calculation at the run-out distance of its design speed.</summary>
        private class Superelevation : EditSuper
        {
            public Superelevation (CPHAlignment h, double runout) : base (h, null, null)
            {
                TransitionRunOutDistance = runout;
            }
        }

        [Fact]
        public void ShortTangentBetweenReverseCurvesOfAOneWaySlopeGetsTheCrownSlopePointBeforeTheSecond ()
        {
            // A left and a right curve of radius 100, 50 m of tangent between; 8 % each, 60 % of the run-off on the
            // tangent; a 2 % one-way slope and a run-out of 40: each needs 30 m of the tangent, so the tangent is short.
            CPHAlignment h = Alignment (0, 0, 0, 200, 0, 100, 200, 250, 100, 500, 250, 0);
            Assert.True (h.SuperElevWidening.GetPhiInfo ());
            foreach (CPInfoPHISuper info in h.SuperElevWidening.PHIInfos.Cast<CPInfoPHISuper> ().Skip (1))
            {
                info.SuperElevation = 8;
                info.TangentRunOut = 60;
            }
            CPSuperElevWideningData data = h.SuperElevWidening.LeftCWData;
            data.Camber = PlatformCamber.Straight;
            data.TransversalSlope = 0.02;
            CPSuperCollection rows;
            using (Superelevation dlg = new Superelevation (h, 40))
                rows = dlg.IntermediateSections (h.Phis[1], h.Phis[2], true, data);

            // Flat at the balance point 25 m into the tangent; -8 % at 20 m into the second curve: -2 % is reached
            // 6 / 8 of the way back from there, 13.75 m before the curve.
            double start = h.Curves.GetInitialProgressive (h.Phis[2]);
            CPSuper crown = Assert.Single (rows, r => r.Progressive > start - 25 && r.Progressive < start + 20);
            Assert.Equal (start - 13.75, crown.Progressive, 3);
            Assert.Equal (new[] { -2.0, 2.0 }, new[] { crown.Left, crown.Right });
        }

        /// <summary>Opens the new-object dialog as a template opens it; answer picks and applies.</summary>
        private static CPTemplateObject NewObject (DlgNewTemplateObject dlg, Action<Form> answer)
        {
            using (dlg)
            {
                TopoGraphSession.Answer ("DlgNewTemplateObject", form =>
                {
                    answer (form);
                    TopoGraphSession.Find<UIButton> (form, "buttonApply").PerformClick ();
                }, DialogResult.None, () => Assert.Equal (DialogResult.OK, dlg.ShowDialog ()));
                return dlg.Obj;
            }
        }

        [Theory]
        [InlineData (1, TemplateObject.Platform)]
        [InlineData (2, TemplateObject.Embankment)]
        public void NewTemplateObjectOffersTheLibrarysObjectsOfTheTypeChosen (int type, TemplateObject kind)
        {
            CPTemplateLib lib = new CPTemplateLib ("lib");
            lib.Platforms.Add (new CPPlatform { Name = "Lane" });
            lib.Embankments.Add (new CPEmbankment { Name = "Slope" });
            CPTemplateObject chosen = NewObject (new DlgNewTemplateObject (lib), form =>
            {
                TopoGraphSession.Find<UIComboBox> (form, "comboType").SelectedIndex = type;
                UIComboBox names = TopoGraphSession.Find<UIComboBox> (form, "comboName");
                Assert.Equal (kind == TemplateObject.Platform ? "Lane" : "Slope", Assert.Single (names.Items.Cast<UIComboBoxItem> ()).Text);
                names.SelectedIndex = 0;
            });
            Assert.Equal (kind, chosen.TemplateObjectType);
        }

        [Fact]
        public void PointsAreMadeAndEditedByTheirOffsets ()
        {
            // A new point of a template (the type's fourth entry), and a point of an element edited (the type fixed).
            CPTemplateLib lib = new CPTemplateLib ("lib");
            lib.Elements.Add (new CPTemplateElement { Name = "Kerb" });
            CPTemplatePoint made = (CPTemplatePoint)NewObject (new DlgNewTemplateObject (lib), form =>
            {
                TopoGraphSession.Find<UIComboBox> (form, "comboType").SelectedIndex = 3;
                TopoGraphSession.Find<Janus.Windows.GridEX.EditControls.NumericEditBox> (form, "editDx").Value = 1.5;
                TopoGraphSession.Find<Janus.Windows.GridEX.EditControls.NumericEditBox> (form, "editDy").Value = 0.25;
            });
            Assert.Equal (new[] { 1.5, 0.25 }, new[] { made.Dx, made.Dy });

            CPTemplatePoint edited = (CPTemplatePoint)NewObject (new DlgNewTemplateObject (new CPTemplatePoint { Dx = 1, Dy = 2 }, true), form =>
                TopoGraphSession.Find<Janus.Windows.GridEX.EditControls.NumericEditBox> (form, "editDy").Value = 3.0);
            Assert.Equal (new[] { 1.0, 3.0 }, new[] { edited.Dx, edited.Dy });
        }
    }
}
