/*
 * A tree node that stores a tri-state check value and an enabled flag and keeps StateImageIndex in
 * step with both, so HudMarkerTriStateTreeView shows the matching image. New nodes start enabled
 * in state None.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Bentley.ViewAttributesDialog.Core
    {
    internal sealed partial class TriStateTreeNode : TreeNode
        {
        #region Member Data
        private TriStateTreeNodeState m_checkState = TriStateTreeNodeState.None;
        private bool m_isEnabled = true;
        #endregion // Member Data

        #region Accessors/Mutators
        public bool GetIsEnabled()
            {
            return this.m_isEnabled;
            }

        /// <summary>
        /// Acts only on a real change. Disabling sets gray text on a window background, which the
        /// owner-drawn tree uses in place of its own colours; enabling resets both colours to Empty
        /// so the tree's colours apply again.
        /// </summary>
        public void SetIsEnabled(bool value)
            {
            if (value != m_isEnabled)
                {
                this.m_isEnabled = value;
                if (value)
                    {
                    this.ForeColor = Color.Empty;
                    this.BackColor = Color.Empty;
                    }
                else
                    {
                    this.ForeColor = SystemColors.GrayText;
                    this.BackColor = SystemColors.Window;
                    }

                // Setting the current state again recomputes the image index for the new flag.
                this.SetCheckState(this.GetCheckState());
                }
            }

        public TriStateTreeNodeState GetCheckState()
            {
            return this.m_checkState;
            }

        /// <summary>
        /// State images: 0 none, 1 unchecked, 2 checked, 3 mixed; a disabled node shows 4 to 6.
        /// </summary>
        public void SetCheckState(TriStateTreeNodeState value)
            {
            this.m_checkState = value;
            // Example: a disabled node whose state casts to 2 gets index 2 + 3 = 5, while None
            // stays 0 whatever the flag.
            this.StateImageIndex = (this.m_isEnabled || TriStateTreeNodeState.None == value) ? (int)value : (int)value + 3;
            }
        #endregion
        
        #region Construction
        public TriStateTreeNode(string label, string imageKey, object tag) : base(label)
            {
            this.ImageKey = imageKey;
            this.SelectedImageKey = imageKey;
            this.Tag = tag;
            }
        #endregion
        } // class TriStateTreeNode
    }
