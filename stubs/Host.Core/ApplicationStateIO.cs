// Stand-in for the host program: an application's state instance kept between sessions, as EC instance XML in
// the file <name>.xml of the host's current folder (the host keeps it with the user's preferences).
using System.IO;
using System.Xml;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.XML;

namespace Bentley.Internal.MicroStation
{
    public static class ApplicationStateIO
    {
        private static string FileOf (string name)
        {
            return Path.Combine (Directory.GetCurrentDirectory (), name + ".xml");
        }

        /// <summary>The state saved under that name, read with the schema; null when none is saved or it is not the schema's.</summary>
        public static IECInstance ReadFromXMLStream (string name, IECSchema schema)
        {
            string file = FileOf (name);
            if (!File.Exists (file))
                return null;
            XmlDocument document = new XmlDocument ();
            try
            {
                document.Load (file);
            }
            catch (XmlException)
            {
                return null;
            }
            return new ECInstanceXmlReader (schema).Deserialize (document.DocumentElement);
        }

        /// <summary>Saves the instance under that name, replacing what was saved.</summary>
        public static void WriteToXMLStream (string name, IECInstance instance)
        {
            using (XmlWriter writer = XmlWriter.Create (FileOf (name), new XmlWriterSettings { Indent = true }))
                new ECInstanceXmlStringWriter ().Serialize (writer, instance);
        }
    }
}
