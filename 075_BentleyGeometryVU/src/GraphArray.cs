using System;
namespace Bentley.Geometry.VU
{
/**
@ingroup Vu
A NodePair is simply a pair of nodes.
@remark The primary purpose of this class is to serve as the return data for enumeration
    methods (such as {@link SimpleBoolOps.FacesWithHoles}) that enumerate pairs or tuples of nodes.
*/
public struct NodePair
{
/// <summary>
/// Plain value pair with no validation; either node may be Node.NULL.
/// </summary>
private Node mNodeA;
private Node mNodeB;
/** Constructor for a node pair.
This may be called explicitly by versions of vu_graph methods that return multiple node handles in memory provided by the caller.
The constructor allows the wrapper to pass the successfully returned data back to the caller.
 * @param nodeA
 * @param nodeB
 */
public NodePair (Node nodeA, Node nodeB)
    {
    mNodeA = nodeA;
    mNodeB = nodeB;
    }
/** Access the first node. */
public Node NodeA { get { return mNodeA; } }
/** Access the second node. */
public Node NodeB { get { return mNodeB; } }
}

/**
@ingroup Vu
A "NodeArray" is wrapper for a managed reference to an unmanaged class in vu.  The implementation
must be that the unmanaged class is a a dynamic array of Nodes.  Arrays are available
as an allocation pool attached to Graph class objects.
This structure is immutable.
*/
public struct NodeArray
{
/// <summary>
/// Unmanaged array handle; copies of the struct share the same underlying array, so Push and Clear
/// on one copy are seen by all.
/// </summary>
internal IntPtr pArray;
internal NodeArray (IntPtr value)
    {
    pArray = value;
    }
/** A NodeArray with null data. */
public static readonly NodeArray NULL = new NodeArray (IntPtr.Zero);
/** Visit the nodes in a NodeArray in order.*/
public System.Collections.Generic.IEnumerable<Node> Nodes ()
    {
    Node data;
    // Open and read share one cursor per array, so two interleaved enumerations of the same array
    // interfere with each other.
    Graph.vu_arrayOpen (this);
    // The yield is lazy; nothing is read until the caller iterates, and the array must stay valid
    // until enumeration ends.
    while (Graph.vu_arrayRead (this, out data).AsBool)
        {
        yield return data;
        }
    }
/** Append a node to the array. */
public void Push (Node node)
    {
    Graph.vu_arrayAdd (this, node);
    }
/** Remove all nodes. */
public void Clear ()
    {
    Graph.vu_arrayClear (this);
    }
/** Remove the last node, and return it.  Note that this uses the "return" convention for
 *  C functions rather than returning any success/failure to the .NET caller.
@return The node data for the last node in the array.
*/
public Node Pop ()
    {
    // No emptiness check is made here; the result is whatever the unmanaged remove returns.
    return Graph.vu_arrayRemoveLast (this);
    }
}
}
