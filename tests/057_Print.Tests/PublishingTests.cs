using System;
using System.IO;
using System.Reflection;
using System.Xml;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.Internal.MicroStation;
using Xunit;

namespace Bentley.MicroStation.Print.Tests
{
    public class PublishingTests
    {
        // Property publishing as the plot engine asks for it in a print (GetEcDataAll on its publishing service): the
        // EC data of the active model's repository is written to the results file, one Instance element each with
        // its sorted "ATTR=" property string.
        [Fact]
        public unsafe void EcDataOfTheDesignIsWrittenToTheResultsFile()
        {
            ECSchema schema = new ECSchema("Sheets", 1, 0, "s");
            ECClass sheet = new ECClass("Sheet");
            sheet.Schema = schema;
            schema.AddClass(sheet);
            sheet.Add(new ECProperty("Title", Bentley.ECObjects.ECObjects.StringType));
            sheet.Add(new ECProperty("Number", Bentley.ECObjects.ECObjects.StringType));
            ModelReference model = ModelReference.Active = new ModelReference("Publishing");
            IECInstance instance = sheet.CreateInstance();
            instance.InstanceId = "S1";
            instance["Title"].StringValue = "Ground floor";
            instance["Number"].StringValue = "A-101";
            model.ECInstances.Add(instance);

            string results = Path.Combine(Path.GetTempPath(), "proppub" + Guid.NewGuid().ToString("N") + ".xml");
            MethodInfo getEcDataAll = typeof(PrintStyleManager).Assembly.GetType("Module1").GetMethod("GetEcDataAllImpl", BindingFlags.Static | BindingFlags.NonPublic);
            delegate*<void*, char*, int> engineCall = (delegate*<void*, char*, int>) getEcDataAll.MethodHandle.GetFunctionPointer();
            fixed (char* file = results)
                Assert.Equal(0, engineCall(null, file));

            XmlDocument document = new XmlDocument();
            document.Load(results);
            XmlElement written = (XmlElement) Assert.Single(document.GetElementsByTagName("Instance"));
            Assert.Equal("Sheet", written.GetAttribute("name"));
            Assert.Equal("S1", written.GetAttribute("id"));
            Assert.Equal("ATTR=Number=A-101\rTitle=Ground floor", written["Attributes"].InnerText);
        }
    }
}
