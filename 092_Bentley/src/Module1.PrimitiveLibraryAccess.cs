using System;
using System.Runtime.InteropServices;
using Bentley.PrintPreparation;

internal partial class Module1
{
    #region PrimitiveLibraryAccess

    // Return the active runtime info, or if none, the default one.
    internal static unsafe FrameRuntimeInfo* GetFrameRuntimeInfo()
    {
        // A null active runtime info falls back to the default, so the caller sees null only when
        // both are null.
        if (ActiveRuntimeInfo != null)
            {
            return ActiveRuntimeInfo;
            }
        return DefaultRuntimeInfo;
    }

    // Test whether one wide string is ordered before (-1), equal to (0) or after (1) another.
    internal static unsafe int CompareWString(Bentley.WString* e, Bentley.WString* other)
        {
        short* second = (short*) GetNativeWStringBuffer((std.NativeWString*) other);
        short* first = (short*) GetNativeWStringBuffer((std.NativeWString*) e);
        short firstUnit = *first;
        short secondUnit = *second;
        // Both buffers must be zero-terminated; the loop stops at the first differing unit or at a
        // shared terminator. Units are compared as signed shorts, so a unit of 0x8000 or above
        // sorts before a plain ASCII one.
        while (firstUnit >= secondUnit)
            {
            if (firstUnit > secondUnit)
                {
                return 1;
                }
            // Here firstUnit equals secondUnit, so a zero means both strings ended together and are
            // equal.
            if (firstUnit == 0)
                {
                return 0;
                }
            first++;
            second++;
            firstUnit = *first;
            secondUnit = *second;
            }
        // The loop leaves only when the first string's unit is smaller, which includes the first
        // string ending before the second.
        return -1;
        }

    // Return the active model.
    internal static unsafe Bentley.Ustn.DgnModelRef* GetActiveModelRef(FrameRuntimeInfo* e)
    {
        return mdlModelRef_getActive();
    }

    // Test whether the point lies inside the frame area identified by the key.
    internal static unsafe int HitTestArea(FrameRuntimeInfo* e, _dPoint3d* point, uint areaKey)
    {
        FrameArea* area = GetFrameArea(e, areaKey);
        if (area != null)
            return IsPointInFrameArea(area, point);

        // 32768 is the failure code returned throughout this module when the runtime info, an area
        // or an entry is not found.
        return 32768;
    }

    // Get the current value of a user text parameter.
    internal static unsafe string GetUserText(FrameRuntimeInfo* e, string key)
        {
        // The runtime info's handle must already point at a UserTextInfo; an empty or freed handle
        // has no target to index.
        return GetUserTextInfo(&e->SendToImageInfoList)[key];
        }

    // Set the value of a user text param as specified by the key and value
    internal static unsafe void SetUserText(FrameRuntimeInfo* e, string key, string newValue)
        {
        GetUserTextInfo(&e->SendToImageInfoList)[key] = newValue;
        }

    internal static unsafe msclr.UserTextHandle* AllocUserTextHandle(msclr.UserTextHandle* slot)
        {
        // The handle starts with a null target and stays that way until SetUserTextTarget fills it
        // in.
        GCHandle handle = GCHandle.Alloc(null);
        slot->gcHandle = (IntPtr) handle;
        return slot;
        }

    internal static unsafe void FreeUserTextHandle(msclr.UserTextHandle* slot)
        {
        nint handleValue = slot->gcHandle;
        GCHandle handle = (GCHandle) handleValue;
        // Every handle must be freed exactly once; zeroing the field afterwards marks the slot as
        // empty.
        handle.Free();
        slot->gcHandle = 0;
        }

    internal static unsafe msclr.UserTextHandle* SetUserTextTarget(msclr.UserTextHandle* slot, UserTextInfo userText)
        {
        nint handleValue = slot->gcHandle;
        GCHandle handle = (GCHandle) handleValue;
        
        // Retargeting keeps the same handle, so native code holding this slot sees the new object
        // without being updated.
        handle.Target = userText;
            
        return slot;
        }

    // Convert a handle into the managed object it holds.
    internal static unsafe UserTextInfo GetUserTextInfo(msclr.UserTextHandle* slot)
        {
        nint handleValue = slot->gcHandle;
        GCHandle handle = (GCHandle) handleValue;
        return (UserTextInfo) handle.Target; 
        }   

    // Convert a handle into the managed object it holds.
    internal static unsafe UserTextInfo GetUserTextInfoCopy(msclr.UserTextHandle* slot)
        {
        nint handleValue = slot->gcHandle;

        GCHandle handle = (GCHandle) handleValue;
        return (UserTextInfo) handle.Target;
        }

    internal static unsafe msclr.GcBoxHandle* AllocGcBoxHandle(msclr.GcBoxHandle* slot)
        {
        GCHandle handle = GCHandle.Alloc(null);
        slot->gcHandle = (IntPtr) handle;
        return slot;
        }

    internal static unsafe void FreeGcBoxHandle(msclr.GcBoxHandle* slot)
        {
        nint handleValue = slot->gcHandle;
        GCHandle handle = (GCHandle) handleValue;
        handle.Free();
        slot->gcHandle = 0;
        }

    // Frame Error Handling Functions
    // Reset our message field.
    internal static unsafe void ClearExceptionText(FrameException* e)
        {
        Bentley.WString* info = &e->Memo;
        ClearNativeWString((std.NativeWString*) info);
        return;
        }

    // Test whether the frame output has been modified.
    internal static unsafe bool IsOutputModified
        (FrameOutput* pOutput)
        {
        return pOutput->Modified != 0;
        }

    // Get the frame output model.
    internal static unsafe Bentley.Ustn.DgnModelRef* GetOutputModelRef(FrameOutput* pOutput)
        {
        return pOutput->OutputModel;
        }
    

    // Return the work area for the supplied scanner.
    internal static unsafe void* GetScannerTargetPointer(FrameScanner* e)
    {
        void* v;
        if (e->WorkList != null)
        {
            v = e->WorkList;
        }
        else
        {
            v = e->ScanList;
        }
        return v;
    }     

    // This is the callback function invoked by the mdlModify_elementSingle callback.
    internal static unsafe int ModifyScannedElement(IElementRef* elemRef, FrameScanner* scanner, scanCriteria* scanCrit)
    {
        uint filePos = elementRef_getFilePos(elemRef);
        // The element is modified at its file position in the scanner's model, using the work list
        // when one exists and otherwise the scan list.
        mdlModify_elementSingle(mdlScanCriteria_getModel(scanner->model), filePos, 1, 2, GetScannerTargetPointer(scanner), scanner, 0);
        // The result comes from the scanner's status field, which the modify callback sets, and
        // not from the modify call itself.
        return scanner->status; 
    }

    // This is the callback function invoked by the mdlElmdscr_operation.
    internal static unsafe int ApplyScannerOperation(msElementDescr* descr, FrameScanner* scanner, scanCriteria* scanCrit)
    {
        int operation = scanner->operation;
        return mdlElmdscr_operation(descr, GetScannerTargetPointer(scanner), scanner, operation);
    }

    // Run the config scan callback over the element descriptor.
    internal static unsafe int ApplyScanOperation(msElementDescr* pDescr, configscaninfo* pInfo, scanCriteria* pScan)
    {
        // The operation result is dropped, so this callback always reports 0 to the scan.
        mdlElmdscr_operation(pDescr, (void*) ConfigScanCallback, pInfo, 11);
        return 0;
    }
    #endregion // PrimitiveLibraryAccess

    #region FramesGUI

    // Get the area object associated with this output.
    internal static unsafe FrameArea* GetGuiOutputArea(GuiOutput* pFrameOutput)
    {
        return pFrameOutput->FrameArea;
    }
    #endregion //FramesGUI
}
