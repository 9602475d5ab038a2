/*
 * Replaces the drape hull of a DTM with the outline of a picked shape. The locate filter runs in
 * two stages over the two fields: it first accepts only a shape element and stores it, then it
 * looks for a DTM element. While a shape is held, Dynamics highlights a copy of it. Once a DTM is
 * stored, Accept rebuilds the boundary, refreshes the selected topoGRAPH view and returns to the
 * default command. A failed locate stops dynamics and reissues the prompts through Start.
 */
namespace Bentley.topoGRAPH
{
    using Bentley.Civil.DTM;
    using Bentley.Geometry;
    using Bentley.Interop.MicroStationDGN;
    using Bentley.MicroStation.InteropServices;
    using Utilities = Bentley.MicroStation.InteropServices.Utilities;
    using Bentley.DTM.Element;
    using Bentley.topoGRAPH.Core;
    using Bentley.topoGRAPH.DTM;
    using System;

    public class ProcessDTMBoundaryCmd : ILocateCommandEvents
    {
        public ProcessDTMBoundaryCmd()
        {
            this._dtmElement = null;
            this._shapeElement = null;
        }

        public void Accept(Element Element, ref Point3d Point, View View)
        {
            // If Accept fires while only the shape has been picked, nothing happens and the
            // command keeps running.
            if (_dtmElement == null)
            {
                return;
            }
            ProcessBoundary();
            int viewID = TGApplicationBase.Instance.ViewManager.GetSelectedView();
            TGApplicationBase.Instance.ViewManager.RefreshView(viewID);
            Utilities.ComApp.CommandState.StopDynamics();
            Utilities.ComApp.CommandState.StartDefaultCommand();
        }

        public void Cleanup()
        {
            Utilities.ComApp.CommandState.StopDynamics();
            Utilities.ComApp.CommandState.StartDefaultCommand();
        }

        public void Dynamics(ref Point3d Point, View View, MsdDrawingMode DrawMode)
        {
            if (this._shapeElement != null)
            {
                ModelReference modelRef = Utilities.ComApp.ActiveModelReference;
                // The copy is not added to the model, so the highlight is only a temporary display
                // and leaves the stored shape unchanged.
                CopyContext copyCtx = new CopyContextClass();
                copyCtx.AddElementToModel = false;
                ShapeElement copiedSharpeElement = (ShapeElement)modelRef.CopyElement(this._shapeElement, copyCtx);
                copiedSharpeElement.Redraw(MsdDrawingMode.Hilite);
            }
        }

        public void LocateFailed()
        {
            Utilities.ComApp.CommandState.StopDynamics();
            Start();
        }

        public void LocateFilter(Element Element, ref Point3d Point, ref bool Accepted)
        {
            Accepted = true;
            // Stage one: while no shape is held, every element that is not a shape is rejected,
            // and the DTM prompt appears only after a shape is stored.
            if (this._shapeElement == null)
            {
                if (Element.Type != MsdElementType.msdElementTypeShape)
                {
                    Accepted = false;
                    return;
                }
                this._shapeElement = (ShapeElement) Element;
                if (this._shapeElement == null)
                {
                    Accepted = false;
                    return;
                }
                Utilities.ComApp.ShowPrompt(DTMStrings.Select_DTM_Element);
            }
            else
            {
                // Stage two: each later pick overwrites the stored DTM; an element that does not
                // convert leaves the field null and is rejected.
                this._dtmElement = Core.Utilities.DTMElementFromElement(Element);
                if (this._dtmElement == null)
                {
                    Accepted = false;
                }
            }
        }

        public void LocateReset()
        {
            Utilities.ComApp.CommandState.StopDynamics();
            Utilities.ComApp.CommandState.StartDefaultCommand();
        }

        public void Start()
        {
            Utilities.ComApp.CommandState.StartDynamics();
            Utilities.ComApp.CommandState.SetLocateCursor();
            Utilities.ComApp.ShowPrompt(DTMStrings.Select_boundary);
        }

        private void ProcessBoundary()
        {
            // Shape vertices are 1-based, so for a 4-vertex shape, indices 1..4 fill array slots
            // 0..3; each coordinate is scaled from master units to UORs.
            DPoint3d[] boundaryBoints = new DPoint3d[_shapeElement.VerticesCount];
            for (int i = 1; i <= _shapeElement.VerticesCount; i++)
            {
                DPoint3d boundaryPoint;
                boundaryPoint.x = _shapeElement.get_Vertex(i).X * Utilities.ComApp.ActiveModelReference.UORsPerMasterUnit;
                boundaryPoint.y = _shapeElement.get_Vertex(i).Y * Utilities.ComApp.ActiveModelReference.UORsPerMasterUnit;
                boundaryPoint.z = _shapeElement.get_Vertex(i).Z * Utilities.ComApp.ActiveModelReference.UORsPerMasterUnit;
                boundaryBoints[i - 1] = boundaryPoint;
            }
            Bentley.Civil.DTM.DTM dtm = _dtmElement.DTM;
            // Existing drape hull features are removed and the surface is retriangulated first, so
            // only this shape's outline remains as the DrapeHull. The second triangulation applies
            // it, and Commit writes the DTM back to its element.
            dtm.DeleteFeaturesByType(DTMFeatureType.DrapeHull);
            dtm.Triangulate();
            dtm.AddLinearFeature(boundaryBoints, DTMFeatureType.DrapeHull);
            dtm.Triangulate();
            _dtmElement.Commit();
        }

        private DTMElement _dtmElement;
        private ShapeElement _shapeElement;
    }
}
