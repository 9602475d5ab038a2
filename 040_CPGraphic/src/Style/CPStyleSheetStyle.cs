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
  public class CPStyleSheetStyle : CPStyle
  {
    /// <summary>
    /// Gets or sets the height of the sheet
    /// </summary>
    public double Height
    {
      // Same slot layout as CPStyleSheet, but the line and label slots hold named style references
      // instead of direct line and label settings.
      get { return GetSheetAttribute(0).Height; }
      set
      {
        CPAttributeSheet tmp = this.GetSheetAttribute(0);
        // Works on a copy so the sheet attribute now held in slot 0 is not altered in place.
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
    /// Gets or sets the linestyl name for lines
    /// </summary>
    public string LineElementTemplate
    {
      // Slot 1 holds a line style reference by name. Slot 2, the mesh line, starts as the same
      // instance, and there is no property here that reaches it.
      get { return GetLineStyleAttribute(1).ElementTemplate; }
      set
      {
        // The copy means changing the border line style name does not change the mesh line slot,
        // which starts as the same instance.
        CPAttributeLineStyle tmp = new CPAttributeLineStyle(GetLineStyleAttribute(1));
        tmp.ElementTemplate = value;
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
    protected CPAttributeLabelStyle AttrLabel
    {
      // Slot 3 holds a label style reference, not direct font settings. Only its text style name
      // is exposed.
      get { return this.GetLabelStyleAttribute(3); }
    }

    /// <summary>
    /// Get or set TG label style
    /// </summary>
    public string LabelTextStyleName
    {
      get { return AttrLabel.TextStyleName; }
      set
      {
        // A new attribute replaces slot 3, leaving the previous instance unchanged for anything
        // else that holds it.
        CPAttributeLabelStyle tmp = new CPAttributeLabelStyle(AttrLabel);
        tmp.TextStyleName = value;
        this.SetAttribute(tmp, 3);
      }
    }    

    // -------------------------------------
    // Constructors

    /// <summary>
    /// Initializes a new instance of the CPStyleSheetStyle class.
    /// </summary>
    /// <param name="drawingSettings">The document settings</param>
    public CPStyleSheetStyle(CPDrawingSettings drawingSettings)
      : base(StyleType.SheetStyle, "", "", drawingSettings)
    {
    }

    /// <summary>
    /// Initializes a new instance of the CPStyleSheetStyle class.
    /// </summary>
    /// <param name="name">The name of the sheet</param>
    /// <param name="description">The description of the sheet</param>
    /// <param name="drawingSettings">The document settings</param>
    /// <param name="height">The height of the sheet</param>
    /// <param name="width">The width of the sheet</param>
    public CPStyleSheetStyle(string name, string description, CPDrawingSettings drawingSettings, double height, double width)
      : base(StyleType.SheetStyle, name, description, drawingSettings)
    {

      // Attributes with Patterns
      CPPatternLine linePattern = drawingSettings.PatternCollection.Get(new Guid("2933fdf4-2a38-102f-8ea9-9b54d11b1517"));

      // Sheet
      CPAttributeSheet sheet = new CPAttributeSheet(drawingSettings, height, width);
      // The container's return value replaces the local instance, and the style keeps that
      // returned attribute.
      sheet = (CPAttributeSheet)drawingSettings.AttributeContainer.Add(sheet);

      // LineStyle
      CPAttributeLineStyle line = new CPAttributeLineStyle("topoGRAPH\\TG", drawingSettings);
      line = (CPAttributeLineStyle)drawingSettings.AttributeContainer.Add(line);

      // Label
      CPAttributeLabelStyle label = new CPAttributeLabelStyle("TG", drawingSettings);
      label = (CPAttributeLabelStyle)drawingSettings.AttributeContainer.Add(label);

      // Global
      this.SetAttribute(label, (int)StyleSheetOrder.Label);
      // As in CPStyleSheet, one instance fills both Line and MeshLine.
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
      // Positions follow StyleSheetOrder, the same enum as CPStyleSheet, so both classes use the
      // same slot numbers.
      if (order < 0 || order >= Enum.GetValues(typeof(StyleSheetOrder)).Length)
        throw new IndexOutOfRangeException();

      StyleSheetOrder tmp = (StyleSheetOrder)order;
      // Maps the same slots as CPStyleSheet, but to LineStyle and LabelStyle types. Code reading
      // these slots must cast to the style-reference attributes.
      switch (tmp)
      {
        case StyleSheetOrder.Line:
        case StyleSheetOrder.MeshLine:
          return AttributeType.LineStyle;
        case StyleSheetOrder.Label:
          return AttributeType.LabelStyle;
        case StyleSheetOrder.Sheet:
          return AttributeType.Sheet;
        default:
          throw new NotImplementedException();
      }
    }
  }
}
