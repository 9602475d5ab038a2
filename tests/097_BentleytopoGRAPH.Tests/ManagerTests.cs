using System.Linq;
using System.Windows.Forms;
using Bentley.topoGRAPH.Core;
using Bentley.topoGRAPH.CustomCursors;
using CPGraphic.GraphObject;
using TortaTix.Point;
using Xunit;

namespace Bentley.topoGRAPH.Tests
{
    /// <summary>The mouse managers of a document's graphic view (the project tree opens them), sent the view's mouse events.</summary>
    public class ManagerTests
    {
        /// <summary>
        /// In a view of the document, selects the object and drags it with the move cursor from one point to another
        /// (no snap: the cursor is the snap point); returns what the view reported moved.
        /// </summary>
        private static CPGraphObjCollection Drag (CPGraphic.Document.CPGraphDoc doc, CPGraphObject obj, CPPoint3D from, CPPoint3D to)
        {
            CPGraphObjCollection moved = null;
            EngineViewer.CPGraphView view = new EngineViewer.CPGraphView (CPEngineControl.CPEngineType.OpenGL, doc,
                new SysaNix.CPObjectFilter (SysaNix.ObjectTypeFilter.All, doc, true), null, null);
            using (Form form = new Form ())
            {
                form.Controls.Add (view);
                form.Show ();
                try
                {
                    view.ObjectMoved += objs => moved = objs;
                    view.SelectionManager.AddObject (obj, null);
                    view.CustomCursor.Operation = CursorOperation.MoveObject;
                    MouseEventArgs left = new MouseEventArgs (MouseButtons.Left, 1, 0, 0, 0);
                    view.ObjectManager.MouseDown (left, from);
                    view.ObjectManager.MouseMove (left, to);
                    view.SnapManager.SnapPoint = to;
                    view.ObjectManager.MouseUp (left, to);
                }
                finally
                {
                    view.RemoveIdleEvent ();
                }
            }
            return moved;
        }

        [Fact]
        public void DraggingSelectedObjectsWithTheMoveCursorMovesThem ()
        {
            TopoGraphSession.OpenNewModel ();
            CPGraphic.Document.CPGraphDoc drawing = TopoGraphSession.Load ().ProjectControl.CurrentDrawingDoc;
            CPGraphPolyline line = new CPGraphPolyline (drawing.LayerCollection.CurrentLayer, null, 0, 0, 100, 0);
            try
            {
                // Pressed on the line, dragged 10 right and 5 up.
                Drag (drawing, line, new CPPoint3D (50, 0, 0), new CPPoint3D (60, 5, 0));
            }
            finally
            {
                drawing.LayerCollection.CurrentLayer.ObjectCollection.Remove (line);
            }
            Assert.Equal (new[] { 10.0, 5, 110, 5 }, new[] { line.Line.StartPoint.X, line.Line.StartPoint.Y, line.Line.EndPoint.X, line.Line.EndPoint.Y });
        }

        [Fact]
        public void APointDraggedInACoordinateDocumentKeepsItsElevation ()
        {
            TopoGraphSession.OpenNewModel ();
            CPGraphic.Document.CPGraphDocTopographic topographic = new CPGraphic.Document.CPGraphDocTopographic (AppCfg.Instance.CurrentProjectDoc, "topographic", "", null);
            CPGraphPoint point = new CPGraphPoint (topographic.LayerCollection.CurrentLayer, null, new CPPoint3D (10, 20, 5), "P1");
            // The moved copy the document view writes back to the coordinate.
            CPPoint3D moved = Drag (topographic, point, new CPPoint3D (10, 20, 0), new CPPoint3D (15, 25, 0)).Single ().PtOrigin;
            Assert.Equal (new[] { 15.0, 25, 5 }, new[] { moved.X, moved.Y, moved.Z });
        }
    }
}
