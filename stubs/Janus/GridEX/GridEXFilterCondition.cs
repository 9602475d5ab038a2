// Stand-in for the Janus controls: a condition on one column's cell text, joinable with others.
namespace Janus.Windows.GridEX
{
    public class GridEXFilterCondition : Janus.Data.FilterCondition
    {
        public GridEXFilterCondition (GridEXColumn column, ConditionOperator conditionOperator, object value1)
            : base (conditionOperator, value1)
        {
            Column = column;
        }

        public GridEXColumn Column { get; private set; }

        /// <summary>Compares the row's cell text, ignoring case when the column says so.</summary>
        protected override bool Test (object row)
        {
            GridEXRow gridRow = (GridEXRow) row;
            return Compare (gridRow.Cells[Column].Text, Column.CompareIgnoreCase);
        }
    }
}
