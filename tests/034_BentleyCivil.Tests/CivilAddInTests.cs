using System.Linq;
using System.Reflection;
using Bentley.Internal.MicroStation;
using Bentley.Properties;
using Xunit;

namespace Civil.Tests
{
    public class CivilAddInTests
    {
        [Fact]
        public void LoadsRegistersItsFilterAndLocalizesStrings ()
        {
            Assembly assembly = typeof (Bentley.Civil.AddIn).Assembly;
            HostSession.LoadAddIn (assembly.Location);
            Assert.Contains (PropertyManager.Instance.PropertyFilters, f => f.GetType ().Name == "PropertyEnabler");

            MethodInfo localize = typeof (Bentley.Civil.AddIn).GetMethod ("GetLocalizedString", BindingFlags.Static | BindingFlags.NonPublic);
            Assert.Equal ("CIVILEH", localize.Invoke (null, new object[] { "CIVILEH" }));
            Assert.Equal ("XX-Title-XX", localize.Invoke (null, new object[] { "Title" }));
        }
    }
}
