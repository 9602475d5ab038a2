using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Bentley.Geometry.VU
{
    /// <summary>A wrapper class for a graph structure of the kind used for algorithms 
    /// to compute planar arrangements and union/parity regions.</summary>
    public class Graph
    {
        internal NativeGraph mGraph;

        /// <summary>
        /// Receives a native int result as a single int field; AsBool treats any nonzero value as
        /// true.
        /// </summary>
        internal struct BoolInt
        {
            int myVal;
            public Boolean AsBool { get { return myVal != 0; } }
        }

        #region DLL declarations
    [DllImport ("bsivu.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void vu_vertexTwist(NativeGraph graph, Node node0, Node node1);

    [DllImport("bsivu.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern NativeGraph vu_freeVuSet(NativeGraph graph);

    [DllImport("bsivu.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern BoolInt vu_emptyGraph(NativeGraph graph);

    [DllImport("bsivu.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern NativeGraph vu_newVuSet(int extraBytesPerVuNode);  

    [DllImport("bsivu.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void vu_reinitializeVuSet(NativeGraph graph);

    [DllImport("bsivu.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int vu_countNodeAllocations(NativeGraph graph);

    [DllImport("bsivu.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void vu_freeMarkedEdges(NativeGraph graph, Mask seedMask);

    [DllImport("bsivu.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void vu_freeNonMarkedEdges(NativeGraph graph, Mask seedMask);

    [DllImport("bsivu.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void vu_makePair(NativeGraph graph, out Node outnode1P, out Node outnode2P);

    [DllImport("bsivu.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void vu_splitEdge(NativeGraph graph, Node P, out Node outnode1P, out Node outnode2P);

    [DllImport("bsivu.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern Mask vu_grabMask (NativeGraph graph);

    [DllImport("bsivu.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void vu_returnMask (NativeGraph graph, Mask m);

    [DllImport("bsivu.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern NodeArray vu_grabArray (NativeGraph graph);

    [DllImport("bsivu.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern NodeArray vu_grabLargestArray(NativeGraph graph);

    [DllImport("bsivu.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void vu_returnArray (NativeGraph graph, NodeArray array);

    [DllImport("bsivu.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void vu_clearMaskInSet(NativeGraph graph, Mask m);

    [DllImport("bsivu.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void vu_setMaskInSet(NativeGraph graph, Mask m);

    [DllImport("bsivu.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void vu_setMaskAroundVertex(Node vertex, Mask m);

    [DllImport("bsivu.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void vu_setMaskAroundFace(Node start, Mask m);

    [DllImport("bsivu.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int vu_getIndex(Node node);

    [DllImport("bsivu.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void vu_arrayClear (NodeArray header);

    [DllImport("bsivu.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void vu_arrayOpen (NodeArray header);

    [DllImport("bsivu.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern BoolInt vu_arrayRead(NodeArray header, out Node P);

    [DllImport("bsivu.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void vu_arrayAdd(NodeArray header, Node node);

    [DllImport("bsivu.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern Node vu_arrayRemoveLast(NodeArray header);

    [DllImport("bsivu.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void vu_setXYZ (Node node, double xCoord, double yCoord, double zCoord);

    [DllImport("bsivu.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void vu_setXYZAroundVertex (Node node, double xCoord, double yCoord, double zCoord);

    [DllImport("bsivu.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void vu_getXYZ (out double xCoord, out double yCoord, out double zCoord, Node node);

    [DllImport("bsivu.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern double vu_area(Node start);

    [DllImport("bsivu.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern double vu_markFaceAndComputeArea (Node start, Mask mask);

    [DllImport("bsivu.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern Node vu_fsucc(Node node);

    [DllImport("bsivu.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern Node vu_vsucc(Node node);

    [DllImport("bsivu.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern Node vu_fpred(Node node);

    [DllImport("bsivu.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern Node vu_vpred(Node node);

    [DllImport("bsivu.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern Node vu_edgeMate(Node node);

    [DllImport("bsivu.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern Mask vu_getMask(Node node, Mask maskBits);

    [DllImport("bsivu.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern Mask vu_setMask(Node node, Mask maskBits);

    [DllImport("bsivu.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void vu_setMaskAroundEdge(Node node, Mask maskBits);

    [DllImport("bsivu.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern Mask vu_clrMask(Node node, Mask maskBits);

    [DllImport("bsivu.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern Mask vu_writeMask(Node node, Mask maskBits, int value);

    [DllImport("bsivu.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int vu_countEdgesAroundVertex(Node start);

    [DllImport("bsivu.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int vu_countEdgesAroundFace(Node start);

    [DllImport("bsivu.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int vu_countMaskAroundVertex(Node start, Mask mask);

    [DllImport("bsivu.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int vu_countMaskAroundFace(Node start, Mask mask);

    [DllImport("bsivu.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int vu_countMateMaskAroundVertex(Node start, Mask mask);

    [DllImport("bsivu.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int vu_countMateMaskAroundFace(Node start, Mask mask);

    [DllImport("bsivu.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void vu_collectAllNodes(NodeArray array, NativeGraph graph);

    [DllImport("bsivu.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void vu_collectMaskedNodes(NodeArray array, NativeGraph graph, Mask mask);

    [DllImport("bsivu.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void vu_collectUnMaskedNodes(NodeArray array, NativeGraph graph, Mask mask);

    [DllImport("bsivu.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void vu_collectExteriorFaceLoops(NodeArray faceArray, NativeGraph graph);

    [DllImport("bsivu.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void vu_collectInteriorFaceLoops(NodeArray faceArray, NativeGraph graph);

    [DllImport("bsivu.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void vu_collectMaskedFaceLoops(NodeArray faceArrayUnMasked, NodeArray faceArrayMixed, NodeArray faceArrayMasked, NativeGraph graph, Mask mask);

    [DllImport("bsivu.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void vu_collectVertexLoops(NodeArray vertexArray, NativeGraph graph);

    [DllImport("bsivu.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern BoolInt vu_markParity(NativeGraph graph, Mask trueExteriorMask, Mask parityMask, Mask boundaryMask);

    [DllImport("bsivu.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void vu_regularizeGraph (NativeGraph graph);

    [DllImport("bsivu.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void vu_mergeOrUnionLoops (NativeGraph graph, VuMergeType mergeType);

    [DllImport("bsivu.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int vu_stackPush(NativeGraph graph);

    [DllImport("bsivu.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int vu_stackPushCopy(NativeGraph graph);

    [DllImport("bsivu.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int vu_stackPop(NativeGraph graph);

    [DllImport("bsivu.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int vu_stackPopNEntries(NativeGraph graph, int numberOfEntries);

    [DllImport("bsivu.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int vu_stackPopAll(NativeGraph graph);

    [DllImport("bsivu.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void vu_stackExchange(NativeGraph graph);

    [DllImport("bsivu.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int vu_stackSize(NativeGraph graph);

    [DllImport("bsivu.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void vu_expandFacesToBarrier(NativeGraph graph, Mask barrierMask);
    #endregion

    /// <summary>
    /// Zero extra bytes are requested per node, so nodes carry only the native library's own
    /// fields.
    /// </summary>
    internal Graph()
        {
        mGraph = vu_newVuSet (0);
        }

    /// <summary>
    /// Create a new, empty graph.  
    /// </summary>
    public static Graph CreateGraph ()
        {
        return new Graph ();
        }

    /// <summary>Free any owned memory in this graph.</summary>
    public static void Free (Graph graph)
        {
        // The null check lets Free run more than once, by an explicit call and later by the
        // finalizer, without freeing the native set a second time.
        if (!graph.mGraph.IsNull ()) 
            {
            Graph.vu_freeVuSet (graph.mGraph);
            // The handle is nulled right after freeing so that later calls see an empty handle
            // rather than freed memory.
            graph.mGraph.MakeNull ();
            }
        }

    /// <summary>Destroy this graph instance.</summary>
    ~Graph ()
        {
        // The finalizer releases the native set if Free was not called first; the null check in
        // Free prevents a double release.
        Graph.Free (this);
        }

    /// <summary>Free all edges in this graph which have the indicated bits in the corresponding edge mate mask masks.</summary>
    public void FreeMarkedEdges (Mask mask)
        {
        vu_freeMarkedEdges (mGraph, mask);
        }

    /// <summary>Free all edges in this graph which have the indicated bits all-0 in the corresponding edge mate mask masks.</summary>
    public void FreeNonMarkedEdges (Mask mask)
        {
        vu_freeNonMarkedEdges (mGraph, mask);
        }

    /// <summary>Free all nodes and mask bits in this graph.  Leave the graph structure reinitialized to empty.</summary>
    public void ReInitialize ()
        {
        vu_reinitializeVuSet(mGraph);
        }

    /// <summary>Collect all nodes in this graph into a C# container.</summary>
    public IEnumerable<Node> AllNodes()
        {
        // This is an iterator, so the array is grabbed and filled on the first MoveNext, not when
        // AllNodes is called. The graph should not be edited while it is being enumerated.
        NodeArray nodeArray = Graph.vu_grabArray (mGraph);
        Graph.vu_collectAllNodes (nodeArray, mGraph);
        Graph.vu_arrayOpen (nodeArray);
        Node nd;
        while (Graph.vu_arrayRead (nodeArray, out nd).AsBool)
            yield return nd;
        // The array goes back to the graph only after the last node has been read.
        Graph.vu_returnArray (mGraph, nodeArray);
        }


    /// <summary>Collect one node from each vertex loop in this graph.</summary>
    public IEnumerable<Node> Vertices()
        {
        NodeArray nodeArray = Graph.vu_grabArray (mGraph);
        // The collection puts one node from each vertex loop into the array, so each vertex is
        // reported once.
        Graph.vu_collectVertexLoops (nodeArray, mGraph);
        Graph.vu_arrayOpen (nodeArray);
        Node nd;
        while (Graph.vu_arrayRead (nodeArray, out nd).AsBool)
            yield return nd;
        Graph.vu_returnArray (mGraph, nodeArray);
        }

    /// <summary>Collect one node from each face loop in this graph.</summary>
    public IEnumerable<Node> Faces()
        {
        NodeArray nodeArray = Graph.vu_grabArray (mGraph);
        // With Mask.NONE every face counts as unmasked. Because the same array is passed for all
        // three categories, each face is collected into it whichever category it falls in.
        Graph.vu_collectMaskedFaceLoops (nodeArray, nodeArray, nodeArray, mGraph, Mask.NONE);
        Graph.vu_arrayOpen (nodeArray);
        Node nd;
        while (Graph.vu_arrayRead (nodeArray, out nd).AsBool)
            yield return nd;
        Graph.vu_returnArray (mGraph, nodeArray);
        }

    /// <summary>Collect faces of this graph whose state indicates various combinations of mask bits around the face.</summary>
    /// <param name="mask">mask to be evaluated</param>
    /// <param name="bIncludeUnMasked">If true, faces with no node masked are included.</param>
    /// <param name="bIncludeMixed">If true, faces with both masked and unmasked nodes are included.</param>
    /// <param name="bIncludeMasked">If true, faces with all nodes masked are included.</param>
    public IEnumerable<Node> MaskedFaces (Mask mask, bool bIncludeUnMasked, bool bIncludeMixed, bool bIncludeMasked)
        {
        NodeArray nodeArray = Graph.vu_grabArray (mGraph);
        // A NULL array tells the native collector to leave out that category. When several flags
        // are set, the chosen categories share one array, and faces are yielded in the order the
        // collector adds them.
        Graph.vu_collectMaskedFaceLoops (
          bIncludeUnMasked ? nodeArray:  NodeArray.NULL,
          bIncludeMixed    ? nodeArray:  NodeArray.NULL,
          bIncludeMasked   ? nodeArray:  NodeArray.NULL,
          mGraph, mask);
        Graph.vu_arrayOpen (nodeArray);
        Node nd;
        while (Graph.vu_arrayRead (nodeArray, out nd).AsBool)
            yield return nd;
        Graph.vu_returnArray (mGraph, nodeArray);
        }

    /// <summary>Collect all graph nodes which have a specific mask bit.</summary>
    public IEnumerable<Node> MaskedNodes (Mask mask)
        {
        NodeArray nodeArray = Graph.vu_grabArray (mGraph);
        Graph.vu_collectMaskedNodes (nodeArray, mGraph, mask);
        Graph.vu_arrayOpen (nodeArray);
        Node nd;
        while (Graph.vu_arrayRead (nodeArray, out nd).AsBool)
            yield return nd;
        Graph.vu_returnArray (mGraph, nodeArray);
        }

    /// <summary>
    /// Returns the set of graph nodes which do NOT have a specific maks <paramref name="mask"/> set.
    /// </summary>
    /// <param name="mask">test mask (&quot;the mask&quot;)</param>
    public IEnumerable<Node> UnMaskedNodes (Mask mask)
        {
        NodeArray nodeArray = Graph.vu_grabArray (mGraph);
        Graph.vu_collectUnMaskedNodes (nodeArray, mGraph, mask);
        Graph.vu_arrayOpen (nodeArray);
        Node nd;
        while (Graph.vu_arrayRead (nodeArray, out nd).AsBool)
            yield return nd;
        Graph.vu_returnArray (mGraph, nodeArray);
        }

    /// <summary>Mirror the function vu_vsucc to enumerate all nodes around a vertex loop.</summary>
    public IEnumerable<Node> NodesAroundVertex(Node startNode)
        {
        // The do-while yields the start node first. It stops when the walk comes back to the
        // start, judged by comparing raw node pointers. A null start yields nothing.
        Node nd = startNode;
        if (!startNode.IsNull)
            do
                {
                yield return nd;
                nd = Graph.vu_vsucc (nd);
                }
            while (nd.pNode != startNode.pNode);
        }

    /// <summary>Mirror the function vu_vpred to enumerate all nodes around a vertex loop.</summary>
    public IEnumerable<Node> NodesAroundVertexReversed (Node startNode)
        {
        // Same as NodesAroundVertex, but the walk goes by vertex predecessor. The start node comes
        // first, and the walk ends on returning to it.
        Node nd = startNode;
        if (!startNode.IsNull)
            do
                {
                yield return nd;
                nd = Graph.vu_vpred (nd);
                }
            while (nd.pNode != startNode.pNode);
        }

    /// <summary>Mirror the function vu_fpred to enumerate all nodes around a face loop.</summary>
    public IEnumerable<Node> NodesAroundFaceReversed (Node startNode)
        {
        // The walk goes by face predecessor. The start node is yielded first, and a null start
        // yields nothing.
        Node nd = startNode;
        if (!startNode.IsNull)
            do
                {
                yield return nd;
                nd = Graph.vu_fpred (nd);
                }
            while (nd.pNode != startNode.pNode);
        }

    /// <summary>Mirror the function vu_fsucc to enumerate all nodes around a face loop.</summary>
    public IEnumerable<Node> NodesAroundFace (Node startNode)
        {
        // The walk goes by face successor. It ends when the pointer matches the start node again.
        Node nd = startNode;
        if (!startNode.IsNull)
            do
                {
                yield return nd;
                nd = Graph.vu_fsucc(nd);
                }
            while (nd.pNode != startNode.pNode);
        }

    /// <summary>Mirror the function vu_fsucc to enumerate the data of all nodes around a face loop.</summary>
    public IEnumerable<NodeData> NodeDataAroundFace(Node startNode)
        {
        Node nd = startNode;
        if (!startNode.IsNull)
            do
                {
                // A new NodeData is built for each node, capturing this graph and that node.
                yield return new NodeData (this, nd);
                nd = Graph.vu_fsucc(nd);
                }
            while (nd.pNode != startNode.pNode);
        }

    /// <summary>
    /// Search around the face containing a node, calling the test function on each successive node.  Return the first node which
    /// pass the test.
    /// Termination at the startNode (after evaluating it) is guaranteed.  
    /// </summary>
    /// <param name="condition">test object invoked for each node around the face.</param>
    public Node SearchAroundFace(Node startNode, INodeSearchCondition condition)
        {
        // The start node is tested first. A null start, or a face where no node passes, returns
        // Node.NULL.
        if (!startNode.IsNull)
            {
            Node nd = startNode;
            do
                {
                if (condition.TestNode (this, nd))
                    return nd;
                nd = Graph.vu_fsucc(nd);
                }
            while (nd.pNode != startNode.pNode);
            }
        return Node.NULL;
        } 

    /// <summary>
    /// Search backwards around the face containing a node, calling the test function on each preceding node.  Return the first node which
    /// pass the test.
    /// Termination at the startNode (after evaluating it) is guaranteed.  
    /// </summary>
    /// <param name="condition">test object invoked for each node around the face.</param>
    public Node SearchAroundFaceReversed (Node startNode, INodeSearchCondition condition)
        {
        // Same contract as SearchAroundFace, but the walk goes by face predecessor.
        if (!startNode.IsNull)
            {
            Node nd = startNode;
            do
                {
                if (condition.TestNode (this, nd))
                    return nd;
                nd = Graph.vu_fpred(nd);
                }
            while (nd.pNode != startNode.pNode);
            }
        return Node.NULL;
        }  

    /// <summary>
    /// Search around the vertex containing a node, calling the test function on each successive node.  Return the first node which
    /// pass the test.
    /// Termination at the startNode (after evaluating it) is guaranteed.  
    /// </summary>
    /// <param name="condition">test object invoked for each node around the vertex loop.</param>
    public Node SearchAroundVertex (Node startNode, INodeSearchCondition condition)
        {
        // The start node is tested first. It returns Node.NULL if the start is null or no node
        // around the vertex passes.
        if (!startNode.IsNull)
            {
            Node nd = startNode;
            do
                {
                if (condition.TestNode (this, nd))
                    return nd;
                nd = Graph.vu_vsucc(nd);
                }
            while (nd.pNode != startNode.pNode);
            }
        return Node.NULL;
        }  
    /// <summary>
    /// Search backwards around the vertex containing a node, calling the test function on each preceding node.  Return the first node which
    /// pass the test.
    /// Termination at the startNode (after evaluating it) is guaranteed.  
    /// </summary>
    /// <param name="condition">test object invoked for each node around the vertex loop.</param>
    public Node SearchAroundVertexReversed (Node startNode, INodeSearchCondition condition)
        {
        // Same contract as SearchAroundVertex, but the walk goes by vertex predecessor.
        if (!startNode.IsNull)
            {
            Node nd = startNode;
            do
                {
                if (condition.TestNode (this, nd))
                    return nd;
                nd = Graph.vu_vpred(nd);
                }
            while (nd.pNode != startNode.pNode);
            }
        return Node.NULL;
        }  


    /// <summary>Regularize and merge all face loops and vertex loops in the graph.  
    /// <para>At the conclusion of this method, all vertex loops are regularized, that is
    /// all vertex loops consisting only of (f0 v0 fpred) around a degenerate face.</para>
    /// <para>All face loops have been merged with
    /// any combinations of face loops that share an edge.  Since no edges are shared in distinct vertex
    /// loops, degenerate face loops around the complements of distinct regions will remain.</para>
    /// </summary>
    public void Merge ()
        {
        // VuMergeType.Full selects the full merge mode of the native merge routine.
        Graph.vu_mergeOrUnionLoops (mGraph, VuMergeType.Full);
        }

    /// <summary>Remove the edges of all vertex loops which are not on the boundary of a region (i.e. remove the 
    /// dangling edges).</summary>
    public void Regularize ()
        {
        Graph.vu_regularizeGraph (mGraph);
        }

    /// <summary>Marks nodes in the graph according to parity rules.</summary>
    /// <param name="exteriorMask">The mask which designates the exterior region.</param>
    /// <param name="parityMask">The mask which designates interior vs. exterior on faces.</param>
    /// <param name="boundaryMask">Mask which is copied around vertex loop on all the boundary of a parity region.</param>
    /// <returns>A boolean value indicating parity of the exterior face (i.e. outside all regions).</returns>
    public bool MarkParity (Mask exteriorMask, Mask parityMask, Mask boundaryMask)
        {
        // The native int result is turned into a bool, with nonzero meaning true.
        return Graph.vu_markParity (mGraph, exteriorMask, parityMask, boundaryMask).AsBool;
        }

    /// <summary>
    /// Expand all edges (if necessary) to include edges on barriers defined in the barrier mask. 
    /// Thus the faces will all have edges on the barriers and any attached line segments will dangle
    /// from the outsides.
    /// </summary>
    /// <param name="barrierMask">The mask used to mark all edges that should be retained after this operation.</param>
    public void RemoveNonBlockingEdges(Mask barrierMask)
        {
        // Edges carrying barrierMask are the ones kept. The other edges may be removed so that
        // faces grow out to the barriers.
        Graph.vu_expandFacesToBarrier (mGraph, barrierMask);
        }

    /// <summary>Remove all dangling edges that are hanging off the endpoints.</summary>
    public void RemoveDanglingEdges ()
        {
        // A node whose vertex successor is itself sits alone at its vertex, meaning it is the free
        // end of a dangling edge. Such ends go on a work stack, and the edges are freed together
        // at the end.
        NodeArray nodeArray = GrabArray ();
        Mask trimmedFacesMask = GrabMask();

        // A grabbed mask can still hold bits from earlier use. Clearing it first means the final
        // FreeMarkedEdges removes only the edges marked in this pass.
        ClearMask(trimmedFacesMask);

        // Let the stack delete dangling edges ...
        foreach (Node nd in AllNodes())
            {
            // Only vertices with exactly one node are seeded. A vertex with two or more nodes is
            // not the end of a dangling edge.
            if (VertexSuccessor (nd) == nd)
                nodeArray.Push (nd);
            }

        // The stack drains until Pop returns a null node. Each detachment can expose another lone
        // node, which is pushed so that chains of dangling edges are removed one edge at a time.
        while (true)
            {
            Node node0 = nodeArray.Pop ();
            if (node0.IsNull)
                break;
            // node1 is the node following the lone end around its face, that is, the node at the
            // other end of the dangling edge. node2 is the next node around node1's vertex.
            Node node1 = FaceSuccessor (node0);
            Node node2 = VertexSuccessor (node1);
            // If node1 is already alone at its vertex, there is nothing to detach it from, and the
            // edge is left as it is.
            if (node2 != node1)
                {
                // The twist splits node1 out of its vertex loop. The small face through node0 is
                // then marked, so the whole edge is freed by FreeMarkedEdges.
                VertexTwist (node1, node2);
                SetMaskAroundFace (node0, trimmedFacesMask);
                // A node left alone at its vertex by the twist is pushed so its edge is examined
                // in turn.
                if (VertexSuccessor (node1) == node1)
                    nodeArray.Push (node1);
                }
            }

        // Edges are freed only after the walk ends, so the traversal never meets a freed node. The
        // mask is dropped after the free because FreeMarkedEdges still reads it.
        FreeMarkedEdges(trimmedFacesMask);
        DropArray (nodeArray);
        DropMask (trimmedFacesMask);
        }

    /// <summary>Return the face successor of the given node (an officially exposed instance of the vu_fsucc macro)</summary>
    public Node FaceSuccessor (Node node)
        {
        return Graph.vu_fsucc (node);
        }

     /// <summary>Return the vertex successor of the given node (an officially exposed instance of the vu_vsucc macro)</summary>
    public Node VertexSuccessor (Node node)
        {
        return Graph.vu_vsucc (node);
        }


    /// <summary>Return the face predecessor of the given node (an officially exposed instance of the vu_fpred macro)</summary>
    public Node FacePredecessor (Node node)
        {
        return Graph.vu_fpred (node);
        }

    /// <summary>Return the vertex predecessor of the given node (an officially exposed instance of the vu_vpred macro)</summary>
    public Node VertexPredecessor (Node node)
        {
        return Graph.vu_vpred (node);
        }


    /// <summary>Return the node across an edge (an officially exposed instance of the vu_edgemate macro)</summary>
    public Node EdgeMate (Node node)
        {
        return Graph.vu_edgeMate (node);
        }

    /// <summary> Count the nodes in this graph. </summary>
    public int CountTotalNodes()
        {
        // The count is of native node allocations in this set.
        return Graph.vu_countNodeAllocations (mGraph);
        }

    /// <summary>Count the nodes vsucc-connected to the node.</summary>
    public int CountAroundVertex (Node node)
        {
        return Graph.vu_countEdgesAroundVertex (node);
        }

    /// <summary>Count the nodes fsucc-connected to the node.</summary>
    public int CountAroundFace (Node node)
        {
        return Graph.vu_countEdgesAroundFace (node);
        }

    /// <summary>Count the nodes vsucc-connected to the node that have mask.</summary>
    public int CountAroundVertex (Node node, Mask mask)
        {
        return Graph.vu_countMaskAroundVertex (node, mask);
        }

     /// <summary>Count the nodes fsucc-connected to the node that have mask.</summary>
    public int CountAroundFace (Node node, Mask mask)
        {
        return Graph.vu_countMaskAroundFace (node, mask);
        }


     /// <summary>Count the nodes at the end of edges that are vsucc-connected to the node that have mask.</summary>
    public int CountMateMaskAroundVertex (Node node, Mask mask)
        {
        return Graph.vu_countMateMaskAroundVertex (node, mask);
        }

     /// <summary>Count the nodes at the end of edges that are fsucc-connected to the node that have mask.</summary>
    public int CountMateMaskAroundFace (Node node, Mask mask)
        {
        return Graph.vu_countMateMaskAroundFace (node, mask);
        }

    /// <summary>Grab a free mask from this graph.</summary>
    public Mask GrabMask ()
        {
        // A grabbed mask should be returned with DropMask when no longer needed, so it can be
        // grabbed again.
        return Graph.vu_grabMask (mGraph);
        }

    /// <summary>Return a mask obtained via GrabMask for use by others.</summary>
    public void DropMask (Mask mask)
        {
        Graph.vu_returnMask (mGraph, mask);
        }

    /// <summary>Return the state of a Mask for a specific node.</summary>
    public Mask GetMask (Node node, Mask mask)
        {
        return Graph.vu_getMask (node, mask);
        }

    /// <summary>Return the state of a Mask for a specific node.</summary>
    public Boolean GetMaskAsBool(Node node, Mask mask)
        {
        // Any nonzero result of the masked read counts as true, so with a multi-bit mask, one set
        // bit is enough.
        return Graph.vu_getMask (node, mask).AsBool;
        }

    /// <summary>Set the Mask for all nodes in the graph.</summary>
    public void SetMask (Mask mask)
        {
        Graph.vu_setMaskInSet (mGraph, mask);
        }


   /// <summary>Set a specific mask for one node.</summary>
    public void SetMask (Node node, Mask mask)
        {
        // This only sets bits. Bits already set on the node stay set.
        Graph.vu_setMask (node, mask);
        }

   /// <summary>Set the state of a specific mask for one node.</summary>
    public void SetMask (Node node, Mask mask, bool state)
        {
        // The bool becomes 1 or 0 for the native write, which either sets or clears the given bits
        // on this node alone.
        Graph.vu_writeMask (node, mask, state ? 1 : 0);
        }

   /// <summary>Set a specific mask for all nodes around the face containing the node.</summary>
    public void SetMaskAroundFace (Node node, Mask mask)
        {
        // Only the nodes of this face change. Masks elsewhere in the graph are untouched.
        Graph.vu_setMaskAroundFace (node, mask);
        }


    /// <summary>Set a specific mask for all nodes around the vertex loop containing the node.</summary>
    public void SetMaskAroundVertex (Node node, Mask mask)
        {
        Graph.vu_setMaskAroundVertex (node, mask);
        }

    /// <summary>Set a specific mask for both nodes on the edge containing the node.</summary>
    public void SetMaskAroundEdge (Node node, Mask mask)
        {
        Graph.vu_setMaskAroundEdge (node, mask);
        }

    /// <summary>Clear all bits of a given mask in all nodes in the graph.</summary>
    public void ClearMask (Mask mask)
        {
        // This clears the bits on every node in the graph, not just one face or vertex.
        Graph.vu_clearMaskInSet (mGraph, mask);
        }

    /// <summary>Clear specific mask in one node.</summary>
    public void ClearMask (Node node, Mask mask)
        {
        Graph.vu_clrMask (node, mask);
        }

    /// <summary>Return a NodeArray to the caller.  The intent is that the array is passed to algorithms which will modify it.</summary>
    public NodeArray GrabArray ()
        {
        // Each grabbed array should go back through DropArray when the caller is done with it.
        return Graph.vu_grabArray (mGraph);
        }

    /// <summary>Return a NodeArray which is expected to contain many nodes.</summary>
    public NodeArray GrabLargestArray()
        {
        return Graph.vu_grabLargestArray (mGraph);
        }

    /// <summary>Drop (free to some internal memory area) the NodeArray when finished.</summary>
    public void DropArray (NodeArray nodeArray)
        {
        Graph.vu_returnArray (mGraph, nodeArray);
        }


    

    /// <summary>Return the unique node index for the given node.</summary>
    public int NodeId (Node node)
        {
        // The index comes from the native node and is read fresh on each call.
        return Graph.vu_getIndex (node);
        }


    /// <summary>Set the x,y,z coordinates for one node.</summary>
    public void SetXYZ (Node node, double x, double y, double z)
        {
        Graph.vu_setXYZ (node, x, y, z);
        }

    /// <summary>Set the x,y,z coordinates for all nodes around the node's vertex loop.</summary>
   public void SetXYZAroundVertex (Node node, double x, double y, double z)
        {
        Graph.vu_setXYZAroundVertex (node, x, y, z);
        }

    /// <summary>Return the signed area of the face containing the node.</summary>
    public double FaceArea (Node node)
        {
        return Graph.vu_area (node);
        }

    /// <summary>Compute the sum of face areas, conditionally adding each one depending on whether the mask is on or off around the face.</summary>
    public double SumFaceAreas (Mask mask, bool enable)
        {
        // Areas are signed and added as they are, so faces of opposite orientation offset each
        // other. For example, faces of +4 and -4 both selected give a total of 0.
        double totalArea = 0.0;
        if (enable)
            {
            foreach (Node node0 in Faces ())
                {
                // With enable true, a face counts when at least one of its nodes has the mask. For
                // example, a face with 1 of 4 nodes masked is included.
                if (CountAroundFace (node0, mask) != 0)
                    totalArea += Graph.vu_area (node0);
                }
            }
        else
            {
            foreach(Node node0 in Faces ())
                {
                // With enable false, a face counts only when none of its nodes has the mask. A
                // face with 1 of 4 nodes masked is left out.
                if (CountAroundFace (node0, mask) == 0)
                    totalArea += Graph.vu_area (node0);
                }
            }

        return totalArea;
        }

    /// <summary>Return the x,y,z coordinates of the node.</summary>
    public void GetXYZ (Node node, out double x, out double y, out double z)
        {
        Graph.vu_getXYZ (out x, out y, out z, node);
        }

    /// <summary>Return the xyz coordinates of the node as a point.</summary>
    public void GetXYZ (Node node, out DPoint3d xyz)
        {
        double x, y, z;
        // The native call returns the three coordinates separately. They are then packed into a
        // DPoint3d.
        Graph.vu_getXYZ (out x, out y, out z, node);
        xyz = new DPoint3d (x, y, z);
        }

    /// <summary>Resequence node bits to produce: A then vertex_succ(A), B then vertex_succ(B) around their respective vertex loops.</summary>
    public void VertexTwist (Node nodeA, Node nodeB)
        {
        // The twist exchanges the vertex successors of nodeA and nodeB. Applied to two nodes of
        // one vertex it splits that vertex, and applied to nodes of two vertices it joins them.
        Graph.vu_vertexTwist(mGraph, nodeA, nodeB);
        }

    /// <summary>Create a new edge, returning the nodes at its two ends.</summary>
    public void CreateEdge (out Node nodeA, out Node nodeB)
        {
        Graph.vu_makePair (mGraph, out nodeA, out nodeB);
        }

    /// <summary>Split the edge at base node P:  Replace base edge at P, so as to have a new edge new_mateP fore P, and a new edge P_new_mate.</summary>
    public Node SplitEdge (Node baseNode, DPoint3d xyz, Mask leftMask, Mask rightMask)
        {
        Node newMate, newBase;

        // Both new nodes get the same coordinates, since they are the two sides of the new point
        // on the edge.
        Graph.vu_splitEdge (mGraph, baseNode, out newMate, out newBase);
        // new node 
        Graph.vu_setXYZ (newMate, xyz.x, xyz.y, xyz.z);
        Graph.vu_setXYZ (newBase, xyz.x, xyz.y, xyz.z);
        // leftMask goes to newMate and rightMask to newBase. The masks are ORed onto whatever bits
        // the native split left on those nodes.
        Graph.vu_setMask(newMate, leftMask);
        Graph.vu_setMask(newBase, rightMask);

        // newMate is returned. newBase can be reached from it through graph navigation.
        return newMate;
        }

    /// <summary>Create a new edge with xyz coordinates.</summary>
    public void CreateEdge (DPoint3d xyzA, DPoint3d xyzB, out Node nodeA, out Node nodeB)
        {
        // The two ends get separate coordinates. nodeA takes xyzA, and nodeB takes xyzB.
        Graph.vu_makePair (mGraph, out nodeA, out nodeB);
        Graph.vu_setXYZ (nodeA, xyzA.x, xyzA.y, xyzA.z);
        Graph.vu_setXYZ (nodeB, xyzB.x, xyzB.y, xyzB.z);
        }
    
    /// <summary>Create a new edge with masks and xyz coordinates.</summary>
    public void CreateEdge (DPoint3d  xyzA, Mask maskA, DPoint3d xyzB, Mask maskB, out Node nodeA, out Node nodeB)
        {
        // Coordinates and masks are set per node, so the edge ends can differ in both.
        Graph.vu_makePair (mGraph, out nodeA, out nodeB);
        Graph.vu_setXYZ (nodeA, xyzA.x, xyzA.y, xyzA.z);
        Graph.vu_setXYZ (nodeB, xyzB.x, xyzB.y, xyzB.z);
        Graph.vu_setMask(nodeA, maskA);
        Graph.vu_setMask(nodeB, maskB);
        }


   /// <summary>Establish an state save point for undo and exchange.</summary>
   public void PushToStack ()
        {
        // The return code of the native call is discarded, so callers cannot tell here whether the
        // push succeeded.
        Graph.vu_stackPush (mGraph);
        }

    /// <summary>Establish an state save point for undo and exchange by copying the old data to the new.</summary>
    public void PushCopyToStack ()
        {
        // This variant starts the new level as a copy of the current graph instead of as it is
        // left by a plain push.
        Graph.vu_stackPushCopy (mGraph);
        }

    /// <summary>Restore the graph to a prior save point establish by PushToStack or PushCopyToStack.</summary>
    public void PopStack ()
        {
        Graph.vu_stackPop (mGraph);
        }

    /// <summary>Restore the graph to n prior save point establish by PushToStack or PushCopyToStack.</summary>
    public void PopStack(int n)
        {
        // n is passed through unchecked. Whatever happens when n exceeds StackSize is up to the
        // native routine.
        Graph.vu_stackPopNEntries (mGraph, n);
        }

    /// <summary>Restore the graph to the bottom save point. </summary>
    public void PopStackAll ()
        {
        // This pops every save point back to the bottom one. StackSize can then be used to confirm
        // the result.
        Graph.vu_stackPopAll (mGraph);
        }

    /// <summary>Exchange the contents of the graph and the saved stack memory.</summary>
    public void ExchangeStack ()
        {
        // This swaps the current graph with the saved state, so it can be toggled back and forth
        // without popping.
        Graph.vu_stackExchange (mGraph);
        }

    /// <summary>Return the number of save points on the stack.</summary>
    public int StackSize ()
        {
        return Graph.vu_stackSize (mGraph);
        }
    }
}
