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
            Module1.UpdateForCommit (FindReplaceTextApp.Application.State);
            Module1.ReplaceText (FindReplaceTextApp.Application.State);
        }
    }
}
