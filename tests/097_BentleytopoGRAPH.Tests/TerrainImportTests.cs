using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Bentley.DTM.Element;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;
using Bentley.topoGRAPH.Core;
using Xunit;

namespace Bentley.topoGRAPH.Tests
{
    /// <summary>
    /// The terrain files' jobs as a user runs them: terrains from files (tg dtm createfromfile), from the point clouds
    /// (tg importfrompointcloud), the terrain edit handed to the host (tg dtmedit) and the road keyins behind the
    /// licence check. Each test works in a 3D model of its own, made active after the design file opens.
    /// </summary>
    public class TerrainImportTests : IDisposable
    {
        private readonly ModelReference m_saved;
        private readonly string m_folder = Path.Combine (Path.GetTempPath (), "tg-terrain-" + Guid.NewGuid ().ToString ("N"));

        public TerrainImportTests ()
        {
            TopoGraphSession.Load ();
            TopoGraphSession.OpenNewDesignFile ();
            m_saved = ModelReference.Active;
            ModelReference.Active = new ModelReference ("Terrain" + Guid.NewGuid ().ToString ("N"));
            Directory.CreateDirectory (m_folder);
        }

        public void Dispose ()
        {
            ModelReference.Active = m_saved;
        }

        private static DTMElement[] Terrains (ModelReference model)
        {
            return DTMElementManager.GetEnumerator (model).ToArray ();
        }

        private string Write (string name, params string[] lines)
        {
            string path = Path.Combine (m_folder, name);
            File.WriteAllLines (path, lines);
            return path;
        }

        /// <summary>A LandXML file (metres) holding one square surface of each name, at elevation z and z + 1.</summary>
        private string WriteLandXml (string name, params string[] surfaces)
        {
            return Write (name, "<LandXML version=\"1.2\"><Units><Metric linearUnit=\"meter\"/></Units><Surfaces>" + string.Concat (surfaces.Select (s =>
                "<Surface name=\"" + s + "\"><Definition surfType=\"TIN\"><Pnts><P id=\"1\">0 0 10</P><P id=\"2\">0 10 10</P><P id=\"3\">10 10 11</P>" +
                "<P id=\"4\">10 0 10</P></Pnts><Faces><F>1 2 3</F><F>1 3 4</F></Faces></Definition></Surface>")) + "</Surfaces></LandXML>");
        }

        [Fact]
        public void EachSurfaceOfAFileBecomesATerrainListedInTheDrawingWhenAModelIsNamed ()
        {
            string xml = WriteLandXml ("site.xml", "Ground", "Design");
            TopoGraphSession.Keyins ("tg dtm createfromfile MODEL=" + ModelReference.Active.Name + ",FILE=" + xml + ",QUIET");

            DTMElement[] terrains = Terrains (ModelReference.Active);
            Assert.Equal (2, terrains.Length);
            Assert.All (terrains, t => Assert.Equal ("site", t.Name));
            Assert.All (terrains, t => Assert.Equal (4, t.DTM.VerticesCount));
            var listed = AppCfg.Instance.CurrentProjectDoc.CurrentGraphDoc.Dtms;
            Assert.All (terrains, t => Assert.Contains (listed, d => d.ID == t.ID && d.Name == "site"));

            // Without MODEL= the terrain goes to the active model and is not listed.
            string xyz = Write ("spots.xyz", "0 0 10", "10 0 11", "10 10 12", "0 10 11", "5 5 13");
            TopoGraphSession.Keyins ("tg dtm createfromfile FILE=" + xyz + ",QUIET");
            DTMElement spots = Terrains (ModelReference.Active).Single (t => t.Name == "spots");
            Assert.Equal (5, spots.DTM.VerticesCount);
            Assert.DoesNotContain (AppCfg.Instance.CurrentProjectDoc.CurrentGraphDoc.Dtms, d => d.ID == spots.ID);
        }

        /// <summary>The host's open dialog (Mono's file dialog): its file types and its name box.</summary>
        private static ComboBox TypesBox (Form dialog)
        {
            return dialog.Controls.OfType<ComboBox> ().Single (c => c.GetType () == typeof (ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDownList);
        }

        [Fact]
        public void WithoutQuietTheOpenDialogOffersEveryImportTypeAndAddsTheChosenFile ()
        {
            string xyz = Write ("picked.xyz", "0 0 1", "10 0 2", "10 10 3");
            string[] types = null;
            TopoGraphSession.Answer ("DialogForm", delegate (Form dialog)
            {
                types = TypesBox (dialog).Items.Cast<object> ().Select (o => o.ToString ()).ToArray ();
                dialog.Controls.OfType<ComboBox> ().Single (c => c.GetType () == typeof (ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = xyz;
                dialog.Controls.OfType<Button> ().Single (b => b.Text == "Open").PerformClick ();
            }, DialogResult.None, () => TopoGraphSession.Keyins ("tg dtm createfromfile"));
            Assert.Contains ("LandXML [*.xml] (*.xml)", types);
            Assert.Contains ("XYZ [*.xyz] (*.xyz)", types);
            Assert.Contains ("GEOPAK TIN [*.tin] (*.tin)", types);
            Assert.Equal (3, Terrains (ModelReference.Active).Single (t => t.Name == "picked").DTM.VerticesCount);

            // A FILE= without QUIET still asks; cancelled, the named file is imported all the same.
            string xml = WriteLandXml ("named.xml", "Ground");
            TopoGraphSession.Answer ("DialogForm", null, DialogResult.Cancel, () => TopoGraphSession.Keyins ("tg dtm createfromfile FILE=" + xml));
            Assert.Single (Terrains (ModelReference.Active), t => t.Name == "named");
        }

        [Fact]
        public void ATwoDimensionalModelTakesNoTerrain ()
        {
            string xml = WriteLandXml ("flat.xml", "Ground");
            ModelReference plan = new ModelReference ("Plan" + Guid.NewGuid ().ToString ("N")) { Is3D = false };

            // Named, the 2D model is refused with a warning.
            string title = null;
            TopoGraphSession.AnswerDialog ("MessageBoxForm", f => title = f.Text, DialogResult.OK, "tg dtm createfromfile MODEL=" + plan.Name + ",FILE=" + xml + ",QUIET");
            Assert.Equal (CPTG3DStrings.WarningTitle, title);
            Assert.Empty (Terrains (plan));

            // Active, the 2D model is passed over for the terrain model TGDTMMODEL (made when missing).
            ModelReference.Active = plan;
            TopoGraphSession.Keyins ("tg dtm createfromfile FILE=" + xml + ",QUIET");
            Assert.Empty (Terrains (plan));
            ModelReference terrainModel = ModelReference.Models.Single (m => m.Name == "TGDTMMODEL");
            Assert.True (terrainModel.Is3D);
            Assert.Contains (Terrains (terrainModel), t => t.Name == "flat");
        }

        [Fact]
        public void ThePointCloudsPointsBecomeATerrain ()
        {
            // No point cloud: nothing is written, no terrain made.
            TopoGraphSession.Keyins ("tg importfrompointcloud");
            Assert.Empty (Terrains (ModelReference.Active));

            // An attached cloud's points (a line that is no point is passed over) go through TG DTM CREATEFROMFILE.
            string cloud = Write ("scan.xyz", "X Y Z", "0 0 10", "10 0 11", "10 10 12", "0 10 11");
            new PointCloudElement (ModelReference.Active, cloud);
            TopoGraphSession.Keyins ("tg importfrompointcloud");
            DTMElement terrain = Assert.Single (Terrains (ModelReference.Active));
            Assert.Equal ("PointCloudDTM", terrain.Name);
            Assert.Equal (4, terrain.DTM.VerticesCount);
        }

        [Fact]
        public void TheTerrainEditGoesToTheHostWithItsArguments ()
        {
            // The host's terrain edit command is not in the project: the host reports it unknown.
            string output = TopoGraphSession.Keyins ("tg dtmedit addfeature breakline");
            Assert.Contains ("TERRAINMODEL EDIT addfeature breakline", output);
        }
    }
}
