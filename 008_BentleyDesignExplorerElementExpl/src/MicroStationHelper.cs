namespace Bentley.DesignExplorer.ElementExplorer
{
    /// <summary>
    /// The model calls of the link nodes, on the host's C functions; a model is passed as its handle.
    /// </summary>
    internal static unsafe class MicroStationHelper
    {
        internal static System.IntPtr MdlModelRef_getActive ()
        {
            return (System.IntPtr) Module1.mdlModelRef_getActive ();
        }

        internal static int MdlModelRef_isReadOnly (System.IntPtr modelRefIn)
        {
            return NativeMethods.mdlModelRef_isReadOnly ((Bentley.Ustn.DgnModelRef*) modelRefIn);
        }
    }
}
