/*
 * Key-in menu action for reference attachments. Before the key-in is sent, the attachment model of
 * the first selected node is added to the reference selection list.
 */
using System.Collections.Generic;
using Bentley.DesignExplorer;
using Bentley.DesignExplorer.ElementExplorer;

class ReferenceKeyInAction : KeyinMenuAction
    {
    public ReferenceKeyInAction(string name, string displayName, string imageNameIn, string keyIn, uint groupIn, uint groupPriorityIn, IActionGenerator actionGeneratorIn, Bentley.DesignExplorer.Action parentAction, ActionItemType itemType) : base(name, displayName, imageNameIn, keyIn, groupIn, groupPriorityIn, actionGeneratorIn, parentAction, itemType)
        {

        }
    public ReferenceKeyInAction(string name, string displayName, string imageNameIn, string keyIn, uint groupIn, uint groupPriorityIn, IActionGenerator actionGeneratorIn) : base(name, displayName, imageNameIn, keyIn, groupIn, groupPriorityIn, actionGeneratorIn)
        {
        }

    override protected unsafe int  SendKeyin(List<NavigatorNode> nodesIn)
    {
        NavAttachment attachment = nodesIn[0].DomainAdapter as NavAttachment;
        if (null == attachment)
            {
            // If the first node is not an attachment, this returns 32768 and sends nothing; only
            // nodesIn[0] is checked.
            return 32768;
            }
        Module1.reference_addModelRefToSelectionList(attachment.DgnModelRef);
        return base.SendKeyin(nodesIn);
    }
}
