namespace Bentley.DesignExplorer.ElementExplorer
{
    using System.Collections.Generic;
    using Bentley.Internal.MicroStation.Elements;
    using Bentley.UI.Controls.WinForms;

    public abstract partial class DgnProvider
    {
        /*---------------------------------------------------------------------------------**//**
        * Adds a node for the element under each node GetElementParentNodes names, made by the
        * node creators; an element no creator takes, or one with no parent node, is not shown.
        +---------------+---------------+---------------+---------------+---------------+------*/
        unsafe protected virtual void AddElement (Bentley.Ustn.DgnModelRef* modelRefIn, global::IElementRef* elementRefIn, Element elementIn)
            {
            NavigatorTree localTree = this.NavigatorTree;
            DgnNavigatorNodeCreatorManager creatorManager = DgnNavigatorNodeCreatorManager.Get ();
            if (null == localTree || null == creatorManager || null == elementIn)
                return;

            List<NavigatorNode> parentNodes = GetElementParentNodes (modelRefIn, elementRefIn);
            if (null == parentNodes)
                return;

            foreach (NavigatorNode parentNode in parentNodes)
                {
                NavigatorNode node = creatorManager.CreateNavigatorNodeForElement (this, elementIn);
                if (null != node)
                    localTree.AddNavigatorNode (0, parentNode, node, -1);
                }
            }

        /*---------------------------------------------------------------------------------**//**
        * The old element's nodes leave the tree and the new element is added in their place.
        +---------------+---------------+---------------+---------------+---------------+------*/
        unsafe protected virtual void ReplaceElement (Bentley.Ustn.DgnModelRef* oldModelRefIn, global::IElementRef* oldElementRefIn, Bentley.Ustn.DgnModelRef* newModelRefIn, global::IElementRef* newElementRefIn, Element newElementIn)
            {
            this.RemoveElement (oldModelRefIn, oldElementRefIn);
            this.AddElement (newModelRefIn, newElementRefIn, newElementIn);
            }
    }
}
