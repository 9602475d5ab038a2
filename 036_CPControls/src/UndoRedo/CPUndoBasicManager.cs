/*
 * Keeps single-action undo and redo history for tree views, survey sessions, edit controls and
 * combo boxes. Push records a new action and empties the redo stack. Undo and Redo each move the
 * top action to the opposite stack, then pick a handler by the action's runtime type and apply its
 * recorded before or after state. The tree and survey handlers branch again on the action's
 * operation code, and the combo and edit handlers on the direction. After the handler runs,
 * OnAfterUndoRedoEvent is invoked with the action and the direction.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Janus.Windows.EditControls;
using System.Drawing;
using SysaNix;

namespace CPControls.UndoRedo
{
    /// <summary>
    /// The top of UndoStack is the most recent action still applied; the top of RedoStack is the
    /// most recently undone one.
    /// </summary>
    public class CPUndoBasicManager
    {
        #region Delegates
        /// <summary>
        /// Occurs after the an undo or redo operation is performed.
        /// </summary>
        public delegate void OnAfterUndoRedoCallback(CPUndoBasic action, ActionType operationType);
        #endregion
        #region Events
        /// <summary>
        /// A public delegate field rather than an event: assigning with = replaces any handler
        /// already attached, while += adds one. It is null when nothing is attached, hence the null
        /// checks before each call.
        /// </summary>
        public OnAfterUndoRedoCallback OnAfterUndoRedoEvent;
        #endregion
        #region Public Properties
        /// <summary>
        /// The setters are public, so callers can swap in other stacks; every method here works on
        /// whichever stack is current at the time.
        /// </summary>
        public Stack<CPUndoBasic> UndoStack { get; set; }
        public Stack<CPUndoBasic> RedoStack { get; set; }
        private TreeView TreeView { get; set; }
        #endregion

        #region Ctor(s)

        public CPUndoBasicManager()
        {
            this.UndoStack = new Stack<CPUndoBasic>();
            this.RedoStack = new Stack<CPUndoBasic>();
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Drops history in both directions without applying or reverting any action.
        /// </summary>
        public void ClearStacks()
        {
            UndoStack.Clear();
            RedoStack.Clear();
        }

        /// <summary>
        /// Records an action that has already been applied. The manager claims the action only when
        /// it has none yet, so an action built with a copy constructor keeps the manager it was
        /// copied from. The redo stack is cleared because replaying earlier undone actions on top
        /// of this new change would apply them to a state they were not recorded from.
        /// </summary>
        public void Push(CPUndoBasic undoAction)
        {
            // Init action undo manager
            if (undoAction.UndoManager == null)
            {
                undoAction.UndoManager = this;
            }

            // Clear redo stack
            RedoStack.Clear();

            UndoStack.Push(undoAction);
        }

        /// <summary>
        /// Throws when nothing is left to undo, so callers must check UndoStack.Count first. The
        /// action is moved to RedoStack before its handler runs, so if the handler throws, the
        /// action stays on RedoStack. An action of a type matched by none of the checks still moves
        /// stacks and still raises the event, but nothing is changed.
        /// </summary>
        public void Undo()
        {
            if (UndoStack.Count == 0)
            {
                throw new InvalidOperationException("Undo option or Icon should be unavailable");
            }

            CPUndoBasic undo = UndoStack.Pop();

            RedoStack.Push(undo);

            // Dispatch is by runtime type, and the first matching check wins.
            if (undo is CPUndoTreeView )
            {
                HandleUndoRedoTreeView(undo as CPUndoTreeView, ActionType.Undo);
            }
            else if (undo is CPUndoSurveySession)
            {
                HandleUndoRedoSurveySession(undo as CPUndoSurveySession, ActionType.Undo);
            }
            else if (undo is CPUndoEditControl)
            {
                HandleUndoRedoEditControl(undo as CPUndoEditControl, ActionType.Undo);
            }
            else if (undo is CPUndoComboBox)
            {
                HandleUndoRedoComboBox(undo as CPUndoComboBox, ActionType.Undo);
            }
            if (OnAfterUndoRedoEvent != null)
            {
                this.OnAfterUndoRedoEvent(undo, ActionType.Undo);
            }

        }

        /// <summary>
        /// Mirror of Undo: throws on an empty redo stack, moves the action back to UndoStack first,
        /// then re-applies its recorded after state.
        /// </summary>
        public void Redo()
        {
            if (RedoStack.Count == 0)
            {
                throw new InvalidOperationException("Redo option or Icon should be unavailable");
            }

            CPUndoBasic redo = RedoStack.Pop();

            UndoStack.Push(redo);

            if (redo is CPUndoTreeView)
            {
                HandleUndoRedoTreeView(redo as CPUndoTreeView, ActionType.Redo);
            }
            else if (redo is CPUndoSurveySession)
            {
                HandleUndoRedoSurveySession(redo as CPUndoSurveySession, ActionType.Redo);
            }
            else if (redo is CPUndoEditControl)
            {
                HandleUndoRedoEditControl(redo as CPUndoEditControl, ActionType.Redo);
            }
            else if (redo is CPUndoComboBox)
            {
                HandleUndoRedoComboBox(redo as CPUndoComboBox, ActionType.Redo);
            }

            if (OnAfterUndoRedoEvent != null)
            {
                this.OnAfterUndoRedoEvent(redo, ActionType.Redo);
            }
        }
        #endregion

        #region Internal methods

        /// <summary>
        /// Undo selects PreviousValue and Redo selects CurrentValue. Either value is cast with as,
        /// so a stored value that is not a UIComboBoxItem selects null.
        /// </summary>
        private void HandleUndoRedoComboBox(CPUndoComboBox action, ActionType type)
        {
            switch (type)
            {
                case ActionType.Undo:
                    action.TrackedComboBox.SelectedItem = action.PreviousValue as UIComboBoxItem;
                    break;
                case ActionType.Redo:
                    action.TrackedComboBox.SelectedItem = action.CurrentValue as UIComboBoxItem;
                    break;
                default:
                    throw new InvalidOperationException(String.Format("UndoManager: ActionType '{0}' is invalid.", type));
            }
        }
        /// <summary>
        /// The value is applied through the action's own SetEditControlValue, so how an edit
        /// control receives it is decided by that action type.
        /// </summary>
        private void HandleUndoRedoEditControl(CPUndoEditControl action, ActionType type)
        {
            switch (type)
            {
                case ActionType.Undo:
                    action.SetEditControlValue(action.PreviousValue);
                    break;
                case ActionType.Redo:
                    action.SetEditControlValue(action.CurrentValue);
                    break;
                default:
                    throw new InvalidOperationException(String.Format("UndoManager: ActionType '{0}' is invalid.", type));
            }
        }

        /// <summary>
        /// Station modifications go to SurveySession_UpdateStation; additions and deletions share
        /// SurveySession_UpdateSession, which branches again on the code. None or any other code
        /// throws.
        /// </summary>
        private void HandleUndoRedoSurveySession(CPUndoSurveySession action, ActionType type)
        {
            switch (action.OpeCode)
            {
                case SurveySessionUndoOpCode.OpCodeStationModified:
                    {
                        SurveySession_UpdateStation(action, type);
                        break;
                    }
                case SurveySessionUndoOpCode.OpCodeStationAdded:
                case SurveySessionUndoOpCode.OpCodeStationDeleted:
                    {
                        SurveySession_UpdateSession(action, type);
                        break;
                    }
                default:
                    throw new InvalidOperationException("Unknown undo operation: " + action.OpeCode);
            }
        }
        private void SurveySession_UpdateStation(CPUndoSurveySession action, ActionType type)
        {
        }
        /// <summary>
        /// Additions and deletions are inverses: undoing an addition removes the station and
        /// redoing it re-inserts it, while a deletion does the reverse. A re-insert uses
        /// AffectedStationIndex when it is zero or more and appends otherwise. For example, index 2
        /// in a list of five puts the station back in third place, and index -1 puts it last.
        /// </summary>
        private void SurveySession_UpdateSession(CPUndoSurveySession action, ActionType type)
        {
            switch (action.OpeCode)
            {
                case SurveySessionUndoOpCode.OpCodeStationAdded:
                    if (type == ActionType.Undo)
                    {
                        action.Session.Stations.Remove(action.AffectedStation);
                    }
                    else if (type == ActionType.Redo)
                    {
                        // Any index above Count makes Insert throw.
                        if (action.AffectedStationIndex >= 0)
                        { 
                            action.Session.Stations.Insert(action.AffectedStationIndex, action.AffectedStation);
                        }
                        else
                        {
                            action.Session.Stations.Add( action.AffectedStation);
                        }
                    }
                    break;
                case SurveySessionUndoOpCode.OpCodeStationDeleted:
                    if (type == ActionType.Undo)
                    {
                        if (action.AffectedStationIndex >= 0)
                        {
                            action.Session.Stations.Insert(action.AffectedStationIndex, action.AffectedStation);
                        }
                        else
                        {
                            action.Session.Stations.Add(action.AffectedStation);
                        }
                    }
                    else if (type == ActionType.Redo)
                    {
                        action.Session.Stations.Remove(action.AffectedStation);
                    }
                    break;
                default:
                    throw new InvalidOperationException("Unknown undo operation: " + action.OpeCode);
            }
        }
        /// <summary>
        /// Node modifications go to TreeView_UpdateNode; additions and deletions share
        /// TreeView_UpdateTreeView. Any other code, including None, throws.
        /// </summary>
        private void HandleUndoRedoTreeView(CPUndoTreeView action, ActionType type)
        {
            switch (action.OpeCode)
            {
                case TreeViewUndoOpCode.OpCodeNodeModified:
                    TreeView_UpdateNode(action, type);
                    break;

                case TreeViewUndoOpCode.OpCodeNodeAdded:
                case TreeViewUndoOpCode.OpCodeNodeDeleted:
                    TreeView_UpdateTreeView(action, type);
                    break;

                default:
                    throw new InvalidOperationException("Unknown undo operation: " + action.OpeCode);
            }
        }
        private void TreeView_UpdateNode(CPUndoTreeView action, ActionType type)
        {
        }
        /// <summary>
        /// A deleted node is restored, and an added node re-added, with Nodes.Add, which appends it
        /// after the parent's existing children, so its former position among its siblings is not
        /// kept. Removal calls the node's own Remove, which detaches it from whatever parent it has
        /// at that moment rather than from parentNode.
        /// </summary>
        private void TreeView_UpdateTreeView(CPUndoTreeView action, ActionType type)
        {
            // With no parent recorded, the first root node is used; an empty tree leaves it null
            // and the null check below returns.
            TreeNode parentNode = (action.ParentNode == null) ? (action.TreeView.Nodes.Count > 0 ? action.TreeView.Nodes[0] : null) : action.ParentNode;

            // This return comes before the operation code is checked, so on an empty tree with no
            // recorded parent even an unknown code returns without throwing.
            if (parentNode == null)
            {
                return;
            }

            switch (action.OpeCode)
            {
                case TreeViewUndoOpCode.OpCodeNodeDeleted:
                    if (type == ActionType.Undo)
                    {
                        parentNode.Nodes.Add(action.AffectedNode);
                    }
                    else if (type == ActionType.Redo)
                    {
                        action.AffectedNode.Remove();
                    }
                    break;
                case TreeViewUndoOpCode.OpCodeNodeAdded:
                    if (type == ActionType.Undo)
                    {
                        action.AffectedNode.Remove();
                    }
                    else if (type == ActionType.Redo)
                    {
                        parentNode.Nodes.Add(action.AffectedNode);
                    }
                    break;
                default:
                    throw new InvalidOperationException("Unknown undo operation: " + action.OpeCode);
            }
        }
        #endregion
    }
}
