/*
 * Exposes a native DWF export parameter block to managed code: every property reads or writes a
 * field of the unmanaged struct that GetImpObj returns, so a change lands in native memory at
 * once, and only the pal buffer pointer is kept on the managed side. Colors cross the boundary
 * packed into one uint, with alpha in the top byte, then blue, then green, and red in the lowest
 * byte. The page data list lives inside the native struct at byte offset 64. It is walked by
 * pointer stepping between its begin and end helpers.
 */
using System;
using Teigha.Runtime;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using Teigha.DatabaseServices;
using Teigha.GraphicsSystem;
using Teigha.Geometry;

namespace Teigha.Export_Import
{
  [Wrapper("DwExportParams")]
  public sealed unsafe partial class mDwfExportParams : DisposableWrapper
  {
    /// <summary>
    /// Reinterprets the wrapped handle as the native parameter struct; every accessor below
    /// dereferences the pointer it returns.
    /// </summary>
    internal unsafe DwExportParams* GetImpObj()
    {
      return (DwExportParams*)UnmanagedObject.ToPointer();
    }

    /// <summary>
    /// Holds the buffer most recently allocated by the Palette setter, which is also the pointer
    /// handed to the native struct.
    /// </summary>
    internal unsafe uint *pal;

    public bool UseHLR
    {
      get { return GetImpObj()->DwExportParams_mUseHLR; }
      set { GetImpObj()->DwExportParams_mUseHLR = value; }
    }

    public bool ExportInvisibleLayers
    {
      get { return GetImpObj()->DwExportParams_mExportInvisibleLayers; }
      set { GetImpObj()->DwExportParams_mExportInvisibleLayers = value; }
    }

    public bool ForceInitialViewToExtents
    {
      get { return GetImpObj()->DwExportParams_mForceInitialViewToExtents; }
      set { GetImpObj()->DwExportParams_mForceInitialViewToExtents = value; }
    }

    public bool SkipLayerInfo
    {
      get { return GetImpObj()->DwExportParams_mSkipLayerInfo; }
      set { GetImpObj()->DwExportParams_mSkipLayerInfo = value; }
    }

    public bool SkipNamedViewsInfo
    {
      get { return GetImpObj()->DwExportParams_mSkipNamedViewsInfo; }
      set { GetImpObj()->DwExportParams_mSkipNamedViewsInfo = value; }
    }

    public bool InkedArea
    {
      get { return GetImpObj()->DwExportParams_mInkedArea; }
      set { GetImpObj()->DwExportParams_mInkedArea = value; }
    }

    public bool ColorMapOptimize
    {
      get { return GetImpObj()->DwExportParams_mColorMapOptimize; }
      set { GetImpObj()->DwExportParams_mColorMapOptimize = value; }
    }

    public bool RGBToJpeg
    {
      get { return GetImpObj()->DwExportParams_mRGBToJpeg; }
      set { GetImpObj()->DwExportParams_mRGBToJpeg = value; }
    }

    public bool ExportInvisibleText
    {
      get { return GetImpObj()->DwExportParams_mExportInvisibleText; }
      set { GetImpObj()->DwExportParams_mExportInvisibleText = value; }
    }

    public int Xsize
    {
      get { return GetImpObj()->DwExportParams_mXsize; }
      set { GetImpObj()->DwExportParams_mXsize = value; }
    }

    public int Ysize
    {
      get { return GetImpObj()->DwExportParams_mYsize; }
      set { GetImpObj()->DwExportParams_mYsize = value; }
    }

    public ushort MaxRasterResolution
    {
      get { return GetImpObj()->DwExportParams_mMaxRasterResolution; }
      set { GetImpObj()->DwExportParams_mMaxRasterResolution = value; }
    }

    public uint MaxPointsInPolygon
    {
      get { return GetImpObj()->DwExportParams_mMaxPointsInPolygon; }
      set { GetImpObj()->DwExportParams_mMaxPointsInPolygon = value; }
    }

    public Database Database
    {
      get
      {
        // Wraps the stored native database pointer in a new Database on each read, passing true
        // for autoDelete.
        return new Database((IntPtr)GetImpObj()->DwExportParams_mDatabase, true);
      }
      set
      {
        GetImpObj()->DwExportParams_mDatabase = value.GetImpObj();
      }
    }

    public Color BackgroundColor
    {
      get
      {
        uint color = GetImpObj()->DwExportParams_mBackgroundColor;
        // Unpacks alpha from bits 24-31, red from bits 0-7, green from bits 8-15 and blue from
        // bits 16-23; for example 0xFF302010 yields A=255, R=0x10, G=0x20, B=0x30.
        return Color.FromArgb((Byte)(color >> 24) & 0xFF, (Byte)color & 0xFF,
                       (Byte)(color >> (8)) & 0xFF, (Byte)(color >> 16) & 0xFF);
      }
      set
      {
        uint color;
        // Builds the layout the getter reads by shifting alpha up through blue and green before
        // ORing red into the low byte: A=255, B=0x30, G=0x20, R=0x10 gives 0xFF00, then 0xFF3000,
        // then 0xFF302000, then 0xFF302010.
        uint alpha = ((uint)value.A) << 8;
        uint blue = (value.B | alpha) << 8;
        uint green = (value.G | blue) << 8;
        color = value.R | green;
        GetImpObj()->DwExportParams_mBackgroundColor = color;
      }
    }

    public Color[] Palette
    {
      set
      {
        int length = value.Length;
        uint *num;
        // Requests four bytes per entry; up to 1073741823 entries the shifted byte count still
        // fits in a uint, and beyond that the request is capped at uint.MaxValue; an empty array
        // requests zero bytes.
        if ((uint)length <= 1073741823U)
          num = (uint*)Teigha.Runtime.OdRxMemoryManager.odrxAlloc((uint)(length << 2));
        else
          num = (uint*)Teigha.Runtime.OdRxMemoryManager.odrxAlloc(uint.MaxValue);
        // Each assignment allocates a fresh buffer and replaces pal with it.
        pal = num;
        for (int index = 0; index < length; ++index)
        {
          // Packs each color exactly as the BackgroundColor setter does, one uint per array index.
          uint alpha = ((uint)value[index].A) << 8;
          uint blue = (value[index].B | alpha) << 8;
          uint green = (value[index].G | blue) << 8;
          *(pal + index) = value[index].R | green;
        }
        // The property has no getter, so the palette cannot be read back through this wrapper.
        GetImpObj()->DwExportParams_mPalette = pal;
      }
    }

    public DwfFormat Format
    {
      get { return GetImpObj()->DwExportParams_mFormat; }
      set { GetImpObj()->DwExportParams_mFormat = value; }
    }

    public DwfVersion Version
    {
      get { return GetImpObj()->DwExportParams_mVersion; }
      set { GetImpObj()->DwExportParams_mVersion = value; }
    }

    public DwfPageDataCollection PageData
    {
      get
      {
        DwfPageData *element;
        DwfPageDataCollection collection = new DwfPageDataCollection();
        // The page data array sits 64 bytes into the native struct; when begin equals end the
        // array is empty and an empty collection is returned.
        element = PageDataBegin((DwfPageDataArray *)((byte *)GetImpObj() + 64 /* 0x00000040 */));
        if (element != PageDataEnd((DwfPageDataArray *)((byte *)GetImpObj() + 64 /* 0x00000040 */)))
        {
          do
          {
            IntPtr res = (IntPtr)element;
            // Each wrapper points directly at its native array element and is created with
            // autoDelete false.
            collection.Add(new DWFPageData(res, false));
            // Advances by a fixed 76-byte stride per element until the pointer reaches the array's
            // end.
            element = (DwfPageData *)((byte *)element + 76);
          }
          while (element != PageDataEnd((DwfPageDataArray *)((byte *)GetImpObj() + 64 /* 0x00000040 */)));
        }
        return collection;
      }
      set
      {
        IEnumerator enumerator = value.GetEnumerator();
        try
        {
          while (enumerator.MoveNext())
          {
            DWFPageData current = (DWFPageData)enumerator.Current;
            // Appends each item to the native array without clearing it first, so assigning twice
            // accumulates entries.
            PageDataAppend((DwfPageDataArray *)((byte *)GetImpObj() + 64 /* 0x00000040 */), current.GetImpObj());
          }
        }
        finally
        {
          // Disposes the enumerator only when it implements IDisposable, as a foreach over a
          // non-generic collection would.
          if (enumerator is IDisposable)
            ((IDisposable)enumerator).Dispose();
        }
      }
    }
  }
}
