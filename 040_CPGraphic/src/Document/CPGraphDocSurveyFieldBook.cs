/*
 * Exposes a survey fieldbook document: it owns the CPSurveyFieldbook and turns its traverses,
 * radial shots, stations and sights into graph points and polylines, either on a layer of its own
 * for viewing or on the current layer of another graph document for export. GetDrawableCollection
 * chooses a generator by filter type. Each view generator hides the owner's layers, then refills
 * one cleared, visible, current layer, so a redraw rebuilds the layer instead of adding to it. The
 * export methods reuse or copy styles into the destination and pass the inserted points to
 * CPAutoConnectionDecoder. Serialization writes the base document data first and the fieldbook
 * after it, and reading follows the same order.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using System.Xml;
using System.IO;

using SysaNix;
using TortaTix.Point;
using TortaTix.General;
using TortaTix.Surveying;
using TortaTix.Surveying.Configurations;
using TortaTix.Surveying.Coordinates;

using CPEngineControl.Drawable;

using CPGraphic.GraphObject;
using CPGraphic.Style;
using CPGraphic.Layer;
using CPGraphic.Document;
using CPGraphic.Document.Settings;
using CPGraphic.Pattern;

namespace CPGraphic.Document
{
    /// <summary>
    /// Class representing a Survey FieldBook Document.
    /// </summary>
    public class CPGraphDocSurveyFieldBook : CPGraphDoc
    {
        #region -- Members --
        /// <summary>
        /// Fieldbook of survey.
        /// </summary>
        public CPSurveyFieldbook Fieldbook { get; private set; }

        /// <summary>
        /// Collection of total stations sessions.
        /// </summary>
        public CPSurveySessionCollection SurveySessions { get { return Fieldbook.SurveySessions; } }

        /// <summary>
        /// Collection of traverses.
        /// </summary>
        public CPSurveyTraverseCollection Traverses { get { return Fieldbook.Traverses; } }

        /// <summary>
        /// Collection of Radial Shots.
        /// </summary>
        public CPSurveyRadialShotsCollection RadialShots { get { return Fieldbook.RadialShots; } }
        #endregion


        #region -- Construction/Destruction --
        /// <summary>
        /// Constructor of class CPGraphDocSurveyFieldBook.
        /// </summary>
        /// <param name="projectDoc">Document of current project.</param>
        /// <param name="opt">CPSettings of document.</param>
        /// <param name="name">Name of Document.</param>
        /// <param name="description">Description of Document.</param>
        public CPGraphDocSurveyFieldBook(CPProjectDoc projectDoc, CPSettings opt, string name, string description)
            : base(projectDoc, name, description, opt, GraphDocType.SurveyingFieldBook, "", 0, false, false)
        {
            // The fieldbook gets this document as its owner, and the SurveySessions, Traverses and
            // RadialShots properties read through it, so it has to exist before any of them is
            // used.
            Fieldbook = new CPSurveyFieldbook(this);
        }
        #endregion

        #region -- Methods --
        /// <summary>
        /// Build internal structure of Tree View.
        /// </summary>
        /// <param name="rootNode">Root node of internal structure.</param>
        protected override void CompleteTreeStructure(XmlElement rootNode)
        {
            // Nodes are created through the root's own XmlDocument, because AppendChild only
            // accepts nodes owned by that document.
            XmlDocument xmlDoc = rootNode.OwnerDocument;

            // One child node is added per traverse, and then one per radial shots set, so
            // traverses always come first under the root.
            foreach (CPSurveyTraverse traverse in this.Traverses)
            {
                XmlElement nodeTraverse = XmlCreateNode(xmlDoc, "Traverse", DocInfoType.Traverse, traverse.Guid, traverse.Name, traverse.Description, traverse.Author, traverse.Date, "unknown");
                rootNode.AppendChild(nodeTraverse);
            }

            foreach (CPSurveyRadialShots radialShot in this.RadialShots)
            {
                XmlElement nodeRadialShot = XmlCreateNode(xmlDoc, "RadialShots", DocInfoType.RadialShots, radialShot.Guid, radialShot.Name, radialShot.Description,
                    radialShot.Author, radialShot.Date, "unknown");
                rootNode.AppendChild(nodeRadialShot);
            }
        }

        /// <summary>
        /// Get collection of drawable.
        /// </summary>
        /// <param name="filter">Filter of drawable.</param>
        /// <param name="isLink">If true, the document is a link.</param>
        /// <returns>Collection of drawable</returns>
        public override CPDrawableCollection GetDrawableCollection(CPObjectFilter filter, bool isLink)
        {
            // FieldBook and All both produce the full fieldbook view. Any other filter type
            // generates nothing here and only returns what the base collects.
            switch (filter.ObjectTypeFilter)
            {
                case ObjectTypeFilter.FieldBook:
                case ObjectTypeFilter.All:
                    GenerateFieldBookDrawable(filter);
                    break;
                
                case ObjectTypeFilter.Traverse:
                    GenerateTraverseDrawable(filter);
                    break;
                
                 case ObjectTypeFilter.RadialShots:
                    GenerateRadialShotsDrawable(filter);
                    break;
            }
           
            return base.GetDrawableCollection(filter, isLink);
        }

        /// <summary>
        /// Get the layer of the filter's owner, emptied, visible and set as current.
        /// </summary>
        private CPLayer GetLayer(CPObjectFilter filter, string name, Color color)
        {
            // Clearing the layer's objects means a regenerated view replaces the earlier drawing
            // instead of duplicating it. Making the layer visible and current undoes the
            // HideAllLayers call that each generator makes first.
            CPLayer layer = GetLayerNew(filter.OwnerGuid, name, "", color, 0);
            layer.ObjectCollection.Clear();
            layer.Visible = true;
            LayerCollection.SetCurrentLayer(layer);

            return layer;
        }

        /// <summary>
        /// Generate image of Total Station FieldBook.
        /// </summary>
        private void GenerateFieldBookDrawable(CPObjectFilter filter)
        {
            // Every layer of the owner is hidden first, so only the layer GetLayer returns stays
            // visible afterwards.
            LayerCollection.HideAllLayers(filter.OwnerGuid);

            CPFieldbookSettings settingsFieldbook = Settings.SurveyingSettings.FieldbookSettings;

            List<CPCoordinate> topStations = new List<CPCoordinate>();
            List<CPTopographicPoint> topSights = new List<CPTopographicPoint>();
            // The call fills both lists. The station list holds coordinates, and the sight list
            // holds points taken in pairs, as the loop below reads them.
            Fieldbook.CalculateGraphViewCordinates(topStations, topSights, false);

            CPStylePoint styleStation = GetPointStyle(GraphDocStrings.FieldbookStations, settingsFieldbook.StationPoint);
            CPLayer layer = GetLayer(filter, GraphDocStrings.Fieldbook, Color.White);
            foreach (CPCoordinate station in topStations)
            {
                // Stations with an empty name or an invalid point are left out of the drawing.
                if (station.Name.Length > 0 && station.Point.IsValid())
                {
                    CPGraphPoint graphPoint = new CPGraphPoint(layer, styleStation, station.Point, station.Name, station.Description);
                    // The graph point takes the station's own Reference, not the coordinate object
                    // itself.
                    graphPoint.Reference = station.Reference;
                }
            }

            CPStyleLine styleSights = GetLineStyle(GraphDocStrings.FieldbookSights, settingsFieldbook.Line);
            // Entries i and i+1 form one sight. For example, four entries give the sights (0,1)
            // and (2,3). A pair is skipped when either end is null or invalid, and the skip does
            // not shift the pairing.
            for (int i = 0; i < topSights.Count; i = i + 2)
            {
                if (topSights[i] != null && topSights[i + 1] != null && topSights[i].Point.IsValid() && topSights[i + 1].Point.IsValid())
                {
                    CPGraphPolyline graphLine = new CPGraphPolyline(layer, styleSights, topSights[i].Point, topSights[i + 1].Point);
                    // The polyline refers to a CPSight built from the two end points, which ties
                    // the drawn line back to its sight data.
                    CPSight sight = new CPSight(topSights[i], topSights[i + 1]);
                    graphLine.Reference = sight;
                }
            }
        }
        
        private void GenerateTraverseDrawable(CPObjectFilter filter)
        {
            // The layers are hidden before the calculation check, so a traverse that has not been
            // calculated leaves the view with no traverse drawn.
            LayerCollection.HideAllLayers(filter.OwnerGuid);

            CPTraverseSettings settingsTraverse = Settings.SurveyingSettings.TraverseSettings;
            CPSurveyTraverse traverse = Traverses.Get(filter.MainObject.Guid);

            if (!traverse.TraverseCalculated)
            {
                return;
            }

            CPStylePoint stylePoint = GetPointStyle(GraphDocStrings.TraverseStations, settingsTraverse.StationPoint);
            CPStyleLine  styleLine  = GetLineStyle (GraphDocStrings.TraverseSights,  settingsTraverse.Line);

            // This layer takes the traverse line colour, while the other views use white.
            CPLayer layer = GetLayer(filter, GraphDocStrings.Fieldbook, settingsTraverse.Line.Color);

            CPPoint3D lastPoint3d = null;
            foreach (CPSurveyTraversePoint station in traverse.Points)
            {
                if (station.Name.Length > 0 && station.Point.IsValid())
                {
                    CPGraphPoint graphPoint = new CPGraphPoint(layer, stylePoint, station.Point, station.Name, station.Description);
                    // The station and its graph point refer to each other, which links a selection
                    // in either direction.
                    station.Reference = graphPoint;
                    graphPoint.Reference = station;
                }
                
                // The first station in the list starts the chain. Each later station is joined to
                // the one before it by a segment, in list order, whether or not it was drawn as a
                // point.
                if (lastPoint3d == null)
                {
                    lastPoint3d = new CPPoint3D(station.Point);
                }
                else
                {
                    CPPoint3D point3d = new CPPoint3D(station.Point);
                    CPGraphPolyline graphLine = new CPGraphPolyline(layer, styleLine, lastPoint3d, point3d);
                    lastPoint3d = point3d;
                }
            }
        }

        public void ExportTraverse(CPSurveyTraverse traverse, CPGraphDoc destinationGraphDoc)
        {
            CPTraverseSettings settingsTraverse = this.Settings.SurveyingSettings.TraverseSettings;
            
            // The destination's existing style is reused when it has one. Otherwise the style from
            // this document, or a new default with the same name, is copied with the destination's
            // drawing settings and added there.
            CPStylePoint stylePoint = (CPStylePoint)destinationGraphDoc.GetStyle(StyleType.Point, GraphDocStrings.TraverseStations); 
            if (stylePoint == null)
            {
                CPStylePoint blackPoint = (CPStylePoint)GetStyle(StyleType.Point, GraphDocStrings.TraverseStations);
                if (blackPoint == null) blackPoint = new CPStylePoint(GraphDocStrings.TraverseStations, "", Settings.DrawingSettings);
                stylePoint = new CPStylePoint(blackPoint, destinationGraphDoc.StyleCollection.DrawingSetting);
                destinationGraphDoc.StyleCollection.Add(stylePoint);
            }

            CPStyleLine  styleLine  = (CPStyleLine)destinationGraphDoc.GetStyle(StyleType.Line, GraphDocStrings.TraverseSights);
            if (styleLine == null)
            {
                CPStyleLine blackLine = (CPStyleLine)GetStyle(StyleType.Line, GraphDocStrings.TraverseSights);
                if (blackLine == null) blackLine = new CPStyleLine(GraphDocStrings.TraverseSights, "", Settings.DrawingSettings);
                styleLine = new CPStyleLine(blackLine, destinationGraphDoc.StyleCollection.DrawingSetting);
                destinationGraphDoc.StyleCollection.Add(styleLine);
            }

            CPLayer layer = destinationGraphDoc.LayerCollection.CurrentLayer;

            CPPoint3D lastPoint3d = null;
            List<CPGraphPoint> pontosInseridos = new List<CPGraphPoint>();
            // This is computed once, before the loop. The translation point is set only when the
            // destination has no valid one, and then only from the first exported point, because
            // setFirstPoint2 is cleared after use.
            bool setFirstPoint = !destinationGraphDoc.PtTranslation.IsValid();
            bool setFirstPoint2 = true;

            foreach (CPSurveyTraversePoint station in traverse.Points)
            {
                // An unnamed or invalid station breaks the chain. Resetting lastPoint3d means no
                // segment bridges the gap. For example, stations A, B with no name and C give the
                // points A and C, with no line between them.
                if (station.Name.Length == 0 || !station.Point.IsValid())
                {
                    lastPoint3d = null;
                    continue;
                }

                CPGraphPoint graphPoint = new CPGraphPoint(layer, stylePoint, station.Point, station.Name, station.Description);
                pontosInseridos.Add(graphPoint);
                if (setFirstPoint2)
                {
                    if (setFirstPoint)
                    {
                        destinationGraphDoc.SetTranslationPoint(graphPoint.PtOrigin);
                        setFirstPoint2 = false;
                    }
                }
                if (lastPoint3d != null)
                {
                    CPGraphPolyline graphLine = new CPGraphPolyline(layer, styleLine, lastPoint3d, station.Point);
                }
                lastPoint3d = station.Point;
            }

            // Only the points created in this call go to the decoder, and the destination is
            // marked changed afterwards.
            CPAutoConnectionDecoder pointLineDecoder = new CPAutoConnectionDecoder(pontosInseridos, destinationGraphDoc);
            pointLineDecoder.ProcessPoints();
            destinationGraphDoc.Changed = true;
        }

        private void GenerateRadialShotsDrawable(CPObjectFilter filter)
        {
            LayerCollection.HideAllLayers(filter.OwnerGuid);

            CPRadialShotsSettings settingsRadialShots = Settings.SurveyingSettings.RadialShotsSettings;
            // The radial shots set is looked up by the Guid of the filter's main object.
            CPSurveyRadialShots radialShot = RadialShots.Get(filter.MainObject.Guid);

            CPStylePoint stylePointStation   = GetPointStyle(GraphDocStrings.RadialShotStations, settingsRadialShots.StationPoint);
            CPStylePoint stylePointRadialShot = GetPointStyle(GraphDocStrings.RadialShots, settingsRadialShots.RadialShotsPoint);
            CPStyleLine  styleLine   = GetLineStyle (GraphDocStrings.RadialLines,  settingsRadialShots.Line);

            CPLayer layer = GetLayer(filter, GraphDocStrings.Fieldbook, Color.White);

            foreach (CPRadialShotStation station in radialShot.Stations)
            {
                // Each station is always drawn. Its shots are drawn only when they have a name and
                // a valid point.
                CPPoint3D stationPoint3d = new CPPoint3D(station.Position);
                CPGraphPoint graphPoint = new CPGraphPoint(layer, stylePointStation, stationPoint3d, station.Name, station.Description);
                graphPoint.Reference = station;
                station.Reference = graphPoint;

                foreach (CPSurveyRadialShotPoint shot in station.RadialShots)
                {
                    if (shot.Name.Length > 0 && shot.Point.IsValid())
                    {
                        graphPoint = new CPGraphPoint(layer, stylePointRadialShot, shot.Point, shot.Name, shot.Description);
                        shot.Reference = graphPoint;
                        graphPoint.Reference = shot;

                        // A line from the station to each shot is drawn only when the ShowLines
                        // setting is on.
                        if (settingsRadialShots.ShowLines) {
                            CPGraphPolyline graphLine = new CPGraphPolyline(layer, styleLine, stationPoint3d, new CPPoint3D(shot.Point));
                        }
                    }
                }
            }
        }

        public List<CPGraphPoint> ExportRadialShots(CPSurveyRadialShots radialShots, CPGraphDoc destinationGraphDoc)
        {
            // Both point styles follow the same pattern. The destination's style is used when
            // present. Otherwise one is built from this document's radial shots settings, added to
            // the destination and made the current point style there.
            CPStylePoint stylePointStation = (CPStylePoint)destinationGraphDoc.GetStyle(StyleType.Point, GraphDocStrings.RadialShotStations);
            if (stylePointStation == null)
            {
                CPStylePoint blackPoint = GetPointStyle(GraphDocStrings.RadialShotStations, Settings.SurveyingSettings.RadialShotsSettings.StationPoint);
                if (blackPoint == null) blackPoint = new CPStylePoint(GraphDocStrings.RadialShotStations, "", Settings.DrawingSettings);
                stylePointStation = new CPStylePoint(blackPoint, destinationGraphDoc.Settings.DrawingSettings);
                destinationGraphDoc.StyleCollection.Add(stylePointStation);
                destinationGraphDoc.StyleCollection.SetCurrentStyle(StyleType.Point, stylePointStation);
            }
            CPStylePoint stylePointRadialShot = (CPStylePoint)destinationGraphDoc.GetStyle(StyleType.Point, GraphDocStrings.RadialShots);
            if (stylePointRadialShot == null)
            {
                CPStylePoint blackPoint = GetPointStyle(GraphDocStrings.RadialShots, Settings.SurveyingSettings.RadialShotsSettings.RadialShotsPoint);
                if (blackPoint == null) blackPoint = new CPStylePoint(GraphDocStrings.RadialShots, "", Settings.DrawingSettings);
                stylePointRadialShot = new CPStylePoint(blackPoint, destinationGraphDoc.Settings.DrawingSettings);
                destinationGraphDoc.StyleCollection.Add(stylePointRadialShot);
                destinationGraphDoc.StyleCollection.SetCurrentStyle(StyleType.Point, stylePointRadialShot);
            }
            
            List<CPGraphPoint> pontosInseridos = new List<CPGraphPoint>();

            CPLayer layer = destinationGraphDoc.LayerCollection.CurrentLayer;

            CPPoint3D stationPoint3d;
            CPGraphPoint graphPoint;

            foreach (CPRadialShotStation station in radialShots.Stations)
            {
                stationPoint3d = new CPPoint3D(station.Position);
                // Station points are drawn on whichever layer is current at that moment, and they
                // are not added to the returned list.
                graphPoint = new CPGraphPoint(layer, stylePointStation, stationPoint3d, station.Name, station.Description);

                foreach (CPSurveyRadialShotPoint shot in station.RadialShots)
                {
                    if (shot.Name.Length > 0 && shot.Point.IsValid())
                    {
                        // The layer choice depends on the description extracted from the shot.
                        // When that description is empty, the shot keeps the current layer's name.
                        string description = CPAutoConnectionDecoder.ExtractDescription(shot.Description);
                        string layerName = layer.Name;
                        if (!string.IsNullOrEmpty(description))
                        {
                            // With the RadialShotsDescription option, each distinct extracted
                            // description gets its own layer. With FieldbookName, every shot goes
                            // to a layer named after this document. A missing layer is created in
                            // white.
                            switch (destinationGraphDoc.CurrentProjectDoc.Settings.CreateLevel)
                            {
                                case CreateLevelOptions.None: layerName = layer.Name; break;
                                case CreateLevelOptions.RadialShotsDescription: layerName = description; break;
                                case CreateLevelOptions.FieldbookName: layerName = Name; break;
                            }
                            List<CPLayer> layers = destinationGraphDoc.LayerCollection.Layers;
                            if (!layers.Exists(x => x.Name.Equals(layerName)))
                            {
                                destinationGraphDoc.LayerCollection.Layers.Add(
                                    new CPLayer(
                                        destinationGraphDoc,
                                        destinationGraphDoc.Guid,
                                        null,
                                        layerName,
                                        string.Empty,
                                        Color.White,
                                        1
                                    )
                                );
                            }
                        }
                        // The layer found here is made current and stays in the layer variable, so
                        // later station points in this loop go onto the last layer chosen for a
                        // shot.
                        layer = destinationGraphDoc.LayerCollection.Layers.Find(x => x.Name.Equals(layerName));
                        destinationGraphDoc.LayerCollection.SetCurrentLayer(layer);
                        graphPoint = new CPGraphPoint(layer, stylePointRadialShot, shot.Point, shot.Name, shot.Description);
                        pontosInseridos.Add(graphPoint);
                    }
                }
            }

            // Only shot points are collected, passed to the decoder and returned to the caller.
            CPAutoConnectionDecoder pointLineDecoder = new CPAutoConnectionDecoder(pontosInseridos, destinationGraphDoc);
            pointLineDecoder.ProcessPoints();
            destinationGraphDoc.Changed = true;
            return pontosInseridos;
        }

        /// <summary>
        /// Read data of stream.
        /// </summary>
        /// <param name="binStream">Binary Stream</param>
        public override void SerializeIn(BinaryReader binStream)
        {
            // The fieldbook data follows the base data in the stream, so this order has to match
            // SerializeOut.
            base.SerializeIn(binStream);
                Fieldbook.SerializeIn(binStream);
        }

        /// <summary>
        /// Write data in stream.
        /// </summary>
        /// <param name="binStream">Binary Stream</param>
        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);
            // CleanupReadings runs on the live fieldbook before it is written, so what is saved is
            // its state after cleanup.
            this.Fieldbook.CleanupReadings();
            Fieldbook.SerializeOut(binStream);
        }

        /// <summary>
        /// Replace the guid of object for new guid.
        /// </summary>
        public override Dictionary<Guid, Guid> ReplaceGuids()
        {
            // The table returned by the base is extended with the fieldbook, every traverse and
            // every radial shots set, in that order.
            Dictionary<Guid, Guid> translationTable = base.ReplaceGuids();
            ReplaceGuid(this.Fieldbook, translationTable);   

            foreach (CPSurveyTraverse traverse in this.Traverses)
            {
                ReplaceGuid(traverse, translationTable);
            }

            foreach (CPSurveyRadialShots radialShots in this.RadialShots)
            {
                ReplaceGuid(radialShots, translationTable);
            }

            return translationTable;
        }
        #endregion
    }
}
