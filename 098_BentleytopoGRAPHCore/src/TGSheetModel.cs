using System;
using System.Runtime.InteropServices;
using Bentley.Ustn.Element;
namespace Bentley.topoGRAPH.Core
{
    /// <summary>
    /// Represents a DGN sheet file model
    /// </summary>
      public partial class TGSheetModel : TGModel, ITGSheetModel
    {
        /// <summary>
        /// Initializes a new instance of the TGSheetModel class.
        /// </summary>
        /// <param name="name"></param>
        public TGSheetModel(String name)
            : base(name)
        {

        }

        /// <summary>
        /// Cleans up this object.
        /// </summary>
        private void Cleanup()
        {
        }

        #region Sheet Support

        /// <summary>
        /// Gets a pointer to a Microstation SheetDef structure. The
        /// caller must free the SheetDef pointer by calling FreeSheetDef.
        /// </summary>
        /// <returns></returns>
        private unsafe sheetDef* GetSheetDef()
        {
            // The sheet definition is allocated here and then filled from this model's reference.
            // Ownership passes to the caller, who must release it with FreeSheetDef.
            sheetDef* pSheetDef = Module1.mdlSheetDef_new();
            // The structure is filled in place. It is still returned even though the fill call's
            // result is not checked.
            Module1.mdlModelRef_getSheetDef(this.GetModelRef(), pSheetDef);
            return pSheetDef;
        }

        /// <summary>
        /// Frees a SheetDef returned by GetSheetDef.
        /// </summary>
        /// <returns></returns>
        private unsafe void FreeSheetDef(sheetDef** pSheetDef)
        {
            // Takes the address of the pointer so the free call can act on the caller's variable.
            // Free each definition only once.
            Module1.mdlSheetDef_free(pSheetDef);
        }

        #endregion

        #region IDispose implementation

        /// <summary>
        /// Releases resources associated with an instance of a TGSheetModel object.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Only an explicit Dispose runs Cleanup. The finalizer path releases base resources
            // alone.
            if (disposing)
            {
                // The finally block makes sure base disposal still happens if Cleanup throws.
                try
                {
                    // Dispose managed resources.
                    this.Cleanup();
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
        #endregion  

    }
}
