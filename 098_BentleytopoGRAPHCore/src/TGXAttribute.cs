/*
 * Reads data attached to MicroStation elements: a GUID from an XAttribute's raw bytes,
 * construction data bytes, and a text string for an element id. The generic helpers load the
 * construction data bytes into a new CPObject-derived instance through ReadFromMemory. The three
 * ReadConstructionDataIntoObject overloads differ only in how they locate the data, and they share
 * the same empty-data rule.
 */
using System;
using System.Runtime.InteropServices;
using SysaNix;

using Bentley.Internal.MicroStation.Elements;
using Bentley.MicroStation;


namespace Bentley.topoGRAPH.Core
   {
   public partial class TGXAttribute
       {
        public static System.Guid GetProjectGuid(Bentley.Internal.MicroStation.Elements.XAttribute xattr)
        {
            // The Guid constructor needs exactly 16 bytes; any other length throws.
            Guid id = new Guid(xattr.ReadRawData());
            return id;
        }

       public static ushort _MinorId = 0x0A;

        public static unsafe byte[] ReadConstructionData(uint filePosition, ITGModel model)
        {
            // Resolves the element ref from the model's ref and the file position, then reads
            // through the element-ref overload.
            return ReadConstructionData(mdlModelRef_getElementRef(model.GetModelRef(), filePosition));
        }

        public static T ReadConstructionDataIntoObject<T>(uint filePosition, ITGModel model)
           where T : CPObject, new()
       {
           var conGeomArray = ReadConstructionData(filePosition, model);
           // Null or empty data returns default(T) instead of an object with nothing read into it.
           if (conGeomArray == null || conGeomArray.Length == 0)
               return default(T);

           T constructionGeom = new T();
           constructionGeom.ReadFromMemory(conGeomArray);
           return constructionGeom;
       }

        public static T ReadConstructionDataIntoObject<T>(ITGModel model, ulong elementId)
            where T: CPObject, new()
        {
            var conGeomArray = ReadConstructionData(model, elementId);
            if (conGeomArray == null || conGeomArray.Length == 0)
                return default(T);

            T constructionGeom = new T();
            constructionGeom.ReadFromMemory(conGeomArray);
            return constructionGeom;
        }

        public static unsafe T ReadConstructionDataIntoObject<T>(IElementRef* elementRef)
            where T : CPObject, new()
        {
            var conGeomArray = ReadConstructionData(elementRef);
            if (conGeomArray == null || conGeomArray.Length == 0)
                return default(T);

            T constructionGeom = new T();
            constructionGeom.ReadFromMemory(conGeomArray);
            return constructionGeom;
        }

	    public unsafe static string GetDataIDString(ulong theElementId)
		{
			// Looks in the active model's cache only, not in any model passed by the caller.
			var elementRefPtr = dgnCache_findElemByID(mdlModelRef_getCache(mdlModelRef_getActive()), theElementId);
			var dataIDString = "";

			if (elementRefPtr != null)
			{
				// The element is highlighted while its text is extracted and undrawn afterwards,
				// so both calls stay paired inside this branch.
				el_hilite_drawNewElement(elementRefPtr);

				var elementPtr = el_unconstElm(elementRefPtr);
				// calloc zero-fills 1024 bytes. The text is used only when extraction returns 0;
				// otherwise the empty string stays.
				var asciiString = (sbyte*)calloc(1024, sizeof(sbyte));
				if (mdlText_extractString(asciiString, elementPtr) == 0)
				{
					dataIDString = new string(asciiString);
				}

				// Free the resources.
				free(asciiString);
				el_hilite_undrawNewElement(elementRefPtr);
			}

			return dataIDString;
		}

		public static string GetDataIDString(ITGModel model, ulong theelementid)
		{
			Text e;
			var m = model.GetModelReference().DgnModelRefIntPtr;
			// The as cast yields null for an element that is not Text, which leaves the result
			// empty.
			e = Element.FromElementID(theelementid, m) as Text;

			var DataIDString = "";
			if(e!=null)
				DataIDString = e.TextString;
			return DataIDString;
		}
   }
}
