/*
 * Abstract base for builders that produce a whole document in Build.
 */
namespace TortaTix.Roads.Exchange.DocBuilder
{
    public abstract class CPDocBuilder
    {
        public abstract void Build();
    }
}
