// Stand-in for the host program: the element information dialog; Reload reads its element's properties again.
namespace Bentley.ElementInfo
{
    public class ElementInfoDialog
    {
        private static ElementInfoDialog s_dialog;

        public static ElementInfoDialog Get ()
        {
            if (null == s_dialog)
                s_dialog = new ElementInfoDialog ();
            return s_dialog;
        }

        public int ReloadCount { get; private set; }

        public void Reload ()
        {
            ReloadCount++;
        }
    }
}
