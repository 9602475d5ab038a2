/*
 * Extends INavigatorNodeCreator with two overloads that build a NavigatorNode for a model, from
 * either a DgnFileObject with a ModelItem or a ModelHandle alone.
 */
namespace Bentley.DesignExplorer.ElementExplorer
{
    using Bentley.Internal.MicroStation;

    public unsafe interface IModelNavigatorNodeCreator : INavigatorNodeCreator
    {
        /// <summary>
        /// The raw NodeCreateStatus pointer parameter is why the interface is unsafe; callers need
        /// an unsafe context.
        /// </summary>
        NavigatorNode CreateNavigatorNodeForModel (
            NodeCreateStatus*   createStatusOut,
            INavigatorTreeProvider providerIn,
            DgnFileObject       dgnFileObjectIn,
            ModelItem           modelItemIn
        );
        NavigatorNode CreateNavigatorNodeForModel
        (
            NodeCreateStatus*   createStatusOut,
            INavigatorTreeProvider providerIn,
            ModelHandle             modelHandleIn
        );
    }
}
