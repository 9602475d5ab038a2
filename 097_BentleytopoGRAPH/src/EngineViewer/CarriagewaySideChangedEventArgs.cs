/*
 * Carries one carriageway side, set only by the constructor and read-only to everyone else.
 */
using TortaTix;

namespace Bentley.topoGRAPH.EngineViewer
{
    public class CarriagewaySideChangedEventArgs
    {
        public CarriagewaySide SelectedSide { get; private set; }

        public CarriagewaySideChangedEventArgs(CarriagewaySide side)
        {
            SelectedSide = side;
        }
    }
}
