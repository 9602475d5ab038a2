using System.Globalization;
using System.Threading;
using Bentley.Civil.BCSystem.Base;
using Xunit;

namespace Civil.Base.Tests
{
    public class StationFormatTests
    {
        [Fact]
        public void StationsFormatAndParseBack ()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                string text;
                BCFormat.FormatByNameStation (out text, 1234.56, "", 2);
                Assert.Equal ("12+34.56", text);
                BCFormat.FormatByNameStation (out text, 5.5, " AB ", 1);
                Assert.Equal ("AB 0+05.5", text);

                double station;
                string name;
                BCFormat.ParseByNameStation (out station, out name, "12+34.56");
                Assert.Equal (1234.56, station, 9);
                Assert.Equal ("", name);
                BCFormat.ParseByNameStation (out station, out name, "AB12+34.5");
                Assert.Equal (1234.5, station, 9);
                Assert.Equal ("AB", name);
                BCFormat.ParseByNameStation (out station, out name, "EQ 1+00");
                Assert.Equal (100.0, station);
                Assert.Equal ("EQ", name);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
