// Stand-in for the UI control library: the title bar of a group panel, drawn by the panel's renderer. A click
// opens or closes the group (a fixed group shows no header); GroupHeaderClick tells of single and double clicks.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Bentley.UI.Controls.WinForms.GroupPanel
{
    public class GroupHeader : Control
    {
        private readonly GroupPanel m_parentGroupPanel;
        private readonly ToolTip m_toolTip = new ToolTip ();
        private string m_title;
        private Bitmap m_icon;
        private bool m_isMouseOver;

        public GroupHeader (GroupPanel parentGroupPanel, string title, Bitmap icon)
        {
            m_parentGroupPanel = parentGroupPanel;
            m_title = title;
            m_icon = icon;
            SetStyle (ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            Dock = DockStyle.Top;
            Font = new Font (Font, FontStyle.Bold);
            Height = Renderer.ComputeHeaderHeight (this);
        }

        /// <summary>The group panel this header belongs to.</summary>
        public GroupPanel ParentGroupPanel
        {
            get { return m_parentGroupPanel; }
        }

        public IGroupPanelRenderer Renderer
        {
            get { return m_parentGroupPanel.Renderer; }
        }

        public GroupDisplayState DisplayState
        {
            get { return m_parentGroupPanel.DisplayState; }
        }

        public virtual string Title
        {
            get { return m_title; }
            set { m_title = value; Invalidate (); }
        }

        public virtual Bitmap Icon
        {
            get { return m_icon; }
            set { m_icon = value; Invalidate (); }
        }

        public bool IsMouseOver
        {
            get { return m_isMouseOver; }
        }

        /// <summary>Text of the header's tool tip; by default its title.</summary>
        protected virtual string ToolTipText
        {
            get { return Title; }
        }

        public event HeaderClickDelegate GroupHeaderClick;

        protected virtual void OnGroupHeaderClick (HeaderClickEventArgs args)
        {
            if (null != GroupHeaderClick)
                GroupHeaderClick (this, args);
        }

        protected override void OnMouseEnter (EventArgs e)
        {
            m_isMouseOver = true;
            Invalidate ();
            base.OnMouseEnter (e);
        }

        protected override void OnMouseLeave (EventArgs e)
        {
            m_isMouseOver = false;
            Invalidate ();
            base.OnMouseLeave (e);
        }

        protected override void OnMouseMove (MouseEventArgs e)
        {
            base.OnMouseMove (e);
            string text = ToolTipText;
            if (m_toolTip.GetToolTip (this) != text)
                m_toolTip.SetToolTip (this, text);
            Invalidate ();
        }

        /// <summary>A left button release opens or closes the group.</summary>
        protected override void OnMouseUp (MouseEventArgs args)
        {
            base.OnMouseUp (args);
            if (MouseButtons.Left != args.Button || !Enabled)
                return;
            OnGroupHeaderClick (new HeaderClickEventArgs (args.Button, false));
            m_parentGroupPanel.ToggleFromHeader ();
        }

        protected override void OnMouseDoubleClick (MouseEventArgs args)
        {
            base.OnMouseDoubleClick (args);
            OnGroupHeaderClick (new HeaderClickEventArgs (args.Button, true));
        }

        protected override void OnFontChanged (EventArgs e)
        {
            base.OnFontChanged (e);
            Height = Renderer.ComputeHeaderHeight (this);
        }

        protected override void OnPaint (PaintEventArgs e)
        {
            Renderer.PaintHeaderBackground (this, e);
            Renderer.PaintHeaderForeground (this, e);
        }

        protected override void Dispose (bool disposing)
        {
            if (disposing)
                m_toolTip.Dispose ();
            base.Dispose (disposing);
        }
    }
}
