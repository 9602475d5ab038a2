using System;
using System.Collections;
using System.Xml.XPath;

namespace Bentley.WmsClient
{
    /// <summary>
    /// One layer of a server's capabilities: its name (only named layers can be requested), title, abstract,
    /// keywords, styles, coordinate systems, geographic range and its sub-layers. A sub-layer inherits the styles,
    /// coordinate systems and range of its parents.
    /// </summary>
    public class Layer
    {
        /// <summary>
        /// A style the server offers for a layer.
        /// </summary>
        public class StyleType
        {
            private string m_name;
            private string m_title;

            internal StyleType(string name, string title)
            {
                m_name = name;
                m_title = (null == title || 0 == title.Length) ? name : title;
            }

            internal string Name
            {
                get { return m_name; }
            }

            internal string Title
            {
                get { return m_title; }
            }
        }

        private Layer m_parent;
        private string m_name;
        private string m_title;
        private string m_abstract;
        private bool m_opaque;
        private string[] m_keywords;
        private StyleType[] m_styles;
        private Layer[] m_layers;
        private ArrayList m_srsNames;
        private ArrayList m_boundingBoxSrsNames;
        private GeoRange m_latLongRange;

        /// <summary>
        /// Reads the Layer element: SRS (1.1) or CRS (1.3) elements, LatLonBoundingBox (1.1) or
        /// EX_GeographicBoundingBox (1.3), BoundingBox with its SRS or CRS attribute, then the sub-layers.
        /// </summary>
        internal Layer(XPathNavigator node, Layer parent)
        {
            m_parent = parent;
            m_name = Capabilities.ChildText(node, "Name");
            m_title = Capabilities.ChildText(node, "Title");
            m_abstract = Capabilities.ChildText(node, "Abstract");
            string opaque = node.GetAttribute("opaque", string.Empty);
            m_opaque = opaque.Equals("1") || opaque.ToLower().Equals("true");
            if (null == m_title)
                m_title = (null != m_name) ? m_name : string.Empty;

            ArrayList keywords = new ArrayList();
            XPathNavigator keywordList = Capabilities.Child(node, "KeywordList");
            if (null != keywordList)
                foreach (XPathNavigator keyword in Capabilities.Children(keywordList, "Keyword"))
                    keywords.Add(keyword.Value.Trim());
            m_keywords = keywords.ToArray(typeof(string)) as string[];

            ArrayList styles = new ArrayList();
            if (null != parent)
                styles.AddRange(parent.m_styles);
            foreach (XPathNavigator style in Capabilities.Children(node, "Style"))
            {
                string styleName = Capabilities.ChildText(style, "Name");
                if (null != styleName)
                    styles.Add(new StyleType(styleName, Capabilities.ChildText(style, "Title")));
            }
            m_styles = styles.ToArray(typeof(StyleType)) as StyleType[];

            m_srsNames = new ArrayList();
            foreach (XPathNavigator srs in Capabilities.Children(node, "SRS", "CRS"))
                m_srsNames.AddRange(srs.Value.Split((char[])null, StringSplitOptions.RemoveEmptyEntries));
            m_boundingBoxSrsNames = new ArrayList();
            foreach (XPathNavigator box in Capabilities.Children(node, "BoundingBox"))
            {
                string srs = box.GetAttribute("SRS", string.Empty);
                if (0 == srs.Length)
                    srs = box.GetAttribute("CRS", string.Empty);
                if (0 != srs.Length)
                    m_boundingBoxSrsNames.Add(srs);
            }

            m_latLongRange = (null != parent) ? parent.m_latLongRange : null;
            XPathNavigator latLon = Capabilities.Child(node, "LatLonBoundingBox");
            XPathNavigator geographic = Capabilities.Child(node, "EX_GeographicBoundingBox");
            if (null != latLon)
                m_latLongRange = new GeoRange(Attribute(latLon, "maxy"), Attribute(latLon, "maxx"), Attribute(latLon, "miny"), Attribute(latLon, "minx"));
            else if (null != geographic)
                m_latLongRange = new GeoRange(Utilities.ParseEnglishDouble(Capabilities.ChildText(geographic, "northBoundLatitude")), Utilities.ParseEnglishDouble(Capabilities.ChildText(geographic, "eastBoundLongitude")),
                                              Utilities.ParseEnglishDouble(Capabilities.ChildText(geographic, "southBoundLatitude")), Utilities.ParseEnglishDouble(Capabilities.ChildText(geographic, "westBoundLongitude")));

            ArrayList layers = new ArrayList();
            foreach (XPathNavigator child in Capabilities.Children(node, "Layer"))
                layers.Add(new Layer(child, this));
            m_layers = layers.ToArray(typeof(Layer)) as Layer[];
        }

        private static double Attribute(XPathNavigator node, string name)
        {
            return Utilities.ParseEnglishDouble(node.GetAttribute(name, string.Empty));
        }

        /// <summary>
        /// Adds the coordinate system names this layer and its sub-layers name to the list, each as a pair of the
        /// name and whether it came from a bounding box.
        /// </summary>
        internal void CollectSRS(ArrayList list, bool fromLayers, bool fromBoundingBoxes)
        {
            if (fromLayers)
                foreach (string name in m_srsNames)
                    list.Add(new DictionaryEntry(name, false));
            if (fromBoundingBoxes)
                foreach (string name in m_boundingBoxSrsNames)
                    list.Add(new DictionaryEntry(name, true));
            foreach (Layer layer in m_layers)
                layer.CollectSRS(list, fromLayers, fromBoundingBoxes);
        }

        internal string Name
        {
            get { return m_name; }
        }

        internal string Title
        {
            get { return m_title; }
        }

        internal string Abstract
        {
            get { return m_abstract; }
        }

        internal string[] KeywordListArray
        {
            get { return m_keywords; }
        }

        internal bool Opaque
        {
            get { return m_opaque; }
        }

        internal StyleType[] Styles
        {
            get { return m_styles; }
        }

        internal Layer[] Layers
        {
            get { return m_layers; }
        }

        /// <summary>
        /// The layer's geographic range, its parent's when it gives none; null when no layer above gives one.
        /// </summary>
        internal GeoRange LatLongRange
        {
            get { return m_latLongRange; }
        }

        internal Layer GetParentLayer()
        {
            return m_parent;
        }

        public override string ToString()
        {
            return m_title;
        }
    }
}
