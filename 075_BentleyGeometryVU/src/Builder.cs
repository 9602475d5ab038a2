using System;
using System.Collections.Generic;
using Bentley.Geometry;

namespace Bentley.Geometry.VU
{
/** This class is a static class with methods to add simple topology loops to a graph. */
public static class Builder
{
/** Build a new loop, starting at origin of the graph.
@param graph The graph to extend.
@param loop Array of points.
@param leftMask Applied to faces left of the points
@param rightMask Applied to faces right of the points.
 */
public static Node CreateLoop (Graph graph, List<DPoint3d> loop, Mask leftMask, Mask rightMask)
    {
    // Fewer than three points builds nothing and returns NULL.
    int count = loop.Count;
    if (count < 3)
        return Node.NULL;
    Node baseNode = Node.NULL;
    Node returnNode = Node.NULL;

    for (int i = 0; i < count; i++)
        {
        // Each split adds a vertex after the last, closing the loop back to the first point.
        baseNode = graph.SplitEdge (baseNode, loop[i], leftMask, rightMask);
        if (i == 0)
            returnNode = baseNode;
        }
    return returnNode;
    }
/** Build a new rectangle, starting at origin of the graph.
@param graph The graph to extend.
@param xyz0 The lower left corner of the rectangle.
@param xyz1 The upper right corner of the rectangle.
@param leftMask Applied to faces left of the points
@param rightMask Applied to faces right of the points.
 */
public static Node CreateRectangle (Graph graph, DPoint3d xyz0, DPoint3d xyz1, Mask leftMask, Mask rightMask)
    {
    Node graphNode = Node.NULL;
    Node returnNode = Node.NULL;
    // Corners in order: (x0,y0), (x1,y0), (x1,y1), (x0,y1).
    for (int i = 0; i < 4; i++)
        {
        DPoint3d xyz = xyz0;
        if (i > 1)
            xyz.y = xyz1.y;
        if (i == 1 || i == 2)
            xyz.x = xyz1.x;
        graphNode = graph.SplitEdge (graphNode, xyz, leftMask, rightMask);
        if (i == 0)
            returnNode = graphNode;
        }
    return returnNode;
    }
/** Add nodes along an edge.  All nodes are new.
*/
public static Node InterpolateEdge (Graph graph, Node baseNode, int numAdd, Mask leftMask, Mask rightMask)
    {
    if (numAdd <= 0)
        return baseNode;
    Node returnNode = baseNode;
    DPoint3d xyz0, xyz1;
    graph.GetXYZ (baseNode, out xyz0);
    graph.GetXYZ (graph.FaceSuccessor (baseNode), out xyz1);
    // numAdd points divide the edge into equal parts; for example numAdd 3 gives fractions 0.25,
    // 0.5 and 0.75.
    double step = 1.0 / (1.0 + numAdd);
    for (int i = 1; i <= numAdd; i++)
        {
        // Both end points are read before any split, so interpolation uses the original edge.
        DPoint3d xyz = DPoint3d.FromInterpolate (ref xyz0, i * step, ref xyz1);
        returnNode = graph.SplitEdge (returnNode, xyz, leftMask, rightMask);
        }
    return returnNode;
    }

/** Build a new mesh rectangle from xyz00 to xyz11
    with given numbers of edges on the bottom, right, top,, and left.
    All edges have the same mask values.
@param graph The graph to extend.
@param xyz00 lower left corner of rectangle.
@param xyz11 upper right corner
@param numAddBottom Number of interior edges to add on the bottom.
@param numAddRight Number of interior edges to add on the right.
@param numAddTop Number of interior edges to add on the top.
@param numAddLeft Number of interior edges to add on the left.
@param leftMask Mask to assign to cells on the left
@param rightMask mask to assign to cells on the right.
 */
public static Node CreateRectangle (
Graph graph,
DPoint3d xyz00,
DPoint3d xyz11,
int numAddBottom, int numAddRight, int numAddTop, int numAddLeft,
Mask leftMask, Mask rightMask)
    {
    DPoint3d xyz10 = DPoint3d.FromXYZ (xyz11.x, xyz00.y, xyz00.z);
    // z comes from xyz11 here but from xyz00 for xyz10, so a tilted rectangle keeps both corner
    // heights.
    DPoint3d xyz01 = DPoint3d.FromXYZ (xyz00.x, xyz11.y, xyz11.z);
    Node nodeCornerA = graph.SplitEdge (Node.NULL, xyz00, leftMask, rightMask);
    Node nodeCornerB = graph.SplitEdge (nodeCornerA, xyz10, leftMask, rightMask);
    Node nodeCornerC = graph.SplitEdge (nodeCornerB, xyz11, leftMask, rightMask);
    Node nodeCornerD = graph.SplitEdge (nodeCornerC, xyz01, leftMask, rightMask);

    // Corner nodes remain on their own edges after splits, so each side can be filled from its
    // starting corner.
    InterpolateEdge (graph, nodeCornerA, numAddBottom, leftMask, rightMask);
    InterpolateEdge (graph, nodeCornerB, numAddRight, leftMask, rightMask);
    InterpolateEdge (graph, nodeCornerC, numAddTop, leftMask, rightMask);
    InterpolateEdge (graph, nodeCornerD, numAddLeft, leftMask, rightMask);
    return nodeCornerA;
    }

/** Create a chain of edges through the points.
    The returned node is on the left at the first point.
    The mate (The returned node's EdgeMate)  is on the right.
@param graph The graph to build into.
@param points The array to build.  
@param leftMask The mask to apply to the left edge.
@param rightMask The mask to apply to the right edge.
 */
public static Node CreateLineString (Graph graph, List<DPoint3d> points, Mask leftMask, Mask rightMask)
    {
    if (points.Count < 2)
        return Node.NULL;
    Node node0, node1, returnNode;
    DPoint3d startPoint = points[0];
    DPoint3d endPoint = points[points.Count - 1];
    // One edge spans from the first to the last point, and the inner points are then spliced in
    // between.
    graph.CreateEdge (startPoint, endPoint, out node0, out node1);
    graph.SetMask (node0, leftMask);
    graph.SetMask (node1, rightMask);
    returnNode = node0;
    for (int i = 1; i < points.Count - 1; i++)
        {
        returnNode = graph.SplitEdge (returnNode, points[i], leftMask, rightMask);
        graph.SetMask (returnNode, leftMask);
        // The new vertex's other side is given the right mask so both sides of the chain carry
        // consistent masks.
        graph.SetMask (graph.VertexSuccessor (returnNode), rightMask);
        }
    return node0;
    }
}
}
