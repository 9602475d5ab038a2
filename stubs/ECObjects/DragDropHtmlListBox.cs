// Stand-in for the EC controls: an HTML list box whose rows can be dragged to another row; DragDropBegin may cancel
// the drag, DragDropMove tells where the row was dropped.
using System;
using System.Windows.Forms;
using Bentley.UI.Controls.WinForms;

namespace Bentley.EC.Controls
{
    public class DragDropHtmlListBox : HtmlListBox
    {
        public class DragDropEventArgs : EventArgs
        {
            public DragDropEventArgs (int oldIndex, int newIndex)
            {
                OldIndex = oldIndex;
                NewIndex = newIndex;
            }

            public int OldIndex { get; private set; }
            public int NewIndex { get; private set; }
            public bool Cancel { get; set; }
        }

        public delegate void BeginDragEventHandler (object sender, DragDropEventArgs e);
        public delegate void MoveEventHandler (object sender, DragDropEventArgs e);

        public event BeginDragEventHandler DragDropBegin;
        public event MoveEventHandler DragDropMove;

        private int m_dragIndex = -1;

        protected override void OnMouseDown (MouseEventArgs e)
        {
            base.OnMouseDown (e);
            m_dragIndex = -1;
            int index = IndexFromPoint (e.X, e.Y);
            if (e.Button != MouseButtons.Left || index < 0)
                return;
            DragDropEventArgs args = new DragDropEventArgs (index, index);
            if (null != DragDropBegin)
                DragDropBegin (this, args);
            if (!args.Cancel)
                m_dragIndex = index;
        }

        protected override void OnMouseUp (MouseEventArgs e)
        {
            int from = m_dragIndex;
            m_dragIndex = -1;
            int to = IndexFromPoint (e.X, e.Y);
            if (from >= 0 && to >= 0 && to != from)
                MoveRow (from, to);
            else
                base.OnMouseUp (e);
        }

        private void MoveRow (int oldIndex, int newIndex)
        {
            if (null != DragDropMove)
                DragDropMove (this, new DragDropEventArgs (oldIndex, newIndex));
        }
    }
}
