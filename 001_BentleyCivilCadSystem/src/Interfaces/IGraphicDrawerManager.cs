using Bentley.ECSystem.Repository;
using Bentley.Civil.Objects;

namespace Bentley.Civil.CadSystem.Interfaces
{
    /// <summary>
    /// Provides the CE with a way to resolve a Graphic Drawer based on a given connection and ObjectKey
    /// pair.
    /// </summary>
    public interface IGraphicDrawerManager
    {
        /// <summary>
        /// Create the graphic drawer for given connection
        /// </summary>
        /// <param name="connection">Repository connection</param>
        /// <param name="geometricSpaceObjectKey">Feature key for the ObjectsSpace being modified</param>
        /// <returns>A new graphic manager</returns>
        IGraphicDrawer CreateDrawer( RepositoryConnection connection, ObjectKey geometricSpaceObjectKey );
    }
}
