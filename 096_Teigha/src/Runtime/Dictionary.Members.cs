namespace Teigha.Runtime
{
  public partial class Dictionary
  {
    public unsafe int Count
    {
      get
      {
        return (int)NativeMethods.OdRxDictionary_numEntries(GetImpObj());
      }
    }

    /// <summary>
    /// The object under key, or null when there is none.
    /// </summary>
    public unsafe RXObject At(string key)
    {
      System.IntPtr p = NativeMethods.OdRxDictionary_getAt(GetImpObj(), key);
      return p == System.IntPtr.Zero ? null : new Dictionary(p, false);
    }

    /// <summary>
    /// Puts value under key and returns the object it replaces (null when none); lastSize is the entry count
    /// before the call.
    /// </summary>
    public unsafe RXObject AtPut(string key, RXObject value, out int lastSize)
    {
      lastSize = Count;
      System.IntPtr p = NativeMethods.OdRxDictionary_putAt(GetImpObj(), key, value == null ? System.IntPtr.Zero : value.UnmanagedObject);
      return p == System.IntPtr.Zero ? null : new Dictionary(p, false);
    }

    public unsafe bool Contains(string key)
    {
      return NativeMethods.OdRxDictionary_has(GetImpObj(), key);
    }

    public unsafe RXObject Remove(string key)
    {
      System.IntPtr p = NativeMethods.OdRxDictionary_remove(GetImpObj(), key);
      return p == System.IntPtr.Zero ? null : new Dictionary(p, false);
    }

    public unsafe System.Collections.IDictionaryEnumerator GetEnumerator()
    {
      return new DictionaryIterator(NativeMethods.OdRxDictionary_newIterator(GetImpObj()), true);
    }
  }

  public partial class DictionaryIterator
  {
    public virtual unsafe bool MoveNext()
    {
      if (m_bBeforeFirst)
      {
        m_bBeforeFirst = false;
        return !NativeMethods.OdRxDictionaryIterator_done(GetImpObj());
      }
      return NativeMethods.OdRxDictionaryIterator_next(GetImpObj());
    }

    public virtual unsafe object Key
    {
      get { return NativeMethods.OdRxDictionaryIterator_getKey(GetImpObj()); }
    }

    public virtual unsafe object Value
    {
      get
      {
        System.IntPtr p = NativeMethods.OdRxDictionaryIterator_object(GetImpObj());
        return p == System.IntPtr.Zero ? null : new Dictionary(p, false);
      }
    }
  }
}
