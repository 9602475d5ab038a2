/*
 * A group panel for a view's clip-volume settings, laid out as four rows that each hold a label
 * and a settings panel, for the forward, back, cut and outside sections. The controls are built
 * lazily: OnVisibleChanged, OnGroupDisplayStateChanging and OnParentChanged each call
 * FullCreateControls when the panel is visible, not collapsed and still empty, and
 * m_wereControlsCreated limits the build to a single run. After the build, the content panel's
 * minimum size is computed from the widest label and the forward panel. It is reset to zero on
 * collapse and recomputed on expand. CopySettings works natively and never touches the controls.
 */
using System;

using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;

using Bentley.ViewAttributesDialog.Core;
using Bentley.MicroStation.WinForms.ViewAttributesDialogInterface;
using Bentley.UI.Controls.WinForms;
using Bentley.UI.Controls.WinForms.GroupPanel;

using Bentley.Ustn;

namespace Bentley.ViewAttributesDialog.DynamicViewSettings
{
    internal sealed partial class DynamicViewSettingsGroupPanel : ViewAttributesGroupPanel
    {
        // =====================================================================================
        // Zero-initialized Data
        // =====================================================================================
        Label m_forwardSectionSettingsLabel;
        /// <summary>
        /// Each section has a caption label and a settings panel bound to one ClipVolumeDirection;
        /// all eight stay null until CreateControls runs.
        /// </summary>
        DynamicViewSettingsCommonPanel m_forwardSectionSettingsPanel;
        Label m_backSectionSettingsLabel;
        DynamicViewSettingsCommonPanel m_backSectionSettingsPanel;
        Label m_cutSectionSettingsLabel;
        DynamicViewSettingsCommonPanel m_cutSectionSettingsPanel;
        Label m_outsideSectionSettingsLabel;
        DynamicViewSettingsCommonPanel m_outsideSectionSettingsPanel;
        /// <summary>
        /// Set at the end of CreateControls. FullCreateControls checks it to prevent a second
        /// build, and OnGroupDisplayStateChanged checks it before measuring controls that may not
        /// exist yet.
        /// </summary>
        bool m_wereControlsCreated;

        // =====================================================================================
        // Constructor
        // =====================================================================================
        public DynamicViewSettingsGroupPanel()
        {
            // Only the header and the sizing are set here. The section controls wait for the lazy
            // build, so a group that is never shown expanded never creates them.
            try
            {
                // Suspend our layout.
                SuspendLayout();

                // Set our properties.
                AutoSize    = true;
                Icon        = Utils.GetHeaderIcon("SectionForward", this);
                Title       = Utils.GetLocalizedString("GROUPNAME_ClipVolumeSettings");

                // The content panel auto-sizes, so it grows to fit the table that is added later.
                ContentPanel.AutoSize  = true;

                // Allow the layout to execute.
                ResumeLayout(false);
            }
            catch
            {
                // A failing constructor disposes the partly built panel and rethrows the
                // exception.
                Dispose();
                throw;
            }
        }

        // =====================================================================================
        // Public Member Functions
        // =====================================================================================
        public override sealed void CopySettings(int sourceViewIndex, int destinationViewIndex)
        {
            // Works on the native view settings, not on the controls. The proxy reads 4 directions
            // times 4 attributes, 16 values in all, from the source view and writes each one to
            // the destination view, so the controls do not need to exist.
            DynamicViewSettingsNativeProxy.CopySettings(sourceViewIndex, destinationViewIndex);
        }

        // =====================================================================================
        // Protected Member Functions
        // =====================================================================================
        protected override sealed void OnVisibleChanged(EventArgs args)
        {
            // The base handler runs first. The build then happens only when the panel is shown,
            // not collapsed and still has no content.
            base.OnVisibleChanged(args);

            if (Visible && (DisplayState != GroupDisplayState.Collapsed)
                && (0 == ContentPanel.Controls.Count))
            {
                // Build the controls.
                FullCreateControls();

                // Once the data is set, we can compute the minimum size.
                Size minimumSize = ComputeMinimumSize();
                // The minimum size can be measured only once the controls exist and hold their
                // settings. Raising OnMinimumSizeChanged tells the hosting layout to pick up the
                // new value.
                this.ContentPanel.MinimumSize = minimumSize;
                OnMinimumSizeChanged(EventArgs.Empty);
            }
        }

        protected override sealed void OnGroupDisplayStateChanging(GroupDisplayStateChangingEventArgs args)
        {
            base.OnGroupDisplayStateChanging(args);

            // args.NewDisplayState is tested because DisplayState still holds the old state while
            // the change is pending. Building at this point means the group opens already filled,
            // and sizing is left to OnGroupDisplayStateChanged.
            if (Visible && (GroupDisplayState.Collapsed != args.NewDisplayState)
                && (0 == ContentPanel.Controls.Count))
            {
                // Build the controls.
                FullCreateControls();
            }
        }

        protected override sealed void OnGroupDisplayStateChanged(GroupDisplayStateChangedEventArgs args)
        {
            base.OnGroupDisplayStateChanged(args);

            // Collapsing drops the minimum size to 0 by 0, so the host can shrink the group to its
            // header.
            if (GroupDisplayState.Collapsed == args.NewDisplayState)
            {
                Size minimumSize = new Size(0, 0);
                this.ContentPanel.MinimumSize = minimumSize;
            }
            else if (m_wereControlsCreated)
            {
                // Once the data is set, we can compute the minimum size.
                Size minimumSize = ComputeMinimumSize();
                // On expansion the size is recomputed only if the controls exist. If they were
                // never built, for example because the panel was hidden when it expanded, the
                // earlier minimum stays until OnVisibleChanged builds and measures them.
                this.ContentPanel.MinimumSize = minimumSize;
            }
            // Containers are notified on every display-state change, whether or not the minimum
            // size actually changed.
            OnMinimumSizeChanged(EventArgs.Empty);
        }

        protected override sealed void OnParentChanged(EventArgs args)
        {
            base.OnParentChanged(args);

            // Covers the moment the panel gets a parent while it is visible and expanded, which
            // need not coincide with a change of visibility or display state.
            if (Visible && (GroupDisplayState.Collapsed != DisplayState)
                && (0 == ContentPanel.Controls.Count))
            {
                // Build the controls.
                FullCreateControls();

                // Once the data is set, we can compute the minimum size.
                Size minimumSize = ComputeMinimumSize();
                this.ContentPanel.MinimumSize = minimumSize;
                OnMinimumSizeChanged(EventArgs.Empty);
            }
        }


        // =====================================================================================
        // Private Member Functions
        // =====================================================================================
        private unsafe Control[] CreateControls()
        {
        #region Variable Definitions
            // A two-column table holds the four sections, with each caption in column 0 and its
            // settings panel in column 1.
            TableLayoutPanel    clipVolumeSettingsPanel = new TableLayoutPanel();
        #endregion // Variable Definitions

            // Create the labels for the various sections
            m_forwardSectionSettingsLabel  = new Label();
            // Each common panel is fixed to its ClipVolumeDirection when it is constructed.
            m_forwardSectionSettingsPanel  = new DynamicViewSettingsCommonPanel(ClipVolumeDirection.Forward);
            m_backSectionSettingsLabel     = new Label();
            m_backSectionSettingsPanel     = new DynamicViewSettingsCommonPanel(ClipVolumeDirection.Backward);
            m_cutSectionSettingsLabel      = new Label();
            m_cutSectionSettingsPanel      = new DynamicViewSettingsCommonPanel(ClipVolumeDirection.Cut);
            m_outsideSectionSettingsLabel  = new Label();
            m_outsideSectionSettingsPanel  = new DynamicViewSettingsCommonPanel(ClipVolumeDirection.Outside);

            // Temporarilly suspend the layouts.
            clipVolumeSettingsPanel.SuspendLayout();
            // All nine controls have their layout suspended while their properties are set, and
            // RecursiveResumeLayout resumes them together at the end.
            m_forwardSectionSettingsLabel.SuspendLayout();
            m_forwardSectionSettingsPanel.SuspendLayout();
            m_backSectionSettingsLabel.SuspendLayout();
            m_backSectionSettingsPanel.SuspendLayout();
            m_cutSectionSettingsLabel.SuspendLayout();
            m_cutSectionSettingsPanel.SuspendLayout();
            m_outsideSectionSettingsLabel.SuspendLayout();
            m_outsideSectionSettingsPanel.SuspendLayout();

            //----------------------
            // Setup the controls
            //----------------------
            m_forwardSectionSettingsLabel.AutoSize  = true;
            m_forwardSectionSettingsLabel.Dock      = DockStyle.Fill;
            // The 6-pixel top padding moves each caption down within its row.
            m_forwardSectionSettingsLabel.Padding   = new Padding(0, 6, 0, 0);
            m_forwardSectionSettingsLabel.Text      = DetermineSectionLabelText(ClipVolumeDirection.Forward);

            m_forwardSectionSettingsPanel.AutoSize  = true;
            m_forwardSectionSettingsPanel.Dock = DockStyle.Fill;
            // A zero margin lets each settings panel fill its table cell.
            m_forwardSectionSettingsPanel.Margin    = new Padding(0);

            m_backSectionSettingsLabel.AutoSize     = true;
            m_backSectionSettingsLabel.Dock         = DockStyle.Fill;
            m_backSectionSettingsLabel.Padding      = new Padding(0, 6, 0, 0);
            m_backSectionSettingsLabel.Text         = DetermineSectionLabelText(ClipVolumeDirection.Backward);

            m_backSectionSettingsPanel.AutoSize     = true;
            m_backSectionSettingsPanel.Dock = DockStyle.Fill;
            m_backSectionSettingsPanel.Margin       = new Padding(0);

            m_cutSectionSettingsLabel.AutoSize      = true;
            m_cutSectionSettingsLabel.Dock          = DockStyle.Fill;
            m_cutSectionSettingsLabel.Padding       = new Padding(0, 6, 0, 0);
            m_cutSectionSettingsLabel.Text          = DetermineSectionLabelText(ClipVolumeDirection.Cut);

            m_cutSectionSettingsPanel.AutoSize      = true;
            m_cutSectionSettingsPanel.Dock = DockStyle.Fill;
            m_cutSectionSettingsPanel.Margin        = new Padding(0);

            m_outsideSectionSettingsLabel.AutoSize  = true;
            m_outsideSectionSettingsLabel.Dock      = DockStyle.Fill;
            m_outsideSectionSettingsLabel.Padding   = new Padding(0, 6, 0, 0);
            m_outsideSectionSettingsLabel.Text      = DetermineSectionLabelText(ClipVolumeDirection.Outside);

            m_outsideSectionSettingsPanel.AutoSize  = true;
            m_outsideSectionSettingsPanel.Dock      = DockStyle.Fill;
            m_outsideSectionSettingsPanel.Margin    = new Padding(0);

            clipVolumeSettingsPanel.AutoSize   = true;
            // The column and row counts give exactly 8 cells. With FixedSize growth the table
            // cannot add cells, so adding a ninth control throws an ArgumentException.
            clipVolumeSettingsPanel.ColumnCount = 2;
            clipVolumeSettingsPanel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            clipVolumeSettingsPanel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            clipVolumeSettingsPanel.Dock = DockStyle.Fill;
            clipVolumeSettingsPanel.GrowStyle = TableLayoutPanelGrowStyle.FixedSize;
            clipVolumeSettingsPanel.RowCount = 4;
            // AddRange fills the cells row by row, left to right, so this order pairs each caption
            // with its panel: forward in row 0, back in row 1, cut in row 2 and outside in row 3.
            clipVolumeSettingsPanel.Controls.AddRange(new Control[] { m_forwardSectionSettingsLabel,
                                                                      m_forwardSectionSettingsPanel,
                                                                      m_backSectionSettingsLabel,
                                                                      m_backSectionSettingsPanel,
                                                                      m_cutSectionSettingsLabel,
                                                                      m_cutSectionSettingsPanel,
                                                                      m_outsideSectionSettingsLabel,
                                                                      m_outsideSectionSettingsPanel
                                                                    });

            //----------------------
            // Set the editing context
            //----------------------
            m_forwardSectionSettingsPanel.SetEditingContext(GetEditingContext());
            // All four panels get the same context from GetEditingContext, set here before
            // FullCreateControls calls SynchronizeWithSettings.
            m_backSectionSettingsPanel.SetEditingContext(GetEditingContext());
            m_cutSectionSettingsPanel.SetEditingContext(GetEditingContext());
            m_outsideSectionSettingsPanel.SetEditingContext(GetEditingContext());

            //----------------------
            // Allow the layout to re-initialize.
            //----------------------
            ControlUtilities.RecursiveResumeLayout(clipVolumeSettingsPanel, false);

            // The flag is set only after the table is complete, so it stays false if building
            // throws first.
            m_wereControlsCreated = true;
            return new Control[] { clipVolumeSettingsPanel };
        }

        private string DetermineSectionLabelText(ClipVolumeDirection direction)
        {
            // Maps each direction to its localized section name followed by a colon; for example,
            // Forward gives the SECTIONNAME_Forward string with ':' appended.
            switch (direction)
            {
                case ClipVolumeDirection.Forward:
                    return Utils.GetLocalizedString("SECTIONNAME_Forward") + ":";
                case ClipVolumeDirection.Backward:
                    return Utils.GetLocalizedString("SECTIONNAME_Backward") + ":";
                case ClipVolumeDirection.Cut:
                    return Utils.GetLocalizedString("SECTIONNAME_Cut") + ":";
                case ClipVolumeDirection.Outside:
                    return Utils.GetLocalizedString("SECTIONNAME_Outside") + ":";
            }
            // An unlisted direction triggers the debug assertion and produces an empty caption.
            Debug.Assert(false, string.Format("Unknown section direction: '{0:g}'.", direction.ToString()));
            return string.Empty;
        }

        private void FullCreateControls()
        {
            // The guard makes repeated calls from the three event handlers harmless; the flag it
            // tests is set inside CreateControls.
            if (!m_wereControlsCreated)
            {
                // Mark ourselves as "busy".
                SuspendLayout();
                // Both the group and its content panel are suspended, so adding the table and
                // loading the settings lead to a single layout, which runs later because
                // ResumeLayout is passed false.
                ContentPanel.SuspendLayout();

                // Create the controls.
                ContentPanel.Controls.AddRange(CreateControls());
                // SynchronizeWithSettings runs only after the controls exist and are already in
                // the content panel.
                SynchronizeWithSettings();

                ContentPanel.ResumeLayout(false);
                ResumeLayout(false);
            }
        }

        private Size ComputeMinimumSize()
        {
            // We want the computed minimum size to encompass the darn scroll-bar, too...
            int maximumLabelWidth = Utils.Max(m_forwardSectionSettingsLabel.PreferredWidth,
                                              m_backSectionSettingsLabel.PreferredWidth,
                                              m_cutSectionSettingsLabel.PreferredWidth,
                                              m_outsideSectionSettingsLabel.PreferredWidth);

            // Only the forward panel's minimum size is measured, and it is used for all four rows.
            Size proposedPanelMinimumSize   = m_forwardSectionSettingsPanel.MinimumSize;

            // The width is the widest caption plus the panel's minimum width, the vertical scroll
            // bar width and 16 pixels. For example, captions up to 70, a panel minimum of 200 and
            // a 17-pixel scroll bar give 70 + 200 + 17 + 16 = 303.
            int maximumWidth  = maximumLabelWidth + proposedPanelMinimumSize.Width +
                                SystemInformation.VerticalScrollBarWidth + 16; // NOTE:  Add in for margins, padding..

            // The height takes the taller of the forward caption's preferred height and the
            // forward panel's minimum height and multiplies it by 4; for example, 20 and 28 give
            // 28 * 4 = 112.
            int maximumHeight = Utils.Max(m_forwardSectionSettingsLabel.PreferredHeight,
                                          m_forwardSectionSettingsPanel.MinimumSize.Height)*4; // NOTE:  Times 4 for labels and panels (x2).

            return new Size(maximumWidth, maximumHeight);
        }

    };
}
