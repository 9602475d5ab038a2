namespace TortaTix
{
    /// <summary>
    /// Global definitions shared by the Civil Point libraries.
    /// </summary>
    public class CPGlobals
    {
        /// <summary>
        /// Base class of the string resource tables of the Civil Point libraries.
        /// </summary>
        public class CPCivilPointStringTable
        {
        }
    }
}
