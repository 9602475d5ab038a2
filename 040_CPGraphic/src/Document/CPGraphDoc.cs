using SysaNix;
using CPEngineControl.Drawable;
using CPEngineControl.OpenGL;
using TortaTix;
using TortaTix.BasicObjects;
using TortaTix.General;
using TortaTix.Point;
using TortaTix.PointCloud;
using TortaTix.PointCloud.Contours;
using TortaTix.Roads.Sections;
using CPGraphic.Attribute;
using CPGraphic.Document.Settings;
using CPGraphic.Document.Structure;
using CPGraphic.Font;
using CPGraphic.GraphObject;
using CPGraphic.GraphObject.LandLot;
using CPGraphic.GraphObject.Sections;
using CPGraphic.Layer;
using CPGraphic.Pattern;
using CPGraphic.Style;
using CPGraphic.Symbol;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml;

namespace CPGraphic.Document {
    /// <summary>
    /// Representa um arquivo de desenho (prancha do projeto).<para></para>
    /// Armazena todos os projetos que o arquivo contém - pontos topográficos,
    /// alinhamentos, bordas de terraplenagem, rampas de corte e aterro, etc.
    /// </summary>
    public class CPGraphDoc : CPNameable {
        #region Fields
        private GraphDocChangedEventHandler graphDocChangedEvt;
        private bool changed = false;
        CPSettings settings;
        int pointCounter;
        #endregion

        #region Evts
        public event GraphDocChangedEventHandler GraphDocChanged {
            // The handler list is swapped with compare-and-exchange so that concurrent subscribe
            // calls do not lose one another's delegates; the loop retries until no other thread
            // has changed the field in between.
            add {
                GraphDocChangedEventHandler handler = graphDocChangedEvt;
                GraphDocChangedEventHandler assumed;
                do {
                    assumed = handler;
                    GraphDocChangedEventHandler newDelegate = (GraphDocChangedEventHandler)Delegate.Combine(assumed, value);
                    handler = System.Threading.Interlocked.CompareExchange<GraphDocChangedEventHandler>(ref graphDocChangedEvt, newDelegate, assumed);
                } while (handler != assumed);
            }
            // Unsubscribing uses the same lock-free retry loop as add, so removal is atomic with
            // respect to concurrent add and remove calls.
            remove {
                GraphDocChangedEventHandler handler = graphDocChangedEvt;
                GraphDocChangedEventHandler assumed;
                do {
                    assumed = handler;
                    GraphDocChangedEventHandler newDelegate = (GraphDocChangedEventHandler)Delegate.Remove(assumed, value);
                    handler = System.Threading.Interlocked.CompareExchange<GraphDocChangedEventHandler>(ref graphDocChangedEvt, newDelegate, assumed);
                } while (handler != assumed);
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Current style collection.
        /// </summary>
        public Dictionary<StyleType, CPStyle> CurrentStyleCollection { get { return StyleCollection.CurrentStyleCollection(); } }
        /// <summary>
        /// Lista com todos os documentos pelos quais este documento é linkado.
        /// </summary>
        public List<CPGraphDocLink> GraphDocLinkCollection { get; set; }
        /// <summary>
        /// Gets or sets the layer collection.
        /// </summary>
        /// <value>The layer collection.</value>
        public CPLayerCollection LayerCollection { get; set; }
        /// <summary>
        /// Gets or sets the doc view structures.
        /// </summary>
        /// <value>The doc view structures.</value>
        public List<CPDocViewStructure> DocViewStructures { get; set; }
        /// <summary>
        /// Gets the style collection.
        /// </summary>
        /// <value>The style collection.</value>
        public CPStyleCollection StyleCollection { get { return Settings.DrawingSettings.StyleCollection; } }
        /// <summary>
        /// Gets the pattern collection.
        /// </summary>
        /// <value>The pattern collection.</value>
        public CPPatternLineCollection PatternCollection { get { return Settings.DrawingSettings.PatternCollection; } }
        /// <summary>
        /// Gets the symbol collection.
        /// </summary>
        /// <value>The symbol collection.</value>
        public CPSymbolCollection SymbolCollection { get { return Settings.DrawingSettings.SymbolCollection; } }
        /// <summary>
        /// Gets the attribute container.
        /// </summary>
        /// <value>The attribute container.</value>
        public CPAttributeContainer AttributeContainer { get { return Settings.DrawingSettings.AttributeContainer; } }
        /// <summary>
        /// Gets or sets the DTMs.
        /// </summary>
        /// <value>The DTMs.</value>
        public List<CPDTM> Dtms { get; set; }
        /// <summary>
        /// Gets or sets the lot plans.
        /// </summary>
        /// <value>The lot plans.</value>
        public List<CPLotPlan> LotPlans { get; set; }
        /// <summary>
        /// Gets or sets the graph parcel.
        /// </summary>
        /// <value>The graph parcel.</value>
        public CPGraphParcel GraphParcel { get; set; }
        /// <summary>
        /// Identificador deste GraphDoc nas tabelas dos arquivos fisicos.
        /// </summary>
        public int GraphDocFileID { get; set; }
        /// <summary>
        /// Gets or sets the author.
        /// </summary>
        /// <value>The author.</value>
        public string Author { get; set; }
        /// <summary>
        /// Gets or sets the date.
        /// </summary>
        /// <value>The date.</value>
        public DateTime Date { get; set; }
        /// <summary>
        /// Gets the type of the graph doc.
        /// </summary>
        /// <value>The type of the graph doc.</value>
        public GraphDocType GraphDocType { get; private set; }

        /// <summary>A drawing document: Base, or Drawing as 097 names the same kind.</summary>
        private bool IsDrawing {
            get { return GraphDocType == GraphDocType.Base || GraphDocType == GraphDocType.Drawing; }
        }
        /// <summary>
        /// Gets the maximum pt.
        /// </summary>
        /// <value>The pt max.</value>
        public CPPoint3D PtMax { get; private set; }
        /// <summary>
        /// Gets the minimum pt.
        /// </summary>
        /// <value>The pt min.</value>
        public CPPoint3D PtMin { get; private set; }
        /// <summary>
        /// Gets the pt translation.
        /// </summary>
        /// <value>The pt translation.</value>
        public CPPoint3D PtTranslation { get; protected set; }
        /// <summary>
        /// Numero de ordem dos pontos caminhados em campo associados a este documento.
        /// </summary>
        public int PointNumberCounter {
            get { return pointCounter; }
            set { pointCounter = value; }
        }
        /// <summary>
        /// Gets or sets the current scale.
        /// </summary>
        /// <value>The current scale.</value>
        public virtual int CurrentScale {
            get { return Settings.DrawingSettings.Scale; }
            set { Settings.DrawingSettings.Scale = value; }
        }
        /// <summary>
        /// Obtem ou define qual a escala horizontal atual do desenho.
        /// </summary>
        /// <value>The escala profile X.</value>
        public double CurrentScaleProfileX {
            get { return Settings.RoadSettings.VerticalSettings.HorizontalScale; }
            set { Settings.RoadSettings.VerticalSettings.HorizontalScale = value; }
        }
        /// <summary>
        /// Obtem ou define qual a escala vertical atual do desenho.
        /// </summary>
        /// <value>The escala profile Y.</value>
        public double CurrentScaleProfileY {
            get { return Settings.RoadSettings.VerticalSettings.VerticalScale; }
            set { Settings.RoadSettings.VerticalSettings.VerticalScale = value; }
        }
        /// <summary>
        /// Obtem ou define qual a escala horizontal atual do desenho.
        /// </summary>
        /// <value>The escala sections X.</value>
        public double CurrentScaleSectionsX {
            get { return Settings.RoadSettings.SectionSettings.HorizontalScale; }
            set { Settings.RoadSettings.SectionSettings.HorizontalScale = value; }
        }
        /// <summary>
        /// Obtem ou define qual a escala vertical atual do desenho.
        /// </summary>
        /// <value>The escala sections Y.</value>
        public double CurrentScaleSectionsY {
            get { return Settings.RoadSettings.SectionSettings.VerticalScale; }
            set { Settings.RoadSettings.SectionSettings.VerticalScale = value; }
        }
        /// <summary>
        /// Gets or sets the settings.
        /// </summary>
        /// <value>The settings.</value>
        public CPSettings Settings {
            get {
                // A Base document that belongs to a project uses the settings of the project's
                // default drawing, unless it is itself that default drawing, which is matched by
                // Guid.
                if(IsDrawing && CurrentProjectDoc != null) {
                    if(CurrentProjectDoc.DefaultDrawingGuid == Guid) {
                        return settings;
                    }
                    // Every Base sheet other than the default one therefore shares styles,
                    // patterns, symbols and scales with the default drawing, and changes made
                    // through this sheet go to that shared instance.
                    return CurrentProjectDoc.DefaultDrawingDoc.Settings;
                }
                return settings;
            }
            private set {
                settings = value;
            }
        }
        /// <summary>
        /// Gets or sets the current project doc.
        /// </summary>
        /// <value>The current project doc.</value>
        public CPProjectDoc CurrentProjectDoc { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="CPGraphDoc"/> is changed.
        /// </summary>
        /// <value><c>true</c> if changed; otherwise, <c>false</c>.</value>
        public bool Changed {
            get { return changed; }
            set {
                if(changed != value) {
                    // A Base document never records the flag as set, yet listeners are still
                    // notified, with the stored value, which stays false.
                    if(!IsDrawing)
                        changed = value;
                    // Listeners receive the stored flag, not the requested value, so for a Base
                    // document the event argument can differ from what was assigned.
                    if(graphDocChangedEvt != null)
                        graphDocChangedEvt(this, new CPGraphDocChangedEventArgs(changed));
                }
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="CPGraphDoc"/> is opened.
        /// </summary>
        /// <value><c>true</c> if opened; otherwise, <c>false</c>.</value>
        public bool Opened { get; set; }
        /// <summary>
        /// Old data
        /// </summary>
        CPDocumentInfo OriginalDocumentInfo { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether [allow move].
        /// </summary>
        /// <value><c>true</c> if [allow move]; otherwise, <c>false</c>.</value>
        public bool AllowMove { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether [allow copy].
        /// </summary>
        /// <value><c>true</c> if [allow copy]; otherwise, <c>false</c>.</value>
        public bool AllowCopy { get; set; }
        /// <summary>
        /// Determina se esse GraphDoc foi importado retroativamente do QuasaLix 98SE
        /// </summary>
        public bool ImportedFromTg98SE { get; set; }
        /// <summary>
        /// Gets or sets the model ID relacionado a este arquivo.
        /// </summary>
        /// <value>The model ID.</value>
        public int ModelID { get; set; }
        #endregion

        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="CPGraphDoc"/>.
        /// </summary>
        /// <param name="projectDoc">The project doc.</param>
        /// <param name="name">The name.</param>
        /// <param name="description">The description.</param>
        /// <param name="settings">Settings.</param>
        /// <param name="graphDocType">Type of the graph doc.</param>
        /// <param name="author">The author.</param>
        /// <param name="ticks">The ticks.</param>
        public CPGraphDoc(CPProjectDoc projectDoc = null, string name = "", string description = "",
            CPSettings settings = null,
            GraphDocType graphDocType = GraphDocType.Base, string author = "", long ticks = 0,
            bool allowMove = true, bool allowCopy = true)
            : base(ObjectType.GraphDoc, name, description, 1) {
            // Get/set the current project.
            CurrentProjectDoc = projectDoc;

            // Get/set the type of this graph document.
            GraphDocType = graphDocType;

            // Get/set other information.
            Author = author;
            // Zero ticks means no date was given, so today's date is used; any other value is
            // taken as DateTime ticks.
            Date = (ticks == 0) ? DateTime.Today : new DateTime(ticks);

            // Create a default layer.
            LayerCollection = new CPLayerCollection(this, Guid);

            // Create default objects.
            DefaultInit(settings);

            // Create view estructure compatible with filter.
            DocViewStructures = new List<CPDocViewStructure>();

            // Create graph parcel
            GraphParcel = new CPGraphParcel() { GraphDoc = this };

            // Create graph doc link List
            GraphDocLinkCollection = new List<CPGraphDocLink>();

            // Create default options.
            AllowCopy = allowCopy;
            AllowMove = allowMove;
            GraphDocFileID = -1;
            ImportedFromTg98SE = false;

            // Lot plans
            LotPlans = new List<CPLotPlan>();
        }

        /// <summary>
        /// Defaults the init.
        /// </summary>
        /// <param name="settings">The settings.</param>
        private void DefaultInit(CPSettings settings) {
            // Set maximum and minimum coordinates x, y and z.
            PtMax = new CPPoint3D(Double.NegativeInfinity, Double.NegativeInfinity, Double.NegativeInfinity);
            // MaxMin resets both corners to infinities before it accumulates, so this starting
            // value holds only until the first extent pass.
            PtMin = new CPPoint3D();

            // Set translation point for plotting and communication with outside.
            PtTranslation = new CPPoint3D();

            // Create a new document, if "settings" is null, this new document 
            // will have the default settings.
            GraphDocLinkCollection = new List<CPGraphDocLink>();
            // A null settings argument yields default settings; a non-null one is handed to the
            // CPSettings constructor together with this document as owner.
            this.settings = new CPSettings(this, settings);

            // Default counter
            PointNumberCounter = 0;

            // Create graph parcel and DTM s
            GraphParcel = new CPGraphParcel() { GraphDoc = this };
            Dtms = new List<CPDTM>();

            // Default model ID
            ModelID = -1;
        }

        /// <summary>
        /// Retorna o OpenGLConfig compativel com o filtro passado.
        /// </summary>
        /// <param name="idxGraphview">The idx graphview.</param>
        /// <param name="viewIdx">Index of the view.</param>
        /// <param name="type">The type.</param>
        /// <returns>CPOpenGLConfig.</returns>
        public CPOpenGLConfig OpenGlConfig(int idxGraphview, int viewIdx, ObjectTypeFilter type) {
            // Get the restriction structure compatible with the filter, if the filter doesn't exists
            // or no filter matchs, returns the OpenGLConfig2D, else return the wanted OpenGLConfig.
            CPDocViewStructure viewStructure = GetDocViewStructure(type);
            // With no view structure for the filter, a new 2D configuration is returned on every
            // call instead of a stored one.
            if(viewStructure == null) {
                return new CPOpenGLConfig(1);
            }
            // The indexes are not checked; out-of-range values throw from the list indexers.
            return viewStructure.GraphViews[idxGraphview].Views[viewIdx].EngineConfig;
        }

        /// <summary>
        /// Obtem a estrutura de visualização associada a um filtro.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>CPDocViewStructure.</returns>
        public CPDocViewStructure GetDocViewStructure(ObjectTypeFilter type) {
            foreach(var item in DocViewStructures) {
                if(type == item.TypeFilter) {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Sets the translation point.
        /// </summary>
        /// <param name="point">The point.</param>
        public virtual void SetTranslationPoint(CPPoint3D point) {
            // Defines a translation, that is used to move calculation precision to the origin.
            if(!(PtTranslation.IsValid()))
                PtTranslation = new CPPoint3D(point.X, point.Y, (point.Z != double.PositiveInfinity) ? point.Z : 0);
        }

        /// <summary>
        /// Replaces the guids.
        /// </summary>
        /// <returns>Dictionary&lt;Guid, Guid&gt;.</returns>
        public virtual Dictionary<Guid, Guid> ReplaceGuids() {
            var guids = new Dictionary<Guid, Guid>();
            ReplaceGuid(this, guids);
            return guids;
        }

        /// <summary>
        /// Replaces the GUID.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <param name="guids">The guids.</param>
        protected void ReplaceGuid(CPObject obj, Dictionary<Guid, Guid> guids) {
            // Each replaced object is recorded as old-to-new Guid so that references can be
            // remapped; Dictionary.Add throws if the same old Guid is replaced twice in one map.
            var guid = Guid.NewGuid();
            guids.Add(obj.Guid, guid);
            obj.Guid = guid;
        }


        /// <summary>
        /// Gets the style.
        /// </summary>
        /// <param name="styleType">Type of the style.</param>
        /// <param name="name">The name.</param>
        /// <returns>CPStyle.</returns>
        public CPStyle GetStyle(StyleType styleType, string name) {
            return StyleCollection.GetStyle(styleType, name);
        }

        /// <summary>
        /// Gets the line style.
        /// </summary>
        /// <param name="styleName">Name of the style.</param>
        /// <param name="properties">The properties.</param>
        /// <returns>CPStyleLine.</returns>
        public CPStyleLine GetLineStyle(string styleName, CPLineProperties properties) {
            CPStyleLine style = (CPStyleLine)StyleCollection.GetStyle(StyleType.Line, styleName);
            // An existing style of the same name is reused and its attribute is overwritten, so
            // every caller with that name shares the last properties given.
            if(style == null) {
                style = new CPStyleLine(styleName, "", Settings.DrawingSettings);
                // The instance returned by Add is kept, since the collection may hand back an
                // instance other than the one passed in.
                style = (CPStyleLine)StyleCollection.Add(style);
            }

            CPAttributeLine attribute = new CPAttributeLine(properties, Settings.DrawingSettings);
            style.SetAttribute(attribute, 0);

            // Set current line style
            StyleCollection.SetCurrentStyle(StyleType.Line, style);
            return style;
        }

        /// <summary>
        /// Gets the point style.
        /// </summary>
        /// <param name="styleName">Name of the style.</param>
        /// <param name="properties">The properties.</param>
        /// <returns>CPStylePoint.</returns>
        public CPStylePoint GetPointStyle(string styleName, CPPointProperties properties) {
            CPStylePoint style = (CPStylePoint)StyleCollection.GetStyle(StyleType.Point, styleName);
            if(style == null) {
                style = new CPStylePoint(styleName, "", Settings.DrawingSettings);
                style = (CPStylePoint)StyleCollection.Add(style);
            }

            CPAttributePoint pointAttribute = new CPAttributePoint(properties, Settings.DrawingSettings);
            // The slots are fixed: 0 is the name label, 1 the description label, 2 the elevation
            // label and 3 the point symbol. MergeGraphDoc reads the point colour from slot 3.
            style.SetAttribute(pointAttribute, 3);
            CPAttributeLabel nameAttribute = new CPAttributeLabel(properties.NameAttributeFont, Settings.DrawingSettings);
            style.SetAttribute(nameAttribute, 0);
            CPAttributeLabel descriptionAttribute = new CPAttributeLabel(properties.DescriptionAttributeFont, Settings.DrawingSettings);
            style.SetAttribute(descriptionAttribute, 1);
            CPAttributeLabel elevationAttribute = new CPAttributeLabel(properties.ElevationAttributeFont, Settings.DrawingSettings);
            style.SetAttribute(elevationAttribute, 2);

            // Set current point style
            StyleCollection.SetCurrentStyle(StyleType.Point, style);
            return style;
        }

        /// <summary>
        /// Gets the label style.
        /// </summary>
        /// <param name="styleName">Name of the style.</param>
        /// <param name="properties">The properties.</param>
        /// <returns>CPStyleLabel.</returns>
        public CPStyleLabel GetLabelStyle(String styleName, CPTextProperties properties) {
            // Check if the style already exists.
            CPStyleLabel style = (CPStyleLabel)StyleCollection.GetStyle(StyleType.Label, styleName);
            if(style == null) {
                style = new CPStyleLabel(styleName, "", Settings.DrawingSettings);
                style = (CPStyleLabel)StyleCollection.Add(style);
            }

            CPAttributeLabel pointAttribute = new CPAttributeLabel(properties, Settings.DrawingSettings);
            style.SetAttribute(pointAttribute, 0);

            // Set current label style
            StyleCollection.SetCurrentStyle(StyleType.Label, style);
            return style;
        }

        #region Merge Document
        /// <summary>
        /// Merges the graph doc.
        /// </summary>
        /// <param name="graphDoc">The graph doc.</param>
        /// <param name="filter">The filter.</param>
        /// <returns>Always <c>true</c>.</returns>
        public bool MergeGraphDoc(CPGraphDoc graphDoc, CPObjectFilter filter) {
            if(graphDoc != null) {
                switch(graphDoc.GraphDocType) {
                    case GraphDocType.PointsCloud: {
                            // The cast assumes that any document of type PointsCloud is a
                            // CPGraphDocPointsCloud.
                            CPGraphDocPointsCloud pointsCloudDoc = (CPGraphDocPointsCloud)graphDoc;
                            // Create new layer
                            CPLayer layer = GetLayerNew(Guid, "PointsCloudPixels", "Automatic generated", Color.White, 0);
                            // Grupo points
                            CPStyle style = StyleCollection.GetCurrentStyle(StyleType.Point);
                            for(int i = 0; i < pointsCloudDoc.PointsCloud.Count; i++) {
                                CPPoint3D point = pointsCloudDoc.PointsCloud[i];
                                if(point != null) {
                                    CPGraphPixel graphPoint = new CPGraphPixel(layer, style, point, false);
                                    // Per-point colours are used when the cloud carries them;
                                    // otherwise every pixel takes the point colour in slot 3 of
                                    // the current point style.
                                    if(pointsCloudDoc.PointsCloud.HasColors()) {
                                        graphPoint.Color = pointsCloudDoc.PointsCloud.GetColorAt(i);
                                    } else {
                                        graphPoint.Color = style.GetPointAttribute(3).Color;
                                    }
                                    // Null points are skipped, but the loop index still advances,
                                    // so colour index i stays aligned with point index i.
                                    layer.AddGraphObject(graphPoint, true);
                                }
                            }
                            // Grupo contours
                            CPLayer layer2 = GetLayerNew(Guid, "PointsCloudContour", "Automatic generated", Color.White, 0);
                            CPPointsCloud pointsCloud = pointsCloudDoc.PointsCloud;
                            CPContourLineCollection contours = pointsCloud.ContourLines;
                            CPStyle labelStyle = StyleCollection.GetCurrentStyle(StyleType.Label);
                            CPStyle controlPointStyle = StyleCollection.GetCurrentStyle(StyleType.Line);
                            for(int i = 0; i < contours.Count; i++) {
                                CPContourLine contourLine = contours.GetContourLineAt(i);
                                if(contourLine != null) {
                                    CPGraphContourLine graphContourLine = new CPGraphContourLine(layer2, controlPointStyle, contourLine, false);
                                    graphContourLine.Parent = this;
                                    // The contour keeps its own colour rather than the layer's;
                                    // the colour flag is set so that the explicit colour is what
                                    // gets drawn.
                                    graphContourLine.FollowLayer = false;
                                    graphContourLine.ContourLine.SplineType = Settings.ContourSettings.ContoursSplineType;
                                    graphContourLine.ContourLine.Smoothing = Settings.ContourSettings.ContoursSmoothing;
                                    CPAttributeLine lineAttribute = graphContourLine.GetLineAttribute(0);
                                    // Main contour lines take the master contour colour and the
                                    // others the ordinary contour colour, both from this
                                    // document's contour settings.
                                    lineAttribute.Color = contourLine.IsMainLine ? Settings.ContourSettings.MasterContoursLine.Color : Settings.ContourSettings.ContoursLine.Color;

                                    lineAttribute[AttributeLineFlagType.Color] = true;
                                    graphContourLine.SetAttribute(lineAttribute, 0);

                                    layer2.AddGraphObject(graphContourLine, true);
                                }
                            }
                            break;
                        }
                    case GraphDocType.Topographic: {
                            // Para cada camada
                            foreach(var layerfrom in graphDoc.LayerCollection.Layers) {
                                // Coleta a Layer criada.
                                var layer = LayerCollection.GetLayer(layerfrom.Name);
                                if(layer == null) {
                                    layer = GetLayerNew(Guid, layerfrom.Name, layerfrom.Description, layerfrom.Color, layerfrom.Thickness);
                                }
                                // Para cada objeto na camada atual
                                var tempColl = new CPGraphObjCollection(null);
                                // The objects are duplicated before they are reassigned, so the
                                // source document's layers keep their own objects.
                                tempColl.Duplicate(layerfrom.ObjectCollection);
                                foreach(CPExtendedGraphObject graphObject in tempColl) {
                                    // The style is read as a point style and dereferenced without
                                    // a check, so this branch expects point-styled objects.
                                    CPStylePoint sp = graphObject.Style as CPStylePoint;

                                    CPStyle s = GetStyle(sp.StyleType, sp.Name);
                                    if(s == null) {
                                        // A missing style is copied into this document's style
                                        // collection, so merged objects never point at the source
                                        // document's styles.
                                        s = new CPStylePoint(sp, Settings.DrawingSettings);
                                        StyleCollection.Add(s);
                                    }
                                    graphObject.Layer = layer;
                                    graphObject.Style = s;
                                    layer.ObjectCollection.Add(graphObject);
                                }
                            }
                            break;
                        }
                    case GraphDocType.SurveyingFieldBook: {
                            // Para cada camada
                            foreach(var layerfrom in graphDoc.LayerCollection.Layers) {
                                // Only layers owned by the filter's owner are merged; the filter
                                // must not be null for this document type.
                                if(layerfrom.OwnerGuid != filter.OwnerGuid)
                                    continue;
                                // Coleta a Layer criada.
                                var layer = LayerCollection.GetLayer(layerfrom.Name);
                                if(layer == null) {
                                    layer = GetLayerNew(Guid, layerfrom.Name, layerfrom.Description, layerfrom.Color, layerfrom.Thickness);
                                }
                                // Para cada objeto na camada atual
                                var tempColl = new CPGraphObjCollection(null);
                                tempColl.Duplicate(layerfrom.ObjectCollection);
                                foreach(CPExtendedGraphObject graphObject in tempColl) {
                                    CPStylePoint sp = graphObject.Style as CPStylePoint;

                                    CPStyle s = GetStyle(sp.StyleType, sp.Name);
                                    if(s == null) {
                                        s = new CPStylePoint(sp, Settings.DrawingSettings);
                                        StyleCollection.Add(s);
                                    }
                                    graphObject.Layer = layer;
                                    graphObject.Style = s;
                                    layer.ObjectCollection.Add(graphObject);
                                }
                            }
                            break;
                        }
                }
            }

            // A merged document's contents now live in this document, so any link to it is
            // dropped; this runs even when graphDoc is null and nothing was merged.
            RemoveGraphDocLink(graphDoc);
            return true;
        }

        /// <summary>
        /// Creates the graph doc link.
        /// </summary>
        /// <param name="graphDoc">The graph doc.</param>
        /// <param name="filter">The filter.</param>
        /// <returns><c>false</c> if the document or the filter is missing, <c>true</c> otherwise</returns>
        public bool CreateGraphDocLink(CPGraphDoc graphDoc, CPObjectFilter filter) {
            if(graphDoc == null || filter == null)
                return false;

            // Section filters are accepted but create no link.
            if(filter == null || filter.MainObject is CPSections) {
                return true;
            }
            // Cria filtro para todos os objetos do arquivo linkado
            CPObjectFilter newFilter = new CPObjectFilter(ObjectTypeFilter.All, graphDoc, true);
            // Adiciona objeto a lista de documentos referenciados
            GraphDocLinkCollection.Add(new CPGraphDocLink(graphDoc, newFilter));
            return true;
        }

        /// <summary>
        /// Removes the graph doc link.
        /// </summary>
        /// <param name="graphDoc">The graph doc.</param>
        /// <returns><c>true</c> if the link was removed, <c>false</c> otherwise</returns>
        public bool RemoveGraphDocLink(CPGraphDoc graphDoc) {
            CPGraphDocLink link = GetGraphDocLink(graphDoc);
            if(link != null) {
                GraphDocLinkCollection.Remove(link);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gets the graph doc link.
        /// </summary>
        /// <param name="graphDoc">The graph doc.</param>
        /// <returns>CPGraphDocLink.</returns>
        private CPGraphDocLink GetGraphDocLink(CPGraphDoc graphDoc) {
            if(graphDoc != null) {
                foreach(var item in GraphDocLinkCollection) {
                    // Links are matched by Guid, not by reference, so a reloaded instance of the
                    // same document still finds its link.
                    if(item.GraphDoc.Guid == graphDoc.Guid) {
                        return item;
                    }
                }
            }
            return null;
        }
        #endregion

        /// <summary>
        /// Adds the layer.
        /// </summary>
        /// <param name="layer">The layer.</param>
        /// <returns>CPLayer.</returns>
        public CPLayer AddLayer(CPLayer layer) {
            if(layer != null) {
                // The name is matched only among layers owned by this document; on a match the
                // existing layer is returned and the argument is discarded.
                CPLayer realLayer = LayerCollection.GetLayer(layer.Name, Guid);
                if(realLayer != null) {
                    return realLayer;
                }
                LayerCollection.Layers.Add(layer);
                layer.GraphDoc = this;
            }
            return layer;
        }

        /// <summary>
        /// Creates the new layer.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="description">The description.</param>
        /// <param name="ownerGuid">The owner GUID.</param>
        /// <param name="color">The color.</param>
        /// <param name="thickness">The thickness.</param>
        /// <returns>CPLayer.</returns>
        public CPLayer CreateNewLayer(string name, string description, Guid ownerGuid, Color color, double thickness) {
            CPLayer layer = new CPLayer(this, ownerGuid, null, name, description, color, thickness);
            return AddLayer(layer);
        }

        /// <summary>
        /// Gets the layer new.
        /// </summary>
        /// <param name="ownerGuid">The owner GUID.</param>
        /// <param name="name">The name.</param>
        /// <param name="description">The description.</param>
        /// <param name="color">The color.</param>
        /// <param name="thickness">The thickness.</param>
        /// <returns>CPLayer.</returns>
        public CPLayer GetLayerNew(Guid ownerGuid, string name, string description, Color color, double thickness) {
            // Find-or-create by name and owner: a second call with the same pair returns the first
            // layer, and the description, colour and thickness given are ignored.
            CPLayer layer = LayerCollection.GetLayer(name, ownerGuid);
            if(layer == null) {
                layer = new CPLayer(this, ownerGuid, null, name, description, color, thickness);
                LayerCollection.Layers.Add(layer);
                layer.GraphDoc = this;
            }
            return layer;
        }

        /// <summary>
        /// Adds the graph object.
        /// </summary>
        /// <param name="graphObject">The graph object.</param>
        public virtual void AddGraphObject(CPGraphObject graphObject) {
            // With no current layer the object is silently dropped.
            if(LayerCollection.CurrentLayer != null) {
                LayerCollection.CurrentLayer.AddGraphObject(graphObject, true);
            }
        }

        /// <summary>
        /// Acha um graphObject pelo seu guid.
        /// </summary>
        /// <param name="guid">The GUID.</param>
        /// <returns>CPGraphObject.</returns>
        public CPGraphObject FindGraphObject(Guid guid) {
            foreach(var layer in LayerCollection.Layers) {
                var tempObj = layer.ObjectCollection.Find(guid);
                if(tempObj != null) {
                    return tempObj;
                }
            }
            return null;
        }

        /// <summary>
        /// Finds a point using the coordinates.
        /// </summary>
        /// <param name="pt3D">The 3 D pt.</param>
        /// <returns>CPGraphObject.</returns>
        public CPGraphObject FindGraphPoint(CPPoint3D pt3D) {
            foreach(var layer in LayerCollection.Layers) {
                var tempObj = layer.ObjectCollection.Find(pt3D);
                if(tempObj != null) {
                    return tempObj;
                }
            }
            return null;
        }

        /// <summary>
        /// Gets the graph points.
        /// </summary>
        /// <param name="p3dList">The p3d list.</param>
        /// <returns>CPGraphObjCollection.</returns>
        public CPGraphObjCollection GetGraphPoints(CPPoint3DCollection p3dList) {
            CPGraphObjCollection returnedObjs = new CPGraphObjCollection(null);

            bool flag = true;
            foreach(CPPoint3D pt3D in p3dList) {
                CPGraphObject foundObj = null;
                // Check points that is not added.
                if(pt3D.GeometricType == GeometricType.UnnumberedPoint || pt3D.GeometricType == GeometricType.NumberedPoint) {
                    foundObj = new CPGraphPoint(null, null, pt3D);
                } else {
                    foundObj = FindGraphPoint(pt3D);
                }

                // The result is all-or-nothing: a single point not found in any layer makes the
                // method return null, not a partial collection.
                if(foundObj == null) {
                    flag = false;
                    break;
                }
                returnedObjs.Add(foundObj);
            }

            if(!flag) {
                return null;
            }
            return returnedObjs;
        }

        /// <summary>
        /// Gets the drawable collection.
        /// </summary>
        /// <param name="filter">The filter.</param>
        /// <param name="isLink">if set to <c>true</c> [is link].</param>
        /// <returns>CPDrawableCollection.</returns>
        public virtual CPDrawableCollection GetDrawableCollection(CPObjectFilter filter, bool isLink) {
            // Sizes are in meters.
            SymbolCollection.SizeWorld(CurrentScale);
            PatternCollection.SizeWorld(CurrentScale);
            var tableAttrList = AttributeContainer.GetAttributeCollection(AttributeType.Table);
            foreach(CPAttributeTable tableAttr in tableAttrList) {
                tableAttr.SizeWorld(CurrentScale);
            }
            var labelAttrList = AttributeContainer.GetAttributeCollection(AttributeType.Label);
            foreach(CPAttributeLabel labelAttr in labelAttrList) {
                labelAttr.SizeWorld(CurrentScale);
            }
            var pointAttrList = AttributeContainer.GetAttributeCollection(AttributeType.Point);
            foreach(CPAttributePoint pointAttr in pointAttrList) {
                pointAttr.SizeWorld(CurrentScale);
            }

            // Save what must be drawn.
            CPDrawableCollection drawableCollection = new CPDrawableCollection();

            // Add translation point.
            if(PtTranslation.IsValid())
                AddTranslationPointDrawable(ref drawableCollection, PtTranslation);

            // Draw linked files.
            if(filter != null) {
                bool isLinkOk = true;
                // Topographic, outside, soil base and land-biding filters draw only this
                // document's own layers, never linked files.
                if(filter.ObjectTypeFilter == ObjectTypeFilter.Topographic || filter.ObjectTypeFilter == ObjectTypeFilter.Outside || filter.ObjectTypeFilter == ObjectTypeFilter.SoilBase || filter.ObjectTypeFilter == ObjectTypeFilter.LandBidingProject || filter.ObjectTypeFilter == ObjectTypeFilter.LandBidingView) {
                    isLinkOk = false;
                }

                if(isLinkOk && GraphDocLinkCollection.Count > 0) {
                    foreach(var link in GraphDocLinkCollection) {
                        // With no translation yet, the sheet adopts the first linked document's
                        // translation so that both are drawn in the same shifted frame.
                        if(PtTranslation.IsValid() == false) {
                            PtTranslation = new CPPoint3D(link.GraphDoc.PtTranslation);
                            AddTranslationPointDrawable(ref drawableCollection, PtTranslation);
                        }

                        // Set the translation of the linked file same the main file.
                        if(link.GraphDoc.GraphDocType == GraphDocType.PointsCloud) {
                            ((CPGraphDocPointsCloud)link.GraphDoc).LinkTranslation = new CPPoint3D(PtTranslation);
                        }
                        var collection = link.GraphDoc.GetDrawableCollection(link.Filter, true);
                        if(collection != null) {
                            drawableCollection.AddRange(collection);
                        }

                        // Reset the actual main link translation.
                        if(link.GraphDoc.GraphDocType == GraphDocType.PointsCloud) {
                            ((CPGraphDocPointsCloud)link.GraphDoc).LinkTranslation = null;
                        }
                    }
                }
            }

            // Draw layers.
            foreach(var layer in LayerCollection.Layers) {
                // If any file is passed, filter by it's guid.
                if(filter != null) {
                    // A filter restricts drawing to layers whose owner Guid matches the filter's
                    // owner.
                    if(layer.OwnerGuid.CompareTo(filter.OwnerGuid) != 0)
                        continue;
                }

                // For each graph object, call to populate drawable collection.
                foreach(var item in layer.ObjectCollection) {
                    CPDrawableCollection tempColl = null;
                    var gType = item.GraphType;
                    switch(gType) {
                        // Pixels fill and return a collection directly; every other type fills its
                        // own DrawableCollection, which is then read, and is cast to
                        // CPExtendedGraphObject.
                        case GraphType.Pixel: {
                                tempColl = ((CPGraphPixel)item).PopulateDrawableCollection(filter, isLink);
                                break;
                            }
                        default: {
                                CPExtendedGraphObject cObj = (CPExtendedGraphObject)item;
                                cObj.PopulateDrawableCollection(filter, isLink);
                                tempColl = cObj.DrawableCollection;
                                break;
                            }
                    }

                    if(tempColl != null) {
                        // Find the first drawable point in the world.
                        double x, y, z;
                        // With no translation yet, the first point of the first drawable object
                        // becomes the translation origin, and a marker is drawn for it.
                        if(PtTranslation.IsValid() == false && tempColl.GetFirstPoint(out x, out y, out z)) {
                            PtTranslation = new CPPoint3D(x, y, z);
                            AddTranslationPointDrawable(ref drawableCollection, PtTranslation);
                        }
                        // Add collection found to the all collection.
                        drawableCollection.AddRange(tempColl);
                    }
                }

            }
            // Extents are recomputed after every drawable pass.
            MaxMin();

            return drawableCollection;
        }

        /// <summary>
        /// Maxes the min.
        /// </summary>
        public void MaxMin() {
            PtMax = new CPPoint3D(Double.NegativeInfinity, Double.NegativeInfinity, Double.NegativeInfinity);
            PtMin = new CPPoint3D(Double.PositiveInfinity, Double.PositiveInfinity, Double.PositiveInfinity);

            foreach(var layer in LayerCollection.Layers) {
                if(!layer.Visible) {
                    continue;
                }

                foreach(var graphObject in layer.ObjectCollection) {
                    graphObject.CalculateMaxMin();
                    if(graphObject.PtMax.X > PtMax.X) {
                        PtMax.X = graphObject.PtMax.X;
                    }

                    if(graphObject.PtMax.Y > PtMax.Y) {
                        PtMax.Y = graphObject.PtMax.Y;
                    }

                    // An infinite Z marks an object without elevation and is left out of the Z
                    // range.
                    if(graphObject.PtMax.Z != double.PositiveInfinity && graphObject.PtMax.Z > PtMax.Z) {
                        PtMax.Z = graphObject.PtMax.Z;
                    }

                    if(graphObject.PtMin.X < PtMin.X) {
                        PtMin.X = graphObject.PtMin.X;
                    }

                    if(graphObject.PtMin.Y < PtMin.Y) {
                        PtMin.Y = graphObject.PtMin.Y;
                    }

                    if(graphObject.PtMin.Z != double.PositiveInfinity && graphObject.PtMin.Z < PtMin.Z) {
                        PtMin.Z = graphObject.PtMin.Z;
                    }
                }
            }

            // Links!
            if(GraphDocLinkCollection.Count > 0) {
                foreach(var link in GraphDocLinkCollection) {
                    foreach(var layer in link.GraphDoc.LayerCollection.Layers) {
                        if(!layer.Visible) {
                            continue;
                        }

                        foreach(var graphObject in layer.ObjectCollection) {
                            graphObject.CalculateMaxMin();
                            if(graphObject.PtMax.X - link.GraphDoc.PtTranslation.X > PtMax.X) {
                                // Linked extents are compared and stored with that document's
                                // translation subtracted. Example: a linked X maximum of 500100
                                // with translation 500000 is stored as 100.
                                PtMax.X = graphObject.PtMax.X - link.GraphDoc.PtTranslation.X;
                            }

                            if(graphObject.PtMax.Y - link.GraphDoc.PtTranslation.Y > PtMax.Y) {
                                PtMax.Y = graphObject.PtMax.Y - link.GraphDoc.PtTranslation.Y;
                            }

                            if(graphObject.PtMax.Z != double.PositiveInfinity && (graphObject.PtMax.Z - link.GraphDoc.PtTranslation.Z > PtMax.Z)) {
                                PtMax.Z = graphObject.PtMax.Z - link.GraphDoc.PtTranslation.Z;
                            }

                            if(graphObject.PtMin.X - link.GraphDoc.PtTranslation.X < PtMin.X) {
                                PtMin.X = graphObject.PtMin.X - link.GraphDoc.PtTranslation.X;
                            }

                            if(graphObject.PtMin.Y - link.GraphDoc.PtTranslation.Y < PtMin.Y) {
                                PtMin.Y = graphObject.PtMin.Y - link.GraphDoc.PtTranslation.Y;
                            }

                            if(graphObject.PtMin.Z != double.PositiveInfinity && (graphObject.PtMin.Z - link.GraphDoc.PtTranslation.Z < PtMin.Z)) {
                                PtMin.Z = graphObject.PtMin.Z - link.GraphDoc.PtTranslation.Z;
                            }
                        }
                    }
                }
            }
        }

        #region Drawable
        /// <summary>
        /// Adiciona o ponto de translação à coleção de desenho.
        /// </summary>
        /// <param name="collection">The collection.</param>
        /// <param name="transPoint">The trans point.</param>
        /// <returns>CPStatus.</returns>
        private CPStatus AddTranslationPointDrawable(ref CPDrawableCollection collection, CPPoint3D transPoint) {
            collection.AddDrawableFormat(DrawableType.SetTranslationPoint, transPoint);
            return CPStatus.OK;
        }
        #endregion

        #region Methods - DTM
        /// <summary>
        /// Metodo usado para anexar um DTM a este GraphDoc
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="dtmID">The DTM ID.</param>
        /// <returns><c>true</c> if the DTM was added, <c>false</c> if it already existed</returns>
        public bool AddDTM(string name, int dtmID) {
            //verifica se o DTM já existe
            CPDTM already = Dtms.FirstOrDefault(item => item.ID == dtmID);
            if(already != null) {
                if(String.Compare(name, already.Name, true) != 0) {
                    // An existing ID with a name differing in more than letter case is renamed,
                    // yet false is still returned because nothing was added.
                    RenameDTM(dtmID, name);
                }
                return false;
            }
            // Adiciona DTM a este GraphDoc
            already = new CPDTM(this, dtmID);
            already.Name = name;
            Dtms.Add(already);
            // Salva as mudanças sem setar changed = true;
            Save();
            // Registra na treeview
            CurrentProjectDoc.AddItem(Guid, already);
            return true;
        }
        /// <summary>
        /// Remove dtm
        /// </summary>
        /// <param name="ID">The ID.</param>
        /// <param name="removeTreeNode">if set to <c>true</c> [remove tree node].</param>
        /// <returns><c>true</c> if the DTM was removed, <c>false</c> otherwise</returns>
        public bool RemoveDTM(int ID, bool removeTreeNode) {
            //verifica se o DTM existe
            CPDTM dtm = Dtms.FirstOrDefault(e => e.ID == ID);
            // Se não existe returna falso
            if(dtm == null) {
                return false;
            }
            Dtms.Remove(dtm);
            // Salva as mudanças sem setar changed = true;
            Save();
            // Remover DTM na TREEVIEW
            CurrentProjectDoc.Remove(dtm.Guid, removeTreeNode);
            return true;
        }

        /// <summary>
        /// Rename DTM
        /// </summary>
        /// <param name="ID">The ID.</param>
        /// <param name="newName">The new name.</param>
        /// <returns><c>true</c> if the DTM was renamed, <c>false</c> otherwise</returns>
        public bool RenameDTM(int ID, string newName) {
            //verifica se o DTM existe
            CPDTM dtm = Dtms.FirstOrDefault(e => e.ID == ID);
            // Se não existe returna falso
            if(dtm == null) {
                return false;
            }
            dtm.Name = newName;
            // Salva as mudanças sem setar changed = true;
            Save();
            // Renomear DTM na TREEVIEW
            CurrentProjectDoc.RenameItem(dtm.Guid, newName);
            return true;
        }
        #endregion
        #region Save/Load - Main
        /// <summary>
        /// Sava all changes in this graph doc
        /// </summary>
        public void Save() {
            var collection = SaveToMemory(null);
            CurrentProjectDoc.WriteDataToProjectModel(GraphDocFileID, collection);
        }

        /// <summary>
        /// Saves to memory.
        /// </summary>
        /// <param name="docViewStructures">The doc view structures.</param>
        /// <returns>The serialized document.</returns>
        public byte[] SaveToMemory(List<CPDocViewStructure> docViewStructures = null) {
            MemoryStream memStream = new MemoryStream();
            BinaryWriter binStream = new BinaryWriter(memStream);
            string treeStructure = GetTreeStructure();
            // The XML tree header is written first as a length-prefixed string; LoadFromMemory
            // reads it and discards it, so both sides must keep this order.
            binStream.Write(treeStructure);
            if(docViewStructures != null) {
                // A null argument keeps the current view structures; a non-null list replaces them
                // before serialization.
                DocViewStructures = docViewStructures;
            }
            SerializeOut(binStream);
            // Return to caller.
            Byte[] a = new Byte[memStream.Length];
            memStream.Seek(0, SeekOrigin.Begin);
            memStream.Read(a, 0, a.Length);
            SetOriginalDocumentInfo();
            return a;
        }
        /// <summary>
        /// Loads from memory.
        /// </summary>
        /// <param name="data">The data.</param>
        public void LoadFromMemory(byte[] data) {
            MemoryStream memStream = new MemoryStream(data);
            BinaryReader binStream = new BinaryReader(memStream);
            // The tree header is skipped here; the document's fields come only from the binary
            // body after it.
            binStream.ReadString();
            SerializeIn(binStream);
            SetOriginalDocumentInfo();
        }

        /// <summary>
        /// Gets the tree structure.
        /// </summary>
        /// <returns>System.String.</returns>
        private string GetTreeStructure() {
            XmlDocument doc = new XmlDocument();
            XmlDeclaration xmldecl;
            xmldecl = doc.CreateXmlDeclaration("1.0", "utf-8", null);

            doc.InsertBefore(xmldecl, doc.DocumentElement);
            // Create node
            XmlElement node = XmlCreateNode(doc, "Document", CPDocumentInfo.GraphDocTypeToDocInfoType(GraphDocType), Guid, Name, Description, Author, Date, "unknown");

            // Complement with more nodes
            doc.AppendChild(node);
            CompleteTreeStructure(node);

            // Return inner xml
            return doc.InnerXml;
        }

        /// <summary>
        /// Creates the XML node.
        /// </summary>
        /// <param name="doc">The doc.</param>
        /// <param name="nodeName">Name of the node.</param>
        /// <param name="infoType">Type of the information.</param>
        /// <param name="guid">The GUID.</param>
        /// <param name="nameAtt">The name att.</param>
        /// <param name="descriptionAtt">The description att.</param>
        /// <param name="authorAtt">The author att.</param>
        /// <param name="dateAtt">The date att.</param>
        /// <param name="titleAtt">The title att.</param>
        /// <returns>XmlElement.</returns>
        protected XmlElement XmlCreateNode(XmlDocument doc, string nodeName, DocInfoType infoType, Guid guid, string nameAtt, string descriptionAtt, string authorAtt, DateTime dateAtt, string titleAtt) {
            // Create node
            XmlElement node = doc.CreateElement(nodeName);
            node.SetAttribute("Name", nameAtt);
            node.SetAttribute("InfoType", infoType.ToString());
            node.SetAttribute("Guid", guid.ToString());
            node.SetAttribute("Description", descriptionAtt);
            node.SetAttribute("Author", authorAtt);
            node.SetAttribute("Date", dateAtt.Ticks.ToString());
            node.SetAttribute("Title", titleAtt);
            node.SetAttribute("GraphDocFileID", GraphDocFileID.ToString());
            return node;
        }
        /// <summary>
        /// Completes the tree structure.
        /// </summary>
        /// <param name="rootNode">The root node.</param>
        protected virtual void CompleteTreeStructure(XmlElement rootNode) {
            // Only Base (drawing) documents list DTM child nodes in the header, matching the DTM block that
            // SerializeOut writes only for Base.
            if(IsDrawing) {
                XmlDocument doc = rootNode.OwnerDocument;
                foreach(var dtm in Dtms) {
                    XmlElement node = XmlCreateNode(doc, "DTM", DocInfoType.DTM, dtm.Guid, dtm.Name, dtm.Description, dtm.Author, dtm.Date, "unknown");
                    rootNode.AppendChild(node);
                }
            }
        }

        /// <summary>
        /// Gets the document information.
        /// </summary>
        /// <returns>CPDocumentInfo.</returns>
        public CPDocumentInfo GetDocumentInfo() {
            CPDocumentInfo finfo = new CPDocumentInfo();
            finfo.Name = Name;
            finfo.Description = Description;
            finfo.Author = Author;
            finfo.Date = Date;
            finfo.Guid = Guid;
            finfo.MainObject = this;
            finfo.Title = "unknown";
            finfo.DocInfoType = CPDocumentInfo.GraphDocTypeToDocInfoType(GraphDocType);
            finfo.GraphDocFileID = GraphDocFileID;
            // Every request for document info also refreshes the snapshot that
            // ReverseDocumentInformation restores.
            SetOriginalDocumentInfo();
            return finfo;
        }

        /// <summary>
        /// Sets the original document information.
        /// </summary>
        public void SetOriginalDocumentInfo() {
            OriginalDocumentInfo = new CPDocumentInfo();
            OriginalDocumentInfo.Name = Name;
            OriginalDocumentInfo.Description = Description;
            OriginalDocumentInfo.Author = Author;
            OriginalDocumentInfo.Date = Date;
            OriginalDocumentInfo.Guid = Guid;
            OriginalDocumentInfo.MainObject = this;
            OriginalDocumentInfo.GraphDocFileID = GraphDocFileID;
        }

        /// <summary>
        /// Sets this object to a original data collection.
        /// </summary>
        public void ReverseDocumentInformation() {
            // Only name, description, author and date are restored; Guid and file ID in the
            // snapshot are not written back.
            if(OriginalDocumentInfo != null) {
                Name = OriginalDocumentInfo.Name;
                Description = OriginalDocumentInfo.Description;
                Author = OriginalDocumentInfo.Author;
                Date = OriginalDocumentInfo.Date;
            }
        }
        #endregion

        #region Serialization
        /// <summary>
        /// Traz: 	- Quais elementos compoem a estrutura de organização
        /// </summary>
        /// <param name="binStream">The bin stream.</param>
        public override void SerializeIn(BinaryReader binStream) {
            base.SerializeIn(binStream);
            //GraphDoc -> Camadas -> Styles -> Atributos
            //         -> Structure
            if(Version >= 1) {
                try {
                    //GraphDoc -> Camadas -> Styles -> Atributos
                    GraphDocFileID = binStream.ReadInt32();
                    ImportedFromTg98SE = binStream.ReadBoolean();
                    GraphDocType = (GraphDocType)binStream.ReadInt32();
                    Author = binStream.ReadString();
                    Name = binStream.ReadString();
                    long iTicks = binStream.ReadInt64();
                    Date = new DateTime(iTicks);

                    PtMax = new CPPoint3D(); PtMax.SerializeIn(binStream);
                    PtMin = new CPPoint3D(); PtMin.SerializeIn(binStream);
                    // The stored translation is read into the current instance and then replaced
                    // by a fresh point, so the value read only advances the stream and the loaded
                    // document starts without a translation.
                    PtTranslation.SerializeIn(binStream);
                    // A new point here is what later lets SetTranslationPoint and
                    // GetDrawableCollection pick a translation again, because both act only while
                    // PtTranslation is not valid.
                    PtTranslation = new CPPoint3D();
                    pointCounter = binStream.ReadInt32();
                    // Loading fills the private field as well, so the shared-settings redirection
                    // in Settings still applies after the load.
                    settings = new CPSettings(this, null);
                    settings.SerializeIn(binStream);
                    LayerCollection = new CPLayerCollection(this);
                    LayerCollection.SerializeIn(binStream);

                    //GraphDox -> Structure
                    int docViewStructureCount = binStream.ReadInt32();
                    DocViewStructures = new List<CPDocViewStructure>();

                    for(int idx = 0; idx < docViewStructureCount; idx++) {
                        CPDocViewStructure docStructure = new CPDocViewStructure(null, null, null, ObjectTypeFilter.All);
                        docStructure.SerializeIn(binStream);
                        DocViewStructures.Add(docStructure);
                    }

                    // Graph parcel
                    bool hasGraphParcel = binStream.ReadBoolean();
                    if(hasGraphParcel) {
                        // The parcel created in the constructor is filled in place only when the
                        // flag written by SerializeOut was true.
                        GraphParcel.GraphDoc = this;
                        GraphParcel.SerializeIn(binStream);
                    }

                    // DTM count and model ID are present in the stream only for Base (drawing) documents.
                    if(IsDrawing) {
                        // Read DTM (s)
                        int countDtm = binStream.ReadInt32();
                        for(int i = 0; i < countDtm; i++) {
                            // Loaded DTMs are appended to the existing list, which is not cleared
                            // first.
                            CPDTM dtm = new CPDTM(this, -1);
                            dtm.SerializeIn(binStream);
                            Dtms.Add(dtm);
                        }
                        ModelID = binStream.ReadInt32();
                    }

                    // Read LotPlan (s)
                    int countLot = binStream.ReadInt32();
                    for(int i = 0; i < countLot; i++) {
                        CPLotPlan lot = new CPLotPlan(this);
                        lot.SerializeIn(binStream);
                        LotPlans.Add(lot);
                    }

                    // Pos serializeIn
                    PosSerializeIn(binStream);
                } catch(Exception exc) {
                    Console.WriteLine(exc.Message, "CPGraphDoc.cs - SerializeIn()");
                    throw;
                }
            }
        }

        /// <summary>
        /// Rebuilds ramp head and foot segment lines after loading, since they are derived from
        /// objects that must first exist in the layers.
        /// </summary>
        private void PosSerializeIn(BinaryReader binStream) {
            try {
                foreach(CPLayer layer in LayerCollection.Layers) {
                    foreach(CPGraphObject graphObject in layer.ObjectCollection) {
                        if(graphObject.GraphType == GraphType.Ramp) {
                            CPGraphRamp ramp = (CPGraphRamp)graphObject;
                            // Head -> Foot
                            CPGraphObjCollection selectedObjectHead = new CPGraphObjCollection(null);
                            CPGraphObjCollection selectedObjectFoot = new CPGraphObjCollection(null);
                            int i = 0;
                            // Objects before idxStartFoot belong to the ramp head and the rest to
                            // the foot; each is resolved by Guid to the instance actually loaded
                            // in this document.
                            for(i = 0; i < ramp.idxStartFoot; i++) {
                                CPGraphObject headObject = ramp.ObjCollection[i];
                                headObject = FindGraphObject(headObject.Guid);
                                if(headObject == null) {
                                    CPUserMessage.ShowError("Head object not found");
                                    // Any missing object aborts the rebuild of every remaining
                                    // ramp; the catch below only reports the error.
                                    throw new Exception();
                                }
                                selectedObjectHead.Add(headObject);
                            }
                            for(; i < ramp.ObjCollection.Count; i++) {
                                CPGraphObject footObject = ramp.ObjCollection[i];
                                footObject = FindGraphObject(footObject.Guid);
                                if(footObject == null) {
                                    CPUserMessage.ShowError("Foot object not found");
                                    throw new Exception();
                                }
                                selectedObjectFoot.Add(footObject);
                            }
                            Collection<CPGraphObject> hfGraphObjectCollectionHead = new Collection<CPGraphObject>();
                            Collection<CPGraphObject> hfGraphObjectCollectionFoot = new Collection<CPGraphObject>();
                            // Head
                            RampCreation(ramp, selectedObjectHead, hfGraphObjectCollectionHead);
                            // Foot
                            RampCreation(ramp, selectedObjectFoot, hfGraphObjectCollectionFoot);

                            ramp.HeadSegmentManager = new SegmentLineManager(hfGraphObjectCollectionHead);
                            ramp.FootSegmentManager = new SegmentLineManager(hfGraphObjectCollectionFoot);
                        }
                    }
                }
            } catch(Exception exc) {
                CPUserMessage.ShowError(exc.Message + " PosSerializeIn() - PosSerializeIn");
            }
        }

        private void RampCreation(CPGraphRamp ramp, CPGraphObjCollection selectedObjects, Collection<CPGraphObject> hfGraphObjectCollection) {
            CPGraphObject lastObjectDrawn = null;
            // lastObjectDrawn and idx carry state from one object to the next, so lines are built
            // in the order of the selection.
            int idx = 0;
            foreach(CPGraphObject object1 in selectedObjects) {
                ramp.CalculateLines(object1, hfGraphObjectCollection, ref lastObjectDrawn, ref idx);
            }
        }

        /// <summary>
        /// Documento -> Informação
        /// </summary>
        /// <param name="binStream">The bin stream.</param>
        public override void SerializeOut(BinaryWriter binStream) {
            base.SerializeOut(binStream);
            binStream.Write(GraphDocFileID);
            binStream.Write(ImportedFromTg98SE);
            binStream.Write((int)GraphDocType);
            binStream.Write(Author);
            binStream.Write(Name);
            binStream.Write(Date.Ticks);
            PtMax.SerializeOut(binStream);
            PtMin.SerializeOut(binStream);
            PtTranslation.SerializeOut(binStream);
            binStream.Write(pointCounter);
            settings.SerializeOut(binStream);
            LayerCollection.SerializeOut(binStream);

            // Save Structure
            binStream.Write(DocViewStructures.Count);
            foreach(CPDocViewStructure structure in DocViewStructures) {
                structure.SerializeOut(binStream);
            }

            // Save Graph parcel if fine
            if(GraphParcel != null && GraphParcel.TraverseObjects.Count > 0) {
                binStream.Write(true);
                GraphParcel.SerializeOut(binStream);
            } else {
                binStream.Write(false);
            }

            if(IsDrawing) {
                // DTM (s)
                binStream.Write(Dtms.Count);
                foreach(CPDTM item in Dtms) {
                    item.SerializeOut(binStream);
                }
                binStream.Write(ModelID);
            }

            // LotPlan(s)
            binStream.Write(LotPlans.Count);
            foreach(CPLotPlan lot in LotPlans) {
                lot.SerializeOut(binStream);
            }
            // Serializing counts as saved, so the changed flag is cleared and listeners are
            // notified when it was set.
            Changed = false;
        }
        #endregion
    }
}
