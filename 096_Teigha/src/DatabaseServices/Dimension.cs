using Teigha.Geometry;
using System;
using System.Runtime.InteropServices;
using Teigha;
using Teigha.Runtime;

#pragma warning disable 1591

namespace Teigha.DatabaseServices
{
  [Wrapper("AcDbDimension")]
  [System.ComponentModel.TypeDescriptionProvider(typeof(Teigha.ComponentModel.TypeDescriptionProvider<Dimension>))]
  public abstract partial class Dimension : Entity
  {
    /// <summary>
    /// Reinterprets the wrapped unmanaged handle as the native dimension pointer. It is valid only
    /// while the native object is alive.
    /// </summary>
    internal unsafe OdDbDimension * GetImpObj()
    {
      return (OdDbDimension *)UnmanagedObject.ToPointer();
    }

    /// <summary>
    /// Subclasses pass the native pointer through. autoDelete controls whether the base wrapper
    /// owns and frees the native object.
    /// </summary>
    protected internal Dimension( IntPtr unmanagedObjPtr, [MarshalAs(UnmanagedType.U1)] bool autoDelete )
      : base( unmanagedObjPtr, autoDelete )
    {
    }

    /// <summary>
    /// The "DIMCEN" user variable
    /// Sets the size of the center mark or centerline. When positive, indicates the size of the center mark.
    /// When negative, indicates the size of the centerlines drawn. When 0, a tiny center mark is drawn.
    /// </summary>
    [UnitType( UnitType.Unitless )]
    [System.ComponentModel.Category( "Lines & Arrows" )]
    public double CenterMarkSize
    {
      get
      {
        return GetDimstyleData().Dimcen;
      }
    }

    /// <summary>
    /// Derived from the sign of DIMCEN and read-only. Changing the type means setting Dimcen: 0
    /// gives None, a positive value gives Mark, and a negative value gives Line.
    /// </summary>
    [System.ComponentModel.Category( "Lines & Arrows" )]
    public DimensionCenterMarkType CenterMarkType
    {
      get
      {
        double size = CenterMarkSize;

        // Exact comparison with zero, so only a stored 0.0 maps to None; any tiny nonzero value
        // counts as Mark or Line.
        if ( size == 0)
        {
          return DimensionCenterMarkType.None;
        }
        else if ( size > 0)
        {
          return DimensionCenterMarkType.Mark;
        }
        else
        {
          return DimensionCenterMarkType.Line;
        }
      }
    }

    /// <summary>
    /// The "DIMAPOST" user variable
    /// Sets the prefix for the alternate unit dimension text
    /// </summary>
    [System.ComponentModel.Category( "Alternate Units" )]
    public virtual string AlternatePrefix
    {
      // Prefix and suffix share the single DIMAPOST string, split at "<>". Each setter reads the
      // current string and writes the whole string back, so the other half is preserved.
      get
      {
        return ReadDimensionPrefix(this.Dimapost);
      }
      set
      {
        // Dimapost is read here, and its setter then commits the rebuilt string to the style data.
        this.Dimapost = WriteDimensionPrefix(this.Dimapost, value);
      }
    }

    /// <summary>
    /// The "DIMAPOST" user variable
    /// Sets the suffix for the alternate unit dimension text
    /// </summary>
    [System.ComponentModel.Category( "Alternate Units" )]
    public virtual string AlternateSuffix
    {
      get
      {
        return ReadDimensionSuffix(this.Dimapost);
      }
      set
      {
        this.Dimapost = WriteDimensionSuffix(this.Dimapost, value);
      }
    }

    /// <summary>
    ///   Suppresses leading zeros in alternate unit dimensions.
    /// </summary>
    [System.ComponentModel.Category( "Alternate Units" )]
    public virtual bool AltSuppressLeadingZeros
    {
      // Dimaltz holds several zero-suppression bits. This reads and rewrites only the leading-zero
      // bit (value 4) and keeps the others.
      get
      {
        return ReadSuppressLeadingZeros(Dimaltz);
      }
      set
      {
        Dimaltz = WriteSuppressLeadingZeros(Dimaltz, value);
      }
    }

    /// <summary>
    ///   Suppresses trailing zeros in alternate unit dimensions.
    /// </summary>
    [System.ComponentModel.Category( "Alternate Units" )]
    public virtual bool AltSuppressTrailingZeros
    {
      get
      {
        return ReadSuppressTrailingZeros(Dimaltz);
      }
      set
      {
        // Only the trailing-zero bit (value 8) changes; every other bit of Dimaltz is kept.
        Dimaltz = WriteSuppressTrailingZeros(Dimaltz, value);
      }
    }

    /// <summary>
    /// Suppresses zero feet in alternate unit dimensions.
    /// </summary>
    [System.ComponentModel.Category( "Alternate Units" )]
    public virtual bool AltSuppressZeroFeet
    {
      get
      {
        return ReadSuppressZeroFeet(Dimaltz);
      }
      set
      {
        Dimaltz = WriteSuppressZeroFeet(Dimaltz, value);
      }
    }

    /// <summary>
    /// Suppresses zero inches in alternate unit dimensions.
    /// </summary>
    [System.ComponentModel.Category( "Alternate Units" )]
    public virtual bool AltSuppressZeroInches
    {
      get
      {
        return ReadSuppressZeroInches(Dimaltz);
      }
      set
      {
        Dimaltz = WriteSuppressZeroInches(Dimaltz, value);
      }
    }

    /// <summary>
    /// Suppresses leading zeros in alternate unit toelrance dimensions.
    /// </summary>
    [System.ComponentModel.Category( "Tolerances" )]
    public virtual bool AltToleranceSuppressLeadingZeros
    {
      get
      {
        // These tolerance helpers use the same bit layout as the primary helpers but act on
        // Dimalttz.
        return ReadSuppressLeadingZeros(Dimalttz);
      }
      set
      {
        Dimalttz = WriteSuppressLeadingZeros(Dimalttz, value);
      }
    }

    /// <summary>
    ///   Suppresses trailing zeros in alternate unit dimensions.
    /// </summary>
    [System.ComponentModel.Category( "Tolerances" )]
    public virtual bool AltToleranceSuppressTrailingZeros
    {
      get
      {
        return ReadSuppressTrailingZeros(Dimalttz);
      }
      set
      {
        Dimalttz = WriteSuppressTrailingZeros(Dimalttz, value);
      }
    }

    /// <summary>
    /// Suppresses zero feet in alternate unit dimensions.
    /// </summary>
    [System.ComponentModel.Category( "Tolerances" )]
    public virtual bool AltToleranceSuppressZeroFeet
    {
      get
      {
        return ReadSuppressZeroFeet(Dimalttz);
      }
      set
      {
        Dimalttz = WriteSuppressZeroFeet(Dimalttz, value);
      }
    }

    /// <summary>
    /// Suppresses zero inches in alternate unit dimensions.
    /// </summary>
    [System.ComponentModel.Category( "Tolerances" )]
    public virtual bool AltToleranceSuppressZeroInches
    {
      get
      {
        return ReadSuppressZeroInches(Dimalttz);
      }
      set
      {
        Dimalttz = WriteSuppressZeroInches(Dimalttz, value);
      }
    }

    /// <summary>
    /// Suppresses leading zeros in primary unit tolerance dimensions.
    /// </summary>
    [System.ComponentModel.Category( "Tolerances" )]
    public virtual bool ToleranceSuppressLeadingZeros
    {
      get
      {
        // Primary tolerance flags are stored in Dimtzin with the same bit layout as Dimzin.
        return ReadSuppressLeadingZeros(Dimtzin);
      }
      set
      {
        Dimtzin = WriteSuppressLeadingZeros(Dimtzin, value);
      }
    }

    /// <summary>
    ///   Suppresses trailing zeros in primary unit tolerance dimensions.
    /// </summary>
    [System.ComponentModel.Category( "Tolerances" )]
    public virtual bool ToleranceSuppressTrailingZeros
    {
      get
      {
        return ReadSuppressTrailingZeros(Dimtzin);
      }
      set
      {
        Dimtzin = WriteSuppressTrailingZeros(Dimtzin, value);
      }
    }

    /// <summary>
    /// Suppresses zero feet in primary unit tolerance dimensions
    /// </summary>
    [System.ComponentModel.Category( "Tolerances" )]
    public virtual bool ToleranceSuppressZeroFeet
    {
      get
      {
        return ReadSuppressZeroFeet(Dimtzin);
      }
      set
      {
        Dimtzin = WriteSuppressZeroFeet(Dimtzin, value);
      }
    }

    /// <summary>
    /// Suppresses zero inches in primary unit tolerance dimensions.
    /// </summary>
    [System.ComponentModel.Category( "Tolerances" )]
    public virtual bool ToleranceSuppressZeroInches
    {
      get
      {
        return ReadSuppressZeroInches(Dimtzin);
      }
      set
      {
        Dimtzin = WriteSuppressZeroInches(Dimtzin, value);
      }
    }

    /// <summary>
    ///  The "DIMPOST" user variable
    ///  Sets the prefix for the dimension text
    /// </summary>
    [System.ComponentModel.Category( "Primary Units" )]
    public virtual string  Prefix
    {
      // Prefix and Suffix split the single DIMPOST string at "<>". Setting one rewrites the string
      // and keeps the other half.
      get
      {
        return ReadDimensionPrefix(this.Dimpost);
      }
      set
      {
        this.Dimpost = WriteDimensionPrefix(this.Dimpost, value);
      }
    }

    /// <summary>
    /// The "DIMPOST" user variable
    /// Sets the suffix for the dimension text
    /// </summary>
    [System.ComponentModel.Category( "Primary Units" )]
    public virtual string  Suffix
    {
      get
      {
        return ReadDimensionSuffix(this.Dimpost);
      }
      set
      {
        this.Dimpost = WriteDimensionSuffix(this.Dimpost, value);
      }
    }

    /// <summary>
    /// Suppresses leading zeros in angular unit dimensions.
    /// </summary>
    [System.ComponentModel.Category( "Primary Units" )]
    public virtual bool SuppressAngularLeadingZeros
    {
      get
      {
        // Angular flags use the low two bits of Dimazin: value 1 for leading and value 2 for
        // trailing. This differs from the linear flags, which use values 4 and 8.
        return ReadSuppressAngularLeadingZeros(Dimazin);
      }
      set
      {
        Dimazin = WriteSuppressAngularLeadingZeros(Dimazin, value);
      }
    }

    /// <summary>
    ///   Suppresses trailing zeros in angular unit dimensions.
    /// </summary>
    [System.ComponentModel.Category( "Primary Units" )]
    public virtual bool SuppressAngularTrailingZeros
    {
      get
      {
        return ReadSuppressAngularTrailingZeros(Dimazin);
      }
      set
      {
        Dimazin = WriteSuppressAngularTrailingZeros(Dimazin, value);
      }
    }

    /// <summary>
    /// Suppresses leading zeros in primary unit dimensions.
    /// </summary>
    [System.ComponentModel.Category( "Primary Units" )]
    public virtual bool SuppressLeadingZeros
    {
      get
      {
        // Leading-zero suppression is bit value 4 of Dimzin. The setter leaves the feet and inch
        // bits and bit 8 untouched.
        return ReadSuppressLeadingZeros(Dimzin);
      }
      set
      {
        Dimzin = WriteSuppressLeadingZeros(Dimzin, value);
      }
    }

    /// <summary>
    ///   Suppresses trailing zeros in primary unit dimensions.
    /// </summary>
    [System.ComponentModel.Category( "Primary Units" )]
    public virtual bool SuppressTrailingZeros
    {
      get
      {
        return ReadSuppressTrailingZeros(Dimzin);
      }
      set
      {
        Dimzin = WriteSuppressTrailingZeros(Dimzin, value);
      }
    }

    /// <summary>
    /// Suppresses zero feet in primary unit dimensions.
    /// </summary>
    [System.ComponentModel.Category( "Primary Units" )]
    public virtual bool SuppressZeroFeet
    {
      get
      {
        return ReadSuppressZeroFeet(Dimzin);
      }
      set
      {
        Dimzin = WriteSuppressZeroFeet(Dimzin, value);
      }
    }

    /// <summary>
    ///  Suppresses zero inches in primary unit dimensions.
    /// </summary>
    [System.ComponentModel.Category( "Primary Units" )]
    public virtual bool SuppressZeroInches
    {
      get
      {
        return ReadSuppressZeroInches(Dimzin);
      }
      set
      {
        Dimzin = WriteSuppressZeroInches(Dimzin, value);
      }
    }

    /// <summary>
    /// The "DIMADEC" user variable
    /// Controls the number of decimal places in angular dimensions
    /// </summary>
    [System.ComponentModel.Category( "Primary Units" )]
    public virtual int Dimadec
    {
      get
      {
        return GetDimstyleData().Dimadec;
      }

      set
      {
        // Every style setter follows the same order: read the current dimension style data, change
        // one field, then write the whole record back. Skipping SetDimstyleData leaves the
        // dimension unchanged.
        DimStyleTableRecord dimstyle = GetDimstyleData();
        dimstyle.Dimadec              = value;
        SetDimstyleData(dimstyle);
      }
    }

    /// <summary>
    /// The "DIMALT" user variable
    /// Controls the display of alternate units in dimensions
    /// </summary>
    [System.ComponentModel.Category( "Alternate Units" )]
    public virtual bool Dimalt
    {
      get
      {
        return GetDimstyleData().Dimalt;

      }

      set
      {
        DimStyleTableRecord dimstyle = GetDimstyleData();
        dimstyle.Dimalt               = value;
        SetDimstyleData(dimstyle);
      }
    }

    /// <summary>
    /// The "DIMALTD" user variable
    /// Controls the number of decimal places for the alternate units in a dimension.
    /// </summary>
    [System.ComponentModel.Category( "Alternate Units" )]
    public virtual int Dimaltd
    {
      get
      {
        return GetDimstyleData().Dimaltd;
      }

      set
      {
        DimStyleTableRecord dimstyle = GetDimstyleData();
        dimstyle.Dimaltd              = value;
        SetDimstyleData(dimstyle);
      }
    }

    /// <summary>
    /// The "DIMALTF" user variable
    /// Controls the multiplier for alternate units. Multiplies linear dimensions by a factor to produce a value
    /// in an alternate system of measurement. The initial value represents the number of millimeters in an inch.
    /// </summary>
    [UnitType( UnitType.Unitless )]
    [System.ComponentModel.Category( "Alternate Units" )]
    public virtual double Dimaltf
    {
      get
      {
        return GetDimstyleData().Dimaltf;
      }

      set
      {
        DimStyleTableRecord dimstyle = GetDimstyleData();
        dimstyle.Dimaltf              = value;
        SetDimstyleData(dimstyle);
      }
    }

    /// <summary>
    /// The "DIMALTRND" user variable
    /// Rounds off the alternate dimension units.
    /// </summary>
    [UnitType( UnitType.Distance )]
    [System.ComponentModel.Category( "Alternate Units" )]
    public virtual double Dimaltrnd
    {
      get
      {
        return GetDimstyleData().Dimaltrnd;
      }

      set
      {
        DimStyleTableRecord dimstyle = GetDimstyleData();
        dimstyle.Dimaltrnd            = value;
        SetDimstyleData(dimstyle);
      }
    }

    /// <summary>
    /// The "DIMALTTD" user variable
    /// Sets the number of decimal places for the tolerance values in the alternate units.
    /// </summary>
    [System.ComponentModel.Category( "Tolerances" )]
    public virtual int Dimalttd
    {
      get
      {
        return GetDimstyleData().Dimalttd;
      }

      set
      {
        DimStyleTableRecord dimstyle = GetDimstyleData();
        dimstyle.Dimalttd             = value;
        SetDimstyleData(dimstyle);
      }
    }

    /// <summary>
    /// The "DIMALTTZ" user variable
    /// Controls suppression of leading and trailing zeros in the tolerances of alternate units.
    /// May be a value in the range 0-15.
    /// </summary>
    [System.ComponentModel.Category( "Alternate Units" )]
    public virtual int Dimalttz
    {
      get
      {
        return GetDimstyleData().Dimalttz;
      }

      set
      {
        DimStyleTableRecord dimstyle = GetDimstyleData();
        dimstyle.Dimalttz             = value;
        SetDimstyleData(dimstyle);
      }
    }

    /// <summary>
    /// The "DIMALTU" user variable
    /// Specifies the units format for alternate units of all dimension substyles except Angular.
    /// </summary>
    [System.ComponentModel.Category( "Alternate Units" )]
    public virtual int Dimaltu
    {
      get
      {
        return GetDimstyleData().Dimaltu;
      }

      set
      {
        DimStyleTableRecord dimstyle = GetDimstyleData();
        dimstyle.Dimaltu              = value;
        SetDimstyleData(dimstyle);
      }
    }

    /// <summary>
    /// The "DIMALTZ" user variable
    /// Controls suppression of zeros for alternate unit dimension values.
    /// DIMALTZ values 0-3 affect feet-and-inch dimensions only.
    /// </summary>
    [System.ComponentModel.Category( "Alternate Units" )]
    public virtual int Dimaltz
    {
      get
      {
        return GetDimstyleData().Dimaltz;
      }

      set
      {
        DimStyleTableRecord dimstyle = GetDimstyleData();
        dimstyle.Dimaltz              = value;
        SetDimstyleData(dimstyle);
      }
    }

    /// <summary>
    /// The "DIMAPOST" user variable
    /// Specifies a text prefix or suffix (or both) to the alternate dimension measurement for all dimension styles.
    /// To enter a suffix, enter "<>" suffix. To enter a prefix, enter prefix "<>". To specify both a prefix and a suffix,
    /// enter "prefix<>suffix". For example, to dimension a distance using millimeters as the primary units and
    /// alternate dimension units in dual units format you can set the prefix to Dimension.Dimapost = "M<>mm".
    /// Only the current dimension style is updated.
    /// </summary>
    [System.ComponentModel.Category( "Text" )]
    public virtual string Dimapost
    {
      get
      {
        return GetDimstyleData().Dimapost;
      }

      set
      {
        DimStyleTableRecord dimstyle = GetDimstyleData();
        dimstyle.Dimapost             = value;
        SetDimstyleData(dimstyle);
      }
    }

    /// <summary>
    /// The "DIMARCSYM" user variable
    /// Controls whether an arc length symbol is shown in arc length dimensions and where it is displayed.
    /// 0 - Precedes the dimension text
    /// 1 - Above the dimension text
    /// 2 - Suppresses the display of the symbol.
    /// </summary>
    [System.ComponentModel.Category( "Text" )]
    public virtual int Dimarcsym
    {
      get
      {
        return GetDimstyleData().Dimarcsym;
      }

      set
      {
        DimStyleTableRecord dimstyle = GetDimstyleData();
        dimstyle.Dimarcsym            = value;
        SetDimstyleData(dimstyle);
      }
    }

    /// <summary>
    /// The "DIMASZ" user variable
    /// Controls the size of dimension line and leader line arrowheads.
    /// </summary>
    [UnitType( UnitType.Distance )]
    [System.ComponentModel.Category( "Lines & Arrows" )]
    public virtual double Dimasz
    {
      get
      {
        return GetDimstyleData().Dimasz;
      }

      set
      {
        DimStyleTableRecord dimstyle = GetDimstyleData();
        dimstyle.Dimasz               = value;
        SetDimstyleData(dimstyle);
      }
    }

    /// <summary>
    /// The "DIMATFIT" user variable
    /// Determines how arrowheads & text are fit between the dimension extension lines.
    /// 0 Places both text and arrows outside extension lines
    /// 1 Moves arrow first, then text
    /// 2 Moves text first, then arrows
    /// 3 Moves either text or arrows, whichever fits best
    /// </summary>
    [System.ComponentModel.Category( "Lines & Arrows" )]
    public virtual int Dimatfit
    {
      get
      {
        return GetDimstyleData().Dimatfit;
      }

      set
      {
        DimStyleTableRecord dimstyle = GetDimstyleData();
        dimstyle.Dimatfit             = value;
        SetDimstyleData(dimstyle);
      }
    }

    /// <summary>
    /// The "DIMAUNIT" user variable
    /// Specifies the units format for angular dimensions.
    /// </summary>
    [System.ComponentModel.Category( "Primary Units" )]
    public virtual int Dimaunit
    {
      get
      {
        return GetDimstyleData().Dimaunit;
      }

      set
      {
        DimStyleTableRecord dimstyle = GetDimstyleData();
        dimstyle.Dimaunit             = value;
        SetDimstyleData(dimstyle);
      }
    }

    /// <summary>
    /// The "DIMAZIN" user variable
    /// Suppresses zeros for angular unit dimensions.
    /// </summary>
    [System.ComponentModel.Category( "Alternate Units" )]
    public virtual int Dimazin
    {
      get
      {
        return GetDimstyleData().Dimazin;
      }

      set
      {
        DimStyleTableRecord dimstyle = GetDimstyleData();
        dimstyle.Dimazin              = value;
        SetDimstyleData(dimstyle);
      }
    }

    /// <summary>
    /// The "DIMBLK" user variable
    /// Sets the arrow "block" used when the dimension lines require the same arrow blocks.
    /// </summary>
    [System.ComponentModel.Category( "Lines & Arrows" )]
    public virtual ObjectId Dimblk
    {
      get
      {
        return GetDimstyleData().Dimblk;
      }

      set
      {
        DimStyleTableRecord dimstyle = GetDimstyleData();
        dimstyle.Dimblk               = value;
        SetDimstyleData(dimstyle);
      }
    }

    /// <summary>
    /// The "DIMBLK1" user variable
    /// Assigns a user arrowhead block to the first end of a dimension line. This allows a hatch symbol to be used,
    /// among other types. The block has to be already saved into the drawing to appear on the dimension
    /// object.
    /// </summary>
    [System.ComponentModel.Category( "Lines & Arrows" )]
    public virtual ObjectId Dimblk1
    {
      get
      {
        return GetDimstyleData().Dimblk1;
      }

      set
      {
        DimStyleTableRecord dimstyle = GetDimstyleData();
        dimstyle.Dimblk1              = value;
        SetDimstyleData(dimstyle);
      }
    }

    /// <summary>
    /// The "DIMBLK2" user variable
    /// Assigns a user arrowhead block to the second end of a dimension line. This allows a hatch symbol to be used,
    /// among other types. The block has to be already saved into the drawing to appear on the dimension
    /// object.
    /// </summary>
    [System.ComponentModel.Category( "Lines & Arrows" )]
    public virtual ObjectId Dimblk2
    {
      get
      {
        return GetDimstyleData().Dimblk2;
      }

      set
      {
        DimStyleTableRecord dimstyle = GetDimstyleData();
        dimstyle.Dimblk2              = value;
        SetDimstyleData(dimstyle);
      }
    }

    /// <summary>
    /// The "DIMCEN" user variable
    /// Sets the size of the center mark or centerline. When positive, indicates the size of the center mark.
    /// When negative, indicates the size of the centerlines drawn. When 0, a tiny center mark is drawn.
    /// </summary>
    [UnitType( UnitType.Distance )]
    [System.ComponentModel.Category( "Lines & Arrows" )]
    public virtual double Dimcen
    {
      get
      {
        return GetDimstyleData().Dimcen;
      }

      set
      {
        DimStyleTableRecord dimstyle = GetDimstyleData();
        dimstyle.Dimcen               = value;
        SetDimstyleData(dimstyle);
      }
    }

    /// <summary>
    /// The "DIMCLRD" user variable
    /// Assigns color to dimension lines, arrowheads, and leader lines.
    /// </summary>
    [System.ComponentModel.Category( "Lines & Arrows" )]
    public virtual Teigha.Colors.Color Dimclrd
    {
      get
      {
        return GetDimstyleData().Dimclrd;
      }

      set
      {
        DimStyleTableRecord dimstyle = GetDimstyleData();
        dimstyle.Dimclrd              = value;
        SetDimstyleData(dimstyle);
      }
    }

    /// <summary>
    /// The "DIMCLRE" user variable
    /// Assigns color to dimension extension lines.
    /// </summary>
    [System.ComponentModel.Category( "Lines & Arrows" )]
    public virtual Teigha.Colors.Color Dimclre
    {
      get
      {
        return GetDimstyleData().Dimclre;
      }

      set
      {
        DimStyleTableRecord dimstyle = GetDimstyleData();
        dimstyle.Dimclre              = value;
        SetDimstyleData(dimstyle);
      }
    }

    /// <summary>
    /// The "DIMCLRT" user variable
    /// Assigns color to dimension text.
    /// </summary>
    [System.ComponentModel.Category( "Text" )]
    public virtual Teigha.Colors.Color Dimclrt
    {
      get
      {
        return GetDimstyleData().Dimclrt;
      }

      set
      {
        DimStyleTableRecord dimstyle = GetDimstyleData();
        dimstyle.Dimclrt              = value;
        SetDimstyleData(dimstyle);
      }
    }

    /// <summary>
    /// The "DIMDEC" user variable
    /// Controls the number of decimal places displayed in the primary units of a dimension
    /// </summary>
    [System.ComponentModel.Category( "Primary Units" )]
    public virtual int Dimdec
    {
      get
      {
        return GetDimstyleData().Dimdec;

      }

      set
      {
        DimStyleTableRecord dimstyle = GetDimstyleData();
        dimstyle.Dimdec               = value;
        SetDimstyleData(dimstyle);
      }
    }

    /// <summary>
    /// The "DIMDLE" user variable
    /// Sets the distance the dimension line extends beyond the extension line when oblique strokes are drawn
    /// instead of arrowheads.
    /// </summary>
    [UnitType( UnitType.Distance )]
    [System.ComponentModel.Category( "Geometry" )]
    public virtual double Dimdle
    {
      get
      {
        return GetDimstyleData().Dimdle;
      }

      set
      {
        DimStyleTableRecord dimstyle = GetDimstyleData();
        dimstyle.Dimdle               = value;
        SetDimstyleData(dimstyle);
      }
    }

    /// <summary>
    /// The "DIMDLI" user variable
    /// Controls the spacing of the dimension lines in baseline dimensions.
    /// </summary>
    [UnitType( UnitType.Distance )]
    [System.ComponentModel.Category( "Geometry" )]
    public virtual double Dimdli
    {
      get
      {
        return GetDimstyleData().Dimdli;
      }

      set
      {
        DimStyleTableRecord dimstyle = GetDimstyleData();
        dimstyle.Dimdli               = value;
        SetDimstyleData(dimstyle);
      }
    }

    /// <summary>
    /// The "DIMDSEP" user variable
    /// Specifies a single-character decimal separator to use when creating dimensions whose unit format is decimal
    /// </summary>
    public virtual char Dimdsep
    {
      // Marshaled as an unsigned 16-bit value, matching the size of a .NET char.
      [return: MarshalAs( UnmanagedType.U2 )]
      get
      {
        return GetDimstyleData().Dimdsep;
      }

      [param: MarshalAs( UnmanagedType.U2 )]
      set
      {
        DimStyleTableRecord dimstyle = GetDimstyleData();
        dimstyle.Dimdsep              = value;
        SetDimstyleData(dimstyle);
      }
    }

    /// <summary>
    /// The "DIMEXE" user variable
    /// Specifies how far to extend the extension line beyond the dimension line
    /// </summary>
    [UnitType( UnitType.Distance )]
    [System.ComponentModel.Category( "Lines & Arrows" )]
    public virtual double Dimexe
    {
      get
      {
        return GetDimstyleData().Dimexe;
      }

      set
      {
        DimStyleTableRecord dimstyle = GetDimstyleData();
        dimstyle.Dimexe               = value;
        SetDimstyleData(dimstyle);
      }
    }

    /// <summary>
    /// The "DIMEXO" user variable
    /// Controls the distance that extension lines are offset from the origin points.
    /// </summary>
    [UnitType( UnitType.Distance )]
    [System.ComponentModel.Category( "Lines & Arrows" )]
    public virtual double Dimexo
    {
      get
      {
        return GetDimstyleData().Dimexo;
      }

      set
      {
        DimStyleTableRecord dimstyle = GetDimstyleData();
        dimstyle.Dimexo               = value;
        SetDimstyleData(dimstyle);
      }
    }

    /// <summary>
    /// The "DIMFRAC" user variable
    /// Controls the vertical justification of the fractional numbers when using imperial units.
    /// </summary>
    [System.ComponentModel.Category( "Text" )]
    public virtual int Dimfrac
    {
      get
      {
        return GetDimstyleData().Dimfrac;

      }

      set
      {
        DimStyleTableRecord dimstyle = GetDimstyleData();
        dimstyle.Dimfrac              = value;
        SetDimstyleData(dimstyle);
      }
    }

    /// <summary>
    /// The "DIMFXLEN" user variable
    /// Sets the length of the extension lines starting at the dimension line and ending at the origin points.
    /// This value is used only when Dimfxlenon is turned on.
    /// </summary>
    [System.ComponentModel.Category( "Lines & Arrows" )]
    public virtual double Dimfxlen
    {
      get
      {
        return GetDimstyleData().Dimfxlen;
      }

      set
      {
        DimStyleTableRecord dimstyle = GetDimstyleData();
        dimstyle.Dimfxlen             = value;
        SetDimstyleData(dimstyle);
      }
    }

    /// <summary>
    /// The "DIMFXLENOn" user variable
    /// Turns the dimension extension lines to a fixed length. This length is specified by Dimfxlen.
    /// </summary>
    [System.ComponentModel.Category( "Lines & Arrows" )]
    public virtual bool DimfxlenOn
    {
      get
      {
        return GetDimstyleData().DimfxlenOn;
      }

      set
      {
        DimStyleTableRecord dimstyle = GetDimstyleData();
        dimstyle.DimfxlenOn           = value;
        SetDimstyleData(dimstyle);
      }
    }

    /// <summary>
    /// The "DIMGAP" user variable
    /// Sets the distance around the dimension text when the dimension line is broken to insert the text.
    /// </summary>
    [UnitType( UnitType.Distance )]
    [System.ComponentModel.Category( "Text" )]
    public virtual double Dimgap
    {
      get
      {
        return GetDimstyleData().Dimgap;
      }

      set
      {
        DimStyleTableRecord dimstyle = GetDimstyleData();
        dimstyle.Dimgap               = value;
        SetDimstyleData(dimstyle);
      }
    }


    /// <summary>
    /// The "DIMJOGANG" user variable
    /// Sets the transverse segment angle of the jogged radius dimension line. The default valus is 45 degrees.
    /// Range value between 5 and 90.
    /// </summary>
    [UnitType( UnitType.AngleNotTransformed )]
    [System.ComponentModel.Category( "Lines & Arrows" )]
    public virtual double Dimjogang
    {
      get
      {
        return GetDimstyleData().Dimjogang;
      }

      set
      {
        DimStyleTableRecord dimstyle = GetDimstyleData();
        dimstyle.Dimjogang            = value;
        SetDimstyleData(dimstyle);
      }
    }


    /// <summary>
    /// The "DIMJUST" user variable
    /// Controls the horizontal positioning of dimension text.
    /// Positions can be based upon the extension lines or the dimension line.
    /// Initial value is 0
    /// 0 - Centers the text between the extension lines
    /// 1 - Positions the text next to the left extension line
    /// 2 - Positions the text next to the right extension line
    /// 3 - Positions the text over and above the left extension line
    /// 4 - Positions the text over and above the right extension line.
    /// </summary>
    [System.ComponentModel.Category( "Text" )]
    public virtual int Dimjust
    {
      get
      {
        return GetDimstyleData().Dimjust;

      }

      set
      {
        DimStyleTableRecord dimstyle = GetDimstyleData();
        dimstyle.Dimjust              = value;
        SetDimstyleData(dimstyle);
      }
    }

    /// <summary>
    /// The "DIMLDRBLK" user variable
    /// Sets the arrowhead object for leaders.
    /// </summary>
    [System.ComponentModel.Category( "Lines & Arrows" )]
    public virtual ObjectId Dimldrblk
    {
      get
      {
        return GetDimstyleData().Dimldrblk;
      }

      set
      {
        DimStyleTableRecord dimstyle = GetDimstyleData();
        dimstyle.Dimldrblk            = value;
        SetDimstyleData(dimstyle);
      }
    }

    /// <summary>
    /// The "DIMLFAC" user variable
    /// Sets a scale factor for linear dimension measurements.
    /// </summary>
    [UnitType( UnitType.Unitless )]
    [System.ComponentModel.Category( "Primary Units" )]
    public virtual double Dimlfac
    {
      get
      {
        return GetDimstyleData().Dimlfac;

      }

      set
      {
        DimStyleTableRecord dimstyle = GetDimstyleData();
        dimstyle.Dimlfac              = value;
        SetDimstyleData(dimstyle);
      }
    }

    /// <summary>
    /// The "DIMLIM" user variable
    /// Generates dimension limits as default text.
    /// </summary>
    [System.ComponentModel.Category( "Tolerances" )]
    public virtual bool Dimlim
    {
      get
      {
        return GetDimstyleData().Dimlim;
      }

      set
      {
        DimStyleTableRecord dimstyle = GetDimstyleData();
        dimstyle.Dimlim               = value;
        SetDimstyleData(dimstyle);
      }
    }

    /// <summary>
    /// The "DIMLTEX1" user variable
    /// Sets the linetype of the first extension line.
    /// </summary>
    [System.ComponentModel.Category( "Lines & Arrows" )]
    public virtual ObjectId Dimltex1
    {
      get
      {
        return GetDimstyleData().Dimltex1;
      }

      set
      {
        DimStyleTableRecord dimstyle = GetDimstyleData();
        dimstyle.Dimltex1             = value;
        SetDimstyleData(dimstyle);
      }
    }

    /// <summary>
    /// The "DIMLTEX2" user variable
    /// Sets the linetype of second extension line.
    /// </summary>
    [System.ComponentModel.Category( "Lines & Arrows" )]
    public virtual ObjectId Dimltex2
    {
      get
      {
        return GetDimstyleData().Dimltex2;
      }

      set
      {
        DimStyleTableRecord dimstyle = GetDimstyleData();
        dimstyle.Dimltex2             = value;
        SetDimstyleData(dimstyle);
      }
    }

    /// <summary>
    /// The "DIMLTYPE" user variable
    /// Sets the linetype of the dimension line.
    /// </summary>
    [System.ComponentModel.Category( "Lines & Arrows" )]
    public virtual ObjectId Dimltype
    {
      get
      {
        return GetDimstyleData().Dimltype;
      }

      set
      {
        DimStyleTableRecord dimstyle = GetDimstyleData();
        dimstyle.Dimltype             = value;
        SetDimstyleData(dimstyle);
      }
    }

    /// <summary>
    /// The "DIMLUNIT" user variable
    /// Sets the units for all dimension types except angular dimensions.
    /// </summary>
    [System.ComponentModel.Category( "Primary Units" )]
    public virtual int Dimlunit
    {
      get
      {
        return GetDimstyleData().Dimlunit;
      }

      set
      {
        DimStyleTableRecord dimstyle = GetDimstyleData();
        dimstyle.Dimlunit             = value;
        SetDimstyleData(dimstyle);
      }
    }

    /// <summary>
    /// The "DIMLWD" user variable
    /// Assigns lineweight to dimension lines.
    /// </summary>
    [System.ComponentModel.Category( "Lines & Arrows" )]
    public virtual LineWeight Dimlwd
    {
      get
      {
        return GetDimstyleData().Dimlwd;
      }

      set
      {
        DimStyleTableRecord dimstyle = GetDimstyleData();
        dimstyle.Dimlwd               = value;
        SetDimstyleData(dimstyle);
      }
    }

    /// <summary>
    /// The "DIMLWE" user variable
    /// Assigns lineweight to extension lines.
    /// </summary>
    [System.ComponentModel.Category( "Lines & Arrows" )]
    public virtual LineWeight Dimlwe
    {
      get
      {
        return GetDimstyleData().Dimlwe;
      }

      set
      {
        DimStyleTableRecord dimstyle = GetDimstyleData();
        dimstyle.Dimlwe               = value;
        SetDimstyleData(dimstyle);
      }
    }

    /// <summary>
    /// The "DIMPOST" user variable
    /// Specifies a text prefix or suffix (or both) to the dimension measurement for all dimension styles.
    /// To enter a suffix, enter "<>" suffix. To enter a prefix, enter prefix "<>". To specify both a prefix and a suffix,
    /// enter "prefix<>suffix". For example, to dimension a distance using millimeters as the primary units you can
    /// set the prefix as Dimension.Dimpost = “<>mm”and specify a suffix as “in” using the syntax Dimension.Dimpost = "in<>".
    /// </summary>
    [System.ComponentModel.Category( "Primary Units" )]
    public virtual string Dimpost
    {
      get
      {
        return GetDimstyleData().Dimpost;

      }

      set
      {
        DimStyleTableRecord dimstyle = GetDimstyleData();
        dimstyle.Dimpost              = value;
        SetDimstyleData(dimstyle);
      }
    }

    /// <summary>
    /// The "DIMRND" user variable
    /// Rounds all dimensioning distances to the specified value.
    /// </summary>
    [UnitType( UnitType.Distance )]
    [System.ComponentModel.Category( "Primary Units" )]
    public virtual double Dimrnd
    {
      get
      {
        return GetDimstyleData().Dimrnd;
      }

      set
      {
        DimStyleTableRecord dimstyle = GetDimstyleData();
        dimstyle.Dimrnd               = value;
        SetDimstyleData(dimstyle);
      }
    }

    /// <summary>
    /// The "DIMSAH" user variable
    /// Controls the display of dimension line arrowheads in mirrored positions.
    /// </summary>
    [System.ComponentModel.Category( "Lines & Arrows" )]
    public virtual bool Dimsah
    {
      get
      {
        return GetDimstyleData().Dimsah;
      }

      set
      {
        DimStyleTableRecord dimstyle = GetDimstyleData();
        dimstyle.Dimsah               = value;
        SetDimstyleData(dimstyle);
      }
    }

    /// <summary>
    /// The "DIMSCALE" user variable
    /// Sets the overall dimensioning scale factor
    /// </summary>
    [UnitType( UnitType.Unitless )]
    [System.ComponentModel.Category( "Fit" )]
    public virtual double Dimscale
    {
      get
      {
        return GetDimstyleData().Dimscale;
      }

      set
      {
        DimStyleTableRecord dimstyle = GetDimstyleData();
        dimstyle.Dimscale             = value;
        SetDimstyleData(dimstyle);
      }
    }

    /// <summary>
    /// The "DIMSD1" user variable
    /// Suppresses the first dimension line and arrowhead when `true`.
    /// </summary>
    [System.ComponentModel.Category( "Lines & Arrows" )]
    public virtual bool Dimsd1
    {
      get
      {
        return GetDimstyleData().Dimsd1;
      }

      set
      {
        DimStyleTableRecord dimstyle = GetDimstyleData();
        dimstyle.Dimsd1               = value;
        SetDimstyleData(dimstyle);
      }
    }

    /// <summary>
    /// The "DIMSD2" user variable
    /// Suppresses the second dimension line and arrowhead when `true`.
    /// </summary>
    [System.ComponentModel.Category( "Lines & Arrows" )]
    public virtual bool Dimsd2
    {
      get
      {
        return GetDimstyleData().Dimsd2;
      }

      set
      {
        DimStyleTableRecord dimstyle = GetDimstyleData();
        dimstyle.Dimsd2               = value;
        SetDimstyleData(dimstyle);
      }
    }

    /// <summary>
    /// The "DIMSE1" user variable
    /// Suppresses extension line 1 when `true`.
    /// </summary>
    [System.ComponentModel.Category( "Lines & Arrows" )]
    public virtual bool Dimse1
    {
      get
      {
        return GetDimstyleData().Dimse1;
      }

      set
      {
        DimStyleTableRecord dimstyle = GetDimstyleData();
        dimstyle.Dimse1               = value;
        SetDimstyleData(dimstyle);
      }
    }

    /// <summary>
    /// The "DIMSE2" user variable
    /// Suppresses extension line 2 when `true`.
    /// </summary>
    [System.ComponentModel.Category( "Lines & Arrows" )]
    public virtual bool Dimse2
    {
      get
      {
        return GetDimstyleData().Dimse2;
      }

      set
      {
        DimStyleTableRecord dimstyle = GetDimstyleData();
        dimstyle.Dimse2               = value;
        SetDimstyleData(dimstyle);
      }
    }

    /// <summary>
    /// The "DIMSOXD" user variable
    /// Suppresses the placement of the dimension line outside the extension lines (setting of `true`)
    /// </summary>
    [System.ComponentModel.Category( "Fit" )]
    public virtual bool Dimsoxd
    {
      get
      {
        return GetDimstyleData().Dimsoxd;
      }

      set
      {
        DimStyleTableRecord dimstyle = GetDimstyleData();
        dimstyle.Dimsoxd              = value;
        SetDimstyleData(dimstyle);
      }
    }

    /// <summary>
    /// The "DIMTAD" user variable
    /// Specifies what direction the text must be written in with respect to the extensions lines.
    /// </summary>
    [System.ComponentModel.Category( "Text" )]
    public virtual int Dimtad
    {
      get
      {
        return GetDimstyleData().Dimtad;

      }

      set
      {
        DimStyleTableRecord dimstyle = GetDimstyleData();
        dimstyle.Dimtad               = value;
        SetDimstyleData(dimstyle);
      }
    }

    /// <summary>
    /// The "DIMTDEC" user variable
    /// Controls the number of precision places displayed in the tolerance values of a dimension.
    /// </summary>
    [System.ComponentModel.Category( "Tolerances" )]
    public virtual int Dimtdec
    {
      get
      {
        return GetDimstyleData().Dimtdec;
      }

      set
      {
        DimStyleTableRecord dimstyle = GetDimstyleData();
        dimstyle.Dimtdec              = value;
        SetDimstyleData(dimstyle);
      }
    }

    /// <summary>
    /// The "DIMTFAC" user variable
    /// Specifies a scale factor for the text height of fractions and tolerance values relative to the dimension text height
    /// when DIMTFAC is set to a value that is greater than 0.
    /// </summary>
    [System.ComponentModel.Category( "Text" )]
    public virtual double Dimtfac
    {
      get
      {
        return GetDimstyleData().Dimtfac;
      }

      set
      {
        DimStyleTableRecord dimstyle = GetDimstyleData();
        dimstyle.Dimtfac              = value;
        SetDimstyleData(dimstyle);
      }
    }

    /// <summary>
    /// The "DIMTFILL" user variable
    /// Controls the background of dimension text.
    /// </summary>
    [System.ComponentModel.Category( "Text" )]
    public virtual int Dimtfill
    {
      get
      {
        return GetDimstyleData().Dimtfill;

      }

      set
      {
        DimStyleTableRecord dimstyle = GetDimstyleData();
        dimstyle.Dimtfill             = value;
        SetDimstyleData(dimstyle);
      }
    }

    /// <summary>
    /// The "DIMTFILLCLR" user variable
    /// Specifies the background color of the dimension text.
    /// </summary>
    [System.ComponentModel.Category( "Text" )]
    public virtual Teigha.Colors.Color Dimtfillclr
    {
      get
      {
        return GetDimstyleData().Dimtfillclr;
      }

      set
      {
        DimStyleTableRecord dimstyle = GetDimstyleData();
        dimstyle.Dimtfillclr          = value;
        SetDimstyleData(dimstyle);
      }
    }

    /// <summary>
    /// The "DIMTIH" user variable
    /// Will change the direction the dimensions are facing depending on the angle.
    /// </summary>
    [System.ComponentModel.Category( "Text" )]
    public virtual bool Dimtih
    {
      get
      {
        return GetDimstyleData().Dimtih;
      }

      set
      {
        DimStyleTableRecord dimstyle = GetDimstyleData();
        dimstyle.Dimtih               = value;
        SetDimstyleData(dimstyle);
      }
    }

    /// <summary>
    /// The "DIMTIX" user variable
    /// Will fit the dimension text between the extenstion lines on the inside.
    /// </summary>
    [System.ComponentModel.Category( "Fit" )]
    public virtual bool Dimtix
    {
      get
      {
        return GetDimstyleData().Dimtix;
      }

      set
      {
        DimStyleTableRecord dimstyle = GetDimstyleData();
        dimstyle.Dimtix               = value;
        SetDimstyleData(dimstyle);
      }
    }

    /// <summary>
    /// The "DIMTM" user variable
    /// Generates lower tolerance dimensions as default tolerances for the active dimensioning style.
    /// </summary>
    [System.ComponentModel.Category( "Tolerances" )]
    public virtual double Dimtm
    {
      get
      {
        return GetDimstyleData().Dimtm;
      }

      set
      {
        DimStyleTableRecord dimstyle = GetDimstyleData();
        dimstyle.Dimtm                = value;
        SetDimstyleData(dimstyle);
      }
    }

    /// <summary>
    /// The "DIMTMOVE" user variable
    /// Controls the placement of dimension text.
    /// </summary>
    [System.ComponentModel.Category( "Fit" )]
    public virtual int Dimtmove
    {
      get
      {
        return GetDimstyleData().Dimtmove;

      }

      set
      {
        DimStyleTableRecord dimstyle = GetDimstyleData();
        dimstyle.Dimtmove             = value;
        SetDimstyleData(dimstyle);
      }
    }

    /// <summary>
    /// The "DIMTOFL" user variable
    /// Draws dimension lines between the measured points when text is placed outside the extension lines.
    /// </summary>
    [System.ComponentModel.Category( "Fit" )]
    public virtual bool Dimtofl
    {
      get
      {
        return GetDimstyleData().Dimtofl;
      }

      set
      {
        DimStyleTableRecord dimstyle = GetDimstyleData();
        dimstyle.Dimtofl              = value;
        SetDimstyleData(dimstyle);
      }
    }

    /// <summary>
    /// The "DIMTOH" user variable
    /// Specifies the placement of text for vertical dimensions.
    /// </summary>
    [System.ComponentModel.Category( "Text" )]
    public virtual bool Dimtoh
    {
      get
      {
        return GetDimstyleData().Dimtoh;
      }

      set
      {
        DimStyleTableRecord dimstyle = GetDimstyleData();
        dimstyle.Dimtoh               = value;
        SetDimstyleData(dimstyle);
      }
    }

    /// <summary>
    /// The "DIMTOL" user variable
    /// Controls whether the dimension displays tolerance as the tolerance values or limits
    /// </summary>
    [System.ComponentModel.Category( "Tolerances" )]
    public virtual bool Dimtol
    {
      get
      {
        return GetDimstyleData().Dimtol;
      }

      set
      {
        DimStyleTableRecord dimstyle = GetDimstyleData();
        dimstyle.Dimtol               = value;
        SetDimstyleData(dimstyle);
      }
    }

    /// <summary>
    /// The "DIMTOLJ" user variable
    /// Sets the vertical justification for dimension tolerance values relative to the nominal dimension text.
    /// </summary>
    [System.ComponentModel.Category( "Tolerances" )]
    public virtual int Dimtolj
    {
      get
      {
        return GetDimstyleData().Dimtolj;

      }

      set
      {
        DimStyleTableRecord dimstyle = GetDimstyleData();
        dimstyle.Dimtolj              = value;
        SetDimstyleData(dimstyle);
      }
    }

    /// <summary>
    /// The "DIMTP" user variable
    /// Sets the maximum (or upper) tolerance limit for dimension text when DIMTOL or DIMLIM is on.
    /// </summary>
    [System.ComponentModel.Category( "Tolerances" )]
    public virtual double Dimtp
    {
      get
      {
        return GetDimstyleData().Dimtp;
      }

      set
      {
        DimStyleTableRecord dimstyle = GetDimstyleData();
        dimstyle.Dimtp                = value;
        SetDimstyleData(dimstyle);
      }
    }

    /// <summary>
    /// The "DIMTSZ" user variable
    /// Specifies the size of oblique strokes drawn instead of arrowheds for linear,
    /// radius, and diameter dimensioning.
    /// </summary>
    [UnitType( UnitType.Distance )]
    [System.ComponentModel.Category( "Lines & Arrows" )]
    public virtual double Dimtsz
    {
      get
      {
        return GetDimstyleData().Dimtsz;
      }

      set
      {
        DimStyleTableRecord dimstyle = GetDimstyleData();
        dimstyle.Dimtsz               = value;
        SetDimstyleData(dimstyle);
      }
    }

    /// <summary>
    /// The "DIMTVP" user variable
    /// Controls the vertical position of text above or below the dimension line.
    /// </summary>
    [UnitType( UnitType.Unitless )]
    [System.ComponentModel.Category( "Lines & Arrows" )]
    public virtual double Dimtvp
    {
      get
      {
        return GetDimstyleData().Dimtvp;
      }

      set
      {
        DimStyleTableRecord dimstyle = GetDimstyleData();
        dimstyle.Dimtvp               = value;
        SetDimstyleData(dimstyle);
      }
    }

    /// <summary>
    /// The "DIMTXSTY" user variable
    /// Specifies the text style of the dimension.
    /// </summary>
    [System.ComponentModel.Category( "Text" )]
    public virtual ObjectId Dimtxsty
    {
      get
      {
        return GetDimstyleData().Dimtxsty;
      }

      set
      {
        DimStyleTableRecord dimstyle = GetDimstyleData();
        dimstyle.Dimtxsty             = value;
        SetDimstyleData(dimstyle);
      }
    }

    /// <summary>
    /// The "DIMTXT" user variable
    /// Controls the size of the dimension text.
    /// </summary>
    [System.ComponentModel.Category( "Text" )]
    public virtual double Dimtxt
    {
      get
      {
        return GetDimstyleData().Dimtxt;
      }

      set
      {
        DimStyleTableRecord dimstyle = GetDimstyleData();
        dimstyle.Dimtxt               = value;
        SetDimstyleData(dimstyle);
      }
    }

    /// <summary>
    /// Specifies how zero tolerances are suppressed, Suppresses leading and trailing zeroes.
    /// </summary>
    [System.ComponentModel.Category( "Text" )]
    public virtual int Dimtzin
    {
      get
      {
        return GetDimstyleData().Dimtzin;
      }

      set
      {
        DimStyleTableRecord dimstyle = GetDimstyleData();
        dimstyle.Dimtzin              = value;
        SetDimstyleData(dimstyle);
      }
    }

    /// <summary>
    /// The "DIMUPT" user variable
    /// Controls options for user-positioned text.
    /// </summary>
    [System.ComponentModel.Category( "Text" )]
    public virtual bool Dimupt
    {
      get
      {
        return GetDimstyleData().Dimupt;
      }

      set
      {
        DimStyleTableRecord dimstyle = GetDimstyleData();
        dimstyle.Dimupt               = value;
        SetDimstyleData(dimstyle);
      }
    }

    /// <summary>
    /// The "DIMZIN" user variable
    /// Controls the suppression of zeros in primary unit dimensions.
    /// </summary>
    [System.ComponentModel.Category( "Text" )]
    public virtual int Dimzin
    {
      get
      {
        return GetDimstyleData().Dimzin;
      }

      set
      {
        DimStyleTableRecord dimstyle = GetDimstyleData();
        dimstyle.Dimzin               = value;
        SetDimstyleData(dimstyle);
      }
    }

    /// <summary>
    /// The dimension style used to draw the dimension.
    /// Provide a valid dimensionstyle from the DimStyletable
    /// </summary>
    [System.ComponentModel.Category( "Misc" )]
    public virtual string DimensionStyleName
    {
      get
      {
        DimStyleTableRecord dimStyle;

        // The name lives on the referenced DimStyleTableRecord, not on the dimension. It is opened
        // for reading only.
        dimStyle = DimensionStyle.GetObject( OpenMode.ForRead ) as DimStyleTableRecord;

        if ( dimStyle == null )
        {
          // The referenced object is missing or is not a dimension style record.
          throw new Teigha.Runtime.Exception();
        }

        return dimStyle.Name;
      }
      set
      {
        DimStyleTableRecord dimStyle;

        // Renaming changes the shared style record opened for write, so every dimension using that
        // style sees the new name. It does not switch this dimension to another style.
        dimStyle = DimensionStyle.GetObject( OpenMode.ForWrite ) as DimStyleTableRecord;

        if ( dimStyle == null )
        {
          throw new Teigha.Runtime.Exception();
        }

        dimStyle.Name = value;
      }
    }

    /// <summary>
    /// Returns the text before the first "&lt;&gt;". "M&lt;&gt;mm" gives "M". "&lt;&gt;mm" gives an
    /// empty string because the index is 0, and a value with no "&lt;&gt;" also gives an empty
    /// string.
    /// </summary>
    private static string ReadDimensionPrefix(string sysvar)
    {
      int index;

      index = sysvar.IndexOf("<>");

      // A marker at index 0 means there is no prefix.
      if (index > 0)
      {
        return sysvar.Substring(0, index);
      }

      return string.Empty;
    }

    /// <summary>
    /// Returns the text after the first "&lt;&gt;". "M&lt;&gt;mm" gives "mm". "M&lt;&gt;" has
    /// nothing after the marker, so it gives an empty string, as does a value with no "&lt;&gt;".
    /// </summary>
    private static string ReadDimensionSuffix(string sysvar)
    {
      int index;

      index = sysvar.IndexOf( "<>" );

      if ( index >= 0 )
      {
        // Skips the two characters of the "<>" marker. The length check below keeps Substring from
        // being called at the very end of the string.
        index = index + 2;
        if ( index < sysvar.Length )
        {
          return sysvar.Substring( index );
        }
      }

      return string.Empty;
    }

    /// <summary>
    /// The four flag readers treat the int as a bit set. Bit 0 (value 1) and bit 1 (value 2) are
    /// read for the angular variant. Bit 2 (value 4) is leading zeros and bit 3 (value 8) is
    /// trailing zeros. For example, 12 reads as both leading and trailing set.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    private static bool ReadSuppressAngularLeadingZeros(int value)
    {
      return ( (byte)( value & 1) ) != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    private static bool ReadSuppressAngularTrailingZeros(int value)
    {
      return ( (byte)( ( value >> 1 ) & 1) ) != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    private static bool ReadSuppressLeadingZeros(int value)
    {
      return ( (byte)( ( value >> 2 ) & 1) ) != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    private static bool ReadSuppressTrailingZeros(int value)
    {
      return ( (byte)( ( value >> 3 ) & 1) ) != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    private static bool ReadSuppressZeroFeet(int value)
    {
      if ( ReadSuppressZeroFeetAndInches(value) || ( ( value & 3 ) == 3 ) )
      {
        return true;
      }

      return false;
    }

    /// <summary>
    /// True only when the two low bits are both clear, so for example 0, 4, 8 and 12 all return
    /// true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    private static bool ReadSuppressZeroFeetAndInches(int value)
    {
      return ( (byte)( ( value & 3 ) == 0 ? 1 : 0 ) ) != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    private static bool ReadSuppressZeroInches(int value)
    {

      if ( ReadSuppressZeroFeetAndInches(value) || ( ( value & 3 ) == 2 ) )
      {
        return true;
      }

      return false;

    }

    /// <summary>
    /// Rebuilds the text as prefix + "&lt;&gt;" + the existing suffix, so the suffix survives a
    /// prefix change. For example, "&lt;&gt;mm" with prefix "M" gives "M&lt;&gt;mm". When the
    /// current text is empty, only the new prefix is returned and no "&lt;&gt;" marker is added.
    /// </summary>
    private static string WriteDimensionPrefix(string sysvar, string prefix)
    {
      // The suffix is read before the empty check because it is needed for the combined result.
      string suffix = ReadDimensionSuffix(sysvar);

      if(string.IsNullOrEmpty(sysvar))
      {
        return prefix;
      }

      // If the old text had no "<>", the suffix reads as empty. The result is then just prefix +
      // "<>", and any old marker-less text is dropped.
      return prefix + "<>" + suffix;
    }

    /// <summary>
    /// Rebuilds the text as the existing prefix + "&lt;&gt;" + suffix. Unlike WriteDimensionPrefix,
    /// this always writes the "&lt;&gt;" marker, even when the current text is empty. For example,
    /// "" with suffix "mm" gives "&lt;&gt;mm".
    /// </summary>
    private static string WriteDimensionSuffix(string sysvar, string suffix)
    {
      string prefix = ReadDimensionPrefix(sysvar);
      return prefix + "<>" + suffix;
    }

    /// <summary>
    /// Setting ORs in bit 0. Clearing ANDs with -2, which is every bit except bit 0 in two's
    /// complement, so all other flags keep their value. For example, 7 with false gives 6.
    /// </summary>
    private static int WriteSuppressAngularLeadingZeros(int previousValue, [MarshalAs(UnmanagedType.U1)] bool newValue)
    {
      if ( newValue )
      {
        return previousValue | 1;
      }
      else
      {
        return previousValue & -2;
      }
    }

    /// <summary>
    /// Same as the angular leading writer, for bit 1. -3 clears only the value 2, so 3 with false
    /// gives 1.
    /// </summary>
    private static int WriteSuppressAngularTrailingZeros(int previousValue, [MarshalAs(UnmanagedType.U1)] bool newValue)
    {
      if ( newValue )
      {
        return previousValue | 2;
      }
      else
      {
        return previousValue & -3;
      }
    }

    /// <summary>
    /// Sets or clears bit 2 (value 4) and leaves the rest. -5 is the mask with only that bit clear,
    /// so 12 with false gives 8.
    /// </summary>
    private static int WriteSuppressLeadingZeros(int previousValue, [MarshalAs(UnmanagedType.U1)] bool newValue)
    {
      if ( newValue )
      {
        return previousValue | 4;
      }
      else
      {
        return previousValue & -5;
      }
    }

    /// <summary>
    /// Sets or clears bit 3 (value 8) and leaves the rest. -9 is the mask with only that bit clear,
    /// so 12 with false gives 4.
    /// </summary>
    private static int WriteSuppressTrailingZeros(int previousValue, [MarshalAs(UnmanagedType.U1)] bool newValue)
    {
      if ( newValue )
      {
        return previousValue | 8;
      }
      else
      {
        return previousValue & -9;
      }
    }
  }
}
