/*
 * Wraps a native PDF export parameter block the same way the DWF wrapper does: each property reads
 * or writes a field of the unmanaged struct from GetImpObj. Colors are packed into a uint as
 * alpha, blue, green and red from the high byte to the low byte. Layout names and page parameters
 * are native arrays embedded at byte offsets 12 and 16. Each is walked between its begin and end
 * helpers and copied into a new managed collection on every read.
 */
using System;
using Teigha.Runtime;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using Teigha.DatabaseServices;
using Teigha.GraphicsSystem;
using Teigha.Geometry;
using System.Collections.Specialized;

namespace Teigha.Export_Import
{
  [Wrapper("PDFExportParams")]
  public sealed unsafe partial class mPDFExportParams : DisposableWrapper
  {
    internal unsafe PDFExportParams* GetImpObj()
    {
      return (PDFExportParams*)UnmanagedObject.ToPointer();
    }

    internal unsafe uint *pal;

    public bool UseHLR
    {
      get { return GetImpObj()->PDFExportParams_mUseHLR; }
      set { GetImpObj()->PDFExportParams_mUseHLR = value; }
    }

    public bool EncodeStream
    {
      get { return GetImpObj()->PDFExportParams_mEncodeStream; }
      set { GetImpObj()->PDFExportParams_mEncodeStream = value; }
    }

    public Database Database
    {
      get
      {
        // Wraps the stored native database pointer in a new Database on each read, passing true
        // for autoDelete.
        return new Database((IntPtr)GetImpObj()->PDFExportParams_mDatabase, true);
      }
      set
      {
        GetImpObj()->PDFExportParams_mDatabase = value.GetImpObj();
      }
    }

    public PDFExportFlags Flags
    {
      get { return GetImpObj()->PDFExportParams_mFlags; }
      set { GetImpObj()->PDFExportParams_mFlags = value; }
    }

    public PDFExportVersions Versions
    {
      get { return GetImpObj()->PDFExportParams_mVersions; }
      set { GetImpObj()->PDFExportParams_mVersions = value; }
    }

    public Color BackgroundColor
    {
      get
      {
        uint color = GetImpObj()->PDFExportParams_mBackgroundColor;
        // Reverses the setter's packing: alpha comes from the top byte, red from the lowest, green
        // from bits 8-15 and blue from bits 16-23.
        return Color.FromArgb((Byte)(color >> 24) & 0xFF, (Byte)color & 0xFF,
                       (Byte)(color >> (8)) & 0xFF, (Byte)(color >> 16) & 0xFF);
      }
      set
      {
        uint color;
        // For A=0x80, B=1, G=2, R=3 the shifts give 0x8000, 0x800100, 0x80010200 and finally
        // 0x80010203.
        uint alpha = ((uint)value.A) << 8;
        uint blue = (value.B | alpha) << 8;
        uint green = (value.G | blue) << 8;
        color = value.R | green;
        GetImpObj()->PDFExportParams_mBackgroundColor = color;
      }
    }

    public Color[] Palette
    {
      set
      {
        int length = value.Length;
        uint *num;
        // Requests four bytes per color; above 1073741823 entries the shifted size would not fit
        // in a uint, so the request is capped at uint.MaxValue.
        if ((uint)length <= 1073741823U)
          num = (uint*)Teigha.Runtime.OdRxMemoryManager.odrxAlloc((uint)(length << 2));
        else
          num = (uint*)Teigha.Runtime.OdRxMemoryManager.odrxAlloc(uint.MaxValue);
        // Every assignment allocates a new buffer, replaces pal, and is then pointed to by the
        // native struct.
        pal = num;
        for (int index = 0; index < length; ++index)
        {
          uint alpha = ((uint)value[index].A) << 8;
          uint blue = (value[index].B | alpha) << 8;
          uint green = (value[index].G | blue) << 8;
          *(pal + index) = value[index].R | green;
        }
        GetImpObj()->PDFExportParams_mPalette = pal;
      }
    }

    public StringCollection Layouts
    {
      get
      {
        OdString *pStr;
        StringCollection collection = new StringCollection();
        // Layout names start 12 bytes into the native struct; an empty array gives an empty
        // collection.
        pStr = LayoutsBegin((OdStringArray *)((byte *)GetImpObj() + 12 /* 0x0000000C */));
        if (pStr != LayoutsEnd((OdStringArray *)((byte *)GetImpObj() + 12 /* 0x0000000C */)))
        {
          do
          {
            // The string(char*) constructor copies characters up to the first null, so each
            // managed name is a copy taken at read time; the pointer then steps 4 bytes to the
            // next element.
            collection.Add(new string((char *)pStr));
            pStr = (OdString *)((byte *)pStr + 4);
          }
          while (pStr != LayoutsEnd((OdStringArray *)((byte *)GetImpObj() + 12 /* 0x0000000C */)));
        }
        return collection;
      }
    }

    public PageParamsCollection PageParams
    {
      get
      {
        OdGsPageParams *element;
        PageParamsCollection collection = new PageParamsCollection();
        // Page parameters start 16 bytes into the native struct and are walked with a 48-byte
        // stride per element.
        element = PageParamsBegin((PageParamsArray *)((byte *)GetImpObj() + 16 /* 0x00000010 */));
        if (element != PageParamsEnd((PageParamsArray *)((byte *)GetImpObj() + 16 /* 0x00000010 */)))
        {
          do
          {
            IntPtr res = (IntPtr)element;
            // Wrappers point straight at the native elements and are created with autoDelete
            // false.
            collection.Add(new PageParams(res, false));
            element = (OdGsPageParams *)((byte *)element + 48);
          }
          while (element != PageParamsEnd((PageParamsArray *)((byte *)GetImpObj() + 16 /* 0x00000010 */)));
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
            PageParams current = (PageParams)enumerator.Current;
            // Appends each item to the native array without clearing it, so repeated assignments
            // accumulate entries.
            PageParamsAppend((PageParamsArray *)((byte *)GetImpObj() + 16 /* 0x00000010 */), current.GetImpObj());
          }
        }
        finally
        {
          if (enumerator is IDisposable)
            ((IDisposable)enumerator).Dispose();
        }
      }
    }
  }
}
