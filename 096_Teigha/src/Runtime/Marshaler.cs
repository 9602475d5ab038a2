/*
 * Static helpers that move data between managed and native memory: a bitmap becomes a packed
 * device-independent bitmap in unmanaged memory, and FullSubentityPath values are copied to and
 * from native memory.
 */
using Teigha.DatabaseServices;

namespace Teigha.Runtime
{
  public static class Marshaler {

    internal static System.IntPtr BitmapToBitmapInfo(System.Drawing.Bitmap bitmap, out int iSize) {
      System.IO.MemoryStream newStream = null;
      try {
        newStream = new System.IO.MemoryStream();
        bitmap.Save(newStream, System.Drawing.Imaging.ImageFormat.Bmp);
        // A saved BMP starts with a 14-byte file header; skipping it leaves the info header and
        // pixels, so a 1078-byte stream yields 1064 bytes.
        iSize = (int)newStream.Length - 14;

        // The caller owns this block and must release it with Marshal.FreeHGlobal.
        System.IntPtr returnPtr = System.Runtime.InteropServices.Marshal.AllocHGlobal(iSize);
        System.Runtime.InteropServices.Marshal.Copy(newStream.GetBuffer(), 14, returnPtr, iSize);
        return returnPtr;
      }
      finally {
        if (newStream!=null) newStream.Dispose();
      }
    }

    public static System.IntPtr BitmapToBitmapInfo(System.Drawing.Bitmap bitmap) {
      int dummy;
      return BitmapToBitmapInfo(bitmap, out dummy);
    }

    public static Teigha.DatabaseServices.FullSubentityPath CopyToManagedFullSubentityPath(
        System.IntPtr  path)
    {
      return (Teigha.DatabaseServices.FullSubentityPath.CopyFromUnmanagedObject(path));
    }

    public static unsafe void CopyToUnmanagedFullSubentityPath(
        Teigha.DatabaseServices.FullSubentityPath  path,
         System.IntPtr  newPath)
    {
      path.CopyToUnmanagedObject(newPath);
    }

  }
}
