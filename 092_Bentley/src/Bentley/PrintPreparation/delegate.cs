/*
 * Declares two internal delegate types whose parameters are raw pointers to native element
 * descriptors and related structures, so they can only be used from unsafe code; both return int.
 */
using System;

using Bentley.MicroStation;
using Bentley.MicroStation.Elements;
using Bentley.MicroStation.InteropServices;
using Bentley.Interop.MicroStationDGN;
using Bentley.MicroStation.Logging;
using Bentley.Geometry;
using Bentley.UI;
using Bentley.Ustn;


namespace Bentley.PrintPreparation
{
    #region Delegate methods

    unsafe internal delegate int MdlScanElmdscrDelegateUnsafe(msElementDescr* descr, void* arg, scanCriteria* scanCriteria);
    unsafe internal delegate int MdlModifyElmdscrDelegateUnsafe(msElementUnion* el, FrameScanner* scanner, Bentley.Ustn.DgnModelRef* modelRef, msElementDescr* descr, msElementDescr** newDescr, ModifyElementSource elementSource);
    
    #endregion
}
