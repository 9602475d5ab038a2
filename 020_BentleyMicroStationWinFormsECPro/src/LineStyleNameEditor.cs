/*
 * Shows and edits a line style that is stored as a string name, using a list box of line styles in
 * a property grid drop-down. GetIconIdByLineStyle turns a stored string into an icon id.
 * PaintValue uses it for the cell and EditValue uses it for each list entry. EditValue fills the
 * list from the active model's line styles and shows it through the editor service.
 * ProcessSelectedListItem, reached from the click and Enter handlers, stores the choice in
 * m_selectedLineStyle and closes the drop-down. The editor service and selection are kept in
 * fields because those handlers run as instance methods.
 */
using System;
using System.Drawing.Design;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;

using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;
using Bentley.Internal.MicroStation.Attributes;

using Bentley.UI.Controls.WinForms;
using Bentley.UI.Attributes;

using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.UI;

namespace Bentley.MicroStation.WinForms.ECPropertyPane
{
    public class LineStyleNameEditor : ECPropertyUITypeEditor
    {
        #region ECPropertyUITypeEditor overrides

        /// <summary>
        /// Set just before DropDownControl so that ProcessSelectedListItem can close the drop-down.
        /// It stays set between edits.
        /// </summary>
        private IWindowsFormsEditorService m_edSvc = null;
        /// <summary>
        /// Starts each edit as the current property string and is overwritten by
        /// ProcessSelectedListItem. EditValue returns whatever it holds when the drop-down closes,
        /// so dismissing without a pick returns the old value.
        /// </summary>
        private string m_selectedLineStyle = null;

        public override bool GetPaintValueSupported(ITypeDescriptorContext context, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor)
        {
            return true;
        }

        /// <summary>
        /// Maps a stored line-style string to an icon id. Anything not matched falls back to the
        /// long-dash icon.
        /// </summary>
        private IconId GetIconIdByLineStyle(string lineStyle)
        {
            IconId iid = Bentley.MicroStation.IconId.EL_LineStyle_LongDash;
            // Only a single character from '0' to '7' takes the numeric path. For example, "3"
            // becomes 3 and gets the center icon. Longer strings such as style names go to the
            // else branch.
            if (lineStyle.Length == 1 && System.Char.IsDigit(lineStyle[0]) && lineStyle[0] <= '7')
            {
                try
                {
                    int lineStyleInt = System.Convert.ToInt32(lineStyle);
                    // The By Level and By Cell numbers are tested before the literal 0 to 7 cases,
                    // so if either equals one of those digits it takes precedence.
                    if (lineStyleInt == (int)Bentley.Internal.MicroStation.LineStyleID.StyleByLevel)
                        iid = Bentley.MicroStation.IconId.EL_LineStyle_ByLevel;
                    else if (lineStyleInt == (int)Bentley.Internal.MicroStation.LineStyleID.StyleByCell)
                        iid = Bentley.MicroStation.IconId.EL_LineStyle_ByCell;
                    else if (lineStyleInt == 0)
                        iid = Bentley.MicroStation.IconId.EL_LineStyle_Solid;
                    else if (lineStyleInt == 1)
                        iid = Bentley.MicroStation.IconId.EL_LineStyle_Dotted;
                    else if (lineStyleInt == 2)
                        iid = Bentley.MicroStation.IconId.EL_LineStyle_Dashed;
                    else if (lineStyleInt == 3)
                        iid = Bentley.MicroStation.IconId.EL_LineStyle_CenterText;
                    else if (lineStyleInt == 4)
                        iid = Bentley.MicroStation.IconId.EL_LineStyle_PhantomText;
                    else if (lineStyleInt == 5)
                        iid = Bentley.MicroStation.IconId.EL_LineStyle_Dot_Dash;
                    else if (lineStyleInt == 6)
                        iid = Bentley.MicroStation.IconId.EL_LineStyle_Dash_Triple_Dot;
                    else if (lineStyleInt == 7)
                        iid = Bentley.MicroStation.IconId.EL_LineStyle_LongDash_ShortDash;
                    else
                        iid = Bentley.MicroStation.IconId.EL_LineStyle_LongDash;
                }
                catch (FormatException)
                {
                    // Convert.ToInt32 on one digit character should not throw, but a
                    // FormatException still falls back to the long-dash icon.
                    iid = Bentley.MicroStation.IconId.EL_LineStyle_LongDash;
                }
            }
            else
            {
                // Multi-character strings are compared with the decimal text of the By Level and
                // By Cell numbers. ProcessSelectedListItem stores those two choices in this form,
                // so they get their own icons here.
                int by_level = (int)Bentley.Internal.MicroStation.LineStyleID.StyleByLevel;
                int by_cell = (int)Bentley.Internal.MicroStation.LineStyleID.StyleByCell;
                if (lineStyle.CompareTo(by_level.ToString()) == 0)
                    iid = Bentley.MicroStation.IconId.EL_LineStyle_ByLevel;
                else if (lineStyle.CompareTo(by_cell.ToString()) == 0)
                    iid = Bentley.MicroStation.IconId.EL_LineStyle_ByCell;
            }
            return iid;
        }

        public override void PaintValue(PaintValueEventArgs args, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor)
        {
            if (null != propertyValue.Instance)
            {
                // A null property value is painted as "0", which shows the solid-line icon.
                String lineStyleStr = "0";
                if (null != propertyValue && !propertyValue.IsNull)
                    lineStyleStr = propertyValue.StringValue;
                IconId iid = GetIconIdByLineStyle(lineStyleStr);
                Bentley.MicroStation.Icon icon = new Bentley.MicroStation.Icon(Bentley.MicroStation.IconType.CompressedResource,
                    iid, null, Bentley.MicroStation.IconStyle.IMAGE_STYLE,
                    Bentley.MicroStation.ColorIndex.Background, Bentley.MicroStation.ColorIndex.White);

                Bitmap bitmap = icon.GetBitmap();

                if (null != bitmap)
                {
                    Graphics g = args.Graphics;

                    g.DrawImage(bitmap, new Rectangle(args.Bounds.Location, new Size(args.Bounds.Width, bitmap.Height)));
                }
                icon.Dispose();
            }
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor)
        {
            if (null != propertyValue.Instance)
            {
                IWindowsFormsEditorService edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
                if (null != edSvc)
                {
                    LineStyleEnumerator enumer = null;
                    // The list is always built from the active model, whatever element the
                    // property belongs to.
                    ModelReference model = ModelReference.Active;
                    enumer = new LineStyleEnumerator(model, null, true);

                    // Get the currently set linestyle.
                    m_selectedLineStyle = propertyValue.StringValue;

                    // Construct our EnterKeyImageListBox to serve as a dropdown list in the property browser.
                    EnterKeyImageListBox lBox = new EnterKeyImageListBox();
                    // The image list holds icons only for entries that get one, so image indexes
                    // are counted separately from list item positions.
                    System.Windows.Forms.ImageList imageListStyleIcons = new System.Windows.Forms.ImageList();
                    // Index of the last image added. It is incremented before use, so the first
                    // image gets index 0.
                    int lastItemAdded = -1;

                    while (enumer.MoveNext())
                    {
                        LineStyle ls = enumer.Current;
                        // A style with no name or the name "-" becomes a separator, unless its
                        // number is By Cell. In that case it falls through and is added as a
                        // normal item, even if its name is null.
                        if (null == ls.Name || "-" == ls.Name)
                        {
                            if (Bentley.Internal.MicroStation.LineStyleID.StyleByCell != ls.GetNumber(false))
                            {
                                SeparatorListBoxItem separatorItem = new SeparatorListBoxItem();
                                lBox.Items.Add(separatorItem);
                                continue;
                            }
                        }

                        ImageListBoxItem item = new ImageListBoxItem(ls.Name);
                        item.UserData = ls;
                        item.Indent = false;

                        // Custom styles get no image. Other styles look up their icon by name, or
                        // by number text when the name is null, so the By Cell entry can still
                        // match its icon.
                        if (!ls.IsCustom)
                        {
                            // Add an image to our list.
                            IconId iid = GetIconIdByLineStyle(ls.Name ?? ((int)ls.GetNumber(false)).ToString());
                            Bentley.MicroStation.Icon icon = new Bentley.MicroStation.Icon(Bentley.MicroStation.IconType.CompressedResource,
                                iid, null, Bentley.MicroStation.IconStyle.IMAGE_STYLE,
                                Bentley.MicroStation.ColorIndex.Background, Bentley.MicroStation.ColorIndex.White);

                            // The bitmap is copied, so the image list keeps its own bitmap after
                            // the icon is disposed below.
                            Bitmap bitmap = new Bitmap(icon.GetBitmap());
                            if (null != bitmap)
                            {
                                ++lastItemAdded;
                                imageListStyleIcons.Images.Add(bitmap);
                                item.ImageIndex = lastItemAdded;
                                // The image list's size is taken from the first bitmap, and all
                                // later icons are shown at that size.
                                if (0 == lastItemAdded)
                                    imageListStyleIcons.ImageSize = bitmap.Size;
                            }
                            icon.Dispose();
                        }
                        lBox.Items.Add(item);
                        // The entry whose name equals the current value is preselected. Stored By
                        // Level or By Cell numbers do not match any name, so those values start
                        // with no selection.
                        if (m_selectedLineStyle == ls.Name)
                            lBox.SelectedItem = item;
                    }
                    // Assign our ImageList to the ListBox
                    lBox.ImageList = imageListStyleIcons;
                    // The handlers are attached only after the preselection above, so setting
                    // SelectedItem while filling the list does not close the drop-down or
                    // overwrite the value.
                    lBox.SelectedValueChanged += new EventHandler(OnClickInList);
                    lBox.EnterPressed += new EventHandler(OnEnterPressedInList);

                    lBox.Height = 200;
                    m_edSvc = edSvc;
                    // This blocks until ProcessSelectedListItem calls CloseDropDown or the user
                    // dismisses the drop-down. Only then is m_selectedLineStyle read back.
                    edSvc.DropDownControl(lBox);

                    // Set the value to be our currently selected line style.
                    value = m_selectedLineStyle;

                    // Dispose of our enumerator.
                    if (null != enumer)
                        enumer.Dispose();
                }
            }

            // If there is no instance or no editor service, the value passed in comes back
            // unchanged.
            return value;
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        #endregion

        #region list box methods
        private void ProcessSelectedListItem(ListBox listBox)
        {
            object item = listBox.SelectedItem;
            // Only an item whose exact type is ImageListBoxItem is processed. Selecting a
            // separator or clearing the selection leaves the value alone and keeps the drop-down
            // open.
            if (null != item && typeof(ImageListBoxItem) == item.GetType())
            {
                // Set the value from the item
                ImageListBoxItem imageItem = (ImageListBoxItem)item;
                if (null != imageItem.UserData && typeof(LineStyle) == imageItem.UserData.GetType())
                {
                    LineStyle lineStyle = (LineStyle)imageItem.UserData;
                    LineStyleID lsNumber = lineStyle.GetNumber(false);
                    // By Level and By Cell are stored as their number text rather than their name.
                    // Every other style is stored by name. The number text is what
                    // GetIconIdByLineStyle's multi-character branch compares against.
                    if (lsNumber == LineStyleID.StyleByLevel)
                    {
                        int by_level = (int)LineStyleID.StyleByLevel;
                        m_selectedLineStyle = by_level.ToString();
                    }
                    else if (lsNumber == LineStyleID.StyleByCell)
                    {
                        int by_cell = (int)LineStyleID.StyleByCell;
                        m_selectedLineStyle = by_cell.ToString();
                    }
                    else
                    {
                        m_selectedLineStyle = lineStyle.Name;
                    }
                }

                // Close dropdown.
                m_edSvc.CloseDropDown();
            }
        }

        /// <summary>
        /// Handles the <see cref="ListControl.SelectedValueChanged"/> event.
        /// </summary>
        private void OnClickInList(Object sender, EventArgs e)
        {
            // Because selection changes are handled directly, a single click or an arrow-key move
            // commits the choice and closes the list.
            ProcessSelectedListItem((ListBox)sender);
        }

        /// <summary>
        /// Handles the <see cref="EnterKeyImageListBox.EnterPressed"/> event.
        /// </summary>
        private void OnEnterPressedInList(Object sender, EventArgs e)
        {
            // Enter commits the item that is already highlighted, in the same way as a click.
            ProcessSelectedListItem((ListBox)sender);
        }
        #endregion
    }
}
