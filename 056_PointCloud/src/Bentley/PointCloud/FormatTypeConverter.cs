using System;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.XML;
using Bentley.ECObjects.UI;

namespace Bentley.PointCloud
{
    /// <summary>
    /// Summary description for FormatTypeConverter.
    /// </summary>
    public class FormatTypeConverter : ECSimpleListTypeConverter
    {
        /// <summary>
        /// The import formats the importer knows, valued by their format type.
        /// </summary>
        protected override ECStandardValueMemberArray GetStandardValueMemberArray(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor)
        {
            ECStandardValueMemberArray  formatList = new ECStandardValueMemberArray();
            foreach (IPointCloudImportFormat.Type type in Enum.GetValues(typeof(IPointCloudImportFormat.Type)))
                formatList.Add( new ECStandardValueMember(type.ToString(), (int)type) ); 
            return formatList;
        }
    }
}
