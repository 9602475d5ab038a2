/*
 * Presents one layer of a map specification to the user interface, pairing the Layer with its
 * position in that map. Most members pass layer metadata straight through. The style members read
 * the map's comma-separated styles string, take the entry at this layer's index, and match it by
 * name against the layer's available styles. SetStyle writes a choice back through the map using
 * the same index.
 */
using System;
namespace Bentley.WmsClient
{
    public class LayerUIHandler
    {
        private MapSpecification m_map;
        /// <summary>
        /// Position of this layer's entry in the map's comma-separated styles list.
        /// </summary>
        private int m_index;
        private Layer m_layer;

        internal LayerUIHandler(Layer layer, MapSpecification map, int index)
        {
            m_map = map;
            m_index = index;
            m_layer = layer;
        }
        internal string Name
        {
            get
            {
                return m_layer.Name;
            }
        }
        internal string Title
        {
            get
            {
                return m_layer.Title;
            }
        }
        internal Layer GetLayer()
        {
            return m_layer;
        }
        internal MapSpecification GetMap()
        {
            return m_map;
        }
        internal string Abstract
        {
            get
            {
                return m_layer.Abstract;
            }
        }
        internal string KeywordListString
        {
            get
            {
                return Utilities.GetCommaSeparatedString(m_layer.KeywordListArray);
            }
        }
        internal int Index
        {
            get
            {
                return m_index;
            }
        }
        internal bool Opaque
        {
            get
            {
                return m_layer.Opaque;
            }
        }
        internal void SetStyle(Layer.StyleType style)
        {
            m_map.SetStyle(style, m_index);
        }
        internal Layer.StyleType GetStyle()
        {
            if (null == m_map)
            {
                return null;
            }
            int i;
            Layer.StyleType[] availableStyles = m_layer.Styles;
            if (availableStyles.Length == 0)
            {
                return null;
            }
            // Example: a styles string "a,,b" gives entries "a", "" and "b". Index 1 returns null
            // because no style is chosen; index 2 returns the layer style whose Name is "b", or
            // null if the layer has none by that name.
            string[] allStyles = Utilities.ParseCommaSeparatedString(m_map.StylesString);
            if (m_index >= allStyles.Length || allStyles[m_index].Length == 0)
            {
                return null;
            }
            for (i = 0; i < availableStyles.Length; ++i)
            {
                Layer.StyleType ourStyle = availableStyles[i];
                string styleString = allStyles[m_index];
                if (styleString.Equals(ourStyle.Name))
                {
                    return ourStyle;
                }
            }
            return null;
        }
        internal string StyleTitle
        {
            get
            {
                if (null == m_map)
                {
                    return string.Empty;
                }
                int i;
                Layer.StyleType[] availableStyles = m_layer.Styles;
                if (availableStyles.Length == 0)
                {
                    return string.Empty;
                }
                string[] allStyles = Utilities.ParseCommaSeparatedString(m_map.StylesString);
                // A missing or empty entry means no style was chosen, which is shown as the
                // localized server-default text.
                if (m_index >= allStyles.Length || allStyles[m_index].Length == 0)
                {
                    return WmsClientLocalization.GetLocalizedString("ServerDefault");
                }
                for (i = 0; i < availableStyles.Length; ++i)
                {
                    Layer.StyleType ourStyle = availableStyles[i];
                    string styleString = allStyles[m_index];
                    if (styleString.Equals(ourStyle.Name))
                    {
                        return ourStyle.Title;
                    }
                }
                // An entry that names none of the layer's styles is shown as the raw name itself.
                return allStyles[m_index];
            }
        }
        internal string ParentTitle
        {
            get
            {
                // A top-level layer has no parent, so the title is then an empty string.
                Layer parentLayer = m_layer.GetParentLayer();
                if (null == parentLayer)
                {
                    return "";
                }
                return parentLayer.Title;
            }
        }

    }
}
