/*
 * Static helpers for the auto-area settings dialogs. One pair fills a ListView with element-type
 * names, each carrying a numeric id, and reads the checked rows back as a 128-slot bool array.
 * Others edit string lists in a ListBox or in a one-column DataGridView and convert between those
 * and IList<string>. Two factories build SettingsAutoArea presets. For the grid, call
 * MakeDataGridList first, then IListToDataGridList to load and DataGridListToIList to read back.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Bentley.MicroStation.Print;

namespace PrintOrganizer.CadProvider
    {
    class AutoAreaDlgUtil
        {
        static public void PopulateElementTypesListView(ListView listView)
            {
            // Each row pairs a localized name with the id stored in that item's m_id;
            // GetTypesBoolArray uses id-1 as the array index.
            object[,] elemNames = 
                    {
                    {LocalizableStrings.ELEMTYPE_Arc,               16  },
                    {LocalizableStrings.ELEMTYPE_BSpline,           27  },
                    {LocalizableStrings.ELEMTYPE_BSplineSurface,    24  },
                    {LocalizableStrings.ELEMTYPE_Cell,              2   },
                    {LocalizableStrings.ELEMTYPE_ComplexShape,      14  },
                    {LocalizableStrings.ELEMTYPE_ComplexString,     12  },
                    {LocalizableStrings.ELEMTYPE_Cone,              23  },
                    {LocalizableStrings.ELEMTYPE_Curve,             11  },
                    {LocalizableStrings.ELEMTYPE_Dimension,         33  },
                    {LocalizableStrings.ELEMTYPE_Ellipse,           15  },
                    {LocalizableStrings.ELEMTYPE_Line,              3   },
                    {LocalizableStrings.ELEMTYPE_LineString,        4   },
                    {LocalizableStrings.ELEMTYPE_Mesh,              105 },
                    {LocalizableStrings.ELEMTYPE_Multiline,         36  },
                    {LocalizableStrings.ELEMTYPE_Raster,            87  },
                    {LocalizableStrings.ELEMTYPE_Shape,             6   },
                    {LocalizableStrings.ELEMTYPE_SharedCell,        35  },
                    {LocalizableStrings.ELEMTYPE_Solid,             19  },
                    {LocalizableStrings.ELEMTYPE_Surface,           18  },
                    {LocalizableStrings.ELEMTYPE_Tag,               37  },
                    {LocalizableStrings.ELEMTYPE_Text,              17  },
                    {LocalizableStrings.ELEMTYPE_TextNode,          7   },
                    };

            for (int r = 0; r < elemNames.GetLength(0); r++)
                listView.Items.Add(new MSElemListViewItem((string)elemNames[r, 0], (int)elemNames[r, 1]));
            }

        static public bool[] GetTypesBoolArray(ListView listView)
            {
            // Every id in the table is between 1 and 128, so id-1 always fits; for example, id 105
            // goes to index 104.
            bool[] elemTypes = new bool[128];
            MSElemListViewItem listViewItem;

            foreach (ListViewItem item in listView.Items)
                {
                // Every item must be an MSElemListViewItem, as PopulateElementTypesListView makes
                // them; any other item gives null here.
                listViewItem = item as MSElemListViewItem;
                elemTypes[listViewItem.m_id - 1] = listViewItem.Checked;
                }
            return elemTypes;
            }

        static public IList<string> GetListItemsAsIList(ListBox listBox)
            {
            List<string> list = new List<string>();
            foreach (object o in listBox.Items)
                list.Add(o.ToString() );
            return list;
            }

        static public void AddTextToListBox(string text, ListBox listBox)
            {
            // FindStringExact ignores case, so "Level1" is not added when "level1" is already
            // present.
            if (listBox.FindStringExact(text) < 0)   // don't allow dupes
                listBox.Items.Add(text);
            }

        static public void RemoveSelectedFromListBox(ListBox listBox)
            {
            if (listBox.SelectedIndex >= 0)
                listBox.Items.RemoveAt(listBox.SelectedIndex);
            }

        static public bool copyBoolArray(bool[] dest, bool[] src)
            {
            // Nothing is copied when either array is null or the lengths differ.
            if (src == null || dest == null || src.Length != dest.Length)
                return false;

            bool hasSetTrue = false;
            for (int i = 0; i < src.Length; i++)
                {
                dest[i] = src[i];
                if (dest[i])
                    hasSetTrue = true;
                }
            // True only if at least one element was copied as true; for example, copying {false,
            // true} returns true and copying {false, false} returns false.
            return hasSetTrue;
            }

        static public SettingsAutoArea CreateFitMasterSettings()
            {
            SettingsAutoArea settings = new SettingsAutoArea();
            // Both presets use the same mode; only SearchReferences differs, false here and true
            // in CreateFitAllSettings.
            settings.Mode = AutoAreaMode.FitAllReferences;
            settings.SearchMasterModel = true;
            settings.SearchReferences = false;
            return settings;
            }

        static public SettingsAutoArea CreateFitAllSettings()
            {
            SettingsAutoArea settings = new SettingsAutoArea();
            settings.Mode = AutoAreaMode.FitAllReferences;
            settings.SearchMasterModel = true;
            settings.SearchReferences = true;
            return settings;
            }

        static public void MakeDataGridList(DataGridView dgView)
            {
            dgView.Columns.Clear();
            DataGridViewColumn dgViewCol = new DataGridViewColumn(new DataGridViewTextBoxCell());
            dgView.Columns.Add(dgViewCol);

            // Blank rows the user leaves behind are removed whenever the selection moves.
            dgView.SelectionChanged += new EventHandler(RemoveEmptyRows);

            dgView.AllowUserToResizeRows = false;
            dgView.ColumnHeadersVisible = false;
            dgView.RowHeadersVisible = false;
            dgView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgView.MultiSelect = false;

            dgView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            }

        static void RemoveEmptyRows(object sender, EventArgs e)
            {
            DataGridView dgView = sender as DataGridView;
            if (dgView == null)
                return;

            foreach (DataGridViewRow row in dgView.Rows)
                {
                // The grid's placeholder row for new entries is skipped, since its value is always
                // empty.
                if (!row.IsNewRow)
                    {
                    string str = row.Cells[0].Value as string;
                    // A value made only of whitespace counts as empty.
                    if (str == null || "" == str.Trim())
                        dgView.Rows.Remove(row);
                    }
                }
            }

        static public void MakeFlexiColumnWidth(DataGridView dgView)
            {
            // Fixes the current width as the minimum, so the content-based sizing below can widen
            // the column but not narrow it.
            dgView.Columns[0].MinimumWidth = dgView.Columns[0].Width;
            dgView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCellsExceptHeader;
            }

        static public void DataGridListToIList(DataGridView dgList, IList<string> iList)
            {
            // The target list is emptied first, so it ends up holding only the grid's contents.
            iList.Clear();
            foreach(DataGridViewRow row in dgList.Rows)
                {
                if (!row.IsNewRow)
                    {
                    string str = row.Cells[0].Value as string;
                    // Values are stored trimmed and blanks are skipped; for example, " A4 "
                    // becomes "A4" and "   " is dropped.
                    if (str != null && "" != str.Trim())
                        iList.Add(str.Trim());
                    }
                }
            }

        static public void IListToDataGridList(IList<string> iList, DataGridView dgList)
            {
            // Existing rows are replaced, with one row added per string.
            dgList.Rows.Clear();
            foreach (string str in iList)
                dgList.Rows.Add(new object[] {str});
            }
        }
    }
