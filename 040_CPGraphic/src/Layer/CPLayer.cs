/*
 * Models drawing layers that hold graphic objects, plus a collection that manages a document's
 * layers. A CPLayer keeps a per-GraphType tally of its objects as they pass through AddGraphObject
 * and RemoveGraphObject, and points each added object back at itself. CPLayerCollection identifies
 * layers by name plus owner guid, tracks CurrentLayer, and hides, clears or deletes layers per
 * owner. Both classes stream to binary: the collection writes a count, then each layer, then the
 * current layer's guid. Reading rebuilds each layer through the short constructor, fills it from
 * the stream, and re-resolves CurrentLayer by guid.
 */
using System;
using System.Collections.Generic;

using System.Drawing;

using System.Windows.Forms;
using CPEngineControl;

using CPGraphic.GraphObject;
using CPGraphic.Document;
using TortaTix.BasicObjects;
using SysaNix;
using TortaTix.Point;
using TortaTix;

namespace CPGraphic.Layer
{
    public class CPLayer : CPNameable
    {
        #region DataMembers

        /// <summary>
        /// Name that makes a layer default in the full constructor; the collection's own default
        /// layer is created with the same literal.
        /// </summary>
        private string CPLAYER_MAIN_NAME = "TG";

        /// <summary>
        /// Owned list of the layer's objects; change it through AddGraphObject and
        /// RemoveGraphObject so that CountObjectsByType stays in step with it.
        /// </summary>
        public CPGraphObjCollection ObjectCollection;
        
        #endregion


        #region Properties

       

        public Color Color
        {
            get;
            set;
        }

        public CPGraphDoc GraphDoc
        {
            get;
            set;
        }

        public bool IsDefaultLayer
        {
            get;
            set;
        }

        public bool IsCurrentLayer
        {
            get;
            set;
        }

        public bool Frozen
        {
            get;
            set;
        }

        public bool Visible
        {
            get;
            set;
        }

        public double Thickness
        {
            get;
            set;
        }

        public CPGraphic.Pattern.CPPatternLine PatternLine
        {
            get;
            set;
        }

        /// <summary>
        /// Per-type tally kept by AddGraphObject and RemoveGraphObject; a type gets an entry at its
        /// first add and keeps it, even when the count falls back to zero.
        /// </summary>
        public Dictionary<GraphType, int> CountObjectsByType
        {
            get;
            set;
        }

        public CPObject Tag
        {
            get;
            set;
        }

        public Guid OwnerGuid
        {
            get;
            set;
        }

        /// <summary>
        /// Set to 0.0 by both constructors and not part of the stream, so it is 0.0 again after a
        /// reload.
        /// </summary>
        public double ReferenceZ
        {
            get;
            set;
        }
        #endregion


        #region ConstructorsDestructors
        /// <summary>
        /// A layer is default only when its name equals CPLAYER_MAIN_NAME; it starts visible and
        /// not current, with an empty collection and an empty tally.
        /// </summary>
        public CPLayer(CPGraphDoc graphDoc, Guid ownerGuid, CPGraphic.Pattern.CPPatternLine pattern, string name, string description, Color color, double thickness = 1) : base(ObjectType.Layer, name, description)
        {
            this.GraphDoc = graphDoc;
            this.OwnerGuid = ownerGuid;
            this.PatternLine = pattern;
            this.ObjectCollection = new CPGraphObjCollection();
            this.IsCurrentLayer = false;
            this.Color = color;
            this.IsDefaultLayer = (name == CPLAYER_MAIN_NAME);
            this.Thickness = thickness;
            this.Visible = true;
            this.Tag = null;
            this.CountObjectsByType = new Dictionary<GraphType, int>();
            this.ReferenceZ = 0.0;

        }

        /// <summary>
        /// With a source layer, copies its pattern, display settings, name, tag, owner and flags,
        /// but not its objects or tallies. Without one, it takes the document's default pattern
        /// when a document is given, and the other fields keep their type defaults until set.
        /// CPLayerCollection.SerializeIn builds layers this way before reading them.
        /// </summary>
        public CPLayer(CPGraphDoc graphDoc, Guid ownerGuid, CPGraphic.Pattern.CPPatternLine pattern = null, CPLayer layer = null) : base(ObjectType.Layer, "", "")
        {
            this.OwnerGuid = ownerGuid;
            this.GraphDoc = graphDoc;
            this.CountObjectsByType = new Dictionary<GraphType, int>();
            ObjectCollection = new CPGraphObjCollection();

            if (layer!=null)
            {
                this.PatternLine = layer.PatternLine;
                this.Thickness = layer.Thickness;
                this.Visible = layer.Visible;
                this.Name = layer.Name;
                this.Description = layer.Description;
                this.Color = layer.Color;
                this.Visible = layer.Visible;
                this.Tag = layer.Tag;
                // The source layer's owner replaces the ownerGuid argument set above.
                this.OwnerGuid = layer.OwnerGuid;
                this.IsCurrentLayer = layer.IsCurrentLayer;

                this.IsDefaultLayer = layer.IsDefaultLayer;
            }
            else if (GraphDoc != null)
            {
                PatternLine = GraphDoc.PatternCollection.GetDefaultPattern();
            }
            else
            {
                PatternLine = null;
            }
            ReferenceZ = 0.0;
        }

        #endregion

        /// <summary>
        /// Returns a fixed height and width for each sheet format from A0 to A4, so A3 gives 0.4
        /// and 0.3; any other format leaves both at 0.0.
        /// </summary>
        public void GetPaperSize(PaperSheetFormat SheetFormat, out double heigth, out double width)
        {
            heigth = 0.0;
            width = 0.0;

            switch (SheetFormat)
            {
                case PaperSheetFormat.A0:
                    {
                        heigth = 1.1;
                        width = 0.7;
                        break;
                    }
                case PaperSheetFormat.A1:
                    {
                        heigth = 0.7;
                        width = 0.5;
                        break;
                    }
                case PaperSheetFormat.A2:
                    {
                        heigth = 0.5;
                        width = 0.3;
                        break;
                    }
                case PaperSheetFormat.A3:
                    {
                        heigth = 0.4;
                        width = 0.3;
                        break;
                    }
                case PaperSheetFormat.A4:
                    {
                        heigth = 0.3;
                        width = 0.2;
                        break;
                    }
            }
        }

        /// <summary>
        /// A null object is ignored. Otherwise the object gets this layer as its Layer, joins the
        /// collection and raises its type's tally by one. The first object of a type creates the
        /// entry at 0 before the increment, so it ends at 1.
        /// </summary>
        public void AddGraphObject(CPGraphObject graphObject, bool setChanged = true)
        {
            if (graphObject != null)
            {
                graphObject.Layer = this;
                ObjectCollection.Add(graphObject);

                if (!CountObjectsByType.ContainsKey(graphObject.GraphType))
                {
                    CountObjectsByType[graphObject.GraphType] = 0;
                }

                CountObjectsByType[graphObject.GraphType] = CountObjectsByType[graphObject.GraphType] + 1;

                // The origin goes to the document's SetTranslationPoint only when both the
                // document and the origin exist.
                if (GraphDoc != null && graphObject.PtOrigin != null)
                {
                    GraphDoc.SetTranslationPoint(graphObject.PtOrigin);
                }

            }
        }

        public void RemoveGraphObject(CPGraphObject graphObject)
        {
            if (graphObject != null)
            {
                ObjectCollection.Remove(graphObject);

                if (CountObjectsByType.ContainsKey(graphObject.GraphType))
                {
                    CountObjectsByType[graphObject.GraphType] = CountObjectsByType[graphObject.GraphType] - 1;

                }

            }
        }


        /// <summary>
        /// Removes from the end one object at a time through RemoveGraphObject, so the tallies drop
        /// with each removal; the loop stops once the collection is empty.
        /// </summary>
        public void RemoveAllGraphObjects()
        {
            while (ObjectCollection.Count > 0)
            {
                CPGraphObject graphObject = ObjectCollection[ObjectCollection.Count - 1];
                RemoveGraphObject(graphObject);
            }

        }

        public int ObjectCount()
        {
            return ObjectCollection.Count;
        }

        /// <summary>
        /// A negative enum value, or a type that was never added, gives 0.
        /// </summary>
        public int ObjectCount(GraphType type)
        {
            if (type>=0 && CountObjectsByType.ContainsKey(type))
            {
                return CountObjectsByType[type];
            }

            return 0;
        }


        #region Streaming operations
        /// <summary>
        /// Fields are read only when the base part reports Version 1, in the same order
        /// SerializeOut writes them; any other version leaves them as they were.
        /// </summary>
        public override void SerializeIn(System.IO.BinaryReader binStream)
        {
            base.SerializeIn(binStream);

            if (this.Version == 1)
            {
                Color = Color.FromArgb(binStream.ReadInt32());
                IsDefaultLayer = binStream.ReadBoolean();
                IsCurrentLayer = binStream.ReadBoolean();

                Frozen = binStream.ReadBoolean();
                Visible = binStream.ReadBoolean();
                Thickness = binStream.ReadDouble();

                string sGuid = binStream.ReadString();
                // The owner is stored as its string form and parsed back; a string that is not a
                // guid makes the Guid constructor throw.
                OwnerGuid = new Guid(sGuid);

                // This flag, written by SerializeOut, says whether the object list follows; the
                // objects are read with this layer passed in as their owner.
                bool readObjects = binStream.ReadBoolean();
                if (readObjects == true)
                {
                    ObjectCollection.SerializeIn(binStream, this);
                }
            }
        }

        public override void SerializeOut(System.IO.BinaryWriter binStream)
        {
            base.SerializeOut(binStream);

            binStream.Write(Color.ToArgb());
            binStream.Write(IsDefaultLayer);
            binStream.Write(IsCurrentLayer);

            binStream.Write(Frozen);
            binStream.Write(Visible);
            binStream.Write(Thickness);
            binStream.Write(OwnerGuid.ToString());

            // For Roads, Cartesian, Topographic, UTM and Geodetic documents only a false flag is
            // written, so those layers reload without objects. Every other case, including a layer
            // with no document, writes true followed by the objects.
            if (GraphDoc != null && (GraphDoc.GraphDocType == GraphDocType.Roads ||
                 GraphDoc.GraphDocType == GraphDocType.Cartesian || GraphDoc.GraphDocType == GraphDocType.Topographic || GraphDoc.GraphDocType == GraphDocType.UTM || GraphDoc.GraphDocType == GraphDocType.Geodetic))
            {
                binStream.Write(false);
            }
            else
            {
                binStream.Write(true);
                ObjectCollection.SerializeOut(binStream);
            }
        }
        #endregion
    }

    /// <summary>
    /// Holds the layers of one document. Names may repeat across owners, but AddLayerCheckName
    /// turns away a second layer with the same name and owner guid.
    /// </summary>
    public class CPLayerCollection : CPObject
    {
        #region Data Members

        /// <summary>
        /// Document given to each layer rebuilt in SerializeIn; its Guid is read there, so it must
        /// be set before reading.
        /// </summary>
        CPGraphDoc graphDoc;

        #endregion
        #region Properties
        public List<CPLayer> Layers
        {
            get;
            set;
        }
        public CPLayer CurrentLayer
        {
            get;
            set;
        }
        #endregion


        #region Constructors and destructors
        /// <summary>
        /// Starts empty, with no current layer.
        /// </summary>
        public CPLayerCollection(CPGraphDoc graphDoc) : base(ObjectType.Layer)
        {
            Layers = new List<CPLayer>();
            this.graphDoc = graphDoc;
            CurrentLayer = null;
        }

        /// <summary>
        /// Starts with one layer named "TG" for the given owner: white, default and current, added
        /// through the name check.
        /// </summary>
        public CPLayerCollection(CPGraphDoc graphDoc, Guid ownerGuid) : base(ObjectType.Layer)
        {
            Layers = new List<CPLayer>();
            this.graphDoc = graphDoc;
            CurrentLayer = new CPLayer(graphDoc, ownerGuid, null, "TG", "Default", Color.White);
            CurrentLayer.IsDefaultLayer = true;
            CurrentLayer.IsCurrentLayer = true;
            this.AddLayerCheckName(CurrentLayer);
        }
        #endregion

        #region Layer Managing
        //Adds the layer unless a layer with the same name already exists for the same drawing (owner guid); then returns false
        private bool AddLayerCheckName(CPLayer addLayer)
        {
            foreach (CPLayer layer in this.Layers)
            {
                if ((addLayer.Name.CompareTo(layer.Name)) == 0)
                {
                    if (addLayer.OwnerGuid.CompareTo(layer.OwnerGuid) == 0)
                    {
                        return false;
                    }
                }
            }
            this.Layers.Add(addLayer);
            return true;
        }
        /// <summary>
        /// Returns the first layer matching both name and owner; a null name or no match returns
        /// null.
        /// </summary>
        public CPLayer GetLayer(string name, Guid ownerGuid)
        {
            if (name != null)
            {
                foreach (CPLayer layer in Layers)
                {
                    if (name.CompareTo(layer.Name) == 0 && ownerGuid.CompareTo(layer.OwnerGuid) == 0)
                    {
                        return layer;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Ignores the owner, so when several owners use the same name the earliest such layer in
        /// Layers is returned.
        /// </summary>
        public CPLayer GetLayer(string name)
        {
            if (name != null)
            {
                foreach (CPLayer layer in Layers)
                {
                    if (name.CompareTo(layer.Name) == 0)
                    {
                        return layer;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Matches the layer's own Guid, not its owner guid; SerializeIn uses this to restore
        /// CurrentLayer.
        /// </summary>
        public CPLayer GetLayer(Guid guid)
        {
            foreach (CPLayer layer in Layers)
            {
                if (guid.CompareTo(layer.Guid) == 0)
                {
                    return layer;
                }
            }

            return null;
        }

        //When you draw new drawing, we have to hide all layers
        public void HideAllLayers(Guid ownerGuid)
        {
            foreach (CPLayer layer in Layers)
            {
                // Each matching layer is also emptied through RemoveAllGraphObjects, which drops
                // its objects and lowers its tallies; layers of other owners are untouched.
                if (layer.OwnerGuid.CompareTo(ownerGuid) == 0)
                {
                    layer.Visible = false;
                    layer.RemoveAllGraphObjects();
                }
            }
        }

        /// <summary>
        /// Shows the given layer and hides every other layer with the same owner; layers of other
        /// owners keep their visibility. A null argument throws on the first line.
        /// </summary>
        public void HideAllLayersButOne(CPLayer visibleLayer)
        {
            visibleLayer.Visible = true;
            foreach (CPLayer layer in Layers)
            {
                if (layer != visibleLayer)//other layers displayed won't be shown
                {
                    if (layer.OwnerGuid.CompareTo(visibleLayer.OwnerGuid) == 0) //if the layer is on the same drawing, hide it
                    {
                        layer.Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Refuses when one layer or none is left, so the last layer can never be deleted. Layers
        /// are compared by reference, and a layer not in the list returns false.
        /// </summary>
        public bool DeleteLayer(CPLayer layer)
        {
            if (Layers.Count <= 1)
            {
                return false;
            }

            foreach (CPLayer temp in Layers)
            {
                if (temp == layer)
                {
                    bool set_default = temp.IsDefaultLayer;

                    // Returning straight after Remove keeps the foreach from going on over the
                    // changed list.
                    Layers.Remove(layer);

                    if (Layers.Count > 0)
                    {
                        // Only when the deleted layer was the default does the first remaining
                        // layer become default and current; otherwise CurrentLayer stays as it
                        // was.
                        if (set_default)
                        {
                            Layers[0].IsDefaultLayer = true;
                            CurrentLayer = Layers[0];
                        }
                    }

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Also returns false when there is a single layer. A layer found by reference is flagged
        /// default and becomes CurrentLayer; the flags on the previous current layer are not
        /// changed.
        /// </summary>
        public bool SetCurrentLayer(CPLayer layer)
        {
            if (Layers.Count <= 1)
            {
                return false;
            }

            foreach (CPLayer temp in Layers)
            {
                if (temp == layer)
                {
                    temp.IsDefaultLayer = true;
                    CurrentLayer = temp;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Empties every layer but keeps the layers themselves, with their names and visibility.
        /// </summary>
        public void ClearAllObjects()
        {
            foreach (CPLayer layer in Layers)
            {
                layer.RemoveAllGraphObjects();
            }
        }
        #endregion

        #region Stream operators
        /// <summary>
        /// Replaces Layers with the streamed ones. Each layer is built with the document's guid as
        /// a provisional owner, which the layer's own SerializeIn then overwrites from the stream.
        /// </summary>
        public override void SerializeIn(System.IO.BinaryReader binStream)
        {
            base.SerializeIn(binStream);

            if (this.Version == 1)
            {
                int count = binStream.ReadInt32();
                Layers = new List<CPLayer>(count);
                for (int i = 0; i < count; i++)
                {
                    CPLayer layer = new CPLayer(graphDoc, graphDoc.Guid);
                    layer.SerializeIn(binStream);
                    Layers.Add(layer);
                }


                // The trailing guid selects CurrentLayer through GetLayer(Guid); if no layer
                // matches, CurrentLayer becomes null.
                string currLayerStrGuid = binStream.ReadString();
                Guid currLayerGuid = new Guid(currLayerStrGuid);
                this.CurrentLayer = GetLayer(currLayerGuid);
            }
        }

        /// <summary>
        /// A failure in any write step is passed on to the caller, so an incomplete stream is not
        /// reported as written.
        /// </summary>
        public override void SerializeOut(System.IO.BinaryWriter binStream)
        {
            try
            {
                base.SerializeOut(binStream);        
            }
            catch (Exception ex)
            {
                throw;
            }

            try 
            {
                 binStream.Write(Layers.Count);

            }
            catch (Exception ex)
            {
                throw;
            }

            // Layers are written in list order, which is the order SerializeIn adds them back.
            for (int i = 0; i < Layers.Count; i++)
            {
                CPLayer layer = Layers[i];
                try
                {
                     layer.SerializeOut(binStream);
                }
                catch (Exception ex1)
                {
                    throw;
                }
                
            }

            try 
            {
                // An empty guid is written when CurrentLayer is null, so the stream still ends
                // with the trailing guid.
                binStream.Write((this.CurrentLayer != null ? this.CurrentLayer.Guid : Guid.Empty).ToString());

            }
            catch (Exception ex)
            {
                throw;
            }
            
            

        }
        #endregion

    }
}
