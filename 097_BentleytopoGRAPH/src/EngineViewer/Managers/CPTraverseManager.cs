/*
 * Builds a traverse, an ordered chain of station names, from sight polylines the user clicks while
 * the view is in TraverseSequence mode. Each accepted sight goes into sights, extends stationList
 * at the end that shares a station, and gets a highlight polyline in lines. Clicking the last
 * sight again or pressing Space undoes one step. When the chain closes on its first station, or on
 * right-click, the user is asked to finish; finishing removes the highlights and raises
 * TraverseSequenceEnded with the station list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Bentley.topoGRAPH.CustomCursors;
using SysaNix;
using CPEngineControl;
using TortaTix.Surveying;
using CPGraphic.GraphObject;
using TortaTix.Point;
using CPGraphic.Style;

namespace Bentley.topoGRAPH.EngineViewer.Managers
{
    public class CPTraverseManager : CPGraphManager
    {
        /// <summary>
        /// Accepted sights in click order; the last one is what an undo removes.
        /// </summary>
        private List<CPSight> sights;

        /// <summary>
        /// Highlight polylines, one per sight at the same index.
        /// </summary>
        private List<CPGraphPolyline> lines;

        /// <summary>
        /// Upper-cased station names along the chain, one more than sights while a chain is open;
        /// for example, sights A-B and B-C give A, B, C.
        /// </summary>
        private List<string> stationList;

        /// <summary>
        /// Handlers receive stationList itself, both when a chain is finished and, then empty, when
        /// it is cleared.
        /// </summary>
        public event TraverseSequenceEndedEventHandler TraverseSequenceEnded;

        public bool Suspended { get; private set; }

        public CPTraverseManager(CPGraphView graphView)
            : base(graphView)
        {
            sights      = new List<CPSight>();
            stationList = new List<string>();
            lines       = new List<CPGraphPolyline>();
            Suspended   = false;
        }

        /// <summary>
        /// Clears all data on the object
        /// </summary>
        public void ClearAll()
        {
            sights.Clear();
            stationList.Clear();
            lines.Clear();
        }

        /// <summary>
        /// Suspends the Traverse operation
        /// </summary>
        public void Suspend()
        {
            Suspended = true;
        }

        /// <summary>
        /// Resume the Traverse operation
        /// </summary>
        public void Resume()
        {
            Suspended            = false;
            // Restoring the mouse operation matters because both button handlers ignore clicks in
            // any other mode.
            GraphView.MouseOp = MouseOperation.TraverseSequence;
        }

        protected override void LeftButtonUp(MouseEventArgs e,CPPoint3D point)
        {
            if (GraphView.MouseOp != MouseOperation.TraverseSequence)
                return;

            CPGraphObjCollection selectedObjects = GraphView.SelectionManager.SelectedObjects;

            if (selectedObjects.Count > 0)
            {
                foreach (CPGraphObject graphObject in selectedObjects)
                {
                    if (graphObject.GraphType == GraphType.Polyline)
                    {
                        CPGraphPolyline polyline = graphObject as CPGraphPolyline;

                        // Only polylines carrying a reference are treated as sights; the
                        // highlights made by CreateLine have a null reference, so clicking one is
                        // ignored.
                        if (polyline.Reference != null)
                        {
                            CPSight sight = polyline.Reference as CPSight;
                            // The first sight supplies both ends, Point1 first and then Point2.
                            if (sights.Count == 0)
                            {
                                stationList.Add(sight.Point1.Name.ToUpper());
                                stationList.Add(sight.Point2.Name.ToUpper());
                            }
                            else
                            {
                                // Picking the most recent sight again undoes it instead of adding
                                // it.
                                if (sights.Last() == sight)
                                {
                                    RemoveLastSight();
                                    GraphView.SelectionManager.UnselectAllObjects();
                                    return;
                                }
                                // A sight already used earlier in the chain is refused with a
                                // message.
                                foreach (CPSight existingSight in sights)
                                {
                                    if (existingSight == sight)
                                    {
                                        CPUserMessage.Show(ManagersStrings.String12, MessageType.Message);
                                        GraphView.SelectionManager.UnselectAllObjects();
                                        return;
                                    }
                                }
                                // Names are compared upper-cased, so letter case does not matter;
                                // a sight sharing the chain's last station appends its other end.
                                if (stationList.Last() == sight.Point1.Name.ToUpper())
                                {
                                    stationList.Add(sight.Point2.Name.ToUpper());
                                }
                                else if (stationList.Last() == sight.Point2.Name.ToUpper())
                                {
                                    stationList.Add(sight.Point1.Name.ToUpper());
                                }
                                else if (stationList[0] == sight.Point1.Name.ToUpper() && sights.Count == 1)
                                {
                                    // With a single sight the chain may still grow from its start:
                                    // after A-B, picking A-D reverses the list to B, A and then
                                    // adds D, giving B, A, D.
                                    stationList.Reverse();
                                    stationList.Add(sight.Point2.Name.ToUpper());
                                }
                                else if (stationList[0] == sight.Point2.Name.ToUpper() && sights.Count == 1)
                                {
                                    stationList.Reverse();
                                    stationList.Add(sight.Point1.Name.ToUpper());
                                }
                                else
                                {
                                    // A sight touching neither usable end would break the chain,
                                    // so it is refused.
                                    CPUserMessage.Show(ManagersStrings.String13, MessageType.Message);
                                    GraphView.SelectionManager.UnselectAllObjects();
                                    return;
                                }
                            }
                            // Records the sight, draws its highlight, clears the selection for the
                            // next click, redraws and shows the chain in the prompt.
                            sights.Add(sight);
                            CreateLine(sight);
                            GraphView.SelectionManager.UnselectAllObjects();
                            GraphView.CurrentEngine.Render();
                            GraphView.Prompt = BuildSequenceStr();
                            // The chain is closed when it ends on its starting station, e.g. A, B,
                            // C, A; declining to finish undoes that closing sight.
                            if (stationList[0] == stationList.Last())
                            {
                                if (CPUserMessage.ShowQuestion(BuildSequenceStr() + "\n" + ManagersStrings.String14, string.Empty) == DialogResult.Yes)
                                {
                                    EndOperation();
                                }
                                else
                                {
                                    RemoveLastSight();
                                }
                            }
                            // Only the first sight found among the selected objects is handled per
                            // click.
                            break;
                        }
                    }
                }
            }

            base.LeftButtonUp(e, point);
        }

        protected override void RightButtonUp( MouseEventArgs e, CPPoint3D point )
        {
            if ( GraphView.MouseOp != MouseOperation.TraverseSequence )
                return;

            // Right-click first offers to finish; if that is declined it offers to discard the
            // chain, and declining both leaves everything as it was.
            if ( CPUserMessage.ShowQuestion( BuildSequenceStr() +"\n"+ ManagersStrings.String14, "" ) == DialogResult.Yes )
                EndOperation();
            else if ( CPUserMessage.ShowQuestion( ManagersStrings.ClearCurrentSequence, "" ) == DialogResult.Yes )
            {
                ClearGraphicSequence();
                // ClearGraphicSequence keeps station names, so they are emptied here before
                // handlers receive the now-empty list.
                stationList.Clear();

                if ( TraverseSequenceEnded != null )
                    TraverseSequenceEnded(stationList);
            }

            base.RightButtonUp(e,point);
        }
        public void EndOperation()
        {
            // Highlights and sights go, but stationList is kept so that handlers receive the
            // finished chain.
            ClearGraphicSequence();
            if (TraverseSequenceEnded != null)
                TraverseSequenceEnded(stationList);

            GraphView.Cursor = GraphView.CustomCursor.GetCursor(CursorOperation.Selection, CursorColor.White);
        }

        public void ClearGraphicSequence()
        {
            GraphView.SelectionManager.UnselectAllObjects();

            // Sights and highlights only exist while stations do, so with no stations the removal
            // and the redraw are skipped.
            if (stationList.Count > 0)
            {
                sights.Clear();
                foreach (var polyline in lines)
                {
                    // Each highlight leaves the current layer and the engine, undoing how
                    // CreateLine placed it.
                    GraphDoc.LayerCollection.CurrentLayer.RemoveGraphObject(polyline);
                    GraphView.CurrentEngine.DeleteObject(polyline);
                }
                lines.Clear();
                GraphView.RefreshScreen(false);
            }
        }

        public override void KeyUp(KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                // Space undoes the last accepted sight, the same as clicking it again.
                case Keys.Space:
                    {
                        RemoveLastSight();
                        break;
                    }
            }
        }

        private void CreateLine(CPSight sight)
        {
            CPGraphPolyline polyline = new CPGraphPolyline(GraphDoc.LayerCollection.CurrentLayer,
                                                           GraphDoc.StyleCollection.GetCurrentStyle(StyleType.Line),
                                                           sight.Point1.Point,
                                                           sight.Point2.Point, true);
            // The first highlight is Magenta and later ones are DarkMagenta, so the start of the
            // chain stands out.
            if (lines.Count == 0)
            {
                polyline.LineColor = System.Drawing.Color.Magenta;
            }
            else
            {
                polyline.LineColor = System.Drawing.Color.DarkMagenta;
            }
            polyline.LineThickness = 6;
            // A null reference keeps LeftButtonUp from taking this highlight for a sight.
            polyline.Reference = null;
            GraphView.CurrentEngine.AddObject(polyline.PopulateDrawableCollection(null, false));
            lines.Add(polyline);
        }

        private void RemoveLastSight()
        {
            if (sights.Count > 0)
            {
                sights.RemoveAt(sights.Count - 1);
                // One station goes with each sight; when no sights remain, the leftover start
                // station is dropped too, so A, B becomes empty.
                stationList.RemoveAt(stationList.Count - 1);
                if (sights.Count == 0)
                {
                    stationList.Clear();
                }
                // The matching highlight is the last one in lines, because sights and lines grow
                // together.
                var polyline = lines[lines.Count - 1];
                GraphDoc.LayerCollection.CurrentLayer.RemoveGraphObject(polyline);
                GraphView.CurrentEngine.DeleteObject(polyline);
                lines.RemoveAt(lines.Count - 1);
                GraphView.CurrentEngine.Render();
                GraphView.Prompt = BuildSequenceStr();
            }
        }

        public string BuildSequenceStr()
        {
            if (stationList.Count == 0)
            {
                return ManagersStrings.String15;
            }

            string sequenceStr = "";
            foreach (var item in stationList)
            {
                // The first name follows the String16 prefix and a space, and the rest are joined
                // by slashes: A, B, C gives the prefix, then A/B/C, then a line break.
                if (sequenceStr.Length > 0)
                {
                    sequenceStr = sequenceStr + "/" + item;
                }
                else
                {
                    sequenceStr = sequenceStr + ManagersStrings.String16 + " " + item;
                }
            }

            sequenceStr = sequenceStr + "\r\n";
            return sequenceStr;
        }
    }
}
