using System.Windows.Forms;

namespace Bentley.PointCloud
{
    /// <summary>A grid column whose cells show a class's color.</summary>
    public class DataGridViewColorColumn : DataGridViewColumn
    {
        public DataGridViewColorColumn() : base(new DataGridViewColorCell())
        {
        }
    }

    /// <summary>A cell holding a colour index, edited as a number.</summary>
    public class DataGridViewColorCell : DataGridViewTextBoxCell
    {
        public override System.Type ValueType
        {
            get { return typeof(int); }
        }

        /// <summary>Editing starts: the colour index is typed as a number, so there is nothing to open.</summary>
        public void BeginEdit()
        {
        }
    }
}
