/*
 * Header for a TaskGroup panel that takes its icon and title from the group's TaskData when
 * present, and otherwise uses the base header values. It relies on TaskGroupRenderer for the hit
 * tests of the three layout indicators (icon, list, panel) and the workflow open indicator. Those
 * tests choose the tooltip and decide what a mouse-up does. A click on an inactive indicator
 * switches the parent group's TaskLayoutMode. Clicks anywhere else, and any click while the group
 * is collapsed, go to the base GroupHeader handling.
 */
using System.Drawing;

using Bentley.UI.Controls.WinForms.GroupPanel;

using Bentley.TaskNavigation.Properties;


namespace Bentley.TaskNavigation
    {
    internal class TaskGroupHeader : GroupHeader
        {
        /// <summary>
        /// Casts the base parent panel, so this header works only when it was built with a
        /// TaskGroup as parent; any other panel type makes every member below throw on the cast.
        /// </summary>
        public TaskGroup                TypedParentGroupPanel   { get{return (TaskGroup)base.ParentGroupPanel;}       }
        public override Bitmap          Icon                    
            {
            get
                {
                // Order matters here: a null TaskData keeps the base icon, and ShouldHideIcon wins
                // over GetIcon, so a hidden icon yields null rather than a bitmap. The bitmap is
                // requested at the renderer's header icon size.
                if (null == TypedParentGroupPanel.TaskData)
                    return base.Icon;

                 if (TypedParentGroupPanel.TaskData.ShouldHideIcon)
                    return null;

                 return TypedParentGroupPanel.TaskData.GetIcon (base.Renderer.HeaderIconSize);
                }
            set {base.Icon = value;}
            }
        public override string          Title
            {
            get {return (null == TypedParentGroupPanel.TaskData) ? base.Title : TypedParentGroupPanel.TaskData.DisplayText;}
            set {base.Title = value;}
            }
        /// <summary>
        /// The width is forced to zero so the header can shrink horizontally without limit, while
        /// the base minimum height is kept.
        /// </summary>
        public override Size            MinimumSize         {get{return new Size (0, base.MinimumSize.Height);}     set{base.MinimumSize = value;}}
        protected override string       ToolTipText         
            {
            get
                {
                // Checks run in a fixed order and the first match wins: the workflow open
                // indicator, then icon, list and panel; if none is under the mouse, the base
                // tooltip is used.
                if (TaskGroupType.Workflow == TypedParentGroupPanel.TaskGroupType && Renderer.IsMouseOverHeaderOpenIndicator (this))
                    return TaskNavigation.Properties.Resources.TOOLTIP_ActivateWorkflow;

                if (TypedParentGroupPanel.TypedRenderer.IsMouseOverHeaderIconIndicator (this))
                    return TaskNavigation.Properties.Resources.TOOLTIP_IconLayoutMode;

                if (TypedParentGroupPanel.TypedRenderer.IsMouseOverHeaderListIndicator (this))
                    return TaskNavigation.Properties.Resources.TOOLTIP_ListLayoutMode;

                if (TypedParentGroupPanel.TypedRenderer.IsMouseOverHeaderPanelIndicator (this))
                    return TaskNavigation.Properties.Resources.TOOLTIP_PanelLayoutMode;
                
                return base.ToolTipText;
                }
            }
        public TaskGroupHeader (GroupPanel parentGroupPanel) : base (parentGroupPanel, null, null)  {}

        protected override void OnMouseUp (System.Windows.Forms.MouseEventArgs args)
            {
            // A collapsed group shows no layout indicators, so all clicks keep their base meaning.
            if (GroupDisplayState.Collapsed == ParentGroupPanel.DisplayState)
                {
                // If the GroupPanel is collapsed, just fallback to base class
                base.OnMouseUp (args);
                return;
                }

            if (TypedParentGroupPanel.TypedRenderer.IsMouseOverHeaderIconIndicator (this))
                {
                // A click on the indicator that is already active returns without changing
                // anything and without passing the click to the base handler.
                if (TaskLayoutMode.Icon == TypedParentGroupPanel.TaskLayoutMode)
                    return;
                
                // The header is repainted after the mode change so the indicator highlight follows
                // the new mode at once.
                TypedParentGroupPanel.TaskLayoutMode = TaskLayoutMode.Icon;

                Invalidate();
                }
            else if (TypedParentGroupPanel.TypedRenderer.IsMouseOverHeaderListIndicator (this))
                {
                if (TaskLayoutMode.List == TypedParentGroupPanel.TaskLayoutMode)
                    return;
                
                TypedParentGroupPanel.TaskLayoutMode = TaskLayoutMode.List;

                Invalidate();
                }
            else if (TypedParentGroupPanel.TypedRenderer.IsMouseOverHeaderPanelIndicator (this))
                {
                if (TaskLayoutMode.Panel == TypedParentGroupPanel.TaskLayoutMode)
                    return;
                
                TypedParentGroupPanel.TaskLayoutMode = TaskLayoutMode.Panel;
                }
            else
                base.OnMouseUp (args);
            }
        }
    }
