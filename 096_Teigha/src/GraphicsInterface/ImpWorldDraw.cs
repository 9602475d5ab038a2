/*
 * Wraps native viewport-traits, visual-style-traits and world-geometry objects as managed classes.
 * Each class exposes its native object through GetImpObj. The file also supplies ImpWorldGeometry,
 * a concrete WorldGeometry whose overrides all ignore their arguments. Every constructor only
 * passes the unmanaged pointer and the autoDelete flag on to its base, and GetImpObj reinterprets
 * the pointer stored there in UnmanagedObject. ImpWorldGeometry keeps no state: drawing calls
 * return false and transform pushes return a default Matrix3d.
 */
using System.Runtime.InteropServices;
using Teigha.Runtime;

namespace Teigha.GraphicsInterface
{

    [Wrapper("AcGiViewportTraits")]
    public abstract class ViewportTraits : SubEntityTraits
    {
        /// <summary>
        /// Protected internal, so only subclasses or code in this assembly can bind the wrapper to
        /// a native pointer. Nothing here checks that the pointer is non-zero.
        /// </summary>
        protected internal ViewportTraits(System.IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.I1)] bool autoDelete) : 
                base(unmanagedPointer, autoDelete)
        {
        }

        /// <summary>
        /// The cast does no type check, so the result is only meaningful when the stored pointer
        /// really refers to a native viewport-traits object.
        /// </summary>
        internal unsafe OdGiViewportTraits* GetImpObj() 
        {
            return (OdGiViewportTraits*)UnmanagedObject.ToPointer();
        }
    }

    [Wrapper("OdGiVisualStyleTraits")]
    public abstract class VisualStyleTraits : SubEntityTraits
    {
            /// <summary>
            /// Same pattern as ViewportTraits: the pointer and flag go to the base unchanged.
            /// </summary>
            protected internal VisualStyleTraits(System.IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.I1)] bool autoDelete) : 
                base(unmanagedPointer, autoDelete)
            {
            }

            /// <summary>
            /// Like the other GetImpObj methods, this reinterprets UnmanagedObject without
            /// validating it.
            /// </summary>
            internal unsafe OdGiVisualStyleTraits* GetImpObj() 
            {
                return (OdGiVisualStyleTraits*)UnmanagedObject.ToPointer();
            }
    }

    [Wrapper("OdGiWorldGeometry")]
    public abstract class WorldGeometry : Geometry
    {
            /// <summary>
            /// Every concrete subclass must supply both of these. ImpWorldGeometry implements them
            /// as no-ops.
            /// </summary>
            public abstract void SetExtents( Teigha.DatabaseServices.Extents3d extents );
            public abstract void StartAttributesSegment();
            
            /// <summary>
            /// Protected rather than protected internal, so only subclasses can call it.
            /// </summary>
            protected WorldGeometry(System.IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.I1)] bool autoDelete) : 
                base(unmanagedPointer, autoDelete)
            {
            }

            internal unsafe OdGiWorldGeometry* GetImpObj() 
            {
                return (OdGiWorldGeometry*)UnmanagedObject.ToPointer();
            }
    }

    /// <summary>
    /// Its overrides are sealed, so any class derived from it cannot replace these no-op
    /// behaviours. Nothing drawn through it is forwarded or stored.
    /// </summary>
    internal class ImpWorldGeometry : WorldGeometry
    {
        /// <summary>
        /// Public, unlike the abstract bases, so code in this assembly can wrap a native
        /// world-geometry pointer directly.
        /// </summary>
        public ImpWorldGeometry(System.IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.I1)] bool autoDelete) : base(unmanagedPointer, autoDelete)
        {
        }

        /// <summary>
        /// Like the drawing overrides below, records nothing.
        /// </summary>
        public override sealed void SetExtents(Teigha.DatabaseServices.Extents3d extents)
        {
        }

        /// <summary>
        /// Opens no segment, so calls made afterwards are handled the same as calls made before it.
        /// </summary>
        public override sealed void StartAttributesSegment()
        {
        }

        /// <summary>
        /// Returns false whatever image and placement it is given; the image data is never read.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        public override sealed bool Image(ImageBGRA32 imageSource, Teigha.Geometry.Point3d position, Teigha.Geometry.Vector3d u, Teigha.Geometry.Vector3d v, TransparencyMode transparencyMode)
        {
            return false;
        }

        [return: MarshalAs(UnmanagedType.I1)]
        public override sealed bool Image(ImageBGRA32 imageSource, Teigha.Geometry.Point3d position, Teigha.Geometry.Vector3d u, Teigha.Geometry.Vector3d v)
        {
            return false;
        }

        [return: MarshalAs(UnmanagedType.I1)]
        public override sealed bool OwnerDraw(GdiDrawObject gdiDrawObject, Teigha.Geometry.Point3d position, Teigha.Geometry.Vector3d u, Teigha.Geometry.Vector3d v)
        {
            return false;
        }

        /// <summary>
        /// Both Polyline overloads return false without reading the polyline, so fromIndex and
        /// segments are never range-checked.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        public override sealed bool Polyline(Teigha.DatabaseServices.Polyline value, int fromIndex, int segments)
        {
            return false;
        }

        [return: MarshalAs(UnmanagedType.I1)]
        public override sealed bool Polyline(Polyline polylineObj)
        {
            return false;
        }

        /// <summary>
        /// None of the collections are read, so their counts are never checked against each other.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        public override sealed bool PolyPolygon(Teigha.Geometry.UInt32Collection numPolygonPositions, Teigha.Geometry.Point3dCollection polygonPositions, Teigha.Geometry.UInt32Collection numPolygonPoints, Teigha.Geometry.Point3dCollection polygonPoints, Colors.EntityColorCollection outlineColors, LinetypeCollection outlineTypes, Colors.EntityColorCollection fillColors, Colors.TransparencyCollection fillOpacities)
        {
            return false;
        }

        [return: MarshalAs(UnmanagedType.I1)]
        public override sealed bool PolyPolyline(PolylineCollection polylineCollection)
        {
            return false;
        }

        /// <summary>
        /// Nothing is pushed. Each Push overload returns a newly constructed default Matrix3d,
        /// whatever behavior, offset or extents it receives.
        /// </summary>
        public override sealed Teigha.Geometry.Matrix3d PushOrientationTransform(OrientationBehavior behavior)
        {
            return new Teigha.Geometry.Matrix3d();
        }

        public override sealed Teigha.Geometry.Matrix3d PushPositionTransform(PositionBehavior behavior, Teigha.Geometry.Point3d offset)
        {
            return new Teigha.Geometry.Matrix3d();
        }

        public override sealed Teigha.Geometry.Matrix3d PushPositionTransform(PositionBehavior behavior, Teigha.Geometry.Point2d offset)
        {
            return new Teigha.Geometry.Matrix3d();
        }

        public override sealed Teigha.Geometry.Matrix3d PushScaleTransform(ScaleBehavior behavior, Teigha.Geometry.Point3d extents)
        {
            return new Teigha.Geometry.Matrix3d();
        }

        public override sealed Teigha.Geometry.Matrix3d PushScaleTransform(ScaleBehavior behavior, Teigha.Geometry.Point2d extents)
        {
            return new Teigha.Geometry.Matrix3d();
        }

        /// <summary>
        /// A count of zero or less is not rejected; every call returns false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        public override sealed bool RowOfDots(int count, Teigha.Geometry.Point3d start, Teigha.Geometry.Vector3d step)
        {
            return false;
        }
    }

}
