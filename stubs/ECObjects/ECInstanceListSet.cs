// Stand-in for the EC object framework: the instance lists a property pane shows together.
namespace Bentley.ECObjects.Instance
{
    public class ECInstanceListSet : System.Collections.Generic.List<ECInstanceList>
    {
    }
}
