using System.Windows.Forms;

namespace Bentley.PointCloud
{
    /// <summary>A grid column whose cells show a class's color.</summary>
    public class DataGridViewColorColumn : DataGridViewColumn
    {
        public DataGridViewColorColumn() : base(new DataGridViewTextBoxCell())
        {
        }
    }
}
