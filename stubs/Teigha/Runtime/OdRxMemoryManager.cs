// Stand-in for the DWG library: the native allocator the wrappers hand buffers to the native side with.
namespace Teigha.Runtime
{
    public static class OdRxMemoryManager
    {
        public static unsafe void* odrxAlloc(uint size)
        {
            return System.Runtime.InteropServices.Marshal.AllocHGlobal(new System.IntPtr(size)).ToPointer();
        }

        public static unsafe void odrxFree(void* p)
        {
            System.Runtime.InteropServices.Marshal.FreeHGlobal(new System.IntPtr(p));
        }
    }
}
