/*
 * Helpers that describe native APM data in ECObjects terms: they build a Locator class, map
 * variant types to EC primitive types, make property names unique within a class, test class
 * ancestry, and find or create the APMElements schema. The native entry points used by the
 * locator, variant, string and modeling-wrapper structs are declared here, all from one native
 * library.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;

using Bentley.ECObjects.Schema;
using Bentley.Ustn.Relationship;
namespace Bentley.Properties.APProperties
{
	using EC = Bentley.ECObjects.ECObjects;

	internal static class ApmHelpers
	{
		internal static IECClass CreateLocatorClass()
		{
			IECClass locatorClass = new ECClass("Locator");
			locatorClass.Add(new ECProperty("Translation", EC.PointType));
			locatorClass.Add(new ECProperty("Angle", EC.PointType));
			locatorClass.Add(new ECProperty("Scale", EC.PointType));
			IECProperty baseCS = new ECProperty("BaseCS", EC.StringType);
			// BaseCS is the only property here that gets a localized label and is made read-only.
			baseCS.DisplayLabel = LocalizableStrings.Get("BaseCS");
			baseCS.IsReadOnly = true;
			locatorClass.Add(baseCS);
			return locatorClass;
		}

		/// <summary>
		/// Points, vectors and 2D points all map to PointType. Empty and undefined give null, so
		/// the caller can tell there is no type, and any value type not listed falls through to
		/// StringType.
		/// </summary>
		internal static IECPrimitiveType GetPrimitiveType(MSVariant.VARTYPE vt)
		{
			switch (vt)
			{
				case MSVariant.VARTYPE.VT_POINT:
				case MSVariant.VARTYPE.VT_VECTOR:
				case MSVariant.VARTYPE.VT_POINT2D:
					return EC.PointType;
				case MSVariant.VARTYPE.VT_EMPTY:
				case MSVariant.VARTYPE.VT_UNDEFINED:
					return null;
				case MSVariant.VARTYPE.VT_BOOL:
					return EC.BooleanType;
				case MSVariant.VARTYPE.VT_INT:
				case MSVariant.VARTYPE.VT_ENUM:
					return EC.IntegerType;
				case MSVariant.VARTYPE.VT_DOUBLE:
				case MSVariant.VARTYPE.VT_DISTANCE:
				case MSVariant.VARTYPE.VT_ANGLE:
					return EC.DoubleType;
				case MSVariant.VARTYPE.VT_ELEMENT:
				case MSVariant.VARTYPE.VT_BINARY:
					return EC.BinaryType;
				default:
					return EC.StringType;
			}
		}

		internal static string GetUniquePropertyName(string name, IECClass ec)
		{
			if (ec.FindLocalProperty(name) == null)
			{
				return name;
			}
			// Suffixes start at 2, so with Width and Width2 already present the loop tries Width3
			// and returns it.
			int suffix = 2;
			string candidate = string.Format("{0}{1}", name, suffix);
			while (ec.FindLocalProperty(candidate) != null)
			{
				suffix++;
				candidate = string.Format("{0}{1}", name, suffix);
			}
			return candidate;
		}

		internal static bool IsOfClass(IECClass classDefinition, string className)
		{
			// Names are compared exactly, then base classes are walked depth first by recursion,
			// returning true on the first match; a null BaseClasses array ends that branch.
			if (className.Equals(classDefinition.Name))
			{
				return true;
			}
			IECClass[] baseClasses = classDefinition.BaseClasses;
			if (null != baseClasses)
			{
				foreach (IECClass baseClass in baseClasses)
				{
					if (IsOfClass(baseClass, className))
					{
						return true;
					}
				}
			}
			return false;
		}

		internal static void GetPropertyValueUI(ITypeDescriptorContext context, PropertyDescriptor propertyDesc, ArrayList valueUIItemList)
		{
		}

		internal static IECSchema GetSchema()
		{
			string schemaName = "APMElements";
			// The exact-match lookup uses the versioned name APMElements.01.0, and if no schema is
			// found a new one with version 1.0 is created and returned without further setup.
			schemaName = schemaName + ".01.0";
			IECSchema schema = EC.LocateSchema(schemaName, SchemaMatchType.Exact, null, null);
			if (null != schema)
			{
				return schema;
			}
			return new ECSchema("APMElements", 1, 0, "Properties");
		}
	}

	internal static unsafe partial class NativeMethods
	{
		[DllImport("APProperties_Native.2X")]
		[return: MarshalAs(UnmanagedType.U1)]
		public static extern bool IsLocatable(Bentley.Ustn.Element.ElemHandle* eh);

		[DllImport("APProperties_Native.2X", CallingConvention = CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.U1)]
		public static extern bool SupportsPath(Bentley.Ustn.Element.ElemHandle* eh);

		[DllImport("APProperties_Native.2X", CallingConvention = CallingConvention.Cdecl)]
		public static extern int InitLocatorFromElement(Locator* locator, Bentley.Ustn.Element.ElemHandle* eh);

		/// <summary>
		/// ThisCall passes the first pointer as the native object instance, so each of these takes
		/// its target object first.
		/// </summary>
		[DllImport("APProperties_Native.2X", CallingConvention = CallingConvention.ThisCall)]
		public static extern void SetLocatorPath(Locator* locator, Bentley.Ustn.Element.PersistentElementPath* path);

		[DllImport("APProperties_Native.2X", CallingConvention = CallingConvention.ThisCall)]
		public static extern void SetLocatorTransform(Locator* locator, transform* trans);

		[DllImport("APProperties_Native.2X", CallingConvention = CallingConvention.ThisCall)]
		public static extern APModelingWrapper* ConstructModelingWrapper(APModelingWrapper* wrapper, Bentley.Ustn.Element.ElemHandle* eh);

		[DllImport("APProperties_Native.2X", CallingConvention = CallingConvention.ThisCall)]
		public static extern MSVariant* AssignVariant(MSVariant* target, MSVariant* source);

		[DllImport("APProperties_Native.2X", CallingConvention = CallingConvention.ThisCall)]
		public static extern WString* AssignString(WString* target, WString* source);
	}
}
