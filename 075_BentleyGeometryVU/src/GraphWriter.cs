using System;
using System.IO;
using System.Text;

namespace Bentley.Geometry.VU
{
/** GraphWriter is a class with basic data writing methods for debugging a Graph.  Console.Out is the default target.
@code
Graph graph;
GraphWriter writer = new GraphWriter();
writer.ShowNode (graph, node, "TestNode");
@endcode
*/
public class GraphWriter
{
private TextWriter mWriter;
/** Constructor for a GraphWriter.  Console.Out is the default.*/
public GraphWriter ()
    {
    // The default constructor writes to the console.
    mWriter = Console.Out;
    }
/** Constructor for a GraphWriter, with specific TextWriter target.
This allows optional output to a file.*/
public GraphWriter (TextWriter writer)
    {
    mWriter = writer;
    }
/** Format a node id for clearer printing */
public string FormatNodeId (Graph graph, Node node)
    {
    StringBuilder builder = new StringBuilder (4);
    // Pad width comes from the total node count so ids line up in columns.
    int totalNodes = graph.CountTotalNodes ();
    builder.Append (graph.NodeId (node));
    int digits = 2;
    int powerOfTen = 100;
    // Counts digits above two: for example 5000 nodes gives powerOfTen 10000 and four digits.
    while (powerOfTen < totalNodes)
        {
        powerOfTen *= 10;
        digits++;
        }
    // Overrides the loop for small graphs: below 100 nodes use width 2, below 1000 width 3.
    if (totalNodes < 100)
        digits = 2;
    else if (totalNodes < 1000)
        digits = 3;

    while (builder.Length < digits)
        builder.Insert (0, ' ');

    // Leading space separates the id from the text before it; for example id 7 with 50 nodes gives
    // "  7".
    builder.Insert (0, ' ');
    return builder.ToString ();
    }
/** Format a named node id for clearer printing */
public string FormatNodeId (Graph graph, string name, Node node)
    {
    return " (" + name + FormatNodeId (graph, node) + ")";
    }
/**Print a one line data summary of a Node.
* @param graph The graph containing the node.
* @param node The node to examine.
* @param description optional text description to put at start of text.
 */
public void ShowNode (Graph graph, Node node, string description)
    {
    double x, y, z;
    graph.GetXYZ (node, out x, out y, out z);
    // One line holds the id, face successor, vertex successor, mate, a 32-character mask string
    // and coordinates.
    mWriter.WriteLine (description + " "
        + FormatNodeId (graph, node)
        + FormatNodeId (graph, "fs",  graph.FaceSuccessor (node))
        + FormatNodeId (graph, "vs",  graph.VertexSuccessor (node))
        + FormatNodeId (graph, "mate",graph.EdgeMate (node))
        + graph.GetMask (node, Mask.ALL).BitString (Mask.BlockSelect.ALL)
        + " (" + x + "," + y + "," + z + ")"
        );
    }

/**Show face by printing data for each node around the face.
* @param graph The graph containing the face.
* @param description optional text description to put at start of text.
 */
public void ShowFace (Graph graph, Node startNode, string description)
    {
    mWriter.WriteLine ("(FACE " + description
        + " (Area " + graph.FaceArea (startNode) + ")"
        + " (Edges " + graph.CountAroundFace (startNode) + ")"
        + ")");
    foreach (Node node in graph.NodesAroundFace (startNode))
        ShowNode (graph, node, "    ");
    }
public void ShowFaceIds (Graph graph, Node startNode, string description)
    {
    mWriter.Write ("(FACE " + description);
    foreach (Node node in graph.NodesAroundFace (startNode))
        mWriter.Write (" " + FormatNodeId (graph, node));
    mWriter.WriteLine (")");
    }

public void ShowAll (Graph graph, string description)
    {
    // The opening paren is closed by the WriteLine at the end, so the face lines appear nested
    // inside it.
    mWriter.Write ("(GRAPH " + description);
    foreach (Node node in graph.Faces ())
        ShowFace (graph, node, "FACE");
    mWriter.WriteLine (")");
    }
public void ShowVertexIds (Graph graph, Node startNode, string description)
    {
    mWriter.Write ("(VERTEX " + description);
    foreach (Node node in graph.NodesAroundVertex (startNode))
        mWriter.Write (" " + FormatNodeId (graph, node));
    mWriter.WriteLine (")");
    }
}
}
