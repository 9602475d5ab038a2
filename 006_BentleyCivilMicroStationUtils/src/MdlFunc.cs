namespace Bentley.Civil.MicroStation.Utils
{
    /// <summary>
    /// This type supports Geopak 2004.
    /// </summary>
    public abstract class MdlFunc
    {
        /// <summary>
        /// Returns the int result from Internal unchanged, without checking it.
        /// </summary>
        public static int mdlDependency_processAffected()
        {
            return Internal.mdlDependency_processAffected();
        }
    }
}
