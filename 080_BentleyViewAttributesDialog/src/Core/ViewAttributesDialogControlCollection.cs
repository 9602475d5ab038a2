namespace Bentley.ViewAttributesDialog.Core
{
    using System.Reflection;
    using System.Windows.Forms;

    /// <summary>
    /// A nothing new implementation of the WinForms.Control.ControlCollection to be used
    /// in the ViewAttributes dialog to prevent program control code from furthering
    /// developers performing of inappropriate tasks.
    /// </summary>
    [DefaultMemberAttribute("Item")]
    public sealed class ViewAttributesDialogControlCollection
        : Control.ControlCollection
    {
        /// <summary>
        /// This starts false, so every Add throws unless an internal caller explicitly enables the
        /// flag.
        /// </summary>
        private bool m_ignoreConstraints; // militant base2 programmers look away.

        /// <summary>
        /// Internal use by the AddControl functions of the ViewAttribute dialog to
        /// circumvent the constraints controlled by this class.
        /// </summary>
        internal bool IgnoreConstraints
        {
            get
            {
                return m_ignoreConstraints;
            }
            set
            {
                m_ignoreConstraints = value;
            }
        }

        /// <summary>
        /// Construct a new responsive ViewAttributesDialog control collection. This
        /// implementation expects that users never contribute to it directly.
        /// </summary>
        /// <param name="owner"> The owner control of this collection. </param>
        public ViewAttributesDialogControlCollection(Control owner)
            : base(owner)
        {
            m_ignoreConstraints = false;
        }

        /// <summary>
        /// Overloaded add function. Throws an exception to prevent conventional Winform's
        /// control from being unknown to the restraints VADs this control collection should
        /// use.
        /// </summary>
        /// <param name="val"> New control to add. </param>
        public sealed override void Add(Control val)
        {
            // Internal callers must set IgnoreConstraints around their own Add calls; with it off,
            // any direct Add throws.
            if (IgnoreConstraints)
            {
                base.Add(val);
            }
            else
            {
                throw new System.InvalidOperationException("Cannot directly add controls to this control collection.");
            }
        }
    }
}
