using System;

using System.IO;

using System.Runtime.InteropServices;


namespace Bentley.topoGRAPH.Tg98Converter
{
    /// <summary>
    /// Glue between the converters and the legacy engine: the engine reads a legacy file into its own
    /// memory (the CTg* layouts), and these functions read that memory for the converters.
    /// </summary>
    internal static unsafe class Module1
    {
        // ---- the engine ----

        [DllImport("tgengine.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr TgEngine_Load([MarshalAs(UnmanagedType.LPWStr)] string fileName, int kind);

        [DllImport("tgengine.dll")]
        private static extern void TgEngine_Free(IntPtr document);

        /// <summary>
        /// Reads the legacy file "folder/name + extension of the kind" through the engine. Returns null
        /// when the file is missing or the engine can't read it.
        /// </summary>
        public static void* LoadDocument(string folder, string name, Common.ConvertionType kind)
        {
            string fileName = name;
            if (!string.IsNullOrEmpty(folder))
                fileName = Path.Combine(folder, name);
            if (Common.GetExtension(fileName) == string.Empty)
                fileName += Common.GetExtension(kind);
            if (!File.Exists(fileName))
                return null;
            return (void*)TgEngine_Load(fileName, (int)kind);
        }

        /// <summary>Frees a document the engine read.</summary>
        public static void FreeDocument(void* document)
        {
            if (document != null)
                TgEngine_Free((IntPtr)document);
        }

        // ---- arrays and texts ----

        public static void* GetArrayItem(CObArray* array, int index) { return array->GetItemXY(index); }

        public static char* GetCharBuffer(LegacyCharBuffer* buffer) { return buffer->To_string(); }

        /// <summary>Name of an element.</summary>
        public static LegacyCharBuffer* GetElementName(CTgElemento* element) { return &element->Nome; }

        /// <summary>Description of an element.</summary>
        public static LegacyCharBuffer* GetElementDescription(CTgElemento* element) { return &element->Descr; }

        public static double GetMetaAngleValue(CTgMetaAngulo* angle) { return angle->GetValor(); }

        // ---- field books ----

        public static CTgMetaAngulo* GetDirectHorizontalAngle(CTgPontoVisado* point) { return &point->AngHzDireto; }
        public static CTgMetaAngulo* GetDirectVerticalAngle(CTgPontoVisado* point) { return &point->AngVtDireto; }
        public static CTgMetaAngulo* GetReverseHorizontalAngle(CTgPontoVisado* point) { return &point->AngHzInverso; }
        public static CTgMetaAngulo* GetReverseVerticalAngle(CTgPontoVisado* point) { return &point->AngVtInverso; }

        /// <summary>Slope distance; the second argument is the reading (-1 = the mean one).</summary>
        public static double GetSlopeDistance(CTgPontoVisado* point, int reading) { return point->DistInclinada; }

        /// <summary>Sight type code.</summary>
        public static int GetSightType(CTgPontoVisado* point) { return point->TipoVisada; }

        /// <summary>Horizontal distance; reading (-1 = mean) and face (0 = direct).</summary>
        public static double GetHorizontalDistance(CTgPontoVisado* point, int reading, int face) { return point->DistHorizontal; }

        /// <summary>How the field book keeps heights (0 and 2 keep signal heights).</summary>
        public static int GetHeightType(CTgMetaCaderneta* fieldBook) { return fieldBook->TipoAltura; }

        /// <summary>Signal height in millimetres.</summary>
        public static int GetSignalHeight(CTgPontoVisTot* point) { return point->Visado.AlturaSinal; }

        // ---- drawings ----

        public static int HasProfileView(CTgMetaDocDado* doc) { return doc->TemPerfil; }
        public static int HasCrossSectionView(CTgMetaDocDado* doc) { return doc->TemSecoes; }
        public static double GetProfileHorizontalScale(CTgDesenhoDoc* doc) { return doc->EscalaPerfilH; }
        public static double GetProfileVerticalScale(CTgDesenhoDoc* doc) { return doc->EscalaPerfilV; }
        public static double GetSectionsHorizontalScale(CTgDesenhoDoc* doc) { return doc->EscalaSecoesH; }
        public static double GetSectionsVerticalScale(CTgDesenhoDoc* doc) { return doc->EscalaSecoesV; }

        public static NativeStyleCursor* GetStyleList(CTgDesenhoDoc* doc) { return &doc->Estilos; }

        /// <summary>First style of the list (restarts the cursor).</summary>
        public static CTgEstilo* GetStyleFromHandle(NativeStyleCursor* list)
        {
            list->Cursor = 0;
            return list->Count > 0 ? list->Itens[0] : null;
        }

        /// <summary>Next style of the list; null after the last.</summary>
        public static CTgEstilo* GetStyleFromHandleAlt(NativeStyleCursor* list)
        {
            list->Cursor++;
            return list->Cursor < list->Count ? list->Itens[list->Cursor] : null;
        }

        /// <summary>Objects of view 1 (plan), 2 (profile) or 3 (cross sections).</summary>
        public static CTgListaObjetosGraficos* GetViewObjects(CTgDesenhoDoc* doc, int view)
        {
            switch (view)
            {
                case 1: return doc->VistaPlanta;
                case 2: return doc->VistaPerfil;
                case 3: return doc->VistaSecoes;
            }
            return null;
        }

        public static CTgObjetoGrafico* GetFirstObject(CTgListaObjetosGraficos* list)
        {
            if (list == null)
                return null;
            list->Cursor = 0;
            return list->Count > 0 ? list->Itens[0] : null;
        }

        public static CTgObjetoGrafico* GetNextObject(CTgListaObjetosGraficos* list)
        {
            if (list == null)
                return null;
            list->Cursor++;
            return list->Cursor < list->Count ? list->Itens[list->Cursor] : null;
        }

        public static int GetGraphicObjectType(CTgObjetoGrafico* obj) { return obj->Tipo; }
        public static int GetGraphicObjectLayer(CTgObjetoGrafico* obj) { return obj->Camada; }
        public static CTgEstilo* GetGraphicObjectStyle(CTgObjetoGrafico* obj) { return obj->Estilo; }
        public static CTgAtrLinha* GetLineAttribute(CTgObjetoGrafico* obj, uint index) { return &obj->AtrLinha; }

        public static int GetPolylineCurveType(CTgPolilinha* polyline) { return polyline->Objeto.TipoCurva; }
        public static int GetPolylineClosedFlag(CTgPolilinha* polyline) { return polyline->Objeto.Fechado; }
        public static int GetHatchBorderFlag(CTgHachura* hatch) { return hatch->Objeto.Borda; }

        public static NativePointBuffer* GetPolylinePoints(CTgPolilinha* polyline, double drawingScale, double horizontalScale, double verticalScale)
        {
            return ScalePoints(&polyline->Objeto.Pontos, drawingScale, horizontalScale, verticalScale);
        }

        public static NativePointBuffer* GetRectanglePoints(CTgRetangulo* rectangle, double drawingScale, double horizontalScale, double verticalScale)
        {
            return ScalePoints(&rectangle->Objeto.Pontos, drawingScale, horizontalScale, verticalScale);
        }

        public static NativePointBuffer* GetHatchBorderPoints(CTgHachura* hatch, double drawingScale, double horizontalScale, double verticalScale)
        {
            return ScalePoints(&hatch->Objeto.PontosBorda, drawingScale, horizontalScale, verticalScale);
        }

        /// <summary>Grid of a table; null when the table has none.</summary>
        public static NativePointBuffer* GetTableGridPoints(CTgTabela* table, double drawingScale, double horizontalScale, double verticalScale)
        {
            if (table->Objeto.Pontos.Count == 0)
                return null;
            return ScalePoints(&table->Objeto.Pontos, drawingScale, horizontalScale, verticalScale);
        }

        /// <summary>Points of any object, scaled.</summary>
        public static NativePointBuffer* GetObjectPoints(CTgObjetoGrafico* obj, double drawingScale, double horizontalScale, double verticalScale)
        {
            return ScalePoints(&obj->Pontos, drawingScale, horizontalScale, verticalScale);
        }

        public static CTgListaObjetosGraficos* GetTransitionObjects(CTgTransicao* transition) { return transition->Objeto.Filhos; }
        public static CTgListaObjetosGraficos* GetBlockObjects(CTgBloco* block) { return block->Objeto.Filhos; }

        /// <summary>
        /// Copies the drawing's points into a new buffer in the view's units: each axis by its scale
        /// over the drawing scale. The buffer lives until the process ends, as the engine's did.
        /// </summary>
        private static NativePointBuffer* ScalePoints(NativePointBuffer* source, double drawingScale, double horizontalScale, double verticalScale)
        {
            double fx = drawingScale != 0 ? horizontalScale / drawingScale : 1;
            double fy = drawingScale != 0 ? verticalScale / drawingScale : 1;
            NativePointBuffer* result = (NativePointBuffer*)Marshal.AllocHGlobal(sizeof(NativePointBuffer));
            result->Count = source->Count;
            result->Points = (CTgPonto*)Marshal.AllocHGlobal(Math.Max(1, source->Count) * sizeof(CTgPonto));
            for (int i = 0; i < source->Count; i++)
            {
                result->Points[i].X = source->Points[i].X * fx;
                result->Points[i].Y = source->Points[i].Y * fy;
                result->Points[i].Z = source->Points[i].Z;
            }
            return result;
        }
    }
}
