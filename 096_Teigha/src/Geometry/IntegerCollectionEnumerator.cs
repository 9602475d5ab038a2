/*
 * Walks an IntegerCollection by index, starting one before the first element so the first MoveNext
 * lands on index 0, and both Current properties read through the collection's indexer.
 */
using System.Collections;
namespace Teigha.Geometry
{
  public sealed class IntegerCollectionEnumerator: System.Collections.IEnumerator
  {
    public IntegerCollectionEnumerator(IntegerCollection col)
    {
      m_col = col;
      m_i = -1;
    }

    public bool MoveNext()
    {
      m_i++;
      return (m_i < m_col.Count) ? true : false;
    }

    public void Reset()
    {
      m_i = -1;
    }

    public int Current
    {
      get
      {
        return m_col[m_i];
      }
    }

    object System.Collections.IEnumerator.Current
    {
      get
      {
        return m_col[m_i];
      }
    }

    private Teigha.Geometry.IntegerCollection m_col;
    private int m_i;
  }
}
