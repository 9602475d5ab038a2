/*
 * Holds a geographic position as three plain doubles, longitude, latitude and altitude. Each is
 * exposed as a read-write property with no range check or unit conversion.
 */
namespace Teigha.Geometry
{
  public struct GeoDataLonLatAltInfo
  {
    internal double alt;
    internal double lat;
    internal double lon;

    /// <summary>
    /// Arguments run longitude, latitude, altitude, which is not the order the fields are declared
    /// in.
    /// </summary>
    public GeoDataLonLatAltInfo(double dbLong, double dbLat, double dbAlt)
    {
      this.lon = dbLong;
      this.lat = dbLat;
      this.alt = dbAlt;
    }

    public double Altitude
    {
      get
      {
        return this.alt;
      }

      set
      {
        this.alt = value;
      }
    }

    public double Latitude
    {
      get
      {
        return this.lat;
      }

      set
      {
        this.lat = value;
      }
    }

    public double Longitude
    {
      get
      {
        return this.lon;
      }

      set
      {
        this.lon = value;
      }
    }
  }
}
