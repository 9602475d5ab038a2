using System;
using System.Windows.Forms;

using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;

namespace Bentley.MicroStation.WinForms.ECPropertyPane
    {
    /// <summary>
    /// Type editor for DisplayStyle properties on an instance
    /// </summary>
    /// 
    [TypeEditor (typeof(object),typeof(ECPropertyUITypeMapping<DisplayStyleEditorForElement>))]
    [TypeEditor(typeof(object), typeof(ECPropertyUITypeMapping<DisplayStyleEditorForClip>))]
    [TypeEditor(typeof(object), typeof(ECPropertyUITypeMapping<DisplayStyleEditorForView>))]
    
    public class DisplayStyleEditor : ECPropertyUITypeEditor
        {
        /// <summary>
        /// Kept so the list handlers can close the drop-down, and set before DropDownControl.
        /// </summary>
        private System.Windows.Forms.Design.IWindowsFormsEditorService m_edSvc; //Reference to WindowsFormsEditorService
        /// <summary>
        /// Written by the list handlers while the drop-down is open, and then returned by
        /// EditValue.
        /// </summary>
        private string                  m_selectedStyle;
        /// <summary>
        /// Built lazily by PaintValue and reused by EditValue. EditValue iterates this list, so
        /// PaintValue must run first or the list is null.
        /// </summary>
        private System.Collections.ArrayList m_styleList;
        /// <summary>
        /// Icons are keyed by icon name, so styles that share an icon share one image.
        /// </summary>
        private System.Windows.Forms.ImageList m_iconList;
        /// <summary>
        /// These flags are passed to DisplayStyleList to choose which styles are offered.
        /// </summary>
        private bool m_usableForView;
        /// <summary>
        /// This flag also controls whether the alphabetical sort is applied when building the list.
        /// </summary>
        private bool m_usableForClip;
        /// <summary>
        /// When true, a "Define from View" entry and a separator are placed first in the list.
        /// </summary>
        private bool m_usableAddFromView;
        /// <summary>
        /// Construct the DisplayStyleEditor for when the option for  defining a DisplayStyle  from View are not desired.
        /// </summary>
        public DisplayStyleEditor (bool usableForView, bool usableForClip)
            {
            // The two-argument form never offers "Define from View".
            m_usableForView = usableForView;
            m_usableForClip = usableForClip;
            m_usableAddFromView = false;
            }

        /// <summary>
        /// Construct the DisplayStyleEditor option for defining a DisplayStyle  from View are desired.
        /// </summary>
        public DisplayStyleEditor(bool usableForView, bool usableForClip, bool usableAddFromView)
            {
            m_usableForView = usableForView;
            m_usableForClip = usableForClip;
            m_usableAddFromView = usableAddFromView;
            }

        /// <summary>
        /// Determines if the editor supports the painting of values.
        /// </summary>
        /// <paramref name="context">An ITypeDescriptorContext that can be used to gain additional context information</paramref> 
        /// <param name="propertyValue"></param>
        /// <param name="propertyDescriptor"></param>
        public override bool GetPaintValueSupported (System.ComponentModel.ITypeDescriptorContext context,  IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor)
            {
            // True, so PaintValue draws the matching style's icon next to the value.
            return true;
            }

        /// <summary>
        /// Loads a 16×16 colour icon, but the image list takes the bitmap's actual size. The last
        /// icon added therefore sets ImageSize for the whole list.
        /// </summary>
        private void BuildIconList (string iconName)
            {
            System.Drawing.Size size = new System.Drawing.Size (16, 16);
            Bentley.Internal.MicroStation.Icon icon = new Bentley.Internal.MicroStation.Icon (iconName, Bentley.Internal.MicroStation.IconType.Display, Bentley.Internal.MicroStation.IconStyle.Color, (Bentley.Internal.MicroStation.ColorIndex)(-1), ref size);
            // Converting an UImage to a Windows bitmap first prevents some size issues with icons of non-Windows size
            System.Drawing.Bitmap bm = icon.GetBitmap ();
            // Falls back to the icon form when no bitmap is available.
            if (null == bm)
                bm = icon.GetIcon ().ToBitmap ();
            m_iconList.ImageSize = bm.Size;
            // This call ensures the original colors of the image is in fact respected...
            m_iconList.ColorDepth = ColorDepth.Depth32Bit;
            // Copying into a new Bitmap detaches the stored image from the native icon, which is
            // disposed just below.
            System.Drawing.Bitmap bm16 = new System.Drawing.Bitmap (bm, bm.Size);
            m_iconList.Images.Add (iconName, bm16);
            // Disposed only after the copy is added. If anything above throws, this line is
            // skipped.
            icon.Dispose ();
            }
        /// <summary>
        /// Displays the UITypeEditors editing interface.
        /// </summary>
        /// <paramref name="context">An ITypeDescriptorContext that can be used to gain additional context information.</paramref>
        /// <paramref name="provider">A service provider object through which editing services may be obtained.Additional context information.</paramref>
        /// <paramref name="value">The object to edit</paramref>
        /// <paramref name="propertyDescriptor">The ECProperty being edited</paramref>
        public override System.Object EditValue (System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor)
            {
            // MVV-1366, don't present UI when value is in an array
            if (null != propertyValue.Instance)
                {
                // Attempt to get an WindowsFormsEditorService so we can display
                // a UI in drop-down fashion.
                System.Windows.Forms.Design.IWindowsFormsEditorService edSvc = (System.Windows.Forms.Design.IWindowsFormsEditorService)provider.GetService (typeof (System.Windows.Forms.Design.IWindowsFormsEditorService));
                if (edSvc != null)
                    {
                    // Assumes the value is a string. Any other type throws here.
                    m_selectedStyle = (string)value;

                    // Initialize a list to display
                    Bentley.UI.Controls.WinForms.EnterKeyImageListBox styleList = new Bentley.UI.Controls.WinForms.EnterKeyImageListBox ();

                    //Populate list
                    foreach (Bentley.Internal.MicroStation.DisplayStyleHolder holder in m_styleList)
                        {
                        if ("-" == holder.Name)
                            {
                            Bentley.UI.Controls.WinForms.SeparatorListBoxItem separator = new Bentley.UI.Controls.WinForms.SeparatorListBoxItem ();

                            styleList.Items.Add (separator);
                            }
                        else
                            {
                            Bentley.UI.Controls.WinForms.ImageListBoxItem listItem = new Bentley.UI.Controls.WinForms.ImageListBoxItem (holder.Name);
                            // -1 means no image, used when no icon with that key was loaded.
                            listItem.ImageIndex = -1;
                            if(m_iconList.Images.ContainsKey(holder.IconName))
                                listItem.ImageIndex = m_iconList.Images.IndexOfKey(holder.IconName);
                            listItem.UserData = holder;
                            styleList.Items.Add (listItem);
                            // The comparison is case-sensitive and uses the current culture. If
                            // several styles share the name, the last one added stays selected.
                            if (0 == String.Compare (m_selectedStyle, holder.Name))
                                styleList.SelectedItem = listItem;
                            }
                        }

                    // The image list is attached after the items are added. The items refer to
                    // images by index.
                    styleList.ImageList = m_iconList;
                    styleList.MouseUp += (this.OnMouseUpInList);
                    styleList.EnterPressed += (this.OnEnterPressedInList);

                    // Stored before the blocking call so that the handlers can close the
                    // drop-down.
                    m_edSvc = edSvc;
                    edSvc.DropDownControl (styleList);

                    // If the user dismisses the drop-down without choosing, the incoming style
                    // name is returned.
                    value = m_selectedStyle;
                    }
                }
             
            return value;
            }
        /// <summary>
        /// Builds both lists from the element's model, or from the active model when the instance
        /// holds no element. With no instance, nothing is built.
        /// </summary>
        private void BuildDisplayStyleAndIconList (IECPropertyValue propertyValue)
            {
            // See if we are dealing with an element and if so, use the reference model for the element.  If not, use the active model.
            IECInstance instance = propertyValue.Instance;
            if (null == instance)
                return;

            // Any other kind of reference object falls back to the active model.
            Bentley.Internal.MicroStation.Elements.Element element = instance.ReferenceObject as Bentley.Internal.MicroStation.Elements.Element;
            Bentley.Internal.MicroStation.ModelReference reference;
            if (null != element)
                {
                reference = element.GetModelReference ();
                }
            else
                {
                reference = Bentley.Internal.MicroStation.ModelReference.Active;
                }

            Bentley.Internal.MicroStation.DisplayStyleList dsList = new Bentley.Internal.MicroStation.DisplayStyleList (reference, m_usableForView, m_usableForClip);

            // Both lists are replaced here, so a rebuild discards any earlier icons.
            m_iconList = new System.Windows.Forms.ImageList ();
            m_styleList = new System.Collections.ArrayList ();
            
            // First, add the "Define from View" style...
            if (m_usableAddFromView)
                {
                // We are using out special naming convention here to make sure the translated string is found if there is one...
                Bentley.Internal.MicroStation.DisplayStyleHolder defineFromViewStyle = new Bentley.Internal.MicroStation.DisplayStyleHolder (Bentley.Internal.MicroStation.DisplayStyleHolder.GetFromViewName (), -1, "View");
                m_styleList.Add (defineFromViewStyle);
                BuildIconList (defineFromViewStyle.IconName);

                // "-" marks a separator row, and the drop-down skips it when selecting.
                Bentley.Internal.MicroStation.DisplayStyleHolder separator = new Bentley.Internal.MicroStation.DisplayStyleHolder ("-", -2, "");
                m_styleList.Add (separator);
                }

            System.Collections.ArrayList tmpStyleList = dsList.GetDisplayStyleList ();
            
            // Hard code a little sort for "Defined in Model" case
            if (m_usableAddFromView && !m_usableForClip && m_usableForView)
                {
                // Build a list of just the names
                System.Collections.ArrayList names = new System.Collections.ArrayList();
                foreach (Bentley.Internal.MicroStation.DisplayStyleHolder holder in tmpStyleList)
                    {
                    names.Add(holder.Name);
                    }

                // Sort the list
                names.Sort();

                // now match the sorted list with their DisplayStyleHolders...
                foreach (string name in names)
                    {
                    // Each name takes the first holder with that name. Duplicate names therefore
                    // add the same holder again.
                    foreach (Bentley.Internal.MicroStation.DisplayStyleHolder holder in tmpStyleList)
                        {
                        if (name.Equals(holder.Name))
                            {
                            m_styleList.Add(holder);
                            BuildIconList(holder.IconName);
                            break;
                            }
                        }
                    }
                }
            else
                {
                // Some other consumer has asked for sorting their own way...
                foreach (Bentley.Internal.MicroStation.DisplayStyleHolder holder in tmpStyleList)
                    {
                    m_styleList.Add (holder);
                    BuildIconList (holder.IconName);
                    }
                }
            }
        /// <summary>
        /// Paints a representative value to convey to the user what the property value looks like
        /// </summary>
        /// <param name="args"></param>
        /// <param name="propertyValue"></param>
        /// <param name="propertyDescriptor"></param>
        public override void PaintValue (System.Drawing.Design.PaintValueEventArgs args, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor)
            {
            // Builds the lists on first paint. If there is no instance, they stay null and
            // nothing is painted.
            if ((null == m_styleList) || (null == m_iconList))
                {
                BuildDisplayStyleAndIconList (propertyValue);
                if ((null == m_styleList) || (null == m_iconList))
                    return;
                }

            string value = propertyValue.StringValue;
            foreach (Bentley.Internal.MicroStation.DisplayStyleHolder holder in m_styleList)
                {
                // Every style whose name matches and whose icon exists is drawn at the same spot.
                if ((0 == String.Compare (value, holder.Name)) && m_iconList.Images.ContainsKey(holder.IconName))
                    {
                    //Draw a symbol of the display type
                    System.Drawing.Graphics g = args.Graphics;
                    g.DrawImage (m_iconList.Images[holder.IconName], args.Bounds.Location);
                    }
                }
            }

        /// <summary>
        /// Gets the editor style to display
        /// </summary>
        /// <paramref name="context">An ITypeDescriptorContext that can be used to gain additional context information</paramref>  
        public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context) 
            {
            // The display style should always be obtained through a dropdown
            return System.Drawing.Design.UITypeEditorEditStyle.DropDown;
            }

        /// <summary>
        /// Separators are not ImageListBoxItem, so choosing one neither changes the style nor
        /// closes the list.
        /// </summary>
        private void ProcessSelectedListItem(System.Windows.Forms.ListBox listBox)
            {
            if (null != (listBox.SelectedItem as Bentley.UI.Controls.WinForms.ImageListBoxItem))
                {
                Bentley.UI.Controls.WinForms.ImageListBoxItem newListItem = (Bentley.UI.Controls.WinForms.ImageListBoxItem)listBox.SelectedItem;
                Bentley.Internal.MicroStation.DisplayStyleHolder displayStyle = newListItem.UserData as Bentley.Internal.MicroStation.DisplayStyleHolder;
                if (null != displayStyle)
                    m_selectedStyle = displayStyle.Name;
                m_edSvc.CloseDropDown();
                }
            }
        private void OnMouseUpInList(object sender, System.Windows.Forms.MouseEventArgs e)
            {
            ProcessSelectedListItem (sender as System.Windows.Forms.ListBox);
            }

        private void OnEnterPressedInList(object sender, System.EventArgs e)
            {
            ProcessSelectedListItem (sender as System.Windows.Forms.ListBox);
            }
        }
    /// <summary>
    /// Type editor for DisplayStyle properties on an instance, which are able to define from View.
    /// </summary>
    public class DisplayStyleEditorForElement : DisplayStyleEditor
        {
        /// <summary>
        /// Element properties get view styles plus "Define from View", in sorted order.
        /// </summary>
        private DisplayStyleEditorForElement () : base (true, false, true)
            {
            }
        }
    /// <summary>
    /// Type editor for DisplayStyle properties on an clip, which are not be able to define from View
    /// </summary>
    public class DisplayStyleEditorForClip : DisplayStyleEditor
        {
        /// <summary>
        /// Clip properties get clip styles with no "Define from View".
        /// </summary>
        private DisplayStyleEditorForClip () : base (false, true)
            {
            }
        }

    /// <summary>
    /// Type editor for DisplayStyle properties on an view, which are not be able to define from View.
    /// </summary>
    public class DisplayStyleEditorForView : DisplayStyleEditor
        {
        /// <summary>
        /// View properties get view styles with no "Define from View".
        /// </summary>
        private DisplayStyleEditorForView () : base (true, false)
            {
            }

        }
    }
