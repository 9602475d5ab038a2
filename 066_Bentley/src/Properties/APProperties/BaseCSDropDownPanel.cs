/*
 * Builds a popup panel whose list offers base coordinate systems: a WCS entry first, then the ACSs
 * from GetACSs after a separator, then a separator and a generic Element entry. The constructor
 * runs CreateControls, which wraps the list in a bordered panel and fills it through
 * InitListValues. Each list item carries its BaseCS in UserData. Reading SelectedValue returns the
 * selected item's BaseCS. Setting it selects a matching item, or, for an Element value that has an
 * element, inserts a new entry just before the generic Element entry, and then raises
 * OnSelectedValueChanged.
 */
#nullable enable

using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Lightweight;
using Bentley.MicroStation.WinForms.Controls;
using Bentley.UI.Controls.WinForms;

namespace Bentley.Properties.APProperties
    {
    partial class BaseCSDropDownPanel : PopupPanel
        {
        /// <summary>
        /// Stays null until CreateControls runs, which is why SelectedValue checks it for null;
        /// separator rows in it carry no BaseCS.
        /// </summary>
        private ImageListBox? m_listBox;

        /// <summary>
        /// Takes the border colour from the visual-style text box when visual styles are supported,
        /// so the panel border follows the text box look, and falls back to ButtonFace otherwise.
        /// </summary>
        private void CreateControls ()
            {            
            Color borderColor;
            if (VisualStyleRenderer.IsSupported)
                {
                VisualStyleRenderer vsr = new VisualStyleRenderer (VisualStyleElement.TextBox.TextEdit.Normal);
                borderColor = vsr.GetColor (ColorProperty.BorderColor); // Platform Panel Non-Active Custom Border Color
                }
            else
                {
                borderColor = SystemColors.ButtonFace;
                }

            BorderedPanel borderPanel = new BorderedPanel ();
            borderPanel.Dock = DockStyle.Fill;
            borderPanel.BorderColor = borderColor;
            m_listBox = new ImageListBox ();
            m_listBox.Dock = DockStyle.Fill;
            // ItemHeight is set before InitListValues runs, and InitListValues ends by calling
            // ChangeSize.
            m_listBox.ItemHeight = 14;
            InitListValues ();
            borderPanel.Controls.Add (m_listBox);

            Controls.Add (borderPanel);
            }

        /// <summary>
        /// Adds the separator after WCS only when GetACSs returns entries, so no empty section
        /// appears. The generic Element entry must stay last, because the SelectedValue setter
        /// inserts new element entries at Count - 1. With two ACSs the list is WCS, separator,
        /// ACS1, ACS2, separator, Element (six items), and an inserted element lands at index 5.
        /// </summary>
        private void InitListValues ()
            {
            ImageListBoxItem item = new ImageListBoxItem (global::Module1.BaseCSName ((int) BaseCS.CSType.Wcs));
            m_listBox!.Items.Add (item);

            // Always provide an entry for WCS.
            item.UserData = new BaseCS (BaseCS.CSType.Wcs, item.Text, null);
            item.Indent = false;
            // IndexOfKey returns -1 when the image list has no such key, so the item falls back to
            // image 0.
            int imgIndex = m_listBox!.ImageList.Images.IndexOfKey ("WCS");
            if (0 > imgIndex)
                imgIndex = 0;
            item.ImageIndex = imgIndex;

            BaseCS[] acs = GetACSs ();
            if (0 != acs.Length)
                m_listBox!.Items.Add (new SeparatorListBoxItem ());

            for (int i = 0; i < acs.Length; ++i)
                {
                item = new ImageListBoxItem (acs[i].Text);
                m_listBox.Items.Add (item);
                item.UserData = acs[i];
                item.Indent = false;
                imgIndex = m_listBox.ImageList.Images.IndexOfKey ("ACS");
                if (0 > imgIndex)
                    imgIndex = 0;
                item.ImageIndex = imgIndex;
                }

            // This section is reserved for expression support since the APPROPERTIES spec doesn't seem to have one.
            m_listBox.Items.Add (new SeparatorListBoxItem ());
            item = new ImageListBoxItem (global::Module1.BaseCSName ((int) BaseCS.CSType.Element));
            m_listBox.Items.Add (item);
            item.UserData = new BaseCS (BaseCS.CSType.Element, item.Text, null);
            item.Indent = false;
            imgIndex = m_listBox.ImageList.Images.IndexOfKey ("APM");
            if (0 > imgIndex)
                imgIndex = 0;
            item.ImageIndex = imgIndex;
            ChangeSize ();
            }

        /// <summary>
        /// Walks the items and skips separators and items without a BaseCS. It selects the first
        /// item whose BaseCS Equals value and returns true; when nothing matches it returns false
        /// and leaves the selection as it was.
        /// </summary>
        private bool TrySetListValue (BaseCS value)
            {
            foreach (object o in m_listBox!.Items)
                {
                ImageListBoxItem? item = o as ImageListBoxItem;

                if (null == item)
                    continue;

                BaseCS? bcs = item!.UserData as BaseCS;

                if (null != bcs && bcs.Equals (value))
                    {
                    m_listBox.SelectedItem = item;
                    return true;
                    }
                }

            return false;
            }

        protected override Control? DefaultFocusControl
            {
            get => m_listBox;
            }

        /// <summary>
        /// Yields null when the list is not built yet, when nothing is selected, or when the
        /// selected row is not an ImageListBoxItem.
        /// </summary>
        public BaseCS? SelectedValue
            { 
            get
                {
                if (null != m_listBox && null != m_listBox.SelectedItem)
                    {
#pragma warning disable CS8600 // Converting null literal or possible null value to non-nullable type.
                    ImageListBoxItem item = m_listBox.SelectedItem as ImageListBoxItem;
#pragma warning restore CS8600 

                    if (null == item)
                        return null;
                        
                        return item.UserData as BaseCS;
                    }
                
                return null;
                }
            set
                {
                // Setting is ignored until the list has items.
                if (null != m_listBox && m_listBox.Items.Count > 0)
                    {
                    BaseCS? curSelItem = SelectedValue;
                    
                    // An equal value leaves the selection alone and raises no event.
                    if (null == curSelItem || !curSelItem.Equals (value))
                        {
                        ImageListBoxItem item;
                                                
                        // See if we need to switch a standard coordinate system type
                        if (!TrySetListValue (value!))
                            {
                            if (BaseCS.CSType.Element == value!.Type && null != value.Element)
                                {
                                ElementEx? element = new ElementEx (value.Element);
                                
                                string elemName;
                                if (null != element)
                                    elemName = element.ApmName;
                                else
                                    elemName = string.Empty;
                                
                                int imgIndex = m_listBox.ImageList.Images.IndexOfKey ("APM");
                                item = new ImageListBoxItem (elemName);
                                // Inserting at Count - 1 keeps the generic Element entry as the
                                // last row.
                                m_listBox.Items.Insert (m_listBox.Items.Count - 1, item);
                                
                                imgIndex = (imgIndex >= 0) ? imgIndex : 0;
                                item.ImageIndex = imgIndex;
                                
                                item.UserData = new BaseCS (BaseCS.CSType.Element, elemName, value.Element);
                                item.Indent = false;
                                ChangeSize ();
                                m_listBox.SelectedItem = item;
                                }
                            }
                        
                        // Raised whenever the requested value differed from the current one,
                        // including when no item matched and nothing was inserted.
                        OnSelectedValueChanged (EventArgs.Empty);
                        }
                    }
                }
            }

        /// <summary>
        /// If CreateControls throws, the finally block disposes the half-built panel before the
        /// exception leaves the constructor.
        /// </summary>
        public BaseCSDropDownPanel () : base ()
            {
#pragma warning disable CA2214
            bool success = false;
            try
                {
                CreateControls ();
                success = true; 
                }
            finally 
                {
                if (!success) 
                    Dispose (true); 
                }
#pragma warning restore CA2214
            }
        
        private void DisposeUnManaged ()
            {
            }

        /// <summary>
        /// When disposing is true, DisposeUnManaged runs inside try, so base.Dispose still runs if
        /// it throws.
        /// </summary>
        protected override void Dispose (bool disposing)
            {
            if (disposing == true)
                {
                try
                    {
                    // dispose managed resources
                    DisposeUnManaged ();
                    }
                finally
                    {
                    // Call base class implementation.
                    base.Dispose (disposing);
                    }
                }
            else
                {
                // Call base class implementation.
                base.Dispose (disposing);
                }
            }
        }
    }
#nullable disable
