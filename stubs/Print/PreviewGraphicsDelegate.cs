// Stand-in for the print API: delegate PreviewGraphicsDelegate.
using System;

namespace Bentley.MicroStation.Print
{
    public delegate void PreviewGraphicsDelegate(byte[] graphics);
}
