/*
 * Shows a point cloud presentation panel as one group in the view attributes dialog. The
 * constructor only sets up the header; the inner control is built in OnCreateControl for the
 * active view and is put into the content panel only when its StyleChanged event fires.
 * SynchronizeWithSettings later keeps that control on the active view and refreshes its list.
 * After a restyle, or when the display state changes, a minimum size is worked out from the
 * control's children and passed on through OnMinimumSizeChanged.
 */
using System;

using Bentley.MicroStation.WinForms.Controls;
using Bentley.MicroStation.WinForms.ViewAttributesDialogInterface;
using Bentley.UI;
using Bentley.UI.Controls.WinForms;
using Bentley.UI.Controls.WinForms.GroupPanel;
using System.Windows.Forms;
using System.Drawing;

namespace Bentley.PointCloud
{
    [ViewAttributesPluginAttribute()]
    internal sealed unsafe partial class PointCloudViewAttributesGroupPanel : ViewAttributesGroupPanel
    {
        private PointCloudViewAttributesControl m_control;

        public PointCloudViewAttributesGroupPanel()
        {
            try
            {
                Header.Title = Utilities.GetLocalizedString("Point Cloud Presentation");

                Size iconSize = new Size(16, 16);
                // The icon is requested at 16 by 16, and the wrapper is disposed as soon as the
                // header has a bitmap made from it.
                using (Bentley.MicroStation.WinForms.Icon icon = new Bentley.MicroStation.WinForms.Icon("PointCloudPresentation", (Bentley.MicroStation.IconType)0x5749636E, Bentley.MicroStation.IconStyle.Dynamic, Bentley.MicroStation.ColorIndex.Invalid, ref iconSize))
                {
                    Header.Icon = icon.GetIcon().ToBitmap();
                }

                this.AutoSize = true;
                this.ContentPanel.AutoSize = true;
            }
            catch (Exception)
            {
                // Releases what the partly built panel already holds before the exception goes on
                // to the caller.
                Dispose(true);
                throw;
            }
        }

        protected sealed override void OnCreateControl()
        {
            base.OnCreateControl();

            SuspendLayout();

            // GetEditingContext returns a pointer, and dereferencing it copies the context struct
            // into a local.
            VADEditingContext editingContext = *GetEditingContext();

            m_control = new PointCloudViewAttributesControl(editingContext.ActiveViewIndex);
            m_control.AutoSize = true;
            m_control.Dock = System.Windows.Forms.DockStyle.Fill;
            // Nothing adds m_control to ContentPanel here, so it shows only once this handler has
            // run.
            m_control.StyleChanged += OnStyleChanged;
            m_control.ActiveViewIndex = editingContext.ActiveViewIndex;
            ResumeLayout(true);
        }

        protected sealed override void OnGroupDisplayStateChanged(GroupDisplayStateChangedEventArgs args)
        {
            base.OnGroupDisplayStateChanged(args);

            // Skips the work while the state is WorkingInMicroStation, and also before
            // OnCreateControl has made m_control.
            if ((GroupDisplayState.WorkingInMicroStation != args.NewDisplayState) && (null != m_control))
            {
                ContentPanel.MinimumSize = ControlUtilities.MutateSize(ContentPanel.MinimumSize, ComputeMinimumWidth(), ComputeMinimumHeight());

                OnMinimumSizeChanged(EventArgs.Empty);
            }
        }


        public sealed override void SynchronizeWithSettings()
        {
            // m_control is made only in OnCreateControl: before that there is nothing to synchronize.
            if (null == m_control)
                return;
            VADEditingContext editingContext = *GetEditingContext();

            if (m_control.ActiveViewIndex != editingContext.ActiveViewIndex)
            {
                m_control.ActiveViewIndex = editingContext.ActiveViewIndex;
            }
            m_control.UpdateList();

        }

        private void OnStyleChanged()
        {
            ContentPanel.SuspendLayout();
            // Clearing first means m_control is never in the panel twice, however often the style
            // changes.
            ContentPanel.Controls.Clear();
            m_control.SuspendLayout();
            ContentPanel.Controls.Add(m_control);

            ContentPanel.MinimumSize = ControlUtilities.MutateSize(ContentPanel.MinimumSize, ComputeMinimumWidth(), ComputeMinimumHeight());
            OnMinimumSizeChanged(EventArgs.Empty);
            m_control.ResumeLayout();
            ContentPanel.ResumeLayout();
        }

        /// <summary>
        /// With fewer than 3 children, each adds its width plus 6, so widths 100 and 50 give 162.
        /// With exactly 3, only the third child's width plus 6 is used, and with more than 3 the
        /// result is 0.
        /// </summary>
        private int ComputeMinimumWidth()
        {
            int width = 0;

            // Width calculation is based off a left-right layout.
            if (m_control.Controls.Count < 3)
            {
                foreach (Control child in m_control.Controls)
                {
                    width += child.Size.Width + 6;
                }
            }

            // but we have the top / bottom layout...
            if (3 == m_control.Controls.Count)
            {
                // ... on top / Bottom layout => top or bottom width must match its "bigest sister"
                width = (m_control.Controls[2].Size.Width + 6 > width) ? m_control.Controls[2].Size.Width + 6 : width;
            }

            return width;
        }

        /// <summary>
        /// If there is more than one child, the second child's height plus 6 is used, so 40 gives
        /// 46. Otherwise the result is 0.
        /// </summary>
        private int ComputeMinimumHeight()
        {
            int height = 0;

            if (m_control.Controls.Count > 1)
            {
                height = m_control.Controls[1].Size.Height + 6;
            }

            // If left-right layout : the bigest control will be the controls placed on the right of the first line
            // if top-bottom layout : the bigest control will be the first line
            return height;
        }

    }
}
