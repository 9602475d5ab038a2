using System.Windows.Forms;
using CPGraphic.Document;
using CPGraphic.Document.Settings;
using SysaNix;

namespace Bentley.topoGRAPH.EngineViewer.ObjectCreation
{
    /// <summary>
    /// Asks for a new point: name, description and coordinates. In the document's north-first axis notation (NEC) the
    /// north (Y) row is shown first, otherwise X; whatever the order shown, Value1 is X, Value2 Y and Value3 the
    /// elevation (as the point commands read them).
    /// </summary>
    public class DlgInsertPoint : DlgInsertValues
    {
        private readonly TextBox textName;
        private readonly TextBox textDescription;
        private readonly bool northFirst;

        public DlgInsertPoint(string title, string name, string description, double x, double y, double z, CPGraphDoc graphDoc)
            : base(title)
        {
            CPSettings settings = graphDoc.Settings;
            textName = AddTextRow(ObjectCreationStrings.PointName, name);
            textDescription = AddTextRow(ObjectCreationStrings.PointDescription, description);
            northFirst = settings.AxisNotation == AxisNotation.NEC;
            if (northFirst)
            {
                AddNumberRow(ObjectCreationStrings.String28, y, settings.CoordinatePrecision);
                AddNumberRow(ObjectCreationStrings.String29, x, settings.CoordinatePrecision);
            }
            else
            {
                AddNumberRow("X", x, settings.CoordinatePrecision);
                AddNumberRow("Y", y, settings.CoordinatePrecision);
            }
            AddNumberRow(ObjectCreationStrings.String30, z, settings.ElevationPrecision);
            AddButtons();
        }

        public string PointName { get { return textName.Text; } }

        public string PointDescription { get { return textDescription.Text; } }

        public double Value1 { get { return GetValue(northFirst ? 1 : 0); } }

        public double Value2 { get { return GetValue(northFirst ? 0 : 1); } }

        public double Value3 { get { return GetValue(2); } }
    }
}
