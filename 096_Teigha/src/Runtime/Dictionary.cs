/*
 * Presents a native string-keyed dictionary of RXObject values through the non-generic IDictionary
 * interface. Explicit interface members forward to protected virtual methods, which cast object
 * keys to string and values to RXObject before calling At, AtPut, Contains or Remove. CopyTo, Keys
 * and Values each walk the enumerator from GetEnumerator, and the CopyTo methods cast it to
 * DictionaryIterator. Clear is not supported.
 */
namespace Teigha.Runtime
{

///////////////////////////////////////////////////////////////////////////////////////
// RXDictionary

  [Wrapper("OdRxDictionary")]
  public partial class Dictionary : RXObject, System.Collections.IDictionary {
    public Dictionary(
            System.IntPtr unmanagedPointer, 
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool autoDelete)
            : base(unmanagedPointer, autoDelete) { 
    }

    public RXObject AtPut(string key, RXObject value) {
      int lastSize;        
      // The size value from the three-argument overload is discarded.
      return AtPut(key, value, out lastSize);
    }

    public void CopyTo(System.Collections.DictionaryEntry[] array, int index) {
      if (null == array)
        throw new System.ArgumentNullException();
      if (index<0)
        throw new System.ArgumentOutOfRangeException();
      // index may equal the array length, so an empty dictionary copies into an empty array.
      if (array.Rank == 1 && index <= array.Length && this.Count + index <= array.Length) {
        DictionaryIterator diter = (DictionaryIterator)this.GetEnumerator();
        // MoveNext is called before the first read, so an empty dictionary writes nothing; each
        // entry is stored as a boxed DictionaryEntry.
        if (diter.MoveNext()) {
          int nIndex = index;
          do {
            System.Collections.DictionaryEntry entry = diter.Entry;
            array.SetValue(entry, nIndex++);
          } while (diter.MoveNext());
        }
      }
      else
        throw new System.ArgumentException();
    }
    
    internal unsafe OdRxDictionary* GetImpObj() {
      return (OdRxDictionary *)base.GetImpObj();
    }

    // IEnumerable  
    protected virtual System.Collections.IEnumerator IEnumerable_GetEnumerator() {
      return GetEnumerator();
    }
    
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
      return IEnumerable_GetEnumerator();
    }

    // ICollection  
    protected virtual void ICollection_CopyTo(System.Array array, int index) {
      if (null == array)
        throw new System.ArgumentNullException();
      if (index < 0)
        throw new System.ArgumentOutOfRangeException();
      // Same checks as the public CopyTo, but for any Array; SetValue throws InvalidCastException
      // if the element type cannot hold a DictionaryEntry.
      if (array.Rank == 1 && index <= array.Length && index + this.Count <= array.Length) {
        DictionaryIterator diter = (DictionaryIterator)this.GetEnumerator();
        if (diter.MoveNext()) {
          int nIndex = index;
          do {
            System.Collections.DictionaryEntry entry = diter.Entry;
            array.SetValue(entry, nIndex++);
          } while (diter.MoveNext());
        }
      }
      else
        throw new System.ArgumentException();
    }
    
    void System.Collections.ICollection.CopyTo(System.Array array, int index) {
      this.ICollection_CopyTo(array, index);
    }

    // IDictionary
    protected virtual void IDictionary_Add(object key, object value) {
      // A key that is not a string or a value that is not an RXObject throws InvalidCastException;
      // the object returned by AtPut is dropped.
      this.AtPut((string)key, (RXObject)value);
    }
    
    void System.Collections.IDictionary.Add(object key, object value) {
      this.IDictionary_Add(key, value);
    }
    
    protected virtual void IDictionary_Clear() {
      // Clearing through IDictionary is refused with NotSupportedException.
      throw new System.NotSupportedException();
    }
    
    void System.Collections.IDictionary.Clear() {
      this.IDictionary_Clear();
    }
    
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    protected virtual bool IDictionary_Contains(object key) {
      return this.Contains((string)key);
    }
    
    bool System.Collections.IDictionary.Contains(object key) {
      return this.IDictionary_Contains(key);
    }
    
    protected virtual void IDictionary_Remove(object key) {
      this.Remove((string) key);
    }
    
    void System.Collections.IDictionary.Remove(object key) {
      this.IDictionary_Remove(key);
    }
    
    object System.Collections.IDictionary.this[ object key] {
      get {
        // As in the other IDictionary members, a non-string key throws InvalidCastException.
        return this.At((string)key);
      }
      set {
        this.AtPut((string)key, (RXObject)value);
      }    
    }
    
    public virtual bool DeletesObjects {
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
      get {
        return false;
      }
    }
    
    public virtual bool IsFixedSize {
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
      get {
        return false;
      }
    }
        
    public virtual bool IsReadOnly {
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
      get {
        return false;
      }
    }    
    
    public virtual bool IsSorted {
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
      get {
        return true;
      }
    }
    
    public virtual RXObject this[string s] {
      get {
        return At(s);
      }
      
      set {
        AtPut(s, value);
      }
    }
    
    public virtual System.Collections.ICollection Keys {
      get {
        System.Collections.IDictionaryEnumerator dEnum;
        // Builds a new ArrayList snapshot on each call, so later changes to the dictionary do not
        // show in a list already returned.
        System.Collections.ArrayList keys = new System.Collections.ArrayList();
        dEnum = this.GetEnumerator();
        if (dEnum.MoveNext()) {
          do {
            keys.Add(dEnum.Key);
          } 
          while (dEnum.MoveNext());
        }
        return keys;
      }
    }
    
    public virtual bool IsSynchronized {
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
      get {
        return false;
      }
    }
    
    public virtual object SyncRoot {
      get {
        return null;
      }
    }
    
    public virtual System.Collections.ICollection Values {
      get {
        System.Collections.IDictionaryEnumerator dEnum;
        // Collects each entry's Value into a new list on each call, in enumerator order.
        System.Collections.ArrayList keys = new System.Collections.ArrayList();
        dEnum = this.GetEnumerator();
        if (dEnum.MoveNext()) {
          do {
            keys.Add(dEnum.Value);
          }             
          while (dEnum.MoveNext());
        }
        return keys;
      }
    }

  }
  
  [Wrapper("OdRxDictionaryIterator")]
   public partial class DictionaryIterator: RXObject, System.Collections.IDictionaryEnumerator {
    private bool m_bBeforeFirst = true;

    internal DictionaryIterator(
            System.IntPtr unmanagedPointer, 
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool autoDelete)
            : base( unmanagedPointer, autoDelete) { 
    }
    
    internal unsafe OdRxDictionaryIterator* GetImpObj() {
      return (OdRxDictionaryIterator *)base.GetImpObj();
    }

    public virtual void Reset() {
      // The iterator cannot be rewound; take a new one from the dictionary's GetEnumerator to walk
      // again.
      throw new System.InvalidOperationException(); 
    }
    
    public virtual object Current {
      get {
        return this.Entry;
      }
    }
    
    public virtual System.Collections.DictionaryEntry Entry {
      get {
        // Builds a new DictionaryEntry from the current Key and Value on each read; Current
        // returns it boxed.
        System.Collections.DictionaryEntry entry = new System.Collections.DictionaryEntry(this.Key, this.Value);
        return entry;
      }
    }
}
}
