/*
 * Enumerates a ResultBuffer by keeping the buffer it started from and the current item; a null
 * current item means no position, so Current throws InvalidOperationException until one is set and
 * Reset returns to that state.
 */
namespace Teigha.DatabaseServices
{
  using Teigha.Runtime;
  using System;
  using System.Collections;
  using System.Collections.Generic;


  /// <summary>
  /// An enumerator interface for ResultBuffers
  /// </summary>
  
  public sealed partial class ResultBufferEnumerator : System.Collections.IEnumerator { 
    private ResultBuffer    m_cur;
    private ResultBuffer    m_start;
    internal ResultBufferEnumerator(ResultBuffer start) {
      this.m_start = start;
      this.m_cur = null;
    }
    
    public void Reset() {
      this.m_cur = null;
    }
    
    public unsafe TypedValue Current {
      get {
        if (this.m_cur == null)
          throw new System.InvalidOperationException();
        return ResultBuffer.ResbufToTypedValue(this.m_cur.GetImpObj());
      }
    }
    
    object IEnumerator.Current {
      get {
        return this.Current;
      }
    }
  }

}
