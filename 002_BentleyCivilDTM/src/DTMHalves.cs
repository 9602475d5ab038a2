using System;
using System.Collections.Generic;
using Bentley.DTM;
using Bentley.Geometry;

namespace Bentley.Civil.DTM
{
    public partial class DTMDuplicatePointError
    {
        internal unsafe DTMDuplicatePointError (DTM_DUPLICATE_POINT_ERROR* error)
        {
            m_X = error->x;
            m_Y = error->y;
            m_Z = error->z;
            m_dtmFeatureType = (DTMFeatureType)error->dtmFeatureType;
            m_dtmFeatureId = new DTMFeatureId (error->dtmFeatureId);
            m_dtmUserTag = error->dtmUserTag;
        }
    }

    public partial class DTMCrossingFeatureError
    {
        internal unsafe DTMCrossingFeatureError (DTM_CROSSING_FEATURE_ERROR* error)
        {
            m_intersectionX = error->intersectionX;
            m_intersectionY = error->intersectionY;
            m_dtmFeatureType1 = (DTMFeatureType)error->dtmFeatureType1;
            m_dtmFeatureId1 = new DTMFeatureId (error->dtmFeatureId1);
            m_segmentOfset1 = error->segmentOfset1;
            m_elevation1 = error->elevation1;
            m_distance1 = error->distance1;
            m_dtmFeatureType2 = (DTMFeatureType)error->dtmFeatureType2;
            m_dtmFeatureId2 = new DTMFeatureId (error->dtmFeatureId2);
            m_segmentOfset2 = error->segmentOfset2;
            m_elevation2 = error->elevation2;
            m_distance2 = error->distance2;
        }
    }

    public partial class VolumeResult
    {
        /// <summary>
        /// Balance is fill less cut; no cells or volume polygons are produced by the prismoidal method.
        /// </summary>
        internal VolumeResult (double cut, double fill, double area, double fromArea, double toArea)
        {
            _cutVolume = cut;
            _fillVolume = fill;
            _balanceVolume = fill - cut;
            _areaVolume = area;
            _fromArea = fromArea;
            _toArea = toArea;
            _volumePolygons = new VolumePolygon[0];
        }
    }

    abstract public partial class DTMFeature
    {
        internal unsafe DTMFeature (IBcDTMFeature* dtmFeature)
        {
            m_dtmFeature = dtmFeature;
        }

        /// <summary>
        /// The feature's points, as the native feature holds them.
        /// </summary>
        public unsafe DPoint3d[] GetPoints ()
        {
            DPoint3d[] points = NativeHandle.Target (m_dtmFeature) as DPoint3d[];
            return points == null ? new DPoint3d[0] : (DPoint3d[])points.Clone ();
        }

        /// <summary>
        /// Releases the native feature.
        /// </summary>
        protected unsafe void Release ()
        {
            NativeHandle.Free (m_dtmFeature);
            m_dtmFeature = null;
        }

        internal static unsafe IBcDTMFeature* CreateNative (DPoint3d[] points)
        {
            return NativeHandle.Alloc<IBcDTMFeature> ((DPoint3d[])points.Clone ());
        }

        ~DTMFeature ()
        {
            Dispose (false);
        }
    }

    public partial class DTMSpot
    {
        internal unsafe DTMSpot (IBcDTMFeature* dtmSpot) : base (dtmSpot)
        {
        }
    }

    public partial class DTMLinearFeature
    {
        /// <summary>
        /// A linear feature is one element: index 0 gives its points, any other null.
        /// </summary>
        override public DPoint3d[] GetElementPoints (int element)
        {
            if (element == 0)
                return GetPoints ();
            return null;
        }
    }

    public partial class DTMDrapedLinearElementPoint
    {
        internal DTMDrapedLinearElementPoint (DTMDrapedLinearElementPointCode code, double distanceAlong, DPoint3d coordinates)
        {
            m_code = code;
            m_distanceAlong = distanceAlong;
            m_coordinates = coordinates;
            m_featureIds = new DTMFeatureId[0];
            m_features = new DTMDrapePointFeature[0];
        }
    }

    public partial class DTMDrapedLinearElement
    {
        internal unsafe DTMDrapedLinearElement (List<(DPoint3d point, double distance, int code)> points)
        {
            List<DTMDrapedLinearElementPoint> list = new List<DTMDrapedLinearElementPoint> ();
            foreach (var p in points)
                list.Add (new DTMDrapedLinearElementPoint ((DTMDrapedLinearElementPointCode)p.code, p.distance, p.point));
            m_dtmDrapedLine = NativeHandle.Alloc<IBcDTMDrapedLine> (list);
        }

        ~DTMDrapedLinearElement ()
        {
            Dispose (false);
        }

        private unsafe void Release ()
        {
            NativeHandle.Free (m_dtmDrapedLine);
            m_dtmDrapedLine = null;
        }
    }

    public partial class DTMDrapedLinearElementPointEnumerator
    {
        internal unsafe DTMDrapedLinearElementPointEnumerator (IBcDTMDrapedLine* dtmDrapedLine)
        {
            m_dtmDrapedLine = dtmDrapedLine;
            m_index = -1;
        }

        public unsafe virtual DTMDrapedLinearElementPoint Current
        {
            get
            {
                List<DTMDrapedLinearElementPoint> points = (List<DTMDrapedLinearElementPoint>)NativeHandle.Target (m_dtmDrapedLine);
                if (m_index < 0 || m_index >= points.Count)
                    throw Bentley.Exceptions.ThrowingPolicy.Apply (new InvalidOperationException ("The enumerator is not on a point."));
                return points[m_index];
            }
        }

        /// <summary>
        /// The enumerator does not own the draped line; it only lets go of it.
        /// </summary>
        private unsafe void Release ()
        {
            m_dtmDrapedLine = null;
        }
    }

    public partial class Mesh
    {
        sealed class MeshData
        {
            public DPoint3d[] Points;
            public int[][] Faces;
        }

        internal unsafe Mesh (DPoint3d[] points, int[][] faces)
        {
            m_mesh = NativeHandle.Alloc<IBcDTMMesh> (new MeshData { Points = points, Faces = faces });
        }

        unsafe MeshData Data
        {
            get { return (MeshData)NativeHandle.Target (m_mesh); }
        }

        public int PointCount
        {
            get { return Data.Points.Length; }
        }

        public int FaceCount
        {
            get { return Data.Faces.Length; }
        }

        /// <summary>
        /// 0-based point index.
        /// </summary>
        public DPoint3d GetPoint (int index)
        {
            return Data.Points[index];
        }

        /// <summary>
        /// A face's 1-based point indices.
        /// </summary>
        public MeshFace GetFace (int index)
        {
            return new MeshFace (this, (int[])Data.Faces[index].Clone ());
        }

        private unsafe void Release ()
        {
            NativeHandle.Free (m_mesh);
            m_mesh = null;
        }
    }

    public partial class Edges
    {
        internal unsafe Edges (DPoint3d[][] edges)
        {
            m_edges = NativeHandle.Alloc<IBcDTMEdges> (edges);
        }

        public unsafe int Count
        {
            get { return ((DPoint3d[][])NativeHandle.Target (m_edges)).Length; }
        }

        public unsafe DPoint3d[] GetEdge (int index)
        {
            return (DPoint3d[])((DPoint3d[][])NativeHandle.Target (m_edges))[index].Clone ();
        }

        private unsafe void Release ()
        {
            NativeHandle.Free (m_edges);
            m_edges = null;
        }
    }
}
