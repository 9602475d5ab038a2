/*
 * Carries the observed and reduced values of one surveyed point on top of a named topographic
 * point, and writes and reads them in binary. Positive infinity marks a value not yet known: the
 * constructors set it on each unmeasured double, and HorizontalDistance turns it into null at the
 * stream boundary. SerializeOut and SerializeIn each call the base first and then walk the same
 * fixed field sequence, so the two must be changed together.
 */
using System;
using System.ComponentModel;
using TortaTix.General;
using TortaTix.Point;
using SysaNix;
using System.IO;

namespace TortaTix.Surveying
{
  public class CPSurveyPoint : CPTopographicPoint
  {
    public CPAngle HorizontalAngle { get; set; }
    public double? HorizontalDistance { get; set; }
    public double ElevDifference { get; set; }
    public CPAzimuth Azimuth { get; set; }
    public CPAzimuth EllipsoidalAzimuth { get; set; }
    public bool CounterClockwise { get; set; }
    public double MeridianConvergence { get; set; }

    public CPAzimuth PlanarAzimuth { get; set; }
    public CPAngle PlanarAngle { get; set; }
    public double PlanarDistance { get; set; }

    public double PsiBack { get; set; }
    public double PsiFore { get; set; }
    public double ScaleFactor { get; set; }
    public double SeaLevelDistance { get; set; }

    public double HorizAngleStandardError { get; set; }
    public double DistanceStandardError { get; set; }
    public double DeltaElevStandardError { get; set; }

    [Browsable(false)]
    public CPObject Reference { get; set; }

    /// <summary>
    /// Protected, so only derived types such as radial shot points create instances; angles and
    /// azimuths start as fresh objects, each unmeasured double as positive infinity, and the
    /// horizontal distance as null.
    /// </summary>
    protected CPSurveyPoint()
    {
      this.HorizontalAngle = new CPAngle();
      this.HorizontalDistance = null;
      this.ElevDifference = Double.PositiveInfinity;
      this.Azimuth = new CPAzimuth();
      this.CounterClockwise = false;
      this.MeridianConvergence = Double.PositiveInfinity;

      this.PlanarAzimuth = new CPAzimuth();
      this.PlanarAngle = new CPAzimuth();
      this.PlanarDistance = Double.PositiveInfinity;
    
      this.PsiBack = Double.PositiveInfinity;
      this.PsiFore = Double.PositiveInfinity;
      this.ScaleFactor = Double.PositiveInfinity;
      this.SeaLevelDistance = Double.PositiveInfinity;
    }

    /// <summary>
    /// Same starting values as the parameterless constructor, but the base receives the given name,
    /// description and point.
    /// </summary>
    protected CPSurveyPoint(String name, String descript, CPPoint3D point)
      : base(name, descript, point)
    {
      this.HorizontalAngle = new CPAngle();
      this.HorizontalDistance = null;
      this.ElevDifference = Double.PositiveInfinity;
      this.Azimuth = new CPAzimuth();
      this.CounterClockwise = false;
      this.MeridianConvergence = Double.PositiveInfinity;

      this.PlanarAzimuth = new CPAzimuth();
      this.PlanarAngle = new CPAzimuth();
      this.PlanarDistance = Double.PositiveInfinity;

      this.PsiBack = Double.PositiveInfinity;
      this.PsiFore = Double.PositiveInfinity;
      this.ScaleFactor = Double.PositiveInfinity;
      this.SeaLevelDistance = Double.PositiveInfinity;
    }

    /// <summary>
    /// Angles and azimuths are rebuilt through their copy constructors, so the copy does not share
    /// them with the source; the doubles and the nullable distance are value copies.
    /// </summary>
    protected CPSurveyPoint(CPSurveyPoint srvPt)
      : base(srvPt)
    {
      this.HorizontalAngle = new CPAngle(srvPt.HorizontalAngle);
      this.HorizontalDistance = srvPt.HorizontalDistance;
      this.ElevDifference = srvPt.ElevDifference;
      this.Azimuth = new CPAzimuth(srvPt.Azimuth);
      this.CounterClockwise = srvPt.CounterClockwise;
      this.MeridianConvergence = srvPt.MeridianConvergence;

      this.PlanarAzimuth = new CPAzimuth(srvPt.PlanarAzimuth);
      this.PlanarAngle = new CPAngle(srvPt.PlanarAngle);
      this.PlanarDistance = srvPt.PlanarDistance;

      this.PsiBack = srvPt.PsiBack;
      this.PsiFore = srvPt.PsiFore;
      this.ScaleFactor = srvPt.ScaleFactor;
      this.SeaLevelDistance = srvPt.SeaLevelDistance;

    }

    public override void SerializeIn(BinaryReader binStream)
    {
      base.SerializeIn(binStream);

      this.HorizontalAngle.SerializeIn(binStream);
      // A stored positive infinity reads back as null and any other value as itself; for example,
      // 25.4 gives 25.4.
      double temp = binStream.ReadDouble();
      this.HorizontalDistance = (temp != Double.PositiveInfinity)?temp : null;
      this.ElevDifference = binStream.ReadDouble();
      this.Azimuth.SerializeIn(binStream);
      this.CounterClockwise = binStream.ReadBoolean();
      this.MeridianConvergence = binStream.ReadDouble();

      this.PlanarAzimuth.SerializeIn(binStream);
      this.PlanarAngle.SerializeIn(binStream);
      this.PlanarDistance = binStream.ReadDouble(); 
   
      this.PsiBack = binStream.ReadDouble();
      this.PsiFore = binStream.ReadDouble();
      this.ScaleFactor = binStream.ReadDouble();
      this.SeaLevelDistance = binStream.ReadDouble();
    }
    
    /// <summary>
    /// Each write here must match a read in SerializeIn in position and type; adding a field to
    /// only one of the two methods shifts every later read.
    /// </summary>
    public override void SerializeOut(BinaryWriter binStream)
    {
      base.SerializeOut(binStream);

      this.HorizontalAngle.SerializeOut(binStream);
      // A null distance is written as positive infinity, which SerializeIn turns back into null,
      // so a real infinite distance cannot survive a round trip.
      binStream.Write(this.HorizontalDistance == null? Double.PositiveInfinity : (double)this.HorizontalDistance);
      binStream.Write(this.ElevDifference);
      this.Azimuth.SerializeOut(binStream);
      binStream.Write(this.CounterClockwise);
      binStream.Write(this.MeridianConvergence);

      this.PlanarAzimuth.SerializeOut(binStream);
      this.PlanarAngle.SerializeOut(binStream);
      binStream.Write(this.PlanarDistance);
      binStream.Write(this.PsiBack);
      binStream.Write(this.PsiFore);
      binStream.Write(this.ScaleFactor);
      binStream.Write(this.SeaLevelDistance);
    }
  }
}
