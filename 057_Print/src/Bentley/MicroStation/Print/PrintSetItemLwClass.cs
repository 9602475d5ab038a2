using System;

using Bentley.ECObjects;        
using Bentley.ECObjects.Lightweight;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI; 
                                         
using Bentley.Geometry;  

namespace Bentley.MicroStation.Print   
    {
    /// <summary>
    /// Class containing static functions to create a PrintSetItem Lw class along with delegates for property accessing
    /// </summary>
    /// <remarks>
    /// Do not change the class and properties names as MicroStation print set item is built off of them.
    /// </remarks>
    public sealed partial class PrintSetItemLwClass
        {
        /// <summary>
        /// Add PrintSetItem properties
        /// </summary>
        /// <param name="isPublicSchema">true indicates public schema, false indicates local schema</param> 
        /// <param name="customPropertyLwClass">Array property with CustomProperty lightweight class as the base class</param>
        /// <returns>A print set item class</returns>
        public static LightweightClass CreatePrintSetItemLwClass (bool isPublicSchema, LightweightClass customPropertyLwClass)
            {
            string propertyName;
            LightweightProperty prop;
            
            // This is the root class of the hierarchy; PrintDefinition passes it in as its base,
            // so it must be built first.
            LightweightClass printSetItemClass = new LightweightClass("PrintSetItem");

            LightweightStringType strType = CreateLwStringType();           
            LightweightInt32Type intType = CreateLwIntegerType();           
            // The array type is built even for the public schema, where it goes unused.
            LightweightArrayType elementsType = CreateLwArrayType (customPropertyLwClass);

            propertyName = "Name";
            prop = new LightweightProperty(propertyName, strType, propertyName);
            // Name is the one property shared by both schemas; 301000 sits above every
            // PrintDefinition priority so it is listed before them.
            if (isPublicSchema)
                {
                // UI context information. Not used by print definition
                prop.DisplayLabel = PrintFoundationResources.GetDisplayLabel(propertyName);
                ECPropertyPane.SetPriority (prop, 301000);  
                }
            printSetItemClass.Add(prop);
            
            // add private properties to local print set items
            if (!isPublicSchema)
                {
                propertyName = "Key";
                prop = new LightweightProperty(propertyName, strType, propertyName);
                printSetItemClass.Add(prop);

                propertyName = "CustomProperties";
                prop = new LightweightProperty(propertyName, elementsType, propertyName);
                printSetItemClass.Add(prop);
                }

            return printSetItemClass;
            }

        /// <summary>
        /// Get access to extension data for string instance properties 
        /// </summary>
        /// <param name="instanceData">The instance object</param>
        /// <param name="propertyData">The propertydata object, not used in this implementation</param>
        /// <param name="arrayIndex">Index into array object if property is an array, ignored in this implementation</param>
        /// <param name="propValue">The IECPropertyValue of the property being accessed</param>
        public static string GetUnknownStringValueHandler (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propValue)
            {
            // Every handler casts instanceData straight to PrintSetItem, so it throws
            // InvalidCastException if the instance was built over any other object; propertyData
            // and arrayIndex are never read.
            PrintSetItem printSetItem = (PrintSetItem) instanceData;
            // The access string keys a separate store of unknown (extension) values, not the
            // regular property values.
            return printSetItem.GetUnknownPropertyValue (propValue.AccessString);
            }

        /// <summary>
        /// Get delegate to set extension data for string instance properties 
        /// </summary>
        public static void SetUnknownStringValueHandler (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propValue, string value)
            {
            PrintSetItem printSetItem = (PrintSetItem) instanceData;
            printSetItem.SetUnknownPropertyValue (propValue.AccessString, value);
            }

        /// <summary>
        /// Get delegate to retrieve string instance properties 
        /// </summary>
        public static string GetStringValueHandler (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propValue)
            {
            PrintSetItem printSetItem = (PrintSetItem) instanceData;
            // A missing string comes back as null, since the cast of null to string succeeds; a
            // stored value of another type throws.
            return (string) printSetItem.GetPropertyValue (propValue.AccessString);
            }

        /// <summary>
        /// Get delegate to set string instance properties 
        /// </summary>
        public static void SetStringValueHandler (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propValue, string value)
            {
            PrintSetItem printSetItem = (PrintSetItem) instanceData;
            printSetItem.SetPropertyValue (propValue.AccessString, value);
            }

        /// <summary>
        /// Get delegate to retrieve binary instance properties 
        /// </summary>
        public static void GetBinaryValueHandler (out byte[] binaryValue, object instanceData, object propertyData, int arrayIndex, IECPropertyValue propValue)
            {
            PrintSetItem printSetItem = (PrintSetItem) instanceData;
            // A missing binary value comes back as null, with no empty array substituted.
            binaryValue = (byte[]) printSetItem.GetPropertyValue (propValue.AccessString);
            }

        /// <summary>
        /// Get delegate to set binary instance properties 
        /// </summary>
        public static void SetBinaryValueHandler (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propValue, ref byte[] value)
            {
            PrintSetItem printSetItem = (PrintSetItem) instanceData;
            printSetItem.SetPropertyValue (propValue.AccessString, value);
            }

        /// <summary>
        /// Get delegate to retrieve integer instance properties 
        /// </summary>
        public static int GetIntegerValueHandler (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propValue)
            {
            PrintSetItem printSetItem = (PrintSetItem) instanceData;
            
            object obj = printSetItem.GetPropertyValue (propValue.AccessString);
            // A missing value reads as 0, so an unset property and one set to 0 look the same to
            // callers; a boxed value of another type, such as a long, throws on unboxing.
            return (obj == null) ? 0 : (int) obj;
            }

        /// <summary>
        /// Get delegate to set integer instance properties 
        /// </summary>
        public static void SetIntegerValueHandler (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propValue, int value)
            {
            PrintSetItem printSetItem = (PrintSetItem) instanceData;
            printSetItem.SetPropertyValue (propValue.AccessString, value);
            }

        /// <summary>
        /// Get delegate to retrieve long integer instance properties 
        /// </summary>
        public static long GetInt64ValueHandler (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propValue)
            {
            PrintSetItem printSetItem = (PrintSetItem) instanceData;
            object obj = printSetItem.GetPropertyValue (propValue.AccessString);
            // Missing reads as 0L; the stored object must be a boxed long exactly, since an int
            // will not unbox to long.
            return (obj == null) ? 0L : (long) obj;
            }

        /// <summary>
        /// Get delegate to set long integer instance properties 
        /// </summary>
        public static void SetInt64ValueHandler (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propValue, long value)
            {
            PrintSetItem printSetItem = (PrintSetItem) instanceData;
            printSetItem.SetPropertyValue (propValue.AccessString, value);
            }

        /// <summary>
        /// Get delegate to retrieve double instance properties 
        /// </summary>
        public static double GetDoubleValueHandler (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propValue)
            {
            PrintSetItem printSetItem = (PrintSetItem) instanceData;
            object obj = printSetItem.GetPropertyValue (propValue.AccessString);
            // Missing reads as 0.0; the stored object must be a boxed double.
            return (obj == null) ? 0.0 : (double) obj;
            }

        /// <summary>
        /// Get delegate to set double instance properties 
        /// </summary>
        public static void SetDoubleValueHandler (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propValue, double value)
            {
            PrintSetItem printSetItem = (PrintSetItem) instanceData;
            printSetItem.SetPropertyValue (propValue.AccessString, value);
            }

        /// <summary>
        /// Get delegate to retrieve boolean instance properties 
        /// </summary>
        public static bool GetBooleanValueHandler (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propValue)
            {
            PrintSetItem printSetItem = (PrintSetItem) instanceData;
            object obj = printSetItem.GetPropertyValue (propValue.AccessString);
            // Missing reads as false, which matches an explicit false.
            return (obj == null) ? false : (bool) obj;
            }

        /// <summary>
        /// Get delegate to set boolean instance properties 
        /// </summary>
        public static void SetBooleanValueHandler (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propValue, bool value)
            {
            PrintSetItem printSetItem = (PrintSetItem) instanceData;
            printSetItem.SetPropertyValue (propValue.AccessString, value);
            }

        /// <summary>
        /// Get delegate to retrieve DPoint2d instance properties 
        /// </summary>
        public static void GetDPoint2dValueHandler (out DPoint2d value, object instanceData, object propertyData, int arrayIndex, IECPropertyValue propValue)
            {
            PrintSetItem printSetItem = (PrintSetItem) instanceData;
            object obj = printSetItem.GetPropertyValue (propValue.AccessString);
            // A missing point reads as the default point, with all coordinates zero.
            if (obj != null)
                value = (DPoint2d) obj;                
            else
                value = new DPoint2d ();        
            }

        /// <summary>
        /// Get delegate to set DPoint2d instance properties 
        /// </summary>
        public static void SetDPoint2dValueHandler (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propValue, ref DPoint2d value)
            {
            PrintSetItem printSetItem = (PrintSetItem) instanceData;
            printSetItem.SetPropertyValue (propValue.AccessString, value);
            }

        /// <summary>
        /// Get delegate to retrieve DPoint3d instance properties 
        /// </summary>
        public static void GetDPoint3dValueHandler (out DPoint3d value, object instanceData, object propertyData, int arrayIndex, IECPropertyValue propValue)
            {
            PrintSetItem printSetItem = (PrintSetItem) instanceData;
            object obj = printSetItem.GetPropertyValue (propValue.AccessString);
            // A missing point reads as the default point, with all coordinates zero.
            if (obj != null)
                value = (DPoint3d) obj;                
            else
                value = new DPoint3d ();        
            }

        /// <summary>
        /// Get delegate to set DPoint3d instance properties 
        /// </summary>
        public static void SetDPoint3dValueHandler (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propValue, ref DPoint3d value)
            {
            PrintSetItem printSetItem = (PrintSetItem) instanceData;
            printSetItem.SetPropertyValue (propValue.AccessString, value);
            }

        /// <summary>
        /// Get delegate to get array count
        /// </summary>
        /// <param name="instanceData">the instance object</param>
        /// <param name="propertyData">the property data object, ignored in this implementation</param>
        /// <param name="unused">array index, ignored in this implementation</param>
        /// <param name="propValue">The IECPropertyValue from the instance</param>
        /// <returns>Array count</returns>
        public static int ArrayCountHandler (object instanceData, object propertyData, int unused, IECPropertyValue propValue)
            {
            PrintSetItem printSetItem = (PrintSetItem) instanceData;

            // A negative count is treated as an empty array, so callers never see a value below 0.
            int count = printSetItem.ArrayPropertyCount (propValue.AccessString);
            if (count < 0)
                count = 0;

            return count;   
            }

        /// <summary>
        /// Get delegate to check if array is fixed size
        /// </summary>
        /// <param name="instanceData">the instance object</param>
        /// <param name="propertyData">the property data object, ignored in this implementation</param>
        /// <param name="unused">array index, ignored in this implementation</param>
        /// <param name="propValue">The IECPropertyValue from the instance</param>
        /// <returns>true if the array is fixed size</returns>
        public static bool ArrayIsFixedSizeHandler (object instanceData, object propertyData, int unused, IECPropertyValue propValue)
            {
            PrintSetItem printSetItem = (PrintSetItem) instanceData;
            // Only a result of exactly 1 means fixed size; 0, any negative value and any other
            // value all read as not fixed.
            int isFixedSize = printSetItem.ArrayPropertyIsFixedSize (propValue.AccessString);
            if (isFixedSize < 0)
                isFixedSize = 0;

            return 1 == isFixedSize ? true : false;
            }

        /// <summary>
        /// Get delegate to remove item at a specific array index
        /// </summary>
        /// <param name="instanceData">the instance object</param>
        /// <param name="propertyData">the property data object, ignored in this implementation</param>
        /// <param name="index">array index</param>
        /// <param name="propValue">The IECPropertyValue from the instance</param>
        public static void ArrayRemoveAtHandler (object instanceData, object propertyData, int index, IECPropertyValue propValue)
            {
            PrintSetItem printSetItem = (PrintSetItem) instanceData;
            // The index is passed through unchecked; range handling is left to PrintSetItem.
            printSetItem.ArrayPropertyRemoveAt (propValue.AccessString, index);            
            }

        /// <summary>
        /// Get delegate to clear array property
        /// </summary>
        /// <param name="instanceData">the instance object</param>
        /// <param name="propertyData">the property data object</param>
        /// <param name="unused">array index, ignored in this implementation</param>
        /// <param name="propValue">The IECPropertyValue from the instance</param>
        public static void ArrayClearHandler (object instanceData, object propertyData, int unused, IECPropertyValue propValue)
            {
            PrintSetItem printSetItem = (PrintSetItem) instanceData;
            printSetItem.ArrayPropertyClear (propValue.AccessString);            
            }
                /// <summary>Lightweight string type over the print set item's string accessors</summary>
        public static LightweightStringType CreateLwStringType ()
            {
            return new LightweightStringType (GetStringValueHandler, SetStringValueHandler);
            }

        /// <summary>Lightweight string type over the print set item's unknown (extension) values</summary>
        public static LightweightStringType CreateUnknownLwStringType ()
            {
            return new LightweightStringType (GetUnknownStringValueHandler, SetUnknownStringValueHandler);
            }

        /// <summary>Lightweight integer type over the print set item's integer accessors</summary>
        public static LightweightInt32Type CreateLwIntegerType ()
            {
            return new LightweightInt32Type (GetIntegerValueHandler, SetIntegerValueHandler);
            }

        /// <summary>Lightweight long type over the print set item's long accessors</summary>
        public static LightweightInt64Type CreateLwInt64Type ()
            {
            return new LightweightInt64Type (GetInt64ValueHandler, SetInt64ValueHandler);
            }

        /// <summary>Lightweight double type over the print set item's double accessors</summary>
        public static LightweightDoubleType CreateLwDoubleType ()
            {
            return new LightweightDoubleType (GetDoubleValueHandler, SetDoubleValueHandler);
            }

        /// <summary>Lightweight boolean type over the print set item's boolean accessors</summary>
        public static LightweightBooleanType CreateLwBooleanType ()
            {
            return new LightweightBooleanType (GetBooleanValueHandler, SetBooleanValueHandler);
            }

        /// <summary>Lightweight binary type over the print set item's binary accessors</summary>
        public static LightweightBinaryType CreateLwBinaryType ()
            {
            return new LightweightBinaryType (GetBinaryValueHandler, SetBinaryValueHandler);
            }

        /// <summary>Lightweight array type whose members are of the given struct class</summary>
        public static LightweightArrayType CreateLwArrayType (IECLightweightType structType)
            {
            return new LightweightArrayType (structType) { ArrayCountDelegate = ArrayCountHandler, ArrayClearDelegate = ArrayClearHandler };
            }
        }
    }
