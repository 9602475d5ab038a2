using System;
using System.Collections.Generic;
using Bentley.Geometry;

namespace Bentley.Geometry.VU
{
/**
@ingroup Vu
The enum type BoolOp enumerates the boolean operations that SimpleBoolOps methods can APPLY.
*/
public enum BoolOp
    {
    /** Indicates that a "Union" (or "OR") boolop should be used. */
    Union,		/*! Select any face that is in either region A or B                      */
    /** Indicates that a "Intersection" (or "AND") boolop should be used. */
    Intersect,	/*! Select only those faces that are part of both region A and region B. */
    /** Indicates a "subtract" BoolOp. */
    Minus	/*! Select any face that is in region A and not in region B              */
    };

// Binary operations.
/** Static collection of methods for Binary Boolean operations are collected in this class. */
public static class SimpleBoolOps
{
/// <summary>
/// Reads one list as possibly several loops; returns false only when there are fewer than three
/// points.
/// </summary>
static bool LoadLoop (Graph graph, List<DPoint3d> loop, Mask mask)
    {
    int count = loop.Count;
    if (count < 3)
        return false;
    Node node = Node.NULL;
    int numOut = 0;

    for (int i = 0; i < count; i++)
        {
        // A point equal to the start of the current loop closes it; a new loop starts after it.
        if (i > numOut
                && loop[i].Equals (loop[numOut])
                )
            {
            // A NULL base makes the next SplitEdge start a fresh loop instead of extending the old
            // one.
            node = Node.NULL;
            numOut = i + 1;
            }
        else
            {
            // The same mask goes on both sides so every edge carries its source operand tag.
            node = graph.SplitEdge (node, loop[i], mask, mask);
            }
        }
    return true;
    }


static private void ClearBothSidesIfNeitherSideMarked
    (
    Graph graph,
    Node node,
    Mask markMask,
    Mask clearedMask
    )
    {
    // An edge keeps clearedMask if either side holds markMask; only edges unmarked on both sides
    // are cleared.
    Node mate = graph.EdgeMate (node);
    if (     !graph.GetMaskAsBool (node, markMask)
        &&   !graph.GetMaskAsBool (mate, markMask))
        {
        graph.ClearMask (node, clearedMask);
        graph.ClearMask (mate, clearedMask);
        }
    }
/** Erase internal edges.  Typically called after each is known to be interior of some class:
Edges of interest are identified with ORable mask bits as faces are identified.
Then other O(1) bits are ORed on to individual side (not edge pair).
After identification of everything, we remove edges that do not have the bit.
@param graph The graph to examine.
@param markMask The mask signficant in determining whether an edge should be removed.
@param clearedMask The mask to clear with this operation.
 */
public static void PurgeInternalizedBoundaries
(
Graph graph,
Mask markMask,
Mask clearedMask
)
    {
    foreach (Node node in graph.AllNodes ())
        ClearBothSidesIfNeitherSideMarked (graph, node, markMask, clearedMask);
    }
/** Remove null faces between adjacent pairs of boundary cycle "holes" and "outer boundaries"
(That is, eliminate null faces in the interior a union).
@param graph The graph to modify.
@param boundaryMask The mask bit designating boundary edge.
@param exteriorMask The mask bit designating null face.
 */
public static void RegularizeNullFaces (Graph graph, Mask boundaryMask, Mask exteriorMask)
    {
    // Borrowed mask bit, cleared first because grabbed bits may hold stale values.
    Mask mask = graph.GrabMask ();
    graph.ClearMask (mask);

    foreach (Node seedNode in graph.Faces ())
        {
        // A two-edge face is a null face between coincident edges; these are the ones tagged.
        if (graph.CountAroundFace (seedNode) == 2)
            graph.SetMaskAroundFace (seedNode, mask);
        }

    NodeMaskTester maskTester = new NodeMaskTester (mask, false);
    {
    foreach (Node seedNode in graph.Faces ())
        {
        Node nodeA, nodeB;
        if (graph.GetMaskAsBool (seedNode, mask))
            {
            // Finds the nearest non-null faces on each side of the fan of null faces at this
            // vertex.
            nodeA = graph.SearchAroundVertex (seedNode, maskTester);
            nodeB = graph.SearchAroundVertexReversed (seedNode, maskTester);
            // Skipped when the search fails, or when both directions land on the same node, as at
            // a vertex with only one real face.
            if (!nodeA.IsNull
                && !nodeB.IsNull
                && nodeA != nodeB)
                {
                bool exteriorA = graph.GetMaskAsBool (nodeA, exteriorMask);
                bool exteriorB = graph.GetMaskAsBool (nodeB, exteriorMask);
                // Null faces join the exterior if either neighbour is exterior, so inner union
                // seams get dropped.
                bool newExterior = exteriorA || exteriorB;
                for (Node fan = graph.VertexSuccessor (nodeB);
                    graph.GetMaskAsBool (fan, mask);
                    fan = graph.VertexSuccessor (fan)
                    )
                    {
                    foreach (Node edge in graph.NodesAroundFace (fan))
                        {
                        // Clearing the null tag ends the fan loop and stops the face from being
                        // handled again.
                        graph.SetMask (edge, mask, false);
                        graph.SetMask (edge, exteriorMask, newExterior);
                        }
                    ClearBothSidesIfNeitherSideMarked (graph, fan,
                        exteriorMask,
                        boundaryMask);
                    }
                ClearBothSidesIfNeitherSideMarked (graph, nodeA,
                    exteriorMask,
                    boundaryMask);
                }
            }
        }
    }
    graph.DropMask (mask);
    }

/**
 *  Process a boolean operation on two polygons.  Ouput is an area-sweep
    graph of the result region. Accepted op-codes are BoolOp.Union, BoolOp.Minus, and BoolOp.Intersect.
@param graph     IN OUT  The graph being constructed.
@param loopA     The first loop.
@param loopB     The second loop.
@param boolop    The operation to apply.
@param fullCleanup IN   If true will remove all boundary edges that do not contributed to
            the final result.
 */
public static void BinaryBoolOp (
    Graph graph,
    List<DPoint3d>loopA,
    List<DPoint3d>loopB,
    BoolOp boolop,
    bool fullCleanup
    )
    {
    // Discards earlier contents, so the graph holds only the result of this call.
    graph.ReInitialize ();

    // If loopA is rejected, loopB is never loaded and the graph is left empty.
    if (LoadLoop (graph, loopA, Mask.INPUT_A_EDGE)
        && LoadLoop (graph, loopB, Mask.INPUT_B_EDGE))
        {
        // Merging must come before Regularize and before the parity marks, which need the split
        // faces.
        graph.Merge ();
        graph.Regularize ();

        Mask maskA = graph.GrabMask ();
        Mask maskB = graph.GrabMask ();

        // After parity marking, maskA flags faces outside A and maskB faces outside B; the tests
        // below depend on this reading.
        graph.MarkParity (maskA, maskA, Mask.INPUT_A_EDGE);
        graph.MarkParity (maskB, maskB, Mask.INPUT_B_EDGE);

        graph.ClearMask (Mask.EXTERIOR_EDGE);

        foreach (Node node in graph.Faces ())
            {
            bool exterior = false;

            // Union: a face is exterior only when it lies outside both inputs.
            if (boolop == BoolOp.Union)
                {
                exterior = graph.GetMaskAsBool (node, maskA)
                    && graph.GetMaskAsBool (node, maskB);
                }
            else if (boolop == BoolOp.Intersect)
                {
                // Intersect: a face is exterior when it lies outside either input.
                exterior = graph.GetMaskAsBool (node, maskA)
                    || graph.GetMaskAsBool (node, maskB);
                }
            else if (boolop == BoolOp.Minus)
                {
                // Minus: a face is exterior when it is outside A or inside B.
                exterior = graph.GetMaskAsBool (node, maskA)
                    || !graph.GetMaskAsBool (node, maskB);
                }
            if (exterior)
                {
                graph.SetMaskAroundFace (node, Mask.EXTERIOR_EDGE);
                }
            }
            
            {
            if (fullCleanup)
                {
                // Order matters: null faces are resolved before boundaries between like faces are
                // purged and edges removed.
                RegularizeNullFaces (graph, Mask.BOUNDARY_EDGE, Mask.EXTERIOR_EDGE);
                PurgeInternalizedBoundaries (graph, Mask.EXTERIOR_EDGE, Mask.BOUNDARY_EDGE);
                graph.RemoveNonBlockingEdges (Mask.BOUNDARY_EDGE);
                graph.RemoveDanglingEdges ();
                }
            // Masks are dropped only when both loops loaded; on failure nothing was grabbed.
            graph.DropMask (maskA);
            graph.DropMask (maskB);
            }
        }
    }

/** Visit nodes around a boundary loop.
    The start node is returned first.  Each following node is found by stepping to the
    face successor and then searching backwards around its vertex for a node with the
    boundary mask.  The enumeration ends when the search fails, returns to the start node,
    or has taken as many steps as there are nodes in the graph.
    @param graph The graph in which to enumerate.
    @param startNode A node on the boundary loop.
    @return The sequence of nodes around the boundary loop.
*/
public static IEnumerable<Node> NodesAroundBoundaryLoop (Graph graph, Node startNode)
    {
    Mask boundaryMask = Mask.BOUNDARY_EDGE;
    // Caps the walk at the node count so a broken boundary cannot loop forever.
    int maxNode = graph.CountTotalNodes ();
    yield return startNode;
    bool go = true;
    Node outputNode;
    Node outerBoundaryNode = startNode;
    for (int i = 0; go && i < maxNode; i++)
        {
        outerBoundaryNode = graph.FaceSuccessor (outerBoundaryNode);
        // The reverse vertex search picks the next boundary edge, so the walk follows the loop
        // across vertices with many edges.
        outputNode = graph.SearchAroundVertexReversed (outerBoundaryNode,
                new NodeMaskTester (boundaryMask, true));
        if (outputNode == Node.NULL || outputNode == startNode)
            go = false;
        else
            {
            outerBoundaryNode = outputNode;
            yield return outputNode;
            }
        }
    }
/** Compute the signed area of a boundary loop. */
public static double  BoundaryLoopArea (Graph graph, Node startNode)
    {
    double area = 0.0;
    DPoint3d xyz0, vectorU0;
    graph.GetXYZ (startNode, out xyz0);
    DPoint3d rootPoint = xyz0;
    int count = 0;
    foreach (Node node in NodesAroundBoundaryLoop (graph, startNode))
        {
        // Sum the signed areas of triangles fanned from the start point.
        graph.GetXYZ (node, out vectorU0);
        // Needs at least two earlier points; each step adds the area of the triangle from the
        // start point to the last edge.
        if (count > 1)
            {
            area += xyz0.CrossProductToPointsXY (ref rootPoint, ref vectorU0);
            }
        rootPoint = vectorU0;
        count++;
        }
    // Cross products give twice the area; positive means the counterclockwise outer loop used by
    // FacesWithHoles.
    return area * 0.5;
    }
/** For each node around a boundary loop, set a mask bit to the given value.
@param startNode A node ON the boundary loop.  Only this boundary loop is affected.
@param mask The mask to set.
@param value The value to set
@remark This is typically used to mark all edges of a boundary so that an algorithm can
test ({@link Graph.SearchAroundVertex} to find the incident nodes.)
 */
public static void SetMaskAroundBoundaryLoop (Graph graph, Node startNode, Mask mask, bool value)
    {
    foreach (Node node in NodesAroundBoundaryLoop (graph, startNode))
        {
        graph.SetMask (node, mask, value);
        }
    }

/** Enumerate pairs of nodes.  The first node of the pair is in the
    outer boundary face.  The second node is a vertex on a
    island face that is enclosed by the outer boundary.
    Each outer boundary is first returned paired with itself.
 */
public static IEnumerable<NodePair> FacesWithHoles (Graph graph)
    {
    // The mask and array are released only if the caller reads the enumeration to the end.
    Mask maskBoundary = graph.GrabMask ();
    NodeArray innerBoundaryArray = graph.GrabArray ();

    graph.ClearMask (maskBoundary);
    foreach (Node seedNode in graph.AllNodes ())
        {
        Node center;
        if (graph.GetMaskAsBool (seedNode, maskBoundary))
            continue;

        // Exterior faces are marked as visited and never reported.
        if (graph.GetMaskAsBool (seedNode, Mask.EXTERIOR_EDGE))
            {
            graph.SetMaskAroundFace (seedNode, maskBoundary);
            continue;
            }

        center = Node.NULL;
        innerBoundaryArray.Clear ();
        foreach (Node node in graph.NodesAroundFace (seedNode))
            {
            if (!graph.GetMaskAsBool (node, maskBoundary))
                {
                // Non-boundary nodes are marked one at a time; boundary nodes mark their whole
                // loop so it is measured only once.
                if (!graph.GetMaskAsBool (node, Mask.BOUNDARY_EDGE))
                    {
                    graph.SetMask (node, maskBoundary);
                    continue;
                    }

                SetMaskAroundBoundaryLoop (graph, node, maskBoundary, true);
                double area = BoundaryLoopArea (graph, node);
                // Positive area marks the outer boundary; zero or negative area is a hole. When
                // several are positive, the last one wins.
                if (area > 0.0)
                    center = node;
                else
                    innerBoundaryArray.Push (node);
                }
            }
        // Faces without an outer loop are dropped together with their holes.
        if (!center.IsNull)
            {
            yield return new NodePair (center, center);
            foreach (Node outer in innerBoundaryArray.Nodes ())
                {
                yield return new NodePair (center, outer);
                }
            }
        }
    graph.DropArray (innerBoundaryArray);
    graph.DropMask (maskBoundary);
    }
}
}
