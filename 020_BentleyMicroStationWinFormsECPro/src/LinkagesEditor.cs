/*
 * Shows an element's linkages in a read-only modal list. EditValue walks the linkages by index,
 * and AddLinkageData writes a heading line for each one: its localized type name through
 * ShowLinkageType, or else an unknown-type line with its number and length. The heading is
 * followed either by a decoded text line from ShowLinkageContents or by a hex dump of the raw
 * data. All visible wording comes from Localization, and the property value is returned unchanged,
 * so the dialog only displays data.
 */
using System;
using System.Resources;
using System.Text;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Bentley.ECObjects.UI;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Metadata;
using Bentley.Internal.MicroStation.Elements;

namespace Bentley.MicroStation.WinForms.ECPropertyPane
    {
    /// <summary>
    /// Editor whose button opens the linkage list; it draws no preview in the value cell.
    /// </summary>
    public class LinkagesEditor : ECPropertyUITypeEditor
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
            // Modal style gives the property a button in the grid that leads to EditValue.
            return UITypeEditorEditStyle.Modal;
            }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor)
            {
            if (null != propertyValue.Instance)
                {
                // The form and list are built anew on each edit. The monospaced font keeps the hex
                // columns aligned, and selection is off since nothing is picked from the list.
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
                    int linkageIndex = 0;
                    Linkage linkage;

                    // Linkages are fetched by increasing index until GetLinkage returns null; a
                    // blank line separates consecutive linkages but none precedes the first.
                    while (null != (linkage = element.GetLinkage(linkageIndex, -1)))
                        {
                        if (linkageIndex > 0)
                            {
                            listBox.Items.Add(string.Empty);
                            }

                        AddLinkageData(listBox, linkageIndex, linkage);

                        ++linkageIndex;
                        }
                    }

                // The form's client area takes the list's size before the docked list is added.
                form.ClientSize = listBox.Size;
                form.Controls.Add(listBox);

                IWindowsFormsEditorService wfes;

                // Without an editor service the dialog is not shown and the value still comes back
                // unchanged.
                if (null != (wfes = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService))))
                    {
                    wfes.ShowDialog(form);
                    }
                }
            return value;
            }

        private  bool ShowLinkageType(ListBox listBox, int linkageType)
            {
            string typeString;

            // Enum.GetName returns null when the number matches no LinkageType member, and false
            // then makes AddLinkageData print the unknown-type line. A known name is itself used
            // as the resource key for its display text.
            if (null != (typeString = Enum.GetName(typeof(LinkageType), linkageType)))
                {
                typeString = Localization.GetLocalizedString(typeString);

                string typeFormatString = Localization.GetLocalizedString("LinkageTypeFormat");

                listBox.Items.Add(string.Format(typeFormatString, typeString));

                return true;
                }

            return false;
            }

        private bool ShowLinkageContents(ListBox listBox, Linkage linkage)
            {
            // Returning true means the contents were written as text. Every type listed below, and
            // any type not listed, returns false and gets a hex dump instead.
            switch ((LinkageType)linkage.Type)
                {
                case LinkageType.LnkDivData:
                case LinkageType.ConformationPath:
                case LinkageType.Hatch:
                case LinkageType.SymbologyList:
                case LinkageType.SymbologyGradient:
                case LinkageType.HilitedElements:
                case LinkageType.PathComponent:
                case LinkageType.UniformitySpec:
                case LinkageType.DatabaseLinkage:
                case LinkageType.RAT1:
                case LinkageType.LNK_ViewMatchInfo:
                case LinkageType.RasterSecondary:
                case LinkageType.RasterPart:
                case LinkageType.RasterSubPart:
                case LinkageType.RasterPartMatch:
                case LinkageType.VAntecedent:
                case LinkageType.RasterSpatialSource:
                case LinkageType.AuxCoordSys:
                case LinkageType.DictionaryEntry:
                case LinkageType.LNKPlaneSnap:
                case LinkageType.GroupHole:
                case LinkageType.CurveThickness:
                case LinkageType.SectionCuts:
                case LinkageType.ACS3D:
                case LinkageType.ClipBoundary:
                case LinkageType.CellSymbology:
                case LinkageType.SymbologyGroup:
                case LinkageType.RscChecksum:
                case LinkageType.ParasolidBRepData:
                case LinkageType.ParasolidBRepDataIgnoreGroup:
                case LinkageType.RasterComposite:
                    break;
                case LinkageType.LnkStringData:
                        {
                        // String data is read in this order: a 16-bit inner type, a 16-bit value
                        // that is skipped, a 32-bit character count, then that many characters.
                        short innerType = linkage.ReadInt16();
                        linkage.ReadInt16();

                        int len = linkage.ReadInt32();
                        char[] chars = linkage.ReadVariChars(len);
                        string str = new string(chars);

                        StringLinkageType stringLinkageType = (StringLinkageType)innerType;
                        string innerTypeString;

                        // An inner type with no StringLinkageType name is shown by number through
                        // NumberTypeFormat; a named one is localized by its name.
                        if (null == (innerTypeString = Enum.GetName(typeof(StringLinkageType), stringLinkageType)))
                            {
                            string numberTypeFormatString = Localization.GetLocalizedString("NumberTypeFormat");
                            innerTypeString = string.Format(numberTypeFormatString, innerType);
                            }
                        else
                            {
                            innerTypeString = Localization.GetLocalizedString(innerTypeString);
                            }

                        string stringLinkageTypeContentsFormatString = Localization.GetLocalizedString("StringLinkageTypeContentsFormat");

                        listBox.Items.Add(string.Format(stringLinkageTypeContentsFormatString, innerTypeString, str));
                        }
                    return true;
                default:
                    break;
                }
            return false;
            }

        private void AddLinkageData(ListBox listBox, int index, Linkage linkage)
            {
            int linkageType = linkage.Type;
            byte[] data = linkage.ReadRawData();
            // Counts whole 16-bit words, so an odd final byte is not counted; for example, 9 bytes
            // give 4 words, and this count is also the length shown on the unknown-type line.
            int shortsPerLinkage = data.Length / 2;

            if (!ShowLinkageType(listBox, linkageType))
                {
                string unknownLinkageTypeFormatString = Localization.GetLocalizedString("UnknownLinkageTypeFormatString");

                listBox.Items.Add(string.Format(unknownLinkageTypeFormatString, linkageType, shortsPerLinkage));
                }

            if (!ShowLinkageContents(listBox, linkage))
                {
                // Words are printed eight per line, with the line count rounded up: 20 words give
                // (20 + 7) / 8 = 3 lines holding 8, 8 and 4.
                for (int i = 0; i < (shortsPerLinkage + 7) / 8; i++)
                    {
                    StringBuilder sb = new StringBuilder();

                    for (int j = (i * 8); (j < (i * 8 + 8)) && (j < shortsPerLinkage); j++)
                        {
                        // Each word is read little-endian, low byte first: bytes 0x34 then 0x12
                        // give 0x1234, written as four lower-case hex digits.
                        short shortVal = (short)(data[j * 2] + (data[j * 2 + 1] << 8));

                        sb.Append(string.Format(" 0x{0,-4:x4}", shortVal));
                        }

                    listBox.Items.Add(sb.ToString());
                    }
                }
            }
        }

    }
