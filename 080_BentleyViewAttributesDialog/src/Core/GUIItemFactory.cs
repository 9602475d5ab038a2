/*
 * Static builders for small WinForms pieces shared by the panels: one-pixel divider lines, icon
 * toggle buttons that carry a tag and an optional click handler, and a labelled drop-down list
 * bound to ListItem values. The static constructor sets the size and colour constants before any
 * builder runs. Each builder suspends layout while it sets properties, then resumes without
 * forcing a layout pass, which leaves the layout to the parent that adds the control.
 */
using Bentley.Ustn;
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;

using Bentley.UI.Controls.WinForms;
using Bentley.UI.Controls.WinForms.GroupPanel;

namespace Bentley.ViewAttributesDialog.Core
{
    public sealed class GUIItemFactory
    {
        // =====================================================================================
        // Functions and defines specific to Microsoft .NET Framework
        // =====================================================================================
        static int TOGGLE_BUTTON_ICON_PADDING;
        static int DIVIDER_SIZE;
        static Color DIVIDER_COLOR;
        static int DROPDOWN_TEXT_LABEL_TOP_PAD;
        static int DROPDOWN_TEXT_LABEL_HORIZONTAL_PAD;

        // =====================================================================================
        // Constructor for GUIItemFactory
        // =====================================================================================
        static GUIItemFactory()
        {
            // These are fixed pixel values. A DIVIDER_SIZE of 1 is what makes the dividers below
            // one pixel thick, and the label top pad of 4 is used by CreateDropDownWithLabel.
            DROPDOWN_TEXT_LABEL_HORIZONTAL_PAD = 8;
            DROPDOWN_TEXT_LABEL_TOP_PAD = 4;
            DIVIDER_SIZE = 1;
            TOGGLE_BUTTON_ICON_PADDING = 12;
            DIVIDER_COLOR = Color.FromArgb(153, 153, 153);
        }
        // =====================================================================================
        // Global Name Space Functions
        // =====================================================================================
        //
        // Design Notes:
        //
        // Both 'CreateToggleButtonWithIconAndTag' and 'CreateVerticalDivider' were created to
        // ensure that other parts of this software package contain no ifdefs for particular
        // implementations.
        public static Control CreateVerticalDivider()
        {
            // A bare Control serves as the divider; only its background paints, in DIVIDER_COLOR,
            // so it shows as a solid line.
            Control rawDivider = new Control();
            rawDivider.SuspendLayout();

            rawDivider.BackColor = DIVIDER_COLOR;

            Size minDims = rawDivider.MinimumSize;
            Size newMinDims = new Size(DIVIDER_SIZE, minDims.Height);
            // The minimum and maximum widths are both pinned to DIVIDER_SIZE, while the heights
            // are carried over from the defaults. A zero maximum height means no limit in
            // WinForms, so min (1,0) and max (1,0) give a line one pixel wide that can grow to any
            // height.
            rawDivider.MinimumSize = newMinDims;

            Size maxDims = rawDivider.MaximumSize;
            Size newMaxDims = new Size(DIVIDER_SIZE, maxDims.Height);
            rawDivider.MaximumSize = newMaxDims;

            rawDivider.ResumeLayout(false);
            return rawDivider;
        }

        public static Control CreateHorizontalDivider()
        {
            Control rawDivider = new Control();
            rawDivider.SuspendLayout();

            rawDivider.BackColor = DIVIDER_COLOR;

            Size minDims = rawDivider.MinimumSize;
            // This mirrors the vertical case: the height is pinned to 1 pixel in both bounds and
            // the width stays unconstrained, so docking or anchoring can stretch the line across
            // its container.
            Size newMinDims = new Size(minDims.Width, DIVIDER_SIZE);
            rawDivider.MinimumSize = newMinDims;

            Size maxDims = rawDivider.MaximumSize;
            Size newMaxDims = new Size(maxDims.Width, DIVIDER_SIZE);
            rawDivider.MaximumSize = newMaxDims;

            rawDivider.ResumeLayout(false);
            return rawDivider;
        }

        public static IconToggle CreateToggleButtonWithIconAndTag(Bitmap icon, object tag, EventHandler clickHandler)
        {
            // The toggle is sized from the icon, so icon must not be null. The tag lets a click
            // handler shared by several toggles tell them apart through Tag.
            IconToggle rawToggleButton = new IconToggle(icon.Size);
            rawToggleButton.SuspendLayout();
            rawToggleButton.AutoSize = true;

            rawToggleButton.BorderDrawOption = BorderDrawOption.WhenMouseOver;

            rawToggleButton.ButtonIcon = icon;
            rawToggleButton.CheckedPresentationMode = CheckedPresentationMode.Color;
            rawToggleButton.Tag = tag;
            // The click handler is optional; passing null gives a toggle with no Click
            // subscription.
            if (null != clickHandler)
                rawToggleButton.Click += clickHandler;
            rawToggleButton.ResumeLayout(false);
            return rawToggleButton;
        }

        /// <summary>
        /// Returns the container panel, which is the control to place in a layout. The inner
        /// ComboBox is handed back through cbox so the caller can read its selection and attach
        /// events.
        /// </summary>
        internal static Control CreateDropDownWithLabel<DataFieldType>(GroupPanel parent, string label,
                                            IEnumerable<ListItem<DataFieldType>> values,
                                            ref ComboBox cbox)
        {
            //-------------------
            // Setup Container Panel.
            //------------------
            Panel pPanel = new Panel();
            pPanel.SuspendLayout();
            pPanel.AutoSize = true;
            // The panel takes the group's content fill colour from the group's renderer, so it
            // blends into the parent group instead of showing the default control colour.
            pPanel.BackColor = parent.Renderer.GetContentPanelFillColor(parent);
            //-------------------
            // Setup the label.
            //------------------
            Label comboBoxLabel = new Label();
            comboBoxLabel.SuspendLayout();
            comboBoxLabel.AutoSize = true;
            comboBoxLabel.Dock = DockStyle.Left;

            // The label's padding is derived from its Margin, with DROPDOWN_TEXT_LABEL_TOP_PAD (4)
            // passed for the top side, which moves the caption down within the row.
            comboBoxLabel.Padding = ControlUtilities.MutatePadding(comboBoxLabel.Margin, null, GUIItemFactory.DROPDOWN_TEXT_LABEL_TOP_PAD, null, null);

            comboBoxLabel.Text = label;

            //-------------------
            // Setup the combo-box.
            //------------------
            ComboBox pCbox = new ComboBox();
            // cbox is assigned at once, so the caller's reference points to the same ComboBox that
            // is configured and added below.
            cbox = pCbox;
            pCbox.SuspendLayout();
            cbox.Dock = DockStyle.Fill;
            // DropDownList stops the user from typing free text, so the selection is always one of
            // the supplied values.
            cbox.DropDownStyle = ComboBoxStyle.DropDownList;
            // values must be a list type that ComboBox accepts as a data source, such as an array
            // or a List. Text and Data are the ListItem properties, so the list shows each item's
            // Text and SelectedValue returns the matching Data.
            cbox.DataSource = values;
            cbox.DisplayMember = "Text";
            cbox.ValueMember = "Data";

            //-------------------
            // Bind it all together, and return.
            //------------------
            pPanel.Controls.Add(cbox);
            pPanel.Controls.Add(comboBoxLabel);
            cbox.ResumeLayout(false);
            comboBoxLabel.ResumeLayout(false);
            // Layouts resume from the innermost control out, without an immediate layout pass; the
            // layout happens when the panel is added to a parent.
            pPanel.ResumeLayout(false);
            return pPanel;
        }
    }
}
