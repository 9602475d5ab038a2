/*
 * Wraps a native result buffer as a managed list of TypedValue items and defines TypedValue, a
 * short type code paired with an object value. ResultBuffer converts the native list through
 * ResbufToTypedValues for AsArray and ToString, and hands out a ResultBufferEnumerator for
 * foreach. TypedValue equality needs the same code and values equal under object.Equals.
 */
namespace Teigha.DatabaseServices
{
 
  [Teigha.Runtime.Wrapper("OdResBuf")]
  public sealed partial class ResultBuffer : Teigha.Runtime.DisposableWrapper, System.Collections.IEnumerable, System.IFormattable {

    /// <summary>
    /// Returns the pointer of the unmanaged instance associated with this instance.
    /// </summary>
    /// <returns>pointer to the unmanaged instance (OdResBuf*)</returns>
    internal unsafe OdResBuf * GetImpObj() {
      return (OdResBuf *)(this.UnmanagedObject.ToPointer());
    }

    public ResultBuffer() {
    }

    public unsafe TypedValue[] AsArray() {
      return ResbufToTypedValues(this.GetImpObj());
    }

    public static ResultBuffer Create(System.IntPtr buffer, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool autoDelete) {
      // A zero pointer yields null rather than a wrapper around nothing.
      if (buffer != System.IntPtr.Zero)
        return new ResultBuffer(buffer, autoDelete);
      return null;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public sealed override bool Equals(object obj) {
      // Anything that is not a ResultBuffer, null included, gives false before the cast.
      return ((obj as ResultBuffer) != null
              && ((ResultBuffer) obj) == this);
    }

    public ResultBufferEnumerator GetEnumerator() {
      return new ResultBufferEnumerator(this);
    }

    public sealed override int GetHashCode() {
      return base.GetHashCode();
    }

    /// <summary>
    /// Formats the list as "((code,value)(code,value))"; a buffer with no items gives "()". A null
    /// item value is shown as empty text.
    /// </summary>
    public string ToString(string format, System.IFormatProvider provider) {
      System.Text.StringBuilder sb = new System.Text.StringBuilder();
      sb.Append("(");
      TypedValue[] values = this.AsArray();
      for (int i = 0; i < values.Length; i++) {
        TypedValue value = values[i];
        object data = value.m_value;
        System.IFormattable formattable = data as System.IFormattable;
        // IFormattable values such as numbers get the format and provider, other values plain
        // ToString; under an invariant provider, items 1 with "abc" and 40 with 2.5 give
        // ((1,abc)(40,2.5)).
        string text = (formattable != null) ? formattable.ToString(format, provider) : (data != null ? data.ToString() : string.Empty);
        sb.AppendFormat("({0},{1})", value.m_typeCode.ToString(format, provider), text);
      }
      sb.Append(")");
      return sb.ToString();
    }

    public string ToString(System.IFormatProvider provider) {
      return this.ToString(null, provider);
    }

    public sealed override string ToString() {
      return this.ToString(null, null);
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
      return this.GetEnumerator();
    }
  }

  public struct TypedValue {

    internal short    m_typeCode;
    internal object  m_value;

    public TypedValue(int typeCode, object value) {
      // The code is cast to short, so values outside its range wrap: 70000 is stored as 4464.
      this.m_typeCode = (short)typeCode;
      this.m_value = value;
    }
    
    public TypedValue(int typeCode) {
      this.m_typeCode = (short)typeCode;
      this.m_value = null;
    }
    
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public override bool Equals(object obj) {
      return ((obj is TypedValue) 
              && ((TypedValue) obj) == this);
    }
    
    public override int GetHashCode() {
      return base.GetHashCode();
    }
    
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static bool operator == (TypedValue a, TypedValue b) {
      return (a.m_typeCode == b.m_typeCode 
              && object.Equals(a.m_value, b.m_value));
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static bool operator != (TypedValue a, TypedValue b) {
      return !(a == b);
    }

    // Called by Overrides below
    public string ToString(System.IFormatProvider provider) {
      // A null provider makes string.Format use the current culture.
      return string.Format(provider, "({0},{1})", this.m_typeCode, this.m_value);
    }
    
    public override string ToString() {
      return this.ToString(null);
    }

    public short TypeCode {
      get {
        return (this.m_typeCode);
      }
    }
    
    public object Value {
      get {
        return (this.m_value);
      }
    }
  }
}
