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
            m_resourceManager = new System.Resources.ResourceManager("Bentley.DesignExplorer.ElementExplorer.ElementExplorer", typeof(ElementExplorer).Assembly);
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
        /// Creates the node of the element's kind (saved view, tag, cell, shared cell, text), a NavElement node for
        /// any other element; on null input null is returned and the status is left unchanged.
        /// </summary>
        public unsafe virtual NavigatorNode CreateNavigatorNodeForElement(
            NodeCreateStatus * createStatusOut,
            INavigatorTreeProvider providerIn,
            Bentley.Internal.MicroStation.Elements.Element elementIn)
        {
            if (null == elementIn)
                return null;

            NavigatorNode node = new NavigatorNode(providerIn, CreateNavElement(elementIn));
            *createStatusOut = NodeCreateStatus.STATUS_SUCCEED;
            return node;
        }
    
        static NavElement CreateNavElement(Bentley.Internal.MicroStation.Elements.Element elementIn)
        {
            if (elementIn is Bentley.Internal.MicroStation.Elements.View)
                return new NavView(elementIn);
            if (elementIn is Bentley.Internal.MicroStation.Elements.Tag)
                return new NavTag(elementIn);
            if (elementIn is Bentley.Internal.MicroStation.Elements.Cell)
                return new NavCell(elementIn);
            switch ((int)elementIn.Type)
            {
                case 34:
                    return new NavSharedCellDef(elementIn);
                case 35:
                    return new NavSharedCellInstance(elementIn);
                case 7:
                case 17:
                    return new NavText(elementIn);
            }
            return new NavElement(elementIn);
        }
    }
}
