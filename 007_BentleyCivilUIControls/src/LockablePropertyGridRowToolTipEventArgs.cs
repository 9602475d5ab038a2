using Bentley.ECObjects.Instance;

namespace Bentley.Civil.UI.Controls
{
    /// <summary>
    /// An event argument that is used to set the tooltip for a LockablePropertyGridTool
    /// </summary>
    public class LockablePropertyGridRowToolTipEventArgs
        : LockablePropertyGridRowEventArgs
    {
        /// <summary>
        /// Null until a handler assigns ToolTip. Each assignment replaces the earlier text, so the
        /// last handler to set it wins.
        /// </summary>
        string m_tooTip;

        /// <summary>
        /// Only this assembly can create these arguments.
        /// </summary>
        internal LockablePropertyGridRowToolTipEventArgs
            (string propertyGridRowName, IECPropertyValue propertyValue)
            : base(propertyGridRowName, propertyValue)
        {
        }

        /// <summary>
        /// The string value of the tool tip text
        /// </summary>
        public string ToolTip
        {
            get { return m_tooTip; }
            set { m_tooTip = value; }
        }
    }
}
