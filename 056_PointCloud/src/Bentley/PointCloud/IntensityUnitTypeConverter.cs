/*
 * Lists the intensity encodings from the shared ImportIntensityUnitList for a property's
 * drop-down, each valued by its list position.
 */
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.XML;
using Bentley.ECObjects.UI;

namespace Bentley.PointCloud
{
    /// <summary>
    /// Summary description for IntensityUnitTypeConverter.
    /// </summary>
    public class IntensityUnitTypeConverter : ECSimpleListTypeConverter
    {
        protected override ECStandardValueMemberArray GetStandardValueMemberArray(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor)
        {
            ECStandardValueMemberArray   array = new ECStandardValueMemberArray();

            int    index = 0;
            ImportIntensityUnitList   list = ImportIntensityUnitList.Instance;
            foreach ( ImportUnit unit in list)
            {
                // Positions start at 0, so the fourth entry, the -32767 to 32767 short range, is
                // stored as 3.
                array.Add( new ECStandardValueMember(unit.Label, index++) ); 
            }

            return array;
        }
    }
}
