using System;
using Teigha.Runtime;

namespace Teigha.DatabaseServices
{
  public abstract partial class Dimension
  {
    /// <summary>
    /// A copy of the dimension's dimension-style data (its style's values with its overrides), in a new record the
    /// caller owns.
    /// </summary>
    public unsafe DimStyleTableRecord GetDimstyleData()
    {
      DimStyleTableRecord record = new DimStyleTableRecord();
      GetImpObj()->getDimstyleData(record.GetImpObj());
      return record;
    }

    /// <summary>
    /// Writes all of the record's values back into the dimension as its dimension-style data.
    /// </summary>
    public unsafe void SetDimstyleData(DimStyleTableRecord style)
    {
      if (style == null)
        throw new ArgumentNullException("style");
      GetImpObj()->setDimstyleData(style.GetImpObj());
    }

    /// <summary>
    /// The id of the dimension-style record the dimension uses.
    /// </summary>
    public ObjectId DimensionStyle
    {
      get { return m_dimensionStyle; }
      set { m_dimensionStyle = value; }
    }

    private ObjectId m_dimensionStyle;

    /// <summary>
    /// The two low bits of the zero-suppression value: 0 suppresses zero feet and zero inches, 1 keeps both,
    /// 2 keeps zero feet and suppresses zero inches, 3 keeps zero inches and suppresses zero feet. This sets or
    /// clears the zero-feet suppression and keeps the inches' state and every other bit.
    /// </summary>
    private static int WriteSuppressZeroFeet(int previousValue, bool newValue)
    {
      bool inches = ReadSuppressZeroInches(previousValue);
      int low = newValue ? (inches ? 0 : 3) : (inches ? 2 : 1);
      return (previousValue & -4) | low;
    }

    /// <summary>
    /// Sets or clears the zero-inches suppression in the two low bits; the feet's state and every other bit are kept.
    /// </summary>
    private static int WriteSuppressZeroInches(int previousValue, bool newValue)
    {
      bool feet = ReadSuppressZeroFeet(previousValue);
      int low = newValue ? (feet ? 0 : 2) : (feet ? 3 : 1);
      return (previousValue & -4) | low;
    }
  }
}
