// Stand-in for the EC framework's UI: the file dialogs' standard filters and the filter string ("label|ext|...").
using System;
using System.Collections;

namespace Bentley.EC.Controls
{
    public static class FilterFactory
    {
        public static readonly FilterItem USTATION_DESIGN_FILES = new FilterItem ("Design Files (*.dgn)", "*.dgn");
        public static readonly FilterItem USTATION_V7_DESIGN_FILES = new FilterItem ("V7 Design Files (*.dgn)", "*.dgn");
        public static readonly FilterItem USTATION_LIBRARY_FILES = new FilterItem ("Design Library Files (*.dgnlib)", "*.dgnlib");
        public static readonly FilterItem REDLINE_FILES = new FilterItem ("Redline Files (*.rdl)", "*.rdl");
        public static readonly FilterItem AUTOCAD_DRAWING_FILES = new FilterItem ("Drawing Files (*.dwg)", "*.dwg");
        public static readonly FilterItem AUTOCAD_02_DRAWING_FILES = new FilterItem ("Drawing Files 2000-2002 (*.dwg)", "*.dwg");
        public static readonly FilterItem AUTOCAD_04_DRAWING_FILES = new FilterItem ("Drawing Files 2004-2006 (*.dwg)", "*.dwg");
        public static readonly FilterItem AUTOCAD_07_DRAWING_FILES = new FilterItem ("Drawing Files 2007 (*.dwg)", "*.dwg");
        public static readonly FilterItem AUTOCAD_02_ASCII_DXF_FILES = new FilterItem ("ASCII DXF Files 2000-2002 (*.dxf)", "*.dxf");
        public static readonly FilterItem AUTOCAD_04_ASCII_DXF_FILES = new FilterItem ("ASCII DXF Files 2004-2006 (*.dxf)", "*.dxf");
        public static readonly FilterItem AUTOCAD_07_ASCII_DXF_FILES = new FilterItem ("ASCII DXF Files 2007 (*.dxf)", "*.dxf");

        /// <summary>The items of a "label|extensions|label|extensions" string.</summary>
        public static ArrayList GetFilterItemsFromString (string filter)
        {
            ArrayList items = new ArrayList ();
            string[] parts = (filter ?? "").Split ('|');
            for (int i = 0; i + 1 < parts.Length; i += 2)
                items.Add (new FilterItem (parts[i], parts[i + 1]));
            return items;
        }

        public static string GetStringFromFilterItems (ArrayList items)
        {
            string[] parts = new string[items.Count * 2];
            for (int i = 0; i < items.Count; i++)
            {
                parts[2 * i] = ((FilterItem)items[i]).Label;
                parts[2 * i + 1] = ((FilterItem)items[i]).ExtensionList;
            }
            return string.Join ("|", parts);
        }

        /// <summary>The 1-based index of the first item whose extensions hold the extension ("*.dgn;" or "*.dgn"); 0 when none does.</summary>
        public static int FindFilterIndexByExt (ArrayList items, string extension)
        {
            string wanted = (extension ?? "").Trim ().TrimEnd (';');
            for (int i = 0; i < items.Count; i++)
                foreach (string ext in ((FilterItem)items[i]).ExtensionList.Split (';'))
                    if (0 == string.Compare (ext.Trim (), wanted, StringComparison.OrdinalIgnoreCase))
                        return i + 1;
            return 0;
        }
    }
}
