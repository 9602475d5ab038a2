/*
 * An immutable snapshot of a tree node's label and check state. ECNode takes one before an edit
 * and at each undo or redo, and restores the node from these snapshots on its undo and redo
 * stacks.
 */
namespace Bentley.MicroStation.PublishDgn.TransformationControls
    {
    public sealed class NodeState
        {
        string m_displayLabel;
        bool m_checked;

        public NodeState (string displayLabel, bool isChecked)
            {
            m_displayLabel = displayLabel;
            m_checked = isChecked;
            }

        public string DisplayLabel
            {
            get
                {
                return m_displayLabel;
                }
            }

        public bool Checked
            {
            get
                {
                return m_checked;
                }
            }
        }
    }
