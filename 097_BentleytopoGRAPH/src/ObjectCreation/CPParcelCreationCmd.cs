/*
 * Runs an interactive MicroStation primitive command that turns a closed chain of lines and arcs
 * into a parcel cell. StartPrimitiveCommand hands a new instance to CommandState, after which
 * MicroStation calls Start, DataPoint and Reset on it. Each data point either extends
 * ParcelSequence with a located element that joins the chain's ends, or, when no chainable element
 * is located and the chain is empty, takes the sub-elements of a flood boundary around the point.
 * Once the chain's first start point meets its last end point, CallReset leads through Reset to
 * CreateParcel. CreateParcel shows the parcel dialog and, on OK, writes the cell, its construction
 * data and the per-element parcel links.
 */
using Bentley.ECObjects.Instance;
using Bentley.Interop.MicroStationDGN;
using Bentley.MicroStation;
using Bentley.MicroStation.InteropServices;
using Bentley.topoGRAPH.Core;
using Bentley.topoGRAPH.Dialogs.LandLot;
using Bentley.topoGRAPH.GeoReferencing;
using SysaNix;
using CPControls;
using TortaTix;
using CPGraphic.Document;
using CPGraphic.GraphObject;
using CPGraphic.Style;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Application = Bentley.Interop.MicroStationDGN.Application;
using View = Bentley.Interop.MicroStationDGN.View;

namespace Bentley.topoGRAPH.ObjectCreation
{
    /// <summary>
    /// An instance lives for one run of the command, and ParcelSequence and CurrentDrawingDoc carry
    /// the state between MicroStation's callbacks.
    /// </summary>
    public class CPParcelCreationCmd : IPrimitiveCommandEvents
    {
        #region Public fields

        //Reference to the MDE AddIn
        protected AddIn m_AddIn;

        //Bentley.Interop.MicroStationDGN.Application reference
        protected Application m_App;
        #endregion

        #region Private Fields

        /// <summary>
        /// Primitive method
        /// </summary>
        /// <param name="pAddIn"></param>
        internal static void StartPrimitiveCommand(AddIn pAddIn, CPGraphDoc currentGraphDoc)
        {
            //Create a new instance of CPParcelCreationCmd class
            CPParcelCreationCmd objCmd = new CPParcelCreationCmd(pAddIn, currentGraphDoc);

            //Get the current application instance from MicroStation
            Application app = Bentley.MicroStation.InteropServices.Utilities.ComApp;

            //Get the command manager
            CommandState mgr = app.CommandState;

            //Say to MicroStation that a private command has been started
            mgr.StartPrimitive(objCmd, false);
        }

        private Application comApp = Bentley.MicroStation.InteropServices.Utilities.ComApp;
        /// <summary>
        /// Ordered chain of boundary elements. Elements added through AddParcelSequence meet end to
        /// start within 1e-5, some of them reversed on the way. Flood-boundary sub-elements are
        /// added in the boundary's own order without that check. The chain counts as closed when
        /// its first start and last end lie within 5e-4.
        /// </summary>
        private List<Element> ParcelSequence = new List<Element>();
        /// <summary>
        /// May be null, in which case every click in DataPoint shows an error and nothing is built.
        /// </summary>
        private CPGraphDoc CurrentDrawingDoc;
        #endregion

        #region Public Methods

        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="pAddIn"></param>
        public CPParcelCreationCmd(AddIn pAddIn, CPGraphDoc currentGraphDoc)
        {
            //Get the reference to MicroStation
            m_App = Bentley.MicroStation.InteropServices.Utilities.ComApp;

            //Stores the reference the MDE AddIn: gives access to Private Command
            m_AddIn = pAddIn;

            CurrentDrawingDoc = currentGraphDoc;
        }

        /// <summary>
        /// This event happens whenever the command is started
        /// </summary>
        public void Start()
        {
            //Change the cursor on the screen
            comApp.CommandState.SetLocateCursor();

            //Activate the AccuSnap feature
            comApp.CommandState.EnableAccuSnap();

            // The prompt asks for elements or an area, the two kinds of input DataPoint accepts.
            comApp.MessageCenter.StatusPrompt = TGObjectCreationStrings.SelectElementsOrArea;
        }

        /// <summary>
        /// This event happens before the command is terminated
        /// </summary>
        public void Cleanup()
        {
            //Deactivate the current Dynamic flow
            comApp.CommandState.StopDynamics();
        }

        /// <summary>
        /// This event is called when a dynamic event occurs
        /// </summary>
        /// <param name="pPoint"></param>
        /// <param name="iView"></param>
        /// <param name="drawMode"></param>
        public void Dynamics(ref Point3d pPoint, View iView, MsdDrawingMode drawMode)
        {
            //Not used but must be present
        }

        /// <summary>
        /// This event happens when you click a mouse button
        /// </summary>
        /// <param name="Point"></param>
        /// <param name="View"></param>
        public void DataPoint(ref Point3d Point, View View)
        {
            // Checked first because both input modes and CreateParcel need the drawing document.
            if (CurrentDrawingDoc == null)
            {
                CPUserMessage.ShowError(TGObjectCreationStrings.SelectADrawing, "", null, MessageBoxButtons.OK);
                return;
            }

            CommandState mgr = comApp.CommandState;

            //Let's ask Microstation for a locate 
            var locatePoint = Point;
            var pel = mgr.LocateElement(ref locatePoint, View, true);

            // A located element is rejected with a message when it is a cell already typed as
            // Parcel, or when it is neither an arc nor a line. Either way the click ends here and
            // the chain is unchanged.
            if (pel != null)
            {
                if (pel.IsCellElement())
                {
                    var objType = TGUtilities.GetTGObjectType(CurrentDrawingDoc, pel);
                    if (objType == GraphType.Parcel)
                    {
                        CPUserMessage.Show(TGObjectCreationStrings.IsAlreadyParcel, MessageType.Message);
                        return;
                    }
                }
                if (pel.IsArcElement() == false && pel.IsLineElement() == false)
                {
                    CPUserMessage.Show(TGObjectCreationStrings.ArcsAndLinesOnly, MessageType.Message);
                    return;
                }
            }

            //Verify if selected a valid element
            if (pel != null && pel.IsChainableElement())
            {
                var chainableElm = pel.AsChainableElement();
                
                // Zero-length elements are ignored. AddParcelSequence returns false when the
                // element touches neither free end of the chain, and then nothing is highlighted
                // or added.
                if ((chainableElm.Length > 0) && AddParcelSequence(pel))
                {
                    //Update the prompt
                    comApp.MessageCenter.StatusPrompt = TGObjectCreationStrings.ResetToUnselect;
                    
                    //Change to highligth
                    pel.IsHighlighted = true;
                    // The closure test uses 5e-4, which is looser than the 1e-5 used for joining.
                    // A single element whose own start and end coincide already closes the chain
                    // on the first click.
                    var startPt = ParcelSequence[0].AsChainableElement().StartPoint;
                    var endPt = ParcelSequence[ParcelSequence.Count - 1].AsChainableElement().EndPoint;
                    if (comApp.Point3dEqualTolerance(startPt, endPt, 5e-4))
                    {
                        // CallReset runs Reset, which creates the parcel for a closed chain.
                        CallReset();
                    }
                }
            }            
            else if (ParcelSequence.Count == 0)
            {

                // The flood search only runs while the chain is empty, so a click that locates
                // nothing in the middle of a chain has no effect. It is reached when no element
                // was located or the located one is not chainable.
                var excluded = new Element[0];
                var viewMng = new TGViewManager();
                var viewNumber = viewMng.GetSelectedView()+1;

                var foundBoundary = comApp.GetFloodBoundary(
                    ref excluded,
                    null,
                    ref Point,
                    viewNumber,
                    false,
                    0,
                    MsdFillMode.msdFillModeNotFilled);

                // Only a complex boundary is used; a missing or simple boundary leaves the click
                // without effect.
                if ((foundBoundary != null) && foundBoundary.IsComplexElement())
                {
                    var subElements = foundBoundary.AsComplexElement().GetSubElements();

                    // Stays true only while every sub-element is an arc or a line. The first
                    // sub-element of another type sets it false and stops the walk.
                    var foundInvalidElement = true;
                    while (subElements.MoveNext())
                    {
                        var element = subElements.Current;

                        if (element.IsArcElement()==false && element.IsLineElement()==false)
                        {
                            foundInvalidElement = false;
                            break;
                        }

                        // Elements found before an invalid one are already in ParcelSequence when
                        // the loop breaks. They are dropped again before the early return.
                        ParcelSequence.Add(element);
                    }

                    if (!foundInvalidElement)
                    {
                        ParcelSequence.Clear();
                        CPUserMessage.Show(TGObjectCreationStrings.SequenceIsInvalid1, MessageType.Message);
                        return;
                    }

                    // Sub-elements are added without an end-point check and without highlighting.
                    // Reset creates the parcel only if the first start meets the last end within
                    // 5e-4; otherwise it removes the last sub-element.
                    CallReset();
                }
            }

        }

        /// <summary>
        /// This event happens when you type something on the keyboard
        /// </summary>
        /// <param name="Keyin"></param>
        public void Keyin(string Keyin)
        {
            //Not used but must be present
        }

        /// <summary>
        /// This event happens when you click the right mouse button
        /// </summary>
        public void Reset()
        {
            //Deactivate the current Dynamic flow
            comApp.CommandState.StopDynamics();

            // A right click either finishes a closed chain or removes the last added element, so
            // repeated resets peel the chain back one element at a time.
            if (ParcelSequence.Count > 0)
            {
                //If first point equals last point create parcel
                var firstPt = ParcelSequence[0].AsChainableElement().StartPoint;
                var endPt = ParcelSequence[ParcelSequence.Count - 1].AsChainableElement().EndPoint;
                if (comApp.Point3dEqualTolerance(firstPt, endPt, 5e-4))
                {
                    CreateParcel();
                }
                else
                {
                    //Remove last element from list
                    ParcelSequence[ParcelSequence.Count - 1].IsHighlighted = false;
                    ParcelSequence.RemoveAt(ParcelSequence.Count - 1);
                }
            }
            //Update the prompt
            if (ParcelSequence.Count == 0)
            {
                comApp.MessageCenter.StatusPrompt = TGObjectCreationStrings.SelectElementsOrArea;
            }
        }

        /// <summary>
        /// Add element to parcel sequence
        /// </summary>
        /// <param name="pel"></param>
        private bool AddParcelSequence(Element pel)
        {
            // Returns true when pel was appended, possibly after reversing pel or the first
            // element so the chain runs end to start. Example: the chain holds A (0,0)->(10,0) and
            // B runs (0,5)->(0,0). Only A's start matches B's end, so A becomes (10,0)->(0,0), B
            // becomes (0,0)->(0,5), and the chain runs (10,0)->(0,0)->(0,5).
            bool ret = true;

            // This joining tolerance is tighter than the 5e-4 closure test in DataPoint, Reset and
            // CreateParcel.
            double tolerance = 0.00001;

            // The first element is taken as it is; its direction may still flip when the second
            // one arrives.
            if (ParcelSequence.Count == 0)
            {
                ParcelSequence.Add(pel);
            }
            else
            {                
                //More than one element verify start and end point
                if (ParcelSequence.Count == 1)
                {
                    //Get end and start points
                    var firstPt = ParcelSequence[0].AsChainableElement().StartPoint;
                    // With a single element both of its ends are free. The four cases try
                    // end-to-start, end-to-end, start-to-start and start-to-end in that order, and
                    // the first match wins.
                    var endPt = ParcelSequence[0].AsChainableElement().EndPoint;
                    var pelFirstPt = pel.AsChainableElement().StartPoint;
                    var pelEndPt = pel.AsChainableElement().EndPoint;

                    if (comApp.Point3dEqualTolerance(endPt, pelFirstPt, tolerance))
                    {
                        ParcelSequence.Add(pel);
                    }
                    else if (comApp.Point3dEqualTolerance(endPt, pelEndPt, tolerance))
                    {
                        pel.AsChainableElement().Reverse();
                        ParcelSequence.Add(pel);
                    }
                    else if (comApp.Point3dEqualTolerance(firstPt, pelFirstPt, tolerance))
                    {
                        var ele1 = ParcelSequence[0];
                        // Reversing the first element makes its old start the chain's end, which
                        // is where pel's start lies.
                        ele1.AsChainableElement().Reverse();

                        ParcelSequence.Add(pel);
                    }
                    else if (comApp.Point3dEqualTolerance(firstPt, pelEndPt, tolerance))
                    {
                        var ele1 = ParcelSequence[0];
                        // Both elements flip. The first one now ends at its old start, and pel,
                        // which ended there, now starts there.
                        ele1.AsChainableElement().Reverse();

                        pel.AsChainableElement().Reverse();
                        ParcelSequence.Add(pel);
                    }
                    else
                    {
                        ret = false;
                    }
                }
                else
                {                            
                    // From the third element on, only the chain's last end point is free. The
                    // first element is never reversed again, so pel must touch that end.
                    var endPt = ParcelSequence[ParcelSequence.Count - 1].AsChainableElement().EndPoint;
                    var pelFirstPt = pel.AsChainableElement().StartPoint;
                    var pelEndPt = pel.AsChainableElement().EndPoint;

                    if (comApp.Point3dEqualTolerance(endPt, pelFirstPt, tolerance))
                    {
                        ParcelSequence.Add(pel);
                    }
                    else if (comApp.Point3dEqualTolerance(endPt, pelEndPt, tolerance))
                    {
                        pel.AsChainableElement().Reverse();
                        ParcelSequence.Add(pel);
                    }
                    else
                    {
                        ret = false;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Create the parcel CCell
        /// </summary>
        private void CreateParcel()
        {
            // These guards repeat Reset's closure test, so the parcel is only built from a closed
            // chain. A failed guard returns without any message.
            if(ParcelSequence.Count == 0)
            {
                return;
            }

            var firstPt = ParcelSequence[0].AsChainableElement().StartPoint;
            var endPt = ParcelSequence[ParcelSequence.Count - 1].AsChainableElement().EndPoint;
            if (comApp.Point3dEqualTolerance(firstPt, endPt, 5e-4))
            {
                if (CurrentDrawingDoc == null)
                {
                    return;
                }
                // The model is found by the drawing document's name and is used for the cell, the
                // construction data and the parcel links.
                var CurrentModel = TGApplicationBase.GetInstanceAs<TGApplication>().ModelManager.FindModel(CurrentDrawingDoc.Name);

                CPTGParcel parcel = new CPTGParcel(CurrentDrawingDoc, ParcelSequence);
                // Sense is set from the chain before the traverse points are filled. A
                // counter-clockwise result is then passed to ChangeTgParcelSense.
                parcel.Parcel.Sense = parcel.GetParcelSense();

                parcel.FillTraversePoints();
                if (parcel.Parcel.TraversePoints == null)
                {
                    return;
                }

                if (parcel.Parcel.Sense == ParcelSense.CounterClockwise)
                {
                    parcel.ChangeTgParcelSense();
                }
                // Boundaries, area and perimeter are set after any sense change, so they are taken
                // from the parcel in its final orientation.
                parcel.Parcel.Boundaries.Clear();
                parcel.Parcel.Boundaries = parcel.GetBoundaryInfo();
                parcel.Parcel.Area = parcel.ExactArea;
                parcel.Parcel.Perimeter = parcel.ExactPerimeter;
               
                DlgGraphParcel parcelDlg = new DlgGraphParcel(parcel, CurrentDrawingDoc, true);
                if (parcelDlg.ShowDialog() == DialogResult.OK)
                {
                    var traverseObjects = parcel.TraverseObjects;
                    // An OK with no traverse objects ends without creating anything.
                    if (traverseObjects == null || traverseObjects.Count == 0)
                    {
                        return;
                    }

                    // Highlighting is removed before the new cell is written.
                    deHighlightElements();

                    CurrentModel.InitECConnection();

                    // The cell origin is the start point of the first traverse object.
                    Point3d origin = traverseObjects[0].AsChainableElement().StartPoint;
                    var elementIDList = new List<ulong>();
                    IECInstance parcelInstance;
                    // Returns the new cell's ID and fills elementIDList with the IDs of the
                    // elements placed in the cell.
                    var cellID = TGApplicationBase.Instance.ElementFactory.CreateParcel(CurrentModel, "Parcel_Element", traverseObjects.ToArray(), origin, false, out parcelInstance, elementIDList, parcel.Parcel.Name);
                    parcel.Parcel.ElementIDList = elementIDList;
                    // TraverseObjects is rebuilt from those IDs, so it holds the elements as read
                    // back from the active model instead of the located ones.
                    parcel.TraverseObjects.Clear();

                        
                    foreach (var id in elementIDList)
                    {
                        // GetElementByID takes a signed ID by ref, which is why the ulong is cast.
                        long elementId = (long)id;
                        var element = comApp.ActiveModelReference.GetElementByID(ref elementId);
                        parcel.TraverseObjects.Add(element);
                    }
                    parcel.ElementId = cellID;
                    // ElementId and the rebuilt TraverseObjects are set before the parcel is
                    // serialized, so they are in place when its construction data is stored under
                    // cellID.
                    var buffer = parcel.SaveToMemory();
                    TGXAttribute.AddConstructionData(CurrentModel, buffer, buffer.Length, cellID, parcel.ConstructionDataType);                        
                    // Each boundary element then gets the cell ID written as its parcel list.
                    WriteParcelIdList(elementIDList, CurrentModel, parcel.ElementId);
                    
                    // Georeference levels are created only when the dialog's option is set.
                    if (parcelDlg.CreateLevels)
                    {
                        parcel.CreateGeoreferenceLevels();
                    }                
                }
                else
                {
                    // On cancel the chain is unhighlighted and nothing is written.
                    deHighlightElements();
                }
            }
        }

        /// <summary>
        /// Runs after the dialog on both OK and cancel. Entries whose ID is 0 are skipped.
        /// </summary>
        private void deHighlightElements()
        {
            foreach (var ele in ParcelSequence)
            {
                if(ele.ID != 0)
                    ele.IsHighlighted = false;
            }
        }
        /// <summary>
        /// Writes a one-item list holding cellId against each element ID. Example: IDs [11, 12] and
        /// cell 40 give two calls, each writing [40] for one of the elements.
        /// </summary>
        private void WriteParcelIdList(List<ulong> elementIds, ITGModel CurrentModel, ulong cellId)
        {
            List<ulong> parcelIds;
            foreach (var parcelId in elementIds)
            {
                parcelIds = new List<ulong>();
                parcelIds.Add(cellId);
                TGXAttribute.WriteParcelList(CurrentModel, parcelIds.ToArray(), parcelIds.Count, parcelId);
            }
        }

        /// <summary>
        /// The order matters: the default command starts first, then Reset finishes or trims the
        /// chain, then the default cursor is restored.
        /// </summary>
        private void CallReset()
        {
            //Set the PrimitiveCommand to default 
            comApp.CommandState.StartDefaultCommand();
            //Reset the command state
            Reset();
            //Set the default cursor 
            comApp.CommandState.SetDefaultCursor();
        }   
        #endregion
    }
}
