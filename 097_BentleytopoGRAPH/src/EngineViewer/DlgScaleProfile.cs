using Bentley.topoGRAPH.EngineViewer.ObjectCreation;

namespace Bentley.topoGRAPH.EngineViewer
{
    /// <summary>
    /// Asks for the horizontal and vertical scales 1:N of a profile or cross-section view (above zero).
    /// </summary>
    public class DlgScaleProfile : DlgInsertValues
    {
        public DlgScaleProfile(double scaleX, double scaleY)
            : base(CPTG3DStrings.Scale)
        {
            PositiveOnly = true;
            AddNumberRow(GraphViewStrings.ScaleHorizontal + " 1:", scaleX, 0);
            AddNumberRow(GraphViewStrings.ScaleVertical + " 1:", scaleY, 0);
            AddButtons();
        }

        public double ScaleX { get { return GetValue(0); } }

        public double ScaleY { get { return GetValue(1); } }
    }
}
