namespace Bentley.ViewAttributesDialog.Core
{
    using System;
    using System.Drawing;

    using Bentley.UI.Controls.WinForms.GroupPanel;

    /// <summary>
    /// A specialized group panel container that provides additional functionality and allows
    /// the ViewAttributesDialog to rotate the states of the groups between views an delve
    /// deeper into the gv groups UI elements.
    /// </summary>
    internal sealed class ViewAttributesGPContainer : GroupPanelContainer
    {
        // Instance Variables:
        private Size m_recallSize;

        /// <summary>
        /// Getter & setter for custom persistent state recall height - there are no
        /// implications of the widths being recalled as well, this container is not
        /// expected to need to be resizable because of it's positioning in the
        /// ViewAttributes dialog as well as the style of user menuing in the dialog.
        /// </summary>
        public Size RecallSize
        {
            get
            {
                return m_recallSize;
            }
            set
            {
                // This value is only written to persistent data when the container is disposed.
                m_recallSize = value;
            }
        }

        /// <summary>
        /// Extension of the base framework class. Calls all setup for a common open close /
        /// touch interface for view attributes in the ViewAttributes dialog using group
        /// panel headers and individual visual item management. Most subentity views are
        /// controlled by this alone.
        /// </summary>
        public ViewAttributesGPContainer()
            : base("ViewAttributesDialogMainGroupContainer")
        {
            // If any setup step throws, the finally block disposes the base container so that a
            // half-built control is not leaked.
            bool constructedSuccessfully = false; // Handle deallocations here for robustness.
            try
            {
                // Layout is suspended while the option properties are set, so they are applied in
                // a single pass on ResumeLayout.
                this.SuspendLayout();

                // Atrributes for managing panel collections.
                this.AllowGroupHeaderContextMenuManagement = true;
                this.AllowGroupPanelShowHide = true;

                // Atrributes for managing panel elements.
                this.AllowMultipleOpenGroups = true;
                this.AllowGroupPanelReordering = true;
                this.AutoOpenOptions = GroupAutoOpenOptions.ButtonGroup;

                this.LayoutPreset = GroupLayoutPreset.ManualGroupSizerButtons;

                // Provide recall of state between views.
                this.RestoreCustomPersistentData();

                // Passing false defers the actual layout until the container is placed in its
                // parent.
                this.ResumeLayout(false);

                constructedSuccessfully = true;
            }
            finally
            {
                // Success leaves the container alive; only a failure path disposes it.
                if (!constructedSuccessfully)
                {
                    // Dispose in order of dependency.
                    base.Dispose(true);
                }
            }
        }

        /// <summary>
        /// Records the persistent size of the group container. This container never allows
        /// user resizing, so its size is a finite snapshot of it's state that restores when
        /// views change (And other events that contain it).
        /// </summary>
        private void RecordCustomPersistentData()
        {
            // Assemble the state of user resizing for the container from pieces to a single
            //  string.
            this.SetCustomPersistentData(
                String.Format("{0:g}x{1:g}",
                              m_recallSize.Width,
                              m_recallSize.Height));
        }

        /// <summary>
        /// Restores the persistent size of the group container. This container never allows
        /// user resizing, so its size is a finite snapshot of it's state that restores when
        /// views change (And other events that contain it).
        /// </summary>
        private void RestoreCustomPersistentData()
        {
            // The size is reset first, so missing or malformed data leaves Size.Empty rather than
            // a stale size.
            m_recallSize = Size.Empty;

            // Get the previously recorded resizing information as a string.
            string state = this.GetCustomPersistentData();
            if (!String.IsNullOrEmpty(state))
            {
                // Convert the string to its base state of operation - return state in a
                //  variable.
                string[] tokens = state.Split(new char[] { 'x' });
                // Exactly one 'x' separator is required; anything else is ignored.
                if (2 == tokens.Length)
                {
                    int width = -1;
                    int height = -1;

                    // Have to check each token one at a time. The whole string is a simple
                    //  key-value pair string, no fancy or error checking.
                    if (int.TryParse(tokens[0], out width) &&
                        int.TryParse(tokens[1], out height) &&
                        (width > 0) && (height > 0))
                    {
                        // Only positive width and height are accepted, so "0x200" or "-5x10" leave
                        // the recall size empty.
                        m_recallSize = new Size(width, height);
                    }
                }
            }
        }

        // /////////////////////////////////////////////////////////////////////////////
        // Disposal Helpers:
        //

        /// <summary>
        /// Dispose code for the CustomGPanel container, extends disposal only. Calls that the
        /// user close & resize state of the container be saved.
        /// </summary>
        /// <param name="disposing"> Indicates if this function is being called via destruction. </param>
        protected sealed override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    // Record state before the base class disposes the container.
                    this.RecordCustomPersistentData();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                // The finalizer path skips saving, because managed state may already be gone.
                base.Dispose(disposing);
            }
        }
    }
}
