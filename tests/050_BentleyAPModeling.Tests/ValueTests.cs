using Bentley.APModeling.Info;
using Bentley.ECObjects.Instance;
using Xunit;

public class ValueTests
{
    [Fact]
    public void LightweightTypesKeepTheTextAndParseTheValue ()
    {
        DoubleEx number = null;
        LightweightDoubleExType doubleType = new LightweightDoubleExType ((i, p, a, v) => number, (i, p, a, v, x) => number = x);
        doubleType.SetStringValue (null, null, -1, null, " 2*3 ");
        Assert.Equal (6.0, doubleType.GetDoubleValue (null, null, -1, null));
        Assert.Equal ("6", doubleType.GetStringValue (null, null, -1, null));
        doubleType.SetStringValue (null, null, -1, null, "1.5");
        Assert.Equal ("1.5", number.StringValue);
        Assert.Equal (1, doubleType.GetIntValue (null, null, -1, null));

        Int32Ex count = null;
        LightweightInt32ExType intType = new LightweightInt32ExType ((i, p, a, v) => count, (i, p, a, v, x) => count = x);
        intType.SetStringValue (null, null, -1, null, "5/2");
        Assert.Equal (2, intType.GetIntValue (null, null, -1, null));
        intType.SetDoubleValue (null, null, -1, null, 3.7);
        Assert.Equal ("3", intType.GetStringValue (null, null, -1, null));

        BaseCS cs = null;
        LightweightBaseCSType csType = new LightweightBaseCSType ((i, p, a, v) => cs, (i, p, a, v, x) => cs = x);
        Assert.Equal (string.Empty, csType.GetStringValue (null, null, -1, null));
        csType.SetNativeValue (null, null, -1, null, new BaseCS (BaseCS.CSType.Acs, "Acs1", null));
        Assert.Equal ("Acs1", csType.GetStringValue (null, null, -1, null));
        Assert.Equal (new BaseCS (BaseCS.CSType.Acs, "Acs1", null), cs);
        Assert.NotEqual (new BaseCS (BaseCS.CSType.Wcs, "Acs1", null), cs);
    }

    [Fact]
    public void EqualValuesAreOneKeyInAHashSet ()
    {
        Assert.Single (new System.Collections.Generic.HashSet<DoubleEx> { new DoubleEx ("1.5"), new DoubleEx ("1.5") });
        Assert.Single (new System.Collections.Generic.HashSet<Int32Ex> { new Int32Ex ("5/2"), new Int32Ex ("5/2") });
        Assert.Single (new System.Collections.Generic.HashSet<BaseCS> { new BaseCS (BaseCS.CSType.Acs, "Acs1", null), new BaseCS (BaseCS.CSType.Acs, "Acs1", null) });
    }

    [Fact]
    public void BadTextIsKeptWithValueZeroAndWrongInputIsRefused ()
    {
        DoubleEx bad = new DoubleEx (" 2* ");
        Assert.Equal (0.0, bad.NativeValue);
        Assert.Equal ("2*", bad.ToString ());
        Int32Ex badInt = new Int32Ex ("abc");
        Assert.Equal (0, badInt.NativeValue);
        Assert.True (badInt.Equals ("abc"));

        LightweightDoubleExType readOnly = new LightweightDoubleExType ((i, p, a, v) => null, null);
        Assert.Throws<ECObjectsException.ReadOnly> (() => readOnly.SetStringValue (null, null, -1, null, "1"));
        Assert.Equal ("0", readOnly.GetXmlStringValue (null, null, -1, null));
        LightweightBaseCSType csType = new LightweightBaseCSType ((i, p, a, v) => null, (i, p, a, v, x) => { });
        Assert.Throws<ECObjectsException.CantConvert> (() => csType.SetStringValue (null, null, -1, null, "Wcs"));
        Assert.Throws<ECObjectsException.CantConvert> (() => csType.SetNativeValue (null, null, -1, null, "Wcs"));
    }
}
