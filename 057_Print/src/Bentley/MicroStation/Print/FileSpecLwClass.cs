/*
 * Builds the lightweight EC class "FileSpec" with three string properties, Ufs, Hfs and Moniker.
 * All three share one string type obtained from PrintSetItemLwClass, and each is constructed with
 * its own name passed in both name arguments.
 */
using Bentley.Print;
using Bentley.ECObjects.Lightweight;

namespace Bentley.MicroStation.Print
{
    public sealed class FileSpecLwClass
    {
        public static LightweightClass CreateFileSpecLwClass(bool isPublicSchema)
        {
            LightweightClass lwClass = new LightweightClass("FileSpec", true);

            string propertyName;
            LightweightProperty lwProperty;

            LightweightStringType strType = PrintSetItemLwClass.CreateLwStringType();

            propertyName = "Ufs";
            lwProperty = new LightweightProperty(propertyName, strType, propertyName);
            lwClass.Add(lwProperty);

            propertyName = "Hfs";
            lwProperty = new LightweightProperty(propertyName, strType, propertyName);
            lwClass.Add(lwProperty);

            propertyName = "Moniker";
            lwProperty = new LightweightProperty(propertyName, strType, propertyName);
            lwClass.Add(lwProperty);

            return lwClass;
        }
    }
}
