using System;
using CPGraphic.Document.Settings;
using CPGraphic.Pattern;
using CPGraphic.Attribute;
using TortaTix.General;
using CPGraphic.Font;

namespace CPGraphic.Style
{
  /// <summary>
  /// Represent the style of a normal Label (a "Label")
  /// </summary>
  public class CPStyleLabel : CPStyle
  {
    //------------------------------------------
    // Properties

    /// <summary>
    /// Get/Set the Label attribute 
    /// </summary>
    protected CPAttributeLabel AttrLabel
    {
      // A label style holds a single attribute. Every property reads and writes slot 0.
      get { return this.GetLabelAttribute(0); }
    }

    /// <summary>
    /// Gets or sets the color of the labels
    /// </summary>
    public System.Drawing.Color LabelColor
    {
      get { return this.AttrLabel.Color; }
      set
      {
        // Changes go into a new attribute built from the current one, so the instance held in slot
        // 0, which other styles may share, is not altered.
        CPAttributeLabel tmp = new CPAttributeLabel(AttrLabel);
        tmp.Color = value;
        this.SetAttribute(tmp, 0);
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
        // Only the radian value is kept. The getter wraps it in a fresh CPAngle on each read.
        tmp.Rotation = value.Radian;
        this.SetAttribute(tmp, 0);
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
        this.SetAttribute(tmp, 0);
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
        this.SetAttribute(tmp, 0);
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
        this.SetAttribute(tmp, 0);
      }
    }

    /// <summary>
    /// Gets or sets whether to use underline as text style
    /// </summary>
    public bool FontUnderline
    {
      get { return this.AttrLabel.Underline; }
      set
      {
        CPAttributeLabel tmp = new CPAttributeLabel(AttrLabel);
        tmp.Underline = value;
        this.SetAttribute(tmp, 0);
      }
    }

    /// <summary>
    /// Gets or sets whether to use strikedout as text style
    /// </summary>
    public bool FontStriked
    {
      get { return this.AttrLabel.Striked; }
      set
      {
        CPAttributeLabel tmp = new CPAttributeLabel(AttrLabel);
        tmp.Striked = value;
        this.SetAttribute(tmp, 0);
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
        this.SetAttribute(tmp, 0);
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
        this.SetAttribute(tmp, 0);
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
        this.SetAttribute(tmp, 0);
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
        this.SetAttribute(tmp, 0);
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
        this.SetAttribute(tmp, 0);
      }
    }

    // -------------------------------------
    // Constructors

    /// <summary>
    /// Initializes a new instance of the CPStyleLabel class.
    /// </summary>
    /// <param name="drawingSettings">The document settings</param>
    public CPStyleLabel(CPDrawingSettings drawingSettings)
      : base(StyleType.Label, "", "", drawingSettings)
    {
    }

    /// <summary>
    /// Initializes a new instance of the CPStyleLabel class.
    /// </summary>
    /// <param name="drawingSettings">The document settings</param>
    /// <param name="name">The name of the Label</param>
    /// <param name="description">The description of the Label</param>
    public CPStyleLabel(string name, string description, CPDrawingSettings drawingSettings)
      : base(StyleType.Label, name, description, drawingSettings)
    {
      // New label styles start white, with no offset, anchored bottom-left.
      CPAttributeLabel attrLabel = new CPAttributeLabel(System.Drawing.Color.White, drawingSettings);
      attrLabel.DisplacementX = 0;
      attrLabel.DisplacementY = 0;
      attrLabel.Alignment = TextAlignment.BottomLeft;
      // The container's returned instance is the one kept, so the style refers to the container's
      // copy rather than the local one.
      attrLabel = (CPAttributeLabel)DrawingSettings.AttributeContainer.Add(attrLabel);
      // No index is given here, yet every property reads slot 0, so this attribute must end up at
      // that position.
      this.SetAttribute(attrLabel, 0);
    }

    /// <summary>
    /// Get a <see cref="AttributeType"/> in the textStyle at a position
    /// </summary>
    /// <param name="order">Attribute position</param>
    /// <returns><see cref="AttributeType"/> at the order</returns>
    public override AttributeType GetAttributeTypeAt(int order)
    {
      // StyleLabelOrder bounds the valid positions. Any position past its member count throws
      // IndexOutOfRangeException.
      if (order < 0 || order >= Enum.GetValues(typeof(StyleLabelOrder)).Length)
        throw new IndexOutOfRangeException();

      StyleLabelOrder tmp = (StyleLabelOrder)order;
      // Label is the only mapped slot. Any member added to StyleLabelOrder needs a case, or it
      // throws NotImplementedException.
      switch (tmp)
      {
        case StyleLabelOrder.Label:
          return AttributeType.Label;
        default:
          throw new NotImplementedException();
      }
    }
  }
}
