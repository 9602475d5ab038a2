/*
 * Turns an enum-to-text dictionary into a flat object array and maps a display text back to its
 * enum key.
 */
using System;
using System.Collections.Generic;

namespace SysaNix
{
    public class CPEnumHelper<T>
    {
        public static object[] DictionaryToObjects(Dictionary<T,string> dictionary)        
        {
            // Keys and texts alternate, so 3 entries give 6 slots: key0, text0, key1, text1, key2,
            // text2.
            object[] obj = new object[2*dictionary.Count];
            int i = 0;
            foreach (KeyValuePair<T, string> kvp in dictionary)
            {
                obj[i++] = kvp.Key;
                obj[i++] = kvp.Value;
            }

            return obj;
        }

        public static T GetKey(Dictionary<T, string> dictionary, string value)
        {
            // ContainsValue needs an exact match; the loop then returns the first key matching
            // while ignoring case. Any miss throws IndexOutOfRangeException.
            if (dictionary.ContainsValue(value))
            {
                foreach (KeyValuePair<T, string> kvp in dictionary)
                {
                    if (kvp.Value.ToUpper() == value.ToUpper())
                        return kvp.Key;
                }
            }

            throw new IndexOutOfRangeException();
        }

    }
}
