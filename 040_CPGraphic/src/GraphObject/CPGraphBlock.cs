using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using SysaNix;
using TortaTix;
using TortaTix.Point;
using CPEngineControl.Drawable;
using TortaTix.General;
using TortaTix.BasicObjects;
using CPGraphic.Document;
using CPGraphic.Attribute;
using CPGraphic.Pattern;
using CPGraphic.Style;
using System.Collections.ObjectModel;
using CPEngineControl;
using System.Drawing;
using CPEngineControl.Interfaces;
using CPGraphic.Layer;
using CPGraphic.Document.Settings;
using CPGraphic.Symbol;

namespace CPGraphic.GraphObject
{
    /// <summary>
    /// Clase que define un Bloque de Objetos Gráficos
    /// </summary>
    public class CPGraphBlock : CPExtendedGraphObject
    {
        /// <summary>
        /// Color del bloque
        /// </summary>
        public Color LineColor
        {
            get
            {
                // Symbols always report white, whatever their line attribute says.
                if (this is CPGraphSymbol)
                {
                    return Color.White;
                }

                return GetLineAttribute(0).Color;
            }
            set
            {
                // A new attribute is built and its flag set, so the color counts as an override on
                // the block. LinePattern below, in contrast, edits the returned attribute in
                // place.
                CPAttributeLine attributeLine = GetLineAttribute(0);
                CPAttributeLine newAttributeLine = new CPAttributeLine(attributeLine);
                newAttributeLine.Color = value;
                newAttributeLine[AttributeLineFlagType.Color] = true;
                SetAttribute(newAttributeLine, 0);
            }
        }

        /// <summary>
        /// Estilo de línea del bloque
        /// </summary>
        public CPPatternLine LinePattern
        {
            get
            {
                return GetLineAttribute(0).PatternLine;
            }
            set
            {
                CPAttributeLine attributeLine = GetLineAttribute(0);
                attributeLine.PatternLine = value;
                attributeLine[AttributeLineFlagType.Pattern] = true;
                SetAttribute(attributeLine, 0);
            }
        }

        /// <summary>
        /// Ancho de línea del bloque
        /// </summary>
        public double LineThickness
        {
            get
            {
                return GetLineAttribute(0).Thickness;
            }
            set
            {
                CPAttributeLine attributeLine = GetLineAttribute(0);
                CPAttributeLine newAttributeLine = new CPAttributeLine(attributeLine);
                newAttributeLine.Thickness = value;
                newAttributeLine[AttributeLineFlagType.Thickness] = true;
                SetAttribute(newAttributeLine, 0);
            }
        }

        /// <summary>
        /// Ángulo de rotación del bloque
        /// </summary>
        public CPAngle Rotation
        {
            get;
            set;
        }

        /// <summary>
        /// Tipo de bloque
        /// </summary>
        public GraphBlockType BlockType
        {
            get;
            set;
        }

        /// <summary>
        /// Indica si el bloque se filtra cuando se aplica un filtro en el documento
        /// </summary>
        public bool Filter
        {
            get;
            set;
        }

        /// <summary>
        /// Indica si el elemento gráfico está referenciado desde un bloque
        /// </summary>
        public bool IsSymbolReference
        {
            get;
            set;
        }

        /// <summary>
        /// Indica si el bloque está seleccionado
        /// </summary>
        public override bool Selected
        {
            get
            {
                return base.Selected;
            }
            set
            {
                // Selection is pushed down to every child before the block itself, so the block
                // and its contents stay in step.
                if (ObjCollection != null)
                {
                    foreach (CPGraphObject graphObj in ObjCollection)
                    {
                        graphObj.Selected = value;
                    }
                }

                base.Selected = value;
            }
        }

        /// <summary>
        /// Escala del bloque
        /// </summary>
        public double Scale
        {
            get;
            set;
        }

        #region Constructors
        
        /// <summary>
        /// Constructor del bloque de objetos gráficos
        /// </summary>
        /// <param name="layer">Capa donde se inserta el objeto</param>
        /// <param name="style">Estilo asignado al objeto</param>
        /// <param name="ptOrigin">Punto de referecia del bloque</param>
        /// <param name="angle">Ángulo de rotación</param>
        /// <param name="scale">Escala</param>
        /// <param name="type">Tipo de bloque</param>
        /// <param name="bAddToLayer"></param>
        public CPGraphBlock(
            CPLayer layer = null, CPStyle style = null, CPPoint3D ptOrigin = null, double angle = 0, double scale = 1, GraphType type = GraphType.Block, bool bAddToLayer = true)
            : base(layer, style, type, bAddToLayer)
        {
            this.ObjCollection = new CPGraphObjCollection(null, 1);

            this.Filter = false;
            this.IsSymbolReference = false;

            if (type == GraphType.Symbol)
            {
                this.BlockType = GraphBlockType.Symbol;
            }
            else
            {
                this.BlockType = GraphBlockType.Block;
            }

            this.Rotation = new CPAngle(angle);
            // The origin is kept as passed and may be null. Rotation and blips dereference it.
            this.PtOrigin = ptOrigin;
            this.Scale = scale;                        
        }

        /// <summary>
        /// Constructor copia del bloque de objetos gráficos
        /// </summary>
        /// <param name="graphicBlock">Bloque</param>
        public CPGraphBlock(CPGraphBlock graphicBlock)
            : base(graphicBlock.Layer, graphicBlock.Style, GraphType.Block, false)
        {
            this.BlockType = graphicBlock.BlockType;
            // Children are duplicated, but they do not get Block set to this copy, unlike
            // Duplicate and SerializeIn.
            this.ObjCollection = new CPGraphObjCollection(graphicBlock.ObjCollection, 1);
            this.Filter = graphicBlock.Filter;
            this.IsSymbolReference = graphicBlock.IsSymbolReference;
            this.Scale = graphicBlock.Scale;
            this.Rotation = new CPAngle(graphicBlock.Rotation);
            // The origin reference is shared with the source block, not copied.
            this.PtOrigin = graphicBlock.PtOrigin;
        }

        /// <summary>
        /// Duplica el contenido de un bloque de objetos
        /// </summary>
        /// <param name="collection">Bloque de objetos</param>
        public void Duplicate(CPGraphObjCollection collection)
        {
            ObjCollection.Duplicate(collection);

            //Marcamos el elemento CPExtendido como un bloque
            foreach (CPExtendedGraphObject obj in ObjCollection)
            {
                obj.Block = this;
            }
        }

        public void CreateAttributesDefault(CPGraphDoc graphDoc)
        {
            if (graphDoc != null)
            {
                // A fixed pattern GUID is looked up in the document's pattern collection. The
                // attribute is put through the container, and the returned instance is the one
                // stored on the style.
                Guid lineGuid = new Guid("2933fdf4-2a38-102f-8ea9-9b54d11b1517");
                CPPatternLine patternLine = graphDoc.PatternCollection.Get(lineGuid);

                CPAttributeLine patternAttribute = new CPAttributeLine(Color.White, patternLine, 1, graphDoc.Settings.DrawingSettings);
                patternAttribute = (CPAttributeLine)graphDoc.AttributeContainer.Add(patternAttribute);
                this.Style.SetAttribute(patternAttribute, 0);
            }
        }

        #endregion

        #region abstract methods implementation

        /// <summary>
        /// Añade un objeto gráfico al bloque
        /// </summary>
        /// <param name="graphObject">Objeto gráfico</param>
        public virtual CPStatus AddGraphObj(CPExtendedGraphObject graphObject)
        {
            if (graphObject == null)
            {
                return CPStatus.Generic;
            }
            
            // The child takes the block as its owner and is taken off the layer it was on. It is
            // then put on the block's layer so that the layer holds only the block.
            graphObject.Block = this;
            ObjCollection.Add(graphObject);

            //Quitamos el objeto de la capa
            CPLayer layerTmp = graphObject.Layer;
            if (layerTmp != null)
            {
                layerTmp.RemoveGraphObject(graphObject);
            }

            //Nos aseguramos de que el elemento a añadir esté en la capa del bloque
            graphObject.Layer = this.Layer;

            return CPStatus.OK;
        }

        /// <summary>
        /// Borra el objeto gráfico del bloque
        /// </summary>
        /// <param name="graphObject">Objeto gráfico</param>
        /// <returns></returns>
        public CPStatus RemoveGraphObj(CPGraphObject graphObject)
        {
            if (graphObject == null)
            {
                return CPStatus.Generic;
            }

            // The child goes back onto the block's layer so that it is still held somewhere after
            // it leaves the block. Its Block reference is left as it is.
            this.ObjCollection.Remove(graphObject);

            CPLayer layer = this.Layer;
            if (layer != null)
            {
                layer.AddGraphObject(graphObject);
            }

            return CPStatus.OK;
        }

        /// <summary>
        /// Calcula los puntos de un bloque
        /// </summary>
        /// <returns>Puntos del bloque</returns>
        public override Collection<CPPoint3D> GetPoints()
        {
            Collection<CPPoint3D> points = new Collection<CPPoint3D>();

            //Calculamos los puntos
            foreach (CPGraphObject graphObject in ObjCollection)
            {
                Collection<CPPoint3D> pts = graphObject.GetPoints();
                foreach (CPPoint3D point in pts)
                {
                    points.Add(point);
                }
            }

            return points;
        }        

        /// <summary>
        /// Desplaza el bloque
        /// </summary>
        /// <param name="vector">Distancia de desplazamiento</param>
        public override void MoveObject(CPPoint3D vector, bool recalculateDrawables = true)
        {
            foreach (CPGraphObject graphObject in ObjCollection)
            {
                graphObject.MoveObject(vector, recalculateDrawables);

                if (recalculateDrawables)
                {
                    // Children are redrawn right after the move, because the block's drawables are
                    // rebuilt from theirs.
                    graphObject.PopulateDrawableCollection(null, false);
                    graphObject.NeedReload = true;
                }
            }
            
            base.MoveObject(vector, recalculateDrawables);
      }

        /// <summary>
        /// Establece la escala de un bloque
        /// </summary>
        /// <param name="scale">Escala</param>
        /// <param name="origin">Origen de la escala</param>
        public override void ScaleObject(double scale, CPPoint3D origin)
        {
            foreach (CPGraphObject graphObject in ObjCollection)
            {
                // Children are scaled, but the block's own Scale is not changed, and the base
                // scale is not called.
                graphObject.ScaleObject(scale, origin);
                graphObject.PopulateDrawableCollection(null, false);
                graphObject.NeedReload = true;
            }
        }

        /// <summary>
        /// Rota un bloque gráfico
        /// </summary>
        /// <param name="rotRadian">Radianes a rotar</param>
        /// <param name="rotOrigin">Punto de rotación</param>
        public override void RotateObject(double rotRadian, CPPoint3D rotOrigin)
        {
            // The origin and every child are turned. Rotation is left as it is, as Scale is in
            // ScaleObject, since PopulateDrawableCollection turns the children's points by it.
            this.PtOrigin = this.PtOrigin.Rotate(rotRadian, rotOrigin, AxisId.zAxis);

            foreach (CPGraphObject graphObject in ObjCollection)
            {
                graphObject.RotateObject(rotRadian, rotOrigin);
                graphObject.PopulateDrawableCollection(null, false);
                graphObject.NeedReload = true;
            }
        }

        /// <summary>
        /// Method that construct the drawables used for paint the block
        /// </summary>
        public override CPDrawableCollection PopulateDrawableCollection(CPObjectFilter filter, bool isLink)
        {
            // Cleared first because the block's drawables are only a gathered copy of its
            // children's, rebuilt on every call.
            DrawableCollection.Clear();

            if (ObjCollection.Count == 0)
            {
                return DrawableCollection;
            }

            foreach (CPGraphObject graphObject in ObjCollection)
            {
                DrawableCollection.AddRange(graphObject.PopulateDrawableCollection(filter, isLink));
            }
                        
            //Escalamos y rotamos
            RotatePoints(DrawableCollection, this.Rotation.Radian, this.PtOrigin);
            ScalePoints(DrawableCollection, this.Scale, this.PtOrigin);

            //Calculamos los máximos y mínimos
            CalculateMaxMin();

            return DrawableCollection;
        }

        /// <summary>
        /// Calcula los blips del bloque
        /// </summary>
        /// <param name="filter">Filtro aplicado</param>
        protected override List<CPBlip> CalculateBlips(CPObjectFilter filter)
        {
            List<CPBlip> blips = new List<CPBlip>();

            //Calculate the blips that derive from the objects inner the block
            foreach (CPExtendedGraphObject obj in ObjCollection)
            {
                List<CPBlip> objBlips = obj.GetBlips(filter);
                if (objBlips != null)
                {                    
                    blips.AddRange(objBlips);
                }
            }

            {
                //Create the blip in the insertion point
                CPBlip blipInsertion = new CPBlip(this, this.PtOrigin.X, this.PtOrigin.Y,
                    this.PtOrigin.Z, CPBlipType.Origin);
                blips.Add(blipInsertion);

                return blips;
            }
        }
        
        /// <summary>
        /// Serialize IN the block and their graph objects
        /// </summary>
        /// <param name="binStream"></param>
        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);

            if (Version == 1)
            {        
                // The fields are read in the exact order SerializeOut writes them, PtOrigin twice,
                // so any change must be made on both sides. The second read replaces the first.
                BlockType = (GraphBlockType) binStream.ReadInt32();
                Filter = binStream.ReadBoolean();
                IsSymbolReference = binStream.ReadBoolean();

                PtOrigin = new CPPoint3D();
                PtOrigin.SerializeIn(binStream);

                ObjCollection = new CPGraphObjCollection(null, 1);
                // Children are loaded onto the block's layer and then get Block pointed back at
                // this block.
                ObjCollection.SerializeIn(binStream, this.Layer);

                Rotation = new CPAngle();
                Rotation.SerializeIn(binStream);

                PtOrigin = new CPPoint3D();
                PtOrigin.SerializeIn(binStream);

                //Marcamos el elemento CPExtendido como un bloque
                foreach (CPExtendedGraphObject obj in ObjCollection)
                {
                    obj.Block = this;
                }
            }
        }

        /// <summary>
        /// Serialize OUT the block and their graph objects
        /// </summary>
        /// <param name="binStream"></param>
        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);

            binStream.Write((int)BlockType);
            binStream.Write(Filter);
            binStream.Write(IsSymbolReference);            

            // PtOrigin is written both before and after the children, matching the two reads in
            // SerializeIn.
            PtOrigin.SerializeOut(binStream);

            ObjCollection.SerializeOut(binStream);

            Rotation.SerializeOut(binStream);

            PtOrigin.SerializeOut(binStream);
        }
        #endregion
    }
}
