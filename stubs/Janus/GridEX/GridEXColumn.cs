// Stand-in for the Janus controls: a grid column. It names the property it shows (DataMember), its place among the
// columns (Position), its width, visibility, format and how its cells are edited. A change redraws the grid.
using System;

namespace Janus.Windows.GridEX
{
    public class GridEXColumn
    {
        private string caption;
        private int width = 100;
        private bool visible = true;
        private EditType editType = EditType.TextBox;
        private TextAlignment textAlignment = TextAlignment.Empty;
        private string formatString = "";

        internal GridEXTable Table;
        internal int position = -1;

        public GridEXColumn ()
        {
            AllowRemove = InheritableBoolean.Default;
            ColumnType = ColumnType.Text;
            ShowInFieldChooser = true;
            CompareIgnoreCase = true;
            CompareTarget = ColumnCompareTarget.Value;
            ValueList = new GridEXValueListItemCollection ();
        }

        public GridEXColumn (string key) : this ()
        {
            Key = key;
            DataMember = key;
            caption = key;
        }

        public string Key { get; set; }

        /// <summary>The name of the bound object's property the column shows.</summary>
        public string DataMember { get; set; }

        /// <summary>The type of the values the column holds.</summary>
        public Type DataType { get; set; }

        public TypeCode DataTypeCode
        {
            get { return DataType == null ? TypeCode.Object : Type.GetTypeCode (Nullable.GetUnderlyingType (DataType) ?? DataType); }
        }

        /// <summary>The column's place in its table's collection.</summary>
        public int Index
        {
            get { return Table == null ? -1 : Table.Columns.IndexOf (this); }
        }

        /// <summary>The column's place on screen. Setting it moves the column there and renumbers the others, so the
        /// positions stay 0 to Count - 1.</summary>
        public int Position
        {
            get { return position; }
            set
            {
                if (Table == null)
                    position = value;
                else
                    Table.Columns.Move (this, value);
            }
        }

        public string Caption { get { return caption; } set { caption = value; Changed (); } }

        public int Width { get { return width; } set { width = value; Changed (); } }

        public bool Visible { get { return visible; } set { visible = value; Changed (); } }

        public EditType EditType { get { return editType; } set { editType = value; Changed (); } }

        public TextAlignment TextAlignment { get { return textAlignment; } set { textAlignment = value; Changed (); } }

        /// <summary>The .NET format the cells' numbers and dates are shown with (e.g. "#,##0.000").</summary>
        public string FormatString { get { return formatString; } set { formatString = value ?? ""; Changed (); } }

        public InheritableBoolean AllowRemove { get; set; }

        public TextAlignment HeaderAlignment { get; set; }

        public ColumnType ColumnType { get; set; }

        public bool ShowInFieldChooser { get; set; }

        public object Tag { get; set; }

        /// <summary>When set, cells show the text of their value in ValueList and typed text is looked up there.</summary>
        public bool HasValueList { get; set; }

        public GridEXValueListItemCollection ValueList { get; private set; }

        public bool CompareIgnoreCase { get; set; }

        public ColumnCompareTarget CompareTarget { get; set; }

        internal void Changed ()
        {
            if (Table != null)
                Table.Changed ();
        }
    }
}
