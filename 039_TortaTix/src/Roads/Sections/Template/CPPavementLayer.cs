using SysaNix;
using TortaTix.Point;
using System;
using System.Collections.Generic;
using System.IO;

namespace TortaTix.Roads.Sections.Template
{
  /// <summary>
  /// Layers that compose the pavement structure.
  /// Each layer contains all information about precedent layers.
  /// </summary>
  public class CPPavementLayer : CPNameable
  {
    #region  Enumeratos
    /// <summary>
    /// Type of layers of pavement.
    /// </summary>
    public PavementLayerType Type { get; set; }

    /// <summary>
    /// Way to project the faces.
    /// </summary>
    public FollowShoulder FollowShoulder { get; set; }
    #endregion

    #region  Propriedades

    /// <summary>
    /// Start of pavement layer type Crown in relation to the Y axis.
    /// </summary>
    public double Start { get; set; }

    /// <summary>
    /// End of pavement layer type Crown in relation to the Y axis.
    /// </summary>
    public double End { get; set; }

    /// <summary>
    /// Height of the pavement layer.
    /// </summary>
    public double Height { get; set; }

    /// <summary>
    /// Step To calculate points of pavement layer type Step.
    /// </summary>
    public double Step { get; set; }

    /// <summary>
    /// Horizontal inclination of the face of the cut.
    /// </summary>
    public double LeftCutDx { get; set; }

    /// <summary>
    /// Vertical inclination of the face of the cut.
    /// </summary>
    public double LeftCutDy { get; set; }

    /// <summary>
    /// Horizontal inclination of the face of the filling.
    /// </summary>
    public double LeftFillDx { get; set; }

    /// <summary>
    /// Vertical inclination of the face of the filling.
    /// </summary>
    public double LeftFillDy { get; set; }

    /// <summary>
    /// Horizontal inclination of the face of the cut.
    /// </summary>
    public double RightCutDx { get; set; }

    /// <summary>
    /// Vertical inclination of the face of the cut.
    /// </summary>
    public double RightCutDy { get; set; }

    /// <summary>
    /// Horizontal inclination of the face of the filling.
    /// </summary>
    public double RightFillDx { get; set; }

    /// <summary>
    /// Vertical inclination of the face of the filling.
    /// </summary>
    public double RightFillDy { get; set; }

    /// <summary>
    /// Points of pavement.
    /// </summary>
    public List<CPPoint2D> Points { get; set; }

    /// <summary>
    /// Points of left shoulder.
    /// </summary>
    public List<CPPoint2D> LeftShoulderPoints { get; set; }

    /// <summary>
    /// Points of right shoulder.
    /// </summary>
    public List<CPPoint2D> RightShoulderPoints { get; set; }
    #endregion

    #region  Contrutores
    /// <summary>
    /// A new layer has infinite Height as an unset marker and vertical cut and fill faces (Dx 0, Dy
    /// 1); point lists stay null until computed.
    /// </summary>
    public CPPavementLayer(PavementLayerType type = PavementLayerType.Generic) : base(ObjectType.Geometric)
    {
      Type = type;
      FollowShoulder = FollowShoulder.Higher;
      Start = 0;
      End = 0;
      Height = Double.PositiveInfinity;
      LeftCutDx = 0;
      LeftCutDy = 1;
      LeftFillDx = 0;
      LeftFillDy = 1;
      RightCutDx = 0;
      RightCutDy = 1;
      RightFillDx = 0;
      RightFillDy = 1;
      Step = 0;
      Points = null;
      LeftShoulderPoints = null;
      RightShoulderPoints = null;
    }

    /// <summary>
    /// Copies only the settings; computed point lists are not carried over and start null.
    /// </summary>
    public CPPavementLayer(CPPavementLayer layer) : base(layer)
    {
      Type = layer.Type;
      FollowShoulder = layer.FollowShoulder;
      Start = layer.Start;
      End = layer.End;
      Height = layer.Height;
      LeftCutDx = layer.LeftCutDx;
      LeftCutDy = layer.LeftCutDy;
      LeftFillDx = layer.LeftFillDx;
      LeftFillDy = layer.LeftFillDy;
      RightCutDx = layer.RightCutDx;
      RightCutDy = layer.RightCutDy;
      RightFillDx = layer.RightFillDx;
      RightFillDy = layer.RightFillDy;
      Step = layer.Step;
      Points = null;
      LeftShoulderPoints = null;
      RightShoulderPoints = null;
    }
    #endregion

    #region  Metodos
    /// <summary>
    /// Compares name, description and every stored setting with exact double equality; computed
    /// point lists are ignored.
    /// </summary>
    public bool IsEqual(CPPavementLayer pav)
    {
      if (Name != pav.Name || Description != pav.Description)
        return false;
      if (Type != pav.Type || FollowShoulder != pav.FollowShoulder || Start != pav.Start || End != pav.End || Height != pav.Height || LeftCutDx != pav.LeftCutDx ||
        LeftCutDy != pav.LeftCutDy || LeftFillDx != pav.LeftFillDx || LeftFillDy != pav.LeftFillDy || RightCutDx != pav.RightCutDx || RightCutDy != pav.RightCutDy ||
        RightFillDx != pav.RightFillDx || RightFillDy != pav.RightFillDy || Step != pav.Step)
      {
        return false;
      }
      return true;
    }

    /// <summary>
    /// Streams at base Version 100 or above carry a layout byte; older ones are read as layout 1.
    /// The field order must match SerializeOut.
    /// </summary>
    public override void SerializeIn(BinaryReader binStream)
    {
      base.SerializeIn(binStream);
      byte version = 1;
      if (Version >= 100)
        version = binStream.ReadByte();
      if (version >= 1)
      {
        Type = (PavementLayerType)binStream.ReadInt32();
        FollowShoulder = (FollowShoulder)binStream.ReadInt32();
        Start = binStream.ReadDouble();
        End = binStream.ReadDouble();
        Height = binStream.ReadDouble();
        LeftCutDx = binStream.ReadDouble();
        LeftCutDy = binStream.ReadDouble();
        LeftFillDx = binStream.ReadDouble();
        LeftFillDy = binStream.ReadDouble();
        RightCutDx = binStream.ReadDouble();
        RightCutDy = binStream.ReadDouble();
        RightFillDx = binStream.ReadDouble();
        RightFillDy = binStream.ReadDouble();
        Step = binStream.ReadDouble();
      }
    }

    public override void SerializeOut(BinaryWriter binStream)
    {
      // Version is forced to 100 before the base writes it, so readers always expect the layout
      // byte that follows.
      Version = 100;
      base.SerializeOut(binStream);
      // Layout byte 2 is written, but the reader accepts any value of 1 or more with the same
      // fields.
      binStream.Write((byte)2);
      binStream.Write((int)Type);
      binStream.Write((int)FollowShoulder);
      binStream.Write(Start);
      binStream.Write(End);
      binStream.Write(Height);
      binStream.Write(LeftCutDx);
      binStream.Write(LeftCutDy);
      binStream.Write(LeftFillDx);
      binStream.Write(LeftFillDy);
      binStream.Write(RightCutDx);
      binStream.Write(RightCutDy);
      binStream.Write(RightFillDx);
      binStream.Write(RightFillDy);
      binStream.Write(Step);
    }
    #endregion
  }
}
