/*
 * Walks WinForms control trees and turns lists of objects into DataTables. GetControlsOfType
 * yields lazily and depth-first, the root before its children, while GetAllControls and
 * GetControlByName flatten the tree with descendants listed before each level's own children. The
 * ToDataTable overloads build one column per property found by TypeDescriptor, or one per dotted
 * path resolved through GetPropValue. GetPropValue follows those paths by reflection and gives
 * null at the first null object or missing name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace SysaNix
{
    public static class CPExtensions
    {
        /// <summary>
        /// Returns a derived control of a given type.
        /// </summary>
        public static IEnumerable<T> GetControlsOfType<T>(this Control root) where T : Control
        {
            // A matching root is yielded before any of its descendants.
            if (root is T) yield return (T)root; // return also the control it self

            // Every control with children is descended into, including a plain Panel or
            // GroupBox.
            if (root.HasChildren)
            {
                foreach (var control in root.Controls) // search in all children
                    foreach (var child in (control as Control).GetControlsOfType<T>()) // recursively
                        yield return child;
            }
        }
        public static IEnumerable<Control> GetAllControls(this Control control)
        {
            var controls = control.Controls.Cast<Control>();
            // Example: a root with children A (holding A1) and B yields A1, then A and B, so
            // deeper controls come before direct children.
            return controls.SelectMany(ctrl => GetAllControls(ctrl)).Concat(controls);
        }
        public static Control GetControlByName(this Control control, string name)
        {
            var controls = control.Controls.Cast<Control>();
            var allControls = controls.SelectMany(ctrl => GetAllControls(ctrl)).Concat(controls);
            // Returns null when no control matches; when several share the name, the first in the
            // order above wins, so a nested control beats a direct child.
            return allControls.FirstOrDefault(c => c.Name == name);
        }
        public static DataTable ToDataTable(this IEnumerator data, Type type)
        {
            // Columns follow descriptor order, and each row's values are filled in that same
            // order.
            PropertyDescriptorCollection Props = TypeDescriptor.GetProperties(type);
            DataTable table = new DataTable();
            for (int i = 0; i < Props.Count; i++)
            {
                PropertyDescriptor prop = Props[i];
                // A Nullable property gets a column of its underlying type, e.g. int? becomes int.
                table.Columns.Add(prop.Name, Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType);
            }
            object[] values = new object[Props.Count];
            // The enumerator is read from its current position and never reset, and properties
            // come from type rather than from each item's runtime type.
            while (data.MoveNext())
            {
                for (int i = 0; i < values.Length; i++)
                    values[i] = Props[i].GetValue(data.Current);
                table.Rows.Add(values);
            }
            return table;
        }
        public static DataTable ToDataTable<T>(this IList<T> data, bool allString)
        {
            PropertyDescriptorCollection Props = TypeDescriptor.GetProperties(typeof(T));
            DataTable table = new DataTable();
            for (int i = 0; i < Props.Count; i++)
            {
                PropertyDescriptor prop = Props[i];
                // Without a type argument the column holds strings, matching the converted values
                // below.
                if (allString)
                    table.Columns.Add(prop.Name);
                else
                    table.Columns.Add(prop.Name, Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType);
            }
            object[] values = new object[Props.Count];
            foreach (T item in data)
            {
                for (int i = 0; i < values.Length; i++)
                    if (allString)
                    {
                        object obj = Props[i].GetValue(item);
                        // Null becomes an empty string, so no cell is left null.
                        values[i] = obj == null ? String.Empty : obj.ToString();
                    }
                    else
                        values[i] = Props[i].GetValue(item);
                table.Rows.Add(values);
            }
            return table;
        }

        public static DataTable ToDataTable<T>(this IList<T> data, List<string> propertiesToMap)
        {
            DataTable table = new DataTable();
            for (int i = 0; i < propertiesToMap.Count; i++)
            {
                // Dots become underscores in column names, e.g. "Owner.Name" gives column
                // "Owner_Name", while the lookup below still uses the dotted path.
                table.Columns.Add(propertiesToMap[i].Replace('.', '_'));
            }
            foreach (T item in data)
            {
                object[] values = new object[propertiesToMap.Count];
                for (int i = 0; i < propertiesToMap.Count; i++)
                {
                    string name = propertiesToMap[i];
                    object value = GetPropValue(item, name);
                    // Every cell is stored as text, with null shown as empty.
                    values[i] = value == null ? String.Empty : value.ToString();
                }
                table.Rows.Add(values);
            }
            return table;
        }

        public static object GetPropValue(this object obj, String name)
        {
            foreach (String part in name.Split('.'))
            {
                // A null part along the path, e.g. A in "A.B", makes the whole result null.
                if (obj == null) { return null; }

                Type type = obj.GetType();
                PropertyInfo info = type.GetProperty(part);
                // A missing property also gives null, which callers cannot tell apart from a real
                // null value.
                if (info == null) { return null; }

                obj = info.GetValue(obj, null);
            }
            return obj;
        }

        public static T GetPropValue<T>(this object obj, String name)
        {
            Object retval = GetPropValue(obj, name);
            // A null result gives default(T), e.g. 0 for int.
            if (retval == null) { return default(T); }

            // A direct cast unboxes, so a boxed int requested as long throws InvalidCastException.
            return (T)retval;
        }
    }
}
