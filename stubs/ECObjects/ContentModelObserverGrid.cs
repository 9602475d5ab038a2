// Stand-in for the EC presentation framework: shows a content model in an EC grid control: a column a visible
// field (in the fields' order, with their labels and widths), a row an instance, sorted by the sort order;
// ReloadModel shows the model again.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Bentley.EC.Controls;
using Bentley.EC.Presentation.Catalog;
using Bentley.EC.Presentation.PersistenceIntegration.Query;
using Bentley.EC.Presentation.PresentationElements;
using Bentley.ECObjects.Instance;

namespace Bentley.EC.Presentation.View
{
    public class ContentModelObserverGrid : IDisposable
    {
        private readonly InMemoryContentModelAdapter m_adapter;
        private readonly ECGridControl m_grid;
        private IList<SortField> m_sortOrder = new List<SortField> ();

        private ContentModelObserverGrid (InMemoryContentModelAdapter adapter, ECGridControl grid)
        {
            m_adapter = adapter;
            m_grid = grid;
        }

        public static ContentModelObserverGrid Observe (InMemoryContentModelAdapter adapter, ECGridControl grid)
        {
            ContentModelObserverGrid observer = new ContentModelObserverGrid (adapter, grid);
            observer.ReloadModel ();
            return observer;
        }

        public ECGridControl Grid
        {
            get { return m_grid; }
        }

        public InMemoryContentModelAdapter Adapter
        {
            get { return m_adapter; }
        }

        /// <summary>True while the rows are being filled (cell changes then are not edits).</summary>
        public bool Loading { get; private set; }

        public IList<SortField> SortOrder
        {
            get { return m_sortOrder; }
            set { m_sortOrder = value ?? new List<SortField> (); }
        }

        /// <summary>The indices of the selected rows, lowest first.</summary>
        public IList<int> SelectedIndices
        {
            get
            {
                List<int> indices = new List<int> ();
                foreach (DataGridViewRow row in m_grid.Grid.SelectedRows)
                    indices.Add (row.Index);
                indices.Sort ();
                return indices;
            }
        }

        public int SelectedIndicesCount
        {
            get { return m_grid.Grid.SelectedRows.Count; }
        }

        /// <summary>The instance a row shows; null for an index outside the rows.</summary>
        public IECInstance GetHeavyweightInstanceFromRowIndex (int rowIndex)
        {
            return rowIndex >= 0 && rowIndex < m_grid.Grid.Rows.Count ? m_grid.Grid.Rows[rowIndex].Tag as IECInstance : null;
        }

        /// <summary>The field a column shows.</summary>
        public FieldDisplayInfo GetField (int columnIndex)
        {
            return (FieldDisplayInfo)m_grid.Grid.Columns[columnIndex].Tag;
        }

        public void ReloadModel ()
        {
            DataGridView grid = m_grid.Grid;
            Loading = true;
            try
            {
                grid.Rows.Clear ();
                grid.Columns.Clear ();
                foreach (FieldDisplayInfo field in m_adapter.ContentGroup.FieldDisplayInfos)
                {
                    if (!field.Visible)
                        continue;
                    DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn { Name = field.Name, HeaderText = field.Label, Width = field.Width, ReadOnly = field.ReadOnly, ValueType = field.Type, Tag = field, SortMode = DataGridViewColumnSortMode.Programmatic };
                    grid.Columns.Add (column);
                }
                List<IECInstance> instances = new List<IECInstance> (m_adapter.Instances);
                List<IECInstance> original = new List<IECInstance> (instances);
                instances.Sort ((a, b) => Compare (a, b, original));
                foreach (IECInstance instance in instances)
                {
                    int index = grid.Rows.Add ();
                    DataGridViewRow row = grid.Rows[index];
                    row.Tag = instance;
                    foreach (DataGridViewColumn column in grid.Columns)
                    {
                        IECPropertyValue value = ((FieldDisplayInfo)column.Tag).GetPropertyValue (instance);
                        row.Cells[column.Index].Value = null == value || value.IsNull ? null : value.NativeValue;
                        if (null == value || value.IsReadOnly)
                            row.Cells[column.Index].ReadOnly = true;
                    }
                }
            }
            finally
            {
                Loading = false;
            }
        }

        private int Compare (IECInstance a, IECInstance b, List<IECInstance> original)
        {
            foreach (SortField sortField in m_sortOrder)
            {
                FieldDisplayInfo field = m_adapter.ContentGroup.FieldDisplayInfos.Find (f => f.Name == sortField.Name);
                if (null == field)
                    continue;
                IECPropertyValue valueA = field.GetPropertyValue (a);
                IECPropertyValue valueB = field.GetPropertyValue (b);
                int result = System.Collections.Comparer.Default.Compare (null == valueA || valueA.IsNull ? null : valueA.NativeValue, null == valueB || valueB.IsNull ? null : valueB.NativeValue);
                if (0 != result)
                    return sortField.SortAscending ? result : -result;
            }
            return original.IndexOf (a).CompareTo (original.IndexOf (b));
        }

        public void Dispose ()
        {
            m_grid.Grid.Rows.Clear ();
        }
    }
}
