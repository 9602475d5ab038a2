/*
 * Declares the state of a PrintStyleHolder: the file entry it belongs to, the id of the design
 * file element that stores it, and the print style itself.
 */
using System;
using Bentley.Ustn.Plot;

namespace Bentley.MicroStation.Print
    {
    #region PrintStyleHolder Class - used by PrintStyleRegistry in PrintStyleManager
    //---------------------------------------------------------------------------------------//
    /// <summary> PrintStyleHolder holds a print style and the design file element that stores it.</summary>
    //---------------------------------------------------------------------------------------//
    public partial class PrintStyleHolder
        {
        #region Public Members

        #endregion Public Members
        #region Private Data

        private DgnFileEntry m_dgnFileEntry;
        /// <summary>
        /// Zero means the style has no element in the file; the holder's element lookups check for
        /// this value.
        /// </summary>
        private UInt64 m_elementId;
        /// <summary>
        /// Created or given by the constructors and shared with callers through the PrintStyle
        /// property.
        /// </summary>
        private IPrintStyle m_printStyle;

        #endregion Private Data
        #region Private PrintStyleHolderList Methods
        #endregion Private PrintStyleHolderList Methods

        }   //  class PrintStyleHolder
    #endregion PrintStyleHolder Class - used by PrintStyleRegistry PrintStyleManager

    } // end Bentley.MicroStation.Print namespace
