/*
 * Tracks which graphic objects are selected in a view and keeps three things in step: each
 * object's Selected flag, the SelectedObjects collection, and the engine's blips. In
 * AddRemovePicked a plain click replaces the selection, shift toggles one object, and ctrl grows
 * or shrinks the ordered SelectedSequence. A plain or shift click that leaves exactly one object
 * selected seeds that sequence. The bulk operations select everything visible, unselect
 * everything, or delete flagged objects, and each one resets the sequence.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using SysaNix;
using CPEngineControl;
using CPGraphic.GraphObject;
using CPGraphic.Layer;

namespace Bentley.topoGRAPH.EngineViewer.Managers
{
    /// <summary>
    /// Class responsible for the selection of objects in graphic view
    /// </summary>
    public class CPSelectionManager : CPGraphManager
    {

        /// <summary>
        /// Graphic objects selected.
        /// </summary>
        public CPGraphObjCollection SelectedObjects { get; set; }

        /// <summary>
        /// Graphic objects selected in sequence if the field SelectedObjects must have all objects.
        /// </summary>
        public CPSelectedSequence SelectedSequence { get; private set; }

        /// <summary>
        /// Null when nothing is selected.
        /// </summary>
        public CPGraphObject FirstSelectedObject
        {
            get { return SelectedObjects.FirstOrDefault(); }
        }

        public CPGraphObject LastSelectedObject
        {
            get { return SelectedObjects.LastOrDefault(); }
        }

        public CPSelectionManager(CPGraphView graphview)
            : base(graphview)
        {
            SelectedObjects = new CPGraphObjCollection(null);

            // Starts empty; it is seeded when a plain or shift click leaves one object selected.
            SelectedSequence = new CPSelectedSequence();
        }

        /// <summary>
        /// Select objects picked by the user.
        /// </summary>
        /// <param name="pickedObjects"></param>
        /// <param name="blockMode"></param>
        /// <param name="shiftPressed"></param>
        /// <param name="ctrlPressed"></param>
        /// <param name="filter"></param>
        /// <returns>The selected object if the user has only one selected</returns>
        public CPGraphObject AddRemovePicked(CPSelectedObjectCollection pickedObjects, bool blockMode, bool shiftPressed, bool ctrlPressed, CPObjectFilter filter)
        {
            // With no modifier the click replaces the selection, so even a click on empty space
            // clears the selection before the empty-pick return below.
            if (!shiftPressed && !ctrlPressed)
            {
                UnselectAllObjects();
            }

            if (pickedObjects.Count == 0)
                return null;

            // Shift wins when both modifiers are held, so the pick is handled as a toggle rather
            // than a sequence step.
            if (shiftPressed)
                ctrlPressed = false;

            if (ctrlPressed)
            {
                //Esse bloco é para se usando a tecla "control" é para garantir que vai ser selecionado apenas 1 objeto de cada vez
                if (SelectedObjects.Count != 0 && SelectedObjects.Count != SelectedSequence.Count)
                {
                    // Ctrl picks only work while every selected object is also in the sequence;
                    // for example, two shift-selected objects give counts 2 and 0, so the pick is
                    // ignored and nothing changes.
                    return null;
                }
                // The sequence chooses the affected object, and that object's Selected flag
                // decides the direction: a selected object is dropped along with its blips,
                // otherwise it is added with filtered blips.
                var addedRemovedObject = SelectedSequence.AddOrRemoveLast(pickedObjects);

                if (addedRemovedObject != null)
                {
                    if (addedRemovedObject.Selected)
                    {
                        SelectedObjects.Remove(addedRemovedObject);
                        addedRemovedObject.Selected = false;
                        RemoveBlips(addedRemovedObject);
                    }
                    else
                    {
                        SelectedObjects.Add(addedRemovedObject);
                        addedRemovedObject.Selected = true;
                        AddBlips(addedRemovedObject, filter);
                    }
                }

                return addedRemovedObject;
            }

            // Plain and shift clicks both discard the ordered sequence; it is rebuilt below only
            // if exactly one object remains selected.
            SelectedSequence.Clear();

            CPGraphObject graphObject = null;

            // Points get priority: the first point in pick order is chosen even when other objects
            // were picked before it.
            foreach (CPSelectedObject selectedObject in pickedObjects)
            {
                if (((CPGraphObject)selectedObject.GraphicObject).GraphType == GraphType.Point)
                {
                    graphObject = selectedObject.GraphicObject as CPGraphObject;
                    break;
                }
            }

            if (graphObject == null)
            {
                // Without a point the first non-label is used, so a pick made only of labels
                // returns null below.
                foreach (CPSelectedObject selectedObject in pickedObjects)
                {
                    if (((CPGraphObject)selectedObject.GraphicObject).GraphType != GraphType.Label)
                    {
                        graphObject = selectedObject.GraphicObject as CPGraphObject;
                        break;
                    }
                }
            }

            if (graphObject == null)
                return null;

            // In block mode a picked member is swapped for its Block, so the whole block toggles;
            // an object without a block toggles itself.
            if (blockMode && graphObject is CPExtendedGraphObject)
            {
                if (((CPExtendedGraphObject)graphObject).Block != null)
                {
                    //getting the block graphic object to select instead of the picked item;
                    graphObject = ((CPExtendedGraphObject)graphObject).Block;
                }
            }

            // After a plain click the old selection was just cleared, so this adds the object;
            // with shift it may instead remove it.
            if (graphObject.Selected)
            {
                graphObject.Selected = false;
                SelectedObjects.Remove(graphObject);
                RemoveBlips(graphObject);
            }
            else
            {
                graphObject.Selected = true;
                SelectedObjects.Add(graphObject);
                AddBlips(graphObject, filter);
            }

            // if the user has only one selected object BUT if it is a valid type, creates a sequence
            if (SelectedObjects.Count == 1 && SelectedSequence.CanAddType(SelectedObjects[0]))
            {
                // For example, shift-clicking away one of two selected objects leaves one, and
                // that object starts a fresh sequence.
                SelectedSequence.Add(SelectedObjects[0]);
            }

            return graphObject;

        }

        /// <summary>
        /// Adds an object to the SelectedObjects collection.
        /// Used in EndSnapOperation of CPGraphView to add the new added object.
        /// </summary>
        /// <param name="graphicObject"></param>
        /// <param name="filter"></param>
        public void AddObject(CPGraphObject graphicObject, CPObjectFilter filter)
        {
            // This leaves SelectedSequence alone, so the selection grows past the sequence and
            // later ctrl picks return null until the selection is cleared.
            graphicObject.Selected = true;
            SelectedObjects.Add(graphicObject);
            AddBlips(graphicObject, filter);
        }

        /// <summary>
        /// Clears the current selection first, then flags and collects every object on each visible
        /// layer; the sequence stays empty, so ctrl picks are refused afterwards whenever anything
        /// got selected.
        /// </summary>
        public void SelectAllObjects()
        {
            foreach (CPGraphObject graphObject in SelectedObjects)
            {
                graphObject.Selected = false;
            }
            SelectedObjects.Clear();
            SelectedSequence.Clear();
            GraphView.CurrentEngine.ClearBlips();
            foreach (CPLayer layer in GraphView.GraphDoc.LayerCollection.Layers)
            {
                if (layer.Visible)
                {
                    foreach (CPGraphObject graphObject in layer.ObjectCollection)
                    {
                        graphObject.Selected = true;
                        List<CPBlip> blips = graphObject.GetBlips(null);
                        GraphView.CurrentEngine.AddBlip(blips);
                        SelectedObjects.Add(graphObject);
                    }
                }
            }
        }

        public void UnselectAllObjects()
        {
            // Flags are reset before the collection is cleared, because after Clear this loop
            // would reach nothing.
            foreach (CPGraphObject graphObject in SelectedObjects)
            {
                graphObject.Selected = false;
            }
            GraphView.CurrentEngine.ClearBlips();
            SelectedObjects.Clear();
            SelectedSequence.Clear();
        }

        /// <summary>
        /// Deletes by Selected flag rather than by SelectedObjects, and only on visible layers
        /// owned by the engine filter; the selection and the sequence are emptied afterwards either
        /// way.
        /// </summary>
        public void DeleteSelected()
        {
            // Targets are gathered first so that no layer collection is changed while it is being
            // enumerated.
            Collection<CPObject> objectsToDelete = new Collection<CPObject>();

            foreach( CPLayer layer in GraphView.GraphDoc.LayerCollection.Layers )
                if ( layer.Visible && layer.OwnerGuid == GraphView.EngineFilter.OwnerGuid )
                    foreach( CPGraphObject graphObject in layer.ObjectCollection )
                        if ( graphObject.Selected )
                            objectsToDelete.Add( graphObject );

            foreach( CPGraphObject graphObject in objectsToDelete )
            {
                CPLayer layer = graphObject.Layer;
                if (layer != null)
                {
                    // For a block each member is deleted from the engine, while only the block
                    // itself is removed from its layer.
                    if (graphObject is CPGraphBlock)
                    {
                        foreach (CPGraphObject blockObj in (graphObject as CPGraphBlock).ObjCollection)
                        {
                            GraphView.CurrentEngine.DeleteObject(blockObj);
                        }
                    }
                    else
                    {
                        GraphView.CurrentEngine.DeleteObject(graphObject);
                    }
                    layer.RemoveGraphObject(graphObject);
                }
            }

            GraphView.CurrentEngine.ClearBlips();
            SelectedObjects.Clear();
            SelectedSequence.Clear();
        }

        private void AddBlips(CPGraphObject graphicObject, CPObjectFilter filter)
        {
            List<CPBlip> blips = graphicObject.GetBlips(filter);

            GraphView.CurrentEngine.AddBlip(blips);
        }

        private void RemoveBlips(CPGraphObject graphicObject)
        {
            GraphView.CurrentEngine.RemoveBlips(graphicObject);
        }

    }
}
