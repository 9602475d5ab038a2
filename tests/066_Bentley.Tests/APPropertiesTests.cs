using System.Linq;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;
using Bentley.Properties;
using Bentley.Properties.APProperties;
using Xunit;

namespace APProperties.Tests
{
    public class APPropertiesTests
    {
        private static IElementPropertyEnabler LoadEnabler ()
        {
            IElementPropertyEnabler enabler = PropertyManager.Instance.ElementPropertyEnablers.OfType<IElementPropertyEnabler> ().FirstOrDefault (e => e.Name == "APPropertyEnabler");
            if (null == enabler)
            {
                HostSession.LoadAddIn (typeof (DoubleTypeConverter).Assembly.Location);
                enabler = PropertyManager.Instance.ElementPropertyEnablers.OfType<IElementPropertyEnabler> ().First (e => e.Name == "APPropertyEnabler");
            }
            return enabler;
        }

        [Fact]
        public void LoadedEnablerGivesTheLocatorOfAnElement ()
        {
            IElementPropertyEnabler enabler = LoadEnabler ();
            Element element = new Element (ModelReference.Active, Element.ElementType.LINE);

            IECInstance locator = enabler.GetInstance ("Locator", element);
            Assert.NotNull (locator);
            Assert.Equal ("Wcs", locator["BaseCS"].StringValue);
            Assert.Equal (new Bentley.Geometry.DPoint3d (0, 0, 0), locator["Translation"].NativeValue);
            Assert.Equal (new Bentley.Geometry.DPoint3d (0, 0, 0), locator["Angle"].NativeValue);
            Assert.Equal (new Bentley.Geometry.DPoint3d (1, 1, 1), locator["Scale"].NativeValue);
            Assert.Null (enabler.GetInstance ("Feature", element));
        }

        private static IECPropertyValue NumberValue ()
        {
            ECClass ecClass = new ECClass ("Value");
            ecClass.Add (new ECProperty ("Number", Bentley.ECObjects.ECObjects.DoubleType));
            return ecClass.CreateInstance ()["Number"];
        }

        [Fact]
        public void ConvertersReadNumbersExpressionsAndKeepBadText ()
        {
            IECPropertyValue value = NumberValue ();
            Assert.Equal (6.0, new DoubleTypeConverter ().ConvertFromString (value, null, -1, null, "2*3"));
            Assert.Equal (1.5, new DoubleTypeConverter ().ConvertFromString (value, null, -1, null, "1.5"));
            Assert.Equal ("1.50000", new DoubleTypeConverter ().ConvertToString (value, null, -1, System.Globalization.CultureInfo.InvariantCulture, 1.5).Replace (',', '.'));
            Assert.Equal (12, new IntegerTypeConverter ().ConvertFromString (value, null, -1, null, "3*4"));
            Assert.Equal ("abc", new IntegerTypeConverter ().ConvertFromString (value, null, -1, null, "abc"));
            Assert.Null (new DoubleTypeConverter ().ConvertFromString (value, null, -1, null, ""));
        }

        [Fact]
        public void DistancesShowInTheModelsWorkingUnits ()
        {
            IECPropertyValue value = NumberValue ();
            string text = new DistanceTypeConverter ().ConvertToString (value, null, -1, null, 2500.0);
            Assert.Equal (ModelReference.Active.FormatCoordinate (2500.0, false), text);
            Assert.Equal (string.Empty, new DistanceTypeConverter ().ConvertToString (value, null, -1, null, 3));
        }
    }
}
