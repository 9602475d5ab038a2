internal partial class Module1
{
    /// <summary>
    /// Frees a native block by pointer. ClearFindReplaceMgrBuffer, ResetFindReplaceState and
    /// FinishFindReplace use it on the pointers stored at offsets 12 and 88 of the manager, and
    /// zero each slot afterwards so a later call sees zero and skips the free.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("ustation.dll", EntryPoint = "ustn_delete", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void delete(void* p0);

    /// <summary>
    /// Returns the found count from a TextModifyState. FinishFindReplace passes this count,
    /// together with the replace count, to the results prompt.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("ustation.dll", EntryPoint = "textModifyState_getFoundCount", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int GetFoundCount(FindReplaceText.TextModifyState* state);

    /// <summary>
    /// Returns the replace count from the same TextModifyState. FinishFindReplace reads it before
    /// the state is released.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("ustation.dll", EntryPoint = "textModifyState_getReplaceCount", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int GetReplaceCount(FindReplaceText.TextModifyState* state);

    /// <summary>
    /// Releases a TextModifyState. ResetFindReplaceState calls it with flags 1 and ignores the
    /// returned pointer.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("ustation.dll", EntryPoint = "textModifyState_delete", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* DeleteTextModifyState(FindReplaceText.TextModifyState* state, uint flags);

    /// <summary>
    /// Returns the view manager that DropViewTransients works on.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("ustation.dll", EntryPoint = "viewManager_get", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe Bentley.Ustn.IViewManager* GetViewManager();

    /// <summary>
    /// Removes a transients object from the views. ResetFindReplaceState passes the manager itself
    /// as that object.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("ustation.dll", EntryPoint = "viewManager_dropTransients", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void DropViewTransients(Bentley.Ustn.IViewManager* viewManager, Bentley.Ustn.IViewTransients* transients);

    /// <summary>
    /// Reports whether the given fence manager has an active fence. UpdateFenceStateForChange uses
    /// it only for change type 18.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("ustation.dll", EntryPoint = "fenceManager_isActive", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static extern unsafe bool IsFenceActive(Bentley.Ustn.IFenceManager* fenceManager);

    /// <summary>
    /// Returns the fence manager that IsFenceActive queries.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("ustation.dll", EntryPoint = "fenceManager_get", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe Bentley.Ustn.IFenceManager* GetFenceManager();

    /// <summary>
    /// Native entry point that CallBaseToolHandler reaches, passing the tool cast to its
    /// element-set base type.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("ustation.dll", EntryPoint = "elementSetTool_install", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void InvokeElementSetToolBase(MstnElementSetTool* tool);

    // -------------------------------------------------------
    // TextModifier model reference
    // -------------------------------------------------------
    internal static unsafe Bentley.Ustn.DgnModelRef* GetTextModifierModelRef(TextModifier* modifier)
    {
        // Reads a pointer-sized field at byte offset 44 of the modifier and returns it as the
        // model ref. There is no null check, so the caller must pass a valid modifier.
        return *(Bentley.Ustn.DgnModelRef**)((nint)modifier + 44);
    }

    // -------------------------------------------------------
    // Keeps the dialog's fence state in step with fence changes
    // -------------------------------------------------------
    internal static unsafe void UpdateFenceStateForChange(int changeType)
    {
        // With no application object the method does nothing, so fence changes that arrive before
        // setup or after teardown are ignored.
        if (null != FindReplaceText.FindReplaceTextApp.Application)
        {
            bool fenceActive;
            // Maps the change type to a fence state: 0 gives false, 1 gives true, and 18 asks the
            // fence manager. Any other value returns early and leaves the dialog as it is; for
            // example, a change type of 5 causes no update.
            switch (changeType)
            {
            case 0:
                fenceActive = false;
                break;
            case 1:
                fenceActive = true;
                break;
            case 18:
                fenceActive = IsFenceActive(GetFenceManager());
                break;
            default:
                return;
            }

            // When no dialog is active, the computed fence state is dropped.
            FindReplaceText.Findreplacetextui dialog = FindReplaceText.FindReplaceTextApp.Application.ActiveDialog;
            if (null != dialog)
            {
                dialog.UpdateFenceState(fenceActive);
            }
        }
    }

    internal static unsafe void ClearFindReplaceMgrBuffer(FindReplaceText.FindReplaceMgr* mgr)
    {
        // Offset 12 holds the buffer that ShowUserPromptForm reads as ViewGeomInfo. The slot is
        // zeroed after the free, so calling this twice frees the buffer only once.
        uint buffer = (uint)(*(int*)((nint)mgr + 12));
        if (buffer != 0u)
        {
            delete((void*)buffer);
            *(int*)((nint)mgr + 12) = 0;
        }
    }

    internal static unsafe void SetFindReplaceActive(FindReplaceText.FindReplaceMgr* mgr, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool value)
    {
        // Calls ToggleFenceMode only when the value at offset 8 disagrees with the requested state: equal to 2
        // when turning off, not 2 when turning on. The active flag at offset 79 is written in
        // every case.
        if (!value)
        {
            if (*(int*)((nint)mgr + 8) == 2)
            {
                ToggleFenceMode(mgr);
            }
        }
        else if (*(int*)((nint)mgr + 8) != 2)
        {
            ToggleFenceMode(mgr);
        }
        *(bool*)((nint)mgr + 79) = value;
    }

    // -------------------------------------------------------
    // Shows the results prompt over the active dialog
    // -------------------------------------------------------
    internal static unsafe void ShowUserPromptForm(FindReplaceText.FindReplaceMgr* mgr, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool aborted, int foundCount, int replaceCount)
    {
        // Application is dereferenced without a null check, unlike in UpdateFenceStateForChange,
        // so callers must make sure the application object exists.
        FindReplaceText.Findreplacetextui dialog = FindReplaceText.FindReplaceTextApp.Application.ActiveDialog;
        if (null != dialog)
        {
            // Builds the prompt from the buffer at offset 12 read as ViewGeomInfo, the aborted
            // flag, both counts, and the byte at offset 92 as the starting restore choice. The
            // using block disposes the form once the modal dialog closes.
            using (FindReplaceText.fruserprompt prompt = new FindReplaceText.fruserprompt((FindReplaceText.ViewGeomInfo*)*(int*)((nint)mgr + 12), aborted, foundCount, replaceCount, *(byte*)((nint)mgr + 92) != 0))
            {
                // The form is attached to the application before it is shown modally over the
                // active dialog.
                prompt.AttachAsTopLevelForm(FindReplaceText.FindReplaceTextApp.Application, false);
                // ShowDialog blocks until the user closes the prompt. Only then is ResotreView
                // read and stored at offset 92, so the user's choice becomes the starting value
                // for the next prompt.
                prompt.ShowDialog(dialog);
                *(bool*)((nint)mgr + 92) = prompt.ResotreView();
            }
        }
    }

    // -------------------------------------------------------
    // Enables the replace button on the active dialog
    // -------------------------------------------------------
    internal static unsafe void SetReplaceButtonEnabled(FindReplaceText.FindReplaceMgr* mgr, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool enable)
    {
        // With no active dialog the request is silently dropped.
        FindReplaceText.Findreplacetextui dialog = FindReplaceText.FindReplaceTextApp.Application.ActiveDialog;
        if (null != dialog)
        {
            dialog.SetReplaceButtonState(enable);
        }
    }

    // -------------------------------------------------------
    // Frees the locate state and removes the view transients
    // -------------------------------------------------------
    internal static unsafe void ResetFindReplaceState(FindReplaceText.FindReplaceMgr* mgr)
    {
        // Cleanup runs only when the byte at offset 93 is zero and the state pointer at offset 4
        // is set. Otherwise nothing is freed and the view transients stay in place. Inside the
        // block, the collector at 88, the state at 4 and the buffer at 12 are released in that
        // order, and each slot is zeroed. Because the state slot is zeroed, a second call fails
        // the guard and does nothing.
        if (*(byte*)((nint)mgr + 93) == 0 && 0 != *(int*)((nint)mgr + 4))
        {
            uint collector = (uint)(*(int*)((nint)mgr + 88));
            if (collector != 0u)
            {
                delete((void*)collector);
                *(int*)((nint)mgr + 88) = 0;
            }
            uint state = (uint)(*(int*)((nint)mgr + 4));
            if (state != 0u)
            {
                // Flags 1 is passed to the native delete; the value it returns is not used.
                DeleteTextModifyState((FindReplaceText.TextModifyState*)state, 1u);
                *(int*)((nint)mgr + 4) = 0;
            }
            uint buffer = (uint)(*(int*)((nint)mgr + 12));
            if (buffer != 0u)
            {
                delete((void*)buffer);
                *(int*)((nint)mgr + 12) = 0;
            }
            // The manager pointer itself is passed as the transients object. The drop happens only
            // inside the guarded block, so when the guard fails the transients remain.
            DropViewTransients(GetViewManager(), (Bentley.Ustn.IViewTransients*)mgr);
        }
    }

    // -------------------------------------------------------
    // Ends a find/replace session, optionally prompting with the results
    // -------------------------------------------------------
    internal static unsafe void FinishFindReplace(FindReplaceText.FindReplaceMgr* mgr, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool prompt)
    {
        // The prompt block runs only when a prompt is requested and the buffer at offset 12
        // exists, because the prompt reads that buffer. The counts are read from the state before
        // anything is freed. For example, with prompt true, a buffer present and a zero state, no
        // prompt is shown, but the buffer is still freed.
        if (prompt && 0 != *(int*)((nint)mgr + 12))
        {
            uint state = (uint)(*(int*)((nint)mgr + 4));
            if (0u != state)
            {
                ShowUserPromptForm(mgr, true, GetFoundCount((FindReplaceText.TextModifyState*)state), GetReplaceCount((FindReplaceText.TextModifyState*)state));
            }
            // The buffer is freed here, after the prompt has used it, so ResetFindReplaceState
            // later finds offset 12 already zero.
            uint buffer = (uint)(*(int*)((nint)mgr + 12));
            if (buffer != 0u)
            {
                delete((void*)buffer);
                *(int*)((nint)mgr + 12) = 0;
            }
        }
        // Highlighting is dropped and replace mode is left before the reset frees the state,
        // collector and buffer that those steps may still reference.
        DropMatchHighlight(mgr);
        LeaveReplaceMode(mgr);
        ResetFindReplaceState(mgr);
    }

    /// <summary>
    /// Returns false, so the tool does not ask for an accept point.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool NeedAcceptPoint(FindReplaceTextTool* tool)
    {
        return false;
    }

    /// <summary>
    /// Returns false, so no data point is needed to make the selection.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool NeedPointForSelection(FindReplaceTextTool* tool)
    {
        return false;
    }

    /// <summary>
    /// Returns USES_SS_Required: the tool requires a selection set.
    /// </summary>
    internal static unsafe MstnElementSetTool.UsesSelection GetSelectionUsage(FindReplaceTextTool* tool)
    {
        return MstnElementSetTool.UsesSelection.USES_SS_Required;
    }

    /// <summary>
    /// Returns SOURCE_Pick as the element source.
    /// </summary>
    internal static unsafe MstnElementSetTool.ElemSource GetElementSource(FindReplaceTextTool* tool)
    {
        return MstnElementSetTool.ElemSource.SOURCE_Pick;
    }

    /// <summary>
    /// Returns false, so no dynamics are shown while the tool runs.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool WantDynamics(FindReplaceTextTool* tool)
    {
        return false;
    }

    /// <summary>
    /// Forwards to the native element-set tool handler, passing the tool as its base type.
    /// </summary>
    internal static unsafe void CallBaseToolHandler(FindReplaceTextTool* tool)
    {
        InvokeElementSetToolBase((MstnElementSetTool*)tool);
    }

    /// <summary>
    /// Has an empty body, so a reset leaves the tool and the manager state unchanged.
    /// </summary>
    internal static unsafe void OnToolReset(FindReplaceTextTool* tool)
    {
    }
}
