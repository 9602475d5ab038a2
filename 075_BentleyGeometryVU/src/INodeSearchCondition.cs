namespace Bentley.Geometry.VU
{
/** INodeSearchCondition is a simple interface that a user class can implement to use
{@link Graph.SearchAroundVertex} to test for some condition at a node,
and return the first node satisfying the test.  */
public interface INodeSearchCondition
{
/** Function to evaluate a node in a graph.
The users return value of this test can be used to control actions by search methods.
Detailed ramifications of return values are defined on a per-call basis in the
calling interface for the search method.*/
bool TestNode (Graph graph, Node node);
}
}
