/*
 * Carries one point's name, description, X, Y and Z coordinates and Guid in a mutable struct.
 * Because it is a value type, setting a property on a copy, such as one returned by a List indexer
 * or a property, leaves the original unchanged.
 */
using System;

namespace Bentley.topoGRAPH.Support
{
  public struct PointElementData
  {
  string m_name;
  string m_description;
  double m_x;
  double m_y;
  double m_z;
  Guid m_guid;
  #region Public Properties
  public string Name
      {
      get { return m_name; }
      set { m_name = value;}
      }
  public string Description
      {
      get { return m_description; }
      set { m_description = value;}
      }
  public double X
      {
      get { return m_x; }
      set { m_x = value;}
      }
  public double Y
      {
      get { return m_y; }
      set { m_y = value;}
      }
  public double Z
      {
      get { return m_z; }
      set { m_z = value;}
      }
  public Guid Guid
      {
      get { return m_guid; }
      set { m_guid = value;}
      }
  #endregion


  }
}
