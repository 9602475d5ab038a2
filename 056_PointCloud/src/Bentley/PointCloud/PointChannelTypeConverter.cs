using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.XML;
using Bentley.ECObjects.UI;

namespace Bentley.PointCloud
{
    /// <summary>
    /// Summary description for PointChannelTypeConverter.
    /// </summary>
    public class PointChannelTypeConverter : ECSimpleListTypeConverter
    {
    }
}
