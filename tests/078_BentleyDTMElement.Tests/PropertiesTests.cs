using System;
using System.Linq;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;
using Bentley.Properties;
using Bentley.DTM.Element;
using Xunit;

namespace TerrainElementTests
{
    /// <summary>The Properties of a terrain element, through the enabler the host created when it loaded 078.</summary>
    public class PropertiesTests
    {
        public PropertiesTests ()
        {
            Terrain.LoadAsHost ();
        }

        private static ECInstanceList PropertiesOf (Element element)
        {
            return PropertyManager.Instance.GetElementProperties (element, ECPropertyPane.PropertyCategory.All, false);
        }

        [Fact]
        public void PropertiesShowTheDisplaySwitchesAndSetThemOnTheElement ()
        {
            Element element = Terrain.Create (new ModelReference ("props"), Terrain.Sample (true));
            ECInstanceList list = PropertiesOf (element);
            Assert.Equal (new[] { "DTMProperties", "DTMEdgeMethod" }, list.Select (i => i.ClassDefinition.Name));
            IECInstance props = list[0];
            Assert.Equal (true, props["WantTriangles"].NativeValue);

            props["WantBreaklineFeatures"].NativeValue = false;

            Assert.False (DTMElementManager.FromElement (element).WantBreaklineFeatures);
        }

        [Fact]
        public void SwitchesOfFeatureKindsTheDtmLacksAreLeftOut ()
        {
            IECInstance props = PropertiesOf (Terrain.Create (new ModelReference ("nulls"), Terrain.Sample (true)))[0];
            Assert.False (props["WantBreaklineFeatures"].IsNull);
            Assert.True (props["WantHoleFeatures"].IsNull);
            Assert.True (props["WantContourFeatures"].IsNull);
        }

        [Fact]
        public void EdgeLengthAppliesOnlyToTheMaximumTriangleLengthMethod ()
        {
            IECInstance edge = PropertiesOf (Terrain.Create (new ModelReference ("edge"), Terrain.Sample (false)))[1];
            Assert.Equal (1, edge["EdgeMethod"].IntValue);
            Assert.True (edge["LengthValue"].IsNull);

            edge["EdgeMethod"].IntValue = 2;

            Assert.False (edge["LengthValue"].IsNull);
        }

        [Fact]
        public void ATerrainSeenThroughAReferenceOrFriendModelGetsTheSymbologyOverride ()
        {
            ModelReference master = new ModelReference ("master");
            Element own = Terrain.Create (master, Terrain.Sample (false));
            Element referenced = Terrain.Create (master.AttachReference ("ref"), Terrain.Sample (false));
            Assert.DoesNotContain (PropertiesOf (own), i => i.ClassDefinition.Name == "DTMOverrideSymbology");
            Assert.Contains (PropertiesOf (referenced), i => i.ClassDefinition.Name == "DTMOverrideSymbology");

            DTMPropertyEnablerHelper.IsFriendModelDelegate = modelRef => modelRef == master.Handle;
            try
            {
                Assert.Contains (PropertiesOf (own), i => i.ClassDefinition.Name == "DTMOverrideSymbology");
            }
            finally
            {
                DTMPropertyEnablerHelper.IsFriendModelDelegate = null;
            }
        }
    }
}
