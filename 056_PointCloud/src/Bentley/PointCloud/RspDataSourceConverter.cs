/*
 * Offers two fixed data source choices with localized labels, RDB valued 0 and RXP_3DD valued 1.
 * The number is what gets stored, so the order of the Add calls does not affect it.
 */
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.XML;
using Bentley.ECObjects.UI;

namespace Bentley.PointCloud
{
    /// <summary>
    /// Summary description for RspDataSourceConverter.
    /// </summary>
    public class RspDataSourceConverter : ECSimpleListTypeConverter
{
    protected override ECStandardValueMemberArray GetStandardValueMemberArray(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor)
    {
        ECStandardValueMemberArray  intensityRampList = new ECStandardValueMemberArray();
        intensityRampList.Add( new ECStandardValueMember(Utilities.GetLocalizedString("RDB"), 0) ); 
        intensityRampList.Add( new ECStandardValueMember(Utilities.GetLocalizedString("RXP_3DD"), 1) ); 

        return intensityRampList;
    }
}
}
