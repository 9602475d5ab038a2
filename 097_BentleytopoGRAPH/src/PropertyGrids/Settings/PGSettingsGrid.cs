using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using CPGraphic.Document.Settings;
using VisualHint.SmartPropertyGrid;
using Bentley.topoGRAPH.EngineViewer;

namespace Bentley.topoGRAPH.PropertyGrids.Settings
{
    /// <summary>
    /// Property grid over one settings object (a page of the settings dialogs): a row for each of its public
    /// read-write values of a plain kind (yes/no, numbers, colours, texts, a value of an enumeration), labelled by
    /// PGSettingsStrings under the value's name (else the name itself), bold where it differs from the default
    /// settings. Giving the grid another settings object (Restore) builds its rows again.
    /// </summary>
    public abstract class PGSettingsGrid : CPMetaPropertyGrid
    {
        private readonly string categoryName;

        protected PGSettingsGrid(CPSettings appSettings, object settings, CPGraphView graphView, object defaultSettings, string categoryName)
            : base(appSettings, settings)
        {
            this.GraphView = graphView;
            this.DefaultSettings = defaultSettings;
            this.categoryName = categoryName;
            this.Dock = DockStyle.Fill;
        }

        /// <summary>The view whose document the settings belong to (null outside a view).</summary>
        public CPGraphView GraphView { get; private set; }

        public new object DefaultObject
        {
            get { return base.DefaultObject; }
            set
            {
                base.DefaultObject = value;
                FillRows();
            }
        }

        /// <summary>Builds the rows; subclasses call it once their own fields (Show's filters) are set.</summary>
        protected void FillRows()
        {
            Clear();
            UndoManager.ClearStacks();
            object settings = base.DefaultObject;
            if (settings == null)
                return;

            PropertyEnumerator category = CreateCategory(Text(categoryName), string.Empty);
            foreach (PropertyInfo info in settings.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!info.CanRead || !info.CanWrite || info.GetIndexParameters().Length > 0 || !Show(info.Name))
                    continue;

                string label = Text(info.Name);
                string comment = PGSettingsStrings.ResourceManager.GetString(info.Name + "Desc") ?? string.Empty;
                Type type = info.PropertyType;
                if (type == typeof(bool))
                    AddYesNoProperty(category, settings, label, info.Name, comment);
                else if (type == typeof(double))
                    AddDoubleProperty(category, settings, label, info.Name, comment);
                else if (type == typeof(int))
                    AddIntUpDownProperty(category, settings, label, info.Name, comment, 0, int.MaxValue);
                else if (type == typeof(string))
                    AddStringProperty(category, settings, label, info.Name, comment);
                else if (type == typeof(Color))
                    AddColorProperty(category, settings, label, info.Name, comment);
                else if (type.IsEnum)
                {
                    List<object> values = new List<object>();
                    foreach (object value in Enum.GetValues(type))
                    {
                        values.Add(value);
                        values.Add(Text(value.ToString()));
                    }
                    AddListProperty(category, settings, label, info.Name, comment, values.ToArray());
                }
            }
            ExpandAllProperties(true);
        }

        private static string Text(string key)
        {
            return PGSettingsStrings.ResourceManager.GetString(key) ?? key;
        }

        /// <summary>Whether the value of that name gets a row; all by default.</summary>
        protected virtual bool Show(string propertyName)
        {
            return true;
        }
    }
}
