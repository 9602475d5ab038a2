/*
 * Builds the region choices for export options. All is always offered, while Clip and Fence are
 * added only when the matching bits of the native options' iteradaptMask are set.
 */
using System.Collections;
using Bentley.Internal.MicroStation;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.XML;
using Bentley.ECObjects.UI;

namespace Bentley.PointCloud
{
    /// <summary>
    /// Summary description for RegionTypeConverter.
    /// </summary>
    public class RegionTypeConverter : ECSimpleListTypeConverter
    {
        protected override unsafe ECStandardValueMemberArray GetStandardValueMemberArray(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor)
        {
            ECStandardValueMemberArray   array = new ECStandardValueMemberArray();

            array.Add(new ECStandardValueMember(Utilities.GetLocalizedString("All"), 0)); 

            IEnumerator enumerator = propertyDescriptor.GetEnumerator();
            enumerator.MoveNext();
            IECPropertyValue pv = (IECPropertyValue)enumerator.Current;
            if (null != pv && !pv.IsNull)
            {
                // Any reference object that is not an MExportOptions gets All alone.
                if ( !(pv.Instance.ReferenceObject is MExportOptions ops) )
                    return array;

                // Values are fixed, not positional. A mask with only 64 set yields All 0 and Fence
                // 2; with 96 set, all three choices appear.
                if( (ops.Get()->iteradaptMask & 32 ) != 0 )
                    array.Add(new ECStandardValueMember(Utilities.GetLocalizedString("Clip"), 1)); 
                
                if( (ops.Get()->iteradaptMask & 64 ) != 0 )
                    array.Add(new ECStandardValueMember(Utilities.GetLocalizedString("Fence"), 2));

                return array;
            }
            return array;
        }
    }
}
