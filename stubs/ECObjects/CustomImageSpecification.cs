// Stand-in for the EC object framework: the custom attribute that names the image of a class.
using Bentley.ECObjects.Instance;

namespace Bentley.ECObjects.Standards
{
    public class CustomImageSpecification
    {
        public CustomImageSpecification (IECInstance attribute)
        {
            IECPropertyValue value = attribute["DefaultImageMoniker"];
            DefaultImageMoniker = null == value ? null : value.NativeValue as string;
        }

        public string DefaultImageMoniker { get; private set; }
    }
}
