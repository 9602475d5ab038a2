using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Bentley.Ustn.Element;

namespace Bentley.topoGRAPH.Core
{
    /// <summary>
    /// Represents a DGN file model containing TopoGRAPH projects.
    /// </summary>
    public partial class TGProjectDataModel : TGModel, ITGProjectDataModel
    {
        #region private operations

        /// <summary>
        /// Holds 0 until the constructor sets it to 1000.
        /// </summary>
        private int _offsetID = 0;

        #endregion

        /// <summary>
        /// Initializes a new instance of the TGProjectDataModel class.
        /// </summary>
        /// <param name="name"></param>
        public TGProjectDataModel(String name)
            : base(name)
        {
            // If anything in the try block throws before ownsHandle is set, the finally block
            // disposes the base object, so a half-built model does not keep its resources.
            Boolean ownsHandle = false;
            try
            {
                // Sets the starting offset value of 1000 before ownership is confirmed.
                _offsetID = 1000;
                ownsHandle = true;
            }
            finally
            {
                // This is true only when the try block did not finish.
                if (!ownsHandle)
                    base.Dispose(true);
            }
        }

        /// <summary>
        /// Has no work yet. Dispose still calls it so that managed cleanup has one place to live.
        /// </summary>
        private void Cleanup()
        {

        }

        /// <summary>
        /// Returns a static ProjectId Handler id
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("ProjectDataHandlerId")]
        protected unsafe XAttributeHandlerId* this[XAttributeHandlerId* handlerId]
        {
            // Writes a fixed integer into the first four bytes of the caller's buffer and returns
            // the same pointer. The caller must pass a valid, writable handler id.
            get
            {
                *(int*)handlerId = 1495859201;
                // Returns the caller's pointer, not a new allocation.
                return handlerId;
            }
        }

        /// <summary>
        /// Releases resources associated with an instance of a TGProjectDataModel object.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Managed cleanup runs only on an explicit Dispose. Finalization goes straight to the
            // base class.
            if (disposing)
            {
                // The finally block makes sure the base class releases its unmanaged state even if
                // Cleanup throws.
                try
                {
                    // Dispose managed resources.
                    Cleanup();
                }
                finally
                {
                    // Dispose unmanaged resources.
                    base.Dispose(disposing);
                }
            }
            else
                base.Dispose(disposing);
        }
    }
}
