/*
 * A tree node that keeps its own undo and redo history of its text and check state, plus flags for
 * filtering and renaming. Call TrackNodeChanges before an edit to push a NodeState snapshot.
 * ExecuteUndo and ExecuteRedo then move snapshots between the two stacks, and each saves the
 * current state onto the opposite stack before restoring one.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;

namespace Bentley.MicroStation.PublishDgn.TransformationControls
    {
    public class ECNode : TreeNode
        {
        // ECNode can be an SchemaItemTypeNode, ECSchemaNode or an ECClassNode
        NodeType m_nodeType;
        private bool m_isFiltered = false;
        private bool m_isRenamed = false;

        /// <summary>
        /// Set only by the constructor and the DisplayLabel setter; undo and redo change Text but
        /// leave this value as it was.
        /// </summary>
        string m_displayLabel = "";
        /// <summary>
        /// Both stacks should hold only NodeState items, because undo and redo cast each popped
        /// item with as and read it straight away.
        /// </summary>
        Stack m_undoStack;
        Stack m_redoStack;

        public ECNode (string displayLabel)
            : base (displayLabel)
            {
            m_displayLabel = displayLabel;
            m_undoStack = new Stack();
            m_redoStack = new Stack();
            }

        public NodeType Type
            {
            get
                {
                return m_nodeType;
                }
            set
                {
                m_nodeType = value;
                }
            }

        public bool IsFiltered
            {
            get
                {
                return m_isFiltered;
                }
            set
                {
                m_isFiltered = value;
                }
            }

        public bool IsRenamed
            {
            get
                {
                return m_isRenamed;
                }
            set
                {
                m_isRenamed = value;
                }
            }

        public string DisplayLabel
            {
            get
                {
                return m_displayLabel;
                }
            set
                {
                m_displayLabel = value;
                }
            }

        public int UndoStackCount
            {
            get
                {
                return m_undoStack.Count;
                }
            }

        public int RedoStackCount
            {
            get
                {
                return m_redoStack.Count;
                }
            }

        /// <summary>
        /// Replacing a stack here also changes what the count properties, undo and redo use; a null
        /// stack would make them throw.
        /// </summary>
        public Stack UndoStack
            {
            get
                {
                return m_undoStack;
                }
            set
                {
                m_undoStack = value;
                }
            }

        public Stack RedoStack
            {
            get
                {
                return m_redoStack;
                }
            set
                {
                m_redoStack = value;
                }
            }

        #region NodeChanges
        /// <summary>
        /// Records the state before an edit. For example, with Text "A" checked, calling this and
        /// then renaming to "B" leaves one snapshot ("A", checked) on the undo stack.
        /// </summary>
        public void TrackNodeChanges ()
            {
            NodeState nodeState = new NodeState (this.Text, this.Checked);
            m_undoStack.Push (nodeState);
            }

        /// <summary>
        /// Returns false and changes nothing when there is nothing to undo. In the example, undo
        /// pushes ("B", checked) onto the redo stack and sets Text back to "A".
        /// </summary>
        public bool ExecuteUndo ()
            {
            if (m_undoStack.Count == 0)
                return false;

            NodeState oldState = m_undoStack.Pop () as NodeState;
            NodeState currState = new NodeState (this.Text, this.Checked);
            m_redoStack.Push(currState);

            this.Text = oldState.DisplayLabel;
            this.Checked = oldState.Checked;  

            return true;
            }

        /// <summary>
        /// The current state goes onto the undo stack before the redo snapshot is applied, so undo
        /// and redo can alternate; in the example, redo pushes "A" and restores "B".
        /// </summary>
        public bool ExecuteRedo ()
            {
            if (m_redoStack.Count == 0)
                return false;
            
            NodeState currState = new NodeState (this.Text, this.Checked);
            m_undoStack.Push(currState);

            NodeState redoState = m_redoStack.Pop () as NodeState;

            this.Text = redoState.DisplayLabel;
            this.Checked = redoState.Checked;

            return true;
            }
        #endregion

        /// <summary>
        /// Builds a new font from the given one with only the style changed, so the family and size
        /// carry over.
        /// </summary>
        public void ChangeNodeFont (Font font, FontStyle fontStyle)
            {
            this.NodeFont = new Font (font, fontStyle);
            }
        }
    }
