using System.IO;
using System.Xml;
using Bentley.MicroStation.XmlObjectModels.CommandTables;
using Xunit;

namespace XmlObjectModels.Tests
{
    public class KeyinTreeSerializerTests
    {
        private const string Table =
            "<KeyinTree xmlns=\"http://www.bentley.com/schemas/1.0/MicroStation/AddIn/KeyinTree.xsd\">" +
            "<RootKeyinTable ID=\"root\"><Keyword SubtableRef=\"sub\" CommandWord=\"tool\"><Options Required=\"true\" /></Keyword></RootKeyinTable>" +
            "<SubKeyinTables><KeyinTable ID=\"sub\"><Keyword CommandWord=\"run\" CommandClass=\"Inherit\"><Options Default=\"true\" /></Keyword></KeyinTable></SubKeyinTables>" +
            "<KeyinHandlers><KeyinHandler Keyin=\"tool run\" Function=\"A.Keyins.Run\" /></KeyinHandlers>" +
            "</KeyinTree>";

        [Fact]
        public void ReadsATableAndWritesItBackWithoutDefaults ()
        {
            KeyinTreeSerializer serializer = new KeyinTreeSerializer ();
            KeyinTree tree = (KeyinTree)serializer.Deserialize (XmlReader.Create (new StringReader (Table)));
            Assert.Equal ("root", tree.RootKeyinTable.ID);
            Assert.Equal ("sub", tree.RootKeyinTable.Keyword[0].SubtableRef);
            Assert.True (tree.RootKeyinTable.Keyword[0].Options.Required);
            Assert.True (tree.SubKeyinTables[0].Keyword[0].Options.Default);
            Assert.Equal ("A.Keyins.Run", tree.KeyinHandlers[0].Function);

            StringWriter written = new StringWriter ();
            serializer.Serialize (written, tree);
            string xml = written.ToString ();
            Assert.Contains ("Required=\"true\"", xml);
            Assert.DoesNotContain ("CommandClass", xml);
            Assert.DoesNotContain ("TryParse", xml);
            KeyinTree again = (KeyinTree)serializer.Deserialize (XmlReader.Create (new StringReader (xml)));
            Assert.Equal ("tool run", again.KeyinHandlers[0].Keyin);
            Assert.Equal ("run", again.SubKeyinTables[0].Keyword[0].CommandWord);
        }
    }
}
