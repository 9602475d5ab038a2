using System;
using CPGraphic.Document.Settings;
using CPGraphic.Pattern;
using TortaTix.General;
using CPGraphic.Attribute;
using CPGraphic.Font;
using TortaTix.BasicObjects;

namespace CPGraphic.Style
{
  /// <summary>
  /// Represents the style of a CPGraphicSheet 
  /// </summary>
  public class CPStyleSheet : CPStyle
  {
    /// <summary>
    /// Gets or sets the height of the sheet
    /// </summary>
    public double Height
    {
      // Sheet settings always live in slot 0. This literal index must match the
      // StyleSheetOrder.Sheet slot the constructor fills, or every sheet getter reads the wrong
      // attribute.
      get { return GetSheetAttribute(0).Height; }
      set
      {
        CPAttributeSheet tmp = this.GetSheetAttribute(0);
        // Works on a copy so the attribute instance now held in slot 0, which other styles may
        // share, is not changed in place.
        tmp = new CPAttributeSheet(tmp);
        tmp.Height = value;
        this.SetAttribute(tmp, 0);
      }
    }

    /// <summary>
    /// Gets or sets the width of the sheet
    /// </summary>
    public double Width
    {
      get { return GetSheetAttribute(0).Width; }
      set
      {
        CPAttributeSheet tmp = this.GetSheetAttribute(0);
        tmp = new CPAttributeSheet(tmp);
        tmp.Width = value;
        this.SetAttribute(tmp, 0);
      }
    }

    /// <summary>
    /// Gets or sets the rotation of the sheet
    /// </summary>
    public CPAngle Rotation
    {
      // The attribute stores rotation as a plain radian value, so each read wraps it in a new
      // CPAngle. Changing the returned angle does not write back; assign Rotation instead.
      get { return new CPAngle(GetSheetAttribute(0).Rotation); }
      set
      {
        CPAttributeSheet tmp = this.GetSheetAttribute(0);
        // Only the radian value is stored. A CPAngle built in other units is kept as its radian
        // equivalent.
        tmp.Rotation = value.Radian;
        this.SetAttribute(tmp, 0);
      }
    }

    /// <summary>
    /// Gets or sets the border color of the sheet
    /// </summary>
    public System.Drawing.Color BorderColor
    {
      // Slot 1 holds the border line. The constructor puts one shared line instance into both slot
      // 1 and slot 2, so border and mesh start with the same look.
      get { return GetLineAttribute(1).Color; }
      set
      {
        CPAttributeLine tmp = this.GetLineAttribute(1);
        tmp.Color = value;
        this.SetAttribute(tmp, 1);
      }
    }

    /// <summary>
    /// Gets or sets the border pattern of the sheet
    /// </summary>
    public CPPatternLine BorderPattern
    {
      get { return GetLineAttribute(1).PatternLine; }
      set
      {
        CPAttributeLine tmp = this.GetLineAttribute(1);
        tmp.PatternLine = value;
        this.SetAttribute(tmp, 1);
      }
    }

    /// <summary>
    /// Gets or sets the border thickness
    /// </summary>
    public double BorderThickness
    {
      get { return GetLineAttribute(1).Thickness; }
      set
      {
        CPAttributeLine tmp = this.GetLineAttribute(1);
        // Copying here matters because slots 1 and 2 start as the same instance. The copy lets the
        // border thickness change without also changing the mesh thickness.
        tmp = new CPAttributeLine(tmp);
        tmp.Thickness = value;
        this.SetAttribute(tmp, 1);
      }
    }

    /// <summary>
    /// Gets or sets the mesh type of the sheet
    /// </summary>
    [System.ComponentModel.BrowsableAttribute(true)]
    [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
    public SheetMeshType MeshType
    {
      get { return GetSheetAttribute(0).MeshType; }
      set
      {
        CPAttributeSheet tmp = this.GetSheetAttribute(0);
        tmp.MeshType = value;
        this.SetAttribute(tmp, 0);
      }
    }

    /// <summary>
    /// Gets or sets the mesh color of the sheet
    /// </summary>
    public System.Drawing.Color MeshColor
    {
      // Slot 2 holds the mesh line, which starts as the same instance as the border line in slot
      // 1.
      get { return GetLineAttribute(2).Color; }
      set
      {
        CPAttributeLine tmp = this.GetLineAttribute(2);
        tmp.Color = value;
        this.SetAttribute(tmp, 2);
      }
    }

    /// <summary>
    /// Gets or sets the mesh pattern of the sheet
    /// </summary>
    public CPPatternLine MeshPattern
    {
      get { return GetLineAttribute(2).PatternLine; }
      set
      {
        CPAttributeLine tmp = this.GetLineAttribute(2);
        tmp.PatternLine = value;
        this.SetAttribute(tmp, 2);
      }
    }

    /// <summary>
    /// Gets or sets the mesh thickness
    /// </summary>
    public double MeshThickness
    {
      get { return GetLineAttribute(2).Thickness; }
      set
      {
        CPAttributeLine tmp = this.GetLineAttribute(2);
        // The copy keeps a mesh thickness change from reaching the border line, which shares the
        // instance until one of the two is replaced.
        tmp = new CPAttributeLine(tmp);
        tmp.Thickness = value;
        this.SetAttribute(tmp, 2);
      }
    }

    /// <summary>
    /// Gets or sets mesh cross size
    /// </summary>
    public double MeshCrossSize
    {
      get { return GetSheetAttribute(0).MeshCrossSize; }
      set
      {
        CPAttributeSheet tmp = this.GetSheetAttribute(0);
        tmp.MeshCrossSize = value;
        this.SetAttribute(tmp, 0);
      }
    }

    /// <summary>
    /// Gets or sets whether the labels at the top are shown
    /// </summary>
    public bool ShowTop
    {
      get { return GetSheetAttribute(0).ShowTopLabel; }
      set
      {
        CPAttributeSheet tmp = this.GetSheetAttribute(0);
        tmp.ShowTopLabel = value;
        this.SetAttribute(tmp, 0);
      }
    }

    /// <summary>
    /// Gets or sets whether the labels at the bottoms are shown
    /// </summary>
    public bool ShowBottom
    {
      get { return GetSheetAttribute(0).ShowBottomLabel; }
      set
      {
        CPAttributeSheet tmp = this.GetSheetAttribute(0);
        tmp.ShowBottomLabel = value;
        this.SetAttribute(tmp, 0);
      }
    }

    /// <summary>
    /// Gets or sets whether the labels at the left are shown
    /// </summary>
    public bool ShowLeft
    {
      get { return GetSheetAttribute(0).ShowLeftLabel; }
      set
      {
        CPAttributeSheet tmp = this.GetSheetAttribute(0);
        tmp.ShowLeftLabel = value;
        this.SetAttribute(tmp, 0);
      }
    }

    /// <summary>
    /// Gets or sets whether the labels at the right are shown
    /// </summary>
    public bool ShowRight
    {
      get { return GetSheetAttribute(0).ShowRightLabel; }
      set
      {
        CPAttributeSheet tmp = this.GetSheetAttribute(0);
        tmp.ShowRightLabel = value;
        this.SetAttribute(tmp, 0);
      }
    }

    /// <summary>
    /// Gets or sets whether to show the mesh
    /// </summary>
    public bool ShowMesh
    {
      get { return GetSheetAttribute(0).ShowMesh; }
      set
      {
        CPAttributeSheet tmp = this.GetSheetAttribute(0);
        tmp.ShowMesh = value;
        this.SetAttribute(tmp, 0);
      }
    }

    /// <summary>
    /// Gets or sets horizontal x label
    /// </summary>
    public string HorizontalLabel
    {
      get { return GetSheetAttribute(0).HorizontalLabel; }
      set
      {
        CPAttributeSheet tmp = this.GetSheetAttribute(0);
        tmp.HorizontalLabel = value;
        this.SetAttribute(tmp, 0);
      }
    }

    /// <summary>
    /// Gets or sets vertical y label
    /// </summary>
    public string VerticalLabel
    {
      get { return GetSheetAttribute(0).VerticalLabel; }
      set
      {
        CPAttributeSheet tmp = this.GetSheetAttribute(0);
        tmp.VerticalLabel = value;
        this.SetAttribute(tmp, 0);
      }
    }

    // Labels

    /// <summary>
    /// Get/Set the Label attribute 
    /// </summary>
    protected CPAttributeLabel AttrLabel
    {
      // Slot 3 holds the label attribute for axis labels. The index must match
      // StyleSheetOrder.Label as used in the constructor.
      get { return this.GetLabelAttribute(3); }
    }

    /// <summary>
    /// Gets or sets the color of the labels
    /// </summary>
    public System.Drawing.Color LabelColor
    {
      get { return this.AttrLabel.Color; }
      set
      {
        // Every label setter builds a new attribute from the current one and stores it in slot 3,
        // so the attribute previously held there is left unchanged.
        CPAttributeLabel tmp = new CPAttributeLabel(AttrLabel);
        tmp.Color = value;
        this.SetAttribute(tmp, 3);
      }
    }

    /// <summary>
    /// Gets or sets the rotation of the labels
    /// </summary>
    public CPAngle LabelRotation
    {
      get { return new CPAngle(this.AttrLabel.Rotation); }
      set
      {
        CPAttributeLabel tmp = new CPAttributeLabel(AttrLabel);
        // Stored in radians, read back through a new CPAngle.
        tmp.Rotation = value.Radian;
        this.SetAttribute(tmp, 3);
      }
    }

    /// <summary>
    /// Gets or sets the font name to use
    /// </summary>
    public string FontName
    {
      get { return this.AttrLabel.FontName; }
      set
      {
        CPAttributeLabel tmp = new CPAttributeLabel(AttrLabel);
        tmp.FontName = value;
        this.SetAttribute(tmp, 3);
      }
    }

    /// <summary>
    /// Gets or sets whether to use bold as font style
    /// </summary>
    public bool FontBold
    {
      get { return this.AttrLabel.Bold; }
      set
      {
        CPAttributeLabel tmp = new CPAttributeLabel(AttrLabel);
        tmp.Bold = value;
        this.SetAttribute(tmp, 3);
      }
    }

    /// <summary>
    /// Gets or sets whether to use italic as font style
    /// </summary>
    public bool FontItalic
    {
      get { return this.AttrLabel.Italic; }
      set
      {
        CPAttributeLabel tmp = new CPAttributeLabel(AttrLabel);
        tmp.Italic = value;
        this.SetAttribute(tmp, 3);
      }
    }

    /// <summary>
    /// Gets or sets whether to use underline as font style
    /// </summary>
    public bool FontUnderline
    {
      get { return this.AttrLabel.Underline; }
      set
      {
        CPAttributeLabel tmp = new CPAttributeLabel(AttrLabel);
        tmp.Underline = value;
        this.SetAttribute(tmp, 3);
      }
    }

    /// <summary>
    /// Gets or sets whether to use strikeout as font style
    /// </summary>
    public bool FontStriked
    {
      get { return this.AttrLabel.Striked; }
      set
      {
        CPAttributeLabel tmp = new CPAttributeLabel(AttrLabel);
        tmp.Striked = value;
        this.SetAttribute(tmp, 3);
      }
    }

    /// <summary>
    /// Gets or sets the label height
    /// </summary>
    public double LabelHeight
    {
      get { return this.AttrLabel.Height; }
      set
      {
        CPAttributeLabel tmp = new CPAttributeLabel(AttrLabel);
        tmp.Height = value;
        this.SetAttribute(tmp, 3);
      }
    }

    /// <summary>
    /// Gets or sets the label width
    /// </summary>
    public double LabelWidth
    {
      get { return this.AttrLabel.Width; }
      set
      {
        CPAttributeLabel tmp = new CPAttributeLabel(AttrLabel);
        tmp.Width = value;
        this.SetAttribute(tmp, 3);
      }
    }

    /// <summary>
    /// Gets or sets the label alignment
    /// </summary>
    public TextAlignment LabelAlignment
    {
      get { return this.AttrLabel.Alignment; }
      set
      {
        CPAttributeLabel tmp = new CPAttributeLabel(AttrLabel);
        tmp.Alignment = value;
        this.SetAttribute(tmp, 3);
      }
    }

    /// <summary>
    /// Gets or sets the label X displacement
    /// </summary>
    public double LabelDisplacementX
    {
      get { return this.AttrLabel.DisplacementX; }
      set
      {
        CPAttributeLabel tmp = new CPAttributeLabel(AttrLabel);
        tmp.DisplacementX = value;
        this.SetAttribute(tmp, 3);
      }
    }

    /// <summary>
    /// Gets or sets the label Y displacement
    /// </summary>
    public double LabelDisplacementY
    {
      get { return this.AttrLabel.DisplacementY; }
      set
      {
        CPAttributeLabel tmp = new CPAttributeLabel(AttrLabel);
        tmp.DisplacementY = value;
        this.SetAttribute(tmp, 3);
      }
    }

    // -------------------------------------
    // Constructors

    /// <summary>
    /// Initializes a new instance of the CPStyleSheet class.
    /// </summary>
    /// <param name="drawingSettings">The document settings</param>
    public CPStyleSheet(CPDrawingSettings drawingSettings)
      : base(StyleType.Sheet, "", "", drawingSettings)
    {
    }

    /// <summary>
    /// Initializes a new instance of the CPStyleSheet class.
    /// </summary>
    /// <param name="name">The name of the sheet</param>
    /// <param name="description">The description of the sheet</param>
    /// <param name="drawingSettings">The document settings</param>
    /// <param name="height">The height of the sheet</param>
    /// <param name="width">The width of the sheet</param>
    public CPStyleSheet(string name, string description, CPDrawingSettings drawingSettings, double height, double width)
      : base(StyleType.Sheet, name, description, drawingSettings)
    {

      // Attributes with Patterns
      CPPatternLine linePattern = drawingSettings.PatternCollection.Get(new Guid("2933fdf4-2a38-102f-8ea9-9b54d11b1517"));

      // Sheet
      CPAttributeSheet sheet = new CPAttributeSheet(drawingSettings, height, width);
      // The container's return value replaces the local instance. The style must reference the
      // attribute the container returns, not the one built here.
      sheet = (CPAttributeSheet)drawingSettings.AttributeContainer.Add(sheet);

      // Lines
      CPAttributeLine line = new CPAttributeLine(System.Drawing.Color.White, linePattern, 1, drawingSettings);
      line = (CPAttributeLine)drawingSettings.AttributeContainer.Add(line);

      // Label
      CPAttributeLabel label = new CPAttributeLabel(System.Drawing.Color.White, drawingSettings);
      // Default label offset of 1.2 in X and 1 in Y, anchored bottom-left, unlike the zero offset
      // in CPStyleLabel.
      label.DisplacementX = 1.2;
      label.DisplacementY = 1;
      label.Alignment = TextAlignment.BottomLeft;
      label = (CPAttributeLabel)drawingSettings.AttributeContainer.Add(label);

      // Global
      this.SetAttribute(label, (int)StyleSheetOrder.Label);
      // The same line instance fills both Line and MeshLine. Setters that replace one slot with a
      // copy then make the two independent.
      this.SetAttribute(line, (int)StyleSheetOrder.Line);
      this.SetAttribute(line, (int)StyleSheetOrder.MeshLine);
      this.SetAttribute(sheet, (int)StyleSheetOrder.Sheet);
    }

    /// <summary>
    /// Get a <see cref="AttributeType"/> in the textStyle at a position
    /// </summary>
    /// <param name="order">Attribute position</param>
    /// <returns><see cref="AttributeType"/> at the order</returns>
    public override AttributeType GetAttributeTypeAt(int order)
    {
      // Valid positions are 0 up to the number of StyleSheetOrder members minus one. For example,
      // four members give 0..3, and any other value throws IndexOutOfRangeException.
      if (order < 0 || order >= Enum.GetValues(typeof(StyleSheetOrder)).Length)
        throw new IndexOutOfRangeException();

      StyleSheetOrder tmp = (StyleSheetOrder)order;
      // Any member added to StyleSheetOrder needs a case here, otherwise a position that passes
      // the range check ends in NotImplementedException.
      switch (tmp)
      {
        case StyleSheetOrder.Line:
        // Border and mesh are both plain line attributes.
        case StyleSheetOrder.MeshLine:
          return AttributeType.Line;
        case StyleSheetOrder.Label:
          return AttributeType.Label;
        case StyleSheetOrder.Sheet:
          return AttributeType.Sheet;
        default:
          throw new NotImplementedException();
      }
    }
  }
}
