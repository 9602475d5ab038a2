/*
 * A delegate taking a sender and a System.Drawing.Point position.
 */
namespace Bentley.topoGRAPH.EngineViewer.Managers {
    public delegate void ContextMenuRequestedEventHandler(object sender, System.Drawing.Point position);
}
