using Bentley.Internal.MicroStation;

namespace ModelManager
{
    partial class ModelManagerLinkTreeCreator
    {
        /// <summary>The host's active design file.</summary>
        static string ActiveFileName
        {
            get { return Session.Instance.GetActiveFileName (); }
        }
    }
}
