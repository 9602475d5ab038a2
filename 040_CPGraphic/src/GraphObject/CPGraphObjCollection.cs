/*
 * Holds an ordered list of graph objects and supports three kinds of work on it: deep copying
 * another collection, finding items by Guid or by point position, and treating the items as one
 * chained path of lines, polylines, arcs and clothoids. GetPoint3DList joins the items' end points
 * into a single vertex chain, flipping items so each one continues from the previous one, and
 * SequenceIsClosed builds on that chain. SerializeIn and SerializeOut share one layout: a version
 * byte, a 4-byte count, then a type code followed by the object's own data for each item. The
 * Version property is shared by both directions.
 */
#region References

using System;
using System.Collections.ObjectModel;
using System.Linq;
using TortaTix;
using TortaTix.BasicObjects;
using TortaTix.Point;
using CPGraphic.GraphObject.CurveH;

#endregion

namespace CPGraphic.GraphObject
{
    public class CPGraphObjCollection : Collection<CPGraphObject>
    {
    
        #region Ctor

        /// <summary>
        /// Format version that SerializeOut writes first. SerializeIn replaces it with the byte
        /// read from the stream, and only version 1 is read any further.
        /// </summary>
        public byte Version { get; protected set;}

        /// <summary>
        /// Adds the item references of collection, not copies of the objects, so both collections
        /// hold the same instances; Duplicate is the path that builds new objects. A null
        /// collection gives an empty collection with the given version.
        /// </summary>
        public CPGraphObjCollection(CPGraphObjCollection collection = null, byte version = 1)
        {
            Version = version;

            if(collection == null)
                return;

            foreach(var item in collection)
                Add(item);
        }
  
        #endregion

        #region Methods

        /// <summary>
        /// Appends a new object for each item of objColletion, and existing items stay. Most types
        /// are built with their copy constructor. Block and PIH are instead rebuilt from layer,
        /// style, rotation and scale, and their children are copied by a recursive Duplicate. Each
        /// copy gets the source's Reference. Items whose GraphType has no case here, such as
        /// ContourLine, PointCloud or Ramp, are not added.
        /// </summary>
        public void Duplicate(CPGraphObjCollection objColletion)
        {
            if(objColletion == null)
                return;

				foreach (CPGraphObject graphObj in objColletion)
				{
					switch (graphObj.GraphType)
					{
                        case GraphType.Arc:
                            var arc = new CPGraphArc((CPGraphArc) graphObj);
                            arc.Reference = graphObj.Reference;
                            Add(arc);
                            break;
                        case GraphType.Block:
                            var block = (CPGraphBlock) graphObj;
                            // The block passes its rotation in radians and then copies its
                            // children through Duplicate, so nested blocks are copied at every
                            // depth.
                            var newBlock = new CPGraphBlock(block.Layer, block.Style, graphObj.PtOrigin, block.Rotation.Radian, block.Scale, GraphType.Block, false);
                            newBlock.Duplicate(block.ObjCollection);
                            newBlock.Reference = graphObj.Reference;
                            Add(newBlock);
                            break;
                        case GraphType.PIH:
                            var phi = (CPGraphPhi) graphObj;
                            // The new PIH is given the source's Pih, and its children are copied
                            // the same way as for a block.
                            var newphi = new CPGraphPhi(phi.Layer, phi.Style, ((CPGraphPhi)graphObj).Pih, phi.Rotation.Radian, phi.Scale, false);
                            newphi.Duplicate(phi.ObjCollection);
                            newphi.Reference = graphObj.Reference;
                            Add(newphi);
                            break;

                        // Circles are stored as CPGraphArc, so they are cloned through the arc
                        // copy constructor.
                        case GraphType.Circle:
                            var circle = new CPGraphArc((CPGraphArc) graphObj);
                            circle.Reference = graphObj.Reference;
                            Add(circle);
                            break;
                        case GraphType.Clothoid:
                            var clothoid = new CPGraphClothoid((CPGraphClothoid) graphObj);
                            clothoid.Reference = graphObj.Reference;
                            Add(clothoid);
                            break;
                        case GraphType.Crosshatch:
                            var crosshatch = new CPGraphCrosshatch((CPGraphCrosshatch) graphObj);
                            crosshatch.Reference = graphObj.Reference;
                            Add(crosshatch);
                            break;
                        case GraphType.Ellipse:
                            var ellipse = new CPGraphEllipse((CPGraphEllipse) graphObj);
                            ellipse.Reference = graphObj.Reference;
                            Add(ellipse);
                            break;
                        case GraphType.Label:
                            var label = new CPGraphLabel((CPGraphLabel) graphObj);
                            label.Reference = graphObj.Reference;
                            Add(label);
                            break;
                        case GraphType.Parabola:
                            var parabola = new CPGraphParabola((CPGraphParabola) graphObj);
                            parabola.Reference = graphObj.Reference;
                            Add(parabola);
                            break;
                        case GraphType.Pixel:
                            var pixel = new CPGraphPixel((CPGraphPixel) graphObj);
                            pixel.Reference = graphObj.Reference;
                            Add(pixel);
                            break;
                        case GraphType.Point:
                            var pointGraph = new CPGraphPoint((CPGraphPoint) graphObj);
                            pointGraph.Reference = graphObj.Reference;
                            Add(pointGraph);
                            break;
                        // Line and Polyline both live in CPGraphPolyline, which matches how
                        // SerializeIn creates them.
                        case GraphType.Line:
                        case GraphType.Polyline:
                            var polylineGraph = new CPGraphPolyline((CPGraphPolyline) graphObj);
                            polylineGraph.Reference = graphObj.Reference;
                            Add(polylineGraph);
                            break;
                        case GraphType.Rectangle:
                            var rectangle = new CPGraphRectangle((CPGraphRectangle) graphObj);
                            rectangle.Reference = graphObj.Reference;
                            Add(rectangle);
                            break;
                        case GraphType.Sheet:
                            var sheet = new CPGraphSheet((CPGraphSheet) graphObj);
                            sheet.Reference = graphObj.Reference;
                            Add(sheet);
                            break;
                        case GraphType.Spline:
                            var spline = new CPGraphSpline((CPGraphSpline) graphObj);
                            spline.Reference = graphObj.Reference;
                            Add(spline);    
                            break;
                        case GraphType.Stakeout:
                            var stakeout = new CPGraphStakeout((CPGraphStakeout) graphObj);
                            stakeout.Reference = graphObj.Reference;
                            Add(stakeout);
                            break;
                        case GraphType.StakeoutPoint:
                            var stakeoutPoint = new CPGraphStakeoutPoint((CPGraphStakeoutPoint) graphObj);
                            stakeoutPoint.Reference = graphObj.Reference;
                            Add(stakeoutPoint);
                            break;
                        case GraphType.Table:
                            var table = new CPGraphTable((CPGraphTable) graphObj);
                            table.Reference = graphObj.Reference;
                            Add(table);    
                            break;
                        case GraphType.GraphicScale:
                            var newScale = new CPGraphScale((CPGraphScale) graphObj);
                            newScale.Reference = graphObj.Reference;
                            Add(newScale);    
                            break;
                    }
            }
        }

        /// <summary>
        /// Returns the first item with this Guid, or null when none matches.
        /// </summary>
        public CPGraphObject Find(Guid guid)
        {
            var obJ = (from p in this where p.Guid == guid select p).FirstOrDefault();
            return obJ;
        }
        /// <summary>
        /// Returns the first Point-type item whose origin lies within squared distance 0.00001 of
        /// pt3D, that is, closer than about 0.00316 units. Other types are never matched, and the
        /// result is null when nothing is found.
        /// </summary>
        public CPGraphObject Find(CPPoint3D pt3D)
        {
            var obJ = (from p in this where p.GraphType == GraphType.Point && p.PtOrigin.GetSquaredDistance(pt3D) < 0.00001 select p).FirstOrDefault();
            return obJ;
        }

        /// <summary>
        /// Check if sequence is connected 
        /// </summary>
        /// <returns>
        /// true if each element touches the next one at one of its ends.
        /// </returns>
        public bool SequenceIsConnected(double dTolerance = 1e-10)
        {
            // Checks each adjacent pair, items j-1 and j. With zero or one item the loop does not
            // run and the result is true. Every item is cast to CPExtendedGraphObject.
            for (int j = 1; j < Count; j++)
            {
                CPExtendedGraphObject graphJ   = (CPExtendedGraphObject)this[j - 1];
                CPExtendedGraphObject graphJp1 = (CPExtendedGraphObject)this[j];

                Collection<CPPoint3D> forLoop = graphJ.GetPoints();
                CPPoint3D p1J = forLoop[0];
                CPPoint3D p2J = forLoop[forLoop.Count-1];
                forLoop = graphJp1.GetPoints();
                CPPoint3D p1Jp1 = forLoop[0];
                CPPoint3D p2Jp1 = forLoop[forLoop.Count - 1];

                // A pair counts as connected when any of the four end pairings (end-to-start,
                // end-to-end, start-to-end, start-to-start) is within dTolerance, so items may run
                // in either direction. Example with the default 1e-10: a line ending at (5,0,0)
                // and an arc that also ends at (5,0,0) connect through the end-to-end test.
                if (
                    p2J.GetDistance(p1Jp1) > dTolerance
                    && p2J.GetDistance(p2Jp1)  > dTolerance
                    && p1J.GetDistance(p2Jp1)  > dTolerance
                    && p1J.GetDistance(p1Jp1)  > dTolerance
                    )
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Check if sequence is closed 
        /// </summary>
        /// <returns>
        /// true if the first and last points of the sequence coincide.
        /// </returns>
        public bool SequenceIsClosed(double dTolerance = 1e-10)
        {
            // Relies on GetPoint3DList ending with a copy of the last item's end point, so a chain
            // that returns to its start ends on a point equal to its first. The list needs at
            // least one point, since pts[0] is read.
            CPPoint3DCollection pts = GetPoint3DList(dTolerance);
            return pts[0].GetDistance(pts[pts.Count - 1]) <= dTolerance;
        }

      /// <summary>
      /// Walks the items in order and collects their vertices into one chain, flipping an item when
      /// needed so that it continues from the previous one. Arcs also contribute their centre,
      /// tagged with the direction of travel. The first item takes its direction from this[1]; a
      /// single item keeps its own.
      /// </summary>
      public CPPoint3DCollection GetPoint3DList(double dTolerance)
      {
        //Retrieving collections of Vertices
        var retPt3D = new CPPoint3DCollection();
        // Holds a copy of the most recent item's end point. It is appended after the loop so the
        // chain ends there even when the duplicate check dropped that point.
        CPPoint3D ptStart = null;

        for (var i = 0; i < Count; i++)
        {
            var graphObj = (CPExtendedGraphObject) this[i];
            // Uses only the end-defining points from GetGraphObjectCoordinateList, not the item's
            // full GetPoints output; polylines are the exception and give all their vertices.
            var oGraphObjPts = GetGraphObjectCoordinateList(graphObj);

            if (oGraphObjPts == null)
                continue;

            var bIsReverted = false;
            // The first item has no predecessor, so its direction comes from the second item. It
            // is flipped when its end point meets neither end of the next item within squared
            // distance 1e-5 (about 0.00316 units), a fixed threshold rather than dTolerance.
            // Example: a line (0,0)-(10,0) followed by a line starting at (0,0) is reversed, so
            // the chain runs (10,0), (0,0) and onward.
            if (i == 0 && Count > 1)
            {
                var oGraphObjPtsNext = GetGraphObjectCoordinateList((CPExtendedGraphObject) this[i + 1]);
                var ptEndActual = oGraphObjPts[oGraphObjPts.Count - 1];
                var ptEndNext = oGraphObjPtsNext[oGraphObjPtsNext.Count - 1];
                var ptIniNext = oGraphObjPtsNext[0];
                if (ptEndActual.GetSquaredDistance(ptIniNext) > 1e-5 && ptEndActual.GetSquaredDistance(ptEndNext) > 1e-5)
                {
                    oGraphObjPts.Reverse();
                    bIsReverted = true;
                }
            }
            else if (i > 0 && ReverseCoordinates(retPt3D[retPt3D.Count - 1], graphObj, dTolerance))
            {
                oGraphObjPts.Reverse();
                bIsReverted = true;
            }

            // An arc also contributes its centre, tagged with the turning sense as travelled. When
            // the arc's points were flipped the sense is swapped, so a clockwise arc walked
            // backwards is tagged CenterPointCCW.
            if (graphObj.GraphType == GraphType.Arc)
            {
                var arc = ((CPGraphArc)graphObj).Arc;
                var ptC = new CPPoint3D(arc.Center);
                if (bIsReverted)
                {
                    if (arc.Sense == ArcSense.Clockwise)
                        ptC.GeometricType = TortaTix.General.GeometricType.CenterPointCCW;
                    else
                        ptC.GeometricType = TortaTix.General.GeometricType.CenterPointCW;
                }
                else
                {
                    if (arc.Sense == ArcSense.Clockwise)
                        ptC.GeometricType = TortaTix.General.GeometricType.CenterPointCW;
                    else
                        ptC.GeometricType = TortaTix.General.GeometricType.CenterPointCCW;
                }
                 // The centre is added before the arc's new end points, so in the chain it follows
                 // the shared joint and comes before the arc's far end.
                 retPt3D.Add(ptC);
            }

            // A vertex is skipped when any point already collected, centres included, lies within
            // squared distance 1e-5 of it, so the joint shared by two items appears only once.
            // Because the check covers the whole list, a path that returns to its start also drops
            // that start point here.
            foreach (var pt in oGraphObjPts.Where(pt => retPt3D.Find(p => p.GetSquaredDistance(pt) < 1e-5) == null))
            {
                retPt3D.Add(pt);
            }

            // Taken after any flip, so this is the item's end in the direction of the chain.
            ptStart = new CPPoint3D(oGraphObjPts[oGraphObjPts.Count - 1]);
        }

        if (ptStart != null)
            retPt3D.Add(ptStart);

        return retPt3D;
      }    

      /// <summary>
      /// Returns only the points that fix an item's ends: all vertices for a Polyline, start and
      /// end for a Line or Arc, and for a Clothoid the points at lengths L1 and L minus L2.
      /// Parabola, Label, Spline and every other type give an empty collection.
      /// </summary>
      private CPPoint3DCollection GetGraphObjectCoordinateList(CPGraphObject graphObj)
      {
        var oGraphObjPts = new CPPoint3DCollection();
        switch (graphObj.GraphType)
        {
            case GraphType.Polyline:
                var polyline = ((CPGraphPolyline)graphObj).Polyline;
                oGraphObjPts = polyline.Points;
                break;
            case GraphType.Line:
                var line = ((CPGraphPolyline)graphObj).Line;
                oGraphObjPts.Add(line.StartPoint);
                oGraphObjPts.Add(line.EndPoint);
                break;

            case GraphType.Arc:
                var arc = ((CPGraphArc)graphObj).Arc;
                oGraphObjPts.Add(arc.StartPoint);
                oGraphObjPts.Add(arc.EndPoint);
                break;
            case GraphType.Clothoid:
                var clothoid = ((CPGraphClothoid)graphObj).Clothoid;
                oGraphObjPts.Add(clothoid.GetPointAt(clothoid.L1));
                oGraphObjPts.Add(clothoid.GetPointAt((clothoid.L - clothoid.L2)));
                break;
            case GraphType.Parabola:
                break;
            case GraphType.Label:
                break;
            case GraphType.Spline:
                break;
        }
        return oGraphObjPts;
      }
      /// <summary>
      /// Decides whether obj must be flipped to continue from lastPt, using the ends of
      /// obj.GetPoints() rather than the list from GetGraphObjectCoordinateList. When obj's first
      /// point is within dTolerance of lastPt, the order is kept.
      /// </summary>
      private bool ReverseCoordinates(CPPoint3D lastPt, CPExtendedGraphObject obj, double dTolerance)
      {
          var ptColl = obj.GetPoints();
          var ptFirst = ptColl[0];
          var ptLast = ptColl[ptColl.Count-1];

          // distance from last point of previously processed polyline
          var dis1 = lastPt.GetDistance(ptFirst);
          var dis2 = lastPt.GetDistance(ptLast);

          //point is too close, and we could not get the right direction of the polyline
          if (dis1 < dTolerance )
              return false;

          return dis2 < dTolerance || true;
      }

    #endregion

    #region Public Methods

        /// <summary>
        /// Deserialization of the graph objects from a binary stream.
        /// </summary>
        /// <param name="binStream"></param>
        /// <param name="layer"></param>
        public void SerializeIn(System.IO.BinaryReader binStream, Layer.CPLayer layer)
        {
            // The version byte is read first and replaces Version, so a later SerializeOut writes
            // the version that was loaded.
            Version = binStream.ReadByte();
                    
            // Any version other than 1 reads nothing after that byte and adds no items.
            if (Version == 1)
            {
                // SerializeOut wrote the count as a 4-byte int, and it is read back as unsigned;
                // this gives the same value for any non-negative count.
                var size = binStream.ReadUInt32();
                for (uint i = 0; i < size; i++)
                {
                    // Each entry starts with its type code, which selects an empty object of the
                    // matching class; that object then reads its own data.
                    var type = (GraphType) binStream.ReadInt32();
                    CPGraphObject obj = null;
                    switch (type)
                    {
                        // Arc and Circle share CPGraphArc, just as Line and Polyline share
                        // CPGraphPolyline, mirroring Duplicate.
                        case GraphType.Arc:
                        case GraphType.Circle:
                            obj = new CPGraphArc(null, null, null, false);
                            break;
                        case GraphType.Block:
                            obj = new CPGraphBlock(null, null, null, 0, 1, GraphType.Block, true);
                            break;
                        case GraphType.PIH:
                            // The PI itself is not in the stream, so a PIH is read as a block
                            // around a plain point PI, which takes the origin that was written.
                            obj = new CPGraphPhi(null, null, new TortaTix.Roads.HorizontalAlignment.CPPhiPoint(new CPPoint3D(), null), 0, 1, true);
                            break;
                        case GraphType.Clothoid:
                            obj = new CPGraphClothoid(null, null, null, true);
                            break;
                        case GraphType.ContourLine:
                            obj = new CPGraphContourLine(null, null, null, true);
                            break;
                        case GraphType.Crosshatch:
                            obj = new CPGraphCrosshatch(null, null, null, true);
                            break;
                        case GraphType.Ellipse:
                            obj = new CPGraphEllipse(null, null, null, true);
                            break;
                        case GraphType.Label:
                            obj = new CPGraphLabel(null, null, null, "", true);
                            break;
                        case GraphType.Parabola:
                            obj = new CPGraphParabola(null, null, null, 0, 0, null);
                            break;
                        case GraphType.Pixel:
                            obj = new CPGraphPixel(null, null, null, true);
                            break;
                        case GraphType.Point:
                            obj = new CPGraphPoint(null, null, null,
                                 null, null, true);
                            break;
                        case GraphType.PointCloud:
                            obj = new CPGraphPointsCloud(null, null, true);
                            break;
                        case GraphType.Line:
                        case GraphType.Polyline:
                            obj = new CPGraphPolyline(null, null, (CPPolyline) null);
                            break;
                        case GraphType.Rectangle:
                            obj = new CPGraphRectangle(null, null,
                                 null, null, true);
                            break;
                        case GraphType.Sheet:
                            obj = new CPGraphSheet(null, null, null, true);
                            break;
                        case GraphType.Spline:
                            obj = new CPGraphSpline(null, null, null, TortaTix.SplineType.Cubic, true);
                            break;
                        case GraphType.Stakeout:
                            obj = new CPGraphStakeout(null, null, null, true);
                            break;
                        case GraphType.StakeoutPoint:
                            obj = new CPGraphStakeoutPoint(null, null, null, null, true);
                            break;
                        case GraphType.Table:
                            obj = new CPGraphTable();
                            break;
                        case GraphType.GraphicScale:
                            obj = new CPGraphScale(null, null, null,
                                false);
                            break;
						case GraphType.Ramp:
							obj = new CPGraphRamp(null, null, null, null, null, null, false);
							break;
					}
                    // A type code with no case here adds nothing to the collection.
                    if (obj == null) continue;
                    // The layer is not stored in the stream, so the caller's layer is set before
                    // the object reads its own data.
                    obj.Layer = layer;
                    obj.SerializeIn(binStream);
                    Add(obj);
                }
            }
        }

        /// <summary>
        /// Serialization of the graph objects to a binary stream.
        /// </summary>
        /// <param name="binStream">Binary serialization.</param>
        public void SerializeOut(System.IO.BinaryWriter binStream)
        {
            // The layout mirrors SerializeIn: the version byte, the item count as Int32, then for
            // each item its type code as Int32 followed by the object's own data. Layers are not
            // written.
            binStream.Write(Version);

            //Guarda el total de grafs
            binStream.Write(Count);
            foreach (var obj in this)
            {
                //Guarda el tipo de grafico
                binStream.Write((int)obj.GraphType);
                //Guarda gráfco
                obj.SerializeOut(binStream);
            }
        }
    #endregion
    }
}
