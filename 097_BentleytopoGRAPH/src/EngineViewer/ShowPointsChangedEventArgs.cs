namespace Bentley.topoGRAPH.EngineViewer
{
    /// <summary>
    /// Carries the state of the viewer's show-points check box.
    /// </summary>
    public class ShowPointsChangedEventArgs
    {
        public bool ShowPoints { get; private set; }

        public ShowPointsChangedEventArgs(bool showPoints)
        {
            ShowPoints = showPoints;
        }
    }
}
