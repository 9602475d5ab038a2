/*
 * Enumeration of Line, Basic and Design, where Line is the zero default.
 */
namespace SysaNix
{
    public enum ShowPlatform
    {
        Line,
        Basic,
        Design
    }
}
