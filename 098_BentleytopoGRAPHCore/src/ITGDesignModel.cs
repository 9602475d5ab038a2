namespace Bentley.topoGRAPH.Core
{
    /// <summary>
    /// A design model: the model its points, lines and terrain are drawn in.
    /// </summary>
    public interface ITGDesignModel : ITGModel
    {
    }
}
