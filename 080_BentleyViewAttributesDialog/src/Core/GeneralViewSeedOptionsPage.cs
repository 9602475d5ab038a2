/*
 * A settings tab page builds its controls lazily, the first time layout measures it or it becomes
 * visible, and a flag makes that happen only once. The controls are three labelled pickers
 * (detailing symbol style, discipline, purpose) in a two-column grid. Each time the page is shown
 * it calls SynchronizeWithSettings. The detailing symbol style list is filled from a native list
 * model when it first drops down, sorted, with a localized "no style" entry first and the earlier
 * selection kept. A tab control subclass skips the native display-rectangle adjustment when it
 * holds one tab or none.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Bentley.ECObjects.Schema;
using Bentley.MicroStation;
using Bentley.MicroStation.DetailingSymbol.SymbolStyle;
using Bentley.MicroStation.DisplayStyle;
using Bentley.MicroStation.InternalUtilities;
using Bentley.MicroStation.Views;
using Bentley.MicroStation.WinForms.Controls;
using Bentley.MicroStation.WinForms.Controls.SharedUI;
using Bentley.MicroStation.WinForms.ViewAttributesDialogInterface;
using Bentley.MicroStation.WinForms.VisibilitySettingsUI.Core;
using Bentley.MstnPlatformNET;
using static Bentley.PowerPlatform.FeatureAspects;
using Bentley.UI;
using Bentley.UI.Controls;
using ListModel = listModel;

namespace Bentley.ViewAttributesDialog.Core
    {
    /// <summary>
    /// Represents the "General" tab page.
    /// </summary>
    public partial class GeneralViewSeedOptionsTabPage : ViewSeedOptionsTabPage
        {
        #region Private members

        /// <summary>
        /// Set true only at the end of CreateControls; GetPreferredSize, OnVisibleChanged and
        /// CreateControls all test it so the controls are built once.
        /// </summary>
        private bool m_wereControlsCreated;

        private bool m_ignoreValueChangedEvents;

        private ComboBox m_detailingSymbolStylePicker;
        private ComboBox m_disciplinePicker;
        private ComboBox m_purposePicker;
        /// <summary>
        /// Localized text that is always inserted at index 0 of the detailing symbol style list,
        /// after sorting.
        /// </summary>
        private string m_noDetSymStyleItem;

        #endregion // Private members

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public GeneralViewSeedOptionsTabPage()
            : base()
            {
            m_wereControlsCreated = false;

            m_ignoreValueChangedEvents = false;

            // The creation of all UI elements is done lazily-only when the tab becomes visible.
            m_detailingSymbolStylePicker = null;
            m_disciplinePicker = null;
            m_purposePicker = null;

            m_noDetSymStyleItem = Utils.GetLocalizedString ("ITEMNAME_GeneralViewSeedOptions_NoDetailingSymbolStyle");

            // The flag becomes true only after every property assignment succeeds; if one throws,
            // the finally block disposes the page before the exception propagates.
            bool relaseResourcesOnFailure = false;
            try
                {
                AutoSize = true;
                Text = Utils.GetLocalizedString ("ITEMNAME_ViewSeedOptionsTab_General");

                UseVisualStyleBackColor = true;
                relaseResourcesOnFailure = true;
                }
            finally
                {
                if (!relaseResourcesOnFailure)
                    Dispose (true);
                }
            }
        #endregion // Constructors

        /// <summary>
        /// Gets the preferred size of the page when layouts are performed.
        /// </summary>
        /// <remarks>
        /// Only called when this tab page belongs to a tab control.
        /// </remarks>
        public override Size GetPreferredSize (Size proposedSize)
            {
            // Layout can ask for a size before the page was ever visible, so the controls are
            // built here to let the measured size include the grid.
            if (!m_wereControlsCreated)
                FullCreateControls ();
            return base.GetPreferredSize (proposedSize);
            }

        /// <summary>
        /// Raises the VisibleChanged event.
        /// </summary>
        protected override void OnVisibleChanged (EventArgs args)
            {
            base.OnVisibleChanged (args);

            if (Visible)
                {
                if (!m_wereControlsCreated)
                    FullCreateControls ();

                // This runs on every show, not only the first one.
                SynchronizeWithSettings ();
                }
            }

        #region Private methods

        /// <summary>
        /// Layout is suspended while the controls are added so that each Controls.Add does not
        /// trigger its own pass; one explicit PerformLayout follows.
        /// </summary>
        private void FullCreateControls()
            {
            SuspendLayout ();
            CreateControls ();
            ResumeLayout (performLayout: false);

            PerformLayout ();
            }

        private void CreateControls ()
            {
            // The guard turns repeat calls into no-ops, so FullCreateControls may be reached from
            // both measuring and showing.
            if (!m_wereControlsCreated)
                {
                var layoutPanel = new TableLayoutPanel ();

                var detailingSymbolStyleLabel = new Label { Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left), AutoSize = true, Text = Utils.GetLocalizedString ("ITEMNAME_GeneralViewSeedOptions_DetailingSymbolStyle"), TextAlign = System.Drawing.ContentAlignment.MiddleLeft };
                m_detailingSymbolStylePicker = new ComboBox ();
                m_detailingSymbolStylePicker.Anchor = AnchorStyles.Left | AnchorStyles.Right;
                m_detailingSymbolStylePicker.DropDown += new EventHandler (OnDetailingSymbolStylePickerDropDown);
                // DropDownList limits the picker to listed items, so SelectedItem is one of the
                // inserted strings or null, which the string cast in the drop-down handler relies
                // on.
                m_detailingSymbolStylePicker.DropDownStyle = ComboBoxStyle.DropDownList;
                m_detailingSymbolStylePicker.SelectedIndexChanged += new EventHandler (OnDetailingSymbolStylePickerValueCommit);

                var disciplineLabel = new Label { Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left), AutoSize = true, Text = Utils.GetLocalizedString ("ITEMNAME_GeneralViewSeedOptions_Discipline"), TextAlign = System.Drawing.ContentAlignment.MiddleLeft };
                m_disciplinePicker = new CustomComboBox ();
                m_disciplinePicker.Anchor = AnchorStyles.Left | AnchorStyles.Right;
                m_disciplinePicker.AutoCompleteMode = AutoCompleteMode.Append;
                m_disciplinePicker.AutoCompleteSource = AutoCompleteSource.ListItems;
                // Unlike the style picker, the user can type here; LostFocus and
                // SelectedIndexChanged both route to the same commit handler, so it runs after
                // typing as well as after picking from the list.
                m_disciplinePicker.DropDownStyle = ComboBoxStyle.DropDown;
                m_disciplinePicker.LostFocus += new EventHandler(OnDisciplinePickerValueCommit);
                m_disciplinePicker.SelectedIndexChanged += new EventHandler(OnDisciplinePickerValueCommit);

                var purposeLabel = new Label { Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left), AutoSize = true, Text = Utils.GetLocalizedString ("ITEMNAME_GeneralViewSeedOptions_Purpose"), TextAlign = System.Drawing.ContentAlignment.MiddleLeft };
                m_purposePicker = new CustomComboBox ();
                m_purposePicker.Anchor = AnchorStyles.Left | AnchorStyles.Right;
                m_purposePicker.AutoCompleteMode = AutoCompleteMode.Append;
                m_purposePicker.AutoCompleteSource = AutoCompleteSource.ListItems;
                m_purposePicker.DropDownStyle = ComboBoxStyle.DropDown;
                m_purposePicker.LostFocus += new EventHandler(OnPurposePickerValueCommit);
                m_purposePicker.SelectedIndexChanged += new EventHandler(OnPurposePickerValueCommit);

                layoutPanel.AutoSize = true;
                // Controls added in label, picker order fill each two-column row left to right, so
                // every label sits beside its picker. The first column auto-sizes to the widest
                // label.
                layoutPanel.ColumnCount = 2;
                layoutPanel.Dock = DockStyle.Fill;
                layoutPanel.ColumnStyles.Add (new ColumnStyle (SizeType.AutoSize));

                layoutPanel.Controls.Add (detailingSymbolStyleLabel);
                layoutPanel.Controls.Add (m_detailingSymbolStylePicker);
                layoutPanel.Controls.Add (disciplineLabel);
                layoutPanel.Controls.Add (m_disciplinePicker);
                layoutPanel.Controls.Add (purposeLabel);
                layoutPanel.Controls.Add (m_purposePicker);
                Controls.Add (layoutPanel);

                m_wereControlsCreated = true;
                }
           }

        private unsafe void OnDetailingSymbolStylePickerDropDown (object sender, EventArgs e)
            {
            // The list is filled only while it holds at most one item (empty, or just the "no
            // style" entry), so the native query runs once and later drop-downs keep the list
            // built then.
            if (m_detailingSymbolStylePicker.Items.Count <= 1)
                {
                // The first combobox item should always be the 'no detailing symbol style' item.
                ListModel* listModel = NativeMethods.mdlListModel_create (1);
                NativeMethods.PopulateDetailingSymbolStyleListModel (listModel, 0, false);

                var names = new List<string> ();
                // Each row's first cell holds a style name as a wide string, which is copied into
                // a managed string before the model is destroyed.
                var count = NativeMethods.mdlListModel_getRowCount (listModel);
                for (int index = 0; index < count; ++index)
                    {
                    var result = NativeMethods.mdlListModel_getRowAtIndex (listModel, index);
                    var result2 = NativeMethods.mdlListCell_getStringValueW2 (NativeMethods.mdlListRow_getCellAtIndex (result, 0));

                    names.Add (new string (result2));
                    }

                // Names are ordered by current culture ignoring case, so "beta", "Alpha" becomes
                // "Alpha", "beta". The "no style" entry is inserted afterwards so it stays first
                // whatever its text.
                names.Sort (
                    delegate (string expression1, string expression2)
						{
                        return String.Compare(expression1, expression2, StringComparison.CurrentCultureIgnoreCase);
						});

                names.Insert (0, m_noDetSymStyleItem);
                // The selection is read before Clear, because clearing the items drops it.
                var previousDetailingSymbolStyleName = (string) m_detailingSymbolStylePicker.SelectedItem;

                m_detailingSymbolStylePicker.Items.Clear ();
                m_detailingSymbolStylePicker.Items.AddRange (names.ToArray ());

                // If the item was there before, reselect it when it is was added to the list of combobox items again.
                foreach (var item in m_detailingSymbolStylePicker.Items)
                    {
                    // Equals compares string values, so a style that is still listed is selected
                    // again. If nothing was selected, or the name is gone, the picker is left with
                    // no selection.
                    if (previousDetailingSymbolStyleName != null && previousDetailingSymbolStyleName.Equals (item))
                        {
                        m_detailingSymbolStylePicker.SelectedItem = item;
                        break;
                        }
                    }

                // The model is released only after all names have been copied out of it.
                NativeMethods.mdlListModel_destroy (listModel, 1);
                }
            }
        #endregion // Private methods
        }
    }

/// <summary>
/// A tab control that intercepts one Win32 tab message to keep the tab strip visible when there is
/// one tab or none.
/// </summary>
internal class CustomTabControl : System.Windows.Forms.TabControl
    {
    protected override void WndProc (ref System.Windows.Forms.Message msg)
        {
        // TCM_ADJUSTRECT asks the native control to convert between its window rectangle and its
        // display area.
        const int TCM_ADJUSTRECT = 0x1328;
        if (TCM_ADJUSTRECT == msg.Msg)
            {
            // With zero or one tab, the page returns a nonzero result without calling the base
            // handler, so the native adjustment never runs. With two or more tabs the message is
            // processed normally.
            if (1 >= this.TabCount)
                {
                // Completely bypass the method. Prevents the strip area from being hidden when there is only one tab.
                msg.Result = new System.IntPtr (1);
                return;
                }
            }
        base.WndProc (ref msg);
        }
    }
