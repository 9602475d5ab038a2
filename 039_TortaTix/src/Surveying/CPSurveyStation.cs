/*
 * A surveying station: a topographic point with an instrument height, a back azimuth and the
 * points sighted from it. Positive infinity marks an unknown instrument height, and
 * PGInstrumentHeight exposes that state as null. Serialization writes the base data, sighted
 * points, height and back azimuth in that order, and SerializeIn must read them back the same way.
 */
using System;
using TortaTix.General;
using TortaTix.Point;
using System.ComponentModel;
using System.IO;

namespace TortaTix.Surveying
{
  public class CPSurveyStation : CPTopographicPoint
  {
    [Browsable(false)]
    public CPSurveySightedPointTSCollection SightedPoints { get; set; }

    public double InstrumentHeight { get; set; }

    public double? PGInstrumentHeight
    {
      // For example, a height of 1.55 is returned as 1.55, while positive infinity comes back as
      // null; setting null stores positive infinity.
      get { return (InstrumentHeight != Double.PositiveInfinity) ? InstrumentHeight : null; }
      set
      {
        if(!value.HasValue)
        {
          InstrumentHeight = Double.PositiveInfinity;
          return;
        }
        InstrumentHeight = value.Value;
      }
    }
    
    [TypeConverter(typeof(CPAzimuthConverter))]
    public CPAzimuth BackAzimuth { get; set; }

    public CPSurveyStation() : base() 
    {
      this.InstrumentHeight = Double.PositiveInfinity;
      this.SightedPoints = new CPSurveySightedPointTSCollection();
      this.BackAzimuth = new CPAzimuth();
    }

    /// <summary>
    /// The new sighted-point list holds the source's elements, and BackAzimuth is the same object
    /// as the source's, so a change made through either station affects both.
    /// </summary>
    public CPSurveyStation(CPSurveyStation st)
      : base(st)
    {
      this.SightedPoints = new CPSurveySightedPointTSCollection();

      foreach(var pt in st.SightedPoints)
      {
        this.SightedPoints.Add(pt);
      }

      this.InstrumentHeight = st.InstrumentHeight; 

      this.BackAzimuth = st.BackAzimuth;
    }

    /// <summary>
    /// The point starts as a new default 3D point; only the name, description and height come from
    /// the caller.
    /// </summary>
    public CPSurveyStation(String name, String description, double ih)
      : base(name, description, new CPPoint3D())
    {
      this.InstrumentHeight = ih;
      this.SightedPoints = new CPSurveySightedPointTSCollection();
      this.BackAzimuth = new CPAzimuth();
    }

    public void AddSightedPoint(CPSurveySightedPointTS pt)
    {
      this.SightedPoints.Add(pt);
    }

    public int NumberOfSightedPoints()
    {
      return this.SightedPoints.Count;
    }

    public override void SerializeIn(BinaryReader binStream)
    {
      base.SerializeIn(binStream);

      this.SightedPoints.SerializeIn(binStream);
      this.InstrumentHeight = binStream.ReadDouble();
      this.BackAzimuth.SerializeIn(binStream);
    }

    public override void SerializeOut(BinaryWriter binStream)
    {
      base.SerializeOut(binStream);

      this.SightedPoints.SerializeOut(binStream);
      binStream.Write(this.InstrumentHeight);
      this.BackAzimuth.SerializeOut(binStream);
    }
  }
}
