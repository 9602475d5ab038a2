/*
 * Ordered path of object keys leading to a displayed element, read by index with
 * GetObjectKeyByIndex and Count; ISelectionPath extends it with a viewport.
 */
using Bentley.Civil;
using Bentley.Civil.Objects;

namespace Bentley.Civil.CadSystem
    {
    ///----------------------------------------------------------------------------------
    ///<summary>
    /// object path to an element.
    ///</summary>
    ///----------------------------------------------------------------------------------
    public interface IDisplayPath
        {
        ObjectKey ObjectKey { get; }

        int CursorElementIndex { get; }
        int Count { get; }

        ObjectKey GetObjectKeyByIndex (int index);

        /// <summary>
        /// Reports the ElementType code of the cursor element, where zero means Unknown.
        /// </summary>
        ElementType CursorElementType { get; }

        ObjectKey GetRoot ();

        ObjectKey KeyForObjectHandler { get; }

        bool InTransientModel { get; }

        bool InActiveModel { get; }
        }
    }
