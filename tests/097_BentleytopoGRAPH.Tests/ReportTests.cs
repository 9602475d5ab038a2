using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Bentley.topoGRAPH.Reporting;
using Bentley.topoGRAPH.Reporting.Filters;
using CPGraphic.Document;
using CPGraphic.Document.Settings;
using CPGraphic.Document.Settings.ServicingNotes;
using SysaNix;
using TortaTix;
using TortaTix.Point;
using TortaTix.Roads.HorizontalAlignment;
using TortaTix.Roads.Sections;
using TortaTix.Roads.Sections.ServicingNotes;
using TortaTix.Roads.Sections.Template;
using TortaTix.Roads.VerticalAlignment;
using Xunit;
using UDSNContents = TortaTix.Roads.Sections.ServicingNotes.UDSNContents;
using UDSNHorizAlign = TortaTix.Roads.Sections.ServicingNotes.UDSNHorizAlign;
using UDSNPointType = TortaTix.Roads.Sections.ServicingNotes.UDSNPointType;

namespace Bentley.topoGRAPH.Tests
{
    /// <summary>The report settings: the keyins through the host, and the rules they rest on.</summary>
    public class ReportTests
    {
        [Fact]
        public void ReportSettingsAreChangedOnlyByApplyAndOnlyWhereAsked ()
        {
            LotTests.OpenNewDrawing ();
            bool landscape = AppCfg.Instance.AppSettings.ReportingSettings.IsLandscape;

            // Cancelled: the settings stay as they were.
            TopoGraphSession.Answer ("DlgReportingDefinition", f => TopoGraphSession.Find<RadioButton> (f, "radioLandscape").Checked = !landscape,
                DialogResult.Cancel, () => TopoGraphSession.Keyins ("tg appreportsettings"));
            Assert.Equal (landscape, AppCfg.Instance.AppSettings.ReportingSettings.IsLandscape);

            // Applied: the orientation chosen is kept in the application settings.
            TopoGraphSession.Answer ("DlgReportingDefinition", delegate (Form f)
            {
                TopoGraphSession.Find<RadioButton> (f, landscape ? "radioPortrait" : "radioLandscape").Checked = true;
                TopoGraphSession.Find<Button> (f, "btApply").PerformClick ();
            }, DialogResult.None, () => TopoGraphSession.Keyins ("tg appreportsettings"));
            CPReportingSettings settings = AppCfg.Instance.AppSettings.ReportingSettings;
            Assert.Equal (!landscape, settings.IsLandscape);
            Assert.Same (AppCfg.Instance.AppSettings, settings.Parent);

            // The project's settings are changed by theirs, the application's stay.
            CPReportingSettings project = AppCfg.Instance.CurrentProjectDoc.Settings.ReportingSettings;
            bool projectLandscape = project.IsLandscape;
            TopoGraphSession.Answer ("DlgReportingDefinition", delegate (Form f)
            {
                TopoGraphSession.Find<RadioButton> (f, projectLandscape ? "radioPortrait" : "radioLandscape").Checked = true;
                TopoGraphSession.Find<Button> (f, "btApply").PerformClick ();
            }, DialogResult.None, () => TopoGraphSession.Keyins ("tg projreportsettings"));
            Assert.Equal (!projectLandscape, project.IsLandscape);
            Assert.Equal (!landscape, AppCfg.Instance.AppSettings.ReportingSettings.IsLandscape);
        }

        /// <summary>A 200 m straight road of a new project, staked every 20 m, with an empty vertical alignment.</summary>
        private static CPVAlignment Road (bool dualCarriageway)
        {
            CPProjectDoc project = new CPProjectDoc ("Road", "survey");
            CPGraphDocRoad road = new CPGraphDocRoad (project, project.Settings, "R1", "");
            CPHAlignment h = road.HAlignment;
            h.Phis.Add (new CPPhiPoint (new CPPoint3D (0, 0, 0), h));
            h.Phis.Add (new CPPhiPoint (new CPPoint3D (200, 0, 0), h));
            string err = "";
            Assert.True (h.Phis.CalculateCurves (0, ref err), err);
            h.DualCarriageway = dualCarriageway;
            CPStakeout stakeout = new CPStakeout (h);
            h.Stakeouts.Add (stakeout);
            Assert.True (stakeout.CalculateStakes (double.PositiveInfinity, double.PositiveInfinity, 20, ref err), err);
            CPVAlignment v = new CPVAlignment (stakeout, "V", "");
            stakeout.VerticalAlignCollection.Add (v);
            return v;
        }

        /// <summary>The report's sources as the preview asks the factory for them, from an editor whose carriageway tab is as it opens.</summary>
        private static List<CPReportSource> Report (CPReportType type, CPObject reference, DelegateFilter filter = null)
        {
            TopoGraphSession.Load ();
            Control editor = new Control ();
            editor.Controls.Add (new Janus.Windows.UI.Tab.UITab { Name = "tabCarriagewaySide" });
            CPGraphDoc road = (CPGraphDoc)((CPVAlignment)(reference is CPSections ? ((CPSections)reference).VAlignment : reference)).Stakeout.HAlignment.Parent;
            return new CPReportingDataFactory ().CreateDetail (type, road, reference, editor, filter);
        }

        /// <summary>A single carriageway's vertical alignment with one curve at 100 m: circular (radius 500 m) or a parabola (40 m long).</summary>
        private static CPVAlignment VerticalCurve (bool circular)
        {
            CPVAlignment v = Road (false);
            v.LeftOrSinglePivs.Add (new CPPivPoint (0, 100, v));
            v.LeftOrSinglePivs.Add (circular ? new CPPivCircular(100, 110, v) { Value = 500 } : new CPPivParabola (PivType.Parabola, 100, 110, v) { Value = 40 });
            v.LeftOrSinglePivs.Add (new CPPivPoint (200, 100, v));
            string err = "";
            Assert.True (v.LeftOrSinglePivs.Calculate (v.LeftOrSingleCurves, ref err), err);
            return v;
        }

        [Fact]
        public void PivReportFilteredToNoPointIsEmpty ()
        {
            CPVAlignment v = VerticalCurve (false);
            Assert.Empty (Report (CPReportType.PIV, v, o => new CPPivCollection (v)));
        }

        /// <summary>A caption of the report creators' strings, as the reports show it.</summary>
        private static string Caption (string name)
        {
            return new System.Resources.ResourceManager ("Bentley.topoGRAPH.Reporting.Reports.CPReportCreatorStrings", typeof (CPReportingDataFactory).Assembly).GetString (name);
        }

        /// <summary>The captions of a two-column caption and value table of the report.</summary>
        private static string[] Captions (CPReportDetails table)
        {
            return ((DataTable)table.DataSource).Rows.Cast<DataRow> ().Select (r => (string)r["Caption"]).ToArray ();
        }

        [Fact]
        public void PivReportCaptionsAParabolasLengthAsItsLength ()
        {
            // The second point's row, then its curve's table.
            Assert.Equal (new[] { Caption ("VerticalL") }, Captions ((CPReportDetails)Report (CPReportType.PIV, VerticalCurve (false))[2]));
        }

        [Theory]
        [InlineData (CPReportType.PIVCurves)]
        [InlineData (CPReportType.VerticalCurves)]
        public void VerticalCurveReportsCaptionACircularCurvesCentreAsXAndY (CPReportType type)
        {
            // The circular curve's three tables: radius and angle, development and external distance, the centre.
            CPReportDetailsGroup details = Report (type, VerticalCurve (true)).OfType<CPReportDetailsGroup> ().Single (g => g.ReportDetails.Count == 3);
            Assert.Equal (new[] { Caption ("X"), Caption ("Y") }, Captions (details.ReportDetails[2]));
        }

        /// <summary>
        /// A dual carriageway's cross-sections, every stake with the terrain given (offset, elevation pairs) and its
        /// project's axis points (the left one 3 m left, the right one where given), as the user-defined service note
        /// report reads them with a note of the one column, chosen in its selection dialog; the report's rows.
        /// </summary>
        private static DataRowCollection UserDefinedReport (double[] terrain, double? rightAxis, CPUserDefSNColumn column)
        {
            CPVAlignment v = Road (true);
            CPSections sections = new CPSections (v, "S", "", DateTime.Now, "");
            CPSectionProfileInfo terrainInfo = new CPSectionProfileInfo (ProfileType.NaturalTerrain);
            CPSectionProfileInfo projectInfo = new CPSectionProfileInfo (ProfileType.Project);
            sections.AddInfo (terrainInfo);
            sections.AddInfo (projectInfo);
            foreach (CPStake stake in v.Stakeout.GetStakes ())
            {
                CPSectionProfile natural = new CPSectionProfile (terrainInfo.Guid, ProfileType.NaturalTerrain, "", -1, GeologicalCategory.Second);
                for (int i = 0; i < terrain.Length; i += 2)
                    natural.Points.Add (new CPSectionProfilePoint (terrain[i], terrain[i + 1], TemplateCode.None));
                stake.ProfileCollection.AddProfile (natural);
                CPPlatform platform = new CPPlatform ();
                platform.Points.Add (new CPSectionProfilePoint (-3, 100, TemplateCode.CenterSingleLeftPlatform, 0, "2"));
                if (rightAxis.HasValue)
                    platform.Points.Add (new CPSectionProfilePoint (rightAxis.Value, 100, TemplateCode.CenterRightPlatform, 0, "5"));
                CPSectionProfileProject project = new CPSectionProfileProject (projectInfo.Guid);
                project.References.Add (platform);
                stake.ProfileCollection.AddProfile (project);
            }

            CPUserDefSNColumnCollection columns = new CPUserDefSNColumnCollection { column };
            CPUserDefServiceNote note = new CPUserDefServiceNote { Name = "Terrain", ColumnsList = new CPUserDefSNColumnsList { columns } };
            TopoGraphSession.Load ();
            Assert.True (new CPUserDefServiceNoteCollection { note }.Save (AppCfg.Instance.UserServiceNotesPath));

            List<CPReportSource> report = null;
            TopoGraphSession.Answer ("DlgSelectUserDefinedSN", f => TopoGraphSession.Find<ListBox> (f, "listBoxUserDefSN").SelectedIndex = 0,
                DialogResult.OK, () => report = Report (CPReportType.UserDefinedSN, sections));
            return ((DataTable)((CPReportDetails)report[0]).DataSource).Rows;
        }

        private static CPUserDefSNColumn TerrainColumn (UDSNContentInfo info)
        {
            return new CPUserDefSNColumn (UDSNContents.Point, UDSNHorizAlign.Right, UDSNPointType.Terrain, info, 30, info.ToString (), -1, "");
        }

        [Fact]
        public void UserDefinedReportGivesTheTerrainBelowTheRightAxis ()
        {
            // The right axis 6 m right, where the terrain is 101 + 2 * 36 / 60.
            DataRowCollection rows = UserDefinedReport (new double[] { -30, 101, 30, 103 }, 6, TerrainColumn (UDSNContentInfo.TerrPointRightAxisElev));
            Assert.Equal (102.2, double.Parse ((string)rows[0]["Col0"]), 6);
        }

        [Fact]
        public void UserDefinedReportLeavesTheTerrainBlankBeyondTheTerrainsEnd ()
        {
            // The terrain starts at the axis, right of the left carriageway's axis point.
            DataRowCollection rows = UserDefinedReport (new double[] { 0, 101, 30, 103 }, 6, TerrainColumn (UDSNContentInfo.TerrPointSingleOrLeftAxisElev));
            Assert.Equal ("", rows[0]["Col0"]);
        }

        [Fact]
        public void UserDefinedReportLeavesTheRightTerrainBlankWithoutARightAxisPoint ()
        {
            DataRowCollection rows = UserDefinedReport (new double[] { -30, 101, 30, 103 }, null, TerrainColumn (UDSNContentInfo.TerrPointRightAxisElev));
            Assert.Equal ("", rows[0]["Col0"]);
        }
    }
}
