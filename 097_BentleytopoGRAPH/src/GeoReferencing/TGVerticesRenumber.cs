/*
 * A primitive command that renames the vertices of a closed area. The user clicks inside a region,
 * and the flood boundary found there is split into its sub-elements. If those form a closed chain,
 * a temporary parcel is built from them and its traverse points are shown in a renumber dialog.
 * For each renumbering confirmed in the dialog, the matching point element is found through the
 * parcel's renaming dictionary. The Name property of its "Point" EC instance is then changed
 * through a committed change set. DataPoint fills ParcelSequence, CreateTemporaryParcel consumes
 * it, and Reset restarts the default command after a pass. Clicks that land directly on an element
 * are ignored.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Bentley.Interop.MicroStationDGN;
using Bentley.MicroStation.InteropServices;
using SysaNix;
using Bentley.topoGRAPH.Dialogs.LandLot;
using CPGraphic.Document;
using CPGraphic.GraphObject;
using TortaTix.Surveying;

using Bentley.topoGRAPH.ObjectCreation;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;
using Bentley.EC.Persistence;
using Bentley.topoGRAPH.Core;
using Application = Bentley.Interop.MicroStationDGN.Application;
using View = Bentley.Interop.MicroStationDGN.View;

using Bentley.topoGRAPH.EngineViewer.Managers;
using Utilities = Bentley.MicroStation.InteropServices.Utilities;

namespace Bentley.topoGRAPH.GeoReferencing
{
    class TGVerticesRenumber : IPrimitiveCommandEvents
    {
        public TGVerticesRenumber(MicroStation.AddIn pAddIn, CPGraphDoc currentGraphDoc)
        {
            m_App = Utilities.ComApp;
            m_AddIn = pAddIn;
            this.CurrentGraphDoc = currentGraphDoc;
        }

        protected MicroStation.AddIn m_AddIn;
        protected Application m_App;
        private CPGraphDoc CurrentGraphDoc;
        private List<ChainableElement> RampHeader = new List<ChainableElement>();
        private List<ChainableElement> RampFooter = new List<ChainableElement>();

        internal static void StartTGVerticesRenumberCommand(MicroStation.AddIn pAddIn, CPGraphDoc currentGraphDoc)
        {
            Utilities.ComApp.CommandState.StartPrimitive(new TGVerticesRenumber(pAddIn, currentGraphDoc), false);
        }

        Application comApp = Utilities.ComApp;

        /// <summary>
        /// Collects the sub-elements of the latest flood; it is cleared before each flood is
        /// collected.
        /// </summary>
        private List<Element> ParcelSequence = new List<Element>();

        /// <summary>
        /// Like comApp and m_App, taken from Utilities.ComApp when the instance is created; the
        /// class uses them interchangeably.
        /// </summary>
        private Application app = Utilities.ComApp;
 
        public void Start()
        {
            comApp.CommandState.SetLocateCursor();
            // The same message is shown again as an error when a click finds no closed area.
            app.ShowPrompt(ManagersStrings.Click_inside_a_closed_area);
        }

        public void Cleanup()
        {
        }

        public void Dynamics(ref Point3d pPoint, View iView, MsdDrawingMode drawMode)
        {

        }

        public void DataPoint(ref Point3d Point, View View)
        {
            if (this.CurrentGraphDoc == null)
            {
                CPUserMessage.ShowError(ManagersStrings.Please_select_one_Drawing);
                return;
            }

            CommandState cmdState = comApp.CommandState;
            Element element = cmdState.LocateElement(Point, View, true);
            // Only a click that hits no element reaches the flood search.
            if (element == null)
            {
                Element[] exInners = new Element[0];
                TGViewManager viewMngr = new TGViewManager();
                int iViewNo = viewMngr.GetSelectedView() + 1; //Esta view es uno más que la numeración de los Views que estoy manejando
                Element poly = comApp.GetFloodBoundary(ref exInners, null, ref Point, iViewNo, false);
                if (poly != null)
                {
                    // Cleared only when a boundary is found. A boundary that is not complex leaves
                    // the list empty, so CreateTemporaryParcel returns false and the command stays
                    // active.
                    ParcelSequence.Clear();
                    if (poly.IsComplexElement())
                    {
                        ElementEnumerator enumerator = poly.AsComplexElement().GetSubElements();
                        while (enumerator.MoveNext())
                        {
                            Element e = enumerator.Current;
                            ParcelSequence.Add(e);
                        }
                    }
                }
                else
                {
                    // Returns without calling Reset, so the command stays active for another
                    // click.
                    CPUserMessage.ShowError(ManagersStrings.Click_inside_a_closed_area);
                    return;
                }
                
                // Reset runs whenever a sequence was collected, including an open chain or a
                // cancelled dialog, because CreateTemporaryParcel returns true in those cases.
                if (CreateTemporaryParcel())
                    this.Reset();
            }
        }

        public void Keyin(string Keyin)
        {
        }

        public void Reset()
        {
            // Clears the prompt before MicroStation's default command takes over.
            app.ShowPrompt("");
            app.CommandState.StartDefaultCommand();
        }

        private bool CreateTemporaryParcel()
        {
            // Guards the index operations below against an empty sequence.
            if (ParcelSequence == null || ParcelSequence.Count == 0)
                return false;

            // The chain counts as closed when the first sub-element's start meets the last one's
            // end within 0.0005. For example, a start at (0,0,0) and an end at (0.0003,0,0) are
            // treated as equal.
            Point3d endPointFromHeader = ParcelSequence[0].AsChainableElement().StartPoint;
            Point3d endPointFromFooter = ParcelSequence[ParcelSequence.Count - 1].AsChainableElement().EndPoint;

            // Si el punto de inicio del header y el punto final del footer son iguales entonces se creó la parcela
            if (comApp.Point3dEqualTolerance(ref endPointFromHeader, ref endPointFromFooter, 0.0005))
            {
                if (this.CurrentGraphDoc == null)
                    return false;

                // Built from the collected sub-elements only to supply points and names for
                // renaming; nothing here stores it in the model.
                CPTGParcel parcel = new CPTGParcel(this.CurrentGraphDoc, ParcelSequence, true);

                // Rellena el modelo el modelo tghelper con la info
                parcel.FillTraversePoints();

                // Valida que la parcela tenga puntos
                if (parcel.Parcel.TraversePoints == null)
                    return false;

                // Wraps the traverse points so the dialog can list and compare them by name.
                CPTopographicPointCollection points = new CPTopographicPointCollection(parcel.Parcel.TraversePoints);
                
                string strHelp = "";
                DlgVertexRenumber dlgRenumber = new DlgVertexRenumber(points, strHelp);
                if (dlgRenumber.ShowDialog() == DialogResult.OK)
                {
                    ITGModel currentModel = TGApplicationBase.GetInstanceAs<TGApplication>().ModelManager.FindModel(this.CurrentGraphDoc.Name);
                    // The EC connection must be open before the change sets below are committed.
                    currentModel.InitECConnection();

                    // Each renumbering entry is compared with every point by name. With 3 entries
                    // and 5 points that is 15 comparisons, and only matching names lead to a
                    // rename.
                    foreach (CPRenumberInfo infoBounds in dlgRenumber.InfoBounds)
                    {
                        foreach (CPTopographicPoint point in points)
                        {
                            if (infoBounds.VertexActualNumber == point.Name)
                            {
                                // The renaming dictionary maps a current vertex name to the id of
                                // its point element.
                                ulong elementId = parcel.RenamingDictionary[infoBounds.VertexActualNumber];
                                
                                // Reads the point's construction data to get the element id that
                                // carries its EC instance.
                                CPTGPoint tgPoint = TGXAttribute.ReadConstructionDataIntoObject<CPTGPoint>(currentModel, elementId);

                                IECClass pointClass = currentModel.ECSchema["Point"];
                                // If the schema has no "Point" class, the rename for this vertex
                                // is skipped without any message.
                                if (pointClass != null)
                                {
                                    IECInstance instance = TGECHelper.GetFirstInstanceOfClassOnElement(currentModel, tgPoint.ElementId, pointClass);
                                    PersistenceService service = PersistenceServiceFactory.GetService();
                                    // Each rename gets its own change set and is committed on its
                                    // own.
                                    ChangeSet changes = new ChangeSet();

                                    // The instance is registered as modified before its Name is
                                    // set; the new value is written when the change set is
                                    // committed.
                                    changes.Add(instance, ChangeSetElementState.Modified);
                                    instance.SetAsString("Name", infoBounds.VertexNewNumber);
                                    
                                    service.CommitChangeSet(currentModel.ECConnection, changes);
                                }
                            }
                        }
                    }
                }
            }

            // Also reached when the chain is not closed or the dialog is cancelled, so DataPoint
            // resets the command in those cases as well.
            return true;
        }
    }
}
