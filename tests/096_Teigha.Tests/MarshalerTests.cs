using System;
using System.Drawing;
using System.Runtime.InteropServices;
using Teigha.Geometry;
using Teigha.Runtime;
using Xunit;

namespace Teigha.Tests
{
    public class MarshalerTests
    {
        [Fact]
        public void BitmapToBitmapInfoGivesTheBmpWithoutItsFileHeader ()
        {
            using (var bitmap = new Bitmap (3, 2)) {
                bitmap.SetPixel (0, 0, Color.Red);
                var bmp = new System.IO.MemoryStream ();
                bitmap.Save (bmp, System.Drawing.Imaging.ImageFormat.Bmp);
                byte[] file = bmp.ToArray ();

                IntPtr info = Marshaler.BitmapToBitmapInfo (bitmap);
                try {
                    var bytes = new byte[file.Length - 14];
                    Marshal.Copy (info, bytes, 0, bytes.Length);
                    Assert.Equal (file[14], bytes[0]);
                    Assert.Equal (3, Marshal.ReadInt32 (info, 4));     // BITMAPINFOHEADER: width, height
                    Assert.Equal (2, Marshal.ReadInt32 (info, 8));
                    Assert.Equal (new ArraySegment<byte> (file, 14, file.Length - 14), bytes);
                } finally {
                    Marshal.FreeHGlobal (info);
                }
            }
        }
    }

    public class UnsupportedClassTests
    {
        [Fact]
        public void CurveCurveIntersectorsThrowNotImplementedYet ()
        {
            var e2 = Assert.Throws<Teigha.Runtime.Exception> (() => new CurveCurveIntersector2d ().Set (null, null));
            Assert.Equal (ErrorStatus.NotImplementedYet, e2.ErrorStatus);
            var e3 = Assert.Throws<Teigha.Runtime.Exception> (() => new CurveCurveIntersector3d ().GetIntersectionPoint (0));
            Assert.Equal (ErrorStatus.NotImplementedYet, e3.ErrorStatus);
            Assert.Equal ("Unsupported class!", Assert.Throws<Teigha.Runtime.Exception> (() => CurveCurveIntersector3d.Create (IntPtr.Zero, false)).Message);
        }
    }
}
