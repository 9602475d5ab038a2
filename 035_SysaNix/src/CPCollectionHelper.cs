/*
 * Writes and reads a List<T> in binary by calling each element's own public SerializeOut or
 * SerializeIn through reflection. The element count is written first as an Int32, which tells
 * SerializeIn how many elements to read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;

namespace SysaNix
{
    public class CPCollectionHelper<T>
    {
        public static void SerializeOut (List<T> collection, BinaryWriter binWriter)
        {
            binWriter.Write(collection.Count);
            Type t = typeof(T);
            MethodInfo mInfo = t.GetMethod("SerializeOut");
			object[] objParam = new object[1];
            objParam[0] = binWriter;
            foreach (T obj in collection)
				mInfo.Invoke(obj, objParam);
        }

        public static void SerializeIn(List<T> collection, BinaryReader binReader)
        {
            Type t = typeof(T);
			MethodInfo mInfo = t.GetMethod("SerializeIn");
			object[] objParam = new object[1];
            objParam[0] = binReader;

			collection.Clear();

			int nGeoms = binReader.ReadInt32();
			for (int i = 0; i < nGeoms; i++)
			{
				string assemblyName = t.AssemblyQualifiedName;
				// Each element is built with T's public parameterless constructor, then fills
				// itself from the reader.
				T geom = (T)System.Activator.CreateInstance(
				   System.Type.GetType(assemblyName));
				mInfo.Invoke(geom, objParam);
				collection.Add(geom);
			}
        }
    }
}
