/*
 * Interactive locate command that joins two picked arcs with transition clothoids and lets the
 * user keep one result. Its state lives in baseArcElement and createdClothoidsID and moves through
 * three stages inside LocateFilter. With no base arc, the first arc or ellipse picked becomes the
 * base; with a base and no spirals, the second pick runs CreateClothoids, which draws every
 * candidate spiral and stores its element ID. Once IDs exist, picking one of them keeps it (or its
 * pair in Reverse mode), deletes the others and ends through Cleanup. Dynamics highlights what the
 * current stage would accept, while LocateFailed and LocateReset step back or abandon.
 */
using Bentley.Interop.MicroStationDGN;
using Bentley.MicroStation;
using Bentley.MicroStation.InteropServices;
using TortaTix;
using TortaTix.BasicObjects;
using System;
using System.Collections.Generic;

namespace Bentley.topoGRAPH.COGO
{
    public class TGCurveContinuityCmd : TGCurveCmd, ILocateCommandEvents
    {
        /// <summary>
        /// First arc picked; null means the command is still waiting for the first pick.
        /// </summary>
        private Element baseArcElement;
        private double UORConvert { get { return Utilities.ComApp.ActiveModelReference.UORsPerMasterUnit; } }
        /// <summary>
        /// IDs of the spirals drawn for the current arc pair; a non-empty list means the user is
        /// choosing which spiral to keep. In Reverse mode the entries are read as pairs, indices
        /// 0–1 and 2–3.
        /// </summary>
        private List<ulong> createdClothoidsID;

        /// <summary>
        /// Reverse selects ReverseClothoids and pairwise selection; every other value uses
        /// ContinuityClothoids and single selection.
        /// </summary>
        public ContinuityType Type{ get; internal set; }

        public TGCurveContinuityCmd(AddIn addIn, CPGraphic.Document.CPGraphDoc currentGraphDoc, ContinuityType type) : base(addIn, currentGraphDoc)
        {
            this.Type = type;
            this.baseArcElement = null;
            this.createdClothoidsID = new List<ulong>();
        }

        #region ILocateCommandEvents Members

        /// <summary>
        /// Left empty because picks are handled inside LocateFilter.
        /// </summary>
        public void Accept(Element Element, ref Point3d Point, View View)
        {

        }

        /// <summary>
        /// Ends the command: dynamics stop, both state fields are reset and the default command
        /// takes over. The spirals still in the model are not deleted here.
        /// </summary>
        public void Cleanup()
        {
            m_App.CommandState.StopDynamics();
            baseArcElement = null;
            createdClothoidsID.Clear();
            Utilities.ComApp.CommandState.StartDefaultCommand();
        }

        public void Dynamics(ref Point3d Point, View View, MsdDrawingMode DrawMode)
        {
            var commandState = m_App.CommandState;
            Point3d locatePoint = Point;
            // The element under the cursor decides what gets highlighted on this dynamics pass.
            Element elem = commandState.LocateElement(ref locatePoint, View, true);
            if (elem != null)
            {
                // The base arc is skipped so that its highlight is not toggled while the cursor
                // rests on it.
                if (baseArcElement != null && (baseArcElement.ID == elem.ID))
                    return;

                // On an erase pass the element is redrawn unhighlighted, which clears the
                // highlight from the previous pass.
                if (DrawMode == MsdDrawingMode.TemporaryErase)
                    HighlightElements(elem, false, MsdDrawingMode.TemporaryDraw);
                else
                    HighlightElements(elem, true);
                
                View.Redraw();
            }
        }

        public void LocateFailed()
        {
            // A missed second pick drops the base arc, returning to the first stage; after spirals
            // exist, a miss changes nothing.
            if (baseArcElement != null && createdClothoidsID.Count == 0)
            {
                baseArcElement = null;
                m_App.ShowPrompt(COGOStrings.CmdSelectOneArc);
            }
        }

        public void LocateFilter(Element element, ref Point3d Point, ref bool Accepted)
        {
            // Accepted stays false except for the first arc and for a spiral chosen in the
            // selection stage.
            Accepted = false;
            if (createdClothoidsID.Count > 0)
                SelectClothoids(element, ref Accepted);
            else if (baseArcElement == null)
            {
                if (element.IsArcElement() || element.IsEllipseElement())
                {
                    baseArcElement = element;
                    m_App.ShowPrompt(COGOStrings.CmdSelectAnotherArc);
                    Accepted = true;
                }
            }
            else
            {
                CPArc baseArc = null;
                CPArc targetArc = null;
                if (baseArcElement.IsArcElement())
                {
                    // Create CPArc from start, end and center points, because StartAngle give us upper bound.
                    var eArc = baseArcElement.AsArcElement();
                    var s = eArc.StartPoint.ToCPPoint3D();
                    var c = eArc.CenterPoint.ToCPPoint3D();
                    var e = eArc.EndPoint.ToCPPoint3D();
                    // The arc is built from the element's center, start and end points.
                    baseArc = new CPArc(c, s, e);
                }
                else if (baseArcElement.IsEllipseElement())
                {
                    var eArc = baseArcElement.AsEllipseElement();
                    // An ellipse is treated as a full circle about its center with its primary
                    // radius.
                    baseArc = new CPArc(eArc.CenterPoint.ToCPPoint3D(), eArc.PrimaryRadius);
                }

                if (element.IsArcElement())
                {
                    // Create CPArc from start, end and center points, because StartAngle give us upper bound.
                    var eArc = element.AsArcElement();
                    var s = eArc.StartPoint.ToCPPoint3D();
                    var c = eArc.CenterPoint.ToCPPoint3D();
                    var e = eArc.EndPoint.ToCPPoint3D();
                    targetArc = new CPArc(c, s, e);
                }
                else if (element.IsEllipseElement())
                {
                    var eArc = element.AsEllipseElement();
                    targetArc = new CPArc(eArc.CenterPoint.ToCPPoint3D(), eArc.PrimaryRadius);
                }

                if (baseArc != null && targetArc != null)
                {
                    if (CreateClothoids(baseArc, targetArc))
                    {
                        // The second arc is not accepted, so locating continues and the next pick
                        // falls into the spiral-selection branch.
                        Accepted = false;
                        baseArcElement.IsHighlighted = false;
                        element.IsHighlighted = false;
                        m_App.ShowPrompt(COGOStrings.SelectDesiredSpirals);
                    }
                    else
                    {
                        m_App.ShowPrompt(COGOStrings.ErrorDrawing);
                        // On failure the spiral list is still empty, so LocateReset deletes
                        // nothing and only restarts the default command.
                        this.LocateReset();
                    }
                }
                else
                {
                    m_App.ShowPrompt(COGOStrings.ErrorDrawing);
                    this.LocateReset();
                }
            }
        }

        public void LocateReset()
        {
            // Abandons the command: every spiral drawn so far is deleted from the model.
            if (createdClothoidsID.Count > 0)
            {
                foreach (var id in createdClothoidsID)
                {
                    CurrentModel.Elements.Delete(id);
                }
            }
            Utilities.ComApp.CommandState.StartDefaultCommand();
        }

        public void Start()
        {
            m_App.CommandState.StartDynamics();
            m_App.ShowPrompt(COGOStrings.CmdSelectOneArc);
        }
        /// <summary>
        /// Computes candidate spirals between the two arcs and draws each one, recording its
        /// element ID in order. Returns false when the geometry yields no spiral.
        /// </summary>
        protected bool CreateClothoids(CPArc arcSource, CPArc arcTarget)
        {
            Dictionary<Guid, int> allArcClothoidsID = new Dictionary<Guid, int>();
            List<CPClothoid> createdClothoids = null;
            if (Type != ContinuityType.Reverse) createdClothoids = arcSource.ContinuityClothoids(arcTarget);
            else createdClothoids = arcSource.ReverseClothoids(arcTarget);
            if (createdClothoids != null && createdClothoids.Count > 0)
            {

                int elemID;
                foreach (CPClothoid clot in createdClothoids)
                {
                    elemID = CreateSpiralElement(clot);
                    createdClothoidsID.Add((ulong)elemID);
                }
                // When called from LocateFilter the list is empty on entry, so it holds only this
                // call's spirals.
                return createdClothoidsID.Count > 0;
            }
            return false;
        }

        /// <summary>
        /// Keeps the picked spiral and deletes the others. A pick that is not one of the drawn
        /// spirals returns with Accepted false and leaves the state unchanged.
        /// </summary>
        protected void SelectClothoids(Element element, ref bool Accepted)
        {

            Accepted = false;

            ulong elemID = (ulong)element.ID;
            if (Type != ContinuityType.Reverse)
            {
                // Removing the picked ID from the list is what spares it, because the loop below
                // deletes whatever remains.
                int index = createdClothoidsID.IndexOf(elemID);
                if (index > -1)
                    createdClothoidsID.RemoveAt(index);
                else return;
            }
            else
            {
                int index = createdClothoidsID.IndexOf(elemID);
                if(index < 0) return;
                // Pairs are kept together. With IDs [a, b, c, d], picking c (index 2) removes c
                // and d from the list, so a and b are deleted.
                if (index < 2)
                    createdClothoidsID.RemoveRange(0, 2);
                else
                    createdClothoidsID.RemoveRange(2, 2);
            }
            foreach (var id in createdClothoidsID)
            {
                CurrentModel.Elements.Delete(id);
            }
            createdClothoidsID.Clear();
            Accepted = true;
            Cleanup();
        }

        /// <summary>
        /// Highlights whatever the current stage would accept: drawn spirals while a choice is
        /// pending, otherwise arcs and ellipses.
        /// </summary>
        void HighlightElements(Element source, bool highlight, MsdDrawingMode drawMode = MsdDrawingMode.TemporaryDraw)
        {

            if (createdClothoidsID.Count > 0)
            {
                // The spirals are located as B-spline curves, so other element types are ignored
                // in this stage.
                if (!source.IsBsplineCurveElement()) return;

                int index = -1;

                index = createdClothoidsID.IndexOf((ulong)source.ID);

                if (index > -1)
                {
                    if (Type == ContinuityType.Reverse)
                    {
                        Element e = null, d = null;
                        // In Reverse mode, hovering either member of a pair highlights both
                        // members, matching what SelectClothoids keeps.
                        if (index < 2)
                        {
                            long tmp = (long)createdClothoidsID[0];
                            e = m_App.ActiveModelReference.GetElementByID(ref tmp);
                            tmp = (long)createdClothoidsID[1];
                            d = m_App.ActiveModelReference.GetElementByID(ref tmp);
                        }
                        else
                        {
                            long tmp = (long)createdClothoidsID[2];
                            e = m_App.ActiveModelReference.GetElementByID(ref tmp);
                            tmp = (long)createdClothoidsID[3];
                            d = m_App.ActiveModelReference.GetElementByID(ref tmp);
                        }

                        if (e != null && d != null)
                        {
                            e.IsHighlighted = highlight;
                            d.IsHighlighted = highlight;
                            e.Redraw(drawMode);
                            d.Redraw(drawMode);
                        }
                    }
                    else
                    {
                        source.IsHighlighted = highlight;
                        source.Redraw(drawMode);
                    }
                }
            }
            else if (source.IsArcElement() || source.IsEllipseElement())
            {
                source.IsHighlighted = highlight;
                source.Redraw(drawMode);
            }
        }
        #endregion
    }

}
