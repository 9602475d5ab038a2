namespace Bentley.Civil.MicroStation.Utils
{
    /// <summary>
    /// Holds a CAD element for its owner (IElementHolderOwner), which is told when the held descriptor changes.
    /// </summary>
    public class ElementHolder
    {
    }
}
