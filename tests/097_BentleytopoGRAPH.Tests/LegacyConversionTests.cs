using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Bentley.topoGRAPH.Tg98Converter;
using Xunit;

namespace Bentley.topoGRAPH.Tests
{
    /// <summary>The legacy-import dialogs as the project panel's Convert opens them (the legacy engine here converts no file), and the datum check they call.</summary>
    public class LegacyConversionTests
    {
        [Fact]
        public void ARoadWithNoStakeoutIsCheckedAndImported ()
        {
            TopoGraphSession.Load ();
            string folder = Path.Combine (Path.GetTempPath (), "tg98-" + Guid.NewGuid ().ToString ("N"));
            Directory.CreateDirectory (folder);
            File.WriteAllText (Path.Combine (folder, "road1.pol"), "legacy");
            AppCfg.Instance.Tg98Path = folder;
            DlgConvertLegacyRoads dialog = new DlgConvertLegacyRoads (new List<string> ());
            DialogResult result = DialogResult.None;
            TopoGraphSession.Answer ("DlgConvertLegacyRoads", f =>
            {
                // The road is listed though it holds no stakeout: checking it threw (index out of range).
                TopoGraphSession.Find<ListView> (f, "listViewHAlign").Items[0].Checked = true;
                TopoGraphSession.Answer ("MessageBoxForm", null, DialogResult.OK, () => TopoGraphSession.Find<Button> (f, "buttonFinish").PerformClick ());
            }, DialogResult.None, () => result = dialog.ShowDialog ());
            Directory.Delete (folder, true);
            Assert.Equal (DialogResult.OK, result);
            Assert.Equal ("road1", Assert.IsType<CPGraphic.Document.CPGraphDocRoad> (Assert.Single (dialog.CreatedObjects)).Name);
        }

        [Fact]
        public void ALegacyDatumWhoseNameIsTakenIsAddedUnderANewNameWithItsOwnShifts ()
        {
            // The configuration's SAD-69 and a legacy one of the same name with other shifts.
            TortaTix.Surveying.GeoDatum.CPDatumCollection datums = new TortaTix.Surveying.GeoDatum.CPDatumCollection ();
            datums.AddDefaultData ();
            TortaTix.Surveying.GeoDatum.CPDatum legacy = new TortaTix.Surveying.GeoDatum.CPDatum ("SAD-69", "", 6378160.0, 298.25000004356, -57.0, 1.0, -41.0);

            TortaTix.Surveying.GeoDatum.CPDatum used = ConversionUtil.VerifyDatum (datums, legacy);

            Assert.NotEqual ("SAD-69", used.Name);
            Assert.Equal (new double?[] { -57.0, 1.0, -41.0 }, new[] { used.DeltaX, used.DeltaY, used.DeltaZ });
        }
    }
}
