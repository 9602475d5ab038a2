/*
 * Builds a tree of layer/style pairs inside a Hashtable that serves as a set, with each group
 * stored as both key and value. AddToSet inserts a group and then climbs the layer's parent
 * layers. For each ancestor it creates a group with the same style and links child and parent, so
 * equal groups are shared rather than duplicated. Equals and GetHashCode define a group by its
 * layer and style name, which lets the table merge such groups. FindByLayerAndStyleNames searches
 * the set by names, and RemoveFromSet drops a group with all its descendants.
 */
using System;
using System.Collections;

namespace Bentley.WmsClient
{
    class LayerStyleGroup
    {
        internal Layer Layer;
        internal Layer.StyleType Style;
        /// <summary>
        /// Child groups, null until AddToSet links the first child in.
        /// </summary>
        private ArrayList m_children;
        private LayerStyleGroup m_parent;
        internal LayerStyleGroup(Layer layer, Layer.StyleType styleType)
        {
            this.Layer = layer;
            this.Style = styleType;
        }
        internal ArrayList Children
        {
            get
            {
                return m_children;
            }
        }
        internal LayerStyleGroup Parent
        {
            get
            {
                return m_parent;
            }
        }
        /// <summary>
        /// Adds "this" to hashTable, and ensures that all parents are added as well. 
        /// this->Style is used for all inserted elements.
        /// </summary>
        /// <param name="hashTable"></param>
        /// <returns></returns>
        internal LayerStyleGroup AddToSet(Hashtable hashTable)
        {
            LayerStyleGroup parent;
            if (null != m_children)
            {
                ArrayList temp = m_children;

                // Hack to remove empty sibling nodes that were added temporarily at a previous step (so that we could traverse the tree and build a Set)
                m_children = null;
                foreach (var child in temp)
                {
                    (child as LayerStyleGroup).AddToSet(hashTable);
                }
            }
            // If an equal group (same layer, same style name) is already stored, that one is
            // returned and this instance is neither inserted nor linked, so callers must keep the
            // returned group. Example: adding leaf C under layer B builds a fresh B group, whose
            // AddToSet finds the stored B; C is then attached to the stored B beside its existing
            // children.
            object prexists = hashTable[this];
            if (prexists != null)
            {
                return prexists as LayerStyleGroup;
            }
            hashTable[this] = this;
            Layer parentLayer = this.Layer.GetParentLayer();
            if (null != parentLayer)
            {                 
                // The parent group is built fresh and replaced by whatever AddToSet returns, so
                // the chain climbs until it meets a stored ancestor or a layer with no parent.
                parent = new LayerStyleGroup(parentLayer , Style);
                parent = parent.AddToSet(hashTable);
                if(null == parent.m_children)
                {
                    parent.m_children = new ArrayList();
                }
                parent.m_children.Add(this);
                m_parent = parent;
            }
            return this;
        }
        internal string LayerName
        {
            get
            {
                if (Layer.Name == null)
                    return string.Empty;
                return Layer.Name;
            }
        }
        internal string StyleName
        {
            get
            {
                return Style == null ? string.Empty : Style.Name;
            }
        }
        internal string StyleTitle
        {
            get
            {
                return Style == null ? string.Empty : Style.Title;
            }
        }
        internal static LayerStyleGroup FindByLayerAndStyleNames(Hashtable hashTable, string layerName, string styleName)
        {
            // Null and empty style names are both treated as empty, which matches groups whose
            // StyleName is empty, including those with a null Style.
            if (styleName == null || styleName.Length == 0)
                styleName = string.Empty;
            // Linear scan over every stored group; groups whose layer has no name are skipped.
            // layerName is compared case-sensitively with Equals, so it must not be null.
            foreach (var val in hashTable.Values)
            {
                LayerStyleGroup layerStyleGrpInHashTable;
                layerStyleGrpInHashTable = val as LayerStyleGroup; 
                string layerNameNoNull;                    
                layerNameNoNull = layerStyleGrpInHashTable.Layer.Name;
                if (null != layerNameNoNull && 
                    0 != layerNameNoNull.Length)
                {
                    if (layerName.Equals(layerNameNoNull))
                    {
                        if (layerStyleGrpInHashTable.StyleName.Equals(styleName))
                        {
                            return layerStyleGrpInHashTable;
                        }
                    }
                }
            }
            return null;
        }
        internal void RemoveFromSet(Hashtable hashTable)
        {
            // Only this group and its descendants are removed; ancestors stay in the table and
            // still list this group among their children.
            RemoveTreeFromTable(hashTable, this);
        }
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (Object.ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            LayerStyleGroup other = obj as LayerStyleGroup;
            // Layers are compared with the != operator, and a null Style counts as an empty style
            // name, so two groups for one layer with no style are equal.
            if (Layer != other.Layer)
                return false;
            return StyleName.Equals(other.StyleName);
        }
        public override int GetHashCode()
        {
            int lhash = 0;
            Object olayer = this.Layer;
            if (null != olayer)
            {
                lhash = olayer.GetHashCode();
            }
            // Combines the same two parts that Equals compares, with a null Layer contributing
            // zero.
            return StyleName.GetHashCode() + lhash;
        }
        private static void RemoveTreeFromTable(Hashtable hashTable, LayerStyleGroup lsPair)
        {
            hashTable.Remove(lsPair);
            if (null != lsPair.m_children)
            {
                foreach (var child in lsPair.m_children)
                {
                    LayerStyleGroup fchild = child as LayerStyleGroup;
                    RemoveTreeFromTable(hashTable, fchild);
                }
            }
        }

    }
}
