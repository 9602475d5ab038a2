using System;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using Bentley.ECObjects;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.UI;
using Bentley.Interop.MicroStationDGN;
using Bentley.MicroStation.InteropServices;
using Bentley.topoGRAPH.Support;
using CPGraphic.Document;
using CPGraphic.Style;
using Xunit;
using ModelReference = Bentley.Internal.MicroStation.ModelReference;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

namespace Bentley.topoGRAPH.Support.Tests
{
    public class DesignFileUtilityTests
    {
        /// <summary>A fresh active model, so each test sees only its own levels.</summary>
        private static DesignFile FreshActiveFile ()
        {
            ModelReference.Active = new ModelReference ("Design");
            return Utilities.ComApp.ActiveDesignFile;
        }

        [Fact]
        public void DrawingCodeFindsOrCreatesItsLevelAndTextStyle ()
        {
            // As 097's GraphicObjectConverter: look the level up, create it when missing; same for the text style.
            FreshActiveFile ();
            Assert.Null (LevelHelper.GetLevel (Utilities.ComApp.ActiveDesignFile, "Curvas Mestras"));
            Bentley.Interop.MicroStationDGN.Level level = LevelHelper.CreateLevel (Utilities.ComApp.ActiveDesignFile, "Curvas Mestras");
            Assert.Equal (level.ID, LevelHelper.GetLevel (Utilities.ComApp.ActiveDesignFile, level.ID).ID);
            Assert.Equal ("Default", LevelHelper.GetActiveLevel (Utilities.ComApp.ActiveDesignFile).Name);
            Assert.Equal (new[] { "Default", "Curvas Mestras" }, LevelHelper.GetLevels (Utilities.ComApp.ActiveDesignFile).Select (l => l.Name));

            Assert.Null (TextStyleHelper.GetTextStyle (Utilities.ComApp.ActiveDesignFile, "TG-Job"));
            Bentley.Interop.MicroStationDGN.TextStyle style = TextStyleHelper.Add (Utilities.ComApp.ActiveDesignFile, "TG-Job");
            Assert.Equal ("INTL_ENGINEERING", style.Font.GetName ());
            Assert.Equal ("TG-Job", TextStyleHelper.GetTextStyle (Utilities.ComApp.ActiveDesignFile, style.ID).Name);
            Assert.Contains ("TG-Job", TextStyleHelper.GetTextStyles (Utilities.ComApp.ActiveDesignFile).Select (s => s.Name));

            ModelReference.Active.LineStyleNames.Add ("Cerca");
            Assert.Equal ("Cerca", LineStyleHelper.GetLineStyles (Utilities.ComApp.ActiveDesignFile).Last ().Name);
        }

        [Fact]
        public void CreateLevelMapsForbiddenCharactersToUnderscoreAndReusesTheLevel ()
        {
            DesignFile file = FreshActiveFile ();
            Bentley.Interop.MicroStationDGN.Level level = LevelHelper.CreateLevel (file, "a,b.c<d>e\\f/g\"h?i|j=k'l&m n-o");
            Assert.Equal ("a_b_c_d_e_f_g_h_i_j_k_l_m n-o", level.Name);

            Bentley.Interop.MicroStationDGN.Level first = LevelHelper.CreateLevel (file, "Lote.1");
            Assert.Equal (first.ID, LevelHelper.CreateLevel (file, "Lote,1").ID);
            Assert.Equal (3, file.Levels.Count);
        }

        [Fact]
        public void LookupsAndDeletesIgnoreCaseAndMissesChangeNothing ()
        {
            DesignFile file = FreshActiveFile ();
            Bentley.Interop.MicroStationDGN.Level road = LevelHelper.CreateLevel (file, "ROAD");
            Assert.Equal (road.ID, LevelHelper.GetLevel (file, "road").ID);
            Assert.Null (LevelHelper.GetLevel (file, "roads"));

            Assert.False (LevelHelper.DeleteLevel (file, "rail"));
            Assert.False (LevelHelper.DeleteLevel (file, 9999));
            Assert.Equal (2, file.Levels.Count);
            Assert.True (LevelHelper.DeleteLevel (file, "Road"));
            Assert.Null (LevelHelper.GetLevel (file, road.ID));

            TextStyleHelper.Add (file, "TG-Case");
            Assert.Equal ("TG-Case", TextStyleHelper.GetTextStyle (file, "tg-case").Name);
            Assert.Null (TextStyleHelper.GetTextStyle (file, "tg-cases"));
        }

        [Fact]
        public void AddingAnExistingTextStyleReturnsItUnchanged ()
        {
            DesignFile file = FreshActiveFile ();
            Bentley.Interop.MicroStationDGN.TextStyle first = TextStyleHelper.Add (file, "TG-Once");
            first.Font = file.Fonts["Arial"];
            int count = file.TextStyles.Count;

            Bentley.Interop.MicroStationDGN.TextStyle again = TextStyleHelper.Add (file, "TG-Once");
            Assert.Equal (first.ID, again.ID);
            Assert.Equal ("Arial", again.Font.GetName ());
            Assert.Equal (count, file.TextStyles.Count);
        }

        [Fact]
        public void CellListDropsDefaultAndSheetUnlessSheetIsAsked ()
        {
            // As 098's cell drop-down: the cells of the attached library through the application object.
            string path = Path.Combine (Path.GetTempPath (), "r3-cells.cel");
            CellLibrary library = new CellLibrary (path);
            foreach (string name in new[] { "Default", "Cruzeta", "Sheet", "Marco" })
                library.AddCell (name);
            Utilities.ComApp.AttachCellLibrary (path, MsdConversionMode.msdConversionModeAlways);
            try
            {
                Assert.Equal (new[] { "Cruzeta", "Marco" }, CellLibraryHelper.GetAllCellInformation (Utilities.ComApp).Select (c => c.Name));
                Assert.Equal (new[] { "Cruzeta", "Sheet", "Marco" }, CellLibraryHelper.GetAllCellInformation (Utilities.ComApp, true).Select (c => c.Name));
            }
            finally
            {
                Utilities.ComApp.DetachCellLibrary ();
                File.Delete (path);
            }
        }
    }

    public class PointSettingsTests
    {
        [Fact]
        public void CurrentPointStyleBecomesPointElementSettings ()
        {
            // As 097's point commands: the drawing's current point style, flattened for the host.
            CPGraphDoc drawing = new CPGraphDoc (null, "Plan");
            CPStylePointStyle style = (CPStylePointStyle)drawing.Settings.DrawingSettings.StyleCollection.GetCurrentStyle (StyleType.PointStyle);

            PointElementSettings settings = style.ToPointElementSettings ();
            Assert.Equal (style.Symbol, settings.PointCellName);
            Assert.Equal (style.SymbolColor, settings.PointColor);
            Assert.Equal (style.NameLabelTextStyleName, settings.NameTextStyleName);
            Assert.Equal (style.ElevationDecimals, settings.ElevationDecimalPlaces);
            Assert.Equal (style.DescriptionLabelDisplacementY, settings.DescriptionDisplacementY);
        }
    }

    public class ColorEditorTests
    {
        private static IECPropertyValue ColorValue (int argb)
        {
            ECClass point = new ECClass ("TGPoint");
            point.Add (new ECProperty ("SymbolColor", Bentley.ECObjects.ECObjects.IntegerType));
            IECInstance instance = point.CreateInstance ();
            instance["SymbolColor"].IntValue = argb;
            return instance["SymbolColor"];
        }

        [Fact]
        public void EditingKeepsTheStoredArgb ()
        {
            // As the property pane with the editor 098's EC helper sets on the colour's extended type.
            ECPropertyUITypeEditor editor = new TGColorTypeEditor ();
            int translucentOrange = Color.FromArgb (0x80, 0xFF, 0x80, 0x00).ToArgb ();
            Assert.Equal (translucentOrange, editor.EditValue (null, null, null, ColorValue (translucentOrange), null));
        }

        [Fact]
        public void OnlyTheStoredIntegerCountsAndAMissingOneIsRefused ()
        {
            using (Bitmap bitmap = new Bitmap (8, 8))
            using (Graphics graphics = Graphics.FromImage (bitmap))
            {
                new TGColorTypeEditor ().PaintValue (new PaintValueEventArgs (null, Color.Blue, graphics, new Rectangle (0, 0, 8, 8)), ColorValue (Color.Red.ToArgb ()), null);
                Assert.Equal (Color.Red.ToArgb (), bitmap.GetPixel (4, 4).ToArgb ());
            }
            Assert.Throws<ArgumentNullException> (() => new TGColorTypeEditor ().EditValue (null, null, Color.Red.ToArgb (), null, null));
        }
    }
}
