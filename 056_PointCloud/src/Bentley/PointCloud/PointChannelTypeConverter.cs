using System;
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
        /// <summary>
        /// The value types a point channel can hold; the value is the position in this list.
        /// </summary>
        protected override ECStandardValueMemberArray GetStandardValueMemberArray(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor)
        {
            ECStandardValueMemberArray  channelTypeList = new ECStandardValueMemberArray();
            channelTypeList.Add( new ECStandardValueMember(Utilities.GetLocalizedString("0 to 255 byte"), 0) ); 
            channelTypeList.Add( new ECStandardValueMember(Utilities.GetLocalizedString("-32767 to 32767 short"), 1) ); 
            channelTypeList.Add( new ECStandardValueMember(Utilities.GetLocalizedString("0 to 65535 unsigned short"), 2) ); 
            channelTypeList.Add( new ECStandardValueMember(Utilities.GetLocalizedString("0.0 to 1.0 floating point"), 3) ); 
            return channelTypeList;
        }
    }
}
