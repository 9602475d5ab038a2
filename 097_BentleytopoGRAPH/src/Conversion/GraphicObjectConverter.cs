using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Bentley.MicroStation.InteropServices;
using Bentley.Interop.MicroStationDGN;
using Bentley.topoGRAPH.Support;
using Bentley.topoGRAPH.Core;
using Bentley.EC.Persistence;
using Bentley.topoGRAPH.ObjectCreation;
using SysaNix;
using CPGraphic.Document;
using CPGraphic.GraphObject;
using CPGraphic.GraphObject.CurveH;
using CPGraphic.GraphObject.CurveV;
using CPGraphic.Style;
using CPGraphic.Font;
using CPGraphic;
using CPGraphic.Layer;
using TortaTix.Point;
using TortaTix.BasicObjects;
using TortaTix.Roads.HorizontalAlignment;
using System.Drawing;
using CPGraphic.Pattern;
using CPGraphic.Attribute;
using Utilities = Bentley.MicroStation.InteropServices.Utilities;


namespace Bentley.topoGRAPH.Conversion
{
    /// <summary>
    /// Base class for the conversion from source Graph document objects to destination Microstation native objects.
    /// </summary>
    public class GraphicObjectConverter
    {      
        #region Variables

        private CPGraphDoc sourceGraphDoc;
        private CPGraphDoc destinationDrawingDoc;
        private Bentley.Interop.MicroStationDGN.ModelReference destModelReference;
        private CPObjectFilter filter;
        private Core.ITGModel destinationModel;
        private bool convertLayers;
        
        // Variables used to store the points that will be created after the graphic objects have been converted
        private List<CPTGPoint> tgPoints;
        private List<CPStylePointStyle> stylePointStyles;
        private List<CPGraphPoint>  graphPoints;

        #endregion

        #region Constructors

        /// <summary>
        /// Construction is private. Callers go through the static Convert, which also sets
        /// convertLayers.
        /// </summary>
        private GraphicObjectConverter(CPGraphDoc doc, CPObjectFilter filter, Core.ITGModel model)
        {
            this.sourceGraphDoc = doc;
            this.filter = filter;
            this.destinationModel = model;
            this.destModelReference = Core.Utilities.GetInteropModelReference(this.destinationModel.GetModelReference());
            this.destinationDrawingDoc = AppCfg.Instance.CurrentProjectDoc.GetDrawing(model.GetModelReference().ID);

            // Initializes the variables to store the points that will be created after the graphic objects have been converted
            this.tgPoints = new List<CPTGPoint>();
            this.stylePointStyles = new List<CPStylePointStyle>();
            this.graphPoints = new List<CPGraphPoint>();
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Converts all of the graphic objects in the Graph document to DGN objects in the active DGN model database.
        /// </summary>
        /// <param name="doc">Graph document to be converted.</param>
        /// <param name="filter">Filter options.</param>
        /// <param name="model">
        /// Model where to store the converted objects.
        /// </param>
        /// <param name="convertLayers">Flag that indicates if layers must be converted.</param>
        public static void Convert(CPGraphDoc doc, CPObjectFilter filter, Core.ITGModel model, bool convertLayers = true)
        {
            // Before start converting, it is necessary to set the current TextStyle active
            // This is due to the Microstation SDK, that when the text style is set by code it does not override the current active
            // for that reason it is necesary to force the update of the TextStyle throu a key in.
            Utilities.ComApp.CadInputQueue.SendKeyin("textstyle active");

            // A fresh converter per call keeps the queued points from mixing between calls.
            GraphicObjectConverter converter = new GraphicObjectConverter(doc, filter, model);
            converter.convertLayers = convertLayers;
            converter.Convert();
        }

        #endregion

        #region Private convert methods

        /// <summary>
        /// Converts the all of the objects in the source graph document to destination DGN format.
        /// </summary>
        private void Convert()
        {
            // The level that is active on entry is saved here, because each converted layer
            // changes the active level. It is restored at the end.
            int initialLevel = Utilities.ComApp.ActiveSettings.Level.ID;

            // Dictionary of the visible Microstation Levels
            Dictionary<uint, bool> visibleLevels = new Dictionary<uint, bool>();

            // Converts all the objects that are inside the graph document
            foreach (CPLayer layer in this.sourceGraphDoc.LayerCollection.Layers)
            {
                // A null filter converts every layer. Otherwise only layers whose OwnerGuid equals
                // the filter's OwnerGuid are converted.
                if (this.filter != null)
                {
                    if (layer.OwnerGuid.CompareTo(this.filter.OwnerGuid) != 0)
                    {
                        continue;
                    }
                }

                // Layers with no objects are skipped entirely, so no level is created or looked up
                // for them.
                if (layer.ObjectCollection.Count > 0)
                {
                    Level level = this.ConvertLayer(layer);
                    // The active level is switched per layer so that anything created with the
                    // active settings lands on that layer's level.
                    Core.Utilities.SetActiveLevel((uint)level.ID);
                    ConvertObjects(level, layer.ObjectCollection);

                    // If the layers are being converted, stores information about the level and its layer to set its visibility
                    // when all the objects has being converterd.
                    if (this.convertLayers && !visibleLevels.ContainsKey((uint)level.ID))
                    {
                        visibleLevels.Add((uint)level.ID, layer.Visible);
                    }
                }
            }

            // Create all the points that were stored in memory
            this.CreatePoints();

            // Once all the objects where converted, visibility is set
            if (this.convertLayers)
            {
                // Visibility is applied only after all objects and points exist, so a hidden
                // layer's level is still the active level while its own objects are being drawn.
                foreach (var kvp in visibleLevels)
                {
                    Core.Utilities.SetLevelVisibility(this.destinationModel, kvp.Key, kvp.Value);
                }
            }

            // Restore active level
            Core.Utilities.SetActiveLevel((uint)initialLevel);
        }

        /// <summary>
        /// Converts a layer of the source graph document to a level in the destination DGN model.
        /// </summary>
        /// <param name="layer">Layer to convert.</param>
        /// <returns>Created level.</returns>
        private Bentley.Interop.MicroStationDGN.Level ConvertLayer(CPLayer layer)
        {
            Bentley.Interop.MicroStationDGN.Application app = Utilities.ComApp;

            // If the layers are not converted, the active level is returned
            if (!this.convertLayers)
            {
               Bentley.Interop.MicroStationDGN.Level activeLevel = LevelHelper.GetActiveLevel(app.ActiveDesignFile);
               return activeLevel;
            }

            string name = layer.Name;
            // Search for the level
            Bentley.Interop.MicroStationDGN.Level level = LevelHelper.GetLevel(app.ActiveDesignFile, name);
            // If a level with the layer's name already exists, the name gets the model name as a
            // prefix. For example, layer "Roads" in model "Design" becomes "Design_Roads".
            if (level != null)
            {
                name = this.destinationModel.Name + "_" + name;
            }
            // Search for the modified name
            level = LevelHelper.GetLevel(app.ActiveDesignFile, name);
            if (level == null)
            {
                level = LevelHelper.CreateLevel(app.ActiveDesignFile, name);
                // Visibility is set here only for levels created in this call. Existing levels
                // keep their current state until the end of Convert.
                Core.Utilities.SetLevelVisibility(this.destinationModel, (uint)level.ID, layer.Visible);
            }


            return level;
        }

        /// <summary>
        /// Converts a line pattern of the source graph document to destination Microstation format.
        /// </summary>
        /// <param name="pattern">Pattern to be converted.</param>
        /// <returns>Converted line style.</returns>
        private Bentley.Interop.MicroStationDGN.LineStyle ConvertLineStyle(CPPatternLine pattern)
        {
            Bentley.Interop.MicroStationDGN.LineStyles lineStyles = Utilities.ComApp.ActiveDesignFile.LineStyles;
            Bentley.Interop.MicroStationDGN.LineStyle lineStyle = null;

            // Pattern name that corresponds to the cpgeo name in Spanish and English
            string patternName = string.Empty;

            // You need to compare with a string because FindByUniqueId method of the LineStyles class does not work
            string id = pattern.Guid.ToString().ToLower();
            // 0 is kept for patterns with no mapped number. With 0, the fallback loop only picks a
            // style numbered 0.
            int number = 0;

            if (id == "2cc2cce6-e6d5-4e9f-b4d7-0369c63f0b39")
            {
                // Dotted
                number = 1;
            }
            else if (id == "58a10937-650b-402e-b1de-b8db2864285b")
            {
                // Dashed
                number = 2;
            }
            else if (id == "f16d62ca-1196-49a9-a7e7-b6a5b9755268")
            {
                // Dot Dashed
                number = 4;
            }
            else if (id == "3e69f895-3470-43b1-b6e8-a4128efef82b" ) 
            {
                // Cerca
                patternName = "{ Cerca }";
            }
            else if (id == "99008f3f-56eb-4c2d-8a36-bae7f2355744" ) 
            {
                // Cerca Viva
                patternName =  "{ Cerca Viva }";
            }
            else if (id == "69af99c3-3ab4-4744-a86e-0267d37ce2ba" ) 
            {
                // Tapume
                patternName =  "{ Tapume }";
            }

            // Searchs the first time
            lineStyle = lineStyles.Find(pattern.Name, null);
            // The pattern's own name is tried first, and the mapped name second. patternName stays
            // empty for patterns that are not in the list above.
            if (lineStyle == null)
            {
                lineStyle = lineStyles.Find(patternName, null);
            }
            // Return the linestyle find
            if (lineStyle != null)
            {
                return lineStyle;
            }

            // LINESTYLE name not found, search in the old Microstation Database, if it contains solid line pattern
            foreach (LineStyle ls in lineStyles)
            {
                if (ls.Number == number)
                {
                    lineStyle = ls;
                    break;
                }
                if (ls.Number == 0 && lineStyle == null)
                {
                    lineStyle = ls;
                }
            }

            return lineStyle;
        }

        /// <summary>
        /// Converts a text aligment to MsdTextJustification in order to be used in Microstation element structure.
        /// </summary>
        /// <param name="alignment">TextAlignment to be converted.</param>
        /// <returns>Equivalent MsdTextJustification value.</returns>
        private MsdTextJustification Convert(TextAlignment alignment)
        {
            switch (alignment)
            {
                case TextAlignment.TopLeft:
                    return MsdTextJustification.msdTextJustificationLeftTop;
                case TextAlignment.BottomRight:
                    return MsdTextJustification.msdTextJustificationRightBottom;
                case TextAlignment.TopRight:
                    return MsdTextJustification.msdTextJustificationRightTop;
                case TextAlignment.BottomLeft:
                    return MsdTextJustification.msdTextJustificationLeftBottom;
                case TextAlignment.MiddleRight:
                    return MsdTextJustification.msdTextJustificationRightCenter;
                case TextAlignment.TopCenter:
                    return MsdTextJustification.msdTextJustificationCenterTop;
                case TextAlignment.MiddleLeft:
                    return MsdTextJustification.msdTextJustificationLeftCenter;
                case TextAlignment.BottomCenter:
                    return MsdTextJustification.msdTextJustificationCenterBottom;
                case TextAlignment.MiddleCenter:                    
                    return MsdTextJustification.msdTextJustificationCenterCenter;
                // Any alignment not listed maps to left-top.
                default:
                    
                    return MsdTextJustification.msdTextJustificationLeftTop;
            }

            
        }

        /// <summary>
        /// Converts a text properties to a textstyle in order to be used in Microstation element structure.
        /// </summary>
        /// <param name="textProperties">Text properties to be converted.</param>
        /// <returns>Equivalent text style.</returns>
        private TextStyle CreateTextStyle(string name, CPTextProperties textProperties)
        {
            TextStyle textStyle = Support.TextStyleHelper.GetTextStyle(Utilities.ComApp.ActiveDesignFile, name);

            // An existing style of this name is returned as it is. Properties are applied only
            // when the style is created, so later differing text properties under the same name
            // are not applied.
            if (textStyle == null)
            {
                textStyle = Support.TextStyleHelper.Add(Utilities.ComApp.ActiveDesignFile, name);
                // Every created style uses the INTL_ENGINEERING font, whatever font the source
                // uses.
                textStyle.Font = Utilities.ComApp.ActiveDesignFile.Fonts["INTL_ENGINEERING"];

                textStyle.Color = (int)Core.Utilities.ColorFromRGBA(this.destinationModel, 
                                                                    textProperties.Color.R,
                                                                    textProperties.Color.G,
                                                                    textProperties.Color.B,
                                                                    textProperties.Color.A);
                textStyle.Justification = this.Convert(textProperties.Alignment);
                // Source height and width are divided by 1000. For example, a height of 2500
                // becomes 2.5.
                textStyle.Height = textProperties.Height / 1000;
                textStyle.Width = textProperties.Width / 1000;
                textStyle.IsBold = textProperties.Bold;
                textStyle.IsItalic = textProperties.Italic;
                textStyle.IsUnderlined = textProperties.Underline;
                textStyle.IsOverlined = textProperties.Striked;
                // Exact node line spacing of 0 is set together with the spacing type.
                textStyle.NodeLineSpacing = 0;
                textStyle.NodeLineSpacingType = MsdTextNodeLineSpacingType.msdTextNodeLineSpacingTypeExact;
            }
            
            return textStyle;
        }

        private CPStylePointStyle ConvertPointStyle(CPStylePoint pointStyle)
        {
            
            string drawingName = this.destinationDrawingDoc.Name;
            // Style names are scoped by drawing as "drawing-style". For example, drawing "D1" and
            // style "P" give "D1-P". This lets one source style be shared by all points in the
            // same drawing.
            string styleName = drawingName + "-" + pointStyle.Name;
            CPStylePointStyle destPointStyle = (CPStylePointStyle)this.destinationDrawingDoc.GetStyle(StyleType.PointStyle, styleName);
            // Point style doesn't exists, so it is needed to be created.
            if (destPointStyle == null)
            {
                // Create the text styles first
                TextStyle nameTextStyle = this.CreateTextStyle(styleName + "-" + GraphicObjectConverterStrings.Name, 
                                                               pointStyle.GetAttributeProperties(StylePointOrder.LabelName));
                // Each label text style is named after the point style plus a suffix, so one point
                // style owns its three text styles.
                TextStyle descriptionTextStyle = this.CreateTextStyle(styleName + "-" + GraphicObjectConverterStrings.Description, 
                                                                      pointStyle.GetAttributeProperties(StylePointOrder.LabelDescription));
                TextStyle elevationTextStyle = this.CreateTextStyle(styleName + "-" + GraphicObjectConverterStrings.Elevation, 
                                                                    pointStyle.GetAttributeProperties(StylePointOrder.LabelElevation));


                // Point style in meters is created when it is used by first time
                destPointStyle = new CPStylePointStyle(styleName, "", this.destinationDrawingDoc.Settings.DrawingSettings);
                
                // Symbol settings
                destPointStyle.ShowSymbol = pointStyle.ShowSymbol;
                destPointStyle.Symbol = pointStyle.Symbol.Name;
                // The style keeps neutral rotation and scale. Each point's own rotation and scale
                // are set on its CPTGPoint in ConvertPoint.
                destPointStyle.SymbolRotation = 0;
                destPointStyle.SymbolScale = 1;
                destPointStyle.SymbolColor = pointStyle.ColorSymbol;

                // Name settings
                destPointStyle.ShowNameLabel = pointStyle.ShowName;
                destPointStyle.NameLabelTextStyleName = nameTextStyle.Name;
                // Displacements are divided by 1000 in the same way as text sizes. For example,
                // 1500 becomes 1.5.
                destPointStyle.NameLabelDisplacementX = pointStyle.NameLabelDisplacementX / 1000;
                destPointStyle.NameLabelDisplacementY = pointStyle.NameLabelDisplacementY / 1000;

                // Elevation settings
                destPointStyle.ShowElevationLabel = pointStyle.ShowDescription;
                destPointStyle.ElevationLabelTextStyleName = elevationTextStyle.Name;
                destPointStyle.ElevationLabelDisplacementX = pointStyle.ElevationLabelDisplacementX / 1000;
                destPointStyle.ElevationLabelDisplacementY = pointStyle.ElevationLabelDisplacementY / 1000;
                destPointStyle.ElevationDecimals = pointStyle.ElevationDecimals;
                destPointStyle.ElevationSeparator = pointStyle.ElevationSeparator;

                // Description settings
                destPointStyle.ShowDescriptionLabel = pointStyle.ShowDescription;
                destPointStyle.DescriptionLabelTextStyleName = descriptionTextStyle.Name;
                destPointStyle.DescriptionLabelDisplacementX = pointStyle.DescriptionLabelDisplacementX / 1000;
                destPointStyle.DescriptionLabelDisplacementY = pointStyle.DescriptionLabelDisplacementY / 1000;

                // Add the style to style collection
                this.destinationDrawingDoc.Settings.DrawingSettings.StyleCollection.Add(destPointStyle);
            }

            return destPointStyle;
        }

        private CPStyleSheetStyle ConvertSheetStyle(CPStyleSheet sheetStyle)
        {
            string drawingName = this.destinationDrawingDoc.Name;
            string styleName = drawingName + "-" + sheetStyle.Name;
            // Like point styles, sheet styles are looked up by "drawing-style" name and created
            // only when missing.
            CPStyleSheetStyle destSheetStyle = (CPStyleSheetStyle)this.destinationDrawingDoc.GetStyle(StyleType.SheetStyle, styleName);
            // Sheet style doesn't exists, so it is needed to be created.
            if (destSheetStyle == null)
            {
                // Sheet style in meters is created when it is used by first time
                destSheetStyle = new CPStyleSheetStyle(styleName, "", this.destinationDrawingDoc.Settings.DrawingSettings, 
                                                       sheetStyle.Height, sheetStyle.Width);
                destSheetStyle.MeshType = sheetStyle.MeshType;
                destSheetStyle.MeshCrossSize = sheetStyle.MeshCrossSize;
                destSheetStyle.ShowTop = sheetStyle.ShowTop;
                destSheetStyle.ShowBottom = sheetStyle.ShowBottom;
                destSheetStyle.ShowLeft = sheetStyle.ShowLeft;
                destSheetStyle.ShowRight = sheetStyle.ShowRight;
                destSheetStyle.ShowMesh = sheetStyle.ShowMesh;
                destSheetStyle.HorizontalLabel = sheetStyle.HorizontalLabel;
                destSheetStyle.VerticalLabel = sheetStyle.VerticalLabel;

                // Add the style to style collection
                this.destinationDrawingDoc.Settings.DrawingSettings.StyleCollection.Add(destSheetStyle);
            }

            return destSheetStyle;
        }


        /// <summary>
        /// Converts the objects in the given source CPGraphObject collection to the destination Microstation format.
        /// </summary>
        /// <param name="collection">Source objects collection.</param>
        private void ConvertObjects(Level level, CPGraphObjCollection objects, List<CPGraphLabel> blockLabels = null)
        {
            foreach(CPGraphObject obj in objects)
            {
                switch (obj.GraphType)
                {
                    case GraphType.Pixel:
                        this.ConvertPixel((CPGraphPixel)obj, level);
                        break;
                    case GraphType.Point:
                        try
                        {
                            this.ConvertPoint((CPGraphPoint)obj, level);
                        }
                        catch (OutOfMemoryException outOfMemoryException)
                        {
                            // The exception is rethrown with a specific message, and the original
                            // is kept as the inner exception.
                            throw new OutOfMemoryException(GraphicObjectConverterStrings.OutOfMemoryExceptionMessage, outOfMemoryException);
                        }
                        break;
                    case GraphType.Polyline:
                        CPGraphPolyline polyline = (CPGraphPolyline)obj;
                        int elementId = this.ConvertLine((CPGraphPolyline)obj, level);
                        // The breakline type is written only when an element was actually created,
                        // meaning the id is positive.
                        if (elementId > 0 && polyline.IsMandatoryLine)
                        {
                            // The mandatory line have a different symbology from other lines
                            TGXAttribute.WriteDTMLineType(this.destinationModel, topoGRAPH_DTMLINETYPE.Breakline, (ulong)elementId);
                        }
                        break;
                    case GraphType.PolyServ:
                        CPGraphPolyline polyServ = (CPGraphPolyline)obj;
                        if (polyServ.PolylineType == TortaTix.PolylineType.Multiline)
                        {
                            CPPatternLine construcPattern = polyServ.GetLineAttribute(0).PatternLine;

                            // Take out two points at once from the servpoly
                            for (int pt = 0; pt < polyServ.NumPoints; pt += 2)
                            {
                                // Create the polyline from the two extreme points to draw the construction line
                                CPPoint3DCollection linePoints = new CPPoint3DCollection();
                                linePoints.Add(polyServ.GetPoints()[pt]);
                                linePoints.Add(polyServ.GetPoints()[pt + 1]);

                                // Convert the new polyline with only two points
                                ConvertPolyline(linePoints, polyServ.Guid, polyServ.LineColor, level, construcPattern, polyServ.Construction);
                            }
                        }
                        else
                        {
                            int servElementId = this.ConvertPolyline(polyServ, level);

                            if (servElementId > 0 && polyServ.IsMandatoryLine)
                            {
                                // The mandatory line have a different symbology from other lines
                                TGXAttribute.WriteDTMLineType(this.destinationModel, topoGRAPH_DTMLINETYPE.Breakline, (ulong)servElementId);
                            }
                        }
                        break;
                    case GraphType.Spline:
                        this.ConvertSpline((CPGraphSpline)obj, level);
                        break;
                    case GraphType.Arc:
                        this.ConvertArc((CPGraphArc)obj, level);
                        break;
                    case GraphType.Circle:
                        this.ConvertCircle((CPGraphArc)obj, level);
                        break;
                    case GraphType.Clothoid:
                        this.ConvertClothoid((CPGraphClothoid)obj, level);
                        break;
                    case GraphType.Block:
                    case GraphType.CurveHCollection:
                    case GraphType.CurveVCollection:
                        // if there aren't objects don't call the ConvertBlock because it will fail when a type doesn't have any objects
                        CPGraphBlock graphBlock = (CPGraphBlock)obj;
                        // Empty blocks are skipped, because ConvertBlock reads ObjCollection[0].
                        if (graphBlock.ObjCollection.Count > 0)
                        {
                            ConvertBlock((CPGraphBlock)obj, level);
                        }
                        break;
                    case GraphType.CurveHTangent:
                        ConvertCurveHTangent((CPGraphCurveHTangent)obj, level);
                        break;
                    case GraphType.CurveHCircular:
                        ConvertCurveHCircular((CPGraphCurveHCircular)obj, level);
                        break;
                    case GraphType.Label:
                        ConvertLabel((CPGraphLabel)obj, level);
                        // Labels are collected in conversion order so that ConvertBlock can match
                        // them, one for one, to the text sub-elements of the created cell.
                        if (blockLabels != null)
                        {
                            blockLabels.Add((CPGraphLabel)obj);
                        }
                        break;
                    case GraphType.CurveHSpiral:
                        ConvertCurveHSpiral((CPGraphCurveHSpiral)obj, level);
                        break;
                    case GraphType.CurveVTangent:
                        ConvertVTangent((CPGraphCurveVGradient)obj, level);
                        break;
                    case GraphType.CurveVCircular:
                        ConvertVCircular((CPGraphCurveVCircular)obj, level);
                        break;
                    case GraphType.CurveVParabole:
                        ConvertVParabola((CPGraphCurveVParabola)obj, level);
                        break;
                    case GraphType.Sheet:
                        ConvertSheet((CPGraphSheet)obj, level);
                        break;

                    // These types are not converted. Only their type name is reported as a debug
                    // message.
                    case GraphType.Image:
                    case GraphType.Rectangle:
                    case GraphType.ServCircArc:
                    case GraphType.ServRecArc:
                        TGApplication.Instance.WindowManager.DebugMessage(obj.GraphType.ToString());
                        break;
                }
            }


        }
        
        /// <summary>
        /// Converts the graph pixel to a DGN element and returns its id.
        /// </summary>
        /// <param name="pixel">Pixel to be converted to microstation format.</param>
        /// <returns>Created element Id.</returns>
        private int ConvertPixel(CPGraphPixel pixel, Bentley.Interop.MicroStationDGN.Level level)
        {
            // A null level is passed on as level id 0.
            int levelId = 0;
            if (level != null)
            {
                levelId = level.ID;
            }

            Bentley.topoGRAPH.Core.ITGObjectConverter converter = TGApplication.Instance.ObjectConverter;

            // Convert the element
            int elementId = converter.ConvertPixel(this.destinationModel, pixel.PtOrigin, pixel.Color, pixel.Guid, levelId, 0, pixel.Construction);

            return elementId;
        }

        private void ConvertPoint(CPGraphPoint point, Bentley.Interop.MicroStationDGN.Level layer = null)
        {
            // Convert the point style
            CPStylePoint source = (CPStylePoint)point.Style;
            CPStylePointStyle destinationStyle = this.ConvertPointStyle(source);

            // Set the attributes with the properties that are not set in the Point Style
            PointElementSettings destinationSettings = destinationStyle.ToPointElementSettings();

            PointElementData data = new PointElementData();
            {
                data.Guid = point.Guid;
                data.X = point.PtOrigin.X;
                data.Y = point.PtOrigin.Y;
                data.Z = point.PtOrigin.Z; 
                data.Name = point.Name;
                data.Description = point.Description;
            }
                     
            // The point is only prepared here. Creation of its element is deferred to
            // CreatePoints.
            CPTGPoint tgpoint = new CPTGPoint(this.destinationDrawingDoc, 
                                             new CPPoint(point.PtOrigin), destinationSettings, 
                                             data,
                                             this.destinationModel, destinationStyle.Name);

            // We don't have to ignore the labels' visibility because the point style has those
            // properties, so we just need to assign the same values with the accuracy
            // of the HCU-Metre conversion.
            {
                tgpoint.ShowSymbol = point.ShowSymbol;
                tgpoint.CellName = point.Symbol.Name;
                tgpoint.SymbolScale = point.SymbolScale;
                // The rotation is passed in radians.
                tgpoint.SymbolRotation = point.SymbolRotation.Radian;
                tgpoint.SymbolColor = point.SymbolColor;
                
                // Name
                tgpoint.ShowName = point.ShowName;
                tgpoint.NameText = point.Name;
                tgpoint.NameTextStyleName = destinationSettings.NameTextStyleName;
                // Per-point displacements are divided by 1000 here as well, so they match the
                // style values.
                tgpoint.NameHorizontalDisplacement = point.NameLabelDisplacementX / 1000;
                tgpoint.NameVerticalDisplacement = point.NameLabelDisplacementY / 1000;

                // Elevation
                tgpoint.ShowElevation = point.ShowElevation;
                tgpoint.ElevationTextStyleName = destinationSettings.ElevationTextStyleName;
                tgpoint.ElevationDecimals = point.ElevationDecimals;
                tgpoint.ElevationSeparator = point.ElevationSeparator;
                tgpoint.ElevationHorizontalDisplacement = point.ElevationLabelDisplacementX / 1000;
                tgpoint.ElevationVerticalDisplacement = point.ElevationLabelDisplacementY / 1000;

                // Description
                tgpoint.ShowDescription = point.ShowDescription;
                tgpoint.DescriptionText = point.Description;
                tgpoint.DescriptionTextStyleName = destinationSettings.DescriptionTextStyleName;
                tgpoint.DescriptionHorizontalDisplacement = point.DescriptionLabelDisplacementX / 1000;
                tgpoint.DescriptionVerticalDisplacement = point.DescriptionLabelDisplacementY / 1000;

                // With no level, LevelName is left unset.
                if(layer != null)
                {
                    tgpoint.LevelName = layer.Name;
                }
            }

            // Only points that DrawPoint2 accepts reach the three queues below, so CreatePoints
            // never receives a point that failed to draw.
            if (!tgpoint.DrawPoint2())
            {
                return;
            }

            // Saves the info in memory to create them later
            // The point creation was postponed for a problem with the sheet conversion.
            // when it was converted, the sheet was assigned to the number of the construction element
            // of the points that were created in between the graphic objects conversion.
            // That was the reason the construction data of the sheet was removed when the first point construction
            // data was added.
            this.tgPoints.Add(tgpoint);
            this.stylePointStyles.Add(destinationStyle);
            this.graphPoints.Add(point);
        }

        private void CreatePoints()
        {
            // Indicate that points are being created right now
            TGApplication.GetInstanceAs<TGApplication>().AddInEvents.IsCreatingPoints = true;

            // Return if there aren't points to create
            if (this.tgPoints.Count == 0)
            {
                TGApplication.GetInstanceAs<TGApplication>().AddInEvents.IsCreatingPoints = false;
                return;
            }

            try
            {
                // The EC connection must be open before the change set is built and committed to
                // destinationModel.ECConnection below.
                this.destinationModel.InitECConnection();

                // Create the point in microstation
                ChangeSet changeSet = new ChangeSet();
                IntPtr model = this.destinationModel.GetModelReference().DgnModelRefIntPtr;

                // The one index i is used for tgPoints, stylePointStyles and graphPoints. This
                // relies on ConvertPoint always adding to the three lists in step.
                for (int i = 0; i < tgPoints.Count; i++)
                {
                    CPTGPoint tgpoint = tgPoints[i];

                    ulong elementId = TGApplication.Instance.ElementFactory.CreatePoint(this.destinationModel, 
                                                                                         (uint)tgpoint.ElementId, 
                                                                                         stylePointStyles[i].Name,
                                                                                         stylePointStyles[i].NameLabelTextStyleName,
                                                                                         stylePointStyles[i].DescriptionLabelTextStyleName,
                                                                                         stylePointStyles[i].ElevationLabelTextStyleName,
                                                                                         graphPoints[i], changeSet);
                                        
                    // Construction data for the point element is written only after CreatePoint
                    // has returned the element id it attaches to.
                    byte[] data = tgpoint.SaveToMemory();
                    // Create the construction data for the point
                    TGXAttribute.AddConstructionData(this.destinationModel, data, data.Length, elementId, tgpoint.ConstructionDataType);

                    // Create the construction data for the corresponding lables
                    byte[] labelTextData = tgpoint.SaveTextDataToMemory();
                    TGXAttribute.AddConstructionData(this.destinationModel, labelTextData, labelTextData.Length,
                                                     tgpoint.NameElementId,
                                                     topoGRAPH_CONSTRUCTIONDATATYPE.Point_Text);
                    TGXAttribute.AddConstructionData(this.destinationModel, labelTextData, labelTextData.Length,
                                                     tgpoint.ElevationElementId,
                                                     topoGRAPH_CONSTRUCTIONDATATYPE.Point_Text);
                    TGXAttribute.AddConstructionData(this.destinationModel, labelTextData, labelTextData.Length,
                                                     tgpoint.DescriptionElementId,
                                                     topoGRAPH_CONSTRUCTIONDATATYPE.Point_Text);
                    
                    // Set its visibility according to the point style settings
                    tgpoint.SetElementsVisibility(model);
                }

                // Commit the changes
                PersistenceService persistenceService = PersistenceServiceFactory.GetService();
                // All created points are committed in a single change set after the loop, not one
                // commit per point.
                persistenceService.CommitChangeSet(this.destinationModel.ECConnection, changeSet);
            }
            catch (System.Exception)
            {
                TGApplication.GetInstanceAs<TGApplication>().AddInEvents.IsCreatingPoints = false;
                throw;
            }

            // Indicate that points are not being created right now
            TGApplication.GetInstanceAs<TGApplication>().AddInEvents.IsCreatingPoints = false;
        }

        private int ConvertLine(CPGraphPolyline line, Bentley.Interop.MicroStationDGN.Level level)
        {
            return this.ConvertLine(line.Line, line.Guid, line.LineColor, level, line.LinePattern, line.Construction);
        }

        private int ConvertLine(CPLine line, Guid guid, Color color, Bentley.Interop.MicroStationDGN.Level level, CPPatternLine pattern, bool construction)
        {
            int levelId = 0;
            if (level != null)
            {
                levelId = level.ID;
            }

            Bentley.topoGRAPH.Core.ITGObjectConverter converter = TGApplication.Instance.ObjectConverter;
            int elementId = converter.ConvertLine(this.destinationModel, line, color, guid, levelId, this.ConvertLineStyle(pattern).Number, construction);

            return elementId;
        }

        private int ConvertArc(CPGraphArc arc, Bentley.Interop.MicroStationDGN.Level level)
        {
            return this.ConvertArc(arc.Arc, arc.Guid, arc.LineColor, level, arc.LinePattern, arc.Construction);
        }

        private int ConvertArc(CPArc arc, Guid guid, Color color, Bentley.Interop.MicroStationDGN.Level level, CPPatternLine pattern, bool construction)
        {
            int levelId = 0;
            if (level != null)
            {
                levelId = level.ID;
            }

            Bentley.topoGRAPH.Core.ITGObjectConverter converter = TGApplication.Instance.ObjectConverter;
            int elementId = converter.ConvertArc(this.destinationModel, arc, color, guid, levelId, this.ConvertLineStyle(pattern).Number, construction);

            return elementId;
        }

        private int ConvertCircle(CPGraphArc circle, Bentley.Interop.MicroStationDGN.Level level)
        {
            int levelId = 0;
            if (level != null)
            {
                levelId = level.ID;
            }

            Bentley.topoGRAPH.Core.ITGObjectConverter converter = TGApplication.Instance.ObjectConverter;

            CPPatternLine pattern = circle.GetLineAttribute(0).PatternLine;
            int elementId = converter.ConvertCircle(this.destinationModel, circle.Arc, circle.LineColor, circle.Guid, levelId, this.ConvertLineStyle(pattern).Number, circle.Construction);

            return elementId;
        }

        private int ConvertPolyline(CPGraphPolyline poly, Bentley.Interop.MicroStationDGN.Level level)
        {
            return this.ConvertPolyline(poly.Polyline.Points, poly.Guid, poly.LineColor, level, poly.GetLineAttribute(0).PatternLine, poly.Construction);
        }

        private int ConvertPolyline(CPPoint3DCollection points, Guid guid, Color color, Bentley.Interop.MicroStationDGN.Level level, CPPatternLine pattern, bool construction)
        {
            int levelId = 0;
            if (level != null)
            {
                levelId = level.ID;
            }

            Bentley.topoGRAPH.Core.ITGObjectConverter converter = TGApplication.Instance.ObjectConverter;
            Bentley.Interop.MicroStationDGN.LineStyle lineStyle = this.ConvertLineStyle(pattern);
            // Convert the element
            int elementId = converter.ConvertPolyline(this.destinationModel, points, color, guid, levelId, lineStyle.Number, construction);

            return elementId;
        }

        private int ConvertSpline(CPGraphSpline spline, Bentley.Interop.MicroStationDGN.Level level)
        {
            int levelId = 0;
            if (level != null)
            {
                levelId = level.ID;
            }

            Bentley.topoGRAPH.Core.ITGObjectConverter converter = TGApplication.Instance.ObjectConverter;
            Bentley.Interop.MicroStationDGN.LineStyle lineStyle = this.ConvertLineStyle(spline.LinePattern);
            // Convert the element
            int elementId = converter.ConvertBSpline(this.destinationModel, spline.Spline.Points.ToArray(), 
                                                     spline.LineColor, spline.Guid, levelId, lineStyle.Number, spline.Construction);

            return elementId;
        }

        private int ConvertLabel(CPGraphLabel label, Bentley.Interop.MicroStationDGN.Level level)
        {
            CPAttributeLabel labelAttribute = label.GetLabelAttribute(0);

            string drawingName = this.destinationDrawingDoc.Name;
            string styleName = drawingName + "-" + label.Style.Name;

            // Set the active text style for the label in Microstation
            Bentley.Interop.MicroStationDGN.TextStyle textStyle = this.CreateTextStyle(styleName, label.GetLabelAttribute(0).GetTextProperties());
            // The text style must be active before ConvertText runs, so that the new text element
            // picks it up.
            Utilities.ComApp.ActiveSettings.TextStyle = textStyle;
            // Set the justification for the label when the label is aligned anchored "long and lat"
            this.SetTextStyleJustification(styleName, labelAttribute.Alignment);

            // Scale the dimensions to microstation world coordinates
            labelAttribute.SizeWorld(this.sourceGraphDoc.CurrentScale);

            Core.ITGObjectConverter converter = TGApplication.Instance.ObjectConverter;

            int levelId = 0;
            if (level != null)
            {
                levelId = level.ID;
            }

            // Convert Label Height and Width from Normal Scale to Project Scale
            double width = labelAttribute.Width / this.destinationModel.AnnotationScale;
            double height = labelAttribute.Height / this.destinationModel.AnnotationScale;

            // Convert the label
            int elementId = converter.ConvertText(this.destinationModel, label.Value, label.PtOrigin,
                                                  labelAttribute.Rotation, width, height, 
                                                  label.LabelColor, label.Guid, levelId, label.Construction);

            // Fix Width & Height bug. For some reason if TextStyle width is set to 1 and text size to 2 
            // the INTL_ENGINEERING font with this relation doesnt work well for writing pieces. 
            // To fix this we add correct width and height after writing
            if (elementId > 1)
            {
                // The model is found again by the destination drawing name in order to fetch the
                // written element.
                Core.ITGModel model = TGApplication.GetInstanceAs<TGApplication>().ModelManager.FindModel(this.destinationDrawingDoc.Name);

                Bentley.Interop.MicroStationDGN.ModelReference modelRef = Core.Utilities.GetInteropModelReference(model.GetModelReference());
                long textElementId = elementId;
                Element textElem = modelRef.GetElementByID(ref textElementId);
                TextElement textElement = (TextElement)textElem;

                // Set our own Width & Height after element was writen
                textElement.TextStyle.Width = width;
                textElement.TextStyle.Height = height;
                // Rewrite is required for the changed style sizes to be stored on the element.
                textElement.Rewrite();
            }

            return elementId;
        }

        /// <summary>
        /// Sets the justification type of the current Microstation text style.
        /// </summary>
        /// <param name="styleName">Text Style Name to be changed.</param>
        /// <param name="justification">Text alignment that corresponds to the Microstation</param>
        private void SetTextStyleJustification(string styleName, TextAlignment justification)
        {
            // Build the correct justification string 
            // In order to set the justification properly in Microstation
            // it is need to do a KeyIn of the command textstyle singlelinejust...
            // so this is the way the command is created.

            // only those aligments are used in FileGeo
            string just = "";
            
            switch(justification)
            {
                case TextAlignment.TopLeft:
                    just = "lefttop";
                    break;
                case TextAlignment.TopCenter:
                    just = "centertop";
                    break;                    
                case TextAlignment.TopRight:
                    just = "righttop";
                    break;
                case TextAlignment.MiddleLeft:
                    just = "leftcenter";
                    break;
                case TextAlignment.MiddleCenter:
                    just = "centercenter";
                    break;
                case TextAlignment.MiddleRight:
                    just = "rightcenter";
                    break;
                case TextAlignment.BottomLeft:
                    just = "leftbottom";
                    break;
                case TextAlignment.BottomCenter:
                    just = "centerbottom";
                    break;
                case TextAlignment.BottomRight:
                    just = "rightbottom";
                    break;
            }

            // Builds a key-in such as: textstyleset singlelinejust lefttop "D1-Label". An
            // alignment missing from the switch leaves the justification word empty.
            string keyin = String.Format("textstyleset singlelinejust {0} \"{1}\"", just, styleName);
            Utilities.ComApp.CadInputQueue.SendKeyin(keyin);
        }

        private int ConvertClothoid(CPGraphClothoid clothoid, Bentley.Interop.MicroStationDGN.Level level)
        {
            return this.ConvertClothoid(clothoid.Clothoid, clothoid.Guid, clothoid.LineColor, level, clothoid.LinePattern, clothoid.Construction);
        }

        private int ConvertClothoid(CPClothoid clothoid, Guid guid, Color color, Bentley.Interop.MicroStationDGN.Level level, CPPatternLine pattern, bool construction)
        {
            int levelId = 0;
            if (level != null)
            {
                levelId = level.ID;
            }

            Bentley.topoGRAPH.Core.ITGObjectConverter converter = TGApplication.Instance.ObjectConverter;
            int elementId = converter.ConvertClothoid(this.destinationModel, clothoid, color, guid, levelId, this.ConvertLineStyle(pattern).Number, construction);

            return elementId;
        }

        private int ConvertBlock(CPGraphBlock block, Bentley.Interop.MicroStationDGN.Level level)
        {
            Bentley.topoGRAPH.Core.ITGObjectConverter converter = TGApplication.Instance.ObjectConverter;

            // If block contains a Complex in it
            if (block.ObjCollection[0].GraphType == GraphType.CurveHCircular ||
                block.ObjCollection[0].GraphType == GraphType.CurveHTangent ||
                block.ObjCollection[0].GraphType == GraphType.CurveHSpiral)
            {
                // Generate a complex in microstation. It is the same block but there is no option to make it complex
                converter.ConvertComplexBegin(this.destinationModel);
                // Children are converted with a null level (id 0). The complex as a whole receives
                // the block's level in ConvertComplexEnd.
                ConvertObjects(null, block.ObjCollection);
                int levelId = 0;
                if (level != null)
                {
                    levelId = level.ID;
                }
                return converter.ConvertComplexEnd(this.destinationModel, levelId, block.Construction);
            }
            else
            {
                // This list collects the block's labels in order, so they can be matched to the
                // cell's text sub-elements after the cell is closed.
                List<CPGraphLabel> blockLabels = new List<CPGraphLabel>();
                // This conversion method enables the nesting of DGN cells
                converter.ConvertBlockBegin(this.destinationModel, block.PtOrigin);
                // Children between ConvertBlockBegin and ConvertBlockEnd become members of one
                // cell, and nested blocks nest as cells.
                this.ConvertObjects(level, block.ObjCollection, blockLabels);
                int levelId = 0;
                if (level != null)
                {
                    levelId = level.ID;
                }
                int elementId = converter.ConvertBlockEnd(this.destinationModel, levelId, block.Construction);

                // Adjust the label Font dimensions and alignment
                Bentley.Interop.MicroStationDGN.ModelReference modelRef = Core.Utilities.GetInteropModelReference(this.destinationModel.GetModelReference());
                long cellElementId = elementId;
                CellElement cellElement = (CellElement)modelRef.GetElementByID(ref cellElementId);
                // j counts only text sub-elements. The n-th text element is paired with the n-th
                // collected label. Text elements beyond the label count are left unchanged.
                int j = 0;

                ElementEnumerator elementEnumerator = cellElement.GetSubElements();
                while (elementEnumerator.MoveNext())
                {
                    // Adjust only the text elements of the cell that is being evaluated.
                    if (elementEnumerator.Current.Type == MsdElementType.msdElementTypeText)
                    {
                        TextElement textElement = elementEnumerator.Current.AsTextElement();

                        if (j < blockLabels.Count)
                        {
                            CPAttributeLabel labelAttribute = blockLabels[j].GetLabelAttribute(0);
                            // Set our own Width & Height after element was writen
                            textElement.TextStyle.Width = labelAttribute.Width / this.destinationModel.AnnotationScale;
                            textElement.TextStyle.Height = labelAttribute.Height / this.destinationModel.AnnotationScale;
                            textElement.TextStyle.Justification = (MsdTextJustification)TGApplication.Instance.ElementFactory.ConvertTextAlignment(labelAttribute.Alignment);
                                                                                                                 
                            textElement.Rewrite();
                        }
                        j++;
                    }
                }

                return elementId; // It is a cell
            }
        }

        private int ConvertCurveHTangent(CPGraphCurveHTangent tangent, Bentley.Interop.MicroStationDGN.Level level)
        {
            Color color = tangent.GetLineAttribute(0).Color;
            return this.ConvertLine(((CPCurveHTangent)tangent.Curve).Line, tangent.Guid, color, level, tangent.GetLineAttribute(0).PatternLine, tangent.Construction);
        }

        private int ConvertCurveHCircular(CPGraphCurveHCircular circular, Bentley.Interop.MicroStationDGN.Level level)
        {     
            Color color = circular.GetLineAttribute(0).Color;
            return this.ConvertArc(((CPCurveHCircular)circular.Curve).Arc, circular.Guid, color, level, circular.GetLineAttribute(0).PatternLine, circular.Construction);
        }

        private int ConvertCurveHSpiral(CPGraphCurveHSpiral spiral, Bentley.Interop.MicroStationDGN.Level level)
        {
            Color color = spiral.GetLineAttribute(0).Color;
            return this.ConvertClothoid(((CPCurveHSpiral)spiral.Curve).Clothoid, spiral.Guid, color, level, spiral.GetLineAttribute(0).PatternLine, spiral.Construction);
        }

        private int ConvertVTangent(CPGraphCurveVGradient gradient, Bentley.Interop.MicroStationDGN.Level level)
        {
            // The filter is passed when getting the distorted profile points, and the curve is
            // drawn as a polyline through them. The same applies to the circular and parabola
            // methods below.
            CPPoint3DCollection distortedPoints = gradient.GetDistortedPoints(this.filter);
            Color color = gradient.GetLineAttribute(0).Color;
            return this.ConvertPolyline(distortedPoints, gradient.Guid, color, level, gradient.GetLineAttribute(0).PatternLine, gradient.Construction);
        }

        private int ConvertVCircular(CPGraphCurveVCircular circular, Bentley.Interop.MicroStationDGN.Level level)
        {
            CPPoint3DCollection distortedPoints = circular.GetDistortedPoints(this.filter);
            Color color = circular.GetLineAttribute(0).Color;
            return this.ConvertPolyline(distortedPoints, circular.Guid, color, level, circular.GetLineAttribute(0).PatternLine, circular.Construction);
        }

        private int ConvertVParabola(CPGraphCurveVParabola parabola, Bentley.Interop.MicroStationDGN.Level level)
        {
            CPPoint3DCollection distortedPoints = parabola.GetDistortedPoints(this.filter);
            Color color = parabola.GetLineAttribute(0).Color;
            return this.ConvertPolyline(distortedPoints, parabola.Guid, color, level, parabola.GetLineAttribute(0).PatternLine, parabola.Construction);
        }

        private int ConvertSheet(CPGraphSheet graphSheet, Bentley.Interop.MicroStationDGN.Level level)
        {
            CPStyleSheet sheetStyle = (CPStyleSheet)graphSheet.Style;
            CPStyleSheetStyle destinationStyle = this.ConvertSheetStyle(sheetStyle);
            
            // Create the sheet geometric object
            Core.ITGModel model = TGApplication.GetInstanceAs<TGApplication>().ModelManager.FindModel(this.destinationDrawingDoc.Name);

            // The sheet origin takes X and Y from the source and always uses Z = 0.
            CPSheet sheet = new CPSheet( new CPPoint3D(graphSheet.PtOrigin.X, graphSheet.PtOrigin.Y, 0) );

            // Creates the structure to draw the sheet
            CPTGSheet tgSheet = new CPTGSheet(this.destinationDrawingDoc, sheet, graphSheet.Rotation.Radian,
                                              graphSheet.MeshType, graphSheet.MeshCrossSize,
                                              graphSheet.ShowMesh, graphSheet.ShowTop,
                                              graphSheet.ShowBottom, graphSheet.ShowLeft, graphSheet.ShowRight,
                                              graphSheet.HorizontalLabel, graphSheet.VerticalLabel,
                                              destinationStyle.Name, destinationStyle.LineElementTemplate, destinationStyle.LabelTextStyleName);
            tgSheet.Model = model;

            // Create the sheet elements
            List<Element> sheetElements = tgSheet.DrawSheet();

            // -1 is returned when the sheet produced no elements. Nothing is created in that case.
            if (sheetElements == null || sheetElements.Count == 0)
            {
                return -1;
            }
            
            // Create the complex
            Bentley.Interop.MicroStationDGN.Point3d origin = Utilities.ComApp.Point3dFromXYZ(sheet.PtOrigin.X, sheet.PtOrigin.Y, sheet.PtOrigin.Z);
            
            // The EC connection is opened before CreateSheet, which returns an EC instance.
            model.InitECConnection();

            Bentley.ECObjects.Instance.IECInstance instance = null;
            ulong elementId = TGApplication.Instance.ElementFactory.CreateSheet(model, "Sheet_Element",
                                                                                                 sheetElements.ToArray(),
                                                                                                 origin, 
                                                                                                 (Math.PI / 2) - graphSheet.Rotation.Radian, 
                                                                                                 false, out instance, 
                                                                                                 destinationStyle.Name, destinationStyle.LineElementTemplate, destinationStyle.LabelTextStyleName, 
                                                                                                 graphSheet);

            // Assign the sheet to the given level
            if (level != null)
            {
                Bentley.Interop.MicroStationDGN.ModelReference modelRef = Core.Utilities.GetInteropModelReference(model.GetModelReference());
                long complexElementId = (int)elementId;
                Element complexElem = modelRef.GetElementByID(ref complexElementId);
                complexElem.Level = level;
                complexElem.Rewrite();
            }

            // Store info for further use
            {
                // ElementId is stored before the template, text style and construction data are
                // written against that same element.
                tgSheet.ElementId = elementId;
                tgSheet.SetElementTemplateAndTextStyle((long)elementId, model, tgSheet.LineTemplateName, tgSheet.TextStyleName);
                tgSheet.WriteConstructionData(model, elementId);
            }

            return (int)elementId;
        }
        #endregion
    }
}
