using System.Collections.Generic;
using SysaNix;
using CPEngineControl;
using TortaTix.Point;
using CPGraphic.GraphObject;

namespace Bentley.topoGRAPH.EngineViewer.Managers
{
    /// <summary>
    /// Turns picked objects and the cursor into the point used when the user snaps while inserting.
    /// </summary>
    public class CPSnapManager:CPGraphManager
    {

        /// <summary>
        /// Type of snap to the object.
        /// </summary>
        public SnapType SnapType { get; set; }
        public CPPoint3D SnapPoint { get; set; }

        public CPSnapManager(CPGraphView graphView)
            : base(graphView)
        {
            SnapType = SnapType.None;
            SnapPoint = new CPPoint3D();
        }

        /// <summary>
        /// Used in the operation of snap when the user is inserting a new object. Returns
        /// the point where the user has snapped in the graphic window
        /// </summary>
        /// <param name="pickedObject">CPSelectedObjectCollection</param>
        /// <param name="cursorPosition">The cursor position</param>
        /// <param name="origin">Origin is only necessary for SnapType PerpendicularTo.
        /// For other types use the cursorPosition as parameter</param>
        public void CalculateSnapPoint(CPSelectedObjectCollection pickedObject, CPPoint3D cursorPosition, CPPoint3D origin)
        {
            // Reset so the result is null when no picked object accepts the current snap type.
            SnapPoint = null;

            if (SnapType == SnapType.None)
            {
                SnapPoint = cursorPosition;
                return;
            }

            // Every accepting object overwrites the result, so the last one in the pick list wins.
            foreach(CPSelectedObject selectedObject in pickedObject)
            {
                CPGraphObject graphObject = (CPGraphObject)selectedObject.GraphicObject;

                if (graphObject.AcceptSnapType(SnapType))
                {
                    if (graphObject.GraphType == GraphType.ShortDistance)
                    {
                        // Short-distance objects carry their snap point in the pick info; the
                        // first point of that list is used.
                        SnapPoint = ((List<CPPoint3D>)selectedObject.AdditionalInfo)[0];
                    }
                    else
                    {
                        SnapPoint = graphObject.GetSnapPoint(SnapType, cursorPosition, origin);
                    }
                }
            }
        }
    }
}
