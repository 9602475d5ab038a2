namespace Bentley.DesignExplorer.ElementExplorer
{
    /// <summary>
    /// What changed, handed to each IChangeHandler in turn (ElementChangeContext for elements).
    /// </summary>
    public interface IChangeContext
    {
    }
}
