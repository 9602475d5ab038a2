namespace Bentley.Geometry.VU
{
/** NodeMaskTester is a predefined condition for nodewise testing of Node for a mask value.*/
public class NodeMaskTester : INodeSearchCondition
{
/// <summary>
/// Tests the whole mask as one value; GetMaskAsBool presumably is true when any selected bit is
/// set.
/// </summary>
private Mask m_mask;
private bool m_targetValue;
/** Constructor for a NodeMaskTest*/
public NodeMaskTester (Mask mask, bool targetValue)
    {
    m_mask = mask;
    m_targetValue = targetValue;
    }
/** Test a node against stored mask.  The test is true if the mask value in the selected node matches
the mask value in the test data.  */
public bool TestNode (Graph graph, Node node)
    {
    // A false target selects nodes lacking the mask, which is how RegularizeNullFaces finds
    // unmarked neighbours.
    return graph.GetMaskAsBool (node, m_mask) == m_targetValue;
    }
}
/** MateMaskTester is a predefined condition for nodewise testing of the mate of the subject Node.*/
public class MateMaskTester : INodeSearchCondition
{
private Mask m_mask;
private bool m_targetValue;
/** Constructor for a MateMaskTest*/
public MateMaskTester (Mask mask, bool targetValue)
    {
    m_mask = mask;
    m_targetValue = targetValue;
    }
/** Test a node against stored mask.  The test is true if the mask value in the mate node matches
the mask value in the test data.  */
public bool TestNode (Graph graph, Node node)
    {
    // Looks at the opposite side of the edge instead of the node itself.
    return graph.GetMaskAsBool (graph.EdgeMate (node), m_mask) == m_targetValue;
    }
}
}
