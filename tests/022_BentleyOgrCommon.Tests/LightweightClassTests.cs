using System;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Lightweight;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Standards;
using Bentley.OgrCommon;
using Xunit;

public class LightweightClassTests
{
    [Fact]
    public void AGeneratedClassReadsAndWritesValuesThroughItsClrObject ()
    {
        ECClass parcel = new ECClass ("Parcel");
        parcel.Add (new ECProperty ("Owner", Bentley.ECObjects.ECObjects.StringType));
        parcel.Add (new ECProperty ("Lots", Bentley.ECObjects.ECObjects.IntegerType));
        parcel.Add (new ECProperty ("Code", Bentley.ECObjects.ECObjects.LongType));
        parcel.Add (new ECProperty ("Area", Bentley.ECObjects.ECObjects.DoubleType));
        parcel.Add (new ECProperty ("Taxed", Bentley.ECObjects.ECObjects.BooleanType));
        parcel.Add (new ECProperty ("Surveyed", Bentley.ECObjects.ECObjects.DateTimeType));
        parcel.Add (new ECProperty ("Shape", Bentley.ECObjects.ECObjects.GeometryType));
        DGNPersistedGeometry.SetNameOfGeometryProperty (parcel, "Shape");

        GeneratedLightweightClass generated = LightweightClassFactory.ForECClass (parcel).Generate ();
        Assert.NotNull (generated);
        Assert.Equal ("Shape", DGNPersistedGeometry.GetNameOfGeometryProperty (generated));

        LightweightInstance instance = (LightweightInstance)generated.CreateLightweightInstance ();
        Assert.Equal ("Parcel_CLRInstance", instance.InstanceData.GetType ().Name);
        instance["Owner"].StringValue = "Smith";
        instance["Lots"].IntValue = 3;
        instance["Code"].NativeValue = 9876543210L;
        instance["Area"].DoubleValue = 12.5;
        instance["Taxed"].NativeValue = true;
        instance["Surveyed"].NativeValue = new DateTime (2020, 5, 1);

        dynamic data = instance.InstanceData;
        Assert.Equal ("Smith", (string)data.Owner);
        Assert.Equal (3, (int)data.Lots);
        Assert.Equal (9876543210L, (long)data.Code);
        Assert.Equal (12.5, (double)data.Area);
        Assert.True ((bool)data.Taxed);
        Assert.Equal (new DateTime (2020, 5, 1), (DateTime)instance["Surveyed"].NativeValue);
        Assert.True (instance["Shape"].IsNull);
    }

    [Fact]
    public void AClassWithANonPrimitivePropertyGeneratesNothing ()
    {
        ECClass owner = new ECClass ("Owner");
        owner.Add (new ECProperty ("Names", new ECArrayType (Bentley.ECObjects.ECObjects.StringType)));
        Assert.Null (LightweightClassFactory.ForECClass (owner).Generate ());
    }

    [Fact]
    public void CheckEnvIsTrueOnlyForTrueOrOne ()
    {
        foreach (string value in new[] { "true", "1", "TRUE", "yes", "" })
        {
            Environment.SetEnvironmentVariable ("OGR_TEST_FLAG", value);
            Assert.Equal (value == "true" || value == "1", Constants.CheckEnv ("OGR_TEST_FLAG"));
        }
        Environment.SetEnvironmentVariable ("OGR_TEST_FLAG", null);
        Assert.False (Constants.CheckEnv ("OGR_TEST_FLAG"));
    }
}
