/*
 * Decides when the graph view's right-click context menu opens and which of its commands are
 * visible. MouseDown clears the moved flag and blocks the menu while an object is being created,
 * and MouseMove marks a drag. MouseUp shows the menu only for a right-button click with no
 * movement in between. While the view has a mouse operation in progress, each handler returns at
 * once without calling the base. Before the menu is raised, all commands are hidden and only those
 * that fit the current control and selection are shown again.
 */
using System;
using TortaTix.Point;
using Janus.Windows.GridEX;
using Janus.Windows.UI;
using Janus.Windows.UI.CommandBars;
using InheritableBoolean = Janus.Windows.UI.InheritableBoolean;
using System.Windows.Forms;
using System.Collections.ObjectModel;
using CPGraphic.GraphObject;
using CPGraphic;
using SysaNix;

namespace Bentley.topoGRAPH.EngineViewer.Managers
{
    public class CPMenuManager : CPGraphManager
    {
        /// <summary>
        /// Set by MouseMove and cleared by MouseDown; a press followed by movement counts as a
        /// drag, not a menu click.
        /// </summary>
        private bool mouseHasMoved;
        private UIContextMenu graphviewContextMenu;

        /// <summary>
        /// Recomputed on every MouseDown; ShowHideContextMenuCommands also sets it to false during
        /// a study operation.
        /// </summary>
        public bool CanShowMenu
        {
            get;
            set;
        }

        public CPMenuManager(CPGraphView graphview, UIContextMenu graphviewContextMenu)
            : base(graphview)
        {
            this.CanShowMenu = true;
            this.mouseHasMoved = false;
            this.graphviewContextMenu = graphviewContextMenu;
        }

        /// <summary>
        /// In the coordinate editor, only Select All appears, plus Unselect All when there is a
        /// selection. Elsewhere, a study operation leaves every command hidden. Otherwise any
        /// selection shows Delete and the separator after it, except under the Local object filter,
        /// where one selected non-label object hides both.
        /// </summary>
        private void ShowHideContextMenuCommands()
        {
            HideAllCommands(graphviewContextMenu.Commands);

            Collection<CPGraphObject> selecteds = GraphView.SelectionManager.SelectedObjects;
            int countSelected = selecteds.Count;

            if (GraphView.DocView.Control != null && GraphView.DocView.Control is Bentley.topoGRAPH.Dialogs.Coordinates.EditCoordinates)
            {
                graphviewContextMenu.Commands["commandSelectAll"].Visible = InheritableBoolean.True;
                
                if (countSelected > 0)
                    graphviewContextMenu.Commands["commandUnselectAll"].Visible = InheritableBoolean.True;
            }
            else
            {
                if (GraphView.IsStudyOperation)
                {
                    CanShowMenu = false;
                    return;
                }

                if (selecteds.Count > 0)
                {
                    InheritableBoolean visibleDeleteObject = InheritableBoolean.True;
                    if (GraphView.EngineFilter.ObjectTypeFilter == ObjectTypeFilter.Local)
                    {
                        foreach (CPGraphObject graphObject in selecteds)
                        {
                            if (graphObject.GraphType != GraphType.Label)
                            {
                                visibleDeleteObject = InheritableBoolean.False;
                                break;
                            }
                        }
                    }
                    graphviewContextMenu.Commands["commandDelete"].Visible = visibleDeleteObject;
                    var nextSeparator = GetNextSeparator(graphviewContextMenu.Commands, "commandDelete");
                    nextSeparator.Visible = visibleDeleteObject;
                }

                if (countSelected > 0)
                    graphviewContextMenu.Commands["commandUnselectAll"].Visible = InheritableBoolean.True;
            }
        }

        private void HideAllCommands(UICommandCollection commands)
        {
            foreach (UICommand uiCommand in graphviewContextMenu.Commands)
            {
                uiCommand.Visible = InheritableBoolean.False;
            }
        }

        /// <summary>
        /// Returns the first separator after the named command in collection order, or null if the
        /// command's index is −1 or no separator follows it.
        /// </summary>
        private UICommand GetNextSeparator(UICommandCollection commands, string commandKey)
        {
            int indexCommand = commands.IndexOf(commands[commandKey]);
            if (indexCommand == -1)
                return null;

            for (int index = indexCommand + 1; index < commands.Count; index++)
            {
                if (commands[index].CommandType == CommandType.Separator)
                    return commands[index];
            }

            return null;
        }

        /// <summary>
        /// Only movement outside another mouse operation counts as a drag.
        /// </summary>
        public override void MouseMove(MouseEventArgs e, CPPoint3D point)
        {
            if (GraphView.MouseOp != MouseOperation.None)
                return;

            mouseHasMoved = true;
            base.MouseMove(e, point);
        }

        public override void MouseDown(MouseEventArgs e, CPPoint3D point)
        {
            if (GraphView.MouseOp != MouseOperation.None)
                return;

            //Para que o menu não chame antes do elemento ser criado no MouseUp do PointCreationManager
            if (GraphView.ObjectManager.ObjectCreation != null)
            {
                CanShowMenu = false;
            }
            else
            {
                CanShowMenu = true;
            }
            this.mouseHasMoved = false;
            base.MouseDown(e, point);
        }

        public override void MouseUp(MouseEventArgs e, CPPoint3D point)
        {
            if (GraphView.MouseOp != MouseOperation.None)
                return;

            // The menu opens only if the pointer has not moved since MouseDown, the right button
            // was released, and CanShowMenu is still true; the base call runs either way.
            if (!this.mouseHasMoved)
                if (e.Button == MouseButtons.Right)
                    if (CanShowMenu)
                    {
                        ShowHideContextMenuCommands();
                        OnContextMenuRequested(this, new System.Drawing.Point(e.X, e.Y));
                    }
            
            base.MouseUp(e, point);
        }
    }
}
