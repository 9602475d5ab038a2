#region

using CPGraphic.Document;
using Bentley.Interop.MicroStationDGN;
using SysaNix;
using TortaTix.Point;
using Bentley.MicroStation;
using Bentley.MicroStation.InteropServices;

using Bentley.topoGRAPH.COGO;
using Bentley.topoGRAPH.Support;

#endregion

namespace  Bentley.topoGRAPH.ObjectCreation
{
    /// <summary>
    /// Cria Pontos
    /// </summary>
    public class CPObjectPlaceCmd : TGPointCmd, IPrimitiveCommandEvents
    {
        /// <summary>
        /// place point needs an add-in and an associate graphic document
        /// </summary>
        /// <param name="pAddIn">an addin for this plugin</param>
        /// <param name="currentGraphDoc">an associate drawing</param>
        internal static void StartPlacementCommand(AddIn pAddIn, CPGraphDoc currentGraphDoc)
        {
            // Starting a primitive replaces whichever command is active in MicroStation.
            CPObjectPlaceCmd toolCmd = new CPObjectPlaceCmd(pAddIn, currentGraphDoc);

            Application app = Utilities.ComApp;
            app.CommandState.StartPrimitive(toolCmd);
        }

        /// <summary>
        /// private constructor for place point command
        /// </summary>
        /// <param name="pAddIn">an add-in</param>
        /// <param name="currentGraphDoc">an associated drawing</param>
        private CPObjectPlaceCmd(AddIn pAddIn, CPGraphDoc currentGraphDoc)
            : base(pAddIn, currentGraphDoc)
        {

        }

        ////////////////////////////////////////////////////////////////////////////////////
        //                        Implementação de IPrimitiveCommandEvents                //
        ////////////////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// start command
        /// </summary>
        public void Start()
        {
            m_App.CommandState.SetDefaultCursor();
            m_App.CommandState.StartDynamics();
            m_App.CommandState.EnableAccuSnap();
        }

        /// <summary>
        /// close command
        /// </summary>
        public void Cleanup()
        {
            m_App.CommandState.StopDynamics();
        }

        /// <summary>
        /// dynamic for the point
        /// </summary>
        /// <param name="pPoint">a new point</param>
        /// <param name="iView">an associate view</param>
        /// <param name="drawMode">a drawing mode</param>
        public void Dynamics(ref Point3d pPoint, View iView, MsdDrawingMode drawMode)
        {
            // A new preview cell is taken on each cursor move and shifted to the cursor; it is
            // only redrawn, never added.
            CellElement pointCell = GetPointCellForDynamics();
            CellElement el = pointCell;
            el.Move(pPoint);
            pointCell.Redraw(drawMode);
        }

        /// <summary>
        /// method for data point
        /// </summary>
        /// <param name="Point">the new point at the mouse position</param>
        /// <param name="View">the associate view</param>
        public void DataPoint(ref Point3d Point, View View)
        {
            // Without a drawing, the click shows an error and places nothing, and the command
            // stays active.
            if (CurrentGraphDoc == null)
            {
                CPUserMessage.ShowError("Please, select one Drawing", "");
                return;
            }

            CPPoint3D newPoint = new CPPoint3D(Point.X, Point.Y, Point.Z);
            TortaTix.BasicObjects.CPPoint cadPoint = new TortaTix.BasicObjects.CPPoint(newPoint);

            CreatePoint(cadPoint);
        }

        /// <summary>
        /// Keyin
        /// </summary>
        /// <param name="Keyin">a string</param>
        public void Keyin(string Keyin)
        {
        }

        /// <summary>
        /// reset method
        /// </summary>
        public void Reset()
        {
            // Reset ends point placement and returns to the default command.
            m_App.CommandState.StartDefaultCommand();            
        }
    }
}
