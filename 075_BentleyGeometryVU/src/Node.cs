using System;
using System.Runtime.InteropServices;
namespace Bentley.Geometry.VU
{
/**
@ingroup Vu
A node is a reference to a graph node.  (Details are in the unmanaged code.)

<ul>
<li>To walk around a face in this graph system, we
visit edges by "faceSuccessor" - these occur around the face in clockwise order.</li>
<li>To visit edges around a vertex, we use "vertex successor".  These occur around the vertex in counterclockwise order.</li>
<li>To jump between the two edges of an edge, we use "edge mate".</li>
</ul>
@code
    Graph graph;
    Node node;
    graph.FaceSuccessor (node)    // moves clockwise around face
    graph.VertexSuccessor (node)  // moves counterclockwise around vertex
    graph.EdgeMate (node)         // jumps to other side
    graph.FaceSuccessor (graph.EdgeMate (node)) // faceSuccessor of the other side.
@endcode
*/
public struct Node
{
#region PrivateData
/// <summary>
/// Raw unmanaged address; equality, hashing and IsNull all depend only on this value.
/// </summary>
internal IntPtr pNode;
private Node (IntPtr nativeNode)
    {
    pNode = nativeNode;
    }
#endregion
#region BasicOperations
/** Reference equality test */
public static bool operator == (Node nodeA, Node nodeB)
    {
    // Compares addresses only, so two Node values are equal exactly when they refer to the same
    // unmanaged node.
    return nodeA.pNode == nodeB.pNode;
    }
/** Reference inequality test */
public static bool operator != (Node nodeA, Node nodeB)
    {
    return nodeA.pNode != nodeB.pNode;
    }
/** Reference equality test */
public override bool Equals (object ob)
    {
    // Any non-Node object, including null, compares unequal.
    if (ob is Node)
        {
        Node testNode = (Node)ob;
        return pNode == testNode.pNode;
        }
    return false;
    }
/** Hash based on memory address */
public override int GetHashCode ()
    {
    // IntPtr.GetHashCode folds the full address, so addresses beyond the int range are hashed
    // safely on 64-bit processes.
    return pNode.GetHashCode ();
    }
#endregion
#region Properties
/** Test if this node is the NULL node.  In general, there is one Node structure that contains the NULL pointer. */
 public bool IsNull { get { return pNode == System.IntPtr.Zero; } }
#endregion
#region PublicData
/** The designated NULL node */
public static readonly Node NULL = new Node (IntPtr.Zero);
#endregion
}
}
