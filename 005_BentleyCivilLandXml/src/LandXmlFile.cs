using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Xml.Linq;
using Bentley.Civil.DTM;
using Bentley.Geometry;

namespace Bentley.Civil.LandXml.Unmanaged
{
    using DTM = Bentley.Civil.DTM.DTM;

    /// <summary>
    /// The work of the LandXML engine DLL, done in managed code: LandXML 1.x surfaces (TIN points and faces,
    /// breaklines, boundaries) read into DTMs and DTMs written out, with the DLL's result codes (0 success, a
    /// negative HRESULT failure) and error ids (2 file not loaded, 3 file not created, 4 add feature failed).
    /// LandXML points are "northing easting elevation".
    /// </summary>
    internal static class LandXmlFile
    {
        const int E_FAIL = unchecked ((int)0x80004005);

        /// <summary>
        /// A DTM handed to a callback by its handle stays owned here for as long as the wrapper made from that
        /// handle is alive.
        /// </summary>
        static readonly ConditionalWeakTable<object, DTM> s_owners = new ConditionalWeakTable<object, DTM> ();

        static string Format (double v)
        {
            return v.ToString ("R", CultureInfo.InvariantCulture);
        }

        static string PointText (DPoint3d p)
        {
            return Format (p.y) + " " + Format (p.x) + " " + Format (p.z);
        }

        internal static int Export (nint self, string dtmName, string fileName, string projectName, string projectDescr, string version, bool isMetric, string unit, out int errorId)
        {
            errorId = 0;
            DTM dtm = DTM.FromHandle (self);
            XNamespace ns = "http://www.landxml.org/schema/LandXML-1.2";
            List<DPoint3d> points = new List<DPoint3d> ();
            Dictionary<(double, double), int> ids = new Dictionary<(double, double), int> ();
            dtm.BrowsePoints (new PointsBrowsingCriteria (), (pts, arg) =>
            {
                foreach (DPoint3d p in pts)
                    if (!ids.ContainsKey ((p.x, p.y)))
                    {
                        ids[(p.x, p.y)] = points.Count + 1;
                        points.Add (p);
                    }
                return true;
            }, null);
            List<string> faces = new List<string> ();
            if (dtm.CheckTriangulation ())
                dtm.BrowseTriangles (new TrianglesBrowsingCriteria (), (type, pts, arg) =>
                {
                    faces.Add (ids[(pts[0].x, pts[0].y)] + " " + ids[(pts[1].x, pts[1].y)] + " " + ids[(pts[2].x, pts[2].y)]);
                    return true;
                }, null);
            List<XElement> breaklines = new List<XElement> ();
            foreach (DTMFeatureType type in new[] { DTMFeatureType.Breakline, DTMFeatureType.SoftBreakline })
                dtm.BrowseLinearFeatures (new LinearFeaturesBrowsingCriteria (), type, (info, pts, arg) =>
                {
                    XElement breakline = new XElement (ns + "Breakline", new XAttribute ("brkType", type == DTMFeatureType.Breakline ? "standard" : "soft"),
                                                       new XElement (ns + "PntList3D", string.Join (" ", pts.Select (PointText))));
                    if (FeatureNames.Table.TryGet (long.Parse (info.DtmFeatureId.ToString (), CultureInfo.InvariantCulture), out string featureName, out string definition))
                    {
                        breakline.Add (new XAttribute ("name", featureName));
                        breakline.Add (new XAttribute ("desc", definition));
                    }
                    breaklines.Add (breakline);
                    return true;
                }, null);
            List<XElement> boundaries = new List<XElement> ();
            foreach (var kind in new[] { (DTMFeatureType.Hull, "outer"), (DTMFeatureType.Void, "void"), (DTMFeatureType.Island, "island") })
                dtm.BrowseLinearFeatures (new LinearFeaturesBrowsingCriteria (), kind.Item1, (info, pts, arg) =>
                {
                    boundaries.Add (new XElement (ns + "Boundary", new XAttribute ("bndType", kind.Item2),
                                                  new XElement (ns + "PntList3D", string.Join (" ", pts.Select (PointText)))));
                    return true;
                }, null);

            XElement sourceData = new XElement (ns + "SourceData");
            if (boundaries.Count > 0)
                sourceData.Add (new XElement (ns + "Boundaries", boundaries));
            if (breaklines.Count > 0)
                sourceData.Add (new XElement (ns + "Breaklines", breaklines));
            XDocument doc = new XDocument (new XDeclaration ("1.0", "utf-8", null),
                new XElement (ns + "LandXML",
                    new XAttribute ("version", "1.2"),
                    new XAttribute ("date", DateTime.Now.ToString ("yyyy-MM-dd", CultureInfo.InvariantCulture)),
                    new XAttribute ("time", DateTime.Now.ToString ("HH:mm:ss", CultureInfo.InvariantCulture)),
                    new XElement (ns + "Units", new XElement (ns + (isMetric ? "Metric" : "Imperial"),
                        new XAttribute ("linearUnit", unit ?? (isMetric ? "meter" : "foot")),
                        new XAttribute ("areaUnit", isMetric ? "squareMeter" : "squareFoot"),
                        new XAttribute ("volumeUnit", isMetric ? "cubicMeter" : "cubicFeet"))),
                    new XElement (ns + "Project", new XAttribute ("name", projectName ?? ""), new XAttribute ("desc", projectDescr ?? "")),
                    new XElement (ns + "Application", new XAttribute ("name", "LandXml"), new XAttribute ("version", version ?? "")),
                    new XElement (ns + "Surfaces",
                        new XElement (ns + "Surface", new XAttribute ("name", string.IsNullOrEmpty (dtmName) ? "DTM" : dtmName),
                            sourceData,
                            new XElement (ns + "Definition", new XAttribute ("surfType", "TIN"),
                                new XElement (ns + "Pnts", points.Select ((p, i) => new XElement (ns + "P", new XAttribute ("id", i + 1), PointText (p)))),
                                new XElement (ns + "Faces", faces.Select (f => new XElement (ns + "F", f))))))));
            try
            {
                doc.Save (fileName);
            }
            catch (Exception e) when (e is System.IO.IOException || e is UnauthorizedAccessException || e is ArgumentException || e is NotSupportedException)
            {
                errorId = 3;
                return E_FAIL;
            }
            return 0;
        }

        static DPoint3d[] ReadPoints (string text)
        {
            double[] v = text.Split ((char[])null, StringSplitOptions.RemoveEmptyEntries).Select (t => double.Parse (t, CultureInfo.InvariantCulture)).ToArray ();
            DPoint3d[] points = new DPoint3d[v.Length / 3];
            for (int i = 0; i < points.Length; i++)
                points[i] = new DPoint3d (v[3 * i + 1], v[3 * i], v[3 * i + 2]);
            return points;
        }

        /// <summary>
        /// Reads each surface; the import handler (when given) is asked by name whether to build it; each surface
        /// built goes to the surface handler by its DTM's handle. The units go to isMeter and units.
        /// </summary>
        internal static int Browse (string fileName, USurfaceBrowsing hdlP, USurfaceBrowsingImport hdlImportP, out int errorId, out bool isMeter, StringBuilder units, int unitsLen)
        {
            errorId = 0;
            isMeter = true;
            XDocument doc;
            try
            {
                doc = XDocument.Load (fileName);
            }
            catch (Exception e) when (e is System.IO.IOException || e is System.Xml.XmlException || e is UnauthorizedAccessException || e is ArgumentException)
            {
                errorId = 2;
                return E_FAIL;
            }
            XElement unitElement = doc.Descendants ().FirstOrDefault (e => e.Name.LocalName == "Metric" || e.Name.LocalName == "Imperial");
            if (unitElement != null)
            {
                isMeter = unitElement.Name.LocalName == "Metric";
                string linear = (string)unitElement.Attribute ("linearUnit") ?? "";
                if (units != null)
                    units.Append (linear.Length < unitsLen ? linear : linear.Substring (0, Math.Max (unitsLen - 1, 0)));
            }
            foreach (XElement surface in doc.Descendants ().Where (e => e.Name.LocalName == "Surface"))
            {
                string name = (string)surface.Attribute ("name") ?? "";
                if (hdlImportP != null && !hdlImportP (name))
                    continue;
                DTM dtm = new DTM ();
                try
                {
                    Func<string, IEnumerable<XElement>> all = local => surface.Descendants ().Where (e => e.Name.LocalName == local);
                    List<DPoint3d> points = all ("P").Select (p => ReadPoints (p.Value)[0]).ToList ();
                    if (points.Count > 0)
                        dtm.AddPoints (points);
                    foreach (XElement b in all ("Breakline"))
                    {
                        XElement list = b.Elements ().FirstOrDefault (e => e.Name.LocalName == "PntList3D");
                        if (list != null)
                        {
                            DTMFeatureType type = (string)b.Attribute ("brkType") == "soft" ? DTMFeatureType.SoftBreakline : DTMFeatureType.Breakline;
                            DPoint3d[] linePoints = ReadPoints (list.Value);
                            DTMFeatureId id = dtm.AddLinearFeature (linePoints, type);
                            FeatureNames.Table.Report (long.Parse (id.ToString (), CultureInfo.InvariantCulture), (string)b.Attribute ("desc"), (string)b.Attribute ("name"), "", (int)type, linePoints);
                        }
                    }
                    foreach (XElement b in all ("Boundary"))
                    {
                        XElement list = b.Elements ().FirstOrDefault (e => e.Name.LocalName == "PntList3D");
                        string kind = (string)b.Attribute ("bndType");
                        DTMFeatureType type = kind == "void" ? DTMFeatureType.Void : kind == "island" ? DTMFeatureType.Island : DTMFeatureType.Hull;
                        if (list != null)
                            dtm.AddLinearFeature (ReadPoints (list.Value), type);
                    }
                    dtm.Triangulate ();
                }
                catch (Exception e) when (e is DTMException || e is FormatException || e is IndexOutOfRangeException)
                {
                    dtm.Dispose ();
                    errorId = 4;
                    return E_FAIL;
                }
                int result = hdlP (dtm.ExternalHandle, name);
                KeepOwner (dtm);
                if (result != 0)
                    break;
            }
            return 0;
        }

        /// <summary>
        /// The surface handler keeps a wrapper over the handle in the application's table; the DTM that owns the
        /// handle lives as long as that wrapper.
        /// </summary>
        static void KeepOwner (DTM owner)
        {
            object wrapper = Application.TakeLastSurface ();
            if (wrapper != null)
                s_owners.Add (wrapper, owner);
            else
                owner.Dispose ();
        }
    }
}
