using System.Globalization;
using Bentley.ECObjects;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.UI;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;
using Bentley.MicroStation.WinForms.ECPropertyPane;
using Xunit;

public class PaneDisplayTests
{
    private static IECPropertyValue Value (IECType type, object value, object referenceObject)
    {
        ECClass ecClass = new ECClass ("Element");
        ecClass.Add (new ECProperty ("Value", type));
        IECInstance instance = ecClass.CreateInstance ();
        instance.ReferenceObject = referenceObject;
        instance["Value"].NativeValue = value;
        return instance["Value"];
    }

    [Fact]
    public void WeightShowsNumbersByLevelWithTheLevelsWeightAndByCell ()
    {
        ModelReference model = new ModelReference ("Weights");
        model.FindLevel (LevelID.Default).ElementWeight = 3;
        IECPropertyValue value = Value (ECObjects.IntegerType, -1, new Element (model, Element.ElementType.LINE));
        ECEnumerablePropertyDescriptor descriptor = new ECEnumerablePropertyDescriptor ("Weight", value);
        WeightTypeConverter converter = new WeightTypeConverter ();

        Assert.Equal ("5", converter.ConvertToString (value, descriptor, 0, CultureInfo.InvariantCulture, 5));
        Assert.Equal ("ByLevel (3)", converter.ConvertToString (value, descriptor, 0, CultureInfo.InvariantCulture, (int)Weight.WeightByLevel));
        Assert.Equal ("ByCell", converter.ConvertToString (value, descriptor, 0, CultureInfo.InvariantCulture, (int)Weight.WeightByCell));
        Assert.Equal ((int)Weight.WeightByCell, converter.ConvertFromString (value, descriptor, 0, CultureInfo.InvariantCulture, "ByCell"));
        Assert.Equal (0, converter.ConvertFromString (value, descriptor, 0, CultureInfo.InvariantCulture, "heavy"));
    }

    [Fact]
    public void TransparencyIsClampedToZeroToHundredAndRejectsText ()
    {
        IECPropertyValue value = Value (ECObjects.DoubleType, 10.0, null);
        ECEnumerablePropertyDescriptor descriptor = new ECEnumerablePropertyDescriptor ("Transparency", value);
        TransparencyTypeConverter converter = new TransparencyTypeConverter ();

        Assert.Equal ("43", converter.ConvertToString (value, descriptor, 0, CultureInfo.InvariantCulture, 42.6));
        Assert.Equal (100.0, converter.ConvertFromString (value, descriptor, 0, CultureInfo.InvariantCulture, "250"));
        Assert.Equal (0.0, converter.ConvertFromString (value, descriptor, 0, CultureInfo.InvariantCulture, "-5"));
        Assert.Null (converter.ConvertFromString (value, descriptor, 0, CultureInfo.InvariantCulture, "clear"));
    }

    [Fact]
    public void CalloutMarkerShowsLocalizedOnOff ()
    {
        IECPropertyValue value = Value (ECObjects.BooleanType, true, null);
        CalloutMarkerTypeConverter converter = new CalloutMarkerTypeConverter ();

        Assert.Equal ("On", converter.ConvertToString (value, null, 0, CultureInfo.InvariantCulture, true));
        Assert.Equal ("Off", converter.ConvertToString (value, null, 0, CultureInfo.InvariantCulture, false));
    }
}
