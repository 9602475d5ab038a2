using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Bentley.DTM;
using Bentley.Geometry;

namespace Bentley.Civil.DTM
{
    public partial class DTM
    {
        /// <summary>
        /// False for a DTM made over another's native object (FromHandle, CloneNotDeep): it does not release it.
        /// </summary>
        bool m_ownsNative = true;

        /// <summary>
        /// Wraps an existing native DTM without taking it over.
        /// </summary>
        protected internal unsafe DTM (Bentley.DTM.IBcDTM* nativeDtm)
        {
            m_autoUpdateMemoryPressure = true;
            m_memoryUsed = 0;
            m_ownsNative = false;
            m_nativeDtm = nativeDtm;
        }

        unsafe DTM (TinModel model)
        {
            m_autoUpdateMemoryPressure = true;
            m_memoryUsed = 0;
            m_nativeDtm = Bentley.DTM.unsafeNative.CreateFromModel (model);
            CheckMemoryPressure ();
        }

        ~DTM ()
        {
            Dispose (false);
        }

        internal unsafe TinModel Model
        {
            get { return NativeHandle.Model (BcDTM); }
        }

        /// <summary>
        /// Releases the native DTM once; later calls find it gone.
        /// </summary>
        internal unsafe void InternalDispose ()
        {
            if (m_disposed)
                return;
            m_disposed = true;
            if (m_memoryUsed > 0)
            {
                GC.RemoveMemoryPressure (m_memoryUsed);
                m_memoryUsed = 0;
            }
            if (m_ownsNative && m_nativeDtm != null)
                Bentley.DTM.unsafeNative.bccivildtm_release (m_nativeDtm);
            m_nativeDtm = null;
        }

        /// <summary>
        /// Tells the GC how much native memory the DTM now holds, by the change since the last check.
        /// </summary>
        internal unsafe void CheckMemoryPressure ()
        {
            if (!m_autoUpdateMemoryPressure || m_nativeDtm == null || !m_ownsNative)
                return;
            TinModel model = NativeHandle.Model (m_nativeDtm);
            long bytes = 24L * (model.RandomPoints.Count + model.Vertices.Count + model.Features.Sum (f => f.Points.Length)) + 12L * model.Triangles.Count;
            uint used = (uint)Math.Min (bytes, uint.MaxValue);
            if (used > m_memoryUsed)
                GC.AddMemoryPressure (used - m_memoryUsed);
            else if (used < m_memoryUsed)
                GC.RemoveMemoryPressure (m_memoryUsed - used);
            m_memoryUsed = used;
        }

        /// <summary>
        /// Counts the DTM's features by kind.
        /// </summary>
        public DTMFeatureStatisticsInfo CalculateFeatureStatistics ()
        {
            List<TinModel.Feature> features = Model.LiveFeatures.ToList ();
            DTMFeatureStatisticsInfo info = new DTMFeatureStatisticsInfo ();
            info.FeaturesCount = features.Count;
            info.BreakLinesCount = features.Count (f => f.Type == (int)DTMFeatureType.Breakline || f.Type == (int)DTMFeatureType.SoftBreakline || f.Type == (int)DTMFeatureType.HardBreakline);
            info.ContourLinesCount = features.Count (f => f.Type == (int)DTMFeatureType.Contour);
            info.VoidsCount = features.Count (f => f.Type == (int)DTMFeatureType.Void);
            info.IslandsCount = features.Count (f => f.Type == (int)DTMFeatureType.Island);
            info.HolesCount = features.Count (f => f.Type == (int)DTMFeatureType.Hole);
            info.PointFeaturesCount = features.Count (f => !TinModel.IsLinear (f.Type));
            return info;
        }

        /// <summary>
        /// Adds a random point.
        /// </summary>
        public void AddPoint (DPoint3d point)
        {
            Model.RandomPoints.Add (point);
            Model.State = TinModel.StateData;
            CheckMemoryPressure ();
        }

        /// <summary>
        /// The xyz range of the model's points: its random points and the points of its features that are not
        /// deleted (all zero for an empty model).
        /// </summary>
        public DRange3d Range3d
        {
            get
            {
                TinModel model = Model;
                DPoint3d[] points = model.RandomPoints.Concat (model.Features.Where (f => !f.Deleted && f.Points != null).SelectMany (f => f.Points)).ToArray ();
                return points.Length == 0 ? new DRange3d () : DRange3d.FromPoints (points);
            }
        }

        /// <summary>
        /// Adds random points.
        /// </summary>
        public void AddPoints (IEnumerable<DPoint3d> points)
        {
            if (points == null)
                throw Bentley.Exceptions.ThrowingPolicy.Apply (new ArgumentNullException ("points"));
            Model.RandomPoints.AddRange (points);
            Model.State = TinModel.StateData;
            CheckMemoryPressure ();
        }

        /// <summary>
        /// Adds a group of points as one point feature.
        /// </summary>
        public DTMFeatureId AddPointFeature (DPoint3d[] points)
        {
            return AddPointFeature (points, 0);
        }

        public DTMFeatureId AddPointFeature (DPoint3d[] points, long userTag)
        {
            if (points == null)
                throw Bentley.Exceptions.ThrowingPolicy.Apply (new ArgumentNullException ("points"));
            if (points.Length == 0)
                throw Bentley.Exceptions.ThrowingPolicy.Apply (new DTMException (1, 90, "Point Feature Has No Points"));
            DTMFeatureId id = new DTMFeatureId (Model.AddFeature ((int)DTMFeatureType.PointFeature, userTag, points));
            CheckMemoryPressure ();
            return id;
        }

        /// <summary>
        /// Adds a linear feature: a breakline, or the closed boundary of a hull, void, hole or island.
        /// </summary>
        public DTMFeatureId AddLinearFeature (DPoint3d[] points, DTMFeatureType featureType)
        {
            return AddLinearFeature (points, featureType, 0);
        }

        public DTMFeatureId AddLinearFeature (DPoint3d[] points, DTMFeatureType featureType, long userTag)
        {
            if (points == null)
                throw Bentley.Exceptions.ThrowingPolicy.Apply (new ArgumentNullException ("points"));
            if (!TinModel.IsLinear ((int)featureType))
                throw Bentley.Exceptions.ThrowingPolicy.Apply (new DTMException (1, 91, "Feature Type " + featureType + " Is Not Linear"));
            if (points.Length < 2 || (TinModel.IsClosedType ((int)featureType) && points.Length < 3))
                throw Bentley.Exceptions.ThrowingPolicy.Apply (new DTMException (1, 92, "Too Few Points For " + featureType));
            DTMFeatureId id = new DTMFeatureId (Model.AddFeature ((int)featureType, userTag, points));
            CheckMemoryPressure ();
            return id;
        }

        /// <summary>
        /// Deletes every feature of a type.
        /// </summary>
        public unsafe void DeleteFeaturesByType (DTMFeatureType featureType)
        {
            DTMException.CheckForErrorStatus (Bentley.DTM.unsafeNative.bcdtmObject_deleteFeaturesByTypeDTMObject (BcDTM, (int)featureType));
            CheckMemoryPressure ();
        }

        /// <summary>
        /// Transforms every point of the DTM.
        /// </summary>
        public unsafe void Transform (DTransform3d transform)
        {
            DTMException.CheckForErrorStatus (Bentley.DTM.unsafeNative.bcdtmObject_transformDtmObject (BcDTM, transform));
        }

        /// <summary>
        /// A deep copy.
        /// </summary>
        public DTM Clone ()
        {
            return new DTM (Model.Clone ());
        }

        /// <summary>
        /// Drapes a point on the TIN: its elevation, slope, aspect and triangle.
        /// </summary>
        public DTMDrapedPoint DrapePoint (DPoint3d point)
        {
            CheckIsTriangulated ();
            DPoint3d[] triangle = new DPoint3d[4];
            int code = Model.DrapePoint (point.x, point.y, out double z, out double slope, out double aspect, triangle);
            DPoint3d draped = new DPoint3d (point.x, point.y, code == (int)DTMDrapedPointCode.Triangle ? z : point.z);
            return new DTMDrapedPoint (z, slope, aspect, triangle, code, draped);
        }

        /// <summary>
        /// Drapes a line on the TIN: its vertices and where it crosses triangle edges.
        /// </summary>
        public DTMDrapedLinearElement DrapeLinearPoints (DPoint3d[] points)
        {
            if (points == null)
                throw Bentley.Exceptions.ThrowingPolicy.Apply (new ArgumentNullException ("points"));
            CheckIsTriangulated ();
            return new DTMDrapedLinearElement (Model.DrapeLine (points));
        }

        static bool InFence (BrowsingCriteria criteria, IEnumerable<DPoint3d> points)
        {
            DPoint3d[] fence = criteria == null ? null : criteria.FencePoints;
            if (fence == null || fence.Length < 3)
                return true;
            switch (criteria.FenceOption)
            {
                case DTMFenceOption.External:
                    return points.All (p => !TinModel.InPolygon (fence, p.x, p.y));
                case DTMFenceOption.Overlap:
                    return points.Any (p => TinModel.InPolygon (fence, p.x, p.y));
                default:
                    return points.All (p => TinModel.InPolygon (fence, p.x, p.y));
            }
        }

        /// <summary>
        /// Browses the DTM's points in blocks of at most MaxPoints; the delegate returns false to stop.
        /// </summary>
        public void BrowsePoints (PointsBrowsingCriteria criteria, PointsBrowsingDelegate hdlP, object oArg)
        {
            if (criteria == null)
                throw Bentley.Exceptions.ThrowingPolicy.Apply (new ArgumentNullException ("criteria"));
            if (hdlP == null)
                throw Bentley.Exceptions.ThrowingPolicy.Apply (new ArgumentNullException ("hdlP"));
            TinModel model = Model;
            IEnumerable<DPoint3d> points;
            HashSet<(double, double)> featurePoints = new HashSet<(double, double)> (model.LiveFeatures.SelectMany (f => f.Points).Select (p => (p.x, p.y)));
            IEnumerable<DPoint3d> all = model.State == TinModel.StateTin ? model.Vertices : model.RandomPoints.Concat (model.LiveFeatures.SelectMany (f => f.Points));
            if (criteria.SelectionOption == PointSelection.FeaturePoints)
                points = all.Where (p => featurePoints.Contains ((p.x, p.y)));
            else if (criteria.SelectionOption == PointSelection.NoneFeaturePoints)
                points = all.Where (p => !featurePoints.Contains ((p.x, p.y)));
            else
                points = all;
            points = points.Where (p => InFence (criteria, new[] { p }));
            int block = criteria.MaxPoints > 0 ? criteria.MaxPoints : 10000;
            foreach (DPoint3d[] chunk in points.Select ((p, i) => new { p, i }).GroupBy (x => x.i / block).Select (g => g.Select (x => x.p).ToArray ()))
                if (!hdlP (chunk, oArg))
                    return;
        }

        /// <summary>
        /// Browses the contours of the TIN, one line at a time, at each interval.
        /// </summary>
        public void BrowseContours (ContoursBrowsingCriteria criteria, ContoursBrowsingDelegate hdlP, object oArg)
        {
            if (criteria == null)
                throw Bentley.Exceptions.ThrowingPolicy.Apply (new ArgumentNullException ("criteria"));
            if (hdlP == null)
                throw Bentley.Exceptions.ThrowingPolicy.Apply (new ArgumentNullException ("hdlP"));
            CheckIsTriangulated ();
            if (criteria.Interval <= 0)
                throw Bentley.Exceptions.ThrowingPolicy.Apply (new DTMException (1, 93, "Contour Interval Must Be Positive"));
            foreach (DPoint3d[] line in Model.Contours (criteria.Interval, criteria.BaseElevation, criteria.ZLow, criteria.ZHigh))
            {
                if (!InFence (criteria, line))
                    continue;
                DPoint3d direction = line.Length > 1 ? line[1] - line[0] : new DPoint3d ();
                if (!hdlP (line, direction, oArg))
                    return;
            }
        }

        /// <summary>
        /// Browses features the TIN gives: triangles (closed, four points), triangle edges, contours at unit
        /// interval, or the feature lines of the TIN (breaklines, voids, islands, hull).
        /// </summary>
        public void BrowseDynamicFeatures (BrowsingCriteria criteria, DTMDynamicFeatureType featureType, DynamicFeaturesBrowsingDelegate hdlP, object oArg)
        {
            if (criteria == null)
                throw Bentley.Exceptions.ThrowingPolicy.Apply (new ArgumentNullException ("criteria"));
            if (hdlP == null)
                throw Bentley.Exceptions.ThrowingPolicy.Apply (new ArgumentNullException ("hdlP"));
            TinModel model = Model;
            IEnumerable<(DTMDynamicFeatureType, DPoint3d[])> items;
            switch (featureType)
            {
                case DTMDynamicFeatureType.Triangle:
                    items = model.Triangles.Select (t => (featureType, new[] { model.Vertices[t[0]], model.Vertices[t[1]], model.Vertices[t[2]], model.Vertices[t[0]] }));
                    break;
                case DTMDynamicFeatureType.TriangleEdge:
                    HashSet<long> seen = new HashSet<long> ();
                    items = model.Triangles.SelectMany (t => Enumerable.Range (0, 3).Select (k => (t[k], t[(k + 1) % 3])))
                                           .Where (e => seen.Add (TinModel.EdgeKey (e.Item1, e.Item2)))
                                           .Select (e => (featureType, new[] { model.Vertices[e.Item1], model.Vertices[e.Item2] }))
                                           .ToList ();
                    break;
                case DTMDynamicFeatureType.Contour:
                    ContoursBrowsingCriteria cc = criteria as ContoursBrowsingCriteria;
                    items = model.Contours (cc != null && cc.Interval > 0 ? cc.Interval : 1.0, cc != null ? cc.BaseElevation : 0, cc != null ? cc.ZLow : 0, cc != null ? cc.ZHigh : 0).Select (l => (featureType, l));
                    break;
                default:
                    // Feature lines: the flag members name the kinds wanted.
                    var wanted = new List<(DTMDynamicFeatureType flag, int[] types)>
                    {
                        (DTMDynamicFeatureType.BreakLine, new[] { (int)DTMFeatureType.Breakline, (int)DTMFeatureType.SoftBreakline, (int)DTMFeatureType.HardBreakline }),
                        (DTMDynamicFeatureType.ThreeSideStandard, new[] { (int)DTMFeatureType.Hull }),
                        (DTMDynamicFeatureType.Island, new[] { (int)DTMFeatureType.Island }),
                        (DTMDynamicFeatureType.VoidIsland, new[] { (int)DTMFeatureType.Void, (int)DTMFeatureType.Hole }),
                    };
                    int[] types = wanted.Where (w => ((int)featureType & (int)w.flag) != 0).SelectMany (w => w.types).ToArray ();
                    if (types.Length == 0)
                        throw Bentley.Exceptions.ThrowingPolicy.Apply (new DTMException (1, 94, "Dynamic Feature Type " + featureType + " Not Available"));
                    items = model.LiveFeatures.Where (f => types.Contains (f.Type))
                                 .Select (f => (wanted.First (w => w.types.Contains (f.Type)).flag, f.Points));
                    break;
            }
            foreach (var item in items)
            {
                if (!InFence (criteria, item.Item2))
                    continue;
                if (!hdlP (item.Item1, item.Item2, oArg))
                    return;
            }
        }

        /// <summary>
        /// Browses the linear features of a type with their id and user tag.
        /// </summary>
        public void BrowseLinearFeatures (LinearFeaturesBrowsingCriteria criteria, DTMFeatureType featureType, LinearFeaturesBrowsingDelegate hdlP, object oArg)
        {
            if (criteria == null)
                throw Bentley.Exceptions.ThrowingPolicy.Apply (new ArgumentNullException ("criteria"));
            if (hdlP == null)
                throw Bentley.Exceptions.ThrowingPolicy.Apply (new ArgumentNullException ("hdlP"));
            foreach (TinModel.Feature f in Model.LiveFeatures.Where (f => f.Type == (int)featureType).ToList ())
            {
                if (!InFence (criteria, f.Points))
                    continue;
                if (!hdlP (new DTMFeatureInfo (new DTMFeatureId (f.Id), (DTMFeatureType)f.Type, f.UserTag), (DPoint3d[])f.Points.Clone (), oArg))
                    return;
            }
        }

        /// <summary>
        /// Prismoidal cut and fill from this surface to another over their common area, limited by the
        /// criteria's polygon when it has one.
        /// </summary>
        public VolumeResult CalculatePrismoidalVolumeToSurface (DTM surface, VolumeCriteria criteria)
        {
            if (surface == null)
                throw Bentley.Exceptions.ThrowingPolicy.Apply (new ArgumentNullException ("surface"));
            CheckIsTriangulated ();
            surface.CheckIsTriangulated ();
            DPoint3d[] polygon = criteria != null ? criteria.VolumePolygon : null;
            Model.VolumeTo (surface.Model, polygon, out double cut, out double fill, out double area);
            return new VolumeResult (cut, fill, area, Model.Area, surface.Model.Area);
        }

        /// <summary>
        /// Reads a text file of points, one "x y z" (or "x,y,z") a line, into a new DTM.
        /// </summary>
        public static DTM ImportFromXyzFile (string fileName)
        {
            if (fileName == null)
                throw Bentley.Exceptions.ThrowingPolicy.Apply (new ArgumentNullException ("fileName"));
            if (!File.Exists (fileName))
                throw Bentley.Exceptions.ThrowingPolicy.Apply (new DTMException (1, 80, "File Not Found " + fileName));
            TinModel model = new TinModel ();
            int lineNumber = 0;
            foreach (string line in File.ReadLines (fileName))
            {
                lineNumber++;
                string[] parts = line.Split (new[] { ' ', '\t', ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length == 0)
                    continue;
                double x, y, z;
                if (parts.Length < 3 || !double.TryParse (parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
                    || !double.TryParse (parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y)
                    || !double.TryParse (parts[2], NumberStyles.Float, CultureInfo.InvariantCulture, out z))
                    throw Bentley.Exceptions.ThrowingPolicy.Apply (new DTMException (1, 83, "Invalid XYZ Record At Line " + lineNumber));
                model.RandomPoints.Add (new DPoint3d (x, y, z));
            }
            return new DTM (model);
        }

        static DTM ImportFile (string fileName, string signature)
        {
            TinModel model = DtmFile.Read (fileName, signature);
            if (model == null)
                DTMException.CheckForErrorStatus (TinModel.LastStatus);
            model.FileName = signature == "BDTM" ? fileName : null;
            return new DTM (model);
        }

        /// <summary>
        /// Reads a .dtm file written by ExportToInroadsDtmFile, whole.
        /// </summary>
        public static DTM ImportFromInroadsDtmFile (string fileName)
        {
            return ImportFile (fileName, "BDTM");
        }

        /// <summary>
        /// Reads a .tin file: the triangulated surface.
        /// </summary>
        public static DTM ImportFromGeopakTinFile (string fileName)
        {
            return ImportFile (fileName, "BTIN");
        }

        /// <summary>
        /// Reads a .dat file: points and features, untriangulated.
        /// </summary>
        public static DTM ImportFromGeopakDatFile (string fileName)
        {
            return ImportFile (fileName, "BDAT");
        }

        /// <summary>
        /// Writes the triangulated surface as a .tin file.
        /// </summary>
        public unsafe void ExportToGeopakTinFile (string fileName)
        {
            DTMException.CheckForErrorStatus (DtmFile.WriteSurface (BcDTM, fileName, true));
        }

        /// <summary>
        /// Writes the whole DTM as a .dtm file that ImportFromInroadsDtmFile reads back.
        /// </summary>
        public void ExportToDtmFile (string fileName)
        {
            DtmFile.Write (Model, fileName);
        }
    }
}
