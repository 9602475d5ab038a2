using System;
using CPGraphic.Document.Settings;
using CPGraphic.Pattern;
using CPGraphic.Attribute;
using TortaTix;

namespace CPGraphic.Style
{
  /// <summary>
  /// Represent the style of a CPGraphicSpline (interpolation of arc through a set of points)
  /// </summary>
  public class CPStyleSpline : CPStyle
  {
    // Spline

    /// <summary>
    /// Gets or sets the spline computing type
    /// </summary>
    public SplineType SplineType
    {
      // Slot 1 holds the spline settings and slot 0 the line look. These literals must match
      // StyleSplineOrder as used in the constructor.
      get { return (GetSplineAttribute(1).SplineType); }
      set
      {
        CPAttributeSpline tmp = this.GetSplineAttribute(1);
        // Each spline setter copies the attribute, passing the document settings, and then
        // replaces slot 1, so the previously stored instance is not changed.
        tmp = new CPAttributeSpline(tmp, this.DrawingSettings);
        tmp.SplineType = value;
        this.SetAttribute(tmp, 1);
      }
    } // SplineType

    /// <summary>
    /// Gets or sets the spline tension 
    /// </summary>
    public int Tension
    {
      get { return (GetSplineAttribute(1).Tension); }
      set
      {
        CPAttributeSpline tmp = this.GetSplineAttribute(1);
        tmp = new CPAttributeSpline(tmp, this.DrawingSettings);
        tmp.Tension = value;
        this.SetAttribute(tmp, 1);
      }
    } // Tension

    /// <summary>
    /// Gets or sets the spline smoothing
    /// </summary>
    public int Smoothing
    {
      get { return (GetSplineAttribute(1).Smoothing); }
      set
      {
        CPAttributeSpline tmp = this.GetSplineAttribute(1);
        tmp = new CPAttributeSpline(tmp, this.DrawingSettings);
        tmp.Smoothing = value;
        this.SetAttribute(tmp, 1);
      }
    } // Smoothing

    // Lines

    /// <summary>
    /// Gets or sets the color of the spline
    /// </summary>
    public System.Drawing.Color LineColor
    {
      get { return GetLineAttribute(0).Color; }
      set
      {
        CPAttributeLine tmp = this.GetLineAttribute(0);
        // Copy first, so a color change affects only this style's slot 0 and not the attribute
        // instance held before.
        tmp = new CPAttributeLine(tmp, this.DrawingSettings);
        tmp.Color = value;
        this.SetAttribute(tmp, 0);
      }
    }

    /// <summary>
    /// Gets or sets the thickness of the spline. Zero stands for thinnest line as possible.  
    /// </summary>
    /// <remarks>The thickness is measured in millimeters.</remarks>
    public double LineThickness
    {
      get { return GetLineAttribute(0).Thickness; }
      set
      {
        // The value is in millimeters, and 0 means the thinnest line possible.
        CPAttributeLine tmp = this.GetLineAttribute(0);
        tmp = new CPAttributeLine(tmp, this.DrawingSettings);
        tmp.Thickness = value;
        this.SetAttribute(tmp, 0);
      }
    }

    /// <summary>
    /// Gets or sets the pattern of the spline
    /// </summary>
    public CPPatternLine LinePattern
    {
      get { return GetLineAttribute(0).PatternLine; }
      set
      {
        CPAttributeLine tmp = this.GetLineAttribute(0);
        tmp.PatternLine = value;
        this.SetAttribute(tmp, 0);
      }
    }

    // -------------------------------------
    // Constructors

    /// <summary>
    /// Initializes a new instance of the CPStyleSpline class
    /// </summary>
    /// <param name="drawingSettings">The document settings</param>
    public CPStyleSpline(CPDrawingSettings drawingSettings)
      : base(StyleType.Spline, "", "", drawingSettings)
    {
    }

    /// <summary>
    /// Initializes a new instance of the CPStyleSpline class
    /// </summary>
    /// <param name="name">The name of the spline</param>
    /// <param name="description">The description of the spline</param>
    /// <param name="drawingSettings">The document settings</param>
    public CPStyleSpline(string name, string description, CPDrawingSettings drawingSettings)
      : base(StyleType.Spline, name, description, drawingSettings)
    {

      // Attributes with Patterns
      CPPatternLine linePattern = drawingSettings.PatternCollection.Get(new Guid("2933fdf4-2a38-102f-8ea9-9b54d11b1517"));

      // Lines
      CPAttributeLine line = new CPAttributeLine(System.Drawing.Color.White, linePattern, 1, drawingSettings);
      // The style keeps the attribute returned by the container, not the locally built one.
      line = (CPAttributeLine)DrawingSettings.AttributeContainer.Add(line);

      // Spline
      CPAttributeSpline spline = new CPAttributeSpline(drawingSettings);
      spline = (CPAttributeSpline)DrawingSettings.AttributeContainer.Add(spline);

      // Global
      this.SetAttribute(line, (int)StyleSplineOrder.Line);
      this.SetAttribute(spline, (int)StyleSplineOrder.Spline);
    }

    /// <summary>
    /// Get a <see cref="AttributeType"/> in the textStyle at a position
    /// </summary>
    /// <param name="order">Attribute position</param>
    /// <returns><see cref="AttributeType"/> at the order</returns>
    public override AttributeType GetAttributeTypeAt(int order)
    {
      // Only positions within StyleSplineOrder's member count are valid. Other values throw
      // IndexOutOfRangeException.
      if (order < 0 || order >= Enum.GetValues(typeof(StyleSplineOrder)).Length)
        throw new IndexOutOfRangeException();

      StyleSplineOrder tmp = (StyleSplineOrder)order;
      // Any member added to StyleSplineOrder needs a case here, or it throws
      // NotImplementedException.
      switch (tmp)
      {
        case StyleSplineOrder.Line:
          return AttributeType.Line;
        case StyleSplineOrder.Spline:
          return AttributeType.Spline;
        default:
          throw new NotImplementedException();
      }
    }
  }
}
