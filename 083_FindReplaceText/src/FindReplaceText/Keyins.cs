namespace FindReplaceText
{
    public partial class Keyins
    {
        static public void SetDialogSearchString (string unparsed)
        {
            Module1.SetSearchString (unparsed);
            unsafe { Module1.ResetCache (FindReplaceTextApp.Application.State); }
            if (null != FindReplaceTextApp.Application.ActiveDialog)
                FindReplaceTextApp.Application.ActiveDialog.UpdateSearchString ();
        }

        static public void SetDialogReplaceString (string unparsed)
        {
            Module1.SetReplaceString (unparsed);
        }

        unsafe static public void ChangeSingle (string unparsed)
        {
            FindReplaceMgr* mgr = FindReplaceTextApp.Application.State;
            if (0 == mgr->m_state || 0 == ((TextModifyState*)mgr->m_state)->m_elementId)
                Module1.UpdateForCommit (mgr);
            Module1.ReplaceText (mgr);
            Module1.UpdateForCommit (mgr);
        }
    }
}
