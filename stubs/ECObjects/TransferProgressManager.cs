// Stand-in for the EC framework's UI: the file transfer progress window's timing (milliseconds before it opens and
// after a transfer before it closes; -1: the default).
namespace Bentley.EC.Controls
{
    public static class TransferProgressManager
    {
        public static int OpenDelay { get; set; } = -1;

        public static int CloseDelay { get; set; } = -1;
    }
}
