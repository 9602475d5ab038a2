/*
 * Shows an element's XAttributes in a read-only modal list, laid out like the linkage viewer.
 * EditValue fetches XAttributes by index until none is returned, and AddXAttributeData writes a
 * heading line and a hex dump of the raw bytes for each one. The heading comes from
 * ShowXAttributeHandlerId when the handler id has a name; otherwise it is a line giving the
 * handler id, the XAttribute id and the byte count. The incoming value is returned unchanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Bentley.ECObjects.UI;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Metadata;
using Bentley.Internal.MicroStation.Elements;

namespace Bentley.MicroStation.WinForms.ECPropertyPane
    {
    public class XAttributesEditor : ECPropertyUITypeEditor
        {
        /// <summary>
        /// We provide our own implementation of paintValue
        /// </summary>
        public override bool GetPaintValueSupported(ITypeDescriptorContext context, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor)
            {
            return false;
            }

        public override void PaintValue(PaintValueEventArgs args, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor)
            {
            return;
            }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
            {
            return UITypeEditorEditStyle.Modal;
            }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor)
            {
            if (null != propertyValue.Instance)
                {
                Form form = new Form();
                ListBox listBox = new ListBox();
                listBox.Dock = DockStyle.Fill;
                listBox.Width = 500;
                listBox.Height = 200;
                listBox.Font = new Font(FontFamily.GenericMonospace, 10.0f);
                listBox.SelectionMode = SelectionMode.None;

                Element element;

                if (null != (element = propertyValue.Instance.ReferenceObject as Element))
                    {
                    int xAttributeIndex = 0;
                    XAttribute xAttribute;

                    // XAttributes are fetched by increasing index until GetXAttribute returns
                    // null, with a blank line between consecutive entries.
                    while (null != (xAttribute = element.GetXAttribute(xAttributeIndex, -1, 0)))
                        {
                        if (xAttributeIndex > 0)
                            {
                            listBox.Items.Add(string.Empty);
                            }

                        AddXAttributeData(listBox, xAttributeIndex, xAttribute);

                        ++xAttributeIndex;
                        }
                    }

                form.ClientSize = listBox.Size;
                form.Controls.Add(listBox);

                IWindowsFormsEditorService wfes;

                if (null != (wfes = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService))))
                    {
                    wfes.ShowDialog(form);
                    }
                }
            return value;
            }

        private bool ShowXAttributeHandlerId(ListBox listBox, uint xAttributeHandlerId, uint xAttributeId)
            {
            string typeString;

            // The handler id is looked up among the LinkageType names. A match is localized by
            // that name and printed with the XAttribute id; no match returns false, so the caller
            // prints the numeric line instead.
            if (null != (typeString = Enum.GetName(typeof(LinkageType), xAttributeHandlerId)))
                {
                typeString = Localization.GetLocalizedString(typeString);

                string typeFormatString = Localization.GetLocalizedString("XAttributeIdFormat");

                listBox.Items.Add(string.Format(typeFormatString, typeString, xAttributeId));

                return true;
                }

            return false;
            }

        private bool ShowXAttributeContents(ListBox listBox, XAttribute xAttribute)
            {
            // No contents are decoded as text, so every XAttribute falls through to the hex dump.
            return false;
            }

        private void AddXAttributeData(ListBox listBox, int index, XAttribute xAttribute)
            {
            uint xAttributeHandlerId = xAttribute.HandlerId;
            uint xAttributeId = xAttribute.ID;
            byte[] data = xAttribute.ReadRawData();
            int byteCount = data.Length;
            // Rounds up so an odd final byte still gets its own entry: 5 bytes give 3 words, while
            // 4 bytes give 2.
            int shortsPerXAttribute = (byteCount + 1) / 2;

            if (!ShowXAttributeHandlerId(listBox, xAttributeHandlerId, xAttributeId))
                {
                string unknownXAttributeHandlerIdFormatString = Localization.GetLocalizedString("UnknownXAttributeHandlerIdFormatString");

                listBox.Items.Add(string.Format(unknownXAttributeHandlerIdFormatString, xAttributeHandlerId, xAttributeId, byteCount));
                }

            if (!ShowXAttributeContents(listBox, xAttribute))
                {
                // Eight words per line, with the line count rounded up; for example, 3 words fit
                // on one line.
                for (int i = 0; i < (shortsPerXAttribute + 7) / 8; i++)
                    {
                    StringBuilder sb = new StringBuilder();

                    for (int j = (i * 8); (j < (i * 8 + 8)) && (j < shortsPerXAttribute); j++)
                        {
                        short shortVal;

                        // A little-endian pair is read while both bytes exist; only the last entry
                        // of an odd-length buffer takes a single byte. With 5 bytes, j = 2 tests 4
                        // < 4, which is false, so data[4] is shown alone.
                        if ((j * 2) < (byteCount - 1))
                            {
                            shortVal = (short)(data[j * 2] + (data[j * 2 + 1] << 8));
                            }
                        else
                            {
                            shortVal = data[j * 2];
                            }

                        // Each entry is written as at least four lower-case hex digits after a
                        // space and 0x.
                        sb.Append(string.Format(" 0x{0,-4:x4}", shortVal));
                        }

                    listBox.Items.Add(sb.ToString());
                    }
                }
            }
        }

    }
