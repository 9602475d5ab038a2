using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using Bentley.ECObjects.Schema;
using Bentley.OgrUtility;
using Bentley.OgrUtility.Geospatial;
using Microsoft.Win32;
using Xunit;

public class UtilityTests
{
    private static ECClass Class (string name, string label, params string[] properties)
    {
        ECClass ecClass = new ECClass (name) { DisplayLabel = label };
        foreach (string property in properties)
            ecClass.Add (new ECProperty (property, Bentley.ECObjects.ECObjects.StringType));
        return ecClass;
    }

    [Fact]
    public void TheHashIsFortyHexDigitsIndependentOfClassOrderAndChangedByOptions ()
    {
        ECSchema first = new ECSchema ("S", 1, 0, "s");
        first.AddClass (Class ("A", "Label A", "y", "x"));
        first.AddClass (Class ("B", "Label B", "z"));
        ECSchema second = new ECSchema ("S", 1, 0, "s");
        second.AddClass (Class ("B", "Label B", "z"));
        second.AddClass (Class ("A", "Label A", "x", "y"));
        ECHashCalculator.Options options = new ECHashCalculator.Options ();

        string hash = ECHashCalculator.GetHash (first, options);
        Assert.Matches (new Regex ("^[0-9A-F]{40}$"), hash);
        Assert.Equal (hash, ECHashCalculator.GetHash (second, options));
        Assert.Equal (hash, ECHashCalculator.GetHash (second.GetClasses (), options));

        ECSchema relabelled = new ECSchema ("S", 1, 0, "s");
        relabelled.AddClass (Class ("A", "Other", "x", "y"));
        relabelled.AddClass (Class ("B", "Label B", "z"));
        Assert.NotEqual (hash, ECHashCalculator.GetHash (relabelled, options));
        Assert.Equal (ECHashCalculator.GetHash (first, new ECHashCalculator.Options { UseDescriptionFields = false }),
                      ECHashCalculator.GetHash (relabelled, new ECHashCalculator.Options { UseDescriptionFields = false }));

        Assert.NotEqual (ECHashCalculator.GetHash (first["A"], options), ECHashCalculator.GetHash (first["A"], new ECHashCalculator.Options { IncludeClassNamesInHash = false }));
        Assert.NotEqual (ECHashCalculator.GetHash (first["A"]["x"], options), ECHashCalculator.GetHash (first["A"]["y"], options));
    }

    [Fact]
    public void BooleansParseTheirListedSpellingsOnly ()
    {
        Assert.True (GeospatialUtility.ParseBooleanValue ("On") && GeospatialUtility.ParseBooleanValue ("y"));
        Assert.False (GeospatialUtility.ParseBooleanValue ("OFF") || GeospatialUtility.ParseBooleanValue ("0"));
        Assert.Throws<FormatException> (() => GeospatialUtility.ParseBooleanValue ("maybe"));
        Assert.False (GeospatialUtility.GetBooleanValue ("maybe"));
        Assert.True (GeospatialUtility.GetBooleanValue (1));
    }

    [Fact]
    public void StringsAreSpacedStrippedAndEncodingsParsed ()
    {
        Assert.Equal ("Road Center Line", GeospatialUtility.FormatString ("Road_CenterLine"));
        Assert.Equal ("Munchen Espana", GeospatialUtility.StripAccents ("München España"));
        Assert.Same (Encoding.UTF8, GeospatialUtility.ParseEncoding ("UTF8", Encoding.ASCII));
        Assert.Same (Encoding.ASCII, GeospatialUtility.ParseEncoding ("utf-8", Encoding.ASCII));
    }

    [Fact]
    public void XmlIsMergedByKeyAndReadByXPath ()
    {
        XmlDocument target = new XmlDocument ();
        target.LoadXml ("<roads><road id='1' lanes='2'>old</road><road id='2'/></roads>");
        XmlDocument source = new XmlDocument ();
        source.LoadXml ("<roads><road id='1' lanes='4'/><road id=\"it's\">new</road></roads>");
        Hashtable keys = new Hashtable { { "road", "id" } };

        GeospatialUtility.MergeXmlDocument (target, source, keys, null);

        Assert.Equal ("<roads><road id=\"1\" lanes=\"4\"></road><road id=\"2\" /><road id=\"it's\">new</road></roads>", target.DocumentElement.OuterXml);
        XmlNamespaceManager nsmgr = new XmlNamespaceManager (target.NameTable);
        Assert.Equal ("3", GeospatialUtility.StringFromXPath (target, "count(/roads/road)", nsmgr));
        Assert.Equal ("new", GeospatialUtility.StringFromXPath (target, "/roads/road[3]", nsmgr));
    }

    [Fact]
    public void FilesAreFoundInTheGivenPathsOrBesideTheAssembly ()
    {
        string folder = Path.Combine (Path.GetTempPath (), "geoutil" + Guid.NewGuid ().ToString ("N"));
        Directory.CreateDirectory (folder);
        try
        {
            File.WriteAllText (Path.Combine (folder, "a.txt"), "");
            Assert.Equal (Path.Combine (folder, "a.txt"), GeospatialUtility.SearchPaths (new[] { Path.GetTempPath (), folder }, "a.txt"));
            Assert.Null (GeospatialUtility.SearchPaths (new[] { folder }, "b.txt"));
            Assert.Equal (Path.Combine (folder, "a.txt"), GeospatialUtility.FindFile (Path.Combine (folder, "a.txt")));
            Assert.EndsWith ("Bentley.OgrUtility.dll", GeospatialUtility.FindFile (Path.Combine ("nowhere", "Bentley.OgrUtility.dll"), typeof (GeospatialUtility).Assembly));
            Assert.Null (GeospatialUtility.FindFile ("none.txt", typeof (GeospatialUtility).Assembly));
        }
        finally
        {
            Directory.Delete (folder, true);
        }
    }

    [Fact]
    public void RegistryStringsSplitIntoRootAndPath ()
    {
        RegistryKey root = null;
        string path = null;
        GeospatialUtility.GetRootRegistryKeyAndPath (ref root, ref path, @"HKLM\Software\X");
        Assert.Equal (Registry.LocalMachine.Name, root.Name);
        Assert.Equal (@"Software\X", path);
        GeospatialUtility.GetRootRegistryKeyAndPath (ref root, ref path, @"Software\Y");
        Assert.Equal (Registry.CurrentUser.Name, root.Name);
        Assert.Equal (@"Software\Y", path);
        Assert.Null (GeospatialUtility.GetRegistryKey (@"HKCU\Software\NoSuchVendor" + Guid.NewGuid ().ToString ("N") + @"\Value"));
    }

    [Fact]
    public void ControlBoundsGrowToCoverAnchoredControls ()
    {
        using (Button fixedButton = new Button { Left = 10, Top = 5, Width = 80, Height = 20 })
        using (Button stretched = new Button { Left = 10, Top = 40, Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top | AnchorStyles.Bottom })
        {
            Size size = GeospatialUtility.GetControlBounds (fixedButton, Size.Empty, 30, 50);
            Assert.Equal (new Size (90, 25), size);
            Assert.Equal (new Size (90, 70), GeospatialUtility.GetControlBounds (stretched, size, 30, 50));
        }
    }
}
