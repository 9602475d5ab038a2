// Stand-in for the design-explorer framework: what hilites (and clears the hilite of) the object a node stands for.
namespace Bentley.DesignExplorer
{
    public interface IDomainObjectHiliteHandler
    {
        void Hilite ();
        void Dehilite ();
    }
}
