/*
 * Provides a drop-down panel for picking a density from 1 to 100 through three linked inputs: a
 * list of preset steps from 10 to 100 with icons at 10, 50 and 100, a text box, and a horizontal
 * scroll bar. Each input's handler copies its value into the other two, records it in
 * m_previousValidValue and raises OnSelectedValueChanged. A mouse release on the list and the
 * Return key also call OnItemSelected. Typed text that is not a whole number in range falls back
 * to m_previousValidValue. CreateControls must run before SelectedValue is used, because the
 * property reads and writes the child controls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using Bentley.MicroStation.WinForms.Controls;
using Bentley.MicroStation.WinForms.ECPropertyPane;
using System.Drawing.Design;

using Bentley.UI;
using Bentley.UI.Controls.WinForms;

namespace Bentley.PointCloud
{
    public class DensityDropDownPanel : PopupPanel
    {
        #region fields

        private ImageListBox m_list;
        private TextBox m_text;
        private HScrollBar m_slider;
        /// <summary>
        /// Last value accepted from any input; typed text that fails to parse or falls outside the
        /// bounds is replaced by it.
        /// </summary>
        private int m_previousValidValue;
        /// <summary>
        /// Inclusive bounds, set to 1 and 100 by the constructor and checked by both SelectedValue
        /// and the text box handlers.
        /// </summary>
        private int m_minimumValue;
        private int m_maximumValue;
        private string m_lowDensityIconName;
        private string m_medDensityIconName;
        private string m_highDensityIconName;

        #endregion

        #region properties

        /// <summary>
        /// Value Selected
        /// </summary>
        public int SelectedValue
        {
            get
            {
                // Text that is not an integer, or that overflows int, leaves this at 0, so "abc"
                // reads back as 0.
                int result = 0;
                try
                {
                    result = int.Parse(m_text.Text);
                    // An out-of-range number is replaced by a sentinel for its side: "150" reads
                    // as 500 and "0" as -500, never as the typed number.
                    if (result < m_minimumValue || result > m_maximumValue)
                    {
                        //Forces an invalid cartouch symbol "..."
                        int sign = -500;
                        if (result >= m_minimumValue)
                        {
                            sign = -sign;
                        }
                        result = sign;
                    }
                }
                catch (FormatException)
                {
                }
                catch (OverflowException)
                {
                }

                return result;
            }
            set
            {
                // Out-of-range values are clamped rather than rejected: 0 stores 1 and 250 stores
                // 100.
                if (value < m_minimumValue || value > m_maximumValue)
                {
                    if (value < m_minimumValue)
                    {
                        value = m_minimumValue;
                    }
                    else
                    {
                        value = m_maximumValue;
                    }
                }

                // Assigning the value already shown changes nothing and raises no event.
                if (value.ToString() != m_text.Text)
                {
                    m_text.Text = value.ToString();
                    TrySetListValue(value);
                    // When this differs from the slider's current value, the scroll bar raises
                    // ValueChanged and m_slider_ValueChanged also runs.
                    m_slider.Value = value;
                    m_previousValidValue = value;
                    OnSelectedValueChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// This and DefaultFocusControl both return the text box, so focus lands where a value can
        /// be typed.
        /// </summary>
        public Control DesiredActiveControl
        {
            get
            {
                return m_text;
            }
        }

        protected override Control DefaultFocusControl
        {
            get
            {
                return m_text;
            }
        }
        #endregion

        #region construction

        public DensityDropDownPanel(string lowDensityIconName, string medDensityIconName, string highDensityIconName)
        {
            // Set only after every step succeeds; if anything throws first, the finally block
            // disposes the partly built panel before the exception propagates.
            bool completed = false;

            try
            {
                m_lowDensityIconName = lowDensityIconName;
                m_medDensityIconName = medDensityIconName;
                m_highDensityIconName = highDensityIconName;

                m_minimumValue = 1;
                m_maximumValue = 100;

                // Sized to the layout in CreateControls: the bordered list ends at 198 (10 + 188),
                // and the text box and slider sit at 206 and 207.
                this.Size = new System.Drawing.Size(186, 238);
                CreateControls();
                // Goes through the clamping setter, so the panel starts at 1, with text "1",
                // slider at 1 and no list item selected.
                SelectedValue = 0;
                m_previousValidValue = 0;
                

                completed = true;
            }
            finally
            {
                if (!completed)
                {
                    Dispose(true);
                }
            }
        }

        /// <summary>
        /// Builds, wires and places the list, text box and slider; all three must exist before any
        /// handler or SelectedValue runs.
        /// </summary>
        private void CreateControls()
        {
            BorderedPanel borderPanel = new BorderedPanel();
            BorderedPanel titlePanel = new BorderedPanel();

            Label titleLabel = new Label();

            ImageList densityImages = new ImageList();

            // Matches the themed text box border when visual styles are available, otherwise uses
            // the ButtonFace system color.
            Color borderColor = Color.Empty;
            if (VisualStyleRenderer.IsSupported)
            {
                VisualStyleRenderer renderer = new VisualStyleRenderer(VisualStyleElement.TextBox.TextEdit.Normal);
                borderColor = renderer.GetColor(ColorProperty.BorderColor);
            }
            else
            {
                borderColor = SystemColors.ButtonFace;
            }

            this.BackColor = Color.FromKnownColor(KnownColor.Control);
            this.m_list = new ImageListBox();
            this.m_text = new TextBox();
            this.m_slider = new HScrollBar();

            // densityImages
            densityImages.ColorDepth = ColorDepth.Depth32Bit;
            densityImages.ImageSize = new System.Drawing.Size(14, 14);
            densityImages.TransparentColor = Color.Transparent;
            // Images go in low, medium, high order, giving indexes 0, 1 and 2, which the list
            // items below refer to.
            densityImages.Images.Add(MSWinFormUtilities.GetMSIconFromNameAsBitmap(m_lowDensityIconName, new System.Drawing.Size(14, 14)));
            densityImages.Images.Add(MSWinFormUtilities.GetMSIconFromNameAsBitmap(m_medDensityIconName, new System.Drawing.Size(14, 14)));
            densityImages.Images.Add(MSWinFormUtilities.GetMSIconFromNameAsBitmap(m_highDensityIconName, new System.Drawing.Size(14, 14)));

            //Label
            titleLabel.Dock = DockStyle.Fill;
            titleLabel.Text = Utilities.GetLocalizedString("Density");
            titleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            // titlePAnel
            titlePanel.BorderLeftColor = Color.FromKnownColor(KnownColor.ControlLightLight);
            titlePanel.BorderTopColor = Color.FromKnownColor(KnownColor.ControlLightLight);
            titlePanel.BorderBottomColor = Color.FromKnownColor(KnownColor.ControlDarkDark);
            titlePanel.BorderRightColor = Color.FromKnownColor(KnownColor.ControlDarkDark);
            titlePanel.Dock = DockStyle.Top;
            titlePanel.Height = 18;
            titlePanel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 2);
            titlePanel.Padding = new System.Windows.Forms.Padding(2);
            titlePanel.Controls.Add(titleLabel);

            // m_list
            m_list.BorderStyle = BorderStyle.None;
            m_list.Dock = DockStyle.Fill;
            m_list.ImageList = densityImages;
            m_list.ItemHeight = 15;
            m_list.ScrollAlwaysVisible = false;
            // Labels are compared with val.ToString() in TrySetListValue and parsed with int.Parse
            // in m_list_SelectedValueChanged, so they must stay plain integers within 1..100.
            m_list.Items.Add(new ImageListBoxItem("10", 0));
            m_list.Items.Add(new ImageListBoxItem("20"));
            m_list.Items.Add(new ImageListBoxItem("30"));
            m_list.Items.Add(new ImageListBoxItem("40"));
            m_list.Items.Add(new ImageListBoxItem("50", 1));
            m_list.Items.Add(new ImageListBoxItem("60"));
            m_list.Items.Add(new ImageListBoxItem("70"));
            m_list.Items.Add(new ImageListBoxItem("80"));
            m_list.Items.Add(new ImageListBoxItem("90"));
            m_list.Items.Add(new ImageListBoxItem("100", 2));
            m_list.SelectedValueChanged += new EventHandler(m_list_SelectedValueChanged);
            m_list.MouseUp += new MouseEventHandler(m_list_OnMouseUp);

            // m_text
            m_text.Left = 10;
            m_text.Top = 206;
            m_text.Width = 31;
            m_text.LostFocus += new EventHandler(m_text_LostFocus);
            m_text.KeyUp += new KeyEventHandler(m_text_KeyUp);

            // m_slider
            m_slider.LargeChange = 10;
            m_slider.Left = 44;
            // With LargeChange 10, the user can reach only Maximum - LargeChange + 1 = 109 - 10 +
            // 1 = 100, which equals m_maximumValue.
            m_slider.Maximum = m_slider.LargeChange + 99; // 100 items - 10 selected
            m_slider.Minimum = 1; // If minimum is 0, right button lost focus in Win7
            m_slider.SmallChange = 1;
            m_slider.Top = 207;
            m_slider.Width = 129;
            m_slider.ValueChanged += new EventHandler(m_slider_ValueChanged);
            m_slider.LostFocus += new EventHandler(m_slider_LostFocus);
            m_slider.MouseCaptureChanged += new EventHandler(m_slider_MouseCaptureChanged);

            // borderPanel
            borderPanel.BorderColor = borderColor;
            borderPanel.Height = 188;
            borderPanel.Left = 10;
            borderPanel.Padding = new System.Windows.Forms.Padding(2);
            borderPanel.Top = 10;
            borderPanel.Width = 163;
            // The Fill list is added before the Top title; WinForms lays out the later-added child
            // first, so the title takes its 18 pixels at the top and the list fills the rest.
            borderPanel.Controls.Add(m_list);
            borderPanel.Controls.Add(titlePanel);

            // Controls
            Controls.Add(borderPanel);
            Controls.Add(m_text);
            Controls.Add(m_slider);
        }
        #endregion

        #region private methods

        /// <summary>
        /// Select the value in the list if it exists.
        /// </summary>
        private void TrySetListValue(int val)
        {

            // Matches on item text: 40 selects the "40" item, while 35 matches nothing and falls
            // through to clear the selection, so no stale preset stays highlighted.
            foreach (ImageListBoxItem item in m_list.Items)
            {
                if (item.ToString() == val.ToString())
                {
                    m_list.SelectedItem = item;
                    return;
                }
            }
            m_list.SelectedIndex = -1; // Non selected as a fix TR 3367
        }
        #endregion

        #region events
        #region Item list

        /// <summary>
        /// Re-applies the selected item on every release, even one already selected, then reports
        /// the pick through OnItemSelected.
        /// </summary>
        private void m_list_OnMouseUp(object sender, MouseEventArgs args)
        {
            m_list_SelectedValueChanged(sender, args);
            OnItemSelected(EventArgs.Empty);
        }

        /// <summary>
        /// Update the density value with the selected value.
        /// </summary>
        private void m_list_SelectedValueChanged(object sender, EventArgs args)
        {
            // The selection is null after TrySetListValue clears it, and in that case the value is
            // left alone.
            if (null != m_list.SelectedItem)
            {
                int value = int.Parse(m_list.SelectedItem.ToString());
                m_text.Text = value.ToString();
                m_slider.Value = value;
                m_previousValidValue = value;
                OnSelectedValueChanged(EventArgs.Empty);
            }
        }
        #endregion

        #region Text box

        /// <summary>
        /// Update the density value
        /// </summary>
        private void m_text_KeyUp(object sender, KeyEventArgs args)
        {
            if (Keys.Return == args.KeyCode)
            {
                args.Handled = true;

                int val;
                // "abc" or "150" are replaced with the last good value.
                if (!int.TryParse(m_text.Text, out val) ||
                    val < m_minimumValue || val > m_maximumValue)
                {
                    m_text.Text = m_previousValidValue.ToString();
                }

                // Reported even when the text was reverted; a valid typed value is not pushed to
                // the slider or list here, since m_text_LostFocus does that.
                OnItemSelected(EventArgs.Empty);
            }
        }

        private void m_text_LostFocus(object sender, EventArgs args)
        {
            int val;
            // A valid entry such as "35" moves the slider, clears the list selection because 35 is
            // no preset, and becomes the new fallback.
            if (int.TryParse(m_text.Text, out val) &&
                val >= m_minimumValue && val <= m_maximumValue)
            {
                m_slider.Value = val;
                TrySetListValue(val);
                m_previousValidValue = val;
                OnSelectedValueChanged(EventArgs.Empty);
            }
            else
            {
                m_text.Text = m_previousValidValue.ToString();
                // After reverting, focus is pulled back so the user stays in the text box.
                m_text.Focus();
            }
        }
        #endregion

        #region Slider
        private void m_slider_ValueChanged(object sender, EventArgs args)
        {
            // Runs on each scroll step, so the text, the fallback and OnSelectedValueChanged
            // follow a drag; the list catches up only in the LostFocus and MouseCaptureChanged
            // handlers.
            int val = m_slider.Value;
            m_text.Text = val.ToString();
            m_previousValidValue = m_slider.Value;
            OnSelectedValueChanged(EventArgs.Empty);
        }
        private void m_slider_LostFocus(object sender, EventArgs args)
        {
            TrySetListValue(m_slider.Value);
        }
        /// <summary>
        /// Capture changes when a mouse drag starts and ends, so the list highlight catches up at
        /// those points rather than on every step.
        /// </summary>
        private void m_slider_MouseCaptureChanged(object sender, EventArgs args)
        {
            TrySetListValue(m_slider.Value);
        }
        #endregion
        #endregion
    }
}
