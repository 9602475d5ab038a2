/*
 * Lists every unit of the standard unit system by its plural name for a property's drop-down.
 */
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.XML;
using Bentley.ECObjects.UI;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;

namespace Bentley.PointCloud
{
    /// <summary>
    /// Summary description for UnitTypeConverter.
    /// </summary>
    public class UnitTypeConverter : ECSimpleListTypeConverter
    {
        protected override ECStandardValueMemberArray GetStandardValueMemberArray(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor)
        {
            ECStandardValueMemberArray   array = new ECStandardValueMemberArray();

            Unit[] units = Unit.GetAll( UnitSystem.Standard );

            for ( int i = 0; i < units.Length; i++ )
            {
                Unit unit = units[i];

                // The stored value is the unit's own UnitNumber, not its position in the array, so
                // the order Unit.GetAll returns does not affect saved values.
                array.Add( new ECStandardValueMember(unit.Plural, unit.UnitNumber) ); 
            }

            return array;
        }
    }
}
