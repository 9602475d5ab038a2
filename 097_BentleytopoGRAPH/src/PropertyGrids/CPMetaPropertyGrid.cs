using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using CPGraphic.Document.Settings;
using TortaTix.Surveying;
using VisualHint.SmartPropertyGrid;
using Bentley.topoGRAPH.PropertyGrid.UndoRedo;
using Bentley.topoGRAPH.PropertyGrids.PropertyTypes;
using Bentley.topoGRAPH.PropertyGrids.Validators;

namespace Bentley.topoGRAPH.PropertyGrids
{
    /// <summary>
    /// Property grid over one object (DefaultObject): categories and typed rows bound to the object's public
    /// properties by name. Each edit is pushed on the grid's own undo stack (and handed to PushUndoEvent); with
    /// DefaultSettings set, a row whose value differs from the default is shown bold.
    /// </summary>
    public class CPMetaPropertyGrid : VisualHint.SmartPropertyGrid.PropertyGrid
    {
        public delegate void UndoEventHandler();
        public delegate void RedoEventHandler();
        public delegate void PushUndoEventHandler(CPMetaPropertyGrid source, CPUndoPropertyGrid action);

        /// <summary>Ctrl+Z in the grid.</summary>
        public event UndoEventHandler UndoEvent;
        /// <summary>Ctrl+Y in the grid.</summary>
        public event RedoEventHandler RedoEvent;
        /// <summary>Raised with each edit's undo entry before it goes on UndoManager.</summary>
        public event PushUndoEventHandler PushUndoEvent;

        /// <summary>Last row id given out; subclasses number their own rows with ++id.</summary>
        protected int id;

        public CPMetaPropertyGrid(CPSettings settings)
            : this(settings, null)
        {
        }

        public CPMetaPropertyGrid(CPSettings settings, object defaultObject)
        {
            this.Settings = settings;
            this.DefaultObject = defaultObject;
            this.UndoManager = new CPUndoPropertyGridManager(this);
            this.DisplayMode = DisplayModes.Categorized;
            this.DrawingManager = DrawManagers.Office2007;
            this.CommentsVisibility = true;
        }

        public CPSettings Settings { get; set; }

        /// <summary>The object the rows are bound to unless a row names another.</summary>
        public object DefaultObject { get; set; }

        /// <summary>An object of DefaultObject's kind holding the default values; null: no bold rows.</summary>
        public object DefaultSettings { get; set; }

        public CPUndoPropertyGridManager UndoManager { get; private set; }

        #region Categories

        public PropertyEnumerator CreateCategory(string name, string comment)
        {
            PropertyEnumerator category = AppendRootCategory(++id, name);
            category.Property.Comment = comment;
            return category;
        }

        public PropertyEnumerator CreateSubCategory(PropertyEnumerator category, string name)
        {
            return AppendSubCategory(category, ++id, name);
        }

        public void ShowCategory(PropertyEnumerator category, bool show)
        {
            ShowProperty(category, show);
        }

        #endregion

        #region Rows

        private PropertyEnumerator AddRow(PropertyType type, PropertyEnumerator category, object container, string label, string propertyName, string comment, bool readOnly, PropertyValidatorBase validator)
        {
            PropertyEnumerator pe = AppendProperty(category, ++id, label, container, propertyName, comment);
            if (readOnly)
                pe.Property.Value.ReadOnly = true;
            pe.Property.Value.Validator = validator;
            new CPPropertyType(type, pe, container);
            SetBold(pe);
            return pe;
        }

        public PropertyEnumerator AddStringProperty(PropertyEnumerator category, object container, string label, string propertyName, string comment, bool readOnly = false)
        {
            return AddRow(PropertyType.String, category, container, label, propertyName, comment, readOnly, null);
        }

        /// <summary>A read-only row showing a fixed text.</summary>
        public PropertyEnumerator AddStringProperty(PropertyEnumerator category, string label, string value, string comment)
        {
            PropertyEnumerator pe = AppendManagedProperty(category, ++id, label, typeof(string), value, comment, new ReadOnlyAttribute(true));
            new CPPropertyType(PropertyType.String, pe, null);
            return pe;
        }

        public PropertyEnumerator AddDoubleProperty(PropertyEnumerator category, object container, string label, string propertyName, string comment, bool readOnly = false)
        {
            return AddRow(PropertyType.Double, category, container, label, propertyName, comment, readOnly, new CPPropertyValidatorDimension());
        }

        /// <summary>decimals -1: the settings' precision (the property's converter formats it).</summary>
        public PropertyEnumerator AddDimensionProperty(PropertyEnumerator category, object container, string label, string propertyName, string comment, int decimals = -1, bool readOnly = false)
        {
            return AddRow(PropertyType.Dimension, category, container, label, propertyName, comment, readOnly, new CPPropertyValidatorDimension());
        }

        public PropertyEnumerator AddAngleProperty(PropertyEnumerator category, object container, string label, string propertyName, string comment, bool readOnly = false)
        {
            return AddRow(PropertyType.Angle, category, container, label, propertyName, comment, readOnly, new CPPropertyValidatorAngle());
        }

        public PropertyEnumerator AddAzimuthProperty(PropertyEnumerator category, object container, string label, string propertyName, string comment, bool readOnly = false)
        {
            return AddRow(PropertyType.Angle, category, container, label, propertyName, comment, readOnly, new CPPropertyValidatorAngle());
        }

        public PropertyEnumerator AddYesNoProperty(PropertyEnumerator category, object container, string label, string propertyName, string comment, bool readOnly = false)
        {
            return AddRow(PropertyType.Bool, category, container, label, propertyName, comment, readOnly, null);
        }

        public PropertyEnumerator AddDateProperty(PropertyEnumerator category, object container, string label, string propertyName, string comment, bool readOnly = false)
        {
            return AddRow(PropertyType.Date, category, container, label, propertyName, comment, readOnly, null);
        }

        public PropertyEnumerator AddColorProperty(PropertyEnumerator category, object container, string label, string propertyName, string comment, bool readOnly = false)
        {
            return AddRow(PropertyType.Color, category, container, label, propertyName, comment, readOnly, null);
        }

        public PropertyEnumerator AddPoint2DProperty(PropertyEnumerator category, object container, string label, string propertyName, string comment, bool readOnly = false)
        {
            return AddRow(PropertyType.Point2D, category, container, label, propertyName, comment, readOnly, null);
        }

        public PropertyEnumerator AddPoint3DProperty(PropertyEnumerator category, object container, string label, string propertyName, string comment, bool readOnly = false)
        {
            return AddRow(PropertyType.Point3D, category, container, label, propertyName, comment, readOnly, null);
        }

        /// <summary>Name of a cell (symbol) of the design's libraries.</summary>
        public PropertyEnumerator AddCellNameProperty(PropertyEnumerator category, object container, string label, string propertyName, string comment)
        {
            return AddRow(PropertyType.Symbol, category, container, label, propertyName, comment, false, null);
        }

        public PropertyEnumerator AddTextStyleProperty(PropertyEnumerator category, object container, string label, string propertyName, string comment)
        {
            return AddRow(PropertyType.String, category, container, label, propertyName, comment, false, null);
        }

        public PropertyEnumerator AddLineStyleProperty(PropertyEnumerator category, object container, string label, string propertyName, string comment)
        {
            return AddRow(PropertyType.String, category, container, label, propertyName, comment, false, null);
        }

        public PropertyEnumerator AddElementTemplateProperty(PropertyEnumerator category, object container, string label, string propertyName, string comment)
        {
            return AddRow(PropertyType.String, category, container, label, propertyName, comment, false, null);
        }

        /// <summary>values: pairs (value, text, ...), as CPEnumHelper.DictionaryToObjects gives them.</summary>
        public PropertyEnumerator AddListProperty(PropertyEnumerator category, object container, string label, string propertyName, string comment, object[] values, bool readOnly = false)
        {
            PropertyEnumerator pe = AddRow(PropertyType.List, category, container, label, propertyName, comment, readOnly, null);
            new CPPropertyList(PropertyListType.General, pe, container, values);
            return pe;
        }

        public PropertyEnumerator AddIntUpDownProperty(PropertyEnumerator category, object container, string label, string propertyName, string comment, int minValue, int maxValue, bool readOnly = false)
        {
            PropertyEnumerator pe = AddRow(PropertyType.IntUpDown, category, container, label, propertyName, comment, readOnly, new RangeValidator(minValue, maxValue));
            new CPPropertyIntUpDown(pe, container, maxValue, minValue, 1);
            return pe;
        }

        public PropertyEnumerator AddTrackbarProperty(PropertyEnumerator category, object container, string label, string propertyName, string comment, double minValue, double maxValue, bool readOnly = false)
        {
            return AddRow(PropertyType.Double, category, container, label, propertyName, comment, readOnly, new RangeValidator(minValue, maxValue));
        }

        /// <summary>
        /// An equipment chosen from equipments: only those of equipmentType when filterByType, with an empty
        /// choice first when addEmpty.
        /// </summary>
        public PropertyEnumerator AddEquipmentGuidProperty(PropertyEnumerator category, object container, string label, string propertyName, string comment, bool readOnly, CPEquipmentCollection equipments, bool filterByType, bool addEmpty, EquipmentType equipmentType)
        {
            List<object> list = new List<object>();
            if (addEmpty)
                list.Add(null);
            foreach (CPEquipment equipment in equipments)
            {
                if (!filterByType || equipment.EquipmentType == equipmentType)
                    list.Add(equipment);
            }
            PropertyEnumerator pe = AddRow(PropertyType.GuidList, category, container, label, propertyName, comment, readOnly, null);
            CPPropertyGuidList guidList = new CPPropertyGuidList(GuidListType.Equipment, container, propertyName, list.ToArray());
            pe.Property.Tag = guidList;
            return pe;
        }

        /// <summary>Bold when DefaultSettings holds another value under the row's property name.</summary>
        public void SetBold(PropertyEnumerator propEnum)
        {
            if (DefaultSettings == null || propEnum.Property.Value == null)
                return;
            PropertyInfo p = DefaultSettings.GetType().GetProperty(propEnum.Property.Name);
            if (p == null || !p.CanRead || propEnum.Property.Value.TargetInstance == null ||
                !p.DeclaringType.IsInstanceOfType(propEnum.Property.Value.TargetInstance))
                return;
            bool differs = !Equals(p.GetValue(DefaultSettings, null), propEnum.Property.Value.GetValue());
            propEnum.Property.Font = differs ? new Font(this.Font, FontStyle.Bold) : null;
        }

        #endregion

        #region Grid events

        /// <summary>The list rows offer their pairs; the equipment rows their equipments by name.</summary>
        protected override void OnDisplayedValuesNeeded(DisplayedValuesNeededEventArgs e)
        {
            CPPropertyList list = e.PropertyEnum.Property.Tag as CPPropertyList;
            if (list != null && list.Objects != null)
                e.DisplayedValuePairs = list.Objects;

            CPPropertyGuidList guidList = e.PropertyEnum.Property.Tag as CPPropertyGuidList;
            if (guidList != null && guidList.Objects != null)
            {
                object[] pairs = new object[2 * guidList.Objects.Length];
                for (int i = 0; i < guidList.Objects.Length; i++)
                {
                    CPEquipment equipment = guidList.Objects[i] as CPEquipment;
                    pairs[2 * i] = equipment;
                    pairs[2 * i + 1] = equipment != null ? equipment.Name : string.Empty;
                }
                e.DisplayedValuePairs = pairs;
            }
            base.OnDisplayedValuesNeeded(e);
        }

        /// <summary>Records the edit for undo, marks it against the defaults, then raises PropertyChanged.</summary>
        protected override void OnPropertyChanged(VisualHint.SmartPropertyGrid.PropertyChangedEventArgs e)
        {
            Property p = e.PropertyEnum.Property;
            object oldValue = p.Value.PreviousValueValid ? p.Value.PreviousValue : null;
            CPUndoPropertyGrid action = new CPUndoPropertyGrid(e.PropertyEnum, PropertyGridUndoOpCode.OpCodePropertyModified, oldValue, p.Value.GetValue());
            action.TrackedObject = p.Value.TargetInstance;

            if (PushUndoEvent != null)
                PushUndoEvent(this, action);
            UndoManager.Push(action);

            if (DefaultSettings != null)
                SetBold(e.PropertyEnum);

            base.OnPropertyChanged(e);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == (Keys.Control | Keys.Z) && UndoEvent != null)
            {
                UndoEvent();
                return true;
            }
            if (keyData == (Keys.Control | Keys.Y) && RedoEvent != null)
            {
                RedoEvent();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        #endregion

        /// <summary>Refuses a number outside [min, max].</summary>
        private class RangeValidator : PropertyValidatorBase
        {
            private readonly double min;
            private readonly double max;

            public RangeValidator(double min, double max)
            {
                this.min = min;
                this.max = max;
            }

            public override bool Check(object value, bool modify)
            {
                double d;
                try
                {
                    d = Convert.ToDouble(value);
                }
                catch (Exception)
                {
                    return false;
                }
                PropertyValidatorBase.Message = d < min || d > max ? string.Format("{0} - {1}", min, max) : "";
                return d >= min && d <= max;
            }
        }

        /// <summary>
        /// Keeps the mouse wheel from changing the value of a closed combo box inside the grid: the wheel message
        /// is dropped unless its list is open.
        /// </summary>
        public class ComboBoxWorkAroundFilter : IMessageFilter
        {
            private const int WM_MOUSEWHEEL = 0x020A;
            private readonly Control control;

            public ComboBoxWorkAroundFilter(Control control)
            {
                this.control = control;
            }

            public bool PreFilterMessage(ref Message m)
            {
                if (m.Msg != WM_MOUSEWHEEL || control == null || control.IsDisposed)
                    return false;
                ComboBox combo = Control.FromHandle(m.HWnd) as ComboBox;
                return combo != null && !combo.DroppedDown && IsInside(combo);
            }

            private bool IsInside(Control c)
            {
                for (Control p = c; p != null; p = p.Parent)
                    if (p == control)
                        return true;
                return false;
            }
        }
    }
}
