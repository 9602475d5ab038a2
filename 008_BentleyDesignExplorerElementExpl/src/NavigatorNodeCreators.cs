using System;
using Bentley.MicroStation;

namespace Bentley.DesignExplorer.ElementExplorer
{
    public partial class ElementExplorer
    {
        /// <summary>
        /// The strings of GetLocalizedString come from the part's own table; the node creator manager
        /// starts with the creator for design-file objects, so creators added later are asked first.
        /// </summary>
        private ElementExplorer()
        {
            tp = new System.Resources.ResourceManager("Bentley.DesignExplorer.ElementExplorer.ElementExplorer", typeof(ElementExplorer).Assembly);
            DgnNavigatorNodeCreatorManager.Create().AddNavigatorNodeCreator(new DgnNavigatorNodeCreator());
        }
    }

    public partial class DgnNavigatorNodeCreatorManager
    {
        /// <summary>
        /// Asks the file creators, the one added last first, until one succeeds.
        /// </summary>
        public unsafe NavigatorNode CreateNavigatorNodeForFile(INavigatorTreeProvider providerIn, Bentley.Internal.MicroStation.DgnFileObject dgnFileObjectIn)
        {
            foreach (INavigatorNodeCreator creator in NavigatorNodeCreators)
            {
                IFileNavigatorNodeCreator fileCreator = creator as IFileNavigatorNodeCreator;
                if (null == fileCreator)
                    continue;
                NodeCreateStatus status = NodeCreateStatus.STATUS_NOT_HANDLED;
                NavigatorNode node = fileCreator.CreateNavigatorNodeForFile(&status, providerIn, dgnFileObjectIn);
                if (NodeCreateStatus.STATUS_SUCCEED == status)
                    return node;
            }
            return null;
        }

        public unsafe NavigatorNode CreateNavigatorNodeForModel(INavigatorTreeProvider providerIn, Bentley.Internal.MicroStation.DgnFileObject dgnFileObjectIn, Bentley.Internal.MicroStation.ModelItem modelItemIn)
        {
            foreach (INavigatorNodeCreator creator in NavigatorNodeCreators)
            {
                IModelNavigatorNodeCreator modelCreator = creator as IModelNavigatorNodeCreator;
                if (null == modelCreator)
                    continue;
                NodeCreateStatus status = NodeCreateStatus.STATUS_NOT_HANDLED;
                NavigatorNode node = modelCreator.CreateNavigatorNodeForModel(&status, providerIn, dgnFileObjectIn, modelItemIn);
                if (NodeCreateStatus.STATUS_SUCCEED == status)
                    return node;
            }
            return null;
        }

        public unsafe NavigatorNode CreateNavigatorNodeForModel(INavigatorTreeProvider providerIn, Bentley.Internal.MicroStation.ModelHandle modelHandleIn)
        {
            foreach (INavigatorNodeCreator creator in NavigatorNodeCreators)
            {
                IModelNavigatorNodeCreator modelCreator = creator as IModelNavigatorNodeCreator;
                if (null == modelCreator)
                    continue;
                NodeCreateStatus status = NodeCreateStatus.STATUS_NOT_HANDLED;
                NavigatorNode node = modelCreator.CreateNavigatorNodeForModel(&status, providerIn, modelHandleIn);
                if (NodeCreateStatus.STATUS_SUCCEED == status)
                    return node;
            }
            return null;
        }

        public unsafe NavigatorNode CreateNavigatorNodeForElement(INavigatorTreeProvider providerIn, Bentley.Internal.MicroStation.Elements.Element elementIn)
        {
            foreach (INavigatorNodeCreator creator in NavigatorNodeCreators)
            {
                IElementNavigatorNodeCreator elementCreator = creator as IElementNavigatorNodeCreator;
                if (null == elementCreator)
                    continue;
                NodeCreateStatus status = NodeCreateStatus.STATUS_NOT_HANDLED;
                NavigatorNode node = elementCreator.CreateNavigatorNodeForElement(&status, providerIn, elementIn);
                if (NodeCreateStatus.STATUS_SUCCEED == status)
                    return node;
            }
            return null;
        }
    }

    public partial class DgnNavigatorNodeCreator
    {
        /// <summary>
        /// Creates a NavElement node for any element; on null input null is returned and the status is left unchanged.
        /// </summary>
        public unsafe virtual NavigatorNode CreateNavigatorNodeForElement(
            NodeCreateStatus * createStatusOut,
            INavigatorTreeProvider providerIn,
            Bentley.Internal.MicroStation.Elements.Element elementIn)
        {
            if (null == elementIn)
                return null;

            NavigatorNode node = new NavigatorNode(providerIn, new NavElement(elementIn));
            *createStatusOut = NodeCreateStatus.STATUS_SUCCEED;
            return node;
        }
    }
}
