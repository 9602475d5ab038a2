using System;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.XML;
using Bentley.ECObjects.UI;

namespace Bentley.PointCloud
{
    /// <summary>
    /// Summary description for GeoCSFromConverter.
    /// </summary>
    public class GeoCSFromConverter : ECSimpleListTypeConverter
    {
        /// <summary>
        /// Where an export takes its coordinate system from (TakeGeoCSFrom): the design or the file.
        /// </summary>
        protected override ECStandardValueMemberArray GetStandardValueMemberArray(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor)
        {
            ECStandardValueMemberArray  geoCSFromList = new ECStandardValueMemberArray();
            geoCSFromList.Add( new ECStandardValueMember(Utilities.GetLocalizedString("Design"), (int)TakeGeoCSFrom.TAKE_FROM_DESIGN) ); 
            geoCSFromList.Add( new ECStandardValueMember(Utilities.GetLocalizedString("File"), (int)TakeGeoCSFrom.TAKE_FROM_FILE) ); 
            return geoCSFromList;
        }
    }
}
