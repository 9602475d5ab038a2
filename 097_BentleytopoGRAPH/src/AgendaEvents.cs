using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using System.DirectoryServices;
using System.Data;
using Microsoft.VisualBasic;
using Bentley.Interop.MicroStationDGN;
using Bentley.MicroStation.InteropServices;
using Bentley.MicroStation;
using VisualHint.SmartPropertyGrid;
using Janus.Windows.GridEX;
using Janus.Windows.CalendarCombo;
using Telerik.Reporting;
using Bentley.Windowing;
using Bentley.topoGRAPH;
using Bentley.topoGRAPH.Core;
using Utilities = Bentley.MicroStation.InteropServices.Utilities;
using Bentley.topoGRAPH.ObjectCreation;
using BentleyECSystem = Bentley.ECSystem;
using Microsoft.Win32;

namespace Bentley.topoGRAPH {
    /// <summary>
    /// Summary description for AgendaEvents.
    /// </summary>

    /*** =====================================================
    * Agenda events are event that can modify the element 
    * when it is about to be placed in the design model. 
    * Use this to normalize or insert standard information 
    * into the element, such as color, level, or some other 
    * information. This does result in performance impact 
    * but if you need to alter an element many times during 
    * its creation, you may plan to do operations in "Latent" 
    * and not arrest the user unnecessarily.
    * ==========================================
    */
    public class AgendaEvents : AgendaEventsBase {
        public AgendaEvents() {
        } /* AgendaEvents() */
        


        /// <summary>
        /// Microstation fires this event when one or more elements are about to be 
        /// modified. The event is fired during some operations (not all). Currently 
        /// it only supports MOVE, SCALE, and DELETE which are the minimum requirements 
        /// to support a Parametric Constraint Engine.
        /// </summary>
        /// <param name="elementIds">The IDs of the elements being operated on.</param>
        /// <param name="opType">The operation type.</param>
        /// <param name="modify">See AgendaEventsBase.AgendaModify</param>
        /// <returns>The list of elements to be operatated on; or NULLREF to abort the operation. Use this to trim any elements you do not want modified. NOTE: returning an empty list is same as vetoing the operation.</returns>
        public override ulong[] DoModifyAgendaEntries(List<ulong> elementIds, AgendaEventsBase.AgendaOperation opType, AgendaEventsBase.AgendaModify modify) {
            // The operation and modify kind are logged on every call, including the pass-through
            // return below.
            TGApplicationBase.Instance.WindowManager.DebugMessage(string.Format("AgendaOperation={0}; AgendaModify={1}", opType, modify));
            List<ulong> outIds = new List<ulong>();
            Bentley.Interop.MicroStationDGN.ModelReference model = Utilities.ComApp.ActiveModelReference;
            // Any model that is not a normal design model returns the incoming ids unchanged,
            // before the operation type is checked.
            if (model.Type != MsdModelType.msdModelTypeNormal) {
                // for references, allow everything to pass through
                return elementIds.ToArray();
            }
            if (opType == AgendaOperation.Delete) {
                // for deletes, we want to silently remove all non-topoGRAPH elements from the list
                foreach (ulong id in elementIds) {
                    // The type is read from the project's current model, while the check above
                    // used the host's active model; both are taken to be the same model here.
                    topoGRAPH_CONSTRUCTIONDATATYPE type = TGXAttribute.ReadConstructionDataType(TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.CurrentModel, id);
                    // Elements with no construction data are dropped from the list, so they are
                    // left out of the delete without any message.
                    if (type != topoGRAPH_CONSTRUCTIONDATATYPE.Unknown) {
                        outIds.Add(id);
                        // IMPORTANT!  topoGRAPH point elements must include their three component elements (Name, Elevation, Description)
                        if (type == topoGRAPH_CONSTRUCTIONDATATYPE.Point) {
                            // Only a POINT record is read into a CPTGPoint, so the three label ids
                            // below are looked up only for elements already known to be points.
                            CPTGPoint pt = TGXAttribute.ReadConstructionDataIntoObject<CPTGPoint>(TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.CurrentModel, id);
                            // The label ids are appended as read and are not checked against the
                            // incoming list, so a label that was also selected can appear twice.
                            outIds.Add(pt.NameElementId);
                            outIds.Add(pt.ElevationElementId);
                            outIds.Add(pt.DescriptionElementId);
                        }
                    }
                }
            }
            else if (opType != AgendaOperation.NotSpecified) {
                return elementIds.ToArray();
            }

            // Delete and NotSpecified end here; for NotSpecified the list is still empty, and the
            // summary above says an empty list vetoes the operation.
            return outIds.ToArray();
        }/* DoModifyAgendaEntries() */

    } // AgendaEvents
} // Bentley.topoGRAPH
