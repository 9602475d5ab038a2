using System;
using System.Collections.Generic;

namespace Bentley.DesignExplorer.ElementExplorer
{
    using Bentley.Internal.MicroStation;
    using Bentley.Internal.MicroStation.Elements;
    using Bentley.UI.Controls.WinForms;

    // The headers' fill methods: each adds one node per object of its kind in the model (or file), with the
    // header's sort priority, and returns 0.

    internal static class HeaderFill
    {
        internal static void Add (List<NavigatorNode> childNodeArrayOut, NavigatorNode node, uint sortPriorityIn)
        {
            if (null == node)
                return;
            node.SetSortPriority (sortPriorityIn);
            childNodeArrayOut.Add (node);
        }

        internal static unsafe ModelReference Model (Bentley.Ustn.DgnModelRef* modelRefIn)
        {
            return ModelReference.FromHandle ((IntPtr) modelRefIn);
        }

        /// <summary>
        /// A node for each element of the model the node creators take; components and elements of
        /// another kind than asked for are left out.
        /// </summary>
        internal static void AddElements (List<NavigatorNode> childNodeArrayOut, NavigatorNode parentNodeIn, ModelReference model, Predicate<Element> matchIn, uint sortPriorityIn)
        {
            DgnNavigatorNodeCreatorManager creatorManager = DgnNavigatorNodeCreatorManager.Get ();
            if (null == model || null == creatorManager)
                return;
            foreach (Element element in model.GetElements ())
            {
                if (element.IsComplexComponent || !matchIn (element))
                    continue;
                Add (childNodeArrayOut, creatorManager.CreateNavigatorNodeForElement (parentNodeIn.Provider, element), sortPriorityIn);
            }
        }
    }

    public partial class NavLevelHeader
    {
        internal unsafe int FillChildren (List<NavigatorNode> childNodeArrayOut, NavigatorNode parentNodeIn, uint sortPriorityIn)
        {
            ModelReference model = HeaderFill.Model (m_modelRef) ?? ModelReference.Active;
            foreach (Level level in model.Levels)
                HeaderFill.Add (childNodeArrayOut, new NavigatorNode (parentNodeIn.Provider, new NavLevel (level)), sortPriorityIn);
            return 0;
        }
    }

    public partial class NavModelHeader
    {
        internal int FillChildren (List<NavigatorNode> childNodeArrayOut, NavigatorNode parentNodeIn, uint sortPriorityIn)
        {
            DgnNavigatorNodeCreatorManager creatorManager = DgnNavigatorNodeCreatorManager.Get ();
            DgnFileObject dgnFileObject = DgnFileObject;
            if (null == creatorManager || null == dgnFileObject || null == dgnFileObject.ModelReference)
                return 0;
            ModelItem modelItem = new ModelItem (dgnFileObject.ModelReference, 0);
            HeaderFill.Add (childNodeArrayOut, creatorManager.CreateNavigatorNodeForModel (parentNodeIn.Provider, dgnFileObject, modelItem), sortPriorityIn);
            return 0;
        }
    }

    public partial class NavSavedViewHeader
    {
        internal unsafe int FillChildren (List<NavigatorNode> childNodeArrayOut, Bentley.Ustn.DgnModelRef* modelRefIn, NavigatorNode parentNodeIn, uint sortPriorityIn)
        {
            HeaderFill.AddElements (childNodeArrayOut, parentNodeIn, HeaderFill.Model (modelRefIn), element => element is View, sortPriorityIn);
            return 0;
        }
    }

    public partial class NavNamedGroupHeader
    {
        internal unsafe int FillChildren (List<NavigatorNode> childNodeArrayOut, NavigatorNode parentNodeIn, uint sortPriorityIn)
        {
            ModelReference model = HeaderFill.Model (m_modelRef);
            if (null == model)
                return 0;
            foreach (Element element in model.GetElements ())
            {
                NamedGroup namedGroup = element as NamedGroup;
                if (null != namedGroup)
                    HeaderFill.Add (childNodeArrayOut, new NavigatorNode (parentNodeIn.Provider, new NavNamedGroup (namedGroup)), sortPriorityIn);
            }
            return 0;
        }
    }

    public partial class NavReferenceHeader
    {
        internal int FillChildren (List<NavigatorNode> childNodeArrayOut, NavigatorNode parentNodeIn, uint sortPriorityIn)
        {
            DgnNavigatorNodeCreatorManager creatorManager = DgnNavigatorNodeCreatorManager.Get ();
            ModelReference model = null == m_modelHandle ? null : m_modelHandle.LightWeightModelReference;
            if (null == creatorManager || null == model)
                return 0;
            foreach (ModelReference reference in model.References)
                HeaderFill.Add (childNodeArrayOut, creatorManager.CreateNavigatorNodeForModel (parentNodeIn.Provider, new ModelHandle (reference)), sortPriorityIn);
            return 0;
        }
    }

    public partial class NavElementHeader
    {
        /// <summary>
        /// A header of one element type shows only elements of that type; reference attachments,
        /// tags, saved views and named groups have headers of their own.
        /// </summary>
        internal int FillChildren (List<NavigatorNode> childNodeArrayOut, NavigatorNode parentNodeIn, uint sortPriorityIn)
        {
            ModelReference model = null == m_modelHandle ? null : m_modelHandle.LightWeightModelReference;
            HeaderFill.AddElements (childNodeArrayOut, parentNodeIn, model, element =>
                !(element is Tag || element is View || element is NamedGroup)
                && (m_singleElementType < 0 || m_singleElementType == (int) element.Type), sortPriorityIn);
            return 0;
        }
    }

    public partial class NavRasterHeader
    {
        internal int FillChildren (List<NavigatorNode> childNodeArrayOut, NavigatorNode parentNodeIn, uint sortPriorityIn)
        {
            ModelReference model = null == m_modelHandle ? null : m_modelHandle.LightWeightModelReference;
            if (null == model)
                return 0;
            foreach (Element element in model.GetElements ())
                if (RasterElementType == (int) element.Type)
                    HeaderFill.Add (childNodeArrayOut, new NavigatorNode (parentNodeIn.Provider, new NavRaster (element)), sortPriorityIn);
            return 0;
        }

        /// <summary>The element type of a raster attachment.</summary>
        private const int RasterElementType = 90;
    }

    public partial class NavPointCloudHeader
    {
        /// <summary>
        /// Point-cloud attachments are not elements this part reads: the header lists none.
        /// </summary>
        internal int FillChildren (List<NavigatorNode> childNodeArrayOut, NavigatorNode parentNodeIn, uint sortPriorityIn)
        {
            return 0;
        }
    }
}
