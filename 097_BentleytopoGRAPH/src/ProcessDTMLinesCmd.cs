/*
 * Adds a fixed list of elements to a picked DTM as features. The constructor fixes the element ID
 * list once, using the base command's selected features or, if that returns null, its existing
 * features. Start turns on locate and dynamics, and the locate filter stores each located element
 * that converts to a DTM element. Accept converts each listed element to an array of UOR points,
 * passes it to DrapePoints and adds it to the DTM, triangulating and committing once per element.
 * Afterwards it redraws the view and returns to the default command.
 */
namespace Bentley.topoGRAPH
{
    using Bentley.Civil.DTM;
    using Bentley.Geometry;
    using Bentley.Interop.MicroStationDGN;
    using Bentley.MicroStation.InteropServices;
    using Utilities = Bentley.MicroStation.InteropServices.Utilities;
    using Bentley.topoGRAPH.Core;
    using Bentley.topoGRAPH.DTM;
    using System;
    using System.Collections.Generic;
    using Bentley.DTM.Element;

    public class ProcessDTMLinesCmd : DTMEditingCommand, ILocateCommandEvents
    {
        /// <summary>
        /// These are element IDs in the active model; Accept and Dynamics both look each one up
        /// again on every call.
        /// </summary>
        private List<UInt64> _featureIds;
        private DTMElement _dtmElement;

        public ProcessDTMLinesCmd(topoGRAPH_DTMLINETYPE dtmLineType) : base(dtmLineType)
        {
            if ((_featureIds = GetSelectedDTMFeatures()) == null)
            {
                _featureIds = GetExistingDTMFeatures();
            }
        }

        public void Accept(Element Element, ref Point3d Point, View View)
        {
            if (_dtmElement == null)
            {
                Start();
            }
            // Each element in the list is committed separately, so features added before a later
            // element fails stay in the DTM.
            Bentley.Civil.DTM.DTM dtm = _dtmElement.DTM;
            foreach (UInt64 id in _featureIds)
            {
                Element feature = Utilities.ComApp.ActiveModelReference.GetElementByID((Int64)id);
                DPoint3d[] pString;
                // Breakline type reads every element as a shape and adds it twice, first as a
                // Breakline and then as a Hole, with a triangulation after each. Other types add
                // only a Breakline.
                if (DTMLineType == topoGRAPH_DTMLINETYPE.Breakline)
                {
                    ShapeElement shape = (ShapeElement)feature;
                    pString = new DPoint3d[shape.VerticesCount];
                    // The interop vertex index is 1-based, so vertex i goes into slot i - 1; each
                    // coordinate is scaled from master units to UORs.
                    for (int i = 1; i <= shape.VerticesCount; i++)
                    {
                        DPoint3d polyPt;
                        polyPt.x = shape.get_Vertex(i).X * UORConvert;
                        polyPt.y = shape.get_Vertex(i).Y * UORConvert;
                        polyPt.z = shape.get_Vertex(i).Z * UORConvert;
                        pString[i - 1] = polyPt;
                    }

                    // DrapePoints receives the array and the DTM before the feature is added, so
                    // whatever it changes in the points is what the DTM gets.
                    DrapePoints(pString, dtm);                    
                    dtm.AddLinearFeature(pString, DTMFeatureType.Breakline);
                    dtm.Triangulate();
                    dtm.AddLinearFeature(pString, DTMFeatureType.Hole);
                    dtm.Triangulate();                    
                    _dtmElement.Commit();
                }
                else
                {
                    if (feature.Type == MsdElementType.BsplineCurve)
                    {
                        BsplineCurveElement bc = (BsplineCurveElement)feature;
                        // A B-spline element that is really a point string keeps its own vertices
                        // instead of being sampled.
                        if (bc.IsPointStringElement())
                        {
                            PointStringElement pse = bc.AsPointStringElement();
                            pString = new DPoint3d[pse.VerticesCount];
                            for (int i = 1; i <= pse.VerticesCount; i++)
                            {
                                DPoint3d polyPt;
                                polyPt.x = pse.get_Vertex(i).X * UORConvert;
                                polyPt.y = pse.get_Vertex(i).Y * UORConvert;
                                polyPt.z = pse.get_Vertex(i).Z * UORConvert;
                                pString[i - 1] = polyPt;
                            }
                        }
                        else
                        {
                            // Other curves are always sampled to 20 points, whatever their length,
                            // so a longer curve gets wider spacing. The count passed is
                            // numVertices - 1 = 19, and the loop reads 20 points back.
                            int numVertices = 20;
                            BsplineCurve curve;
                            curve = bc.ExtractBsplineCurve();
                            double[] distances = new double[numVertices];
                            Point3d[] linestts = curve.EvaluatePointsAtEqualLengthChords(ref distances, numVertices - 1, 0);
                            pString = new DPoint3d[numVertices];
                            for (int i = 0; i < numVertices; i++)
                            {
                                DPoint3d polyPt;
                                polyPt.x = linestts[i].X * UORConvert;
                                polyPt.y = linestts[i].Y * UORConvert;
                                polyPt.z = linestts[i].Z * UORConvert;
                                pString[i] = polyPt;
                            }
                        }
                    }
                    else
                    {
                        // Any element that is not a B-spline is read as a LineElement through the
                        // same 1-based vertex loop.
                        LineElement line = (LineElement)feature;
                        pString = new DPoint3d[line.VerticesCount];
                        for (int i = 1; i <= line.VerticesCount; i++)
                        {
                            DPoint3d polyPt;
                            polyPt.x = line.get_Vertex(i).X * UORConvert;
                            polyPt.y = line.get_Vertex(i).Y * UORConvert;
                            polyPt.z = line.get_Vertex(i).Z * UORConvert;
                            pString[i - 1] = polyPt;
                        }
                    }

                    DrapePoints(pString, dtm);                    
                    dtm.AddLinearFeature(pString, DTMFeatureType.Breakline);
                    dtm.Triangulate();
                    _dtmElement.Commit();
                }
            }
            // This is the View passed into Accept, so only the view where the point was accepted
            // is redrawn.
            View.Redraw();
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
            // Each listed element is copied without being added to the model and drawn with the
            // base command's dynamics width, so the stored lines are never modified.
            ModelReference modelRef = Utilities.ComApp.ActiveModelReference;
            CopyContext copyCtx = new CopyContextClass();
            copyCtx.AddElementToModel = false;
            foreach (UInt64 id in _featureIds)
            {
                Int64 featureId = (Int64)id;
                // Element types other than lines, line strings, B-splines and shapes are skipped
                // in the preview.
                switch (modelRef.GetElementByID(featureId).Type)
                {
                    case MsdElementType.msdElementTypeLineString:
                    case MsdElementType.msdElementTypeLine:
                        LineElement line = (LineElement)modelRef.GetElementByID(featureId);
                        LineElement copiedLine = (LineElement)modelRef.CopyElement(line, copyCtx);
                        copiedLine.LineWeight = _dynamicsWidth;
                        copiedLine.Redraw(DrawMode);
                        break;

                    case MsdElementType.BsplineCurve:
                        BsplineCurveElement spline = (BsplineCurveElement)modelRef.GetElementByID(featureId);
                        BsplineCurveElement copiedSpline = (BsplineCurveElement)modelRef.CopyElement(spline, copyCtx);
                        copiedSpline.LineWeight = _dynamicsWidth;
                        copiedSpline.Redraw(DrawMode);
                        break;

                    case MsdElementType.msdElementTypeShape:
                        ShapeElement shape = (ShapeElement)modelRef.GetElementByID(featureId);
                        ShapeElement copiedShape = (ShapeElement)modelRef.CopyElement(shape, copyCtx);
                        copiedShape.LineWeight = _dynamicsWidth;
                        copiedShape.Redraw(DrawMode);
                        break;

                    default:
                        break;
                }
            }
        }

        public void LocateFailed()
        {
            Utilities.ComApp.CommandState.StopDynamics();
            Start();
        }

        public void LocateFilter(Element Element, ref Point3d Point, ref bool Accepted)
        {
            // Each located element overwrites the stored DTM, and only elements that convert to a
            // DTM element are accepted.
            this._dtmElement = Core.Utilities.DTMElementFromElement(Element);
            if (this._dtmElement == null)
            {
                Accepted = false;
            }
            else
            {
                Accepted = true;
            }
        }

        public void LocateReset()
        {
            Utilities.ComApp.CommandState.StopDynamics();
            Utilities.ComApp.CommandState.StartDefaultCommand();
        }

        /// <summary>
        /// Dynamics start here, so the listed lines are previewed while the user picks the DTM.
        /// </summary>
        public void Start()
        {
            Utilities.ComApp.CommandState.SetLocateCursor();
            Utilities.ComApp.CommandState.StartDynamics();
            Utilities.ComApp.ShowPrompt(DTMStrings.Select_DTM_Element);
        }

        private double UORConvert
        {
            get
            {
                return Utilities.ComApp.ActiveModelReference.UORsPerMasterUnit;
            }
        }
    }
}
