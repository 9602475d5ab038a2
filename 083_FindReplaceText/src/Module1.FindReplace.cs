using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;
using FindReplaceText;

// The add-in's native half: the find/replace manager, its search state and the host calls it makes.
internal partial class Module1
{
    internal static string s_searchString = "";
    private static string s_replaceString = "";

    [DllImport ("ustation.dll", EntryPoint = "ustn_new", CallingConvention = CallingConvention.Cdecl)]
    public static extern unsafe void* @new (uint size);

    [DllImport ("ustation.dll", EntryPoint = "fenceManager_getLock", CallingConvention = CallingConvention.Cdecl)]
    private static extern unsafe int GetFenceLock (Bentley.Ustn.IFenceManager* fenceManager, int lockId);

    [DllImport ("ustation.dll", EntryPoint = "mdlParams_setLock", CallingConvention = CallingConvention.Cdecl)]
    public static extern void mdlParams_setLock (int value, int lockId);

    // -------------------------------------------------------
    // Host calls
    // -------------------------------------------------------
    internal static unsafe Bentley.Ustn.IFenceManager* GetActiveFenceManager ()
    {
        return GetFenceManager ();
    }

    [return: MarshalAs (UnmanagedType.U1)]
    internal static unsafe bool HasActiveFence (Bentley.Ustn.IFenceManager* fenceManager)
    {
        return IsFenceActive (fenceManager);
    }

    /// <summary>The fence void lock (513).</summary>
    internal static unsafe bool GetFenceVoidLock (Bentley.Ustn.IFenceManager* fenceManager)
    {
        return 0 != GetFenceLock (fenceManager, 513);
    }

    /// <summary>The fence overlap lock (511).</summary>
    internal static unsafe bool GetFenceOverlapLock (Bentley.Ustn.IFenceManager* fenceManager)
    {
        return 0 != GetFenceLock (fenceManager, 511);
    }

    /// <summary>The fence clip lock (512).</summary>
    internal static unsafe bool GetFenceClipLock (Bentley.Ustn.IFenceManager* fenceManager)
    {
        return 0 != GetFenceLock (fenceManager, 512);
    }

    internal static int mdlVersion_getProductID ()
    {
        return 0;
    }

    internal static int featureAspect_isAllowed (int aspect)
    {
        return 0;
    }

    internal static IntPtr mdlModelRef_getActive ()
    {
        return ModelReference.Active.Handle;
    }

    internal static int mdlModelRef_isReadOnly (IntPtr modelRef)
    {
        ModelReference model = ModelReference.FromHandle (modelRef);
        return null != model && model.IsReadOnly ? 1 : 0;
    }

    internal static unsafe void mdlSystem_journalKeyin (sbyte* keyin)
    {
    }

    /// <summary>Queues a keyin to the host as if typed: here it runs at once.</summary>
    internal static unsafe int mdlInput_sendKeyinExtended (sbyte* keyin, int literal, int position, int taskId, int source, int flags, int queue)
    {
        HostSession.ProcessKeyin (new string (keyin));
        return 0;
    }

    // -------------------------------------------------------
    // The manager
    // -------------------------------------------------------
    internal static unsafe FindReplaceMgr* ConstructFindReplaceMgr (FindReplaceMgr* mgr)
    {
        *mgr = new FindReplaceMgr ();
        mgr->m_mode = Mode.ACTIVE_MODEL;
        mgr->m_searchSpeed = 8.0;
        mgr->m_restoreView = true;
        return mgr;
    }

    internal static void SetSearchString (string text)
    {
        s_searchString = text ?? "";
    }

    internal static void SetReplaceString (string text)
    {
        s_replaceString = text ?? "";
    }

    /// <summary>Forgets the current match: the next search starts from the first element again.</summary>
    internal static unsafe void ResetCache (FindReplaceMgr* mgr)
    {
        if (mgr->m_modifying)
            return;
        ReleaseFoundElement (mgr);
        ResetFindReplaceState (mgr);
    }

    internal static unsafe void ReleaseFoundElement (FindReplaceMgr* mgr)
    {
        TextModifyState* state = (TextModifyState*)mgr->m_state;
        if (null != state)
            state->m_elementId = 0;
    }

    /// <summary>Turns searching inside the fence on or off.</summary>
    internal static unsafe void ToggleFenceMode (FindReplaceMgr* mgr)
    {
        mgr->m_mode = Mode.FENCE == mgr->m_mode ? Mode.ACTIVE_MODEL : Mode.FENCE;
        ResetCache (mgr);
    }

    /// <summary>Drops the highlight of the current match.</summary>
    internal static unsafe void DropMatchHighlight (FindReplaceMgr* mgr)
    {
        ReleaseFoundElement (mgr);
    }

    /// <summary>Leaves the replace mode: the replace button is off until the next match.</summary>
    internal static unsafe void LeaveReplaceMode (FindReplaceMgr* mgr)
    {
        SetReplaceButtonEnabled (mgr, false);
    }

    /// <summary>The pattern the settings make of the search string; null when it is empty or not a valid expression.</summary>
    private static unsafe Regex GetPattern (FindReplaceMgr* mgr)
    {
        if (string.IsNullOrEmpty (s_searchString))
            return null;
        string pattern = mgr->m_searchRegex ? s_searchString : Regex.Escape (s_searchString);
        if (mgr->m_wholeWord)
            pattern = @"\b(?:" + pattern + @")\b";
        try
        {
            return new Regex (pattern, mgr->m_matchCase ? RegexOptions.None : RegexOptions.IgnoreCase);
        }
        catch (ArgumentException ex)
        {
            FindReplaceTextApp.Application.MessageCenter.ShowErrorMessage ("Invalid regular expression: " + s_searchString, ex.Message, false);
            return null;
        }
    }

    /// <summary>The text elements the search looks at: those of the fence, the selection or the active model.</summary>
    private static unsafe List<Element> GetCandidates (FindReplaceMgr* mgr)
    {
        IEnumerable<Element> elements;
        if (Mode.FENCE == mgr->m_mode)
            elements = Bentley.MicroStation.InteropServices.Utilities.ComApp.ActiveDesignFile.Fence.GetContents ().BuildArrayFromContents ().Select (e => Element.FromElementId (e.ID));
        else if (SelectionSet.Elements.Count > 0)
        {
            mgr->m_mode = Mode.ACTIVE_SELECTION;
            elements = SelectionSet.Elements;
        }
        else
        {
            mgr->m_mode = Mode.ACTIVE_MODEL;
            elements = ModelReference.Active.Elements;
        }
        return elements.Where (e => (Element.ElementType.TEXT == e.Type || Element.ElementType.TEXT_NODE == e.Type) && null != e.Text).ToList ();
    }

    private static unsafe TextModifyState* GetState (FindReplaceMgr* mgr)
    {
        if (0 == mgr->m_state)
        {
            TextModifyState* state = (TextModifyState*)@new ((uint)sizeof (TextModifyState));
            *state = new TextModifyState ();
            mgr->m_state = (int)state;
        }
        return (TextModifyState*)mgr->m_state;
    }

    /// <summary>Finds the next match after the current one and shows it; false when there is none left.</summary>
    private static unsafe bool FindNext (FindReplaceMgr* mgr)
    {
        if (Mode.FENCE == mgr->m_mode && !IsFenceActive (GetFenceManager ()))
        {
            FindReplaceTextApp.Application.MessageCenter.ShowErrorMessage ("No fence is active", null, false);
            return false;
        }
        Regex pattern = GetPattern (mgr);
        if (null == pattern)
            return false;
        TextModifyState* state = GetState (mgr);
        List<Element> candidates = GetCandidates (mgr);
        int start = 0;
        int from = 0;
        if (0 != state->m_elementId)
        {
            start = candidates.FindIndex (e => e.ElementId == state->m_elementId);
            from = state->m_position + Math.Max (state->m_length, 1);
            if (start < 0)
            {
                start = 0;
                from = 0;
            }
        }
        for (int i = start; i < candidates.Count; i++, from = 0)
        {
            string text = candidates[i].Text;
            Match match = from <= text.Length ? pattern.Match (text, from) : Match.Empty;
            if (match.Success)
            {
                state->m_elementId = candidates[i].ElementId;
                state->m_position = match.Index;
                state->m_length = match.Length;
                state->m_foundCount++;
                FindReplaceTextApp.Application.MessageCenter.ShowInfoMessage ("Found \"" + match.Value + "\" in \"" + text + "\"", null, false);
                SetReplaceButtonEnabled (mgr, true);
                return true;
            }
        }
        state->m_elementId = 0;
        return false;
    }

    /// <summary>Searches with the dialog's settings: the next match is found and shown, or the search ends.</summary>
    internal static unsafe void UpdateForCommit (FindReplaceMgr* mgr)
    {
        if (!FindNext (mgr) && 0 != mgr->m_state)
            ReportEnd (mgr);
    }

    /// <summary>Replaces the current match; false when there is none or the model is read-only.</summary>
    internal static unsafe bool ReplaceText (FindReplaceMgr* mgr)
    {
        TextModifyState* state = (TextModifyState*)mgr->m_state;
        Element element = null == state || 0 == state->m_elementId ? null : Element.FromElementId (state->m_elementId);
        Regex pattern = GetPattern (mgr);
        if (null == element || null == pattern || ModelReference.Active.IsReadOnly)
            return false;
        Match match = pattern.Match (element.Text, state->m_position);
        if (!match.Success || match.Index != state->m_position)
            return false;
        string replacement = mgr->m_searchRegex ? match.Result (s_replaceString) : s_replaceString;
        mgr->m_modifying = true;
        element.Text = element.Text.Substring (0, match.Index) + replacement + element.Text.Substring (match.Index + match.Length);
        mgr->m_modifying = false;
        state->m_length = replacement.Length;
        state->m_position = match.Index + replacement.Length - Math.Max (replacement.Length, 1);
        state->m_replaceCount++;
        SetReplaceButtonEnabled (mgr, false);
        return true;
    }

    internal static unsafe void AcceptReplace (FindReplaceMgr* mgr)
    {
        ReplaceText (mgr);
    }

    /// <summary>Replaces every match from the current one on, then reports the counts.</summary>
    internal static unsafe void ReplaceAll (FindReplaceMgr* mgr)
    {
        while (FindNext (mgr))
            ReplaceText (mgr);
        if (0 != mgr->m_state)
            ReportEnd (mgr);
    }

    /// <summary>Replaces every match in the fence, the selection or the model, from the first one.</summary>
    internal static unsafe void ChangeAllFiltered (FindReplaceMgr* mgr)
    {
        ResetCache (mgr);
        ReplaceAll (mgr);
    }

    private static unsafe void ReportEnd (FindReplaceMgr* mgr)
    {
        TextModifyState* state = (TextModifyState*)mgr->m_state;
        int found = GetFoundCount (state);
        int replaced = GetReplaceCount (state);
        FindReplaceTextApp.Application.MessageCenter.ShowInfoMessage (0 == replaced ? String.Format ("Search complete: {0} found", found) : String.Format ("Search complete: {0} of {1} replaced", replaced, found), null, false);
        FinishFindReplace (mgr, true);
    }
}
