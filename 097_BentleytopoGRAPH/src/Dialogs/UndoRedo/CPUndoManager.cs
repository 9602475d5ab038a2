/*
 * Keeps an application-level undo and redo history. Each entry points at a control that has its
 * own undo manager: a grid, a metadata property grid or a basic undo object. Push records an entry
 * and discards the redo history. Undo and Redo pop an entry, forward the call to that control's
 * manager and move the entry to the other stack. For grid entries tied to a graph view, undoing or
 * redoing a row deletion also restores or removes the coordinate's graph point in the view's
 * engine and in its layer. ClearStacks empties every referenced manager before emptying its own
 * two stacks.
 */
#region Using directives

using System;
using System.Collections.Generic;

using Bentley.topoGRAPH.Core;
using SysaNix;
using CPControls;
using CPControls.UndoRedo;
using CPEngineControl.Interfaces;
using TortaTix.Surveying.Coordinates;
using CPGraphic.GraphObject;
using System.Windows.Forms;
using Bentley.topoGRAPH.EngineViewer;

#endregion

namespace Bentley.topoGRAPH.Dialogs.UndoRedo
{
    public class CPUndoManager
    {
        /// <summary>
        /// The most recent entry is on top. An entry only says which control's manager to call; the
        /// change itself is kept by that manager.
        /// </summary>
        private Stack<CPUndoType> UndoStack { get; set; }
        private Stack<CPUndoType> RedoStack { get; set; }

        public bool HasUndo
        {
            get
            {
                return (this.UndoStack.Count > 0);
            }
        }

        public bool HasRedo
        {
            get
            {
                return (this.RedoStack.Count > 0);
            }
        }


        public CPUndoManager()
        {
            this.UndoStack = new Stack<CPUndoType>();
            this.RedoStack = new Stack<CPUndoType>();
        }

        /// <summary>
        /// Nested managers are cleared while the entries that reach them are still on the stacks;
        /// the stacks are emptied only afterwards. A control referenced by several entries has its
        /// ClearStacks called once per entry, and entries of any other type are skipped.
        /// </summary>
        public void ClearStacks()
        {
            // limpa as pilhas jah existentes...
            foreach(CPUndoType undo in this.UndoStack)
            {
                // Each subclass constructor passes its own UndoType to the base class, which is
                // what lets the 'as' cast in each case return the matching subclass.
                switch(undo.UndoType)
                {
                    case UndoType.Grid:
                        CPUndoTypeGrid ug = undo as CPUndoTypeGrid;
                        ug.Grid.UndoManager.ClearStacks();
                        break;
                    case UndoType.PropertyGrid:
                        CPUndoTypePropertyGrid upg = undo as CPUndoTypePropertyGrid;
                        upg.PropertyGrid.UndoManager.ClearStacks();
                        break;
                    case UndoType.Basic:
                        CPUndoTypeBasic basic = undo as CPUndoTypeBasic;
                        basic.UndoObject.UndoManager.ClearStacks();
                        break;
                }
            }

            foreach (CPUndoType redo in this.RedoStack)
            {
                switch (redo.UndoType)
                {
                    case UndoType.Grid:
                        CPUndoTypeGrid rg = redo as CPUndoTypeGrid;
                        rg.Grid.UndoManager.ClearStacks();
                        break;
                    case UndoType.PropertyGrid:
                        CPUndoTypePropertyGrid rpg = redo as CPUndoTypePropertyGrid;
                        rpg.PropertyGrid.UndoManager.ClearStacks();
                        break;
                    case UndoType.Basic:
                        CPUndoTypeBasic basic = redo as CPUndoTypeBasic;
                        basic.UndoObject.UndoManager.ClearStacks();
                        break;
                }
            }

            this.UndoStack.Clear();
            this.RedoStack.Clear();
        }

        public void Push(CPUndoType undoAction)
        {
            // A new action invalidates the redo history. For example, undo A and then push C: A
            // can no longer be redone.
            this.RedoStack.Clear();
            this.UndoStack.Push(undoAction);
        }

        public void Undo()
        {
            // Calling Undo on an empty undo stack does nothing rather than raising an error.
            if (!this.HasUndo)
                return;

            bool addToRedo = true;

            // The entry is popped before dispatch, so if a case throws, the entry ends up on
            // neither stack.
            CPUndoType undoObject = this.UndoStack.Pop();

            switch (undoObject.UndoType)
            {
                case UndoType.Grid:
                    {
                        CPUndoTypeGrid undoGrid = undoObject as CPUndoTypeGrid;

                        // The grid's own manager performs the undo and returns the operations it
                        // reversed. An empty collection means it had nothing to undo, so the entry
                        // is dropped instead of moving to redo.
                        CPUndoGridCollection operations = undoGrid.Grid.UndoManager.Undo();
                        if (operations.Count == 0)
                        {
                            addToRedo = false;
                        }
                        else
                        {
                            foreach (CPUndoGrid undoOp in operations)
                            {
                                switch (undoOp.OpeCode)
                                {
                                    // Undoing a row deletion brings the row back, so the graph
                                    // point held by that row's coordinate is drawn again in the
                                    // engine and re-added to its layer. Without a graph view, only
                                    // the grid is restored.
                                    case GridExUndoOpCode.OpCodeRowDeleted:
                                        {
                                            if (undoGrid.GraphView != null)
                                            {
                                                // conteudo da linha atual
                                                object o = undoGrid.Grid.UndoManager.GetObject(undoOp);
                                                if (o != null && o is CPCoordinate)
                                                {
                                                    CPCoordinate c = o as CPCoordinate;
                                                    if (c != null && c.Reference != null && c.Reference is CPGraphPoint)
                                                    {
                                                        CPGraphPoint gp = c.Reference as CPGraphPoint;

                                                        undoGrid.GraphView.CurrentEngine.AddObject(
                                                                gp.PopulateDrawableCollection(null, false));
                                                        gp.Layer.AddGraphObject(gp, true);
                                                    }
                                                }
                                            }

                                            break;
                                        }
                                    // Added rows and modified cells need no graphic work here;
                                    // only the grid's own undo applies to them.
                                    case GridExUndoOpCode.OpCodeRowAdded:
                                        {
                                            break;
                                        }
                                    case GridExUndoOpCode.OpCodeCellModified:
                                        {
                                            break;
                                        }
                                    // Any other operation code throws. By then the grid has
                                    // already been undone and the entry has been popped.
                                    default:
                                        {
                                            throw new InvalidOperationException("Unknown undo operation: " + undoOp.OpeCode);
                                        }
                                }
                            }
                        }
                        break;
                    }
                case UndoType.PropertyGrid:
                    {
                        CPUndoTypePropertyGrid undoProperyGrid = undoObject as CPUndoTypePropertyGrid;
                        // Property grid and basic entries ignore what their managers return, so
                        // they always move to redo.
                        undoProperyGrid.PropertyGrid.UndoManager.Undo();

                        break;
                    }
                case UndoType.Basic:
                    {
                        CPUndoTypeBasic undoBasic = undoObject as CPUndoTypeBasic;
                        undoBasic.UndoObject.UndoManager.Undo();

                        break;
                    }
                default:
                    {
                        throw new InvalidOperationException("Unknown undo operation: " + undoObject.UndoType);
                    }
            }

            // Keeping the entry lets Redo call the same control's manager later.
            if (addToRedo)
            {
                this.RedoStack.Push(undoObject);
            }
        }

        public void Redo()
        {
            if (!this.HasRedo)
                return;

            bool addToUndo = true;

            // Mirrors Undo: the entry is popped first and goes back to the undo stack only if its
            // control's manager had something to redo.
            CPUndoType redoObject = this.RedoStack.Pop();

            switch(redoObject.UndoType)
            {
                case UndoType.Grid:
                    {
                        CPUndoTypeGrid redoGrid = redoObject as CPUndoTypeGrid;

                        CPUndoGridCollection operations = redoGrid.Grid.UndoManager.Redo();
                        if (operations.Count == 0)
                        {
                            addToUndo = false;
                        }
                        else
                        {
                            foreach (CPUndoGrid redoOp in operations)
                            {
                                switch (redoOp.OpeCode)
                                {
                                    // Redoing a row deletion removes the row again, so its graph
                                    // point is deleted from the engine and from its layer, the
                                    // reverse of the Undo case.
                                    case GridExUndoOpCode.OpCodeRowDeleted:
                                        {
                                            if (redoGrid.GraphView != null)
                                            {
                                                // conteudo da linha atual
                                                object o = redoGrid.Grid.UndoManager.GetObject(redoOp);
                                                if (o != null && o is CPCoordinate)
                                                {
                                                    CPCoordinate c = o as CPCoordinate;
                                                    if (c != null && c.Reference != null && c.Reference is CPGraphPoint)
                                                    {
                                                        CPGraphPoint gp = c.Reference as CPGraphPoint;

                                                        redoGrid.GraphView.CurrentEngine.DeleteObject(gp);
                                                        gp.Layer.RemoveGraphObject(gp);
                                                    }
                                                }
                                            }

                                            break;
                                        }
                                    case GridExUndoOpCode.OpCodeRowAdded:
                                        {
                                            break;
                                        }
                                    case GridExUndoOpCode.OpCodeCellModified:
                                        {
                                            break;
                                        }
                                    default:
                                        {
                                            throw new InvalidOperationException("Unknown redo operation: " + redoOp.OpeCode);
                                        }
                                }
                            }
                        }
                        break;
                    }
                case UndoType.PropertyGrid:
                    {
                        CPUndoTypePropertyGrid redoPropertyGrid = redoObject as CPUndoTypePropertyGrid;
                        redoPropertyGrid.PropertyGrid.UndoManager.Redo();

                        break;
                    }
                case UndoType.Basic:
                    {
                        CPUndoTypeBasic redoBasic = redoObject as CPUndoTypeBasic;
                        redoBasic.UndoObject.UndoManager.Redo();

                        break;
                    }
                    
                default:
                    {
                        throw new InvalidOperationException("Unknown redo operation: " + redoObject.UndoType);
                    }
            }

            // The entry returns to the undo stack without clearing redo, so the remaining redo
            // entries stay usable.
            if (addToUndo)
            {
                this.UndoStack.Push(redoObject);
            }
        }
    }

    #region Undo Types

    /// <summary>
    /// Base entry; its UndoType decides which subclass Undo, Redo and ClearStacks cast it to.
    /// </summary>
    public class CPUndoType
    {
        public CPUndoType(UndoType undoType)
        {
            this.UndoType = undoType;
        }

        public UndoType UndoType { get; private set; }
    }

    public class CPUndoTypeGrid : CPUndoType
    {
        /// <summary>
        /// graphView is optional; when it is null, grid row deletions are undone and redone in the
        /// grid only.
        /// </summary>
        public CPUndoTypeGrid(CPGridEX grid, CPGraphView graphView = null)
            : base(UndoType.Grid)
        {
            this.Grid = grid;
            this.GraphView = graphView;
        }

        public CPGridEX Grid { get; set; }

        public CPGraphView GraphView { get; set; }
    }

    public class CPUndoTypePropertyGrid : CPUndoType
    {
        public CPUndoTypePropertyGrid(Bentley.topoGRAPH.PropertyGrids.CPMetaPropertyGrid propertyGrid)
            :base(UndoType.PropertyGrid)
        {
            this.PropertyGrid = propertyGrid;
        }

        public Bentley.topoGRAPH.PropertyGrids.CPMetaPropertyGrid PropertyGrid { get; set; }
    }

    public class CPUndoTypeBasic : CPUndoType
    {
        /// <summary>
        /// Wraps an object that has its own UndoManager; the results of that manager's Undo and
        /// Redo are not checked.
        /// </summary>
        public CPUndoTypeBasic(CPUndoBasic undoObject)
            : base(UndoType.Basic)
        {
            this.UndoObject = undoObject;
        }

        public CPUndoBasic UndoObject { get; set; }
    }

    #endregion Undo Types

}
