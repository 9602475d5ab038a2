// Stand-in for the DWG library: the managed wrapper of the native sub-entity traits a drawing context gives.
namespace Teigha.GraphicsInterface
{
    [Runtime.Wrapper("OdGiSubEntityTraits")]
    public abstract class SubEntityTraits : Runtime.RXObject
    {
        protected internal SubEntityTraits(System.IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete) { }
    }
}
