using System;
using System.Collections.Generic;
using System.Drawing;
using Bentley.Civil.DTM.Element;
using Bentley.DesignExplorer;
using Bentley.DesignExplorer.ElementExplorer;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;
using Bentley.UI.Controls.WinForms;
using Bentley.Ustn.Element;

namespace Bentley.DTM.Element
{
    /// <summary>The names and images of the terrain element's components in the tree.</summary>
    internal static class DTMSubElementNames
    {
        internal static string GetName (DTMSubElement subElement)
        {
            DTMFeatureElement featureElement = subElement as DTMFeatureElement;
            if (null != featureElement)
                {
                switch (featureElement.GetFeatureType)
                    {
                    case DTMElementFeaturesHandler.FeatureTypes.Breakline: return Localized ("Breakline");
                    case DTMElementFeaturesHandler.FeatureTypes.Hole: return Localized ("Hole");
                    case DTMElementFeaturesHandler.FeatureTypes.Island: return Localized ("Island");
                    case DTMElementFeaturesHandler.FeatureTypes.DrapeVoid: return Localized ("Void");
                    case DTMElementFeaturesHandler.FeatureTypes.Boundary: return Localized ("Boundary");
                    default: return Localized ("ImportedContours");
                    }
                }
            DTMContourElement contourElement = subElement as DTMContourElement;
            if (null != contourElement)
                return Localized (contourElement.IsMajorContour ? "MajorContours" : "MinorContours");
            if (subElement is DTMFeatureSpotElement)
                return Localized ("Spot");
            if (subElement is DTMTrianglesElement)
                return Localized ("Triangles");
            if (subElement is DTMSpotElement)
                return Localized ("TriangleVertices");
            if (subElement is DTMFlowArrowElement)
                return Localized ("FlowArrows");
            if (subElement is DTMLowPointElement)
                return Localized ("LowPoints");
            if (subElement is DTMHighPointElement)
                return Localized ("HighPoints");
            if (subElement is DTMRasterDrapingElement)
                return Localized ("DisplayRasterDraping");
            return Localized ("Regions");
        }

        internal static string GetImageName (DTMSubElement subElement)
        {
            if (subElement is DTMContourElement)
                return "DTMPropertiesContours";
            if (subElement is DTMTrianglesElement)
                return "DTMPropertiesTriangles";
            if (subElement is DTMSpotElement)
                return "DTMPropertiesSpots";
            if (subElement is DTMFlowArrowElement)
                return "DTMPropertiesFlowArrows";
            if (subElement is DTMLowPointElement)
                return "DTMPropertiesLowPoints";
            if (subElement is DTMHighPointElement)
                return "DTMPropertiesHighPoints";
            return "SplitMeshFacets";
        }

        internal static string Localized (string key)
        {
            return StringLocalizer.Instance.GetLocalizedString (key);
        }

        /// <summary>Highlights (bold) or clears the component on its element.</summary>
        internal static unsafe void HiliteOrDehilite (DTMSubElement subElement, bool on)
        {
            if (null == subElement || null == subElement.GetElement () || null == subElement.GetElement ().Element)
                return;
            ElemHandle handle = new ElemHandle (subElement.GetElement ().Element);
            DTMSourceNavObject.setPathHiliteState (&handle, on ? 2 : 0, subElement.Index);
        }

        internal static List<NavigatorNode> Nodes (NavigatorNode parent, IEnumerable<object> adapters)
        {
            List<NavigatorNode> nodes = new List<NavigatorNode> ();
            foreach (object adapter in adapters)
                nodes.Add (new NavigatorNode (parent.Provider, adapter));
            return nodes;
        }
    }

    internal partial class DTMNavElement
    {
        /// <summary>The element's own actions (delete, display set).</summary>
        public virtual int GetDTMActionList (NavigatorNode nodeIn, List<Bentley.DesignExplorer.Action> actionListOut)
        {
            return GetActionList (nodeIn, actionListOut);
        }

        /// <summary>The source features and the calculated features of the terrain model.</summary>
        public override List<NavigatorNode> GetChildren (NavigatorNode nodeIn, ChildrenType typeIn)
        {
            mRootElement.SetNode (nodeIn);
            return DTMSubElementNames.Nodes (nodeIn, new object[] { new DTMSourceNavObject (mRootElement), new DTMFeatureNavObject (mRootElement) });
        }
    }

    internal partial class DTMSourceNavObject
    {
        public virtual string GetName (NavigatorNode nodeIn)
        {
            return m_sourceRoot ? DTMSubElementNames.Localized ("SourceFeaturesDisplay") : DTMSubElementNames.GetName (m_subElement);
        }

        public virtual List<NavigatorNode> GetChildren (NavigatorNode nodeIn, ChildrenType typeIn)
        {
            List<object> children = new List<object> ();
            if (m_sourceRoot)
                foreach (DTMSubElement subElement in m_rootElement.GetSourceFeatures ())
                    children.Add (new DTMSourceNavObject (subElement, m_rootElement));
            return DTMSubElementNames.Nodes (nodeIn, children);
        }

        private void HiliteOrDehilite (bool on)
        {
            DTMSubElementNames.HiliteOrDehilite (m_subElement, on);
        }
    }

    internal partial class DTMFeatureNavObject
    {
        public virtual string GetName (NavigatorNode nodeIn)
        {
            return m_featureRoot ? DTMSubElementNames.Localized ("CalculatedFeaturesDisplay") : DTMSubElementNames.GetName (m_subElement);
        }

        /// <summary>The calculated features; the two contour components are grouped under one contours node.</summary>
        public virtual List<NavigatorNode> GetChildren (NavigatorNode nodeIn, ChildrenType typeIn)
        {
            List<object> children = new List<object> ();
            if (m_featureRoot)
                {
                DTMContourNavObject contours = null;
                foreach (DTMSubElement subElement in m_rootElement.GetCalculatedFeatures ())
                    {
                    if (subElement is DTMContourElement)
                        {
                        if (null == contours)
                            children.Add (contours = new DTMContourNavObject (m_rootElement.Element));
                        contours.AddSubElement (subElement);
                        }
                    else
                        children.Add (new DTMFeatureNavObject (subElement, m_rootElement));
                    }
                }
            return DTMSubElementNames.Nodes (nodeIn, children);
        }

        public virtual int GetImageIndex (NavigatorNode nodeIn, ImageType imageTypeIn)
        {
            if (m_featureRoot)
                return BitmapUtilities.GetImageIndex (nodeIn, imageTypeIn, "DTMPropertiesTreeCalcFeat", true);
            return BitmapUtilities.GetImageIndex (nodeIn, imageTypeIn, DTMSubElementNames.GetImageName (m_subElement), m_subElement.Visible);
        }

        private void HiliteOrDehilite (bool on)
        {
            DTMSubElementNames.HiliteOrDehilite (m_subElement, on);
        }
    }

    internal partial class DTMContourNavObject
    {
        public virtual string GetName (NavigatorNode nodeIn)
        {
            return m_contourRoot ? DTMSubElementNames.Localized ("Contours") : DTMSubElementNames.GetName (m_subElement);
        }

        public virtual List<NavigatorNode> GetChildren (NavigatorNode nodeIn, ChildrenType typeIn)
        {
            List<object> children = new List<object> ();
            if (m_contourRoot)
                foreach (DTMSubElement subElement in new DTMSubElement[] { m_majorElement, m_minorElement })
                    if (null != subElement)
                        children.Add (new DTMContourNavObject (subElement, m_element));
            return DTMSubElementNames.Nodes (nodeIn, children);
        }

        /// <summary>Whether either the major or the minor contours show.</summary>
        private bool ContoursVisible ()
        {
            return (null != m_majorElement && m_majorElement.Visible) || (null != m_minorElement && m_minorElement.Visible);
        }

        public virtual int GetImageIndex (NavigatorNode nodeIn, ImageType imageTypeIn)
        {
            bool visible = m_contourRoot ? ContoursVisible () : m_subElement.Visible;
            return BitmapUtilities.GetImageIndex (nodeIn, imageTypeIn, "DTMPropertiesContours", visible);
        }

        private void HiliteOrDehilite (bool on)
        {
            DTMSubElementNames.HiliteOrDehilite (m_subElement, on);
        }
    }

    internal partial class DTMElementNavigatorNodeCreator
    {
        /// <summary>A terrain element gets a terrain node; other elements are left to other creators.</summary>
        public virtual unsafe NavigatorNode CreateNavigatorNodeForElement (NodeCreateStatus* createStatusOut, INavigatorTreeProvider providerIn, Bentley.Internal.MicroStation.Elements.Element elementIn)
        {
            if (!DTMElementManager.IsDTMElement (elementIn))
                return null;
            *createStatusOut = NodeCreateStatus.STATUS_SUCCEED;
            DTMNavElement navElement = new DTMNavElement (elementIn, null);
            NavigatorNode node = new NavigatorNode (providerIn, navElement);
            navElement.Node = node;
            return node;
        }

        /// <summary>The element's material rows do not apply to a terrain model: they are hidden; all else shows.</summary>
        public virtual PresentationFilterReturnValue FilterProperty (string requestor, string controlType, string propertyEnabler, string category, string stateFileName, IECPropertyValue propertyValue, ECInstanceListSet instanceListSet)
        {
            if (null != propertyValue && null != propertyValue.Instance && DTMElementManager.IsDTMElement (propertyValue.Instance.ReferenceObject as Bentley.Internal.MicroStation.Elements.Element)
                && (propertyValue.Instance.ClassDefinition.Name == "MstnRenderingMaterial" || propertyValue.Instance.ClassDefinition.Name == "MstnAssignedMaterial"))
                return PresentationFilterReturnValue.Hide;
            return PresentationFilterReturnValue.Show;
        }
    }
}
