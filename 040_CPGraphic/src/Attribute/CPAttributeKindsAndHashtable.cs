/*
 * Defines five drawing attribute kinds (point style, ramp, sheet, spline and table) and a
 * container that stores and serializes a mixed set of them. Each kind keeps its values as
 * properties and a per-value bit in the inherited AttributeActive array, addressed through an
 * indexer over its own flag enum. Each kind also overrides hashing, equality, copying and binary
 * reading and writing, always calling the base first so the shared header comes before its own
 * fields. The container writes each attribute's type name before its data. On reading, it uses
 * that name to build the attribute through its one-argument drawing-settings constructor and then
 * lets the attribute read itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using SysaNix;
using TortaTix;
using TortaTix.BasicObjects;
using CPGraphic.Document.Settings;

namespace CPGraphic.Attribute
{
  /// <summary>
  /// Point display style. It holds a colour, a symbol with rotation and scale, and which labels to
  /// show, plus the number of decimals and a separator choice.
  /// </summary>
  public class CPAttributePointStyle : CPAttribute
  {
    #region ATTRIBUTES
    /// <summary>
    /// Maps a flag enum value to its bit in AttributeActive by its integer value, so the enum order
    /// must match the bit layout sized in the constructor below.
    /// </summary>
    public bool this[AttributePointStyleFlagType index]
    {
      get { return AttributeActive[(int) index]; }
      set { AttributeActive[(int) index] = value; }
    }

    public Color Color { get; set; }
    public String Symbol { get; set; }
    public Double SymbolRotation { get; set; }
    public Double SymbolScale { get; set; }
    public Byte Decimals { get; set; }
    public Boolean Separator { get; set; }
    public Boolean ShowName { get; set; }
    public Boolean ShowDescription { get; set; }
    public Boolean ShowElevation { get; set; }
    public Boolean ShowSymbol { get; set; }
    /// <summary>
    /// Copied by the copy constructor but not written by SerializeOut and not part of Equals or
    /// GetHashCode, so after a read it holds its default of zero.
    /// </summary>
    public Double SymbolScaleWorld { get; set; }

    #endregion

    #region CONSTRUTORS
    /// <summary>
    /// Only sets the attribute type and leaves every value at its default. Its single
    /// CPDrawingSettings parameter is the signature that CPAttributeHashtable.SerializeIn matches
    /// through Activator before calling SerializeIn to fill the values.
    /// </summary>
    public CPAttributePointStyle(CPDrawingSettings drawingSettings)
      : base(drawingSettings)
    {
      AttributeType = AttributeType.PointStyle;
    }

    /// <summary>
    /// Sizes the flag bits to the number of AttributePointStyleFlagType values and applies
    /// defaults: no rotation, scale 1, three decimals, separator on, and only name and symbol
    /// shown.
    /// </summary>
    public CPAttributePointStyle(Color color, String symbol, CPDrawingSettings drawingSettings)
      : base(AttributeType.PointStyle, Enum.GetValues(typeof(AttributePointStyleFlagType)).Length, drawingSettings)
    {
      Color = color;
      Symbol = symbol;

      SymbolRotation = 0;
      SymbolScale = 1;

      Decimals = 3;
      Separator = true;
      ShowName = true;
      ShowDescription = false;
      ShowElevation = false;
      ShowSymbol = true;
    }

    /// <summary>
    /// Copies every value, including SymbolScaleWorld, from the given style; the flag bits and
    /// drawing settings go through the base copy constructor.
    /// </summary>
    public CPAttributePointStyle(CPAttributePointStyle attributePoint, CPDrawingSettings drawingSettings = null)
      : base(attributePoint, drawingSettings)
    {
      Color = attributePoint.Color;
      Symbol = attributePoint.Symbol;
      SymbolRotation = attributePoint.SymbolRotation;
      SymbolScale = attributePoint.SymbolScale;
      Decimals = attributePoint.Decimals;
      Separator = attributePoint.Separator;
      SymbolScaleWorld = attributePoint.SymbolScaleWorld;
      ShowName = attributePoint.ShowName;
      ShowDescription = attributePoint.ShowDescription;
      ShowElevation = attributePoint.ShowElevation;
      ShowSymbol = attributePoint.ShowSymbol;
    }
    #endregion CONSTRUTORS
    #region FUNCTIONS

    public override String ToString()
    {
      return base.ToString();
    }

    /// <summary>
    /// Sums the base hash with each compared value. Colour adds R&lt;&lt;24 + G&lt;&lt;16 +
    /// B&lt;&lt;8 + A; for example R=1, G=2, B=3, A=4 gives 16777216 + 131072 + 768 + 4 = 16909060.
    /// Symbol adds nothing when null, and SymbolScaleWorld is left out to match Equals.
    /// </summary>
    public override int GetHashCode()
    {
      int hashCode = base.GetHashCode()
        + SymbolRotation.GetHashCode() + SymbolScale.GetHashCode() + Decimals.GetHashCode()
        + Separator.GetHashCode() + ShowName.GetHashCode() + ShowDescription.GetHashCode()
        + ShowElevation.GetHashCode() + ShowSymbol.GetHashCode() ;
      hashCode += (Color.R << 24) + (Color.G << 16) + (Color.B << 8) + Color.A;
      if (Symbol != null)
        hashCode += Symbol.GetHashCode();

      return hashCode;
    }

    /// <summary>
    /// Casts without a type check, so it depends on base.Equals having rejected objects of another
    /// kind. Colour is compared by ARGB value, so a named colour and an unnamed colour with the
    /// same components count as equal, which Color's own == would not. Symbol uses string value
    /// equality, and two null symbols are equal.
    /// </summary>
    public override bool Equals(CPObject other)
    {
      if (base.Equals(other) == false)
        return (false);
      CPAttributePointStyle temp = (CPAttributePointStyle) other;
      if (SymbolRotation == temp.SymbolRotation
          && SymbolScale == temp.SymbolScale && Decimals == temp.Decimals
          && Separator == temp.Separator
          && Color.ToArgb() == temp.Color.ToArgb() && Symbol == temp.Symbol
          && ShowName == temp.ShowName && ShowDescription == temp.ShowDescription
          && ShowElevation == temp.ShowElevation && ShowSymbol == temp.ShowSymbol)
        return (true);

      return (false);
    }

    /// <summary>
    /// Each ...OK method reads one bit of AttributeActive through the indexer and changes nothing.
    /// </summary>
    public bool ColorOK()
    {
      return this[AttributePointStyleFlagType.Color];
    }

    public bool SymbolOK()
    {
      return this[AttributePointStyleFlagType.Symbol];
    }

    public bool SymbolRotationOK()
    {
      return this[AttributePointStyleFlagType.SymbolRotation];
    }

    public bool SymbolScaleOK()
    {
      return this[AttributePointStyleFlagType.SymbolScale];
    }

    public bool DecimalsOK()
    {
      return this[AttributePointStyleFlagType.Decimals];
    }

    public bool SeparatorOK()
    {
      return this[AttributePointStyleFlagType.Separator];
    }

    public bool ShowNameOK()
    {
      return this[AttributePointStyleFlagType.ShowName];
    }

    public bool ShowDescriptionOK()
    {
      return this[AttributePointStyleFlagType.ShowDescription];
    }

    public bool ShowElevationOK()
    {
      return this[AttributePointStyleFlagType.ShowElevation];
    }

    public bool ShowSymbolOK()
    {
      return this[AttributePointStyleFlagType.ShowSymbol];
    }

    /// <summary>
    /// Guid is assigned after construction so the copy keeps the same Guid as this style while
    /// taking the given drawing settings.
    /// </summary>
    internal override CPAttribute Copy(CPDrawingSettings drawingSettings)
    {
      CPAttributePointStyle copy = new CPAttributePointStyle(this, drawingSettings);
      copy.Guid = Guid;
      return copy;
    }

    #endregion

    #region SERIALIZE

    /// <summary>
    /// Reads values only when Version is 1 and in exactly the order SerializeOut writes them. For
    /// any other version the values keep what the constructor gave them.
    /// </summary>
    public override void SerializeIn(BinaryReader binStream)
    {
      base.SerializeIn(binStream);

      if (Version == 1)
      {
        Color = Color.FromArgb(binStream.ReadInt32());
        Symbol = binStream.ReadString();
        SymbolRotation = binStream.ReadDouble();
        SymbolScale = binStream.ReadDouble();
        Decimals = binStream.ReadByte();
        Separator = binStream.ReadBoolean();
        ShowName = binStream.ReadBoolean();
        ShowDescription = binStream.ReadBoolean();
        ShowElevation = binStream.ReadBoolean();
        ShowSymbol = binStream.ReadBoolean();
      }
    }

    /// <summary>
    /// Symbol must not be null here, because BinaryWriter.Write(string) throws on null.
    /// </summary>
    public override void SerializeOut(BinaryWriter binStream)
    {
      base.SerializeOut(binStream);
      // Colour is stored as a packed ARGB integer, so a known-colour name is not kept; SerializeIn
      // rebuilds it with Color.FromArgb.
      binStream.Write(Color.ToArgb());
      binStream.Write(Symbol);
      binStream.Write(SymbolRotation);
      binStream.Write(SymbolScale);
      binStream.Write(Decimals);
      binStream.Write(Separator);
      binStream.Write(ShowName);
      binStream.Write(ShowDescription);
      binStream.Write(ShowElevation);
      binStream.Write(ShowSymbol);
    }

    #endregion
  }

  /// <summary>
  /// Ramp drawing settings: ramp type, major and minor trace percentages, distance, and three
  /// on/off options.
  /// </summary>
  public class CPAttributeRamp : CPAttribute
  {
    #region ATTRIBUTES
    /// <summary>
    /// Maps an AttributeRampFlagType value to its bit in AttributeActive by integer value.
    /// </summary>
    public bool this[AttributeRampFlagType index]
    {
      get { return AttributeActive[(int) index]; }
      set { AttributeActive[(int) index] = value; }
    }

    public RampType RampType { get; set; }
    public Double MajorTracePercent { get; set; }
    public Double MinorTracePercent { get; set; }
    public Double Distance { get; set; }
    public Boolean FixCrossLines { get; set; }
    public Boolean FixBigSpaces { get; set; }
    public Boolean InvertFooter { get; set; }

    #endregion

    #region CONSTRUTORS
    public CPAttributeRamp(CPDrawingSettings drawingSettings)
      : base(drawingSettings)
    {
      AttributeType = AttributeType.Ramp;
    }

    /// <summary>
    /// Sizes the flag bits to the AttributeRampFlagType count. Defaults are major trace 100, minor
    /// trace 50, distance 5, both fix options on and footer not inverted.
    /// </summary>
    public CPAttributeRamp(RampType rampType, CPDrawingSettings drawingSettings)
      : base(AttributeType.Ramp, Enum.GetValues(typeof(AttributeRampFlagType)).Length, drawingSettings)
    {
      RampType = rampType;
      MajorTracePercent = 100;
      MinorTracePercent = 50;
      Distance = 5;
      FixCrossLines = true;
      FixBigSpaces = true;
      InvertFooter = false;
    }

    public CPAttributeRamp(CPAttributeRamp attribute, CPDrawingSettings drawingSettings = null)
      : base(attribute, drawingSettings)
    {
      RampType = attribute.RampType;
      MajorTracePercent = attribute.MajorTracePercent;
      MinorTracePercent = attribute.MinorTracePercent;
      Distance = attribute.Distance;
      FixCrossLines = attribute.FixCrossLines;
      FixBigSpaces = attribute.FixBigSpaces;
      InvertFooter = attribute.InvertFooter;
    }
    #endregion CONSTRUTORS
    #region FUNCTIONS

    public override String ToString()
    {
      return base.ToString();
    }

    /// <summary>
    /// Sums the base hash with every value that Equals compares, so equal ramps give equal hashes.
    /// </summary>
    public override int GetHashCode()
    {
      int hashCode = base.GetHashCode() + RampType.GetHashCode() + MajorTracePercent.GetHashCode()
        + MinorTracePercent.GetHashCode() + Distance.GetHashCode() + FixCrossLines.GetHashCode()
        + FixBigSpaces.GetHashCode() + InvertFooter.GetHashCode();
      return hashCode;
    }

    /// <summary>
    /// The unchecked cast relies on base.Equals having returned false for any other kind. The
    /// doubles are compared exactly, with no tolerance.
    /// </summary>
    public override bool Equals(CPObject other)
    {
      if (base.Equals(other) == false)
        return (false);
      CPAttributeRamp temp = (CPAttributeRamp) other;
      if (RampType == temp.RampType
          && MajorTracePercent == temp.MajorTracePercent && MinorTracePercent == temp.MinorTracePercent
          && Distance == temp.Distance && FixCrossLines == temp.FixCrossLines
          && FixBigSpaces == temp.FixBigSpaces && InvertFooter == temp.InvertFooter)
        return (true);

      return (false);
    }

    public bool RampTypeOK()
    {
      return this[AttributeRampFlagType.RampType];
    }

    public bool MajorTracePercentOK()
    {
      return this[AttributeRampFlagType.MajorTracePercent];
    }

    public bool MinorTracePercentOK()
    {
      return this[AttributeRampFlagType.MinorTracePercent];
    }

    public bool DistanceOK()
    {
      return this[AttributeRampFlagType.Distance];
    }

    public bool FixCrossLinesOK()
    {
      return this[AttributeRampFlagType.FixCrossLines];
    }

    public bool FixBigSpacesOK()
    {
      return this[AttributeRampFlagType.FixBigSpaces];
    }

    public bool InvertFooterOK()
    {
      return this[AttributeRampFlagType.InvertFooter];
    }

    /// <summary>
    /// Keeps this ramp's Guid on the copy while taking the given drawing settings.
    /// </summary>
    internal override CPAttribute Copy(CPDrawingSettings drawingSettings)
    {
      CPAttributeRamp copy = new CPAttributeRamp(this, drawingSettings);
      copy.Guid = Guid;
      return copy;
    }

    #endregion

    #region SERIALIZE

    /// <summary>
    /// Values are read only for Version 1 and in write order. RampType comes back from its Int32
    /// form, so any integer is accepted, even one with no named member.
    /// </summary>
    public override void SerializeIn(BinaryReader binStream)
    {
      base.SerializeIn(binStream);

      if (Version == 1)
      {
        RampType = (RampType) binStream.ReadInt32();
        MajorTracePercent = binStream.ReadDouble();
        MinorTracePercent = binStream.ReadDouble();
        Distance = binStream.ReadDouble();
        FixCrossLines = binStream.ReadBoolean();
        FixBigSpaces = binStream.ReadBoolean();
        InvertFooter = binStream.ReadBoolean();
      }
    }

    /// <summary>
    /// Writes the base header, then the values in the order SerializeIn expects, with RampType as
    /// an Int32.
    /// </summary>
    public override void SerializeOut(BinaryWriter binStream)
    {
      base.SerializeOut(binStream);

      binStream.Write((int) RampType);
      binStream.Write(MajorTracePercent);
      binStream.Write(MinorTracePercent);
      binStream.Write(Distance);
      binStream.Write(FixCrossLines);
      binStream.Write(FixBigSpaces);
      binStream.Write(InvertFooter);
    }

    #endregion
  }

  /// <summary>
  /// Sheet layout: height, width, rotation, mesh style and size, which edge labels show, the label
  /// prefixes, and whether the mesh is drawn.
  /// </summary>
  public class CPAttributeSheet : CPAttribute
  {
    #region ATTRIBUTES
    /// <summary>
    /// Maps an AttributeSheetFlagType value to its bit in AttributeActive by integer value.
    /// </summary>
    public bool this[AttributeSheetFlagType index]
    {
      get { return AttributeActive[(int) index]; }
      set { AttributeActive[(int) index] = value; }
    }

    public Double Height { get; set; }
    public Double Width { get; set; }
    public Double Rotation { get; set; }
    public SheetMeshType MeshType { get; set; }
    public Double MeshCrossSize { get; set; }
    public Boolean ShowTopLabel { get; set; }
    public Boolean ShowBottomLabel { get; set; }
    public Boolean ShowLeftLabel { get; set; }
    public Boolean ShowRightLabel { get; set; }
    public String HorizontalLabel { get; set; }
    public String VerticalLabel { get; set; }
    public Boolean ShowMesh { get; set; }
    #endregion

    #region CONSTRUCTORS
    /// <summary>
    /// Also the constructor that CPAttributeHashtable.SerializeIn reaches through Activator, so
    /// these defaults stay in place for anything the stream does not carry. The flag array is
    /// replaced with a new BitArray of the enum's length, so every bit starts false. Rotation
    /// starts at Math.PI / 2, a quarter turn.
    /// </summary>
    public CPAttributeSheet(CPDrawingSettings drawingSettings)
      : base(AttributeType.Sheet, Enum.GetValues(typeof(AttributeSheetFlagType)).Length, drawingSettings)
    {
      AttributeActive = new BitArray(Enum.GetValues(typeof(AttributeSheetFlagType)).Length);

      Height = 1.10;
      Width = 0.70;
      Rotation = Math.PI / 2;
      MeshType = SheetMeshType.Cross;
      MeshCrossSize = 20;
      ShowTopLabel = false;
      ShowBottomLabel = true;
      ShowLeftLabel = false;
      ShowRightLabel = true;
      HorizontalLabel = "N=";
      VerticalLabel = "E=";
      ShowMesh = true;
    }

    /// <summary>
    /// Same defaults as the constructor above, except for the given height and width.
    /// </summary>
    public CPAttributeSheet(CPDrawingSettings drawingSettings, Double height, Double width)
      : base(AttributeType.Sheet, Enum.GetValues(typeof(AttributeSheetFlagType)).Length, drawingSettings)
    {
      AttributeActive = new BitArray(Enum.GetValues(typeof(AttributeSheetFlagType)).Length);

      Height = height;
      Width = width;
      Rotation = Math.PI / 2;
      MeshType = SheetMeshType.Cross;
      MeshCrossSize = 20;
      ShowTopLabel = false;
      ShowBottomLabel = true;
      ShowLeftLabel = false;
      ShowRightLabel = true;
      HorizontalLabel = "N=";
      VerticalLabel = "E=";
      ShowMesh = true;
    }

    /// <summary>
    /// A null label on the source falls back to "N=" or "E=", so both labels stay non-null.
    /// GetHashCode and SerializeOut need that, since both call into the label strings.
    /// </summary>
    public CPAttributeSheet(CPAttributeSheet attribute, CPDrawingSettings drawingSettings = null)
      : base(attribute, drawingSettings)
    {
      Height = attribute.Height;
      Width = attribute.Width;
      Rotation = attribute.Rotation;
      MeshType = attribute.MeshType;
      MeshCrossSize = attribute.MeshCrossSize;
      ShowTopLabel = attribute.ShowTopLabel;
      ShowBottomLabel = attribute.ShowBottomLabel;
      ShowLeftLabel = attribute.ShowLeftLabel;
      ShowRightLabel = attribute.ShowRightLabel;
      ShowMesh = attribute.ShowMesh;

      if (attribute.HorizontalLabel != null)
        HorizontalLabel = attribute.HorizontalLabel;
      else
        HorizontalLabel = "N=";

      if (attribute.VerticalLabel != null)
        VerticalLabel = attribute.VerticalLabel;
      else
        VerticalLabel = "E=";
    }
    #endregion CONSTRUCTORS

   #region FUNCTIONS
    public override String ToString()
    {
      return base.ToString();
    }

    /// <summary>
    /// Calls GetHashCode on both label strings, so a null label throws NullReferenceException here.
    /// ShowMesh is included to match Equals.
    /// </summary>
    public override int GetHashCode()
    {
      return base.GetHashCode()
      + Height.GetHashCode() + Width.GetHashCode() + Rotation.GetHashCode()
      + MeshType.GetHashCode() + MeshCrossSize.GetHashCode() + ShowTopLabel.GetHashCode()
      + ShowBottomLabel.GetHashCode() + ShowLeftLabel.GetHashCode()
      + ShowRightLabel.GetHashCode()+ HorizontalLabel.GetHashCode()
      + VerticalLabel.GetHashCode() + ShowMesh.GetHashCode() ;
    }

    /// <summary>
    /// Compares every sheet value, including both labels by string value and ShowMesh. The cast
    /// assumes base.Equals has already ruled out other kinds.
    /// </summary>
    public override bool Equals(CPObject other)
    {
      if (base.Equals(other) == false)
        return (false);
      CPAttributeSheet temp = (CPAttributeSheet)other;

      if (Height == temp.Height && Width == temp.Width && Rotation == temp.Rotation && MeshType == temp.MeshType &&
          MeshCrossSize == temp.MeshCrossSize && ShowTopLabel == temp.ShowTopLabel && ShowBottomLabel == temp.ShowBottomLabel &&
          ShowLeftLabel == temp.ShowLeftLabel && ShowRightLabel == temp.ShowRightLabel && HorizontalLabel == temp.HorizontalLabel &&
          VerticalLabel == temp.VerticalLabel && ShowMesh == temp.ShowMesh)
        return (true);

      return (false);
    }

    public bool HeightOK()
    {
      return this[AttributeSheetFlagType.Height];
    }

    public bool WidthOK()
    {
      return this[AttributeSheetFlagType.Width];
    }

    public bool RotationOK()
    {
      return this[AttributeSheetFlagType.Rotation];
    }

    public bool MeshTypeOK()
    {
      return this[AttributeSheetFlagType.MeshType];
    }

    public bool MeshCrossSizeOK()
    {
      return this[AttributeSheetFlagType.MeshCrossSize];
    }

    public bool ShowTopLabelOK()
    {
      return this[AttributeSheetFlagType.ShowTopLabel];
    }

    public bool ShowButtonLabelOK()
    {
      return this[AttributeSheetFlagType.ShowBottomLabel];
    }

    public bool ShowLeftLabelOK()
    {
      return this[AttributeSheetFlagType.ShowLeftLabel];
    }

    public bool ShowRightLabelOK()
    {
      return this[AttributeSheetFlagType.ShowRightLabel];
    }

    public bool HorizontalLabelOK()
    {
      return this[AttributeSheetFlagType.HorizontalLabel];
    }

    public bool VerticalLabelOK()
    {
      return this[AttributeSheetFlagType.VerticalLabel];
    }

    public bool ShowMeshOK()
    {
      return this[AttributeSheetFlagType.ShowMesh];
    }

    /// <summary>
    /// Keeps this sheet's Guid on the copy while taking the given drawing settings.
    /// </summary>
    internal override CPAttribute Copy(CPDrawingSettings drawingSettings)
    {
      CPAttributeSheet copy = new CPAttributeSheet(this, drawingSettings);
      copy.Guid = Guid;
      return copy;
    }

    #endregion

    #region SERIALIZE

    /// <summary>
    /// Unlike the other kinds, this reads the version 1 fields for any Version of 1 or more, so
    /// later versions only append to the layout.
    /// </summary>
    public override void SerializeIn(BinaryReader binStream)
    {
      base.SerializeIn(binStream);

      if (Version >= 1)
      {
        Height = binStream.ReadDouble();
        Width = binStream.ReadDouble();
        Rotation = binStream.ReadDouble();
        MeshType = (SheetMeshType) binStream.ReadInt32();
        MeshCrossSize = binStream.ReadDouble();
        ShowTopLabel = binStream.ReadBoolean();
        ShowBottomLabel = binStream.ReadBoolean();
        ShowLeftLabel = binStream.ReadBoolean();
        ShowRightLabel = binStream.ReadBoolean();
        HorizontalLabel = binStream.ReadString();
        VerticalLabel = binStream.ReadString();
        // Version 1 streams end before ShowMesh, so it keeps its constructor value there.
        if (Version >= 2)
          ShowMesh = binStream.ReadBoolean();
      }
    }

    public override void SerializeOut(BinaryWriter binStream)
    {
      // Version 2 adds ShowMesh at the end; stamping it before the header is written tells
      // SerializeIn to read it.
      Version = 2;
      base.SerializeOut(binStream);

      // The write order must mirror SerializeIn exactly, with ShowMesh last because only version 2
      // readers look for it.
      binStream.Write(Height);
      binStream.Write(Width);
      binStream.Write(Rotation);
      binStream.Write((int) MeshType);
      binStream.Write(MeshCrossSize);
      binStream.Write(ShowTopLabel);
      binStream.Write(ShowBottomLabel);
      binStream.Write(ShowLeftLabel);
      binStream.Write(ShowRightLabel);
      binStream.Write(HorizontalLabel);
      binStream.Write(VerticalLabel);
      binStream.Write(ShowMesh);
    }

    #endregion
  }

  /// <summary>
  /// Holds the attributes of one CPDrawingSettings in a CPHashTable. Each key maps to a list of
  /// CPObjectHash, and that list is what gets walked and serialized.
  /// </summary>
  public class CPAttributeHashtable : CPObject
  {
    #region CONSTRUTORS

    /// <summary>
    /// The settings are kept in the inherited Parent field. Only the constructor sets them, and the
    /// getter casts Parent back on every call.
    /// </summary>
    public CPDrawingSettings DrawingSettings
    {
      get
      {
        return ((CPDrawingSettings) Parent);
      }

      private set
      {
        Parent = value;
      }
    }

    CPHashTable attributes = new CPHashTable(1);

    /// <summary>
    /// Rejects null because SerializeIn later passes DrawingSettings to every attribute constructor
    /// it creates.
    /// </summary>
    public CPAttributeHashtable(CPDrawingSettings drawingsSettings)
      : base(ObjectType.Undefined, 1)
    {
      if (drawingsSettings == null)
        throw (new ArgumentNullException("drawingsSettings cannot be null"));

      DrawingSettings = drawingsSettings;
    }

    /// <summary>
    /// Returns the table's Add result cast to CPAttribute, so a non-attribute result would throw
    /// InvalidCastException.
    /// </summary>
    public CPAttribute Add(CPAttribute att)
    {
      return ((CPAttribute) attributes.Add(att));
    }

    public void Remove(CPAttribute att)
    {
      attributes.Remove(att);
    }

    public void Clear()
    {
      attributes.Clear();
    }

    /// <summary>
    /// Flattens every bucket list into one new list in the table's key enumeration order. The
    /// CPAttribute loop variable casts each entry, so a non-attribute entry throws
    /// InvalidCastException. An empty table yields an empty list.
    /// </summary>
    public List<CPAttribute> GetAttributeCollection()
    {
      List<CPAttribute> attributeCollection = new List<CPAttribute>();
      foreach (int key in attributes.Keys)
      {
        List<CPObjectHash> objects = (List<CPObjectHash>) attributes[key];
        foreach (CPAttribute obj in objects)
          attributeCollection.Add(obj);
      }
      return attributeCollection;
    }

    #endregion

    #region SERIALIZE

    /// <summary>
    /// Reads the layout SerializeOut writes: an Int32 bucket count, then for each bucket an Int32
    /// entry count, and for each entry a type name followed by that attribute's own data. For
    /// example, two buckets of one and three attributes read as 2, 1, name, data, 3, then three
    /// name-and-data pairs.
    /// </summary>
    public override void SerializeIn(BinaryReader binStream)
    {
      base.SerializeIn(binStream);
      if (Version == 1)
      {
        // Clears first so a read replaces the current contents instead of merging with them.
        attributes.Clear();

        // One argument array holding the owning settings is shared by every Activator call, so
        // each attribute is built through its single CPDrawingSettings constructor.
        Object[] param = new Object[] { DrawingSettings };

        Int32 lenTypes = binStream.ReadInt32();

        for (int i = 0; i < lenTypes; i++)
        {
          Int32 lenAttributes = binStream.ReadInt32();
          for (int j = 0; j < lenAttributes; j++)
          {
            String type = binStream.ReadString();
            // The stored name comes from Type.ToString() and is not assembly-qualified.
            // Type.GetType only resolves such a name from the calling assembly or the core
            // library.
            System.Type attributeType = System.Type.GetType(type);
            // Stops before instantiation when the name does not resolve, names an abstract type,
            // or names a type that is not a CPAttribute, so no unrelated type is created.
            if (attributeType == null || attributeType.IsAbstract || !typeof(CPAttribute).IsAssignableFrom(attributeType))
              throw new InvalidDataException("Unknown attribute type: " + type);
            CPAttribute attribute = (CPAttribute) Activator.CreateInstance(attributeType, param);
            attribute.SerializeIn(binStream);
            // Added only after its own SerializeIn, so the table receives the loaded values rather
            // than the constructor defaults.
            attributes.Add(attribute);
          }
        }
      }
    }

    /// <summary>
    /// Writes the base header, then the bucket count from attributes.Count and each bucket's list,
    /// so the nesting read back by SerializeIn matches the table's current grouping.
    /// </summary>
    public override void SerializeOut(BinaryWriter binStream)
    {
      base.SerializeOut(binStream);

      binStream.Write(attributes.Count);

      foreach (DictionaryEntry entry in attributes)
      {
        List<CPObjectHash> objects = (List<CPObjectHash>) entry.Value;
        binStream.Write(objects.Count);
        foreach (CPObjectHash obj in objects)
        {
          CPAttribute attribute = (CPAttribute) obj;
          // The full type name is written first so SerializeIn can pick the right class before
          // reading that attribute's fields.
          binStream.Write(attribute.GetType().ToString());
          attribute.SerializeOut(binStream);
        }
      }
    }

    #endregion
  }

  /// <summary>
  /// Spline settings: the spline type and integer tension and smoothing values.
  /// </summary>
  public class CPAttributeSpline : CPAttribute
  {
    #region ATTRIBUTES
    /// <summary>
    /// Maps an AttributeSplineFlagType value to its bit in AttributeActive by integer value.
    /// </summary>
    public bool this[AttributeSplineFlagType index]
    {
      get { return AttributeActive[(int) index]; }
      set { AttributeActive[(int) index] = value; }
    }

    public SplineType SplineType { get; set; }
    public Int32 Tension { get; set; }
    public Int32 Smoothing { get; set; }

    #endregion

    #region CONSTRUCTORS
    /// <summary>
    /// Also serves Activator-based loading. It sizes the flag bits to the AttributeSplineFlagType
    /// count and starts with no spline, tension 85 and smoothing 5.
    /// </summary>
    public CPAttributeSpline(CPDrawingSettings drawingSettings)
      : base(AttributeType.Spline, Enum.GetValues(typeof(AttributeSplineFlagType)).Length, drawingSettings)
    {
      SplineType = SplineType.None;
      Tension = 85;
      Smoothing = 5;
    }

    public CPAttributeSpline(CPAttributeSpline attribute, CPDrawingSettings drawingSettings = null)
      : base(attribute, drawingSettings)
    {
      SplineType = attribute.SplineType;
      Tension = attribute.Tension;
      Smoothing = attribute.Smoothing;
    }
    #endregion CONSTRUCTORS

    #region FUNCTIONS
    public override String ToString()
    {
      return base.ToString();
    }

    /// <summary>
    /// Sums the base hash with the three values that Equals compares.
    /// </summary>
    public override int GetHashCode()
    {
      return base.GetHashCode()
        + SplineType.GetHashCode()
        + Tension.GetHashCode()
        + Smoothing.GetHashCode();
    }

    /// <summary>
    /// Equal only when the base matches and all three spline values match; the cast assumes the
    /// base already checked the kind.
    /// </summary>
    public override bool Equals(CPObject other)
    {
      if (base.Equals(other) == false)
        return (false);
      CPAttributeSpline temp = (CPAttributeSpline) other;
      if (SplineType == temp.SplineType
        && Tension == temp.Tension
        && Smoothing == temp.Smoothing)
        return (true);

      return (false);
    }

    /// <summary>
    /// Reads the bit named Type in AttributeSplineFlagType, which covers SplineType.
    /// </summary>
    public bool RSplineTypeOK()
    {
      return this[AttributeSplineFlagType.Type];
    }

    public bool TensionOK()
    {
      return this[AttributeSplineFlagType.Tension];
    }

    public bool SmoothingOK()
    {
      return this[AttributeSplineFlagType.Smoothing];
    }

    /// <summary>
    /// Keeps this spline's Guid on the copy while taking the given drawing settings.
    /// </summary>
    internal override CPAttribute Copy(CPDrawingSettings drawingSettings)
    {
      CPAttributeSpline copy = new CPAttributeSpline(this, drawingSettings);
      copy.Guid = Guid;
      return copy;
    }

    #endregion

    #region SERIALIZE

    /// <summary>
    /// Values are read only for Version 1, in the order SerializeOut writes them, with SplineType
    /// restored from its Int32 form.
    /// </summary>
    public override void SerializeIn(BinaryReader binStream)
    {
      base.SerializeIn(binStream);

      if (Version == 1)
      {
        SplineType = (SplineType) binStream.ReadInt32();
        Tension = binStream.ReadInt32();
        Smoothing = binStream.ReadInt32();
      }
    }

    public override void SerializeOut(BinaryWriter binStream)
    {
      base.SerializeOut(binStream);

      binStream.Write((int) SplineType);
      binStream.Write(Tension);
      binStream.Write(Smoothing);
    }

    #endregion
  }

  /// <summary>
  /// Table layout: four margins, rotation, grid and column-title options, and a coordinate-table
  /// flag. World-unit margins are derived from the margins by SizeWorld.
  /// </summary>
  public class CPAttributeTable : CPAttribute
  {
    #region ATTRIBUTES
    /// <summary>
    /// Maps an AttributeTableFlagType value to its bit in AttributeActive by integer value.
    /// </summary>
    public bool this[AttributeTableFlagType index]
    {
      get { return AttributeActive[(int) index]; }
      set { AttributeActive[(int) index] = value; }
    }

    public Double TopMargin { get; set; }
    public Double BottomMargin { get; set; }
    public Double LeftMargin { get; set; }
    public Double RightMargin { get; set; }
    public Double Rotation { get; set; }
    public Boolean ShowGrid { get; set; }
    public Boolean ShowColumnTitle { get; set; }
    public Boolean IsCoordTable { get; set; }
    /// <summary>
    /// The four world margins are set only by SizeWorld or the copy constructor and are not
    /// serialized, hashed or compared.
    /// </summary>
    public Double TopMarginWorld { get; set; }
    public Double ButtonMarginWorld { get; set; }
    public Double LeftMarginWorld { get; set; }
    public Double RightMarginWorld { get; set; }

    #endregion

    #region CONSTRUCTORS
    /// <summary>
    /// Also serves Activator-based loading. Every margin starts at 0.001, with no rotation, grid
    /// and column titles shown, and not a coordinate table.
    /// </summary>
    public CPAttributeTable(CPDrawingSettings drawingSettings)
      : base(AttributeType.Table, Enum.GetValues(typeof(AttributeTableFlagType)).Length, drawingSettings)
    {
      TopMargin = 0.001;
      BottomMargin = 0.001;
      LeftMargin = 0.001;
      RightMargin = 0.001;
      Rotation = 0.0;
      ShowGrid = true;
      ShowColumnTitle = true;
      IsCoordTable = false;
    }

    /// <summary>
    /// Copies the world margins too, so the copy needs no new SizeWorld call until a margin or the
    /// scale changes.
    /// </summary>
    public CPAttributeTable(CPAttributeTable attributeTable, CPDrawingSettings drawingSettings = null)
      : base(attributeTable, drawingSettings)
    {
      TopMargin = attributeTable.TopMargin;
      BottomMargin = attributeTable.BottomMargin;
      LeftMargin = attributeTable.LeftMargin;
      RightMargin = attributeTable.RightMargin;
      Rotation = attributeTable.Rotation;
      ShowGrid = attributeTable.ShowGrid;
      ShowColumnTitle = attributeTable.ShowColumnTitle;
      IsCoordTable = attributeTable.IsCoordTable;
      TopMarginWorld = attributeTable.TopMarginWorld;
      ButtonMarginWorld = attributeTable.ButtonMarginWorld;
      LeftMarginWorld = attributeTable.LeftMarginWorld;
      RightMarginWorld = attributeTable.RightMarginWorld;
    }

    #endregion CONSTRUCTORS

    #region FUNCTIONS
    public override string ToString()
    {
      return base.ToString();
    }

    /// <summary>
    /// Sums the base hash with the eight values that Equals compares and leaves the world margins
    /// out.
    /// </summary>
    public override int GetHashCode()
    {
      return base.GetHashCode()
      + TopMargin.GetHashCode() + BottomMargin.GetHashCode() + LeftMargin.GetHashCode() + RightMargin.GetHashCode()
      + Rotation.GetHashCode() + ShowGrid.GetHashCode() + ShowColumnTitle.GetHashCode() + IsCoordTable.GetHashCode();
    }

    /// <summary>
    /// The cast assumes base.Equals has already rejected other kinds. The world margins are left
    /// out, so two tables with different scales can still be equal.
    /// </summary>
    public override bool Equals(CPObject other)
    {
      if (base.Equals(other) == false)
        return false;

      CPAttributeTable temp = (CPAttributeTable) other;

      return TopMargin == temp.TopMargin && BottomMargin == temp.BottomMargin && LeftMargin == temp.LeftMargin
        && RightMargin == temp.RightMargin && Rotation == temp.Rotation && ShowGrid == temp.ShowGrid
        && ShowColumnTitle == temp.ShowColumnTitle && IsCoordTable == temp.IsCoordTable;
    }

    /// <summary>
    /// Keeps this table's Guid on the copy while taking the given drawing settings.
    /// </summary>
    internal override CPAttribute Copy(CPDrawingSettings drawingSettings)
    {
      CPAttributeTable copy = new CPAttributeTable(this, drawingSettings);
      copy.Guid = Guid;
      return copy;
    }

    /// <summary>
    /// Divides each margin by 1000 and multiplies it by the scale. For example, a margin of 0.001
    /// at scale 500 becomes 0.001 / 1000 * 500 = 0.0005. This must be called again after any margin
    /// or scale change, because nothing else refreshes the world values.
    /// </summary>
    public void SizeWorld(Double scale)
    {
      TopMarginWorld = (TopMargin / 1000) * scale;
      ButtonMarginWorld = (BottomMargin / 1000) * scale;
      LeftMarginWorld = (LeftMargin / 1000) * scale;
      RightMarginWorld = (RightMargin / 1000) * scale;
    }

    public bool TopMarginOK()
    {
      return this[AttributeTableFlagType.TopMargin];
    }

    /// <summary>
    /// Reads the BottomMargin bit of the flag array.
    /// </summary>
    public bool ButtonMarginOK()
    {
      return this[AttributeTableFlagType.BottomMargin];
    }

    public bool LeftMarginOK()
    {
      return this[AttributeTableFlagType.LeftMargin];
    }

    public bool RightMarginOK()
    {
      return this[AttributeTableFlagType.RightMargin];
    }

    public bool RotationOK()
    {
      return this[AttributeTableFlagType.Rotation];
    }

    public bool ShowGridOK()
    {
      return this[AttributeTableFlagType.ShowGrid];
    }

    public bool ShowColumnTitleOK()
    {
      return this[AttributeTableFlagType.ShowColumnTitle];
    }

    public bool IsCoordTableOK()
    {
      return this[AttributeTableFlagType.IsCoordTable];
    }

    #endregion

    #region SERIALIZE
    /// <summary>
    /// Values are read only for Version 1 and in write order. The world margins are not in the
    /// stream, so they stay zero until SizeWorld runs.
    /// </summary>
    public override void SerializeIn(BinaryReader binStream)
    {
      base.SerializeIn(binStream);

      if (Version == 1)
      {
        TopMargin = binStream.ReadDouble();
        BottomMargin = binStream.ReadDouble();
        LeftMargin = binStream.ReadDouble();
        RightMargin = binStream.ReadDouble();
        Rotation = binStream.ReadDouble();
        ShowGrid = binStream.ReadBoolean();
        ShowColumnTitle = binStream.ReadBoolean();
        IsCoordTable = binStream.ReadBoolean();
      }
    }

    /// <summary>
    /// Writes the base header, then the margins, rotation and three flags in the order SerializeIn
    /// reads them; the world margins are not written.
    /// </summary>
    public override void SerializeOut(BinaryWriter binStream)
    {
      base.SerializeOut(binStream);

      binStream.Write(TopMargin);
      binStream.Write(BottomMargin);
      binStream.Write(LeftMargin);
      binStream.Write(RightMargin);
      binStream.Write(Rotation);
      binStream.Write(ShowGrid);
      binStream.Write(ShowColumnTitle);
      binStream.Write(IsCoordTable);
    }
    #endregion
  }
}
