using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.XML;
using Bentley.ECObjects.UI;

namespace Bentley.PointCloud
{
    /// <summary>
    /// Summary description for ElevationRampListConverter.
    /// </summary>
    public class ElevationRampListConverter : ECSimpleListTypeConverter
    {
        /// <summary>
        /// The colour ramps a display style can colour points by elevation with, valued by their position.
        /// </summary>
        protected override ECStandardValueMemberArray GetStandardValueMemberArray(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor)
        {
            return Utilities.GetColorRampMembers();
        }
    }
}
