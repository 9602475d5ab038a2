// Stand-in for the host program: marks a navigator object that stands for a model (a model item, a root model, a
// link to a model); the host asks nothing more of it here.
namespace Bentley.Internal.MicroStation
{
    public interface IGetModelDescriptor
    {
    }
}
