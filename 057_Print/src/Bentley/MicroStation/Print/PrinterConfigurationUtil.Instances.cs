using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.XML;

namespace Bentley.MicroStation.Print
    {
    // The printer configuration as an EC instance of the PrinterConfiguration schema that ships with this part:
    // read from and written to .pltcfg files, checked and edited by the configuration editor.
    public sealed partial class PrinterConfigurationUtil
        {
        private const string SchemaResourceName = "PrinterConfiguration.01.03.ecschema.xml";
        private static IECSchema s_schema;

        private static string SchemaXml
            {
            get
                {
                using (Stream stream = typeof (PrinterConfigurationUtil).Assembly.GetManifestResourceStream (SchemaResourceName))
                using (StreamReader reader = new StreamReader (stream))
                    return reader.ReadToEnd ();
                }
            }

        private static IECSchema Schema
            {
            get
                {
                if (null == s_schema)
                    s_schema = new ECSchemaXmlStringReader (SchemaXml).Deserialize ();
                return s_schema;
                }
            }

        /// <summary>A new configuration of the current version for the driver; null for a driver it cannot hold.</summary>
        public static IECInstance CreateNewInstanceForDriver (PrinterDriver driver, bool setDefaults)
            {
            if (PrinterDriver.Unknown == driver)
                return null;

            IECInstance instance = Schema["PrinterConfiguration"].CreateInstance ();
            instance["VersionMajor"].IntValue = 1;
            instance["VersionMinor"].IntValue = 3;
            instance["Driver"].StringValue = driver.ToString ();
            if (setDefaults)
                instance["Comments"].StringValue = GetDriverCommentsFromEnum (driver);
            return instance;
            }

        /// <summary>The full path of a .pltcfg: as given when it exists, else found along MS_PLTCFG_PATH; null when not found.</summary>
        public static string FindPrnCfgFileHfs (string fileLfs)
            {
            if (String.IsNullOrEmpty (fileLfs))
                return null;
            if (File.Exists (fileLfs))
                return Path.GetFullPath (fileLfs);

            string searchPath = PrintFoundation.ExpandCfgVarNoFmt ("$(MS_PLTCFG_PATH)");
            foreach (string folder in searchPath.Split (new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                string candidate = Path.Combine (folder, Path.GetFileName (fileLfs));
                if (File.Exists (candidate))
                    return candidate;
                }
            return null;
            }

        /// <summary>The configuration a .pltcfg file holds; null with the reason in errMsg when it cannot be read.</summary>
        public static IECInstance ReadInstanceFromFile (string fileLfs, bool findFile, out string errMsg)
            {
            errMsg = String.Empty;
            string fileHfs = findFile ? FindPrnCfgFileHfs (fileLfs) : fileLfs;
            if (null == fileHfs || !File.Exists (fileHfs))
                {
                errMsg = PrintFoundation.FormatMessage ("FileNotFound", fileLfs);
                return null;
                }
            try
                {
                IECInstance instance = new ECInstanceXmlStringReader (Schema, File.ReadAllText (fileHfs)).Deserialize ();
                if (null == instance || instance.ClassDefinition.Name != "PrinterConfiguration")
                    errMsg = PrintFoundation.FormatMessage ("PrnCfgReadError", fileHfs, String.Empty);
                return String.IsNullOrEmpty (errMsg) ? instance : null;
                }
            catch (Exception exception)
                {
                errMsg = PrintFoundation.FormatMessage ("PrnCfgReadError", fileHfs, exception.Message);
                return null;
                }
            }

        /// <summary>0: no or a bad version; 1: the current one or older; 2: newer than this version can write.</summary>
        public static int CheckInstanceVersion (IECInstance instance)
            {
            IECPropertyValue major = instance.GetPropertyValue ("VersionMajor");
            IECPropertyValue minor = instance.GetPropertyValue ("VersionMinor");
            if (null == major || major.IsNull || major.IntValue < 1)
                return 0;
            int minorVersion = (null == minor || minor.IsNull) ? 0 : minor.IntValue;
            if (major.IntValue > 1 || (major.IntValue == 1 && minorVersion > 3))
                return 2;
            return 1;
            }

        /// <summary>A configuration is valid with a known driver and a version this part can read.</summary>
        public static bool ValidateInstance (IECInstance instance, out string errMsg)
            {
            errMsg = String.Empty;
            if (null == instance)
                errMsg = PrintFoundation.GetLocalizedString ("SchemaReadError");
            else if (PrinterDriver.Unknown == GetDriverFromInstance (instance))
                errMsg = GetDriverLongNameFromEnum (PrinterDriver.Unknown);
            else if (0 == CheckInstanceVersion (instance))
                errMsg = PrintFoundation.GetLocalizedString ("UnsupportedNewFileFormat");
            return String.IsNullOrEmpty (errMsg);
            }

        /// <summary>Writes the configuration as XML, stamped with the current version when asked.</summary>
        public static bool WriteInstanceToPrnCfgFile (IECInstance instance, string fileHfs, bool updateVersion)
            {
            if (null == instance || String.IsNullOrEmpty (fileHfs))
                return false;
            if (updateVersion)
                {
                instance["VersionMajor"].IntValue = 1;
                instance["VersionMinor"].IntValue = 3;
                }
            try
                {
                File.WriteAllText (fileHfs, new ECInstanceXmlStringWriter ().Serialize (instance));
                return true;
                }
            catch (IOException)
                {
                return false;
                }
            catch (UnauthorizedAccessException)
                {
                return false;
                }
            }

        public static bool WriteSchemaFile (string fileHfs)
            {
            try
                {
                File.WriteAllText (fileHfs, SchemaXml);
                return true;
                }
            catch (IOException)
                {
                return false;
                }
            }

        /// <summary>Colors are written "R,G,B" (or "A,R,G,B"); anything else reads as black.</summary>
        public static Color GetColorFromString (string colorString)
            {
            string[] parts = (colorString ?? String.Empty).Split (',');
            int[] values = new int[parts.Length];
            for (int i = 0; i < parts.Length; i++)
                if (!Int32.TryParse (parts[i].Trim (), NumberStyles.Integer, CultureInfo.InvariantCulture, out values[i]) || values[i] < 0 || values[i] > 255)
                    return Color.Black;
            if (3 == values.Length)
                return Color.FromArgb (values[0], values[1], values[2]);
            if (4 == values.Length)
                return Color.FromArgb (values[0], values[1], values[2], values[3]);
            return Color.Black;
            }

        public static string GetStringFromColor (Color color)
            {
            return 255 == color.A ? String.Format (CultureInfo.InvariantCulture, "{0},{1},{2}", color.R, color.G, color.B)
                                  : String.Format (CultureInfo.InvariantCulture, "{0},{1},{2},{3}", color.A, color.R, color.G, color.B);
            }

        /// <summary>
        /// Reads up to maxValues numbers separated by the separator into values; returns how many were read, 0 when
        /// one is not a number (or, with positiveOnly, not above zero).
        /// </summary>
        public static int GetDoubleArrayFromString (string text, int maxValues, string separator, bool positiveOnly, double[] values)
            {
            string[] parts = (text ?? String.Empty).Split (new string[] { separator }, StringSplitOptions.RemoveEmptyEntries);
            int count = 0;
            foreach (string part in parts)
                {
                if (count >= maxValues || count >= values.Length)
                    break;
                double value;
                if (!Double.TryParse (part, NumberStyles.Float, CultureInfo.InvariantCulture, out value) || (positiveOnly && value <= 0))
                    return 0;
                values[count++] = value;
                }
            return count;
            }

        public static void ResortFormsArray (IECInstance instance, int[] indexArray, int count)
            {
            ResortArray (instance, "Forms", indexArray, count);
            }

        public static void ResortFontMapsArray (IECInstance instance, int[] indexArray, int count)
            {
            ResortArray (instance, "FontMaps", indexArray, count);
            }

        public static void ResortProgramsArray (IECInstance instance, int[] indexArray, int count)
            {
            ResortArray (instance, "Programs", indexArray, count);
            }

        /// <summary>Member i of the array becomes the member indexArray[i] was (the list view's new order).</summary>
        private static void ResortArray (IECInstance instance, string arrayName, int[] indexArray, int count)
            {
            IECArrayValue array = instance[arrayName] as IECArrayValue;
            if (null == array || count <= 0)
                return;
            List<Dictionary<string, object>> members = new List<Dictionary<string, object>> ();
            for (int i = 0; i < count; i++)
                members.Add (ReadMember (array[indexArray[i]]));
            for (int i = 0; i < count; i++)
                WriteMember (array[i], members[i]);
            }

        private static Dictionary<string, object> ReadMember (IECPropertyValue member)
            {
            Dictionary<string, object> values = new Dictionary<string, object> ();
            foreach (IECPropertyValue value in (IEnumerable<IECPropertyValue>) member)
                values[value.Property.Name] = value.IsNull ? null : value.NativeValue;
            return values;
            }

        private static void WriteMember (IECPropertyValue member, Dictionary<string, object> values)
            {
            foreach (IECPropertyValue value in (IEnumerable<IECPropertyValue>) member)
                {
                object v;
                if (values.TryGetValue (value.Property.Name, out v))
                    {
                    if (null == v)
                        value.SetToNull ();
                    else
                        value.NativeValue = v;
                    }
                }
            }
        }
    }
