using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Bentley.DesignExplorer;
using Bentley.DesignExplorer.ElementExplorer;
using Bentley.ECObjects.Instance;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;
using Bentley.DTM.Element;
using Xunit;

namespace TerrainElementTests
{
    /// <summary>The terrain node, made by 078's node creator in 008's manager (078 named as an explorer enabler).</summary>
    public class ExplorerTests
    {
        public ExplorerTests ()
        {
            Terrain.LoadAsHost ();
            HostSession.DefineConfigurationVariable ("MS_ELEMENTEXPLORER_ENABLERS", typeof (DTMElement).Assembly.Location);
            ElementExplorer.Get ();
        }

        private static List<NavigatorNode> Children (NavigatorNode node)
        {
            return ((IChildHandler) node.DomainAdapter).GetChildren (node, ChildrenType.All);
        }

        private static string Name (NavigatorNode node)
        {
            return ((IGetNameHandler) node.DomainAdapter).GetName (node);
        }

        [Fact]
        public void TerrainNodeShowsSourceAndCalculatedFeaturesAndTheElementsProperties ()
        {
            Element element = Terrain.Create (new ModelReference ("explorer"), Terrain.Sample (true));
            DTMElementManager.FromElement (element).Name = "Ground";

            NavigatorNode node = DgnNavigatorNodeCreatorManager.Get ().CreateNavigatorNodeForElement (null, element);

            List<NavigatorNode> children = Children (node);
            Assert.Equal (new[] { "SourceFeaturesDisplay", "CalculatedFeaturesDisplay" }, children.Select (Name));
            Assert.Equal (new[] { "Breakline" }, Children (children[0]).Select (Name));
            NavigatorNode contours = Children (children[1]).Single (n => Name (n) == "Contours");
            Assert.Equal (new[] { "MajorContours", "MinorContours" }, Children (contours).Select (Name));

            ECInstanceList properties = ((IPropertyGenerator) node.DomainAdapter).GetPropertyList (node);
            Assert.Equal (new[] { "DTMEdgeMethod", "DTMProperties", "DTMInformation" }, properties.Select (i => i.ClassDefinition.Name));
            Assert.Equal ("Ground", properties[2]["Name"].StringValue);
            Assert.Equal (7L, properties[2]["NumPoints"].NativeValue);
            Assert.Equal (1L, properties[2]["NumBreaklines"].NativeValue);
        }

        [Fact]
        public void AHiddenSourceFeatureIsGreyedAndContourIntervalsMustBePositive ()
        {
            Element element = Terrain.Create (new ModelReference ("grey"), Terrain.Sample (true));
            NavigatorNode node = DgnNavigatorNodeCreatorManager.Get ().CreateNavigatorNodeForElement (null, element);
            List<NavigatorNode> children = Children (node);
            NavigatorNode breakline = Children (children[0]).Single ();
            Assert.Equal (SystemColors.WindowText, ((IDisplayForeColorHandler) breakline.DomainAdapter).GetForegroundColor (breakline));

            DTMElementManager.FromElement (element).WantBreaklineFeatures = false;
            Assert.Equal (SystemColors.GrayText, ((IDisplayForeColorHandler) breakline.DomainAdapter).GetForegroundColor (breakline));

            NavigatorNode contours = Children (children[1]).Single (n => Name (n) == "Contours");
            IECInstance intervals = ((IPropertyGenerator) contours.DomainAdapter).GetPropertyList (contours)[0];
            intervals["MinorInterval"].NativeValue = 0.5;
            Assert.Equal (0.5, intervals["MinorInterval"].NativeValue);
            Assert.Equal (5.0, intervals["MajorInterval"].NativeValue);
            Assert.ThrowsAny<ArgumentException> (() => intervals["MajorInterval"].NativeValue = 0.0);
        }
    }
}
