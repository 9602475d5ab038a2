/*
 * One entry or separator built by IEditActionArray, tagged with a Priority.
 */
using Bentley.Geometry;
using Bentley.Civil.BCSystem;

namespace Bentley.Civil.CadSystem
    {
    public interface IEditAction
        {
        EditActionPriority Priority { get; }
        bool IsSeparator { get; }
        }
    }
