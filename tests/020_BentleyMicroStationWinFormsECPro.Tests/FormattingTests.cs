using System;
using System.IO;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.Geometry;
using Bentley.Internal.MicroStation;
using Bentley.MicroStation.WinForms.ECPropertyPane;
using Xunit;

public class FormattingTests
{
    [Fact]
    public void ControllerClassesAreSharedAndInstancesCarryTheDefaults ()
    {
        Assert.Same (AngleFormatProvider.GetFormatControllerClass (), AngleFormatProvider.GetFormatControllerClass ());
        Assert.NotSame (DistanceFormatProvider.GetFormatControllerClass (), FileNameFormatProvider.GetFormatControllerClass ());

        IECInstance angle = AngleFormatProvider.CreateFormatControllerInstance ();
        Assert.Equal ("Default angle style", angle["Description"].StringValue);
        Assert.Equal (-1, angle["Precision"].IntValue);
        IECInstance distance = DistanceFormatProvider.CreateFormatControllerInstance ();
        Assert.Equal (1, distance["UseWorkingUnits"].IntValue);
        Assert.Equal ("Use Active Settings", distance.ClassDefinition["UseWorkingUnits"].DisplayLabel);
        IECInstance fileName = FileNameFormatProvider.CreateFormatControllerInstance ();
        Assert.Equal (0, fileName["Path"].IntValue);
        Assert.Equal (1, fileName["Extension"].IntValue);
    }

    [Fact]
    public void ControllerInstancesShapeTheText ()
    {
        IECInstance fileName = FileNameFormatProvider.CreateFormatControllerInstance ();
        fileName["Case"].IntValue = 3; // the "First Capital" choice
        Assert.Equal ("Site plan.dgn", FileNameFormatProvider.GetFormattedString (Path.Combine ("work", "site plan.dgn"), fileName));
        fileName["Extension"].IntValue = 0;
        fileName["Case"].IntValue = 1; // the "Upper" choice
        Assert.Equal ("SITE PLAN", FileNameFormatProvider.GetFormattedString (Path.Combine ("work", "site plan.dgn"), fileName));

        HostSession.DefineConfigurationVariable ("MS_DATETIMEFORMATS", Path.Combine (Path.GetDirectoryName (typeof (DateTimeFormatProvider).Assembly.Location), "DateTimeFormats.xml"));
        IECInstance dateTime = DateTimeFormatProvider.CreateFormatControllerInstance ();
        DateTime when = new DateTime (2006, 3, 4, 5, 6, 7);
        Assert.Equal (when.ToString ("G"), DateTimeFormatProvider.GetFormattedString (when, dateTime));
        dateTime["DateTimeFormat"].IntValue = 5;
        Assert.Equal ("2006-03-04 05:06", DateTimeFormatProvider.GetFormattedString (when, dateTime));

        IECInstance angle = AngleFormatProvider.CreateFormatControllerInstance ();
        Assert.Equal ("45.0000", CoordinateFormatter.AngleToString (Math.PI / 4, angle, ModelReference.Active));
        angle["Format"].IntValue = 1;
        angle["Precision"].IntValue = 1;
        angle["DecimalSeparator"].IntValue = ',';
        Assert.Equal ("45^30'0,0\"", CoordinateFormatter.AngleToString (45.5 * Math.PI / 180, angle, ModelReference.Active));
    }

    [Fact]
    public void CoordinatesGoFromUorsToTextRelativeToTheGlobalOriginAndBack ()
    {
        ModelReference model = new ModelReference ("Coordinates");
        model.GlobalOrigin = new DPoint3d (4000.0, 0.0, 0.0);
        string text = CoordinateFormatter.CoordinateToString (10000.0, model, 0, true);
        Assert.Equal ((6.0).ToString ("0.0000"), text);
        Assert.Equal (10000.0, CoordinateFormatter.CoordinateFromString (text, model, 0, true));
        Assert.Equal ((10.0).ToString ("0.0000"), CoordinateFormatter.CoordinateToString (10000.0, model, -1, false));
    }
}
