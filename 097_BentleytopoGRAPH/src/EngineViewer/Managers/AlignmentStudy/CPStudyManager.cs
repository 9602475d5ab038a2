using System;
using SysaNix;
using TortaTix.Point;
using CPGraphic;
using CPGraphic.GraphObject;
using CPGraphic.GraphObject.CurveV;
using CPGraphic.Layer;
using CPGraphic.Style;

namespace Bentley.topoGRAPH.EngineViewer.Managers.AlignmentStudy
{
    /// <summary>
    /// Keeps the stored alignment elements in order of entry; the last one is the end of the
    /// alignment used for radius and end point.
    /// </summary>
    public class CPStudyManager : CPGraphManager
    {
        /// <summary>
        /// La fase actual del estudio, por si tiene sentido marcarlo.
        /// </summary>
        protected PhaseInStudy studyPhase;

        /// <summary>
        /// El punto del alineamiento en curso de manera provisional.
        /// </summary>
        protected CPPoint3D pointOfBegining;

        
        /// <summary>
        /// El punto final que hemos guardado hasta el momento.
        /// </summary>
        protected CPPoint3D lastPoint;


/// <summary>
/// Un punto que nos puede servir en algun momento de comparacion
/// </summary>
protected CPPoint3D startPoint;

/// <summary>
/// Indica si hemos guardado el estado del cursor mientras jugamos con el
/// </summary>
protected bool showCursorStateBacked;

protected bool showCursorState;

        /// <summary>
        /// Nos queremos acordar el ultimo style utilitzado.
        /// </summary>
        protected CPLayer currentLayer;
        protected CPStyle currentStyle;

        /// <summary>
        /// El objeto que estamos definiendo
        /// </summary>
        protected CPExtendedGraphObject currentObject;
        
        /// <summary>
        /// Para saber si estamos haciendo algo
        /// </summary>
        public bool Started { get { return studyPhase != PhaseInStudy.None; } }

        /// <summary>
        /// Para saber si el estudio esta suspendido
        /// </summary>
        public bool Suspended { get; private set; }

        /// <summary>
        /// Almacenamos los objetos que vamos introduciendo en la coleccion.
        /// </summary>
        protected CPGraphObjCollection graphObjCollection = new CPGraphObjCollection(null);

    
        protected CPStudyManager(CPGraphView graphView) : base(graphView)
        {
            Suspended = false;
        }

        /// <summary>
        /// Returns null when nothing has been stored yet; otherwise the most recently added
        /// element.
        /// </summary>
        protected CPGraphObject GetLastObj()
        {
            if( this.graphObjCollection.Count == 0)
            {
                return null;
            }
            else
            {
                return this.graphObjCollection[ this.graphObjCollection.Count-1];
            }
        }

        /// <summary>
        /// A straight, any other type, or an empty alignment reports infinite radius, so a value of
        /// PositiveInfinity means no curvature at the end.
        /// </summary>
        protected double GetLastRadio()
        {
            if (this.graphObjCollection.Count == 0)
            {
                return Double.PositiveInfinity;
            }
            else
            {
                CPGraphObject goA = this.graphObjCollection[this.graphObjCollection.Count - 1];
                if(goA.GraphType == GraphType.Arc)
                {
                    return ((CPGraphArc)goA).Radius;
                }
                else if (goA.GraphType == GraphType.Clothoid)
                {
                    return ((CPGraphClothoid)goA).Radius;
                }
                else
                {
                    return Double.PositiveInfinity;
                }

            }
        }

        /// <summary>
        /// Recogemos el punto final del ultimo objeto del alineamiento.
        /// </summary>
        protected CPPoint3D GetLastObjectEndPoint(bool current)
        {
            CPGraphObject goA = null;
            if (current)
            {
                goA = this.currentObject;
            }
            else
            {
                if (graphObjCollection.Count > 0)
                {
                    goA = this.graphObjCollection[this.graphObjCollection.Count - 1];
                }

            }

            // The cast to object makes this a reference comparison, so a null check cannot go
            // through an overloaded equality operator on the graphic types.
            if (goA != null)
            {
                if (goA.GraphType == GraphType.Polyline)
                {
                    return (((CPGraphPolyline)goA).Line.EndPoint);
                }
                else if (goA.GraphType == GraphType.Arc)
                {
                    return (((CPGraphArc)goA).Arc.EndPoint);
                }
                else if (goA.GraphType == GraphType.Clothoid)
                {
                    return (((CPGraphClothoid)goA).Clothoid.EndPoint);
                }
                else if (goA.GraphType == GraphType.CurveVTangent)
                {
                    return (((CPGraphCurveVGradient)goA).Curve.EndPoint);
                }
                else if (goA.GraphType == GraphType.CurveVCircular)
                {
                    return (((CPGraphCurveVCircular)goA).Curve.EndPoint);
                }
                else if (goA.GraphType == GraphType.CurveVParabole)
                {
                    return (((CPGraphCurveVParabola)goA).Curve.EndPoint);
                }
                else
                {
                    return(null);
                }
            }
            return null;
        }

        protected void CreateShowTemporaryList(CPExtendedGraphObject current)
        {
            // Only the first preview call saves the engine's cursor flag and hides the cursor;
            // later calls must not overwrite the saved value with the already-hidden state.
            if (!this.showCursorStateBacked)
            {
                this.showCursorState = this.GraphView.CurrentEngine.ShowCursor;
                this.showCursorStateBacked = true;
                this.GraphView.CurrentEngine.ShowCursor = false;
            }

            // The preview is rebuilt from scratch on every call, so the stored elements are
            // redrawn before the current one and nothing from a previous cursor position remains.
            this.GraphView.CurrentEngine.ClearTemporaryList();

            // Los guardados
            foreach (CPGraphObject gO in graphObjCollection)
            {
                UpdateTemporaryList((CPExtendedGraphObject)gO, true);
            }

            // Y el temporal
            if (!Suspended)
            {
                UpdateTemporaryList(current,true);
                this.currentObject = current;
            }
        }

        /// <summary>
        /// Obtenemos la posicion en la que debemos poner el cursor con el SnapManager,
        /// </summary>
        protected void GetSnapPoint(ref CPPoint3D pto)
        {
            // pto is left unchanged when there is no snap point or snapping is off, so the
            // caller's own cursor point stays in use.
            if (GraphView.SnapManager.SnapPoint != null && this.GraphView.SnapManager.SnapType != SnapType.None)
            {
                // An invalid snap point sets pto to null instead of keeping the cursor point, so
                // the caller must check for null after the call.
                if(!GraphView.SnapManager.SnapPoint.IsValid())
                {
                   pto = null;
                    return;
                }
                pto = new CPPoint3D(this.GraphView.SnapManager.SnapPoint);
            }
        }


        /// <summary>
        /// Suspending only sets the flag; the stored elements and phase are kept, so Resume
        /// continues where work stopped.
        /// </summary>
        public virtual void Suspend()
        {
            this.Suspended = true;
        }

        public virtual void Resume()
        {
            this.Suspended = false;
        }


    }
}
