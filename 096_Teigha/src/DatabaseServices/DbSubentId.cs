/*
 * Mirrors two native identifiers as value types. SubentityId keeps three longs: a type code, an
 * index and a native class pointer stored as a number. It is filled from a type and index, from a
 * class and index, or by reading a native id's memory. FullSubentityPath pairs an object id array
 * with a SubentityId and compares both element by element. Each type hands out a shared Null value
 * from a static field.
 */
namespace Teigha.DatabaseServices
{
  using Teigha.Runtime;
  using System;
  using System.Runtime.InteropServices;
  
  [Wrapper("OdDbSubentId")]
  public struct SubentityId
  {
    internal long data1;
    internal long data2;
    internal long data3;

    /// <summary>
    /// Starts as the default value; the static constructor then rebuilds it from a zero pointer,
    /// which takes the all-zero branch, so Null has type, index and class all 0.
    /// </summary>
    internal static SubentityId subId = new SubentityId();
    
    static unsafe SubentityId() {
      IntPtr _ptr = new IntPtr(0);
      subId = new SubentityId(_ptr);
    }

    public unsafe SubentityId(RXClass classType, long i) {
      // The type code is set to 5 whatever class is given; data3 keeps the class's native pointer
      // as a number, or 0 when classType is null.
      this.data1 = 5L;
      this.data2 = i;
      if (classType != null)
        this.data3 = (long)classType.GetImpObj();
      else
        this.data3 = 0;
    }

    public SubentityId(SubentityType type, long i) {
      this.data1 = (long)type;
      this.data2 = i;
      this.data3 = 0;
    }
    
    internal unsafe SubentityId(IntPtr unmanagedPointer) {
      OdDbSubentId* ptr = (OdDbSubentId*)unmanagedPointer.ToPointer();
      if (ptr != null)
      {
        // The 32-bit type, the pointer-sized index and the class pointer are read from the native id.
        this.data1 = *((int*)ptr);
        // Offsets follow pointer size: with 8-byte pointers the index is read at byte 8 and the
        // class at byte 16, with 4-byte pointers at bytes 4 and 8.
        this.data2 = (long)*((IntPtr*)((byte*)ptr + IntPtr.Size));
        this.data3 = (long)*((IntPtr*)((byte*)ptr + 2 * IntPtr.Size));
      }
      else
      {
        this.data1 = 0;
        this.data2 = 0;
        this.data3 = 0;
      }
    }

    public override int GetHashCode() {
      // Uses only type and index, which == also requires to match, so equal ids hash alike; for
      // type 2 and index 3 the hash is (2+1)*3 = 9.
      return ((int)this.data1 + 1) * (int)this.data2;
    }
    
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool operator == (SubentityId a, SubentityId b) {
      if (a.data1 == b.data1 && a.data2 == b.data2)
      {
        long _data;
        RXClass _value;
        _data = a.data3;
        RXClass _value1;
        // Class pointers are only looked at once type and index match; a zero pointer becomes
        // null, so two ids without a class then compare equal.
        if (_data != 0)
        {
          _value1 = new RXClass(new IntPtr((long*)_data), false);
        }
        else
          _value1 = null;
        _data = b.data3;
        RXClass _value2;
        if (_data != 0)
        {
          _value2 = new RXClass(new IntPtr((long*)_data), false);
        }
        else
          _value2 = null;
        _value = _value2;
        if (_value == _value1)
          return true;
      }
      return false;
    }
    
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool operator != (SubentityId a, SubentityId b) {
      // Runs the same steps as == with the results swapped, so a != b is always the opposite of a
      // == b.
      if (a.data1 == b.data1 && a.data2 == b.data2)
      {
        long _data;
        RXClass _value;
        _data = a.data3;
        RXClass _value1;
        if (_data != 0)
        {
          _value1 = new RXClass(new IntPtr((long*)_data), false);
        }
        else
          _value1 = null;
        _data = b.data3;
        RXClass _value2;
        if (_data != 0)
        {
          _value2 = new RXClass(new IntPtr((long*)_data), false);
        }
        else
          _value2 = null;
        _value = _value2;
        if (_value == _value1)
          return false;
      }
      return true;
    }
    
    public static SubentityId Null {
      get {
        return subId;
      }
    }
    
    // converts the AcDbSubentType to a AdSubentityType
    public SubentityType Type {
      get {
        return (SubentityType)(int)(this.data1);
      }
    }
    
    public int Index {
      get {
        return (int)(this.data2);
      }
    }

    public unsafe RXClass TypeClass {
      get {
        // Builds a new RXClass wrapper around the stored pointer on each call, or returns null
        // when no class is stored.
        long _data = data3;
        if (_data != 0)
          return new RXClass(new IntPtr((long*)_data), false);
        return null;
      }
    }
  }
  
  [Wrapper("OdDbFullSubentPath")]
  public partial struct FullSubentityPath
  {
    private ObjectId[] m_objectIds;
    private SubentityId m_subentId;
    
    internal static FullSubentityPath fullSubPath = new FullSubentityPath();

    public FullSubentityPath(ObjectId[] ids, SubentityId index) {
      // Keeps the caller's array itself, not a copy, and GetObjectIds returns that same array, so
      // changing its elements changes this path.
      this.m_objectIds = ids;
      this.m_subentId = index;
    }
    
    internal static FullSubentityPath CopyFromUnmanagedObject(IntPtr unmanagedPointer) {
      FullSubentityPath obj = new FullSubentityPath(unmanagedPointer);
      return obj;
    }

    public override int GetHashCode() {
      return base.GetHashCode();
    }
    
    public ObjectId[] GetObjectIds() {
      return this.m_objectIds;
    }
    
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static bool operator == (FullSubentityPath a, FullSubentityPath b) {
      if (a.m_subentId == b.m_subentId)
      {
        int i, len;
        ObjectId[] aIds = a.m_objectIds;
        ObjectId[] bIds = b.m_objectIds;
        // Two null arrays are equal, a null and a non-null array are not; otherwise lengths must
        // match and each position must hold the same m_id, so [A,B] and [B,A] differ.
        if (aIds == null || bIds == null)
          return aIds == bIds;
        len = aIds.Length;
        if (len == bIds.Length)
        {
          for (i = 0; i < len; i++)
          {
            if (aIds[i].m_id != bIds[i].m_id)
              return false;
          }
          return true;
        }
      }
      return false;
    }
    
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static bool operator != (FullSubentityPath a, FullSubentityPath b) {
      return !(a == b);
    }
    
    public static FullSubentityPath Null {
      get {
        return fullSubPath;
      }
    }
    
    public SubentityId SubentId {
        get {
          return this.m_subentId;
        }
    }
  }
 
}
