// Stand-in for the EC framework: what a listener of instance changes asks to be told of.
namespace Bentley.EC.Persistence
{
    public class InstanceChangeEventOptionsValues
    {
        public bool IncludeRelatedInstances { get; set; }

        public bool IncludeOriginalValues { get; set; }
    }
}
