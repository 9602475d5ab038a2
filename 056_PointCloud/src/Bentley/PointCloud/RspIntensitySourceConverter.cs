/*
 * Offers two fixed intensity source choices with localized labels, Reflectance valued 0 and
 * Amplitude valued 1. The numbers are stored, so reordering the Add calls changes only the display
 * order.
 */
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.XML;
using Bentley.ECObjects.UI;

namespace Bentley.PointCloud
{
    /// <summary>
    /// Summary description for RspIntensitySourceConverter.
    /// </summary>
    public class RspIntensitySourceConverter : ECSimpleListTypeConverter
{
    protected override ECStandardValueMemberArray GetStandardValueMemberArray(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor)
    {
        ECStandardValueMemberArray  intensityRampList = new ECStandardValueMemberArray();
        intensityRampList.Add( new ECStandardValueMember(Utilities.GetLocalizedString("Reflectance"), 0) ); 
        intensityRampList.Add( new ECStandardValueMember(Utilities.GetLocalizedString("Amplitude"), 1) ); 

        return intensityRampList;
    }
}
}
