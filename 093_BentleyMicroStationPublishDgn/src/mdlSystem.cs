using Bentley.Internal.MicroStation;

namespace Bentley.MicroStation.PublishDgn
    {
    /// <summary>
    /// The host's native system calls the add-in makes.
    /// </summary>
    internal static unsafe class mdlSystem
        {
        /// <summary>
        /// Descriptor of the application the host is running: the descriptor the host gave this add-in.
        /// </summary>
        internal static void* getCurrMdlDesc ()
            {
            return null == PublishDgnAddIn.Instance ? null : (void*) PublishDgnAddIn.Instance.MdlDesc;
            }

        /// <summary>
        /// The native part of the application's start; the native publishing engine is not part of this build, so
        /// there is nothing to start.
        /// </summary>
        internal static int oldMdlMain (int argc, sbyte** argv)
            {
            return 0;
            }

        /// <summary>
        /// Non-zero when the host can show windows.
        /// </summary>
        internal static int isGraphicsInitialized ()
            {
            return Session.Instance.IsGraphicsInitialized ? 1 : 0;
            }
        }
    }
