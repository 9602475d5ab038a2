/*
 * Lets the user toggle elements in and out of a DTM line list and records each choice as an
 * attribute on the active topoGRAPH model. The list is either handed in or loaded from
 * GetExistingDTMFeatures, falling back to an empty list. Dynamics redraws every listed line, line
 * string, B-spline and shape through unadded copies at the dynamics width. The locate filter sets
 * Accepted to false on every path, so each pick only flips membership. A failed locate restarts
 * the command with the same list, so picks carry over until a reset or cleanup returns to the
 * default command.
 */
namespace Bentley.topoGRAPH
{
    using Bentley.Interop.MicroStationDGN;
    using Bentley.MicroStation.InteropServices;
    using Utilities = Bentley.MicroStation.InteropServices.Utilities;
    using System;
    using System.Collections.Generic;
    using Core;
    using Bentley.topoGRAPH.DTM;

    public class SelectDTMLinesCmd : DTMEditingCommand, ILocateCommandEvents
    {
        /// <summary>
        /// When a list is passed in, this holds that same List object rather than a copy, so a
        /// restarted command keeps editing the earlier selection.
        /// </summary>
        private List<UInt64> selectedLineIds;

        public SelectDTMLinesCmd(topoGRAPH_DTMLINETYPE dtmLineType, List<UInt64> lineIds = null) : base(dtmLineType)
        {
            if (lineIds == null)
            {
                this.selectedLineIds = this.GetExistingDTMFeatures();
                if (this.selectedLineIds == null)
                    this.selectedLineIds = new List<UInt64>();
            }
            else
                this.selectedLineIds = lineIds;          
        }

        public void Accept(Element Element, ref Point3d Point, View View)
        {
        }

        public void Cleanup()
        {
            Utilities.ComApp.CommandState.StopDynamics();
            Utilities.ComApp.CommandState.StartDefaultCommand();
        }

        public void Dynamics(ref Point3d Point, View View, MsdDrawingMode DrawMode)
        {
            ModelReference modelRef = Utilities.ComApp.ActiveModelReference;
            CopyContext copyCtx = new CopyContextClass();
            copyCtx.AddElementToModel = false;
            foreach (UInt64 id in this.selectedLineIds)
            {
                Int64 featureId = (Int64) id;
                switch (modelRef.GetElementByID(featureId).Type)
                {
                    case MsdElementType.msdElementTypeLineString:
                    case MsdElementType.msdElementTypeLine:
                        LineElement line = (LineElement) modelRef.GetElementByID(featureId);
                        LineElement copiedLine = (LineElement) modelRef.CopyElement(line, copyCtx);
                        copiedLine.LineWeight = _dynamicsWidth;
                        copiedLine.Redraw(DrawMode);
                        break;

                    case MsdElementType.BsplineCurve:
                        // This case uses as-casts and null checks, so an element that is not a
                        // B-spline, or a copy that fails to cast, is skipped without an exception.
                        var spline = modelRef.GetElementByID(featureId) as BsplineCurveElement;
						if (spline != null)
						{
							var copiedSpline = modelRef.CopyElement(spline, copyCtx) as BsplineCurveElement;
							if (copiedSpline != null)
							{
								copiedSpline.LineWeight = _dynamicsWidth;
								copiedSpline.Redraw(DrawMode);
							}
						}
                        break;

                    case MsdElementType.msdElementTypeShape:
						{
							ShapeElement shape = (ShapeElement)modelRef.GetElementByID(featureId);
							ShapeElement copiedShape = (ShapeElement)modelRef.CopyElement(shape, copyCtx);
							copiedShape.LineWeight = _dynamicsWidth;
							copiedShape.Redraw(DrawMode);
						}
                        break;
					default:
						break;
					
                }
            }
        }

        public void LocateFailed()
        {
            this.LocateReset();
            // Resetting first stops dynamics, then a fresh locate starts with this line type and
            // the current list, so the selection survives the failed pick.
            Utilities.ComApp.CommandState.StartLocate(new SelectDTMLinesCmd(this.DTMLineType,this.selectedLineIds));
        }

        public void LocateFilter(Element Element, ref Point3d Point, ref bool Accepted)
        {
            Accepted = false;
            // The topoGRAPH model is found by the active model's name; if there is none, the pick
            // changes neither the list nor any attribute.
            var modelName = Utilities.ComApp.ActiveModelReference.Name;
            var tgModel = TGApplicationBase.Instance.ModelManager.FindModel(modelName);
            if (tgModel == null)
                return;

            // A second pick on a listed element removes it from the list and deletes its stored
            // line type, so the same element toggles on each pick.
            if (this.selectedLineIds.Contains((UInt64) Element.ID))
            {
                this.selectedLineIds.Remove((UInt64) Element.ID);
                TGXAttribute.DeleteDTMLineType(tgModel, (UInt64) Element.ID);
            }
            else
            {
                bool found = false;
                // Breakline type admits only shapes; every other type admits lines, line strings
                // and B-splines, and any other element is ignored.
                if (this.DTMLineType == topoGRAPH_DTMLINETYPE.Breakline)
                {
                    if (Element.Type == MsdElementType.msdElementTypeShape)
                    {
                        this.selectedLineIds.Add((UInt64) Element.ID);
                        found = true;
                    }
                }
                else
                {
                    if (Element.Type == MsdElementType.msdElementTypeLineString || Element.Type == MsdElementType.msdElementTypeLine ||
                        Element.Type == MsdElementType.BsplineCurve)
                    {
                        this.selectedLineIds.Add((UInt64) Element.ID);
                        found = true;
                    }
                }

                // The attribute is written only when the element was actually added, so ignored
                // element types leave the model unchanged.
                if (found)
                    TGXAttribute.WriteDTMLineType(tgModel, this.DTMLineType, (UInt64) Element.ID);
            }
        }

        public void LocateReset()
        {
            Utilities.ComApp.CommandState.StopDynamics();
            Utilities.ComApp.CommandState.StartDefaultCommand();
        }

        public void Start()
        {
            // Only Breakline and Mandatory types get a prompt, but dynamics start for every type.
            if (this.DTMLineType == topoGRAPH_DTMLINETYPE.Breakline)
                Utilities.ComApp.ShowPrompt(DTM.DTMStrings.Select_shape);
            else if (this.DTMLineType == topoGRAPH_DTMLINETYPE.Mandatory)
                Utilities.ComApp.ShowPrompt(DTM.DTMStrings.Select_lines);
            Utilities.ComApp.CommandState.StartDynamics();
        }
    }
}
