/*
 * Walks a collection of graph objects as one continuous run of 3D points and hands them out in
 * pairs as line segments. Two cursors are shared by every method: collectionIndex always points
 * one past the current object, and pointsIndex points at the next unread point within that
 * object's points. Call GetFirstSegment first to rewind both cursors, then GetNextSegment until it
 * returns null.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using TortaTix.Point;
using TortaTix.BasicObjects;


namespace CPGraphic.GraphObject
{
    public class SegmentLineManager
    {
        private CPGraphObject actualGraphObject;

        private Collection<CPGraphObject> GraphObjectCollection ;

        private Collection<CPPoint3D> ActualPoints;

        /// <summary>
        /// Indice en la coleccion.
        /// </summary>
        private int collectionIndex;

        /// <summary>
        /// Indice en los puntos.
        /// </summary>
        private int pointsIndex;

        public SegmentLineManager(Collection<CPGraphObject> graphObjectCollection)
        {
            GraphObjectCollection = graphObjectCollection;
            collectionIndex = 0;

            // Post-increment leaves collectionIndex at 1, one past the loaded object, which is
            // what GetNextGraphObject expects.
            actualGraphObject = graphObjectCollection[collectionIndex++];
            GetActualPoints();
        }

        private void GetActualPoints()
        {
            ActualPoints = actualGraphObject.GetPoints();
            pointsIndex = 0;
        }

        /// <summary>
        /// Returns false once every object has been loaded, which is how the end of the whole run
        /// is signalled.
        /// </summary>
        private Boolean GetNextGraphObject()
        {
            if (collectionIndex < GraphObjectCollection.Count)
            {
                actualGraphObject = GraphObjectCollection[collectionIndex++];
                GetActualPoints();
                return true;
            }
            else
            {
                return false;
            }
        }

        private CPPoint3D GetFirstPoint()
        {
            collectionIndex = 0;
            actualGraphObject = GraphObjectCollection[collectionIndex++];
            GetActualPoints();

            return ActualPoints[pointsIndex++] ;
        }

        /// <summary>
        /// When the current object's points run out, reading continues from the first point of the
        /// next object. A single segment can therefore join the last point of one object to the
        /// first point of the next.
        /// </summary>
        private CPPoint3D GetNextPoint()
        {
            CPPoint3D return_point;

            if (pointsIndex < ActualPoints.Count)
            {
                return_point = ActualPoints[pointsIndex++];               
                return return_point;
            }
            else
            {
                if (GetNextGraphObject())
                {
                    return_point = ActualPoints[pointsIndex++];
                    return return_point;                    
                }
                else
                {
                    return null;
                }
            }
        }

        public CPLine GetFirstSegment()
        {
            CPPoint3D point = GetFirstPoint();
            CPPoint3D next_point = GetNextPoint();
            if ((point != null) && (next_point != null))
            {
                return new CPLine(point, next_point);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Each call reads two fresh points. After GetFirstSegment has used points 0 and 1, the
        /// calls return (2,3), then (4,5), and so on.
        /// </summary>
        public CPLine GetNextSegment()
        {
            CPPoint3D point = GetNextPoint();
            CPPoint3D next_point = GetNextPoint();
            if ((point != null) && (next_point != null))
            {
                return new CPLine(point, next_point);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Uses the first two points of the last object whatever the cursors were. It resets
        /// pointsIndex but leaves collectionIndex unchanged.
        /// </summary>
        public CPLine GetLastSegment()
        {
            actualGraphObject = GraphObjectCollection[GraphObjectCollection.Count - 1];
            GetActualPoints();

            return new CPLine(ActualPoints[0], ActualPoints[1]);
        }

    }
}
