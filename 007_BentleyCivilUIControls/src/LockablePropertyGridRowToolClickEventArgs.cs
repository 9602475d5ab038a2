using Bentley.ECObjects.Instance;

namespace Bentley.Civil.UI.Controls
{
    /// <summary>
    /// Event arguments that are used when a LockableProeprtyGridTool is clicked
    /// </summary>
    public class LockablePropertyGridRowToolClickEventArgs
        : LockablePropertyGridRowEventArgs
    {
        /// <summary>
        /// Starts false, so the clicked tool runs unless some handler sets Handled to true.
        /// </summary>
        bool m_handled;

        /// <summary>
        /// Internal, so only this assembly can create these arguments.
        /// </summary>
        internal LockablePropertyGridRowToolClickEventArgs
            (string propertyGridRowName, IECPropertyValue propertyValue)
            : base(propertyGridRowName, propertyValue)
        {
        }

        /// <summary>
        /// Get whether the tool that was clicked will be prevented from executing
        /// </summary>
        public bool Handled
        {
            get { return m_handled; }
            set { m_handled = value; }
        }
    }
}
