using System;
using System.Text;
using System.Xml;

using Bentley.Geometry;
using Bentley.GeoCoordinates;
using msclr;

namespace Bentley.WmsClient
{
    /// <summary>
    /// A web map: the server it comes from, its layers with their styles, image format, coordinate system and
    /// range, as an .xwms file holds it. Every change marks the map dirty.
    /// </summary>
    public class MapSpecification
    {
        private Server m_server;
        private string m_path;
        private string m_xwmsFileVersion;
        private string m_version;
        private string m_getMapRequestURL;
        private string m_layers;
        private string m_styles;
        private string m_format;
        private bool m_transparent;
        private BaseGCSWrapper m_srs;
        private double[] m_boundingBox;
        private string m_maxPixelsWidth;
        private string m_maxPixelsHeight;
        private bool m_requiresLogin;
        private bool m_rangeIsCalculated;
        private LayersRangeMethodValues m_layersRangeMethod;
        private bool m_useModelCoordSysUsefulRange;
        private bool m_useMapCoordSysUsefulRange;
        private bool m_haveExplicitSRS;
        private bool m_isDirty;

        internal MapSpecification(Server server, string path)
        {
            m_server = server;
            m_path = path;
            m_xwmsFileVersion = "1.3";
            m_version = server.GetCapabilitiesRequestVersion;
            m_getMapRequestURL = server.GetMapRequestURL;
            m_requiresLogin = server.RequiresLogin;
            m_rangeIsCalculated = true;
            m_layersRangeMethod = LayersRangeMethodValues.Union;
            m_transparent = true;
            m_isDirty = true;
        }

        internal Server Server
        {
            get { return m_server; }
        }

        internal string Path
        {
            get { return m_path; }
        }

        /// <summary>
        /// The version of the .xwms format the map is written in: 1.2 for maps read from 1.1 or 1.2 files, else 1.3.
        /// </summary>
        internal string XWmsFileVersion
        {
            get { return m_xwmsFileVersion; }
            set { m_xwmsFileVersion = value; m_isDirty = true; }
        }

        internal string Version
        {
            get { return m_version; }
            set { m_version = value; m_isDirty = true; }
        }

        internal string GetMapRequestURL
        {
            get { return m_getMapRequestURL; }
            set { m_getMapRequestURL = value; m_isDirty = true; }
        }

        internal bool Transparent
        {
            get { return m_transparent; }
            set { m_transparent = value; m_isDirty = true; }
        }

        internal string LayersString
        {
            get { return (null != m_layers) ? m_layers : string.Empty; }
            set { m_layers = value; m_isDirty = true; }
        }

        internal string StylesString
        {
            get { return (null != m_styles) ? m_styles : string.Empty; }
            set { m_styles = value; m_isDirty = true; }
        }

        internal string Format
        {
            get { return m_format; }
            set { m_format = value; m_isDirty = true; }
        }

        internal string MaxPixelsWidth
        {
            get { return m_maxPixelsWidth; }
            set { m_maxPixelsWidth = value; m_isDirty = true; }
        }

        internal string MaxPixelsHeight
        {
            get { return m_maxPixelsHeight; }
            set { m_maxPixelsHeight = value; m_isDirty = true; }
        }

        internal bool RequiresLogin
        {
            get { return m_requiresLogin; }
            set { m_requiresLogin = value; m_isDirty = true; }
        }

        internal bool RangeIsCalculated
        {
            get { return m_rangeIsCalculated; }
            set { m_rangeIsCalculated = value; m_isDirty = true; }
        }

        internal LayersRangeMethodValues LayersRangeMethod
        {
            get { return m_layersRangeMethod; }
            set { m_layersRangeMethod = value; m_isDirty = true; }
        }

        internal bool UseModelCoordSysUsefulRange
        {
            get { return m_useModelCoordSysUsefulRange; }
            set { m_useModelCoordSysUsefulRange = value; m_isDirty = true; }
        }

        internal bool UseMapCoordSysUsefulRange
        {
            get { return m_useMapCoordSysUsefulRange; }
            set { m_useMapCoordSysUsefulRange = value; m_isDirty = true; }
        }

        internal bool HaveExplicitSRS
        {
            get { return m_haveExplicitSRS; }
            set { m_haveExplicitSRS = value; m_isDirty = true; }
        }

        internal bool IsDirty
        {
            get { return m_isDirty; }
            set { m_isDirty = value; }
        }

        internal BaseGCSWrapper SRS
        {
            get { return m_srs; }
        }

        /// <summary>
        /// The range in the map's coordinate system as minX,minY,maxX,maxY in English number format; empty when
        /// the map has none.
        /// </summary>
        internal string EnglishBoundingBox
        {
            get
            {
                if (null == m_boundingBox)
                    return string.Empty;
                string[] values = new string[4];
                for (int i = 0; i < 4; ++i)
                    values[i] = Utilities.DoubleToStringEnglish(m_boundingBox[i]);
                return Utilities.GetCommaSeparatedString(values);
            }
        }

        /// <summary>
        /// Takes the range from minX,minY,maxX,maxY in English number format; null or empty text clears it, any
        /// other count of values throws.
        /// </summary>
        internal void SetEnglishBoundingBox(string bbox)
        {
            string[] values = Utilities.ParseCommaSeparatedString(bbox);
            if (0 == values.Length)
            {
                m_boundingBox = null;
            }
            else
            {
                if (4 != values.Length)
                    throw new InvalidWmsFileException(WmsClientLocalization.GetLocalizedString("BadBoundingBox"));
                m_boundingBox = new double[4];
                for (int i = 0; i < 4; ++i)
                    m_boundingBox[i] = Utilities.ParseEnglishDouble(values[i].Trim());
            }
            m_isDirty = true;
        }

        /// <summary>
        /// Sets the map's coordinate system. With reprojectRange the range is carried into the new system, with
        /// explicitChoice the system counts as chosen by the user rather than taken from the server.
        /// </summary>
        internal unsafe void SetSRS(BaseGCSWrapper srs, bool reprojectRange, bool explicitChoice)
        {
            if (reprojectRange && null != m_boundingBox && null != m_srs && null != srs && m_srs != srs)
            {
                double[] box = (double[])m_boundingBox.Clone();
                // A corner the new system cannot take (a pole in a Mercator system) leaves the range as it was.
                try
                {
                    fixed (double* p = box)
                    {
                        if (0 == m_srs.Reproject(p, p + 1, srs) && 0 == m_srs.Reproject(p + 2, p + 3, srs))
                            m_boundingBox = box;
                    }
                }
                catch (ArgumentException)
                {
                }
            }
            m_srs = srs;
            if (explicitChoice)
                m_haveExplicitSRS = true;
            m_isDirty = true;
        }

        /// <summary>
        /// Sets the style of the layer at that position of the layers list; null asks for the server's default.
        /// </summary>
        internal void SetStyle(Layer.StyleType style, int index)
        {
            int count = Math.Max(Utilities.ParseCommaSeparatedString(LayersString).Length, index + 1);
            string[] styles = Utilities.ParseCommaSeparatedString(StylesString);
            Array.Resize(ref styles, Math.Max(count, styles.Length));
            for (int i = 0; i < styles.Length; ++i)
                if (null == styles[i])
                    styles[i] = string.Empty;
            styles[index] = (null != style) ? style.Name : string.Empty;
            StylesString = string.Join(",", styles);
        }

        /// <summary>
        /// Adds a named layer at the end of the layers list, with the server's default style.
        /// </summary>
        internal void AddLayer(Layer layer)
        {
            int count = Utilities.ParseCommaSeparatedString(LayersString).Length;
            LayersString = (0 == count) ? layer.Name : LayersString + "," + layer.Name;
            SetStyle(null, count);
        }

        /// <summary>
        /// Removes the layer at that position, with its style.
        /// </summary>
        internal void RemoveLayer(int index)
        {
            string[] layers = Utilities.ParseCommaSeparatedString(LayersString);
            string[] styles = Utilities.ParseCommaSeparatedString(StylesString);
            LayersString = string.Join(",", Without(layers, index));
            StylesString = string.Join(",", Without(styles, index));
        }

        private static string[] Without(string[] values, int index)
        {
            if (index >= values.Length)
                return values;
            string[] result = new string[values.Length - 1];
            Array.Copy(values, 0, result, 0, index);
            Array.Copy(values, index + 1, result, index, values.Length - index - 1);
            return result;
        }

        /// <summary>
        /// Works out the range from the layers: the union or intersection of their geographic ranges, the useful
        /// range of the map's system when layers are not used or give none (cut to it when asked), carried into the
        /// map's system. Nothing changes when the range is set by hand or the map has no valid system.
        /// </summary>
        internal void CalculateRange(Layer[] layers)
        {
            if (!m_rangeIsCalculated || null == m_srs || !m_srs.IsValid)
                return;
            GeoRange range = null;
            if (LayersRangeMethodValues.NotUsed != m_layersRangeMethod)
            {
                foreach (Layer layer in layers)
                {
                    GeoRange r = layer.LatLongRange;
                    if (null == r)
                        continue;
                    if (null == range)
                        range = r;
                    else if (LayersRangeMethodValues.Intersection == m_layersRangeMethod)
                        range = range.Intersect(r);
                    else
                        range = new GeoRange(Math.Max(range.maxLatitude, r.maxLatitude), Math.Max(range.maxLongitude, r.maxLongitude),
                                             Math.Min(range.minLatitude, r.minLatitude), Math.Min(range.minLongitude, r.minLongitude));
                }
            }
            if (null == range)
                range = m_srs.GetUsefulRange();
            else if (m_useMapCoordSysUsefulRange)
                range = range.Intersect(m_srs.GetUsefulRange());

            GeoPoint low = new GeoPoint();
            GeoPoint high = new GeoPoint();
            low.longitude = range.minLongitude;
            low.latitude = range.minLatitude;
            high.longitude = range.maxLongitude;
            high.latitude = range.maxLatitude;
            DPoint3d min, max;
            m_srs.CartesianFromLatLong(out min, ref low);
            m_srs.CartesianFromLatLong(out max, ref high);
            m_boundingBox = new double[] { min.x, min.y, max.x, max.y };
            m_isDirty = true;
        }

        /// <summary>
        /// The GetMap URL of an image of the map that size.
        /// </summary>
        internal string GetMapURL(int width, int height)
        {
            MapRequestBuilder request = new MapRequestBuilder(Retriever.StringToUri(m_getMapRequestURL), m_version, LayersString, StylesString,
                                                              (null != m_srs) ? m_srs.Name : string.Empty, EnglishBoundingBox, width, height, m_format, m_transparent);
            return request.ToString();
        }

        /// <summary>
        /// Writes the map as an .xwms file, in the layout XwmsHandler reads, and keeps that file as the map's.
        /// </summary>
        internal void Save(string path)
        {
            using (SafeXmlWriter safeWriter = new SafeXmlWriter(new XmlTextWriter(path, Encoding.UTF8)))
            {
                XmlTextWriter writer = safeWriter.op_MemberSelection();
                writer.Formatting = Formatting.Indented;
                writer.WriteStartDocument();
                writer.WriteStartElement("BentleyWMSFile");
                writer.WriteElementString("Version", m_xwmsFileVersion);
                writer.WriteElementString("URL", m_getMapRequestURL);
                writer.WriteStartElement("Request");
                if (null != m_version)
                    writer.WriteElementString("Version", m_version);
                writer.WriteElementString("Layers", LayersString);
                writer.WriteElementString("Styles", StylesString);
                if (null != m_format)
                    writer.WriteElementString("Format", m_format);
                writer.WriteElementString("SRS", (null != m_srs) ? m_srs.Name : string.Empty);
                writer.WriteElementString("Transparent", m_transparent ? "TRUE" : "FALSE");
                writer.WriteEndElement();
                writer.WriteStartElement("CapabilitiesRequest");
                writer.WriteElementString("URL", m_server.GetCapabilitiesRequestURL);
                writer.WriteEndElement();
                writer.WriteStartElement("MapExtent");
                writer.WriteElementString("BBox", EnglishBoundingBox);
                writer.WriteEndElement();
                writer.WriteStartElement("Service");
                if (null != m_maxPixelsWidth)
                    writer.WriteElementString("MaxWidth", m_maxPixelsWidth);
                if (null != m_maxPixelsHeight)
                    writer.WriteElementString("MaxHeight", m_maxPixelsHeight);
                writer.WriteElementString("LoginRequired", m_requiresLogin ? "TRUE" : "FALSE");
                writer.WriteEndElement();
                writer.WriteStartElement("EditorData");
                writer.WriteElementString("RangeMethod", m_rangeIsCalculated ? "Calculated" : "Manual");
                writer.WriteElementString("LayerRange", m_layersRangeMethod.ToString());
                writer.WriteElementString("UseModelCoordSysUsefulRange", m_useModelCoordSysUsefulRange ? "TRUE" : "FALSE");
                writer.WriteElementString("UseMapCoordSysUsefulRange", m_useMapCoordSysUsefulRange ? "TRUE" : "FALSE");
                writer.WriteElementString("ExplicitSRS", m_haveExplicitSRS ? "TRUE" : "FALSE");
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndDocument();
            }
            m_path = path;
            m_isDirty = false;
        }
    }
}
