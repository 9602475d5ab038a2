/*
 * Wraps a native default attach options record behind the same IAttachOptions interface. Display
 * values, gamma, contrast, brightness and the user Z value map to fields of the record. Most
 * boolean options, GeoPriority and the Z source share one state bit field; each is read by
 * shifting, and each write replaces only its own bits. The level name is translated between
 * display and internal names by scanning the active model's levels. Members with no field in the
 * record return constants and discard writes.
 */
using Bentley.Ustn.Raster;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Bentley.Internal.MicroStation;
using Bentley.MicroStation;

namespace Bentley.RasterManager
{
  unsafe public class MRasterAttachOptions : IAttachOptions, IDisposable
  {
    /// <summary>
    /// Every member dereferences this pointer without a check, and nothing here frees it, so the
    /// record must outlive the wrapper.
    /// </summary>
    defaultAttachOptions* m_pOpt;

    /// <summary>The size of the native record's name buffer, in characters with the terminator.</summary>
    private const int NameLength = 512;

    public MRasterAttachOptions (defaultAttachOptions* pOpt)
    {
      this.m_pOpt = pOpt;
    }

    public virtual bool Binary
    {
      get
      {
        return false;
      }
    }

    public virtual bool HasDEMFilters
    {
      get
      {
        return false;
      }
    }

    public virtual bool IsBingMapsRaster
    {
      get
      {
        return false;
      }
    }

    /// <summary>
    /// This returns true for ATTACHMENT and for the raw values 4 and 5, and false for every other
    /// value.
    /// </summary>
    public virtual bool get_Capability (GEOCAPABILITY cap)
    {
      bool capable = false;
      if (cap == GEOCAPABILITY.ATTACHMENT || (int) cap > 3 && (int) cap <= 5)
        capable = true;
      return capable;
    }

    public virtual int Style
    {
      get
      {
        return this.m_pOpt->display.style;
      }
      set
      {
        this.m_pOpt->display.style = value;
      }
    }

    public virtual uint Weight
    {
      get
      {
        // The record stores weight as int, so under unchecked casts a negative stored weight reads
        // back as a large unsigned value.
        return (uint) this.m_pOpt->display.weight;
      }
      set
      {
        this.m_pOpt->display.weight = (int) value;
      }
    }

    public virtual int Class
    {
      get
      {
        return this.m_pOpt->display.elementClass;
      }
      set
      {
        this.m_pOpt->display.elementClass = value;
      }
    }

    public virtual int Priority
    {
      get
      {
        return this.m_pOpt->display.priority;
      }
      set
      {
        this.m_pOpt->display.priority = value;
      }
    }

    public virtual int DisplayPlane
    {
      get
      {
        return this.m_pOpt->display.displayPriorityPlane;
      }
      set
      {
        this.m_pOpt->display.displayPriorityPlane = value;
      }
    }

    public virtual bool Transparency
    {
      get
      {
        return false;
      }
      set
      {
      }
    }

    public virtual bool PlaceInteractively
    {
      get
      {
        // The bits of state are assigned as follows: bit 0 GeoPriority, 1 PlaceInteractively, 2
        // ReadOnly, 3 OpenAttachOptionsDialog, 4 Invert, 5 Print, 6 PrintInvert, 7 Clip, 8
        // Snappable, 9 GCSInheritedFromModel, 10 Draping, 11 to 13 DefaultZValueFrom, and 14
        // Locked.
        return (this.m_pOpt->state >> 1 & 1) != 0;
      }
      set
      {
        // The expression state ^ ((new ^ state) & mask) replaces only the masked bits. For
        // example, with state 6 (binary 110) and value false: (0 ^ 6) & 2 = 2, then 6 ^ 2 = 4,
        // which clears bit 1 and keeps bit 2. The other flag setters follow the same pattern.
        this.m_pOpt->state = this.m_pOpt->state ^ ((value ? 1 : 0) << 1 ^ this.m_pOpt->state) & 2;
      }
    }

    public virtual bool OpenAttachOptionsDialog
    {
      get
      {
        return (this.m_pOpt->state >> 3 & 1) != 0;
      }
      set
      {
        this.m_pOpt->state = this.m_pOpt->state ^ ((value ? 1 : 0) << 3 ^ this.m_pOpt->state) & 8;
      }
    }

    public virtual bool ReadOnly
    {
      get
      {
        return (this.m_pOpt->state >> 2 & 1) != 0;
      }
      set
      {
        this.m_pOpt->state = this.m_pOpt->state ^ ((value ? 1 : 0) << 2 ^ this.m_pOpt->state) & 4;
      }
    }

    public virtual string Description
    {
      get
      {
        return null;
      }
      set
      {
      }
    }

    public virtual string LogicalName
    {
      get
      {
        return null;
      }
    }

    /// <summary>
    /// Nothing is stored, and 32768 is returned for every name. LogicalName above always reads
    /// null.
    /// </summary>
    public virtual int SetLogicalName (string val)
    {
      return 32768;
    }

    public virtual int GeoPriority
    {
      get
      {
        // The record holds only two priorities: bit 0 clear reads as 1, and bit 0 set reads as 4.
        return (this.m_pOpt->state & 1) == 0 ? 1 : 4;
      }
      set
      {
        // Only 4 sets the bit and every other value clears it, so writing 2 or 3 reads back as 1.
        uint stateBit = value == 4 ? 1U : 0U;
        this.m_pOpt->state = this.m_pOpt->state ^ ((int) stateBit ^ this.m_pOpt->state) & 1;
      }
    }

    public virtual int DefaultZValueFrom
    {
      get
      {
        // Three bits hold the Z source, so it ranges from 0 to 7.
        return this.m_pOpt->state >> 11 & 7;
      }
      set
      {
        // The mask 14336 is 7 shifted left by 11, so only the low three bits of value survive. For
        // example, writing 9 stores 1.
        this.m_pOpt->state = this.m_pOpt->state ^ (value << 11 ^ this.m_pOpt->state) & 14336;
      }
    }

    public virtual double UserDefinedDefaultZValue
    {
      get
      {
        return this.m_pOpt->userDefinedDefaultZValue;
      }
      set
      {
        this.m_pOpt->userDefinedDefaultZValue = value;
      }
    }

    public virtual int BMLayer
    {
      get
      {
        return 0;
      }
      set
      {
      }
    }

    public virtual int Contrast
    {
      get
      {
        // Rounds half away from zero because the int cast truncates toward zero, so 12.6 gives 13
        // and -12.6 gives -13. Brightness below does the same.
        double p = RasterManager.rlUtilUnits_getPercentFromSignedRange (this.m_pOpt->contrast);
        double rounded = p >= 0.0 ? p + 0.5 : p - 0.5;
        return (int) rounded;
      }
      set
      {
        this.m_pOpt->contrast = RasterManager.rlUtilUnits_getSignedRangeFromPercent (value);
      }
    }

    public virtual int Brightness
    {
      get
      {
        double p = RasterManager.rlUtilUnits_getPercentFromSignedRange (this.m_pOpt->brightness);
        double rounded = p >= 0.0 ? p + 0.5 : p - 0.5;
        return (int) rounded;
      }
      set
      {
        this.m_pOpt->brightness = RasterManager.rlUtilUnits_getSignedRangeFromPercent (value);
      }
    }

    public virtual int BackgroundIndex
    {
      get
      {
        // This returns a fixed 1 and discards writes. Color, Tint, Index0, Index1, Level and
        // BMLayer likewise return 0 and discard writes.
        return 1;
      }
      set
      {
      }
    }

    public virtual bool Invert
    {
      get
      {
        return (this.m_pOpt->state >> 4 & 1) != 0;
      }
      set
      {
        this.m_pOpt->state = this.m_pOpt->state ^ ((value ? 1 : 0) << 4 ^ this.m_pOpt->state) & 16;
      }
    }

    public virtual bool Print
    {
      get
      {
        return (this.m_pOpt->state >> 5 & 1) != 0;
      }
      set
      {
        this.m_pOpt->state = this.m_pOpt->state ^ ((value ? 1 : 0) << 5 ^ this.m_pOpt->state) & 32;
      }
    }

    public virtual bool PrintInvert
    {
      get
      {
        return (this.m_pOpt->state >> 6 & 1) != 0;
      }
      set
      {
        this.m_pOpt->state = this.m_pOpt->state ^ ((value ? 1 : 0) << 6 ^ this.m_pOpt->state) & 64;
      }
    }

    public virtual double DisplayGamma
    {
      get
      {
        return this.m_pOpt->gamma.display;
      }
      set
      {
        this.m_pOpt->gamma.display = value;
      }
    }

    public virtual double PrintGamma
    {
      get
      {
        return this.m_pOpt->gamma.print;
      }
      set
      {
        this.m_pOpt->gamma.print = value;
      }
    }

    public virtual bool Clip
    {
      get
      {
        return (this.m_pOpt->state >> 7 & 1) != 0;
      }
      set
      {
        this.m_pOpt->state = this.m_pOpt->state ^ ((value ? 1 : 0) << 7 ^ this.m_pOpt->state) & 128;
      }
    }

    public virtual bool Snappable
    {
      get
      {
        return (this.m_pOpt->state >> 8 & 1) != 0;
      }
      set
      {
        this.m_pOpt->state = this.m_pOpt->state ^ ((value ? 1 : 0) << 8 ^ this.m_pOpt->state) & 256;
      }
    }

    public virtual bool Locked
    {
      get
      {
        return (this.m_pOpt->state >> 14 & 1) != 0;
      }
      set
      {
        this.m_pOpt->state = this.m_pOpt->state ^ ((value ? 1 : 0) << 14 ^ this.m_pOpt->state) & 16384;
      }
    }

    public virtual bool Draping
    {
      get
      {
        return (this.m_pOpt->state >> 10 & 1) != 0;
      }
      set
      {
        this.m_pOpt->state = this.m_pOpt->state ^ ((value ? 1 : 0) << 10 ^ this.m_pOpt->state) & 1024;
      }
    }

    public virtual bool GCSInheritedFromModel
    {
      get
      {
        return (this.m_pOpt->state >> 9 & 1) != 0;
      }
      set
      {
        this.m_pOpt->state = this.m_pOpt->state ^ ((value ? 1 : 0) << 9 ^ this.m_pOpt->state) & 512;
      }
    }

    public virtual int Color
    {
      get
      {
        return 0;
      }
      set
      {
      }
    }

    public virtual int Tint
    {
      get
      {
        return 0;
      }
      set
      {
      }
    }

    public virtual int Index1
    {
      get
      {
        return 0;
      }
      set
      {
      }
    }

    public virtual int Index0
    {
      get
      {
        return 0;
      }
      set
      {
      }
    }

    public virtual int Level
    {
      get
      {
        return 0;
      }
      set
      {
      }
    }

    public virtual string LevelName
    {
      get
      {
        // This reads the null-terminated characters starting at the record's first byte. If a
        // level in the active model has that internal name, its display name is returned;
        // otherwise the raw text comes back unchanged.
        string str = new string((char*)this.m_pOpt);
        LevelEnumerator levelEnumerator = new LevelEnumerator(ModelReference.Active, true);
        while (levelEnumerator.MoveNext())
        {
          Level current = levelEnumerator.Current;
          if (current.Name == str)
          {
            str = current.DisplayName;
            break;
          }
        }
        if (levelEnumerator != null)
          ((IDisposable)levelEnumerator).Dispose();
        return str;
      }
      set
      {
        // This is the inverse lookup: a display name is swapped for the matching level's internal
        // name. A value that matches no display name is stored as given, and if names repeat the
        // first match wins.
        LevelEnumerator levelEnumerator = new LevelEnumerator(ModelReference.Active, true);
        string levelName = value;
        while (levelEnumerator.MoveNext())
        {
          Level current = levelEnumerator.Current;
          if (current.DisplayName == value)
          {
            levelName = current.Name;
            break;
          }
        }
        // The copy includes the terminator; a name longer than the native buffer is cut to fit it.
        IntPtr ptr = Marshal.StringToHGlobalUni(levelName.Length < NameLength ? levelName : levelName.Substring(0, NameLength - 1));
        // For example, a 600-character name is cut to 511 characters, so with its terminator it
        // fills exactly the 512-character buffer.
        char* source = (char*) ptr.ToPointer();
        char* target = this.m_pOpt->name;
        char ch;
        do
        {
          ch = *source;
          *target = ch;
          source++;
          target++;
        }
        while (ch != 0);
        // The block is freed only after the copy, because the loop reads directly from it.
        Marshal.FreeHGlobal(ptr);
        if (levelEnumerator != null)
          ((IDisposable)levelEnumerator).Dispose();
      }
    }

    [IndexerName("ViewState")]
    public virtual bool this[int viewNumber]
    {
      get
      {
        // viewNumber indexes the fixed viewFlags buffer as given, so callers must keep it within
        // that buffer. Any non-zero byte reads as true, and writes store 1 or 0.
        return this.m_pOpt->viewFlags[viewNumber] != 0;
      }
      set
      {
        this.m_pOpt->viewFlags[viewNumber] = (sbyte) (value ? 1 : 0);
      }
    }

    /// <summary>
    /// Nothing is released here; the native record is left to whoever supplied the pointer.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
    }

    public void Dispose()
    {
      this.Dispose(true);
      GC.SuppressFinalize(this);
    }
  }
}
