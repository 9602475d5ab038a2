using System;
using System.Drawing;
using CPGraphic.Document;
using CPGraphic.GraphObject;
using CPGraphic.Layer;
using CPGraphic.Style;
using TortaTix;
using TortaTix.BasicObjects;
using TortaTix.General;
using TortaTix.Point;

namespace Bentley.topoGRAPH.Tg98Converter
{
    public partial class ConvertDrawings
    {
        /// <summary>
        /// Converts the legacy drawing "tg98Path/name.dso": the plan view into GraphDoc, the profile and
        /// cross-section views (when the drawing has them) into AditionalInfo. Succeed is false when the
        /// engine can't read the file.
        /// </summary>
        public unsafe ConvertionResult<DrawingInfo> ConvertFile(string tg98Path, string name)
        {
            result = Common.CreateResult<DrawingInfo>(name, Common.ConvertionType.Drawing);
            // The drawings the import dialog takes are .dso files, given by their bare name.
            string fileName = Common.GetExtension(name) == string.Empty ? name + ".dso" : name;
            tgDesenhoDoc = (CTgDesenhoDoc*)Module1.LoadDocument(tg98Path, fileName, Common.ConvertionType.Drawing);
            if (tgDesenhoDoc == null)
                return result;
            try
            {
                docDado = &tgDesenhoDoc->Meta;
                info = &tgDesenhoDoc->Meta.Info;
                result.GraphDoc = Common.CreateGrafDocInstance(name, string.Empty, string.Empty, Common.ConvertionType.Drawing);
                if (docDado->Escala > 0)
                {
                    result.GraphDoc.CurrentScale = (int)docDado->Escala;
                    result.AditionalInfo.drawingScale = (int)docDado->Escala;
                }
                this.ConvertLayers(1, result.GraphDoc);
                this.CreateProfileDrawing();
                this.CreateCrossSectionDrawing();
                this.ConvertPlantView();
                this.ConvertProfileView();
                this.ConvertCrossSectionsView();
                result.Succeed = true;
            }
            finally
            {
                Module1.FreeDocument(tgDesenhoDoc);
                tgDesenhoDoc = null;
                docDado = null;
                info = null;
            }
            return result;
        }

        /// <summary>Gives the document a layer for each legacy layer of the view that it lacks.</summary>
        unsafe private void ConvertLayers(int viewNumber, CPGraphDoc graphDoc)
        {
            CTgListaCamadas* layers = tgDesenhoDoc->Camadas;
            if (layers == null)
                return;
            for (int i = 0; i < layers->Count; i++)
            {
                CTgCamada* legacyLayer = layers->Itens + i;
                if (legacyLayer->Vista != viewNumber)
                    continue;
                string layerName = new string(legacyLayer->Nome.To_string());
                if (graphDoc.LayerCollection.GetLayer(layerName) != null)
                    continue;
                CPLayer layer = new CPLayer(graphDoc, Guid.Empty, null, layerName, string.Empty, Color.Black);
                layer.Visible = legacyLayer->Visivel != 0;
                graphDoc.LayerCollection.Layers.Add(layer);
            }
        }

        /// <summary>The document's layer of the legacy layer number; null when the drawing has none.</summary>
        unsafe private CPLayer GetLayer(int legacyLayer, CPGraphDoc graphDoc)
        {
            CTgListaCamadas* layers = tgDesenhoDoc->Camadas;
            if (layers == null)
                return graphDoc.LayerCollection.CurrentLayer;
            for (int i = 0; i < layers->Count; i++)
            {
                if (layers->Itens[i].Numero == legacyLayer)
                    return graphDoc.LayerCollection.GetLayer(new string(layers->Itens[i].Nome.To_string()));
            }
            return null;
        }

        /// <summary>Converts the view's points; false when the view has none.</summary>
        unsafe private bool ConvertPoints(CPGraphDoc graphDoc, int viewNumber)
        {
            CTgListaPontos* points = tgDesenhoDoc->Pontos;
            bool converted = false;
            if (points == null)
                return false;
            for (int i = 0; i < points->Count; i++)
            {
                CTgPontoDesenho* point = points->Itens + i;
                if (point->Vista != viewNumber)
                    continue;
                CPLayer layer = this.GetLayer(point->Camada, graphDoc);
                if (layer == null)
                    continue;
                CPPoint3D origin = new CPPoint3D(point->Ponto.X * this.horizontalScale / this.drawingScale,
                    point->Ponto.Y * this.verticalScale / this.drawingScale, this.ConvertZ(point->Ponto.Z));
                new CPGraphPoint(layer, graphDoc.StyleCollection.GetCurrentStyle(StyleType.Point), origin,
                    new string(point->Elemento.Nome.To_string()), new string(point->Elemento.Descr.To_string()), true);
                converted = true;
            }
            return converted;
        }

        /// <summary>
        /// Terrain models of the plan view: the legacy drawing layout read here keeps none, so there is
        /// nothing to convert.
        /// </summary>
        private bool ConvertDTMs(CPGraphDoc graphDoc)
        {
            return false;
        }

        /// <summary>A polyline of the given points, with the legacy line attributes' thickness.</summary>
        unsafe private CPGraphObject CreatePolyline(CPLayer layer, CPStyleLine style, PolylineType polylineType, CPGraphDoc graphDoc, bool addToLayer, NativePointBuffer* points, CTgAtrLinha* atrLinha)
        {
            if (points == null || points->Count < 2)
                return null;
            CPPoint3DCollection collection = new CPPoint3DCollection();
            for (int i = 0; i < points->Count; i++)
                collection.Add(new CPPoint3D(points->Points[i].X, points->Points[i].Y, this.ConvertZ(points->Points[i].Z)));
            CPPolyline polyline = new CPPolyline(polylineType == PolylineType.Spline ? PolylineType.Polyline : polylineType, collection);
            return new CPGraphPolyline(layer, style, polyline, polylineType, addToLayer);
        }

        /// <summary>A polyline through the object's points (arcs, splines and curves as their points).</summary>
        unsafe private CPGraphObject ConvertObjectPoints(CTgObjetoGrafico* obj, PolylineType polylineType, CPGraphDoc graphDoc, bool addToLayer)
        {
            CPLayer layer = this.GetLayer(Module1.GetGraphicObjectLayer(obj), graphDoc);
            if (layer == null)
                return null;
            CPStyleLine cpStyleLine = (CPStyleLine)this.GetStyle(Module1.GetGraphicObjectStyle(obj), StyleType.Line, graphDoc);
            NativePointBuffer* points = Module1.GetObjectPoints(obj, this.drawingScale, this.horizontalScale, this.verticalScale);
            return this.CreatePolyline(layer, cpStyleLine, polylineType, graphDoc, addToLayer, points, Module1.GetLineAttribute(obj, 0u));
        }

        unsafe private CPGraphObject ConvertLabel(CTgLabel* label, CPGraphDoc graphDoc, bool addToLayer)
        {
            CTgObjetoGrafico* obj = (CTgObjetoGrafico*)label;
            CPLayer layer = this.GetLayer(Module1.GetGraphicObjectLayer(obj), graphDoc);
            if (layer == null)
                return null;
            CPStyle style = this.GetStyle(Module1.GetGraphicObjectStyle(obj), StyleType.Label, graphDoc);
            NativePointBuffer* points = Module1.GetObjectPoints(obj, this.drawingScale, this.horizontalScale, this.verticalScale);
            CPPoint3D origin = points->Count > 0 ? new CPPoint3D(points->Points[0].X, points->Points[0].Y, this.ConvertZ(points->Points[0].Z)) : new CPPoint3D(0, 0, 0);
            CPGraphLabel cpLabel = new CPGraphLabel(layer, style, origin, new string(obj->Texto.To_string()), addToLayer);
            cpLabel.LabelAlignment = this.ConvertTextAlignment(obj->Alinhamento);
            if (obj->Altura > 0)
                cpLabel.LabelHeight = obj->Altura;
            cpLabel.LabelRotation = new CPAngle(obj->Angulo);
            return cpLabel;
        }

        unsafe private CPGraphObject ConvertSPline(CTgSpline* spline, CPGraphDoc graphDoc, bool addToLayer)
        {
            return this.ConvertObjectPoints((CTgObjetoGrafico*)spline, PolylineType.Spline, graphDoc, addToLayer);
        }

        unsafe private CPGraphObject ConvertArc(CTgArco* arc, CPGraphDoc graphDoc, bool addToLayer)
        {
            return this.ConvertObjectPoints((CTgObjetoGrafico*)arc, PolylineType.Polyline, graphDoc, addToLayer);
        }

        unsafe private CPGraphObject ConvertSheet(CTgFolha* sheet, CPGraphDoc graphDoc, bool addToLayer)
        {
            return this.ConvertObjectPoints((CTgObjetoGrafico*)sheet, PolylineType.Polygon, graphDoc, addToLayer);
        }

        unsafe private CPGraphObject ConvertBarranco(CTgBarranco* bank, CPGraphDoc graphDoc, bool addToLayer)
        {
            return this.ConvertObjectPoints((CTgObjetoGrafico*)bank, PolylineType.Polyline, graphDoc, addToLayer);
        }

        unsafe private CPGraphObject ConvertParabola(CTgParabola* parabola, CPGraphDoc graphDoc, bool addToLayer)
        {
            return this.ConvertObjectPoints((CTgObjetoGrafico*)parabola, PolylineType.Polyline, graphDoc, addToLayer);
        }

        unsafe private CPGraphObject ConvertClothoid(CTgClotoide* clothoid, CPGraphDoc graphDoc, bool addToLayer)
        {
            return this.ConvertObjectPoints((CTgObjetoGrafico*)clothoid, PolylineType.Polyline, graphDoc, addToLayer);
        }

        unsafe private CPGraphObject ConvertHach(CTgHachura* hach, CPGraphDoc graphDoc, bool addToLayer)
        {
            return this.ConvertObjectPoints((CTgObjetoGrafico*)hach, PolylineType.Polygon, graphDoc, addToLayer);
        }

        /// <summary>The table's cell texts (its child labels), attached to the block when one is given.</summary>
        unsafe private void ConvertTableTexts(CTgTabela* table, CPGraphDoc graphDoc, bool addToLayer, CPGraphBlock block)
        {
            CTgListaObjetosGraficos* texts = table->Objeto.Filhos;
            CTgObjetoGrafico* text = Module1.GetFirstObject(texts);
            while (text != null)
            {
                if (Module1.GetGraphicObjectType(text) == 1)
                {
                    CPGraphObject label = this.ConvertLabel((CTgLabel*)text, graphDoc, addToLayer);
                    if (block != null && label != null)
                        block.AddGraphObj((CPExtendedGraphObject)label);
                }
                text = Module1.GetNextObject(texts);
            }
        }
    }
}
