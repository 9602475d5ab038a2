using System;
using System.Collections.Generic;
using Bentley.Civil.DTM;

namespace Bentley.DTM.Element
{
    internal partial class DTMRootElement
    {
        private DTMElement m_dtmElement;

        ~DTMRootElement ()
        {
            Dispose (false);
        }

        /// <summary>The terrain element of the host element.</summary>
        public DTMElement DTMElement
        {
            get
            {
                if (null == m_dtmElement)
                    m_dtmElement = DTMElement.FromElement (m_element);
                return m_dtmElement;
            }
        }

        /// <summary>The edge method kept with the element: 1 (slivers) until set.</summary>
        private int GetEdgeMethod ()
        {
            object value;
            return null != DTMElement && DTMElement.Data.Values.TryGetValue (DTMPropertySelector.EdgeMethod.ToString (), out value) ? (int) value : 1;
        }

        /// <summary>The element's symbology is its own: the stand-in's terrain elements keep no separate symbology element.</summary>
        private void UpdateSymbologyElement ()
        {
            m_symbologyElement = m_element;
        }

        /// <summary>The feature counts of the element's DTM, counted once; whether it has random points and a boundary.</summary>
        public unsafe DTMFeatureStatisticsInfo* FeatureInfo
        {
            get
            {
                if (m_featureInfo == null && null != DTMElement)
                {
                    Bentley.Civil.DTM.DTM dtm = DTMElement.Data.Dtm;
                    Bentley.Civil.DTM.DTMFeatureStatisticsInfo statistics = dtm.CalculateFeatureStatistics ();
                    DTMFeatureStatisticsInfo* info = (DTMFeatureStatisticsInfo*) NativeMethods.New ((uint) sizeof (DTMFeatureStatisticsInfo));
                    info->numTriangles = dtm.TrianglesCount;
                    info->numPoints = dtm.VerticesCount;
                    info->numFeatures = statistics.FeaturesCount;
                    info->numBreaklines = statistics.BreakLinesCount;
                    info->numContours = statistics.ContourLinesCount;
                    info->numVoids = statistics.VoidsCount;
                    info->numIslands = statistics.IslandsCount;
                    info->numHoles = statistics.HolesCount;
                    info->numPointFeatures = statistics.PointFeaturesCount;
                    long randomPoints = 0;
                    PointsBrowsingCriteria criteria = new PointsBrowsingCriteria ();
                    criteria.SelectionOption = PointSelection.NoneFeaturePoints;
                    dtm.BrowsePoints (criteria, delegate (Bentley.Geometry.DPoint3d[] points, object arg) { randomPoints += points.Length; return true; }, null);
                    info->hasRandomPoints = randomPoints > 0;
                    m_hasRandomPoints = info->hasRandomPoints;
                    bool hasBoundary = false;
                    dtm.BrowseLinearFeatures (new LinearFeaturesBrowsingCriteria (), DTMFeatureType.Hull, delegate (DTMFeatureInfo featureInfo, Bentley.Geometry.DPoint3d[] points, object arg) { hasBoundary = true; return false; }, null);
                    m_hasBoundary = hasBoundary;
                    m_featureInfo = info;
                }
                return m_featureInfo;
            }
        }

        /// <summary>The source features the DTM holds, each a component of the element.</summary>
        public unsafe List<DTMSubElement> GetSourceFeatures ()
        {
            List<DTMSubElement> features = new List<DTMSubElement> ();
            DTMFeatureStatisticsInfo* info = FeatureInfo;
            if (info == null)
                return features;
            long[] counts = { info->numBreaklines, info->numHoles, info->numIslands, info->numVoids, m_hasBoundary ? 1 : 0, info->numContours };
            for (int type = 0; type < counts.Length; type++)
                if (counts[type] > 0)
                    features.Add (DTMElement.GetFeatureElement ((DTMElementFeaturesHandler.FeatureTypes) type));
            if (info->numPointFeatures > 0)
                features.Add (DTMSubElement.Create<DTMFeatureSpotElement> (DTMElement, DTMSubElementKind.FeatureSpots, 0));
            return features;
        }

        /// <summary>The calculated features: triangles, the major and minor contours, vertices, flow arrows, low and high points.</summary>
        public List<DTMSubElement> GetCalculatedFeatures ()
        {
            List<DTMSubElement> features = new List<DTMSubElement> ();
            if (null == DTMElement)
                return features;
            features.Add (DTMSubElement.Create<DTMTrianglesElement> (DTMElement, DTMSubElementKind.Triangles, 0));
            features.Add (DTMSubElement.Create<DTMContourElement> (DTMElement, DTMSubElementKind.Contour, 0));
            features.Add (DTMSubElement.Create<DTMContourElement> (DTMElement, DTMSubElementKind.Contour, 1));
            features.Add (DTMSubElement.Create<DTMSpotElement> (DTMElement, DTMSubElementKind.Spots, 0));
            features.Add (DTMSubElement.Create<DTMFlowArrowElement> (DTMElement, DTMSubElementKind.FlowArrows, 0));
            features.Add (DTMSubElement.Create<DTMLowPointElement> (DTMElement, DTMSubElementKind.LowPoints, 0));
            features.Add (DTMSubElement.Create<DTMHighPointElement> (DTMElement, DTMSubElementKind.HighPoints, 0));
            return features;
        }
    }
}
