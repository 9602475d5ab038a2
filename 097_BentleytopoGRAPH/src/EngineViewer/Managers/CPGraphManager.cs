using System.Drawing;
using System.Windows.Forms;
using TortaTix.Point;
using CPGraphic.Document;
using CPGraphic.GraphObject;

namespace Bentley.topoGRAPH.EngineViewer.Managers
{
    /// <summary>
    /// Base of the viewer's managers (menu, selection, snap, objects, traverse, studies): the view sends each one its
    /// mouse and key input, with the cursor in world coordinates. A mouse-button release goes on to LeftButtonUp or
    /// RightButtonUp.
    /// </summary>
    public class CPGraphManager
    {
        public event ContextMenuRequestedEventHandler ContextMenuRequested;

        public CPGraphManager(CPGraphView graphView)
        {
            this.GraphView = graphView;
            this.SelectedObjects = new CPGraphObjCollection();
            this.OriginalSelecteds = new CPGraphObjCollection();
        }

        public CPGraphView GraphView { get; private set; }

        /// <summary>The document the view shows.</summary>
        public CPGraphDoc GraphDoc
        {
            get { return GraphView.GraphDoc; }
        }

        /// <summary>The objects this manager works on (copies while they are dragged).</summary>
        public CPGraphObjCollection SelectedObjects { get; set; }

        /// <summary>The selected objects themselves, kept while SelectedObjects holds their copies.</summary>
        public CPGraphObjCollection OriginalSelecteds { get; set; }

        protected void OnContextMenuRequested(object sender, Point position)
        {
            if (ContextMenuRequested != null)
                ContextMenuRequested(sender, position);
        }

        /// <summary>
        /// Adds the object's outline to the engine's preview (rubber-band) list, as a polyline through its points,
        /// closed when the object is. showSelected: the outline follows the object as selected (drawn whole), else
        /// it stands for a marker and only its points are drawn.
        /// </summary>
        protected void UpdateTemporaryList(CPGraphObject graphObject, bool showSelected)
        {
            if (graphObject == null || GraphView.CurrentEngine == null)
                return;
            var points = graphObject.GetPoints();
            GraphView.CurrentEngine.AddTemporaryList(graphObject.PtOrigin, showSelected, true);
            if (points == null || points.Count == 0)
            {
                if (graphObject.PtOrigin != null)
                    GraphView.CurrentEngine.AddPointTemporaryList(graphObject.PtOrigin);
                return;
            }
            foreach (CPPoint3D point in points)
                GraphView.CurrentEngine.AddPointTemporaryList(point);
            if (showSelected && points.Count > 2 && graphObject.IsClosed())
                GraphView.CurrentEngine.AddPointTemporaryList(points[0]);
        }

        public virtual void MouseMove(MouseEventArgs e, CPPoint3D point)
        {
        }

        public virtual void MouseDown(MouseEventArgs e, CPPoint3D point)
        {
        }

        public virtual void MouseClick(MouseEventArgs e, CPPoint3D point)
        {
        }

        public virtual void MouseUp(MouseEventArgs e, CPPoint3D point)
        {
            if (e.Button == MouseButtons.Left)
                LeftButtonUp(e, point);
            else if (e.Button == MouseButtons.Right)
                RightButtonUp(e, point);
        }

        public virtual void MouseWheel(MouseEventArgs e)
        {
        }

        public virtual void KeyDown(KeyEventArgs e)
        {
        }

        public virtual void KeyUp(KeyEventArgs e)
        {
        }

        protected virtual void LeftButtonUp(MouseEventArgs e, CPPoint3D point)
        {
        }

        protected virtual void RightButtonUp(MouseEventArgs e, CPPoint3D point)
        {
        }
    }
}
