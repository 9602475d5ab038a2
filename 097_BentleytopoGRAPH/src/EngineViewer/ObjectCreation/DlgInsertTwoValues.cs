namespace Bentley.topoGRAPH.EngineViewer.ObjectCreation
{
    /// <summary>
    /// Asks for two numbers, each shown with its own label and precision.
    /// </summary>
    public class DlgInsertTwoValues : DlgInsertValues
    {
        public DlgInsertTwoValues(string title, string label1, double value1, int precision1, string label2, double value2, int precision2)
            : base(title)
        {
            AddNumberRow(label1, value1, precision1);
            AddNumberRow(label2, value2, precision2);
            AddButtons();
        }

        public double Value1 { get { return GetValue(0); } }

        public double Value2 { get { return GetValue(1); } }
    }
}
