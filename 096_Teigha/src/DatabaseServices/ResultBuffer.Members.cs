namespace Teigha.DatabaseServices
{
  public sealed partial class ResultBuffer
  {
    internal ResultBuffer(System.IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete)
    {
    }

    /// <summary>
    /// The node after this one in the native chain, or null at the end.
    /// </summary>
    internal unsafe ResultBuffer Next
    {
      get
      {
        OdResBuf* next = NativeMethods.OdResBuf_next(GetImpObj());
        return next == null ? null : new ResultBuffer(new System.IntPtr(next), false);
      }
    }

    /// <summary>
    /// The item a native node holds: its type code, and its value by the code's kind (text, real, integer).
    /// </summary>
    internal static unsafe TypedValue ResbufToTypedValue(OdResBuf* rb)
    {
      int code = NativeMethods.OdResBuf_restype(rb);
      switch (NativeMethods.OdResBuf_kind(rb))
      {
        case 1: return new TypedValue(code, System.Runtime.InteropServices.Marshal.PtrToStringUni(NativeMethods.OdResBuf_getString(rb)));
        case 2: return new TypedValue(code, NativeMethods.OdResBuf_getDouble(rb));
        case 3: return new TypedValue(code, NativeMethods.OdResBuf_getInt32(rb));
        default: return new TypedValue(code);
      }
    }

    /// <summary>
    /// The items of the chain that starts at rb, in order; none for a null chain.
    /// </summary>
    internal static unsafe TypedValue[] ResbufToTypedValues(OdResBuf* rb)
    {
      System.Collections.Generic.List<TypedValue> values = new System.Collections.Generic.List<TypedValue>();
      for (; rb != null; rb = NativeMethods.OdResBuf_next(rb))
        values.Add(ResbufToTypedValue(rb));
      return values.ToArray();
    }
  }

  public sealed partial class ResultBufferEnumerator
  {
    /// <summary>
    /// The first move goes to the start node, each later one to the next node; false past the end.
    /// </summary>
    public bool MoveNext()
    {
      if (m_cur == null)
        m_cur = m_start;
      else
        m_cur = m_cur.Next;
      return m_cur != null && !m_cur.IsDisposed;
    }
  }
}
