// Stand-in for the UI control library: a strip of tabs, drawn side by side. A click selects a tab (TabChange); a tab
// dragged over another raises TabDrag, naming both, for the owner to reorder them.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace Bentley.UI.Controls.WinForms.TabControl
{
    public class TabCtl : Control
    {
        private readonly ObservableCollection<Tab> m_tabs = new ObservableCollection<Tab> ();
        private Tab m_selectedTab;
        private Tab m_dragTab;

        public TabCtl ()
        {
            m_tabs.CollectionChanged += (s, e) => Invalidate ();
            SetStyle (ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        public event TabChangeEventHandler TabChange;

        public event TabDragEventHandler TabDrag;

        public ObservableCollection<Tab> Tabs
        {
            get { return m_tabs; }
        }

        /// <summary>Pixels between two tabs; negative values overlap them.</summary>
        public int TabSpacing { get; set; }

        public bool DrawSeparator { get; set; }

        public ToolTip ParentToolTip { get; set; }

        public Border3DStyle SBBorderStyle { get; set; }

        public Tab SelectedTab
        {
            get { return m_tabs.Contains (m_selectedTab) ? m_selectedTab : null; }
            set
            {
                if (value == SelectedTab)
                    return;
                m_selectedTab = value;
                Invalidate ();
                if (null != value && null != TabChange)
                    TabChange (this, new TabChangeEventArgs (value));
            }
        }

        /// <summary>The bounds of the tab in the strip.</summary>
        public Rectangle GetTabBounds (Tab tab)
        {
            int x = 0;
            foreach (Tab t in m_tabs)
            {
                int width = TextRenderer.MeasureText (t.Text ?? "", Font).Width + 24;
                if (t == tab)
                    return new Rectangle (x, 0, width, Height);
                x += width + TabSpacing;
            }
            return Rectangle.Empty;
        }

        private Tab TabAt (Point p)
        {
            for (int i = m_tabs.Count - 1; i >= 0; i--)
            {
                if (GetTabBounds (m_tabs[i]).Contains (p))
                    return m_tabs[i];
            }
            return null;
        }

        protected override void OnMouseDown (MouseEventArgs e)
        {
            base.OnMouseDown (e);
            m_dragTab = TabAt (e.Location);
            if (null != m_dragTab)
                SelectedTab = m_dragTab;
        }

        protected override void OnMouseMove (MouseEventArgs e)
        {
            base.OnMouseMove (e);
            Tab over = TabAt (e.Location);
            if (null != ParentToolTip)
                ParentToolTip.SetToolTip (this, null == over ? null : over.ToolTipText);
            if (MouseButtons.Left == e.Button && null != m_dragTab && null != over && over != m_dragTab && null != TabDrag)
                TabDrag (this, new TabDragEventArgs (m_dragTab, over));
        }

        protected override void OnMouseUp (MouseEventArgs e)
        {
            base.OnMouseUp (e);
            m_dragTab = null;
        }

        protected override void OnPaint (PaintEventArgs e)
        {
            base.OnPaint (e);
            ControlPaint.DrawBorder3D (e.Graphics, ClientRectangle, SBBorderStyle);
            foreach (Tab tab in m_tabs)
            {
                Rectangle bounds = GetTabBounds (tab);
                e.Graphics.FillRectangle (tab == SelectedTab ? SystemBrushes.Window : SystemBrushes.Control, bounds);
                e.Graphics.DrawRectangle (DrawSeparator ? SystemPens.ControlDark : SystemPens.ControlLight, bounds);
                TextRenderer.DrawText (e.Graphics, tab.Text, Font, bounds, ForeColor);
            }
        }
    }
}
