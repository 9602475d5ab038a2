// Stand-in for the host program: the parts import the namespace Bentley.MicroStation.DetailingSymbol.SymbolStyle and call none of its
// members; this type only makes the namespace exist.
namespace Bentley.MicroStation.DetailingSymbol.SymbolStyle
{
    public static class DetailingSymbolSymbolStyleNamespace
    {
    }
}
