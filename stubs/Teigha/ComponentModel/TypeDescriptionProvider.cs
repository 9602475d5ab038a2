// Stand-in for the DWG library: the type-description provider its classes name for property grids. It describes
// T by reflection, as the framework's default provider does.
namespace Teigha.ComponentModel
{
    public class TypeDescriptionProvider<T> : System.ComponentModel.TypeDescriptionProvider
    {
        public TypeDescriptionProvider() : base(System.ComponentModel.TypeDescriptor.GetProvider(typeof(object))) { }
    }
}
