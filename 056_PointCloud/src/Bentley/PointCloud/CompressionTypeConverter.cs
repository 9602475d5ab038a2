/*
 * Builds the compression choices for point cloud import options from the shared
 * ImportCompressionList, skipping the zero-compression entry unless the options' flags allow it.
 */
using System;
using System.Collections;

using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.XML;
using Bentley.ECObjects.UI;

namespace Bentley.PointCloud
{
    /// <summary>
    /// Summary description for CompressionTypeConverter.
    /// </summary>
    public class CompressionTypeConverter : ECSimpleListTypeConverter
    {
        protected override ECStandardValueMemberArray GetStandardValueMemberArray(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor)
        {
            ECStandardValueMemberArray   array = new ECStandardValueMemberArray();

            IEnumerator enumerator = propertyDescriptor.GetEnumerator();
            enumerator.MoveNext();
            IECPropertyValue pv = (IECPropertyValue)enumerator.Current;
            if (null != pv && !pv.IsNull)
            {
                if ( !(pv.Instance.ReferenceObject is PointCloudImportOptions propVal2))
                    return array;

                // Values count only the offered entries, not list positions. With flag 2 clear the
                // choices are Terrestrial 0, Aerial 1 and Mobile 2. With it set, Automatic takes 0
                // and the others shift to 1, 2 and 3.
                int                         index = 0;
                ImportCompressionList       list = ImportCompressionList.Instance;
                foreach ( ImportCompression importComp in list )
                {
                    // The Automatic option is only offered when import flag 2 is set.
                    if( importComp.Compression == 0 && (propVal2.Flags & 2) == 0 )
                        continue;

                    array.Add( new ECStandardValueMember(importComp.Label, index++) ); 
                }
                return array;
            }
            return array;
        }
    }
}
