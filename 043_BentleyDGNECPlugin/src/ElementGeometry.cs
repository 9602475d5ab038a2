namespace Bentley.DGNECPlugin
    {
    using System.Collections.Generic;
    using System.Globalization;
    using System.Text.RegularExpressions;
    using Bentley.ECObjects.Instance;
    using Bentley.Geometry;
    using Bentley.Internal.MicroStation;
    using Bentley.Internal.MicroStation.Elements;

    /// <summary>
    /// Makes the element that carries an instance stored in a model, from the first of its values
    /// that is a geometry in well-known text: a point becomes a zero-length line, a line string a
    /// line or line string, a polygon a shape of its outer ring; coordinates are in master units.
    /// </summary>
    internal static class ElementGeometry
        {
        private static readonly Regex s_wkt = new Regex (@"^\s*(MULTI)?(POINT|LINESTRING|POLYGON)\s*(Z\s*)?\(", RegexOptions.IgnoreCase);
        private static readonly Regex s_coordinate = new Regex (@"(-?[\d.]+(?:[eE][-+]?\d+)?)\s+(-?[\d.]+(?:[eE][-+]?\d+)?)(?:\s+(-?[\d.]+(?:[eE][-+]?\d+)?))?");

        internal static Element CreateElement (ModelReference model, IECInstance instance)
            {
            foreach (IECPropertyValue value in instance)
                {
                string text = value.IsNull || null == value.NativeValue ? null : value.NativeValue.ToString ();
                Match match = null == text ? null : s_wkt.Match (text);
                if (null == match || !match.Success)
                    continue;
                string kind = match.Groups[2].Value.ToUpperInvariant ();
                // The outer ring of a polygon ends at its first closing parenthesis.
                string coordinates = text.Substring (match.Length);
                if ("POLYGON" == kind)
                    coordinates = coordinates.Substring (0, System.Math.Max (0, coordinates.IndexOf (')')));
                List<DPoint3d> points = new List<DPoint3d> ();
                foreach (Match coordinate in s_coordinate.Matches (coordinates))
                    points.Add (new DPoint3d (Parse (coordinate.Groups[1]) * model.UORsPerMasterUnit, Parse (coordinate.Groups[2]) * model.UORsPerMasterUnit, Parse (coordinate.Groups[3]) * model.UORsPerMasterUnit));
                if ("POINT" == kind && 1 == points.Count)
                    points.Add (points[0]);
                Element element = new Element (model, "POLYGON" == kind ? Element.ElementType.SHAPE : 2 == points.Count ? Element.ElementType.LINE : Element.ElementType.LINE_STRING);
                foreach (DPoint3d point in points)
                    element.Points.Add (point);
                return element;
                }
            return new Element (model, Element.ElementType.LINE_STRING);
            }

        private static double Parse (Group group)
            {
            return group.Success ? double.Parse (group.Value, CultureInfo.InvariantCulture) : 0.0;
            }
        }
    }
