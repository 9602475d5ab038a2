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

public class PaneDisplayHostValuesTests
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
    public void ColorLevelAndLineStyleShowTheModelsNamesAndParseThemBack ()
    {
        ModelReference model = new ModelReference ("Symbology");
        Level walls = model.AddLevel ("Walls", (LevelID)7);
        walls.ElementColor = new ElementColor (3);
        walls.ElementLineStyle = (LineStyleID)2;
        model.LineStyleNames.Add ("Dashed");
        Element element = new Element (model, Element.ElementType.LINE);
        element.LevelID = (LevelID)7;

        IECPropertyValue color = Value (new ECPrimitiveType ("ElementColor", typeof (ElementColor)), new ElementColor (ColorSource.Level), element);
        ECEnumerablePropertyDescriptor colorDescriptor = new ECEnumerablePropertyDescriptor ("Color", color);
        ColorTypeConverter colorConverter = new ColorTypeConverter ();
        Assert.Equal ("ByLevel (3)", colorConverter.ConvertToString (color, colorDescriptor, 0, CultureInfo.InvariantCulture, color.NativeValue));
        Assert.Equal ("12", colorConverter.ConvertFromString (color, colorDescriptor, 0, CultureInfo.InvariantCulture, "12").ToString ());
        Assert.Equal (ColorSource.Level, ((ElementColor)color.NativeValue).Source);

        IECPropertyValue level = Value (ECObjects.IntegerType, 7, element);
        LevelTypeConverter levelConverter = new LevelTypeConverter ();
        Assert.Equal ("Walls", levelConverter.ConvertToString (level, null, 0, CultureInfo.InvariantCulture, 7));
        Assert.Equal ((int)LevelID.Default, levelConverter.ConvertFromString (level, null, 0, CultureInfo.InvariantCulture, "Default"));
        Assert.Null (levelConverter.ConvertFromString (level, null, 0, CultureInfo.InvariantCulture, "walls"));

        IECPropertyValue style = Value (ECObjects.IntegerType, (int)LineStyleID.StyleByLevel, element);
        ECEnumerablePropertyDescriptor styleDescriptor = new ECEnumerablePropertyDescriptor ("LineStyle", style);
        LineStyleTypeConverter styleConverter = new LineStyleTypeConverter ();
        Assert.Equal ("ByLevel (2)", styleConverter.ConvertToString (style, styleDescriptor, 0, CultureInfo.InvariantCulture, (int)LineStyleID.StyleByLevel));
        Assert.Equal ("Dashed", styleConverter.ConvertToString (style, styleDescriptor, 0, CultureInfo.InvariantCulture, LineStyle.FirstNamedStyle));
        Assert.Equal (LineStyle.FirstNamedStyle, styleConverter.ConvertFromString (style, styleDescriptor, 0, CultureInfo.InvariantCulture, "Dashed"));
    }

    [Fact]
    public void DisplayPriorityLimitsNumbersDisplayStyleAndStringArraysOnlyShowText ()
    {
        IECPropertyValue priority = Value (ECObjects.IntegerType, 0, null);
        DisplayPriorityTypeConverter priorityConverter = new DisplayPriorityTypeConverter ();
        Assert.Equal ("1500", priorityConverter.ConvertToString (priority, null, 0, CultureInfo.InvariantCulture, 1500));
        Assert.Equal (-500, priorityConverter.ConvertFromString (priority, null, 0, CultureInfo.InvariantCulture, "-9000000"));
        Assert.Equal (500, priorityConverter.ConvertFromString (priority, null, 0, CultureInfo.InvariantCulture, "9000000"));
        Assert.Null (priorityConverter.ConvertFromString (priority, null, 0, CultureInfo.InvariantCulture, "2.5"));

        IECPropertyValue displayStyle = Value (ECObjects.StringType, "Wireframe", null);
        DisplayStyleTypeConverter styleConverter = new DisplayStyleTypeConverter ();
        Assert.Equal ("Wireframe", styleConverter.ConvertToString (displayStyle, null, 0, CultureInfo.InvariantCulture, "Wireframe"));
        Assert.Null (styleConverter.ConvertToString (displayStyle, null, 0, CultureInfo.InvariantCulture, 4));
        Assert.False (styleConverter.CanConvertFromString (displayStyle, null, 0));

        IECPropertyValue separator = Value (ECObjects.StringType, "Hyphen", null);
        SeparatorConverter arrayConverter = new SeparatorConverter ();
        Assert.Equal ("-", arrayConverter.ConvertToString (separator, null, 0, CultureInfo.InvariantCulture, null));
        separator.StringValue = "Tab";
        Assert.Equal ("Tab", arrayConverter.ConvertToString (separator, null, 0, CultureInfo.InvariantCulture, null));
        Assert.False (arrayConverter.CanConvertFromString (separator, null, 0));
    }

    private class SeparatorConverter : BaseStringArrayTypeConverter
    {
        protected override System.Collections.Generic.List<StandardStringPairMember> GetStandardValueMemberArray ()
        {
            return new System.Collections.Generic.List<StandardStringPairMember> { new StandardStringPairMember ("-", "Hyphen"), new StandardStringPairMember (".", "Period") };
        }
    }
}
