using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using Bentley.EC.Persistence;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;
using Bentley.Internal.MicroStation;
using Bentley.topoGRAPH.Core;
using CoreElementTests;
using TortaTix.Point;
using Xunit;

namespace CoreECTests
{
    public class ECTests
    {
        private static int Line (TGModel model)
        {
            return new TGElementFactory ().CreateLine (model, new CPPoint3D (0, 0, 0), new CPPoint3D (1, 0, 0), Guid.NewGuid ());
        }

        [Fact]
        public void PropertiesSetInPairsAreKeptOnTheElementOnceTheSchemaIsImported ()
        {
            TGModel model = SurveyModel.New ("Lots");
            Assert.True (model.InitECConnection ());
            model.CloseECConnection ();
            Assert.True (model.InitECConnection ());
            IList<string> errors;
            Assert.Single (Bentley.ECXAttributes.ECXAttributes.DiscoverStoredSchemas (model.GetModelReference ().Handle, 0, 0, out errors), s => s.FullName == "topoGRAPH.01.00");

            int id = Line (model);
            IECInstance lot = TGECHelper.CreateECInstance (model.ECConnection, model.ECSchema, TGECHelper.ECLOT_CLASS, model, (uint)id);
            TGECHelper.SetECProperties (lot, model.ECConnection, new KeyValuePair<string, string> ("Name", "L-12"), new KeyValuePair<string, string> ("Area", "250.5"));

            IECInstance stored = TGECHelper.GetFirstInstanceOfClassOnElement (model, (ulong)id, TGECHelper.ECLOT_CLASS);
            Assert.Equal ("L-12", stored["Name"].StringValue);
            Assert.Equal ("250.5", stored["Area"].StringValue);
        }

        [Fact]
        public void ATableOfPropertiesMustHaveTwoColumnsAndAnInstanceAClassOfTheSchemaAndAConnection ()
        {
            TGModel model = SurveyModel.New ("Table");
            Assert.True (model.InitECConnection ());
            IECInstance sheet = TGECHelper.CreateECInstance (model.ECConnection, model.ECSchema, TGECHelper.ECSHEET_CLASS, model, (uint)Line (model));
            ChangeSet changeSet = new ChangeSet ();

            Assert.Throws<ArgumentException> (() => TGECHelper.SetECProperties (sheet, model.ECConnection, new string[1, 3] { { "Style", "A", "B" } }, changeSet));
            Assert.Equal (0, changeSet.Count);
            TGECHelper.SetECProperties (sheet, model.ECConnection, new string[,] { { "Style", "Folha A1" }, { "ShowMesh", "True" } }, changeSet);
            Assert.Equal (1, changeSet.Count);
            Assert.Equal ("Folha A1", sheet["Style"].StringValue);
            Assert.Equal ("True", sheet["ShowMesh"].StringValue);

            Assert.Throws<ECObjectsException> (() => TGECHelper.CreateECInstance (model.ECConnection, model.ECSchema, "Road", model, 1u));
            Assert.Null (TGECHelper.CreateECInstance (null, model.ECSchema, TGECHelper.ECPOINT_CLASS, model, 1u));
        }

        [Fact]
        public void ColoursConvertAsRedGreenBlueAndRampTypesOnlyFromTheListedTypes ()
        {
            TGModel model = SurveyModel.New ("Converters");
            Assert.True (model.InitECConnection ());
            IECPropertyValue color = model.ECSchema[TGECHelper.ECPOINT_CLASS].CreateInstance ()[TGECHelper.ECPOINT_PROP_SYMBOLCOLOR];
            IECPropertyValue type = model.ECSchema[TGECHelper.ECRAMP_CLASS].CreateInstance ()[TGECHelper.ECRAMP_PROP_TYPE];
            ECCustomFormatTypeConverter colors = Converter (color), ramps = Converter (type);
            color.IntValue = Color.FromArgb (1, 2, 3).ToArgb ();

            Assert.Equal (Color.FromArgb (10, 20, 30).ToArgb (), colors.ConvertFromString (color, null, 0, CultureInfo.InvariantCulture, "[10, 20, 30]"));
            Assert.Equal (color.IntValue, colors.ConvertFromString (color, null, 0, CultureInfo.InvariantCulture, "[10,20,30]"));
            Assert.Equal ("[1, 2, 3]", colors.ConvertToString (color, null, 0, CultureInfo.InvariantCulture, null));

            Assert.Throws<ECObjectsException.Validation> (() => ramps.ConvertFromString (type, null, 0, CultureInfo.InvariantCulture, "Pé"));
            Assert.Equal (new[] { "Pé", "Crista" }, ramps.GetStandardValues (null).Cast<string> ());
            Assert.Equal ("Pé", ramps.ConvertFromString (type, null, 0, CultureInfo.InvariantCulture, "Pé"));
            Assert.Throws<ECObjectsException.Validation> (() => ramps.ConvertFromString (type, null, 0, CultureInfo.InvariantCulture, "crista"));
        }

        [Fact]
        public void AColourComponentAbove255KeepsTheStoredColour ()
        {
            TGModel model = SurveyModel.New ("Colour range");
            Assert.True (model.InitECConnection ());
            IECPropertyValue color = model.ECSchema[TGECHelper.ECPOINT_CLASS].CreateInstance ()[TGECHelper.ECPOINT_PROP_SYMBOLCOLOR];
            color.IntValue = Color.FromArgb (1, 2, 3).ToArgb ();

            Assert.Equal (color.IntValue, Converter (color).ConvertFromString (color, null, 0, CultureInfo.InvariantCulture, "[300, 0, 0]"));
        }

        /// <summary>A design model whose schema version has no schema file beside the core.</summary>
        private class UnshippedSchemaModel : TGDesignModel
        {
            public UnshippedSchemaModel (string name) : base (name)
            {
                ECSchemaName = "topoGRAPH.09.00";
            }
        }

        [Fact]
        public unsafe void AConnectionWhoseSchemaCannotBeAppliedIsNotKeptAsReady ()
        {
            ModelReference host = new ModelReference ("No schema") { Is3D = true };
            TGModel model = new UnshippedSchemaModel ("No schema");
            model.CacheModelRef ((Bentley.Ustn.DgnModelRef*)host.DgnModelRefPtr);

            Assert.Throws<System.IO.FileNotFoundException> (() => model.InitECConnection ());
            Assert.Null (model.ECConnection);
            Assert.Throws<System.IO.FileNotFoundException> (() => model.InitECConnection ());
        }

        private static ECCustomFormatTypeConverter Converter (IECPropertyValue value)
        {
            return (ECCustomFormatTypeConverter)Activator.CreateInstance (ECPropertyPane.GetTypeConverter (value.Property), true);
        }
    }
}
