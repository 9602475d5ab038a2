using System.Collections;

namespace Bentley.MicroStation.Templates.Support     
    {
    /// <summary>
    /// arguments object passed through the element load callback, used to pass back the
    /// tree nodes created from the loaded instance data for the indicated tree.
    /// </summary>
    internal struct LoadEcxDataCallbackArg
        {
        /// <summary>
        /// The handler id major and minor parts identify which loaded data belongs to this tree.
        /// </summary>
        public ushort handlerIdMajor;
        public ushort handlerIdMinor;
        /// <summary>
        /// New nodes collect here during the callback rather than going straight into the tree.
        /// </summary>
        public IList tempNodeList;
        /// <summary>
        /// This counter updates only when the struct is passed by reference, because a struct is
        /// copied by value.
        /// </summary>
        public int numProcessed;
        public ECXDataTree treeToLoad;
        }
    }
