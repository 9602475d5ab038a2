/*
 * Presents a list of chainable elements as one sequence of points and hands these out as two-point
 * line elements. Only LineElements contribute vertices; other elements are passed over with no
 * points. All methods share one cursor (element index plus point index): GetFirstSegment resets
 * it, GetNextSegment advances it, and GetLastSegment moves it to the last element.
 */
using System;
using System.Collections.Generic;
using Bentley.Interop.MicroStationDGN;
using Bentley.MicroStation.InteropServices;
using System.Collections.ObjectModel;

namespace Bentley.topoGRAPH.ObjectCreation
{
    public class SegmentLineManager
    {
        private ChainableElement actualGraphObject;
        private List<ChainableElement> GraphObjectCollection = new List<ChainableElement>();
        private Collection<Point3d> ActualPoints;
        /// <summary>
        /// Index of the next element to load, one past actualGraphObject.
        /// </summary>
        private int collectionIndex;
        private int pointsIndex;

        /// <summary>
        /// The list must not be empty, because its first element is loaded here.
        /// </summary>
        public SegmentLineManager(List<ChainableElement>  graphObjectCollection)
        {
            GraphObjectCollection = new List<ChainableElement>(graphObjectCollection);
            collectionIndex = 0;
            actualGraphObject = graphObjectCollection[collectionIndex++];            
            GetActualPoints();
        }
        private void GetActualPoints()
        {
            ActualPoints = new Collection<Point3d>();
            if (actualGraphObject is LineElement)
            {
                LineElement graphObject = actualGraphObject as LineElement;
                for (int i = 0; i < graphObject.VerticesCount; i++)
                {
                    // Interop vertex indices start at 1.
                    ActualPoints.Add(graphObject.get_Vertex(i + 1));
                }
            }
            pointsIndex = 0;
        }
        private bool GetNextGraphObject()
        {
            if (collectionIndex < GraphObjectCollection.Count)
            {
                actualGraphObject = GraphObjectCollection[collectionIndex++];
                GetActualPoints();
                return true;
            }
            return false;
        }
        private Point3d GetFirstPoint()
        {
            collectionIndex = 0;
            actualGraphObject = GraphObjectCollection[collectionIndex++];
            GetActualPoints();
            pointsIndex = 0;
            return GetNextPoint();
        }
 
        /// <summary>
        /// Recursion skips past exhausted and non-line elements; once every element is used up, it
        /// returns a point at positive infinity, the end marker the segment methods test with
        /// IsValid.
        /// </summary>
        private Point3d GetNextPoint()
        {
            if (pointsIndex < ActualPoints.Count)
            {
                return ActualPoints[pointsIndex++];
            }
            else if (GetNextGraphObject())
            {
                return GetNextPoint();
            }
            return Utilities.ComApp.Point3dFromXYZ(double.PositiveInfinity, double.PositiveInfinity, 0);
        }

        public LineElement GetFirstSegment()
        {
            Point3d start = GetFirstPoint();            
            Point3d end = GetNextPoint();
            if (start.IsValid() && end.IsValid())
            {
                return Utilities.ComApp.CreateLineElement2(null, start, end);
            }
            else
            {
                return null;
            }
        }

        public LineElement GetNextSegment()
        {
            // Each call takes two fresh points, so segments share no endpoints: with points p0..p5
            // the first segment is p0–p1 and the next is p2–p3.
            Point3d start = GetNextPoint();            
            Point3d end = GetNextPoint();            
            if (start.IsValid() && end.IsValid())
            {
                return Utilities.ComApp.CreateLineElement2(null, start, end);
            }
            else
            {
                return null;
            }
        }

        public LineElement GetLastSegment()
        {
            // Uses the first two vertices of the last element, which must be a LineElement with at
            // least two; collectionIndex is left unchanged while the point cursor now reads that
            // element.
            actualGraphObject = GraphObjectCollection[GraphObjectCollection.Count - 1];            
            GetActualPoints();          
            return Utilities.ComApp.CreateLineElement2(null, ActualPoints[0] , ActualPoints[1]);
        }
    }
}
