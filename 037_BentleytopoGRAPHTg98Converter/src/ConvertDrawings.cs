/*
 * Converts a native drawing document, reached through raw pointers and Module1 calls, into
 * CPGraphDoc documents: the plan view goes into result.GraphDoc and, when the native document has
 * them, profile and cross-section views go into separate documents in result.AditionalInfo. The
 * Create methods build each extra document, convert its layers for view number 2 or 3 and copy
 * styles from the plan document. The Convert*View methods then set the shared scale fields from
 * the target document and convert that view's content. Those fields are passed to every native
 * point query, so each view must set them before converting. Group objects become CPGraphBlocks
 * whose children are converted recursively into the block.
 */
namespace Bentley.topoGRAPH.Tg98Converter
{
    using System;
    using System.Runtime.InteropServices;
    using System.Security.Permissions;
    using TortaTix;
    using TortaTix.Point;
    using CPGraphic.Layer;
    using CPGraphic.Font;
    using CPGraphic.Style;
    using CPGraphic.Document;
    using CPGraphic.GraphObject;
    /// <summary>
    /// Class for drawings convertion.
    /// </summary>
    public partial class ConvertDrawings
    {
        /// <summary>
        /// Holds every output document, the plan one and the optional profile and sections ones. A
        /// view method sets its document to null when the view produced nothing.
        /// </summary>
        private ConvertionResult<DrawingInfo> result;
        unsafe CTgInfoDado* info;
        unsafe CTgMetaDocDado* docDado;
        unsafe CTgDesenhoDoc* tgDesenhoDoc;
        /// <summary>
        /// drawingScale, horizontalScale and verticalScale are overwritten by whichever view method
        /// ran last. Every native point query made while converting objects reads them.
        /// </summary>
        double drawingScale;
        double horizontalScale;
        double verticalScale;
        bool isPlant;

        /// <summary>
        /// Constructor.
        /// </summary>
        public ConvertDrawings()
        {
            // The constructor only sets isPlant. The native document pointers must be assigned
            // before any conversion method dereferences them.
            this.isPlant = true;
        }

        unsafe private void CreateProfileDrawing()
        {
            // The drawing document pointer is reinterpreted as the meta document type that the
            // view test expects.
            if (Module1.HasProfileView((CTgMetaDocDado*)tgDesenhoDoc) != 0)
            {
                string emptyStr = string.Empty;
                // The document uses a fixed base scale of 1000, and its X and Y profile scales are
                // copied from the native document. ConvertProfileView later reads these same
                // values back into the shared scale fields.
                result.AditionalInfo.ProfileGraphDoc = Common.CreateGrafDocInstance("Profile", emptyStr, emptyStr, Common.ConvertionType.Drawing);
                result.AditionalInfo.ProfileGraphDoc.CurrentScale = 1000;
                result.AditionalInfo.ProfileGraphDoc.CurrentScaleProfileX = Module1.GetProfileHorizontalScale(tgDesenhoDoc);
                result.AditionalInfo.ProfileGraphDoc.CurrentScaleProfileY = Module1.GetProfileVerticalScale(tgDesenhoDoc);
                this.ConvertLayers(2, result.AditionalInfo.ProfileGraphDoc);
                // CopyStyles looks styles up in result.GraphDoc, so the plan document must still
                // be non-null when this runs.
                this.CopyStyles(result.GraphDoc, result.AditionalInfo.ProfileGraphDoc);
            }
        }

        unsafe private void CreateCrossSectionDrawing()
        {
            if (Module1.HasCrossSectionView((CTgMetaDocDado*)tgDesenhoDoc) != 0)
            {
                string emptyStr = string.Empty;
                result.AditionalInfo.SectionsGraphDoc = Common.CreateGrafDocInstance("Sections", emptyStr, emptyStr, Common.ConvertionType.Drawing);
                result.AditionalInfo.SectionsGraphDoc.CurrentScale = 1000;
                result.AditionalInfo.SectionsGraphDoc.CurrentScaleProfileX = Module1.GetSectionsHorizontalScale(tgDesenhoDoc);
                result.AditionalInfo.SectionsGraphDoc.CurrentScaleProfileY = Module1.GetSectionsVerticalScale(tgDesenhoDoc);
                // This is the same sequence as the profile case, but with view number 3 and the
                // sections scales.
                this.ConvertLayers(3, result.AditionalInfo.SectionsGraphDoc);
                this.CopyStyles(result.GraphDoc, result.AditionalInfo.SectionsGraphDoc);
            }
        }

        /// <summary>
        /// Walks the native style list of the whole drawing. For each style, it takes the id string
        /// from the native record, parses it as a Guid, looks that style up in the source document
        /// and adds the result to the destination.
        /// </summary>
        unsafe private void CopyStyles(CPGraphDoc sourceGraphDoc, CPGraphDoc destGraphDoc)
        {
            NativeStyleCursor* listaEstilos = Module1.GetStyleList(tgDesenhoDoc);
            // The first style comes from GetStyleFromHandle and later ones from
            // GetStyleFromHandleAlt, both called on the same list handle. A null result at either
            // point ends the walk, and an empty list copies nothing.
            CTgEstilo* estilo = Module1.GetStyleFromHandle(listaEstilos);
            if (estilo != null)
            {
                string styleId;
                do
                {
                    styleId = new string(Module1.GetCharBuffer((LegacyCharBuffer*)((byte*)estilo + 24)));
                    // Styles with an empty id are skipped. A non-empty id that is not in Guid
                    // format makes the Guid constructor throw.
                    if (!string.IsNullOrEmpty(styleId))
                    {
                        CPStyle style = sourceGraphDoc.StyleCollection.GetStyle(new Guid(styleId));
                        destGraphDoc.StyleCollection.Add(style);
                    }   
                    estilo = Module1.GetStyleFromHandleAlt(listaEstilos);
                } while (estilo != null);
            }
        }

        private void ConvertPlantView()
        {
            // The plan view takes its drawing scale from the main document and fixes both axis
            // scales at 1000, unlike the profile and section views.
            this.drawingScale = result.GraphDoc.CurrentScale;
            this.horizontalScale = 1000;
            this.verticalScale = 1000;
            bool pointsConvertionResult = this.ConvertPoints(result.GraphDoc, 1);
            bool objectsConvertionResult = this.ConvertObjects(result.GraphDoc, 1);
            bool dtmConvertionResult = this.ConvertDTMs(result.GraphDoc);
            // The plan document is discarded only when all three conversions report false. If any
            // one of them succeeds, the document is kept.
            if (!pointsConvertionResult && !objectsConvertionResult && !dtmConvertionResult)
            {
                result.GraphDoc = null;
            }
        }

        unsafe private void ConvertProfileView()
        {
            // The guard matches CreateProfileDrawing, so ProfileGraphDoc is non-null here whenever
            // the native document has a profile view.
            if (Module1.HasProfileView((CTgMetaDocDado*)this.tgDesenhoDoc) != 0)
            {
                this.drawingScale = result.AditionalInfo.ProfileGraphDoc.CurrentScale;
                this.horizontalScale = result.AditionalInfo.ProfileGraphDoc.CurrentScaleProfileX;
                this.verticalScale = result.AditionalInfo.ProfileGraphDoc.CurrentScaleProfileY;
                bool pointsConvertionResult = this.ConvertPoints(result.AditionalInfo.ProfileGraphDoc, 2);
                bool objectsConvertionResult = this.ConvertObjects(result.AditionalInfo.ProfileGraphDoc, 2);
                // This sets the profile document to null when neither points nor objects were
                // converted, even though its layers and styles were already created.
                if (!pointsConvertionResult && !objectsConvertionResult)
                {
                    result.AditionalInfo.ProfileGraphDoc = null;
                }
            }
        }

        unsafe private void ConvertCrossSectionsView()
        {
            if (Module1.HasCrossSectionView((CTgMetaDocDado*)this.tgDesenhoDoc) != 0)
            {
                this.drawingScale = result.AditionalInfo.SectionsGraphDoc.CurrentScale;
                this.horizontalScale = result.AditionalInfo.SectionsGraphDoc.CurrentScaleProfileX;
                this.verticalScale = result.AditionalInfo.SectionsGraphDoc.CurrentScaleProfileY;
                bool pointsConvertionResult = this.ConvertPoints(result.AditionalInfo.SectionsGraphDoc, 3);
                bool objectsConvertionResult = this.ConvertObjects(result.AditionalInfo.SectionsGraphDoc, 3);
                // When both conversions report false, the sections document is discarded just as
                // in the profile case.
                if (!pointsConvertionResult && !objectsConvertionResult)
                {
                    result.AditionalInfo.SectionsGraphDoc = null;
                }
            }
        }

        /// <summary>
        /// Treats the source value as bit flags. The exact values 0, 2 and 6 are the top row. Bit 8
        /// without bit 16 selects the middle row, where (value &amp; 6) == 6 gives centre, a clear bit 2 gives
        /// left, and otherwise right. Examples: 8 gives MiddleLeft, 10 gives MiddleRight, 14 gives
        /// MiddleCenter. Bits 8 and 16 together select the bottom row in the same way. Any other
        /// value becomes TopLeft, e.g. 4.
        /// </summary>
        private TextAlignment ConvertTextAlignment(int textAlignment)
        {
            if (textAlignment == 0)
            {
                return TextAlignment.TopLeft;
            }
            else if (textAlignment == 2)
            {
                return TextAlignment.TopRight;
            }
            else if (textAlignment == 6)
            {
                return TextAlignment.TopCenter;
            }
            else if ((textAlignment & 24) == 8)
            {
                if ((textAlignment & 6) == 6)
                {
                    return TextAlignment.MiddleCenter;
                }
                else if ((textAlignment & 2) == 0)
                {
                    return TextAlignment.MiddleLeft;
                }
                else
                {
                    return TextAlignment.MiddleRight;
                }
            }
            else if ((textAlignment & 24) == 24)
            {
                if ((textAlignment & 6) == 6)
                {
                    return TextAlignment.BottomCenter;
                }
                else if ((textAlignment & 2) == 0)
                {
                    return TextAlignment.BottomLeft;
                }
                else
                {
                    return TextAlignment.BottomRight;
                }
            }
            else
            {
                return TextAlignment.TopLeft;
            }
        }

        /// <summary>
        /// Returns the document's style whose Guid is stored in the native style record. It falls
        /// back to the document's current style of the requested type when the native style is null
        /// or its Guid is not in the collection.
        /// </summary>
        unsafe private CPStyle GetStyle(CTgEstilo* estilo, StyleType styleType, CPGraphDoc graphDoc)
        {
            if (estilo == null)
            {
                return graphDoc.StyleCollection.GetCurrentStyle(styleType);
            }
            // As in CopyStyles, a non-empty id string that is not in Guid format makes the Guid
            // constructor throw.
            string estiloIdStr = new string(Module1.GetCharBuffer((LegacyCharBuffer*)((byte*)estilo + 24)));
            Guid guid = new Guid(estiloIdStr);
            CPStyle style = graphDoc.StyleCollection.GetStyle(guid);
            if (style == null)
            {
                style = graphDoc.StyleCollection.GetCurrentStyle(styleType);
            }
            return style;
        }

        /// <summary>
        /// Turns values that cannot be used as elevations into 0. Infinity, NaN and exactly 9.0E+10
        /// all become 0, while any other finite value is returned unchanged.
        /// </summary>
        private double ConvertZ(double z)
        {
            if (double.IsInfinity(z) || double.IsNaN(z) || z == 9.0E+10)
            {
                return 0;
            }
            return z;
        }

        /// <summary>
        /// Converts every object in a native list by dispatching on its type code. With a null
        /// block, objects are created with addToLayer true. With a block, they are created with
        /// addToLayer false and then added to that block.
        /// </summary>
        unsafe private void ConvertObjects(CTgListaObjetosGraficos* graphicObjects, CPGraphDoc graphDoc, CPGraphBlock block)
        {
            bool addToLayer = block == null;
            // The next object is fetched from the list handle, not from the current object. Nested
            // calls recurse on a child list obtained from the current object.
            CTgObjetoGrafico* objetoGrafico = Module1.GetFirstObject(graphicObjects);
            if (objetoGrafico != null)
            {
                CPGraphObject cpObject;
                do
                {
                    cpObject = null;
                    // Type codes that have no case, such as 8 or 14, leave cpObject null, so those
                    // objects are skipped without error.
                    switch (Module1.GetGraphicObjectType(objetoGrafico))
                    {
                        case 1:
                            cpObject = this.ConvertLabel((CTgLabel*)objetoGrafico, graphDoc, addToLayer);
                            break;
                        case 2:
                            cpObject = this.ConvertPolyline((CTgPolilinha*)objetoGrafico, graphDoc, addToLayer);
                            break;
                        case 3:
                            cpObject = this.ConvertSPline((CTgSpline*)objetoGrafico, graphDoc, addToLayer);
                            break;
                        case 4:
                            cpObject = this.ConvertArc((CTgArco*)objetoGrafico, graphDoc, addToLayer);
                            break;
                        case 5:
                            cpObject = this.ConvertRectangle((CTgRetangulo*)objetoGrafico, graphDoc, addToLayer);
                            break;
                        case 6:
                            cpObject = this.ConvertBlock((CTgBloco*)objetoGrafico, graphDoc, addToLayer);
                            break;
                        case 7:
                            cpObject = this.ConvertSheet((CTgFolha*)objetoGrafico, graphDoc, addToLayer);
                            break;
                        case 9:
                            cpObject = this.ConvertBarranco((CTgBarranco*)objetoGrafico, graphDoc, addToLayer);
                            break;
                        case 10:
                            cpObject = this.ConvertParabola((CTgParabola*)objetoGrafico, graphDoc, addToLayer);
                            break;
                        case 11:
                            cpObject = this.ConvertClothoid((CTgClotoide*)objetoGrafico, graphDoc, addToLayer);
                            break;
                        case 12:
                            cpObject = this.ConvertTransicao((CTgTransicao*)objetoGrafico, graphDoc, addToLayer);
                            break;
                        case 13:
                            cpObject = this.ConvertAlignment((CTgAlinhamento*)objetoGrafico, graphDoc, addToLayer);
                            break;
                        case 17:
                            // A hatch can produce two objects: an optional border polyline and the
                            // hatch itself. The border is added to the block here, and the hatch
                            // is added after the switch.
                            CPGraphObject hachBorder = this.ConvertHachBorder((CTgHachura*)objetoGrafico, graphDoc, addToLayer);
                            if (block != null && hachBorder != null)
                            {
                                block.AddGraphObj((CPExtendedGraphObject)hachBorder);
                            }
                            cpObject = this.ConvertHach((CTgHachura*)objetoGrafico, graphDoc, addToLayer);
                            break;
                        case 18:
                            // For tables, the grid is added to the block here and the texts are
                            // handed the block directly. cpObject stays null so nothing is added
                            // twice.
                            CPGraphObject tableGrid = this.ConvertTableGrid((CTgTabela*)objetoGrafico, graphDoc, addToLayer);
                            if (block != null && tableGrid != null)
                            {
                                block.AddGraphObj((CPExtendedGraphObject)tableGrid);
                            }
                            this.ConvertTableTexts((CTgTabela*)objetoGrafico, graphDoc, addToLayer, block);
                            cpObject = null;
                            break;
                    }
                    if (block != null && cpObject != null)
                    {
                        block.AddGraphObj((CPExtendedGraphObject)cpObject);
                    }
                    objetoGrafico = Module1.GetNextObject(graphicObjects);
                } while (objetoGrafico != null);
            }
        }

        /// <summary>
        /// Returns false when the view's object list is empty. Otherwise it converts the objects
        /// straight onto layers and returns true. The inner overload requests the first object
        /// again, restarting the walk.
        /// </summary>
        unsafe private bool ConvertObjects(CPGraphDoc graphDoc, int viewNumber)
        {
            CTgListaObjetosGraficos* graphicObjects = Module1.GetViewObjects(this.tgDesenhoDoc, viewNumber);
            CTgObjetoGrafico* objetoGrafico = Module1.GetFirstObject(graphicObjects);
            if (objetoGrafico == null)
            {
                return false;
            }
            this.ConvertObjects(graphicObjects, graphDoc, null);
            return true;
        }

        unsafe private CPGraphObject ConvertPolyline(CTgPolilinha* polyline, CPGraphDoc graphDoc, bool addToLayer)
        {
            // When the object's layer cannot be resolved, the object is dropped and no style or
            // points are read.
            CPLayer layer = this.GetLayer(Module1.GetGraphicObjectLayer((CTgObjetoGrafico*)polyline), graphDoc);
            if (layer == null)
            {
                return null;
            }
            // The cast assumes the returned style is a line style, including the current-style
            // fallback that GetStyle uses.
            CPStyleLine cpStyleLine = (CPStyleLine)this.GetStyle(Module1.GetGraphicObjectStyle((CTgObjetoGrafico*)polyline), StyleType.Line, graphDoc);
            PolylineType polylineType = PolylineType.Polyline;
            // A curve type of 2 takes priority over the closed flag. For example, a curve type of
            // 2 with a closed flag of 1 yields Spline, while a curve type of 0 with a closed flag
            // of 1 yields Polygon.
            if (Module1.GetPolylineCurveType(polyline) == 2)
            {
                polylineType = PolylineType.Spline;
            }
            else if (Module1.GetPolylineClosedFlag(polyline) == 1)
            {
                polylineType = PolylineType.Polygon;
            }
            // The current scale fields are passed so that the native points come back already
            // scaled for the view being converted.
            NativePointBuffer* points = Module1.GetPolylinePoints(polyline, this.drawingScale, this.horizontalScale, this.verticalScale);
            CTgAtrLinha* atrLinha = Module1.GetLineAttribute((CTgObjetoGrafico*)polyline, 0u);
            return this.CreatePolyline(layer, cpStyleLine, polylineType, graphDoc, addToLayer, points, atrLinha);
        }

        unsafe private CPGraphObject ConvertRectangle(CTgRetangulo* rectangle, CPGraphDoc graphDoc, bool addToLayer)
        {
            CPLayer layer = this.GetLayer(Module1.GetGraphicObjectLayer((CTgObjetoGrafico*)rectangle), graphDoc);
            if (layer == null)
            {
                return null;
            }
            CPStyleLine cpStyleLine = (CPStyleLine)this.GetStyle(Module1.GetGraphicObjectStyle((CTgObjetoGrafico*)rectangle), StyleType.Line, graphDoc);
            NativePointBuffer* points = Module1.GetRectanglePoints(rectangle, this.drawingScale, this.horizontalScale, this.verticalScale);
            CTgAtrLinha* atrLinha = Module1.GetLineAttribute((CTgObjetoGrafico*)rectangle, 0u);
            // Rectangles are always passed as an open Polyline, with whatever corner points the
            // native query returns.
            return this.CreatePolyline(layer, cpStyleLine, PolylineType.Polyline, graphDoc, addToLayer, points, atrLinha);
        }

        unsafe private CPGraphObject ConvertTransicao(CTgTransicao* curve, CPGraphDoc graphDoc, bool addToLayer)
        {
            CPLayer layer = this.GetLayer(Module1.GetGraphicObjectLayer((CTgObjetoGrafico*)curve), graphDoc);
            if (layer == null)
            {
                return null;
            }
            // The block is placed at the origin, so its children keep their own converted
            // coordinates.
            CPPoint3D point = new CPPoint3D(0, 0, 0);
            CPGraphBlock block = new CPGraphBlock(layer, null, point, 0, 1, GraphType.Symbol, addToLayer);
            CTgListaObjetosGraficos* objectList = Module1.GetTransitionObjects(curve);
            this.ConvertObjects(objectList, graphDoc, block);
            return block;
        }
        unsafe private CPGraphObject ConvertAlignment(CTgAlinhamento* alignment, CPGraphDoc graphDoc, bool addToLayer)
        {
            CPLayer layer = this.GetLayer(Module1.GetGraphicObjectLayer((CTgObjetoGrafico*)alignment), graphDoc);
            if (layer == null)
            {
                return null;
            }
            CPPoint3D point = new CPPoint3D(0, 0, 0);
            CPGraphBlock block = new CPGraphBlock(layer, null, point, 0, 1, GraphType.Symbol, addToLayer);
            // The alignment pointer is reinterpreted as a block to read its child list, just as
            // ConvertBlock does.
            CTgListaObjetosGraficos* objectList = Module1.GetBlockObjects((CTgBloco*)alignment);
            this.ConvertObjects(objectList, graphDoc, block);
            return block;
        }

        unsafe private CPGraphObject ConvertBlock(CTgBloco* block, CPGraphDoc graphDoc, bool addToLayer)
        {
            CPLayer layer = this.GetLayer(Module1.GetGraphicObjectLayer((CTgObjetoGrafico*)block), graphDoc);
            if (layer == null)
            {
                return null;
            }
            CPPoint3D point = new CPPoint3D(0, 0, 0);
            CPGraphBlock cpBlock = new CPGraphBlock(layer, null, point, 0, 1, GraphType.Symbol, addToLayer);
            CTgListaObjetosGraficos* objectList = Module1.GetBlockObjects(block);
            // The recursive call passes cpBlock, so each child is created without being added to a
            // layer and is collected into this block.
            this.ConvertObjects(objectList, graphDoc, cpBlock);
            return cpBlock;
        }

        unsafe private CPGraphObject ConvertHachBorder(CTgHachura* hach, CPGraphDoc graphDoc, bool addToLayer)
        {
            // A border is drawn only when the native flag equals exactly 1. Any other value
            // returns null and only the hatch fill is converted.
            if (Module1.GetHatchBorderFlag(hach) == 1)
            {
                CPLayer layer = this.GetLayer(Module1.GetGraphicObjectLayer((CTgObjetoGrafico*)hach), graphDoc);
                if (layer == null)
                {
                    return null;
                }
                CPStyleLine cpStyleLine = (CPStyleLine)this.GetStyle(Module1.GetGraphicObjectStyle((CTgObjetoGrafico*)hach), StyleType.Line, graphDoc);
                NativePointBuffer* points = Module1.GetHatchBorderPoints(hach, this.drawingScale, this.horizontalScale, this.verticalScale);
                CTgAtrLinha* atrLinha = Module1.GetLineAttribute((CTgObjetoGrafico*)hach, 0u);
                return this.CreatePolyline(layer, cpStyleLine, PolylineType.Polyline, graphDoc, addToLayer, points, atrLinha);                
            }
            return null;
        }
        unsafe private CPGraphObject ConvertTableGrid(CTgTabela* table, CPGraphDoc graphDoc, bool addToLayer)
        {
            // The grid points are queried before the layer. A null buffer means the table has no
            // grid, and null is returned.
            NativePointBuffer* points = Module1.GetTableGridPoints(table, this.drawingScale, this.horizontalScale, this.verticalScale);
            if (points != null)
            {
                CPLayer layer = this.GetLayer(Module1.GetGraphicObjectLayer((CTgObjetoGrafico*)table), graphDoc);
                if (layer == null)
                {
                    return null;
                }
                CPStyleLine cpStyleLine = (CPStyleLine)this.GetStyle(Module1.GetGraphicObjectStyle((CTgObjetoGrafico*)table), StyleType.Line, graphDoc);
                CTgAtrLinha* atrLinha = Module1.GetLineAttribute((CTgObjetoGrafico*)table, 0u);
                // The grid is drawn as a Polygon, unlike rectangles and hatch borders, which are
                // drawn as open Polylines.
                return this.CreatePolyline(layer, cpStyleLine, PolylineType.Polygon, graphDoc, addToLayer, points, atrLinha);
            }
            return null;
        }
    }
}
