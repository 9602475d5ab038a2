/*
 * Progress display returned by ISessionManager.ShowCompletionBar; callers update Percent and
 * Title, poll CheckStop, and call Close when done.
 */
namespace Bentley.Civil.CadSystem
    {
    public interface ICompletionBar
        {
        int Percent
            {
            get;
            set;
            }

        string Title
            {
            get;
            set;
            }

        void DisplayMessage( string message );
        bool CheckStop();
        void Close();

        }
    }
