/*
 * An empty abstract base for TG line info that only subclasses can construct.
 */
namespace TortaTix.Roads.Exchange.DocParser.TG
{
    internal abstract class CPTgLineInfo
    {
        protected CPTgLineInfo() { }
    }
}
