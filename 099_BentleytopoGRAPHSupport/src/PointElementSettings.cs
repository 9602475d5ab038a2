/*
 * Stores the display options for a point: its symbol cell, scale, rotation and color. For each of
 * the name, elevation and description labels it also holds a visibility flag, a text style name
 * and an X/Y displacement. Every property is a plain get/set over a field that starts with a
 * default, so a new instance already holds usable values. No setter checks its input.
 */
using System.Drawing;
namespace Bentley.topoGRAPH.Support
{
  public class PointElementSettings
  {
  #region private fields
  /// <summary>
  /// The point symbol and all three labels start visible.
  /// </summary>
  bool m_pointVisible = true;
  /// <summary>
  /// The default cell name and text style names below are plain strings, and nothing here checks
  /// that a cell or style with that name exists.
  /// </summary>
  string m_pointCellName = "Cruzeta";
  double m_pointScale = 1.0;
  double m_pointRotation = 0.0;
  /// <summary>
  /// This is a System.Drawing.Color value.
  /// </summary>
  Color m_pointColor = Color.White;
  bool m_nameVisible = true;
  string m_nameTextStyleName = "TG-Nome";
  /// <summary>
  /// Default offsets are name (0.7, 0.7), elevation (0, -0.7) and description (0.7, 2.5). The
  /// description sits highest on Y and the elevation lowest, while the name and description share
  /// the same X.
  /// </summary>
  double m_nameDisplacementX = 0.7;
  double m_nameDisplacementY = 0.7;
  bool m_elevationVisible = true;
  string m_elevationTextStyleName = "TG-Cota";
  double m_elevationDisplacementX = 0.0; 
  double m_elevationDisplacementY = -0.7;
  /// <summary>
  /// Any int is stored, negative values included, since the setter does no range check.
  /// </summary>
  int m_elevationDecimalPlaces = 2;
  bool m_elevationShowSeparator = true;
  bool m_descriptionVisible = true;
  string m_descriptionTextStyleName = "TG-Descricao";
  double m_descriptionDisplacementX = 0.7;
  double m_descriptionDisplacementY = 2.5;
  #endregion

  #region public properties
  public bool PointVisible
      {
      get { return m_pointVisible; }
      set { m_pointVisible = value;}
      }

  public string PointCellName
      {
      get { return m_pointCellName; }
      set { m_pointCellName = value;}
      }

  public double PointScale
      {
      get { return m_pointScale; }
      set { m_pointScale = value;}
      }

  public double PointRotation
      {
      get { return m_pointRotation; }
      set { m_pointRotation = value;}
      }

  public Color PointColor
      {
      get { return m_pointColor; }
      set { m_pointColor = value;}
      }
  
public bool NameVisible
      {
      get { return m_nameVisible; }
      set { m_nameVisible = value;}
      }

  public string NameTextStyleName
      {
      get { return m_nameTextStyleName; }
      set { m_nameTextStyleName = value;}
      }

  public double NameDisplacementX
      {
      get { return m_nameDisplacementX; }
      set { m_nameDisplacementX = value;}
      }

  public double NameDisplacementY
      {
      get { return m_nameDisplacementY; }
      set { m_nameDisplacementY = value;}
      }

  public bool ElevationVisible
      {
      get { return m_elevationVisible; }
      set { m_elevationVisible = value;}
      }

  public string ElevationTextStyleName
      {
      get { return m_elevationTextStyleName; }
      set { m_elevationTextStyleName = value;}
      }

  public double ElevationDisplacementX
      {
      get { return m_elevationDisplacementX; }
      set { m_elevationDisplacementX = value;}
      }

  public double ElevationDisplacementY
      {
      get { return m_elevationDisplacementY; }
      set { m_elevationDisplacementY = value;}
      }

  public int ElevationDecimalPlaces
      {
      get { return m_elevationDecimalPlaces; }
      set { m_elevationDecimalPlaces = value;}
      }

  public bool ElevationShowSeparator
      {
      get { return m_elevationShowSeparator; }
      set { m_elevationShowSeparator = value;}
      }

  public bool DescriptionVisible
      {
      get { return m_descriptionVisible; }
      set { m_descriptionVisible = value;}
      }

  public string DescriptionTextStyleName
      {
      get { return m_descriptionTextStyleName; }
      set { m_descriptionTextStyleName = value;}
      }

  public double DescriptionDisplacementX
      {
      get { return m_descriptionDisplacementX; }
      set { m_descriptionDisplacementX = value;}
      }

  public double DescriptionDisplacementY
      {
      get { return m_descriptionDisplacementY; }
      set { m_descriptionDisplacementY = value;}
      }

  #endregion

  }
}
