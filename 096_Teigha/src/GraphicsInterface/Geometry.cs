using System.Runtime.InteropServices;
using Teigha.Runtime;

namespace Teigha.GraphicsInterface
{
    /// <summary>
    /// The drawing interface world and viewport geometry share (the library's class, kept beside its world-geometry
    /// subclasses since it names this assembly's UInt32Collection). Each primitive reports whether it was drawn.
    /// </summary>
    [Wrapper("OdGiGeometry")]
    public abstract class Geometry : RXObject
    {
        protected internal Geometry(System.IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.I1)] bool autoDelete) : base(unmanagedPointer, autoDelete)
        {
        }

        public abstract bool Image(ImageBGRA32 imageSource, Teigha.Geometry.Point3d position, Teigha.Geometry.Vector3d u, Teigha.Geometry.Vector3d v, TransparencyMode transparencyMode);
        public abstract bool Image(ImageBGRA32 imageSource, Teigha.Geometry.Point3d position, Teigha.Geometry.Vector3d u, Teigha.Geometry.Vector3d v);
        public abstract bool OwnerDraw(GdiDrawObject gdiDrawObject, Teigha.Geometry.Point3d position, Teigha.Geometry.Vector3d u, Teigha.Geometry.Vector3d v);
        public abstract bool Polyline(Teigha.DatabaseServices.Polyline value, int fromIndex, int segments);
        public abstract bool Polyline(Polyline polylineObj);
        public abstract bool PolyPolygon(Teigha.Geometry.UInt32Collection numPolygonPositions, Teigha.Geometry.Point3dCollection polygonPositions, Teigha.Geometry.UInt32Collection numPolygonPoints, Teigha.Geometry.Point3dCollection polygonPoints, Colors.EntityColorCollection outlineColors, LinetypeCollection outlineTypes, Colors.EntityColorCollection fillColors, Colors.TransparencyCollection fillOpacities);
        public abstract bool PolyPolyline(PolylineCollection polylineCollection);
        public abstract Teigha.Geometry.Matrix3d PushOrientationTransform(OrientationBehavior behavior);
        public abstract Teigha.Geometry.Matrix3d PushPositionTransform(PositionBehavior behavior, Teigha.Geometry.Point3d offset);
        public abstract Teigha.Geometry.Matrix3d PushPositionTransform(PositionBehavior behavior, Teigha.Geometry.Point2d offset);
        public abstract Teigha.Geometry.Matrix3d PushScaleTransform(ScaleBehavior behavior, Teigha.Geometry.Point3d extents);
        public abstract Teigha.Geometry.Matrix3d PushScaleTransform(ScaleBehavior behavior, Teigha.Geometry.Point2d extents);
        public abstract bool RowOfDots(int count, Teigha.Geometry.Point3d start, Teigha.Geometry.Vector3d step);
    }
}
