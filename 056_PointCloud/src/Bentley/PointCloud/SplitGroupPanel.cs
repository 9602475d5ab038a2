/*
 * A group panel whose content is a horizontal split container with a fixed top panel. The splitter
 * distance and the content's minimum height are stored as preferences keyed by the panel's Name
 * plus "SplitterDistance" or "ContentHeight". The constructor prefers those stored values over its
 * arguments. When the user drags the splitter, the start distance is recorded once; at the end of
 * the drag, the bottom panel and the content's minimum height change by the same amount.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Bentley.UI.Controls.WinForms.GroupPanel;

namespace Bentley.PointCloud
    {
    public class SplitGroupPanel : GroupPanel
        {
        /// <summary>
        /// Created by the constructor; callers add controls through AddControlToPanel1 and
        /// AddControlToPanel2.
        /// </summary>
        protected SplitContainer m_split;
        /// <summary>
        /// True from the first SplitterMoving of a drag until OnSplitterMoved handles it.
        /// </summary>
        protected bool m_isSplitterMovedByUser;
        /// <summary>
        /// Splitter distance when the current drag began.
        /// </summary>
        protected int m_splitterDistance;

        public SplitGroupPanel(string name, uint splitterDistance, uint minContentHeight)
            {
            m_isSplitterMovedByUser = false;
            bool initialized = false;
            try
                {
                SuspendLayout();

                Name = name;
                string splitterDistancePreference = PointCloudApp.AppObject.GetPreference(Name + "SplitterDistance");
                string contentHeightPreference = PointCloudApp.AppObject.GetPreference(Name + "ContentHeight");
                // A stored value replaces the argument, so the last user layout wins over the
                // caller's default.
                if (splitterDistancePreference != null)
                    splitterDistance = (uint)Convert.ToInt32(splitterDistancePreference);

                if (contentHeightPreference != null)
                    minContentHeight = (uint)Convert.ToInt32(contentHeightPreference);


                m_split = new SplitContainer ();
                m_split.SuspendLayout ();

                // With panel 1 fixed, resizing the group changes only panel 2.
                m_split.FixedPanel = FixedPanel.Panel1;
                m_split.Dock = DockStyle.Fill;
                m_split.Orientation = System.Windows.Forms.Orientation.Horizontal;
                m_split.SplitterMoved += new SplitterEventHandler(OnSplitterMoved);
                m_split.SplitterMoving += new SplitterCancelEventHandler(OnSplitterMoving);

                ContentPanel.Controls.Add (m_split);

                ContentPanel.MinimumSize = new System.Drawing.Size(100, (int) minContentHeight);
                m_split.SplitterDistance = (int) splitterDistance;

                m_split.ResumeLayout();
                ResumeLayout ();
                initialized = true;
                }
            finally
                {
                // Cleanup if we failed during our initialization
                if (!initialized)
                    Dispose (true);
                }

            }

        public void AddControlToPanel1 (Control ctrl)
            {
            m_split.Panel1.Controls.Add (ctrl);
            }

        public void AddControlToPanel2 (Control ctrl)
            {
            m_split.Panel2.Controls.Add (ctrl);
            }

        private void OnSplitterMoved(object sender, SplitterEventArgs eventArgsIn)
            {
            if (m_isSplitterMovedByUser)
                {
                // If the drag began at 120 and ended at 150, deltaY is 30, so panel 2 and the
                // content's minimum height both grow by 30. Dragging up gives a negative delta and
                // shrinks them.
                int deltaY = m_split.SplitterDistance - m_splitterDistance;
                Size panel2Size = m_split.Panel2.Size;
                Size contentMinSize = ContentPanel.MinimumSize;
                panel2Size.Height += deltaY;
                contentMinSize.Height += deltaY;

                PointCloudApp.AppObject.SetPreference(Name + "SplitterDistance", m_split.SplitterDistance.ToString());
                PointCloudApp.AppObject.SetPreference(Name + "ContentHeight", contentMinSize.Height.ToString());

                SuspendLayout();
                m_split.Panel2.Size = panel2Size;
                ContentPanel.MinimumSize = contentMinSize;
                ResumeLayout(true);
                // Reset so the next drag records a new start distance.
                m_isSplitterMovedByUser = false;
                }
            }

        private void OnSplitterMoving(object sender, SplitterCancelEventArgs eventArgsIn)
            {
            // Only the first moving event of a drag records the start distance; later ones would
            // overwrite it with intermediate positions.
            if (!m_isSplitterMovedByUser)
                {
                m_splitterDistance = m_split.SplitterDistance;
                }
            m_isSplitterMovedByUser = true;
            }
        }
}
