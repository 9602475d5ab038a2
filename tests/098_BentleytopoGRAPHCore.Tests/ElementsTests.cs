using System;
using System.Drawing;
using System.Linq;
using Bentley.Civil.DTM.ImportExport;
using Bentley.Geometry;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;
using Bentley.topoGRAPH.Core;
using CPGraphic.Document.Settings;
using CPGraphic.Font;
using CPGraphic.Style;
using TortaTix;
using TortaTix.BasicObjects;
using TortaTix.Point;
using Xunit;

namespace CoreElementTests
{
    /// <summary>A survey design model on a new host model, as the model manager makes one for a model of the file.</summary>
    internal static class SurveyModel
    {
        internal static unsafe TGModel New (string name, bool is3D = true)
        {
            ModelReference host = new ModelReference (name) { Is3D = is3D };
            TGModel model = new TGDesignModel (name);
            model.CacheModelRef ((Bentley.Ustn.DgnModelRef*)host.DgnModelRefPtr);
            return model;
        }

        internal static Element Element (int id)
        {
            return Bentley.Internal.MicroStation.Elements.Element.FromElementId (id);
        }
    }

    public class ElementsTests
    {
        [Fact]
        public void ConvertedGeometryBecomesElementsOfTheModelListedUnderItsGuid ()
        {
            TGModel model = SurveyModel.New ("Conversion");
            TGObjectConverter converter = new TGObjectConverter ();
            Guid guid = Guid.NewGuid ();

            int line = converter.ConvertLine (model, new CPLine (new CPPoint3D (0, 0, 0), new CPPoint3D (10, 0, 0)), Color.Red, guid, 5, 2, false);
            int circle = converter.ConvertCircle (model, new CPArc (new CPPoint3D (0, 0, 0), 0, 2 * Math.PI, 3, ArcSense.CounterClockwise, true), Color.Red, guid, 5, 2, false);
            int text = converter.ConvertText (model, "P1", new CPPoint3D (1, 2, 0), 0, 1, 1, Color.Red, guid, 5, true);
            int arc = converter.ConvertArc (model, new CPArc (new CPPoint3D (0, 0, 0), new CPPoint2D (4, 0), new CPPoint2D (0, 4), ArcSense.CounterClockwise), Color.Red, guid, 5, 2, false);

            Assert.Equal (new ulong[] { (ulong)line, (ulong)circle, (ulong)text, (ulong)arc }, model.ElementTable[guid]);
            DPoint3d middle = SurveyModel.Element (arc).Points[1];
            Assert.Equal (4000 * Math.Sqrt (0.5), middle.X, 6);
            Assert.Equal (4000 * Math.Sqrt (0.5), middle.Y, 6);
            Assert.Equal (Element.ElementType.LINE, SurveyModel.Element (line).Type);
            Assert.Equal (new DPoint3d (10000, 0, 0), SurveyModel.Element (line).Points[1]);
            Assert.Equal (Element.ElementType.Ellipse, SurveyModel.Element (circle).Type);
            Assert.Equal ("P1", SurveyModel.Element (text).Text);
            Assert.True (SurveyModel.Element (text).IsConstruction);
        }

        [Fact]
        public void ATGPointIsItsCellAndThreeTextsWithItsPointInstanceOnTheCell ()
        {
            TGModel model = SurveyModel.New ("Points");
            Assert.True (model.InitECConnection ());
            Bentley.Interop.MicroStationDGN.Element[] parts = new Bentley.Interop.MicroStationDGN.Element[0];
            Bentley.Interop.MicroStationDGN.Point3d origin = new Bentley.Interop.MicroStationDGN.Point3d { X = 1000, Y = 2000 };
            Bentley.Interop.MicroStationDGN.CellElement symbol = Bentley.MicroStation.InteropServices.Utilities.ComApp.CreateCellElement1 ("PT", ref parts, ref origin, true);
            Bentley.Interop.MicroStationDGN.Element[] elements = { symbol, Label ("P1"), Label ("12.50"), Label ("marco") };
            CPStylePointStyle style = new CPStylePointStyle ("Padrao", "", new CPDrawingSettings (null)) { Symbol = "PT", SymbolColor = Color.Yellow };
            Bentley.EC.Persistence.ChangeSet changeSet = new Bentley.EC.Persistence.ChangeSet ();
            Bentley.ECObjects.Instance.IECInstance instance;

            uint id = new TGElementFactory ().CreatePoint (model, elements, out instance, style, "P1", "marco", 12.5, changeSet);
            Bentley.EC.Persistence.PersistenceServiceFactory.GetService ().CommitChangeSet (model.ECConnection, changeSet);

            Assert.Equal ((uint)symbol.ID, id);
            Assert.Equal (new[] { "P1", "12.50", "marco" }, model.GetModelReference ().Elements.Where (e => e.Type == Element.ElementType.Text).Select (e => e.Text));
            Assert.Equal (CPGraphic.GraphObject.GraphType.Point, TGXAttribute.ReadTypeElement (model, id));
            Bentley.ECObjects.Instance.IECInstance stored = TGECHelper.GetFirstInstanceOfClassOnElement (model, id, TGECHelper.ECPOINT_CLASS);
            Assert.Equal ("12.5", stored[TGECHelper.ECPOINT_PROP_ELEVATION].StringValue);
            Assert.Equal ("PT", stored[TGECHelper.ECPOINT_PROP_SYMBOLSHAPE].StringValue);
            Assert.Equal (Color.Yellow.ToArgb (), stored[TGECHelper.ECPOINT_PROP_SYMBOLCOLOR].IntValue);
        }

        [Fact]
        public void ASheetIsACellOfItsElementsWithItsStyleAndRotation ()
        {
            TGModel model = SurveyModel.New ("Sheets");
            Assert.True (model.InitECConnection ());
            Bentley.Interop.MicroStationDGN.Element frame = new Bentley.Interop.MicroStationDGN.Element (Element.ElementType.LINE_STRING);
            frame.Points.Add (new DPoint3d (0, 0, 0));
            frame.Points.Add (new DPoint3d (841000, 594000, 0));
            Bentley.Interop.MicroStationDGN.Point3d origin = new Bentley.Interop.MicroStationDGN.Point3d ();
            CPStyleSheetStyle style = new CPStyleSheetStyle ("A1", "", new CPDrawingSettings (null), 594, 841) { MeshType = SheetMeshType.Cross };
            Bentley.ECObjects.Instance.IECInstance instance;

            uint id = new TGElementFactory ().CreateSheet (model, "Folha", new[] { frame, Label ("1:500") }, origin, 0.25, false, out instance, style);

            Assert.Equal (Element.ElementType.CellHeader, SurveyModel.Element ((int)id).Type);
            Assert.True (SurveyModel.Element ((int)frame.ID).IsComplexComponent);
            Assert.Equal (CPGraphic.GraphObject.GraphType.Sheet, TGXAttribute.ReadTypeElement (model, id));
            Bentley.ECObjects.Instance.IECInstance stored = TGECHelper.GetFirstInstanceOfClassOnElement (model, id, TGECHelper.ECSHEET_CLASS);
            Assert.Equal ("0.25", stored[TGECHelper.ECSHEET_PROP_ROTATION].StringValue);
            Assert.Equal (TGECHelper.EC_CROSS_MESH, stored[TGECHelper.ECSHEET_PROP_MESHTYPE].StringValue);
        }

        [Fact]
        public void APlacedPointIsTheLibrarysCellInItsColourAndItsTexts ()
        {
            TGModel model = SurveyModel.New ("Placed");
            Bentley.Interop.MicroStationDGN.CellLibrary library = new Bentley.Interop.MicroStationDGN.CellLibrary (System.IO.Path.Combine (System.IO.Path.GetTempPath (), "tgpoints.cel"));
            Element arm = new Element (library.AddCell ("Cruz"), Element.ElementType.LINE);
            arm.Points.Add (new DPoint3d (-500, 0, 0));
            arm.Points.Add (new DPoint3d (500, 0, 0));
            Bentley.MicroStation.InteropServices.Utilities.ComApp.AttachCellLibrary (library.FullName, Bentley.Interop.MicroStationDGN.MsdConversionMode.msdConversionModeAlways);

            uint symbol = Utilities.PlaceCell (model, new CPPoint3D (10, 20, 5), "Cruz", 2, Math.PI / 2, Color.Red);
            uint name = Utilities.PlaceText (model, new CPPoint3D (11, 21, 5), "P1", null, 0);
            Bentley.MicroStation.InteropServices.Utilities.ComApp.DetachCellLibrary ();

            Assert.Equal (Element.ElementType.CellHeader, SurveyModel.Element ((int)symbol).Type);
            Assert.Equal ((int)Utilities.ColorFromSystem (model, Color.Red), SurveyModel.Element ((int)symbol).Color.Index);
            Element placedArm = model.GetModelReference ().Elements.Single (e => e.Type == Element.ElementType.LINE);
            Assert.True (placedArm.IsComplexComponent);
            Assert.Equal (10000, placedArm.Points[0].X, 6);
            Assert.Equal (19000, placedArm.Points[0].Y, 6);
            Assert.Equal (5000, placedArm.Points[0].Z);
            Assert.Equal ("P1", SurveyModel.Element ((int)name).Text);
            Assert.Equal (new DPoint3d (11000, 21000, 5000), SurveyModel.Element ((int)name).Points[0]);
            Assert.Equal (0u, Utilities.PlaceCell (model, new CPPoint3D (0, 0, 0), "Cruz", 1, 0, Color.Red));
        }

        private static Bentley.Interop.MicroStationDGN.Element Label (string text)
        {
            return new Bentley.Interop.MicroStationDGN.Element (Element.ElementType.Text) { Text = text };
        }

        [Fact]
        public void OverridesApplyUntilAValueOfZeroOrLessSwitchesThemOff ()
        {
            TGModel model = SurveyModel.New ("Overrides");
            TGElementFactory factory = new TGElementFactory ();
            factory.SetLevelOverride (7);
            factory.SetColorOverride (0x102030);
            factory.SetLineWeightOverride (3);
            Element first = SurveyModel.Element (factory.CreateLine (model, new CPPoint3D (0, 0, 0), new CPPoint3D (1, 1, 0), Guid.NewGuid ()));

            factory.SetLevelOverride (0);
            factory.SetColorOverride (-1);
            factory.SetLineWeightOverride (0);
            Element second = SurveyModel.Element (factory.CreateLine (model, new CPPoint3D (0, 0, 0), new CPPoint3D (1, 1, 0), Guid.NewGuid ()));

            Assert.Equal ((LevelID)7, first.LevelID);
            Assert.Equal (0x102030, first.Color.Index);
            Assert.Equal (3, first.Weight);
            ModelReference host = model.GetModelReference ();
            Assert.Equal (host.ActiveLevel, second.LevelID);
            Assert.Equal (host.ActiveColor.Index, second.Color.Index);
            Assert.Equal (host.ActiveWeight, second.Weight);
        }

        [Fact]
        public void ThreePointCurvesRefuseCollinearPointsAndSplinesTooFewPoints ()
        {
            TGModel model = SurveyModel.New ("Curves");
            TGElementFactory factory = new TGElementFactory ();
            int status;

            Assert.Equal (0, factory.CreateArc (model, new CPPoint3D (0, 0, 0), new CPPoint3D (1, 1, 0), new CPPoint3D (2, 2, 0), Guid.NewGuid ()));
            Assert.Equal (0, factory.CreateCircle (model, new CPPoint3D (0, 0, 0), new CPPoint3D (1, 0, 0), new CPPoint3D (3, 0, 0), Guid.NewGuid ()));
            Assert.Equal (0, factory.CreateSpline (model, new[] { new CPPoint3D (0, 0, 0) }, Guid.NewGuid (), out status));
            Assert.Equal (-1, status);
            Assert.True (factory.CreateBSpline (model, new[] { new CPPoint3D (0, 0, 0), new CPPoint3D (1, 2, 0), new CPPoint3D (3, 1, 0) }, Guid.NewGuid (), out status) > 0);
            Assert.Equal (3, status);
        }

        [Fact]
        public void ASpiralEndsTurnedByItsAngleAndReadsBackItsDefinition ()
        {
            TGModel model = SurveyModel.New ("Spiral");
            TGObjectConverter converter = new TGObjectConverter ();
            int id = converter.CreateSpiral (model, new CPPoint3D (0, 0, 0), 0, 0, Math.PI / 8, 100, 0, Guid.NewGuid ());

            Element spiral = SurveyModel.Element (id);
            CPTransitionSpiralData data = null;
            Assert.Equal (0, converter.GetClothoidDataFromModel (model, id, ref data));
            Assert.Equal (100, data.EndRadius);
            Assert.Equal (-1, converter.GetClothoidDataFromModel (model, id + 1000, ref data));
            // A clothoid from a straight to radius 100 turning pi/8 is 2 * 100 * pi/8 long: about 78.5 ahead.
            DPoint3d end = spiral.Points.Last ();
            Assert.InRange (end.X / 1000, 74, 79);
            Assert.InRange (end.Y / 1000, 9, 11);
        }

        [Fact]
        public void ABlockMakesOneCellOfTheElementsDrawnInIt ()
        {
            TGModel model = SurveyModel.New ("Block");
            TGObjectConverter converter = new TGObjectConverter ();
            converter.ConvertBlockBegin (model, new CPPoint3D (5, 5, 0));
            int line = converter.ConvertLine (model, new CPLine (new CPPoint3D (0, 0, 0), new CPPoint3D (1, 0, 0)), Color.Blue, Guid.NewGuid (), 0, 0, false);
            Assert.Equal (1, converter.ConvertText (model, "label", new CPPoint3D (0, 1, 0), 0, 1, 1, Color.Blue, Guid.NewGuid (), 0, false));
            int cell = converter.ConvertBlockEnd (model, 9, true);

            Assert.Equal (Element.ElementType.CellHeader, SurveyModel.Element (cell).Type);
            Assert.Equal ((LevelID)9, SurveyModel.Element (cell).LevelID);
            Assert.True (SurveyModel.Element (line).IsComplexComponent);
            Assert.True (model.GetModelReference ().Elements.Single (e => e.Type == Element.ElementType.Text).IsComplexComponent);
        }

        [Fact]
        public unsafe void TheUnitTableScalesFileUnitsToTheModelsUnits ()
        {
            TGModel model = SurveyModel.New ("Units");
            TGElementFactory factory = new TGElementFactory ();
            double perMeter = factory.GetDtmScaleFactor (model.GetModelReference (), FileUnits.Meters);

            Assert.Equal (1000, perMeter);
            Assert.Equal (perMeter * 0.3048, factory.GetDtmScaleFactor (model.GetModelReference (), FileUnits.Feet), 9);
            Assert.Equal (perMeter * 12 / 39.37, factory.GetDtmScaleFactor (model.GetModelReference (), FileUnits.SurveyFeet), 9);
            Assert.Equal (perMeter / 1000, factory.GetDtmScaleFactor (model.GetModelReference (), FileUnits.Millimeters), 9);
            Assert.Equal (perMeter * 1609.344, factory.GetDtmScaleFactor (model.GetModelReference (), FileUnits.Miles), 9);
        }

        [Fact]
        public void ATerrainModelBecomesATerrainElementOfA3DModelOnly ()
        {
            TGModel model = SurveyModel.New ("Terrain");
            Bentley.Civil.DTM.DTM dtm = new Bentley.Civil.DTM.DTM ();
            dtm.AddPoints (new[] { new DPoint3d (0, 0, 1), new DPoint3d (10, 0, 2), new DPoint3d (10, 20, 3), new DPoint3d (0, 20, 4) });
            dtm.Triangulate ();
            TGElementFactory factory = new TGElementFactory ();

            Assert.NotNull (factory.CreateFromDtm (ref dtm, model));
            Assert.Single (model.GetModelReference ().Elements);
            Bentley.Civil.DTM.DTM other = dtm;
            Assert.Throws<ArgumentException> (() => factory.CreateFromDtm (ref other, SurveyModel.New ("Plan", false)));
        }

        [Fact]
        public void StoredStyleNamesReadBackAsTheirTypes ()
        {
            TGElementFactory factory = new TGElementFactory ();

            Assert.Equal (SheetMeshType.Cross, factory.GetMeshType (factory.GetMeshtypeString (SheetMeshType.Cross)));
            Assert.Equal (SheetMeshType.Lines, factory.GetMeshType (factory.GetMeshtypeString (SheetMeshType.Lines)));
            Assert.Equal (SheetMeshType.Border, factory.GetMeshType ("anything"));
            Assert.Equal (GeomRampType.Foot, factory.GetRampType (factory.GetRampTypeString (GeomRampType.Foot)));
            Assert.Equal (GeomRampType.Head, factory.GetRampType (null));
            Assert.Equal (6, factory.ConvertTextAlignment (TextAlignment.MiddleCenter));
            Assert.Equal (-1, factory.ConvertTextAlignment (TextAlignment.Top));
        }

        [Fact]
        public void ARampStoresTheTypeOfItsStyle ()
        {
            TGModel model = SurveyModel.New ("Ramp");
            Assert.True (model.InitECConnection ());
            Bentley.ECObjects.Instance.IECInstance ramp = model.ECSchema[TGECHelper.ECRAMP_CLASS].CreateInstance ();
            TGElementFactory factory = new TGElementFactory ();
            CPStyleRampStyle style = new CPStyleRampStyle ("Talude", "", new CPDrawingSettings (null));

            factory.UpdateStyleRamp (ramp, style);
            Assert.Equal (GeomRampType.Head, factory.GetRampType (ramp["Type"].StringValue));
            style.RampType = CPGraphic.Attribute.RampType.Foot;
            factory.UpdateStyleRamp (ramp, style);
            Assert.Equal (GeomRampType.Foot, factory.GetRampType (ramp["Type"].StringValue));
        }
    }
}
