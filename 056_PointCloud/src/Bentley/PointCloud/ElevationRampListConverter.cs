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
    }
}
