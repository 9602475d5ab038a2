using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Bentley.topoGRAPH.Core;
using Bentley.topoGRAPH.Dialogs.LandLot;
using Bentley.topoGRAPH.GeoReferencing;
using Bentley.topoGRAPH.ObjectCreation;
using CPControls;
using Janus.Windows.EditControls;
using TortaTix.GeoReferencing;
using Xunit;
using ComUtilities = Bentley.MicroStation.InteropServices.Utilities;

namespace Bentley.topoGRAPH.Tests
{
    /// <summary>Parcels, their vertices and their sheet content: the keyins through the host, and the rules they rest on.</summary>
    public class ParcelTests
    {
        /// <summary>A 100 x 100 square at UTM-like coordinates: a surveyed point at each corner and a line along each side.</summary>
        internal static void DrawSquare ()
        {
            TopoGraphSession.Load ();
            TopoGraphSession.DefinePointCells ();
            TopoGraphSession.Keyins ("tg command ponto 500000 7400000 P1", "tg command ponto 500100 7400000 P2", "tg command ponto 500100 7400100 P3",
                "tg command ponto 500000 7400100 P4", "tg command linec 500000 7400000 500100 7400000", "tg command linec 500100 7400000 500100 7400100",
                "tg command linec 500100 7400100 500000 7400100", "tg command linec 500000 7400100 500000 7400000");
        }

        private static void FillParcel (Form form, string name, string certifierCode)
        {
            form.Controls.Find ("editParcelName", true).Single ().Text = name;
            form.Controls.Find ("editCertifierCode", true).Single ().Text = certifierCode;
            ((Button)form.Controls.Find ("btOk", true).Single ()).PerformClick ();
        }

        /// <summary>
        /// As a user georeferencing the parcel: owner, certifier, technician, site, the central meridian, the table
        /// style and the folder structure made in folder; the state and each side's neighbour (owner, CNS code,
        /// registry typed in the boundaries grid) only when asked.
        /// </summary>
        internal static void FillGeoreferencedParcel (Form form, string folder, bool neighboursAndState = false)
        {
            if (neighboursAndState)
            {
                UIComboBox state = TopoGraphSession.Find<UIComboBox> (form, "comboState");
                state.SelectedIndex = state.FindStringExact ("Bahia");
                TopoGraphSession.Find<Janus.Windows.UI.Tab.UITab> (form, "tabPageGeoreference").SelectedTab = TopoGraphSession.Find<Janus.Windows.UI.Tab.UITabPage> (form, "tabPageBounds");
                Janus.Windows.GridEX.GridEX grid = TopoGraphSession.Find<Janus.Windows.GridEX.GridEX> (form, "gridBoundaries");
                for (int row = 0; row < 4; row++)
                    foreach (string column in new[] { "Owner", "CodeCNS", "Registry" })
                    {
                        grid.CurrentCell = grid.Rows[row].Cells[column];
                        grid.BeginEdit (true);
                        grid.EditingControl.Text = column + (row + 1);
                        grid.EndEdit ();
                    }
            }
            // The name first: a change of the name resets the folder.
            string[][] texts = { new[] { "editParcelName", "Lot1" }, new[] { "editCertifierCode", "ABC" }, new[] { "editCertifierName", "Cert" }, new[] { "editLotName", "Gleba" }, new[] { "editLotNumber", "7" },
                new[] { "editLocation", "Estrada" }, new[] { "editSNCRCode", "123" }, new[] { "editRegistryNumber", "456" },
                new[] { "editOwnerName", "Owner" }, new[] { "editOwnerCPF", "12345678909" }, new[] { "editTechnicianName", "Tec" },
                new[] { "editTechnicianProfession", "Eng" }, new[] { "editTechnicianCREA", "C1" }, new[] { "editTechnicianART", "A1" },
                new[] { "editFolder", folder } };
            foreach (string[] text in texts)
                form.Controls.Find (text[0], true).Single ().Text = text[1];
            TopoGraphSession.Find<UIComboBox> (form, "comboMunicipality").SelectedIndex = 0;
            TopoGraphSession.Find<UIComboBox> (form, "comboSide").SelectedValue = WhatSide.Inside;
            TopoGraphSession.Find<UIComboBox> (form, "comboEntity").SelectedValue = TypeOfEntity.Individual;
            TopoGraphSession.Find<UIComboBox> (form, "comboTableStyle").SelectedIndex = 0;
            TopoGraphSession.Find<UICheckBox> (form, "checkCreateFolders").Checked = true;
            TopoGraphSession.Find<CPAngleEditBox> (form, "editCentralMeridian").SetValue (51 * Math.PI / 180);
            TopoGraphSession.Find<Button> (form, "btOk").PerformClick ();
        }

        /// <summary>Picks the four sides; the closed chain opens the parcel dialog, which fill answers.</summary>
        internal static string CreateParcel (Action<Form> fill)
        {
            return TopoGraphSession.AnswerDialog ("DlgGraphParcel", fill, DialogResult.OK,
                "tg createparcel", "xy=500050,7400000", "xy=500100,7400050", "xy=500050,7400100", "xy=500000,7400050");
        }

        private static string CreateParcel (string name)
        {
            return CreateParcel (f => FillParcel (f, name, "ABC"));
        }

        /// <summary>The drawing's parcel as stored on its cell.</summary>
        private static CPTGParcel StoredParcel (ITGModel model)
        {
            CPTGParcel parcel = new CPTGParcel ();
            parcel.ReadFromMemory (TGXAttribute.ReadConstructionData (model, model.Elements.GetParcel ()));
            return parcel;
        }

        [Theory]
        [InlineData ("xy=500050,7400000", "xy=500100,7400050", "xy=500050,7400100", "xy=500000,7400050")]
        [InlineData ("xy=500050,7400050")] // inside the sides, on no element: the area's boundary
        public void CreateParcelStoresTheClosedChainPickedAsTheDrawingsParcel (params string[] picks)
        {
            ITGModel model = TopoGraphSession.OpenNewModel ();
            DrawSquare ();
            string output = TopoGraphSession.AnswerDialog ("DlgGraphParcel", f => FillParcel (f, "Lot 1", "ABC"), DialogResult.OK,
                new[] { "tg createparcel" }.Concat (picks).ToArray ());
            Assert.DoesNotContain ("Error", output);
            Assert.NotEqual (0UL, model.Elements.GetParcel ());
            CPTGParcel parcel = StoredParcel (model);
            Assert.Equal ("Lot 1", parcel.Parcel.Name);
            Assert.Equal (10000, parcel.Parcel.Area, 3);
            Assert.Equal (400, parcel.Parcel.Perimeter, 3);
            Assert.Equal (4, parcel.Parcel.ElementIDList.Count);
        }

        [Fact]
        public void EditParcelStoresTheDialogsChangesOnlyOnOk ()
        {
            ITGModel model = TopoGraphSession.OpenNewModel ();
            DrawSquare ();
            CreateParcel ("Lot 1");
            TopoGraphSession.AnswerDialog ("DlgGraphParcel", f => FillParcel (f, "Lot 2", "ABC"), DialogResult.OK, "tg editparcel");
            Assert.Equal ("Lot 2", StoredParcel (model).Parcel.Name);
            TopoGraphSession.AnswerDialog ("DlgGraphParcel", f => TopoGraphSession.Find<Control> (f, "editParcelName").Text = "Lot 3", DialogResult.Cancel, "tg editparcel");
            Assert.Equal ("Lot 2", StoredParcel (model).Parcel.Name);
        }

        [Fact]
        public void DeleteParcelRemovesTheParcelOnlyWhenConfirmed ()
        {
            ITGModel model = TopoGraphSession.OpenNewModel ();
            DrawSquare ();
            CreateParcel ("Lot 1");
            ulong cellId = model.Elements.GetParcel ();
            TopoGraphSession.AnswerDialog ("MessageBoxForm", null, DialogResult.No, "tg deleteparcel");
            Assert.Equal (cellId, model.Elements.GetParcel ());
            // Yes: the cell and its stored parcel go, so no parcel command finds one.
            TopoGraphSession.AnswerDialog ("MessageBoxForm", null, DialogResult.Yes, "tg deleteparcel");
            Assert.Null (ComUtilities.ComApp.ActiveModelReference.GetElementByID ((long)cellId));
            Assert.Equal (0UL, model.Elements.GetParcel ());
        }

        [Fact]
        public void HighlightParcelMarksTheSidesOfTheCurrentViewsParcel ()
        {
            TopoGraphSession.OpenNewModel ();
            CPGraphic.Document.CPGraphDoc drawing = TopoGraphSession.Load ().ProjectControl.CurrentDrawingDoc;
            drawing.GraphParcel.TraverseObjects.Add (new CPGraphic.GraphObject.CPGraphPolyline (null, null, 0, 0, 100, 0, false));
            // A view of the drawing, as a document view holds it (the project tree opens them).
            EngineViewer.CPGraphView view = new EngineViewer.CPGraphView (CPEngineControl.CPEngineType.OpenGL, drawing,
                new SysaNix.CPObjectFilter (SysaNix.ObjectTypeFilter.All, drawing, true), null, null);
            int marks;
            using (Form form = new Form ())
            {
                form.Controls.Add (view);
                form.Show ();
                AppCfg.Instance.CurrentGraphView = view;
                try
                {
                    TopoGraphSession.Keyins ("tg highlightparcel");
                    // The engine's markers (its own list: the engine draws them).
                    object data = view.CurrentEngine.GetType ().GetProperty ("OpenGlData", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue (view.CurrentEngine);
                    object blips = data.GetType ().GetProperty ("Blips").GetValue (data);
                    marks = (int)blips.GetType ().GetProperty ("Count", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue (blips);
                }
                finally
                {
                    // As the document view closes it; the drawing left without the side.
                    AppCfg.Instance.CurrentGraphView = null;
                    view.RemoveIdleEvent ();
                    drawing.GraphParcel.TraverseObjects.Clear ();
                }
            }
            Assert.NotEqual (0, marks);
        }

        [Theory]
        [InlineData ("tg azimuthsdistances", 8)]
        [InlineData ("tg azdisttable", 0)]
        [InlineData ("tg orientation", 0)]
        [InlineData ("tg insertsheet", 0)]
        public void SheetContentOfAGeoreferencedParcelIsPlaced (string keyin, int expected)
        {
            TopoGraphSession.OpenNewModel ();
            DrawSquare ();
            CreateParcel (f => FillGeoreferencedParcel (f, Path.Combine (Path.GetTempPath (), "tg-tests-" + Guid.NewGuid ().ToString ("N"))));
            int before = Bentley.Internal.MicroStation.ModelReference.Active.Elements.Count ();
            string output = TopoGraphSession.Keyins (keyin, "xy=500300,7400300");
            Assert.DoesNotContain ("Error", output);
            int added = Bentley.Internal.MicroStation.ModelReference.Active.Elements.Count () - before;
            // The azimuth and the distance of each side; the table, frame and sheet at the pick.
            if (expected > 0)
                Assert.Equal (expected, added);
            else
                Assert.True (added > 0, keyin + " placed nothing");
        }

        [Fact]
        public void CreateOdsSheetWritesTheParcelsSpreadsheetInItsFolder ()
        {
            TopoGraphSession.OpenNewModel ();
            DrawSquare ();
            string folder = Path.Combine (Path.GetTempPath (), "tg-tests-" + Guid.NewGuid ().ToString ("N"));
            CreateParcel (f => FillGeoreferencedParcel (f, folder));
            // The parcel dialog made the folder structure; the missing neighbours and state are reported, then the sheet is written.
            Assert.True (Directory.Exists (Path.Combine (folder, "Memoriais")));
            int messages = 0;
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += delegate
                {
                    foreach (Form box in Application.OpenForms.Cast<Form> ().Where (f => f.Visible && f.GetType ().Name == "MessageBoxForm" && f.DialogResult == DialogResult.None).ToList ())
                    {
                        messages++;
                        box.DialogResult = DialogResult.OK;
                    }
                };
                timer.Start ();
                TopoGraphSession.Keyins ("tg createodssheet");
            }
            Assert.Equal (2, messages);
            string sheet = File.ReadAllText (Path.Combine (folder, "Lot1.fods"));
            Assert.Contains ("<office:document", sheet);
            Assert.Contains ("Owner", sheet);
        }

        [Fact]
        public void CreateParcelMakesTheFolderStructureInAFolderThatAlreadyExists ()
        {
            TopoGraphSession.OpenNewModel ();
            DrawSquare ();
            // A folder picked with the folder browser is one that exists.
            string folder = Directory.CreateDirectory (Path.Combine (Path.GetTempPath (), "tg-tests-" + Guid.NewGuid ().ToString ("N"))).FullName;
            CreateParcel (f => FillGeoreferencedParcel (f, folder));
            Assert.True (Directory.Exists (Path.Combine (folder, "Memoriais")));
        }

        [Fact]
        public void TheGeodeticVerticesOfAParcelSouthAndEastAreSouthernAndEastern ()
        {
            TopoGraphSession.Load ();
            // The square of DrawSquare in zone 38 south (45° E), as the parcel dialog converts it.
            CPTGParcel parcel = new CPTGParcel ();
            parcel.Parcel.DatumName = "SIRGAS2000";
            parcel.Parcel.CentralMeridian = 45;
            parcel.Parcel.NSHemisphere = TortaTix.Surveying.GeoDatum.Hemisphere.Southern;
            parcel.Parcel.EWHemisphere = TortaTix.Surveying.Configurations.EWHemisphere.East;
            foreach (double[] xy in new[] { new[] { 500000.0, 7400000 }, new[] { 500100.0, 7400000 }, new[] { 500100.0, 7400100 }, new[] { 500000.0, 7400100 }, new[] { 500000.0, 7400000 } })
                parcel.Parcel.TraversePoints.Add (new TortaTix.Surveying.CPTopographicPoint ("", "", new TortaTix.Point.CPPoint3D (xy[0], xy[1], 0)));
            TortaTix.Surveying.CPTopographicPointCollection geodetic = new TortaTix.Surveying.CPTopographicPointCollection ();
            parcel.ConvertToTopographical (ref geodetic);
            // X holds the latitude, Y the longitude, in radians: south is negative, east positive.
            Assert.Equal (-23.507, geodetic[0].X.Value * 180 / Math.PI, 2);
            Assert.Equal (45, geodetic[0].Y.Value * 180 / Math.PI, 2);
        }

        [Theory]
        [InlineData ("tg createmetesandbounds", "Owner1")]
        [InlineData ("tg createdatasheet", "Owner1")]
        [InlineData ("tg createcartographicsheet", "1 Owner")]
        [InlineData ("tg createmonograph", "Landmark")]
        public void ParcelDocumentIsWrittenFromItsTemplateIntoTheParcelsFolder (string keyin, string expected)
        {
            // The user's templates in the add-in's configuration folder: a section per side (&: &; or ~ ~ or # #) and
            // the monograph's fields (#A#...).
            TopoGraphSession.Load ();
            string config = AppCfg.Instance.ConfigPath.Replace ('\\', '/');
            File.WriteAllText (Path.Combine (config, "TG.rtf"), "{\\rtf1 &:&L& &W&, &;}");
            File.WriteAllText (Path.Combine (config, "ModeloPlanilha.rtf"), "{\\rtf1 ~&L& &W&; ~ }}");
            File.WriteAllText (Path.Combine (config, "ModeloMonografia.rtf"), "{\\rtf1 #A# #R#}");
            File.WriteAllText (Path.Combine (config, "ModeloPlanilhaCartográfica.rtf"), "{\\rtf1 #&K& &W&;# }");
            TopoGraphSession.OpenNewModel ();
            DrawSquare ();
            string folder = Path.Combine (Path.GetTempPath (), "tg-tests-" + Guid.NewGuid ().ToString ("N"));
            CreateParcel (f => FillGeoreferencedParcel (f, folder, true));
            // The document's dialog as a user answers it (a vertex and its description for the monograph), then the
            // message that tells where it was saved.
            string saved = null, output;
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += delegate
                {
                    foreach (Form form in Application.OpenForms.Cast<Form> ().Where (f => f.Visible && f.DialogResult == DialogResult.None).ToList ())
                        if (form.GetType ().Name == "MessageBoxForm")
                        {
                            saved = TopoGraphSession.MessageText (form);
                            form.DialogResult = DialogResult.OK;
                        }
                        else if (form is DlgVertexMonograph)
                        {
                            TopoGraphSession.Find<UIComboBox> (form, "comboVertices").SelectedIndex = 1;
                            TopoGraphSession.Find<Control> (form, "editVertexDescription").Text = "Landmark";
                            TopoGraphSession.Find<Button> (form, "btOk").PerformClick ();
                        }
                        else if (form is DlgRichText)
                            form.DialogResult = DialogResult.OK;
                };
                timer.Start ();
                output = TopoGraphSession.Keyins (keyin);
            }
            string[] written = Directory.GetFiles (folder, "*.rtf", SearchOption.AllDirectories);
            Assert.True (1 == written.Length, saved + output);
            Assert.Contains (Path.GetFileName (written[0]), saved);
            Assert.Contains (expected, File.ReadAllText (written[0]));
        }

        [Fact]
        public void CreateParcelChainsOnlyLinesThatMeetTheChainEndAndResetDropsTheLastPick ()
        {
            TopoGraphSession.OpenNewModel ();
            string output = TopoGraphSession.Keyins ("tg command linec 0 0 100 0", "tg command linec 100 0 100 100", "tg command linec 300 300 400 300",
                "tg createparcel", "xy=50,0", "xy=350,300", "xy=100,50", "reset", "reset");
            // Start, then each accepted pick; the line away from the chain end is ignored; the prompt comes back once
            // both resets have emptied the chain.
            Assert.Equal (2, Count (output, "Prompt: ResetToUnselect"));
            Assert.Equal (2, Count (output, "Prompt: SelectElementsOrArea"));
        }

        [Fact]
        public void TheSenseOfAParcelOfOneClosedArcIsTheWayTheArcTurns ()
        {
            TopoGraphSession.OpenNewModel ();
            Bentley.Interop.MicroStationDGN.Application app = ComUtilities.ComApp;
            Bentley.Interop.MicroStationDGN.Point3d centre = app.Point3dFromXY (50, 50);
            Bentley.Interop.MicroStationDGN.Matrix3d rotation = app.Matrix3dIdentity ();
            Bentley.Interop.MicroStationDGN.ArcElement circle = app.CreateArcElement2 (null, ref centre, 10, 10, ref rotation, 0, 2 * Math.PI);
            CPTGParcel parcel = new CPTGParcel (TopoGraphSession.Load ().ProjectControl.CurrentDrawingDoc,
                new System.Collections.Generic.List<Bentley.Interop.MicroStationDGN.Element> { circle }, true);
            // A whole circle drawn counter-clockwise, then turned round.
            Assert.Equal (TortaTix.ParcelSense.CounterClockwise, parcel.GetParcelSense ());
            circle.Reverse ();
            Assert.Equal (TortaTix.ParcelSense.Clockwise, parcel.GetParcelSense ());
        }

        [Theory]
        [InlineData ("tg azdisttable", "SelectTableLocation")]
        [InlineData ("tg orientation", "SelectOrientationFrameLocation")]
        [InlineData ("tg insertsheet", "SelectSheetLocation")]
        [InlineData ("tg azimuthsdistances", null)]
        [InlineData ("tg createmetesandbounds", null)]
        [InlineData ("tg createdatasheet", null)]
        [InlineData ("tg createmonograph", null)]
        [InlineData ("tg createcartographicsheet", null)]
        [InlineData ("tg createodssheet", null)]
        public void SheetContentWithoutAParcelStartsItsCommandButPlacesNothing (string keyin, string prompt)
        {
            ITGModel model = TopoGraphSession.OpenNewModel ();
            int before = Bentley.Internal.MicroStation.ModelReference.Active.Elements.Count ();
            string output = TopoGraphSession.Keyins (keyin, "xy=10,10");
            Assert.Contains ("TGInsertGeoRefElementsCmd >", output);
            if (null != prompt)
                Assert.Contains ("Prompt: " + prompt, output);
            else
                Assert.DoesNotContain ("Prompt:", output);
            Assert.Equal (before, Bentley.Internal.MicroStation.ModelReference.Active.Elements.Count ());
            Assert.Equal (0UL, model.Elements.GetParcel ());
        }

        [Theory]
        [InlineData ("tg editparcel")]
        [InlineData ("tg deleteparcel")]
        [InlineData ("tg highlightparcel")]
        public void ParcelEditDeleteAndHighlightDoNothingOnADrawingWithoutAParcel (string keyin)
        {
            TopoGraphSession.OpenNewModel ();
            string output = TopoGraphSession.Keyins (keyin);
            Assert.DoesNotContain ("Error", output);
            Assert.DoesNotContain ("Prompt:", output);
        }

        [Fact]
        public void RenumberPointsRefusesAClickOutsideAnyClosedArea ()
        {
            TopoGraphSession.OpenNewModel ();
            string output = TopoGraphSession.AnswerDialog ("MessageBoxForm", null, DialogResult.OK,
                "tg renumberpoints", "xy=500,500");
            Assert.Contains ("Prompt: Click_inside_a_closed_area", output);
        }

        [Fact]
        public void RenumberPointsRenamesTheVerticesOfTheAreaClickedAsTheDialogNumbersThem ()
        {
            TopoGraphSession.OpenNewModel ();
            DrawSquare ();
            TopoGraphSession.AnswerDialog ("DlgVertexRenumber", f =>
            {
                // The certifier code, then a first number typed in the first row; moving down numbers the next rows.
                TopoGraphSession.Find<Control> (f, "editCode").Text = "1AB";
                Janus.Windows.GridEX.GridEX grid = TopoGraphSession.Find<Janus.Windows.GridEX.GridEX> (f, "gridRenumber");
                grid.Row = 0;
                grid.CurrentCell = grid.Rows[0].Cells["NewNumber"];
                grid.BeginEdit (true);
                grid.EditingControl.Text = "1";
                grid.EndEdit ();
                for (int row = 1; row < grid.RowCount; row++)
                    grid.Row = row;
                TopoGraphSession.Find<Button> (f, "btOk").PerformClick ();
            }, DialogResult.OK, "tg renumberpoints", "xy=500050,7400050");
            var names = CPTGPoint.GetAllPoints (TGApplicationBase.Instance.ModelManager.GenerateFromModelReference (Bentley.Internal.MicroStation.ModelReference.Active))
                .Select (p => p.NameText).OrderBy (n => n);
            Assert.Equal (new[] { "1AB M 0001", "1AB M 0002", "1AB M 0003", "1AB M 0004" }, names);
        }

        private static int Count (string text, string part)
        {
            int count = 0;
            for (int at = text.IndexOf (part); at >= 0; at = text.IndexOf (part, at + 1))
                count++;
            return count;
        }

        [Fact]
        public void ARenumberedVertexIsCodeTypeAndFourDigitsOnlyWhenAllThreeAreGiven ()
        {
            CPRenumberInfo info = new CPRenumberInfo ("P1", "1AB", VertexType.V, 7, "", ' ');
            Assert.True (info.FormatNewVertexNumber (SeparatorType.Hyphen));
            Assert.Equal ("1AB-V-0007", info.VertexNewNumber);
            Assert.True (info.FormatNewVertexNumber (SeparatorType.Space));
            Assert.Equal ("1AB V 0007", info.VertexNewNumber);

            // A code that is not three characters, an unknown type or no number leaves the last number as it was.
            info.Code = "1ABC";
            Assert.False (info.FormatNewVertexNumber (SeparatorType.Hyphen));
            info.Code = "1AB";
            info.VType = VertexType.Unknown;
            Assert.False (info.FormatNewVertexNumber (SeparatorType.Hyphen));
            info.VType = VertexType.M;
            info.NewNumber = null;
            Assert.False (info.FormatNewVertexNumber (SeparatorType.Hyphen));
            Assert.Equal ("1AB V 0007", info.VertexNewNumber);
        }
    }
}
