using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Bentley.MicroStation.XmlInstanceApi;
using Xunit;

namespace XmlInstanceApiNative.Tests
{
    public unsafe class HandleBridgeTests
    {
        /// <summary>A native wide string of up to seven characters, held inline at +4 (length +20, capacity 7 at +24).</summary>
        private static Bentley.WString* InlineWString (IntPtr block, string text)
        {
            for (int i = 0; i < text.Length; i++)
                ((char*)(block + 4))[i] = text[i];
            ((char*)(block + 4))[text.Length] = '\0';
            *(int*)(block + 20) = text.Length;
            *(int*)(block + 24) = 7;
            return (Bentley.WString*)block;
        }

        /// <summary>Native id-cache and string-list structs keep their managed objects in 32-bit GCHandle slots.</summary>
        [Fact]
        public void IdCacheAndStringListsLiveBehindTheirHandleSlots ()
        {
            IntPtr cacheBlock = Marshal.AllocHGlobal (12), text = Marshal.AllocHGlobal (28);
            IntPtr list1 = Marshal.AllocHGlobal (8), list2 = Marshal.AllocHGlobal (8);
            try
            {
                var cache = (Bentley.XMLInstanceAPI.Native.XmlInstanceIdCache*)cacheBlock;
                IdCacheStorage* slot = (IdCacheStorage*)(cacheBlock + 8);
                XmlInstanceIdCache managed = new XmlInstanceIdCache ();
                Module1.SetIdCacheValue (Module1.InitIdCacheHandle (slot), managed);
                Assert.Same (managed, Module1.GetIdCache (cache));
                managed.AddEntry ("user1", "dgn1");
                Assert.True (Module1.HasDgnInstanceId (cache, InlineWString (text, "dgn1")));
                Assert.True (Module1.HasUserInstanceId (cache, InlineWString (text, "user1")));
                Module1.RemoveIdCacheEntry (cache, InlineWString (text, "user1"));
                Assert.False (Module1.HasUserInstanceId (cache, InlineWString (text, "user1")));
                Module1.FreeIdCacheHandle (slot);
                Assert.Equal (0, *(int*)slot);

                var first = (Bentley.XMLInstanceAPI.Native.StringListHandle*)list1;
                var second = (Bentley.XMLInstanceAPI.Native.StringListHandle*)list2;
                Module1.InitStringListHandle ((StringListStorage*)(list1 + 4), new List<string> { "a" });
                Module1.InitStringListHandle ((StringListStorage*)(list2 + 4), new List<string> { "b", "c" });
                Assert.Equal (3, Module1.AppendStringList (first, second));
                // Assignment shares the list: an item added through one handle shows through both.
                Module1.AssignStringList (second, first);
                Module1.GetStringList ((StringListStorage*)(list1 + 4)).Add ("d");
                Assert.Equal (4, Module1.GetStringListCount (second));
                Module1.FreeStringListHandle ((StringListStorage*)(list1 + 4));
                Module1.FreeStringListHandle ((StringListStorage*)(list2 + 4));
            }
            finally
            {
                Marshal.FreeHGlobal (cacheBlock);
                Marshal.FreeHGlobal (text);
                Marshal.FreeHGlobal (list1);
                Marshal.FreeHGlobal (list2);
            }
        }
    }
}
