using System.Collections;

namespace Bentley.EC.SQLAdapter
{
    /// <summary>
    /// Reads instances (<see cref="SQLInstance"/> or <see cref="SQLRelationshipInstance"/>) from the database.
    /// </summary>
    public interface IInstanceReader : IEnumerable
    {
    }
}
