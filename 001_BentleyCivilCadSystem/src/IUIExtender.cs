namespace Bentley.Civil.CadSystem
{
    /// <summary>
    /// interface for UI.  This is a stub for 3.0, no need to 
    /// implement
    /// </summary>
    public interface IUIExtender : ITemplateExtender
    {
        /// <summary>
        /// Tools and tasks are both passed as IToolDataNode, so the caller picks the method
        /// matching what the node represents.
        /// </summary>
        void ActivateTool( IToolDataNode toolToActivate,
                           bool postQueingCommand );

        void ActivateTask( IToolDataNode taskToActivate );
    }
}
