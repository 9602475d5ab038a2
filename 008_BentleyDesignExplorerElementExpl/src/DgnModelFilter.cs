using Bentley.DesignExplorer;

namespace Bentley.DesignExplorer.ElementExplorer
{
/// <summary>
/// Class to filter out all nodes that are not dgn models
/// </summary>
public class DgnModelFilter : NodeFilter
{
    /// <summary>
    /// Creates the class based on setting for negating the results (passes nodes that do not pass by default ).
    /// </summary>
    public DgnModelFilter (bool doNotNegateIn) : base (doNotNegateIn)
    {}
    
    /// <summary>
    /// Creates the class.
    /// </summary>
    public DgnModelFilter ()
    {
    }

    /// <summary>
    /// A null node passes. Otherwise only nodes whose adapter is a NavModel pass, before any
    /// negation the base class applies.
    /// </summary>
    protected override  bool FilterNode (NavigatorNode nodeIn)
    {
        if (null == nodeIn)
        {
            return true;
        }
        return null == (nodeIn.DomainAdapter as NavModel) ? false : true;
    }
}
}
