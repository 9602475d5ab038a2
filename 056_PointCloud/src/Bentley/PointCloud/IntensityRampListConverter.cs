using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.XML;
using Bentley.ECObjects.UI;

namespace Bentley.PointCloud
{
    /// <summary>
    /// Summary description for IntensityRampListConverter.
    /// </summary>
    public class IntensityRampListConverter : ECSimpleListTypeConverter
    {
        /// <summary>
        /// The colour ramps a display style can colour points by intensity with, valued by their position.
        /// </summary>
        protected override ECStandardValueMemberArray GetStandardValueMemberArray(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor)
        {
            return Utilities.GetColorRampMembers();
        }
    }
}
