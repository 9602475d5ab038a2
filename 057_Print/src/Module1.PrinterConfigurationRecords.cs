/*
 * Helpers for printer-configuration records held in native memory. One group moves or copies
 * arrays of fixed-size records and ints with raw pointer arithmetic: the record sizes are 56, 120,
 * 44, 104, 168 and 64 bytes. Another group builds record copies in place. The writers turn a
 * record's bytes into named properties of an IECInstance, such as "Forms[2].Margins.Left". Most
 * record fields come with a presence-flag byte; a set flag writes the value at a fixed offset, and
 * a clear flag in most writers nulls any existing value. Small accessors read 32-bit fields at
 * byte offsets 4 and 8 or compare a container size to zero.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using Bentley.ECObjects.Instance;
using Bentley.Geometry;
using Bentley.Ustn.Plot;

internal partial class Module1
{
  /// <summary>
  /// Compares the two cells as 32-bit values and returns true only when they differ. The byte is 1
  /// for equal values, and the double negation then returns false for it. Example: cells holding 7
  /// and 7 give equal = 1, so the result is false.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool AreIntsDifferent(std.IntCell* left, std.IntCell* _Right)
  {
    // Both cells are read as uint and then cast to int, so the test is a plain bitwise match of
    // the first four bytes of each cell.
    byte equal = (byte) ((int) *(uint *) left == (int) *(uint *) _Right ? 1 : 0);
    if ((equal == 0 ? 1 : 0) == 0)
      return false;
    else
      return true;
  }

  /// <summary>
  /// Writes the int that _Val points at into each of the _Count slots starting at _First. _Val is
  /// dereferenced on every pass, so it must stay valid for the whole loop. A count of zero makes
  /// end equal _First, and nothing is written.
  /// </summary>
  internal static unsafe void FillInts(int* _First, uint _Count, int* _Val)
  {
    int* current;
    int* end;
    // The end pointer is computed once from _Count, so the caller must make sure _First is
    // followed by at least _Count writable ints.
    for (current = _First, end = _First + _Count; current != end; current++)
      *current = *_Val;
  }

  /// <summary>
  /// Moves the ints in [_First, _Last) so that they end just before _Dest, and returns the new
  /// start of that block. The three tag parameters only choose this overload; they are not read.
  /// </summary>
  internal static unsafe int* MoveIntRangeBackward(
    int* _First,
    int* _Last,
    int* _Dest,
    std.random_access_iterator_tag iteratorCategory,
    std._Scalar_ptr_iterator_tag pointerCategory,
    std._Range_checked_iterator_tag rangeChecked)
  {
    // The element count comes from pointer subtraction. It is 4 bytes per int, so for 3 ints
    // byteCount is 12 and target is _Dest minus 12 bytes.
    int count = (int) (_Last - _First);
    int byteCount = count * 4;
    int* target = (int*) ((byte*) _Dest - byteCount);
    // memmove_s is used because the source and destination blocks may overlap. An empty range
    // skips the call and returns _Dest unchanged.
    if (count > 0)
      Module1.memmove_s(target, (uint) byteCount, _First, (uint) byteCount);
    return target;
  }

  /// <summary>
  /// Assigns custom-property records one at a time from the back of [_First, _Last) to the slots
  /// just before _Dest. Working from the back keeps the copy correct when the destination overlaps
  /// the source at a higher address. The method returns the lowest destination written, or _Dest
  /// itself for an empty range.
  /// </summary>
  internal static unsafe PrinterConfigurationCustomProperty* MoveCustomPropertiesBackward(
    PrinterConfigurationCustomProperty* _First,
    PrinterConfigurationCustomProperty* _Last,
    PrinterConfigurationCustomProperty* _Dest,
    std.random_access_iterator_tag iteratorCategory,
    std._Nonscalar_ptr_iterator_tag pointerCategory,
    std._Range_checked_iterator_tag rangeChecked)
  {
    if (_First != _Last)
    {
      do
      {
        // Each record is 56 bytes, so both cursors step down by that amount before each
        // assignment. Example: two records starting at address 1000 have _Last at 1112; the first
        // pass copies the record at 1056.
        _Last = (PrinterConfigurationCustomProperty*) ((long) _Last - 56L);
        _Dest = (PrinterConfigurationCustomProperty*) ((long) _Dest - 56L);
        Module1.AssignCustomProperty(_Dest, _Last);
      }
      while (_Last != _First);
    }
    return _Dest;
  }

  /// <summary>
  /// Same backward, element-wise assignment as the custom-property version, but for command
  /// records. Each step goes through AssignCommand rather than a byte copy.
  /// </summary>
  internal static unsafe PrinterConfigurationCommand* MoveCommandsBackward(
    PrinterConfigurationCommand* _First,
    PrinterConfigurationCommand* _Last,
    PrinterConfigurationCommand* _Dest,
    std.random_access_iterator_tag iteratorCategory,
    std._Nonscalar_ptr_iterator_tag pointerCategory,
    std._Range_checked_iterator_tag rangeChecked)
  {
    if (_First != _Last)
    {
      do
      {
        // Command records are 120 bytes wide. A range of three therefore spans 360 bytes, and the
        // result is _Dest minus 360 bytes.
        _Last = (PrinterConfigurationCommand*) ((long) _Last - 120L);
        _Dest = (PrinterConfigurationCommand*) ((long) _Dest - 120L);
        Module1.AssignCommand(_Dest, _Last);
      }
      while (_Last != _First);
    }
    return _Dest;
  }

  /// <summary>
  /// Backward element-wise assignment for program records. Each element is copied with
  /// AssignProgramWithName.
  /// </summary>
  internal static unsafe PrinterConfigurationProgram* MoveProgramsBackward(
    PrinterConfigurationProgram* _First,
    PrinterConfigurationProgram* _Last,
    PrinterConfigurationProgram* _Dest,
    std.random_access_iterator_tag iteratorCategory,
    std._Nonscalar_ptr_iterator_tag pointerCategory,
    std._Range_checked_iterator_tag rangeChecked)
  {
    if (_First != _Last)
    {
      do
      {
        // Program records step by 44 bytes. The loop ends once _Last has walked back to _First, so
        // the range length must be an exact multiple of 44.
        _Last = (PrinterConfigurationProgram*) ((long) _Last - 44L);
        _Dest = (PrinterConfigurationProgram*) ((long) _Dest - 44L);
        Module1.AssignProgramWithName(_Dest, _Last);
      }
      while (_Last != _First);
    }
    return _Dest;
  }

  /// <summary>
  /// Backward element-wise assignment for font-map records, copying each one through AssignFontMap.
  /// </summary>
  internal static unsafe PrinterConfigurationFontMap* MoveFontMapsBackward(
    PrinterConfigurationFontMap* _First,
    PrinterConfigurationFontMap* _Last,
    PrinterConfigurationFontMap* _Dest,
    std.random_access_iterator_tag iteratorCategory,
    std._Nonscalar_ptr_iterator_tag pointerCategory,
    std._Range_checked_iterator_tag rangeChecked)
  {
    if (_First != _Last)
    {
      do
      {
        // Font-map records are 104 bytes, which matches WriteFontMap reading its last field, a
        // double, at offset 96.
        _Last = (PrinterConfigurationFontMap*) ((long) _Last - 104L);
        _Dest = (PrinterConfigurationFontMap*) ((long) _Dest - 104L);
        Module1.AssignFontMap(_Dest, _Last);
      }
      while (_Last != _First);
    }
    return _Dest;
  }

  /// <summary>
  /// Backward element-wise assignment for form records, copying each one through AssignForm.
  /// </summary>
  internal static unsafe PrinterConfigurationForm* MoveFormsBackward(
    PrinterConfigurationForm* _First,
    PrinterConfigurationForm* _Last,
    PrinterConfigurationForm* _Dest,
    std.random_access_iterator_tag iteratorCategory,
    std._Nonscalar_ptr_iterator_tag pointerCategory,
    std._Range_checked_iterator_tag rangeChecked)
  {
    if (_First != _Last)
    {
      do
      {
        // Form records are 168 bytes. WriteForm reads fields up to offset 160 within that span.
        _Last = (PrinterConfigurationForm*) ((long) _Last - 168L);
        _Dest = (PrinterConfigurationForm*) ((long) _Dest - 168L);
        Module1.AssignForm(_Dest, _Last);
      }
      while (_Last != _First);
    }
    return _Dest;
  }

  /// <summary>
  /// Backward element-wise assignment for pen-map records, copying each one through AssignPenMap.
  /// </summary>
  internal static unsafe PrinterConfigurationPenMap* MovePenMapsBackward(
    PrinterConfigurationPenMap* _First,
    PrinterConfigurationPenMap* _Last,
    PrinterConfigurationPenMap* _Dest,
    std.random_access_iterator_tag iteratorCategory,
    std._Nonscalar_ptr_iterator_tag pointerCategory,
    std._Range_checked_iterator_tag rangeChecked)
  {
    if (_First != _Last)
    {
      do
      {
        // Pen-map records are 64 bytes. WritePenMap's last field is the int at offset 56.
        _Last = (PrinterConfigurationPenMap*) ((long) _Last - 64L);
        _Dest = (PrinterConfigurationPenMap*) ((long) _Dest - 64L);
        Module1.AssignPenMap(_Dest, _Last);
      }
      while (_Last != _First);
    }
    return _Dest;
  }

  /// <summary>
  /// Backward element-wise assignment for symbol-assign records. They use the same 64-byte stride
  /// as pen maps but their own AssignSymbolAssign.
  /// </summary>
  internal static unsafe PrinterConfigurationSymbolAssign* MoveSymbolAssignsBackward(
    PrinterConfigurationSymbolAssign* _First,
    PrinterConfigurationSymbolAssign* _Last,
    PrinterConfigurationSymbolAssign* _Dest,
    std.random_access_iterator_tag iteratorCategory,
    std._Nonscalar_ptr_iterator_tag pointerCategory,
    std._Range_checked_iterator_tag rangeChecked)
  {
    if (_First != _Last)
    {
      do
      {
        _Last = (PrinterConfigurationSymbolAssign*) ((long) _Last - 64L);
        _Dest = (PrinterConfigurationSymbolAssign*) ((long) _Dest - 64L);
        Module1.AssignSymbolAssign(_Dest, _Last);
      }
      while (_Last != _First);
    }
    return _Dest;
  }

  /// <summary>
  /// Builds a copy of *_Val in the raw storage at _Ptr using AssignCustomPropertyFields. A null
  /// _Ptr is accepted and does nothing. If the field copy throws, constructed stays false, and the
  /// finally block passes the address to Module1.delete before the exception moves on.
  /// </summary>
  internal static unsafe void ConstructCustomPropertyAt(PrinterConfigurationCustomProperty* _Ptr, PrinterConfigurationCustomProperty* _Val)
  {
    PrinterConfigurationCustomProperty* target = _Ptr;
    void* voidPtr = _Ptr;
    bool constructed = false;
    try
    {
      // A null target counts as done so that the finally block does not act on it.
      if (_Ptr == null)
      {
        constructed = true;
      }
      else
      {
        Module1.AssignCustomPropertyFields(_Ptr, _Val);
        constructed = true;
      }
    }
    finally
    {
      if (!constructed)
        Module1.delete(target, voidPtr);
    }
  }

  /// <summary>
  /// Placement copy for a command record that follows the custom-property pattern. A null _Ptr is
  /// skipped, and an exception from AssignCommandFields sends the address to Module1.delete.
  /// </summary>
  internal static unsafe void ConstructCommandAt(PrinterConfigurationCommand* _Ptr, PrinterConfigurationCommand* _Val)
  {
    PrinterConfigurationCommand* target = _Ptr;
    void* voidPtr = _Ptr;
    bool constructed = false;
    try
    {
      if (_Ptr == null)
      {
        constructed = true;
      }
      else
      {
        Module1.AssignCommandFields(_Ptr, _Val);
        constructed = true;
      }
    }
    finally
    {
      if (!constructed)
        Module1.delete(target, voidPtr);
    }
  }

  /// <summary>
  /// Placement copy for a program record through AssignProgramFields, with the same null skip and
  /// cleanup on a throw.
  /// </summary>
  internal static unsafe void ConstructProgramAt(PrinterConfigurationProgram* _Ptr, PrinterConfigurationProgram* _Val)
  {
    PrinterConfigurationProgram* target = _Ptr;
    void* voidPtr = _Ptr;
    bool constructed = false;
    try
    {
      if (_Ptr == null)
      {
        constructed = true;
      }
      else
      {
        Module1.AssignProgramFields(_Ptr, _Val);
        constructed = true;
      }
    }
    finally
    {
      if (!constructed)
        Module1.delete(target, voidPtr);
    }
  }

  /// <summary>
  /// Placement copy for a font-map record through AssignFontMapFields, with the same null skip and
  /// cleanup on a throw.
  /// </summary>
  internal static unsafe void ConstructFontMapAt(PrinterConfigurationFontMap* _Ptr, PrinterConfigurationFontMap* _Val)
  {
    PrinterConfigurationFontMap* target = _Ptr;
    void* voidPtr = _Ptr;
    bool constructed = false;
    try
    {
      if (_Ptr == null)
      {
        constructed = true;
      }
      else
      {
        Module1.AssignFontMapFields(_Ptr, _Val);
        constructed = true;
      }
    }
    finally
    {
      if (!constructed)
        Module1.delete(target, voidPtr);
    }
  }

  /// <summary>
  /// Placement copy for a form record through AssignFormFields, with the same null skip and cleanup
  /// on a throw.
  /// </summary>
  internal static unsafe void ConstructFormAt(PrinterConfigurationForm* _Ptr, PrinterConfigurationForm* _Val)
  {
    PrinterConfigurationForm* target = _Ptr;
    void* voidPtr = _Ptr;
    bool constructed = false;
    try
    {
      if (_Ptr == null)
      {
        constructed = true;
      }
      else
      {
        Module1.AssignFormFields(_Ptr, _Val);
        constructed = true;
      }
    }
    finally
    {
      if (!constructed)
        Module1.delete(target, voidPtr);
    }
  }

  /// <summary>
  /// Placement copy for a pen-map record through AssignPenMapFields, with the same null skip and
  /// cleanup on a throw.
  /// </summary>
  internal static unsafe void ConstructPenMapAt(PrinterConfigurationPenMap* _Ptr, PrinterConfigurationPenMap* _Val)
  {
    PrinterConfigurationPenMap* target = _Ptr;
    void* voidPtr = _Ptr;
    bool constructed = false;
    try
    {
      if (_Ptr == null)
      {
        constructed = true;
      }
      else
      {
        Module1.AssignPenMapFields(_Ptr, _Val);
        constructed = true;
      }
    }
    finally
    {
      if (!constructed)
        Module1.delete(target, voidPtr);
    }
  }

  /// <summary>
  /// Placement copy for a symbol-assign record through AssignSymbolAssignFields, with the same null
  /// skip and cleanup on a throw.
  /// </summary>
  internal static unsafe void ConstructSymbolAssignAt(PrinterConfigurationSymbolAssign* _Ptr, PrinterConfigurationSymbolAssign* _Val)
  {
    PrinterConfigurationSymbolAssign* target = _Ptr;
    void* voidPtr = _Ptr;
    bool constructed = false;
    try
    {
      if (_Ptr == null)
      {
        constructed = true;
      }
      else
      {
        Module1.AssignSymbolAssignFields(_Ptr, _Val);
        constructed = true;
      }
    }
    finally
    {
      if (!constructed)
        Module1.delete(target, voidPtr);
    }
  }

  /// <summary>
  /// Returns the pointer stored in the first bytes of the cell. The cell is read as holding an int
  /// pointer, not an int value.
  /// </summary>
  internal static unsafe int* DereferenceIntCell(std.IntCell* cell)
  {
    return *(int**) cell;
  }

  /// <summary>
  /// Forward counterpart of MoveIntRangeBackward. It copies [_First, _Last) to the block starting
  /// at _Dest and returns the address just past the last int written.
  /// </summary>
  internal static unsafe int* CopyIntRange(
    int* _First,
    int* _Last,
    int* _Dest,
    std.random_access_iterator_tag iteratorCategory,
    std._Scalar_ptr_iterator_tag pointerCategory,
    std._Range_checked_iterator_tag rangeChecked)
  {
    // Example: with 5 ints, byteCount is 20 and the result is _Dest plus 20 bytes. The result is
    // computed even for an empty range, where it equals _Dest.
    int count = (int) (_Last - _First);
    int byteCount = count * 4;
    int* outPtr = (int*) ((byte*) _Dest + byteCount);
    if (count > 0)
      Module1.memmove_s(_Dest, (uint) byteCount, _First, (uint) byteCount);
    return outPtr;
  }

  /// <summary>
  /// Same forward copy as CopyIntRange, with the count held as uint. The valueCategory pointer and
  /// the tags only pick the overload and are not read.
  /// </summary>
  internal static unsafe int* CopyIntRangeCounted(
    int* _First,
    int* _Last,
    int* _Dest,
    std.NativeValueA* valueCategory,
    std._Scalar_ptr_iterator_tag pointerCategory,
    std._Range_checked_iterator_tag rangeChecked)
  {
    // The pointer difference is narrowed to int and then taken as uint. The count > 0u test
    // therefore skips memmove_s only when the range is empty.
    uint count = (uint) (int) (_Last - _First);
    int byteCount = (int) count * 4;
    int* outPtr = (int*) ((byte*) _Dest + byteCount);
    if (count > 0u)
      Module1.memmove_s(_Dest, (uint) byteCount, _First, (uint) byteCount);
    return outPtr;
  }

  /// <summary>
  /// Looks up the display label for a property under the resource key "PropertyLabel" +
  /// propertyName. Example: "Forms" is looked up as "PropertyLabelForms". When the lookup returns
  /// null, the raw property name is used as the label.
  /// </summary>
  internal static string GetPropertyLabel(string propertyName)
  {
    string localizedString = PrnCfgSchemaRsc.GetLocalizedString("PropertyLabel" + propertyName, false);
    if (null != localizedString)
      return localizedString;
    else
      return propertyName;
  }

  /// <summary>
  /// Major part of the format version this code writes. Together with CurrentMinorVersion it gives
  /// 1.3.
  /// </summary>
  internal static int CurrentMajorVersion()
  {
    return 1;
  }

  /// <summary>
  /// Minor part of the format version; see CurrentMajorVersion.
  /// </summary>
  internal static int CurrentMinorVersion()
  {
    return 3;
  }

  /// <summary>
  /// Copies the fields of one pen-map record whose flag bytes are set into
  /// "ColorMaps[colorMapIndex].…" properties. Flag bytes 1 to 6 gate one property each. Unlike the
  /// form, font-map and program writers, a clear flag here leaves any existing property value as it
  /// is.
  /// </summary>
  internal static unsafe void WritePenMap(IECInstance prnCfgInstance, PrinterConfigurationPenMap* penMap, int colorMapIndex)
  {
    // PrintColor is written as the four bytes at offsets 28 to 31, joined with commas in invariant
    // culture. Example: bytes 255, 128, 0, 0 become "255,128,0,0".
    if (*((byte*)penMap + 1) != 0)
    {
      string name = string.Format(CultureInfo.InvariantCulture, "ColorMaps[{0}].PrintColor", new object[1]
      {
         colorMapIndex
      });
      prnCfgInstance[name].StringValue = string.Format(CultureInfo.InvariantCulture, "{0},{1},{2},{3}", new object[4]
      {
         *((byte*) penMap + 28),
         *((byte*) penMap + 29),
         *((byte*) penMap + 30),
         *((byte*) penMap + 31)
      });
    }
    // The bytes at 32 and 33 hold booleans, so any nonzero value is stored as true.
    if (*((byte*)penMap + 2) != 0)
    {
      string name = string.Format(CultureInfo.InvariantCulture, "ColorMaps[{0}].UseDesignBackgroundColor", new object[1]
      {
         colorMapIndex
      });
      prnCfgInstance[name].NativeValue = *((byte*)penMap + 32) != 0;
    }
    if (*((byte*)penMap + 3) != 0)
    {
      string name = string.Format(CultureInfo.InvariantCulture, "ColorMaps[{0}].PrintGrayscale", new object[1]
      {
         colorMapIndex
      });
      prnCfgInstance[name].NativeValue = *((byte*)penMap + 33) != 0;
    }
    // PrintScreening and PrintWidth are doubles at the 8-byte-aligned offsets 40 and 48.
    if (*((byte*)penMap + 4) != 0)
    {
      string name = string.Format(CultureInfo.InvariantCulture, "ColorMaps[{0}].PrintScreening", new object[1]
      {
         colorMapIndex
      });
      prnCfgInstance[name].DoubleValue = *(double*) ((byte*) penMap + 40);
    }
    if (*((byte*)penMap + 5) != 0)
    {
      string name = string.Format(CultureInfo.InvariantCulture, "ColorMaps[{0}].PrintWidth", new object[1]
      {
         colorMapIndex
      });
      prnCfgInstance[name].DoubleValue = *(double*) ((byte*) penMap + 48);
    }
    // The last property uses an early return instead of an if block. Clearing flag byte 6 just
    // skips PrintWidthUnits, the int at offset 56.
    if (*((byte*)penMap + 6) == 0)
      return;
    string printWidthUnitsAccess = string.Format(CultureInfo.InvariantCulture, "ColorMaps[{0}].PrintWidthUnits", new object[1]
    {
       colorMapIndex
    });
    prnCfgInstance[printWidthUnitsAccess].IntValue = *(int*) ((byte*) penMap + 56);
  }

  /// <summary>
  /// Writes one form record into "Forms[instanceArrayIndex].…" properties and always returns 0.
  /// DisplayName and Size are written unconditionally. Every other property is written when its
  /// flag or string is present, and otherwise any existing non-null value is set to null. That way
  /// a reused index does not keep data from an earlier form. Property values are fetched through
  /// the indexer for writing, while clearing uses GetPropertyValue and tolerates a null result.
  /// </summary>
  internal static unsafe int WriteForm(
    IECInstance prnCfgInstance,
    int instanceArrayIndex,
    PrinterConfigurationForm* form,
    double defaultScale)
  {
    string displayNameAccess = string.Format(CultureInfo.InvariantCulture, "Forms[{0}].DisplayName", new object[1]
    {
       instanceArrayIndex
    });
    // The display-name string buffer starts at offset 8. Its characters are copied into a new
    // managed string.
    prnCfgInstance[displayNameAccess].StringValue = new string(Module1.GetWideStringChars((std.StringBuffer*) ((byte*) form + 8)));

    string actualNameAccess = string.Format(CultureInfo.InvariantCulture, "Forms[{0}].ActualName", new object[1]
    {
       instanceArrayIndex
    });
    IECPropertyValue actualNameValue;
    // ActualName has no flag byte. An empty string at offset 36 counts as absent and clears the
    // property.
    if (!Module1.IsWideStringEmpty((std.StringBuffer*) ((byte*) form + 36)))
    {
      actualNameValue = prnCfgInstance[actualNameAccess];
      actualNameValue.StringValue = new string(Module1.GetWideStringChars((std.StringBuffer*) ((byte*) form + 36)));
    }
    else
    {
      actualNameValue = prnCfgInstance.GetPropertyValue(actualNameAccess);
      if (actualNameValue != null && !actualNameValue.IsNull)
        actualNameValue.SetToNull();
    }

    string isDefaultAccess = string.Format(CultureInfo.InvariantCulture, "Forms[{0}].IsDefault", new object[1]
    {
       instanceArrayIndex
    });
    IECPropertyValue isDefaultValue;
    // Flag byte 0 guards IsDefault, whose value is the byte at offset 64, treated as nonzero =
    // true.
    if (*(byte*)form != 0)
    {
      isDefaultValue = prnCfgInstance[isDefaultAccess];
      isDefaultValue.NativeValue = *((byte*)form + 64) != 0;
    }
    else
    {
      isDefaultValue = prnCfgInstance.GetPropertyValue(isDefaultAccess);
      if (isDefaultValue != null && !isDefaultValue.IsNull)
        isDefaultValue.SetToNull();
    }

    string unitsAccess = string.Format(CultureInfo.InvariantCulture, "Forms[{0}].Units", new object[1]
    {
       instanceArrayIndex
    });
    IECPropertyValue unitsValue;
    // Flag byte 1 guards Units, an int at offset 68. Flag byte 2 is not consulted anywhere in this
    // method.
    if (*((byte*)form + 1) != 0)
    {
      unitsValue = prnCfgInstance[unitsAccess];
      unitsValue.IntValue = *(int*) ((byte*) form + 68);
    }
    else
    {
      unitsValue = prnCfgInstance.GetPropertyValue(unitsAccess);
      if (unitsValue != null && !unitsValue.IsNull)
        unitsValue.SetToNull();
    }
    string sizeAccess = string.Format(CultureInfo.InvariantCulture, "Forms[{0}].Size", new object[1]
    {
       instanceArrayIndex
    });
    // Size is stored as a DPoint3d built from the width and height doubles at offsets 72 and 80,
    // with z fixed at 0.
    DPoint3d dpoint3d = new DPoint3d(*(double*) ((byte*) form + 72), *(double*) ((byte*) form + 80), 0.0);
    prnCfgInstance[sizeAccess].NativeValue = dpoint3d;

    string marginLeftAccess = string.Format(CultureInfo.InvariantCulture, "Forms[{0}].Margins.Left", new object[1]
    {
       instanceArrayIndex
    });
    IECPropertyValue marginLeftValue;
    // The four margin flags are the bytes at 88 to 91, in the order left, bottom, right, top. Each
    // pairs with a double at 96, 104, 112 and 120.
    if (*((byte*)form + 88) != 0)
    {
      marginLeftValue = prnCfgInstance[marginLeftAccess];
      marginLeftValue.DoubleValue = *(double*) ((byte*) form + 96);
    }
    else
    {
      marginLeftValue = prnCfgInstance.GetPropertyValue(marginLeftAccess);
      if (marginLeftValue != null && !marginLeftValue.IsNull)
        marginLeftValue.SetToNull();
    }
    string marginBottomAccess = string.Format(CultureInfo.InvariantCulture, "Forms[{0}].Margins.Bottom", new object[1]
    {
       instanceArrayIndex
    });
    IECPropertyValue marginBottomValue;
    if (*((byte*)form + 89) != 0)
    {
      marginBottomValue = prnCfgInstance[marginBottomAccess];
      marginBottomValue.DoubleValue = *(double*) ((byte*) form + 104);
    }
    else
    {
      marginBottomValue = prnCfgInstance.GetPropertyValue(marginBottomAccess);
      if (marginBottomValue != null && !marginBottomValue.IsNull)
        marginBottomValue.SetToNull();
    }
    string marginRightAccess = string.Format(CultureInfo.InvariantCulture, "Forms[{0}].Margins.Right", new object[1]
    {
       instanceArrayIndex
    });
    IECPropertyValue marginRightValue;
    if (*((byte*)form + 90) != 0)
    {
      marginRightValue = prnCfgInstance[marginRightAccess];
      marginRightValue.DoubleValue = *(double*) ((byte*) form + 112);
    }
    else
    {
      marginRightValue = prnCfgInstance.GetPropertyValue(marginRightAccess);
      if (marginRightValue != null && !marginRightValue.IsNull)
        marginRightValue.SetToNull();
    }
    string marginTopAccess = string.Format(CultureInfo.InvariantCulture, "Forms[{0}].Margins.Top", new object[1]
    {
       instanceArrayIndex
    });
    IECPropertyValue marginTopValue;
    if (*((byte*)form + 91) != 0)
    {
      marginTopValue = prnCfgInstance[marginTopAccess];
      marginTopValue.DoubleValue = *(double*) ((byte*) form + 120);
    }
    else
    {
      marginTopValue = prnCfgInstance.GetPropertyValue(marginTopAccess);
      if (marginTopValue != null && !marginTopValue.IsNull)
        marginTopValue.SetToNull();
    }
    string formNumberAccess = string.Format(CultureInfo.InvariantCulture, "Forms[{0}].FormNumber", new object[1]
    {
       instanceArrayIndex
    });
    IECPropertyValue formNumberValue;
    // Flag byte 3 guards FormNumber, the int at offset 128.
    if (*((byte*)form + 3) != 0)
    {
      formNumberValue = prnCfgInstance[formNumberAccess];
      formNumberValue.IntValue = *(int*) ((byte*) form + 128);
    }
    else
    {
      formNumberValue = prnCfgInstance.GetPropertyValue(formNumberAccess);
      if (formNumberValue != null && !formNumberValue.IsNull)
        formNumberValue.SetToNull();
    }
    string defaultFormScaleAccess = string.Format(CultureInfo.InvariantCulture, "Forms[{0}].DefaultFormScale", new object[1]
    {
       instanceArrayIndex
    });
    IECPropertyValue defaultScaleValue;
    // DefaultFormScale has three outcomes. The record's own flag and the double at offset 136 win
    // first. If that flag is clear, a positive defaultScale argument is written. Otherwise the
    // property is cleared. Example: flag clear and defaultScale 2.5 writes 2.5, while defaultScale
    // 0 or below clears it.
    if (*((byte*)form + 4) != 0)
    {
      defaultScaleValue = prnCfgInstance[defaultFormScaleAccess];
      defaultScaleValue.DoubleValue = *(double*) ((byte*) form + 136);
    }
    else if (defaultScale > 0.0)
    {
      defaultScaleValue = prnCfgInstance[defaultFormScaleAccess];
      defaultScaleValue.DoubleValue = defaultScale;
    }
    else
    {
      defaultScaleValue = prnCfgInstance.GetPropertyValue(defaultFormScaleAccess);
      if (defaultScaleValue != null && !defaultScaleValue.IsNull)
        defaultScaleValue.SetToNull();
    }
    string lineWeightScaleAccess = string.Format(CultureInfo.InvariantCulture, "Forms[{0}].LineWeightScale", new object[1]
    {
       instanceArrayIndex
    });
    IECPropertyValue lineWeightScaleValue;
    // LineWeightScale uses flag byte 6 with the double at 152. LineStyleScale, handled next, uses
    // flag byte 5 with the double at 144. The flags are checked in the opposite order to their
    // offsets.
    if (*((byte*)form + 6) != 0)
    {
      lineWeightScaleValue = prnCfgInstance[lineWeightScaleAccess];
      lineWeightScaleValue.DoubleValue = *(double*) ((byte*) form + 152);
    }
    else
    {
      lineWeightScaleValue = prnCfgInstance.GetPropertyValue(lineWeightScaleAccess);
      if (lineWeightScaleValue != null && !lineWeightScaleValue.IsNull)
        lineWeightScaleValue.SetToNull();
    }
    string lineStyleScaleAccess = string.Format(CultureInfo.InvariantCulture, "Forms[{0}].LineStyleScale", new object[1]
    {
       instanceArrayIndex
    });
    IECPropertyValue lineStyleScaleValue;
    if (*((byte*)form + 5) != 0)
    {
      lineStyleScaleValue = prnCfgInstance[lineStyleScaleAccess];
      lineStyleScaleValue.DoubleValue = *(double*) ((byte*) form + 144);
    }
    else
    {
      lineStyleScaleValue = prnCfgInstance.GetPropertyValue(lineStyleScaleAccess);
      if (lineStyleScaleValue != null && !lineStyleScaleValue.IsNull)
        lineStyleScaleValue.SetToNull();
    }
    string autoRotateDirAccess = string.Format(CultureInfo.InvariantCulture, "Forms[{0}].AutoRotateDir", new object[1]
    {
       instanceArrayIndex
    });
    IECPropertyValue autoRotateValue;
    // Flag byte 7 guards AutoRotateDir, the int at offset 160 and the last field read from the
    // 168-byte form record.
    if (*((byte*)form + 7) != 0)
    {
      autoRotateValue = prnCfgInstance[autoRotateDirAccess];
      autoRotateValue.IntValue = *(int*) ((byte*) form + 160);
    }
    else
    {
      autoRotateValue = prnCfgInstance.GetPropertyValue(autoRotateDirAccess);
      if (autoRotateValue != null && !autoRotateValue.IsNull)
        autoRotateValue.SetToNull();
    }
    return 0;
  }

  /// <summary>
  /// Writes one font-map record into "FontMaps[instanceArrayIndex].…" properties and always returns
  /// 0. Three string fields are written when non-empty and cleared otherwise. Two numeric fields
  /// follow the flag-byte-or-clear pattern used by WriteForm.
  /// </summary>
  internal static unsafe int WriteFontMap(
    IECInstance prnCfgInstance,
    int instanceArrayIndex,
    PrinterConfigurationFontMap* fontMap)
  {
    string hwFontNameAccess = string.Format(CultureInfo.InvariantCulture, "FontMaps[{0}].HwFontName", new object[1]
    {
       instanceArrayIndex
    });
    IECPropertyValue hwFontNameValue;
    // The three string buffers sit at offsets 4, 32 and 60, 28 bytes apart. Emptiness is tested on
    // the native buffer before any managed string is built.
    if (!Module1.IsWideStringEmpty((std.StringBuffer*) ((byte*) fontMap + 4)))
    {
      hwFontNameValue = prnCfgInstance[hwFontNameAccess];
      hwFontNameValue.StringValue = new string(Module1.GetWideStringChars((std.StringBuffer*) ((byte*) fontMap + 4)));
    }
    else
    {
      hwFontNameValue = prnCfgInstance.GetPropertyValue(hwFontNameAccess);
      if (hwFontNameValue != null && !hwFontNameValue.IsNull)
        hwFontNameValue.SetToNull();
    }
    string msFontNameAccess = string.Format(CultureInfo.InvariantCulture, "FontMaps[{0}].MsFontName", new object[1]
    {
       instanceArrayIndex
    });
    IECPropertyValue msFontNameValue;
    if (!Module1.IsWideStringEmpty((std.StringBuffer*) ((byte*) fontMap + 32)))
    {
      msFontNameValue = prnCfgInstance[msFontNameAccess];
      msFontNameValue.StringValue = new string(Module1.GetWideStringChars((std.StringBuffer*) ((byte*) fontMap + 32)));
    }
    else
    {
      msFontNameValue = prnCfgInstance.GetPropertyValue(msFontNameAccess);
      if (msFontNameValue != null && !msFontNameValue.IsNull)
        msFontNameValue.SetToNull();
    }
    string msFontNumbersAccess = string.Format(CultureInfo.InvariantCulture, "FontMaps[{0}].MsFontNumbers", new object[1]
    {
       instanceArrayIndex
    });
    IECPropertyValue msFontNumbersValue;
    if (!Module1.IsWideStringEmpty((std.StringBuffer*) ((byte*) fontMap + 60)))
    {
      msFontNumbersValue = prnCfgInstance[msFontNumbersAccess];
      msFontNumbersValue.StringValue = new string(Module1.GetWideStringChars((std.StringBuffer*) ((byte*) fontMap + 60)));
    }
    else
    {
      msFontNumbersValue = prnCfgInstance.GetPropertyValue(msFontNumbersAccess);
      if (msFontNumbersValue != null && !msFontNumbersValue.IsNull)
        msFontNumbersValue.SetToNull();
    }
    string hwKernAccess = string.Format(CultureInfo.InvariantCulture, "FontMaps[{0}].HwKern", new object[1]
    {
       instanceArrayIndex
    });
    IECPropertyValue hwKernValue;
    // Flag byte 0 guards HwKern, the int at offset 88. Flag byte 1 guards HwSizeRatio, the double
    // at offset 96.
    if (*(byte*)fontMap != 0)
    {
      hwKernValue = prnCfgInstance[hwKernAccess];
      hwKernValue.IntValue = *(int*) ((byte*) fontMap + 88);
    }
    else
    {
      hwKernValue = prnCfgInstance.GetPropertyValue(hwKernAccess);
      if (hwKernValue != null && !hwKernValue.IsNull)
        hwKernValue.SetToNull();
    }
    string hwSizeRatioAccess = string.Format(CultureInfo.InvariantCulture, "FontMaps[{0}].HwSizeRatio", new object[1]
    {
       instanceArrayIndex
    });
    IECPropertyValue hwSizeRatioValue;
    if (*((byte*)fontMap + 1) != 0)
    {
      hwSizeRatioValue = prnCfgInstance[hwSizeRatioAccess];
      hwSizeRatioValue.DoubleValue = *(double*) ((byte*) fontMap + 96);
    }
    else
    {
      hwSizeRatioValue = prnCfgInstance.GetPropertyValue(hwSizeRatioAccess);
      if (hwSizeRatioValue != null && !hwSizeRatioValue.IsNull)
        hwSizeRatioValue.SetToNull();
    }
    return 0;
  }

  /// <summary>
  /// Writes one program record into "Programs[instanceArrayIndex].…" properties and always returns
  /// 0. The string at offset 16 decides whether Command and ExecuteWhen are written. The three flag
  /// bytes at offsets 0 to 2 each guard one of the remaining properties.
  /// </summary>
  internal static unsafe int WriteProgram(
    IECInstance prnCfgInstance,
    int instanceArrayIndex,
    PrinterConfigurationProgram* program)
  {
    string commandAccess = string.Format(CultureInfo.InvariantCulture, "Programs[{0}].Command", new object[1]
    {
       instanceArrayIndex
    });
    IECPropertyValue commandValue;
    // ExecuteWhen, the int at offset 12, is written only together with a non-empty Command. When
    // the command is empty, only Command is cleared, and ExecuteWhen keeps whatever value it had.
    if (!Module1.IsWideStringEmpty((std.StringBuffer*) ((byte*) program + 16)))
    {
      prnCfgInstance[commandAccess].StringValue = new string(Module1.GetWideStringChars((std.StringBuffer*) ((byte*) program + 16)));
      string executeWhenAccess = string.Format(CultureInfo.InvariantCulture, "Programs[{0}].ExecuteWhen", new object[1]
      {
         instanceArrayIndex
      });
      commandValue = prnCfgInstance[executeWhenAccess];
      commandValue.IntValue = *(int*) ((byte*) program + 12);
    }
    else
    {
      commandValue = prnCfgInstance.GetPropertyValue(commandAccess);
      if (commandValue != null && !commandValue.IsNull)
        commandValue.SetToNull();
    }
    string waitForCompletionAccess = string.Format(CultureInfo.InvariantCulture, "Programs[{0}].WaitForCompletion", new object[1]
    {
       instanceArrayIndex
    });
    IECPropertyValue waitValue;
    // Flag bytes 0 and 1 guard the booleans stored at offsets 4 and 5. Flag byte 2 guards
    // TimeoutSec, the int at offset 8.
    if (*(byte*)program != 0)
    {
      waitValue = prnCfgInstance[waitForCompletionAccess];
      waitValue.NativeValue = *((byte*)program + 4) != 0;
    }
    else
    {
      waitValue = prnCfgInstance.GetPropertyValue(waitForCompletionAccess);
      if (waitValue != null && !waitValue.IsNull)
        waitValue.SetToNull();
    }
    string displayAlertAccess = string.Format(CultureInfo.InvariantCulture, "Programs[{0}].DisplayAlert", new object[1]
    {
       instanceArrayIndex
    });
    IECPropertyValue alertValue;
    if (*((byte*)program + 1) != 0)
    {
      alertValue = prnCfgInstance[displayAlertAccess];
      alertValue.NativeValue = *((byte*)program + 5) != 0;
    }
    else
    {
      alertValue = prnCfgInstance.GetPropertyValue(displayAlertAccess);
      if (alertValue != null && !alertValue.IsNull)
        alertValue.SetToNull();
    }
    string timeoutSecAccess = string.Format(CultureInfo.InvariantCulture, "Programs[{0}].TimeoutSec", new object[1]
    {
       instanceArrayIndex
    });
    IECPropertyValue timeoutValue;
    if (*((byte*)program + 2) != 0)
    {
      timeoutValue = prnCfgInstance[timeoutSecAccess];
      timeoutValue.IntValue = *(int*) ((byte*) program + 8);
    }
    else
    {
      timeoutValue = prnCfgInstance.GetPropertyValue(timeoutSecAccess);
      if (timeoutValue != null && !timeoutValue.IsNull)
        timeoutValue.SetToNull();
    }
    return 0;
  }

  /// <summary>
  /// Stores the two version numbers as the top-level VersionMajor and VersionMinor properties. The
  /// caller supplies them, for example from CurrentMajorVersion and CurrentMinorVersion.
  /// </summary>
  internal static void WriteVersion(IECInstance prnCfgInstance, int majorVersion, int minorVersion)
  {
    prnCfgInstance["VersionMajor"].IntValue = majorVersion;
    prnCfgInstance["VersionMinor"].IntValue = minorVersion;
  }

  /// <summary>
  /// Reports whether the holder's element count, as returned by GetIntVectorSize, is zero.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool IsSizeHolderEmpty(std.SizeHolder* holder)
  {
    return Module1.GetIntVectorSize(holder) == 0u;
  }

  /// <summary>
  /// Copies the 32-bit value at byte offset 4 of the vector into the start of result and returns
  /// result, so the call can be used as an expression.
  /// </summary>
  internal static unsafe std.DoubleIterator* ReadIntPairAFirst(std.DoubleVector* vector, std.DoubleIterator* result)
  {
    *(int*) result = *(int*) ((byte*) vector + 4);
    return result;
  }

  /// <summary>
  /// Same as ReadIntPairAFirst but copies the 32-bit value at byte offset 8.
  /// </summary>
  internal static unsafe std.DoubleIterator* ReadIntPairASecond(std.DoubleVector* vector, std.DoubleIterator* result)
  {
    *(int*) result = *(int*) ((byte*) vector + 8);
    return result;
  }

  /// <summary>
  /// True when DoubleVectorSize reports zero elements.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool IsIntPairAEmpty(std.DoubleVector* vector)
  {
    return Module1.DoubleVectorSize(vector) == 0u;
  }

  /// <summary>
  /// Copies the 32-bit value at byte offset 4 of the pair into result and returns result.
  /// </summary>
  internal static unsafe std.CustomPropertyIterator* ReadIntPairBFirst(std.IntPairB* pair, std.CustomPropertyIterator* result)
  {
    *(int*) result = *(int*) ((byte*) pair + 4);
    return result;
  }

  /// <summary>
  /// Copies the 32-bit value at byte offset 8 of the pair into result and returns result.
  /// </summary>
  internal static unsafe std.CustomPropertyIterator* ReadIntPairBSecond(std.IntPairB* pair, std.CustomPropertyIterator* result)
  {
    *(int*) result = *(int*) ((byte*) pair + 8);
    return result;
  }

  /// <summary>
  /// True when GetCustomPropertySize reports zero for the pair.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool IsIntPairBEmpty(std.IntPairB* pair)
  {
    return Module1.GetCustomPropertySize(pair) == 0u;
  }

  /// <summary>
  /// Copies the 32-bit value at byte offset 4 of the pair into result and returns result.
  /// </summary>
  internal static unsafe std.CommandIterator* ReadIntPairCFirst(std.IntPairC* pair, std.CommandIterator* result)
  {
    *(int*) result = *(int*) ((byte*) pair + 4);
    return result;
  }

  /// <summary>
  /// Copies the 32-bit value at byte offset 8 of the pair into result and returns result.
  /// </summary>
  internal static unsafe std.CommandIterator* ReadIntPairCSecond(std.IntPairC* pair, std.CommandIterator* result)
  {
    *(int*) result = *(int*) ((byte*) pair + 8);
    return result;
  }

  /// <summary>
  /// True when GetCommandSize reports zero for the pair.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool IsIntPairCEmpty(std.IntPairC* pair)
  {
    return Module1.GetCommandSize(pair) == 0u;
  }

  /// <summary>
  /// Copies the 32-bit value at byte offset 4 of the pair into result and returns result.
  /// </summary>
  internal static unsafe std.IntValueD* ReadIntPairDFirst(std.IntPairD* pair, std.IntValueD* result)
  {
    *(int*) result = *(int*) ((byte*) pair + 4);
    return result;
  }

  /// <summary>
  /// Copies the 32-bit value at byte offset 8 of the pair into result and returns result.
  /// </summary>
  internal static unsafe std.IntValueD* ReadIntPairDSecond(std.IntPairD* pair, std.IntValueD* result)
  {
    *(int*) result = *(int*) ((byte*) pair + 8);
    return result;
  }
}
