using TortaTix.General;
using TortaTix.Point;
using System;
using System.IO;

namespace TortaTix.BasicObjects
{
  /// <summary>
  /// Representa um ponto no espaço. <br />
  /// </summary>
  public class CPPoint : CPGeomObject
  {
    /// <summary>Origem do ponto.</summary>
    public CPPoint3D Origin { get; set; }
    /// <summary>Construtor da classe sem parâmetros.</summary>
    public CPPoint()
      : base(GeometricType.Undefined, 1)
    {
      Origin = new CPPoint3D(0, 0, 0);
    }
    /// <summary>Construtor da classe.</summary>
    /// <param name="origin">Ponto com as coordenadas da origem do ponto.</param>
    public CPPoint(CPPoint3D origin)
      : base(GeometricType.Undefined, 1)
    {
      Origin = new CPPoint3D(origin);
    }
    /// <summary>Construtor de cópia.</summary>
    /// <remarks>O método de cópia do objeto retorna um novo objeto com os mesmos valores do objeto sendo copiado.</remarks>
    /// <param name="point">Objeto a ser copiado.</param>
    public CPPoint(CPPoint point)
      : base(GeometricType.Undefined, 1)
    {
      // The origin is duplicated, so moving the copy leaves the source point unchanged.
      Origin = new CPPoint3D(point.Origin);
    }

    /// <summary>
    /// Only version 1 data is read; any other version leaves the origin unchanged.
    /// </summary>
    public override void SerializeIn(BinaryReader binStream)
    {
      base.SerializeIn(binStream);
      // Only last version is implemented
      if (Version == 1)
      {
        // A new point is created so the read never writes into a point shared with another object.
        Origin = new CPPoint3D();
        Origin.SerializeIn(binStream);
      }
    }
    /// <summary>
    /// The origin is written straight after the base data; SerializeIn expects exactly this layout.
    /// </summary>
    public override void SerializeOut(BinaryWriter binStream)
    {
      base.SerializeOut(binStream);
      // Only last version is implemented
      Origin.SerializeOut(binStream);
    }
  }
}
