/*
 * Kinds of DTM line for GetDTMLines; neither is zero, so a default value names neither.
 */
namespace Bentley.topoGRAPH.Core
{
    public enum topoGRAPH_DTMLINETYPE
    {
        Breakline = 2,
        Mandatory = 1
    }
}
