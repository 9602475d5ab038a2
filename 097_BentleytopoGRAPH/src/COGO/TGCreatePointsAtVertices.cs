/*
 * Runs an interactive locate command that turns the vertices of a picked element into numbered
 * points. StartCreatePointsAtVerticesCommand wraps a graph document in the command and starts a
 * locate. All the work happens in LocateFilter: it may ask for a starting number through DlgBind,
 * then creates one point for each vertex of a line, for the start, end and center of an arc, or
 * for each distinct vertex of a closed shape. After that it advances the document's point counter
 * and rejects the element. A reset returns to the default command.
 */
using System;
using Bentley.MicroStation.InteropServices;
using Bentley.Interop.MicroStationDGN;
using TortaTix.Point;
using CPGraphic.Document;
using CPGraphic.Style;
using StyleType = CPGraphic.Style.StyleType;
using Bentley.topoGRAPH.Dialogs.COGOBind;
using TortaTix.BasicObjects;
using System.Windows.Forms;
using View = Bentley.Interop.MicroStationDGN.View;

namespace Bentley.topoGRAPH.COGO
{
    class TGCreatePointsAtVertices : ILocateCommandEvents
    {
        /// <summary>
        /// Supplies the point number counter and the style settings used for every created point.
        /// </summary>
        private CPGraphDoc graphDoc;

        /// <summary>
        /// The constructor is private, so instances come only from
        /// StartCreatePointsAtVerticesCommand.
        /// </summary>
        private TGCreatePointsAtVertices(CPGraphDoc graphDoc)
        {
            this.graphDoc = graphDoc;
        }

        internal static void StartCreatePointsAtVerticesCommand(CPGraphDoc currentGraphDoc)
        {
            var command = new TGCreatePointsAtVertices(currentGraphDoc);

            Utilities.ComApp.CommandState.StartLocate(command);
        }

        #region Implementation of ILocateCommandEvents

        public void Accept(Element Element, ref Point3d Point, View View)
        {
        }

        public void Cleanup()
        {
        }

        public void Dynamics(ref Point3d Point, View View, MsdDrawingMode DrawMode)
        {
        }

        public void LocateFailed()
        {
        }

        public void LocateFilter(Element Element, ref Point3d Point, ref bool Accepted)
        {
            
            var model = Element.GetITGModel();      

            // Without free creation, the dialog's InitialNumber minus one is used because each
            // name is pre-incremented, so InitialNumber 10 gives names 10, 11, 12. Cancelling
            // returns before any point is created and leaves Accepted unchanged.
            int pointNumber = graphDoc.PointNumberCounter;
            if (!AppCfg.Instance.FreeCreation)
            {
                var dlgBind = new DlgBind(graphDoc, false);
                if (dlgBind.ShowDialog() == DialogResult.Cancel)
                    return;

                pointNumber = dlgBind.InitialNumber - 1;
            }

            // Elements that are not lines, arcs or shapes create no points.
            if (Element.IsLineElement())
            {
                var lineElement = (LineElement)Element;
                Point3d[] vertices = lineElement.GetVertices();

                foreach (Point3d pt in vertices)
                {
                    var pointName = string.Format("{0}", ++pointNumber);
                    COGOUtil.CreateCustomPoint(model, graphDoc, pointName, string.Empty, pt, pt.ToCPPoint3D());
                }
            }
            else if (Element.Type == MsdElementType.Arc)
            {
                var arc = (ArcElement)Element;

                // An arc always yields three points, numbered in the order start, end, center.
                var pointName = string.Format("{0}", ++pointNumber);
                COGOUtil.CreateCustomPoint(model, graphDoc, pointName, string.Empty, arc.StartPoint, arc.StartPoint.ToCPPoint3D());

                pointName = string.Format("{0}", ++pointNumber);
                COGOUtil.CreateCustomPoint(model, graphDoc, pointName, string.Empty, arc.EndPoint, arc.EndPoint.ToCPPoint3D());

                pointName = string.Format("{0}", ++pointNumber);
                COGOUtil.CreateCustomPoint(model, graphDoc, pointName, string.Empty, arc.CenterPoint, 
                                           arc.CenterPoint.ToCPPoint3D( ));

            }
            else if (Element.IsShapeElement())
            {
                var arc = (ShapeElement)Element;
                Point3d[] vertices = arc.GetVertices();

                //remove last element because it's the same as the start
                for (int i = 0; i < vertices.Length - 1; i++)
                {
                    var pointName = string.Format("{0}", ++pointNumber);
                    COGOUtil.CreateCustomPoint(model, graphDoc, pointName, string.Empty, vertices[i], vertices[i].ToCPPoint3D());
                }
            }

            // The counter only moves forward. With a counter of 20, a dialog start of 5 and three
            // vertices, pointNumber ends at 7 and the counter stays at 20.
            if (pointNumber > graphDoc.PointNumberCounter)
            {
                graphDoc.PointNumberCounter = pointNumber;
            }

            // The element is rejected after its points have been created.
            Accepted = false;
        }

        public void LocateReset()
        {
            // A reset ends this command by starting the default command.
            Utilities.ComApp.CommandState.StartDefaultCommand();
        }

        public void Start()
        {
            // The prompt joins two resource strings.
            string prompt = COGOStrings.CmdBind
                            + COGOStrings.CmdSelectOneElement;

            Utilities.ComApp.ShowPrompt(prompt);

        }

        #endregion


    }
}
