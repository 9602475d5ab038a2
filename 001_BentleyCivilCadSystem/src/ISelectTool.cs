/*
 * Access to the current selection set: its size and indexed entries, adding and removing single
 * objects, emptying it, and querying objects that match ObjectSelectionCriteria.
 */
using System.Collections.Generic;

using Bentley.Civil;

using Bentley.Civil.Objects;

namespace Bentley.Civil.CadSystem
    {
    ///----------------------------------------------------------------------------------
    ///<summary>
    /// Interface to a selection tool in a civil client.
    ///</summary>
    ///----------------------------------------------------------------------------------
    public interface ISelectTool
        {
        bool IsActive
            {
            get;
            }

        int NumSelected
            {
            get;
            }

        ObjectKey GetObject (
            int index
            );

        void EmptyAll (
            bool erase
            );

        void AddObject (ObjectKey objectKey);

        void RemoveObject (ObjectKey objectKey);

        /// <summary>
        /// Returns an IEnumerable, so results may be produced only as the caller iterates.
        /// </summary>
        IEnumerable<ObjectKey> GetMatchingObjects(ObjectSelectionCriteria criteria);
        }
    }
