/*
 * Keeps two independent on/off flags, free element and join points, that each start off. Each is
 * read through a getter and flipped by a toggle method that returns the new value. The one-byte
 * bool marshalling on getters and toggles lets native callers read the result as a single byte.
 */
using System.Runtime.InteropServices;
using Bentley.Windowing;

namespace Bentley.topoGRAPH.Core
{
    public class TGMenuItemToggleManager
    {
        #region "Backing Fields"

        private bool _freeElement;
        private bool _joinPoints;

        #endregion

        #region "Constructors"

        public TGMenuItemToggleManager()
        {
        }

        #endregion

        #region "External methods"

        public bool FreeElement
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return _freeElement;
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool ToggleFreeElement()
        {
            // Computes the inverted flag as 0 or 1, stores it, and returns the same new state, so
            // calling twice restores the original value.
            byte x = (byte)(_freeElement ? (0) : (1));
            _freeElement = x != 0;
            return x != 0;
        }

        public bool JoinPoints
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return _joinPoints;
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool ToggleJoinPoints()
        {
            // Same inversion as the free element toggle: a false flag becomes true and true
            // becomes false, and the new value is returned.
            byte x = (byte)(_joinPoints ? (0) : (1));
            _joinPoints = x != 0;
            return x != 0;
        }

        #endregion
    }
}
