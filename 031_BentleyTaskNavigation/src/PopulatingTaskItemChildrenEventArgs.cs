/*
 * Event data that carries a list of TaskItem children; Children returns the same list object given
 * to the constructor, so any changes handlers make to it reach whoever supplied it.
 */
using System;
using System.Collections.Generic;


namespace Bentley.TaskNavigation
    {
    internal sealed class PopulatingTaskItemChildrenEventArgs : EventArgs
        {
        private IList<TaskItem>         m_children;
        
        public IList<TaskItem>          Children    {get{return m_children;}}

        public PopulatingTaskItemChildrenEventArgs(IList<TaskItem> children)
            {
            m_children = children;
            }
        }
    }
