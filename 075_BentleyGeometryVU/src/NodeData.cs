using Bentley.Geometry;

namespace Bentley.Geometry.VU
{
/** A NodeData is a snapshot of some Node data.
It is NEVER updated as the managed Graph object changes.
If the Graph data changes, create a new NodeData if required.
*/
public struct NodeData
{
/// <summary>
/// Copied once at construction and never refreshed from the graph, so it can go stale after edits.
/// </summary>
private DPoint3d mXYZ;
private Node mNode;
private Graph mGraph;
// Add these to help user-written searches do fancy things ...
private double mDValue;
/// <summary>
/// Scratch slots for search code; both constructors start them at zero.
/// </summary>
private int mIValue;

/** Constructor for a NodeData, given a graph and node.*/
public NodeData (Graph graph, Node node)
    {
    mGraph = graph;
    mNode = node;
    // Reads coordinates now; later moves of the node in the graph are not reflected.
    graph.GetXYZ (node, out mXYZ);
    mDValue = 0.0;
    mIValue = 0;
    }
/** Constructor for a NodeData, given graph, node, and xyz value.*/
public NodeData (Graph graph, Node node, DPoint3d xyz)
    {
    mGraph = graph;
    mNode = node;
    mXYZ = xyz;
    mDValue = 0.0;
    mIValue = 0;
    }

/** Return the 3d point associated with the node.*/
public DPoint3d XYZ
        {
        get {return mXYZ;}
        set {mXYZ = value;}
        }

/** Return the double data stored with this node.
 * @remark The double is initialized to zero when the NodeData is created.  The user can update this value when desired.*/
public double DValue
        {
        get {return mDValue;}
        set {mDValue = value;}
        }

/** Return the int data stored with this node.
@remark The int is initialized to zero when the NodeData is created.  The user can update this value when desired.*/
public int IValue
        {
        get {return mIValue;}
        set {mIValue = value;}
        }

/** Return the node associated with this NodeData*/
public Node Node
        {
        get {return mNode;}
        set {mNode = value;}
        }

/** Return the graph associated with this NodeData*/
public Graph Graph
        {
        get {return mGraph;}
        set {mGraph = value;}
        }

/** Return the x coordinate of the data stored with this node.
 * @remark This matches XYZ.x.
 */
public double X
        {
        // Writes change only this snapshot, never the graph.
        get {return mXYZ.x;}
        set {mXYZ.x = value;}
        }

/** Return the y coordinate of the data stored with this node.
 * @remark This matches XYZ.y.
 */
public double Y
        {
        get {return mXYZ.y;}
        set {mXYZ.y = value;}
        }

/** Return the z coordinate of the data stored with this node.
 * @remark This matches XYZ.z.
 */
public double Z
        {
        get {return mXYZ.z;}
        set {mXYZ.z = value;}
        }
}
}
