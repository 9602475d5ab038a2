using System;
using System.Runtime.InteropServices;
using Bentley.DTM;
using Bentley.Civil.DTM;
using Bentley.Exceptions;
using Bentley.Geometry;

/// <summary>
/// The glue code's forwarders and vector helpers that the decompiled Module1 calls but does not hold. A forwarder
/// keeps the user object's root at +4 and the delegate's root at +8; the delegate returns true to go on, which
/// the engine reads as 0, and false as 1 (stop).
/// </summary>
internal static partial class Module1
{
    static unsafe DPoint3d[] ToManaged (_dPoint3d* points, int count)
    {
        DPoint3d[] result = new DPoint3d[Math.Max (count, 0)];
        for (int i = 0; i < result.Length; i++)
            result[i] = new DPoint3d (points[i].x, points[i].y, points[i].z);
        return result;
    }

    static unsafe object UserObject (void* forwarder)
    {
        return GetObjectRoot ((ObjectRoot*)((byte*)forwarder + 4));
    }

    internal static unsafe int ForwardTransformPoints (DTMTransformCallbackForwarder* forwarder, _dPoint3d* pts, int numPts)
    {
        DPoint3d[] points = ToManaged (pts, numPts);
        bool go = GetTransformCallbackRoot ((TransformCallbackRoot*)((byte*)forwarder + 8)) (points, UserObject (forwarder));
        // The delegate transforms the points in place; they go back to the engine's array.
        for (int i = 0; i < numPts; i++)
        {
            pts[i].x = points[i].x; pts[i].y = points[i].y; pts[i].z = points[i].z;
        }
        return go ? 0 : 1;
    }

    internal static unsafe int ForwardDynamicFeature (DTMDynamicFeaturesBrowsingCallbackForwarder* forwarder, int featureType, long featureTag, long featureId, _dPoint3d* tPoint, int nPoint, void* userP)
    {
        return GetDynamicFeaturesRoot ((DynamicFeaturesRoot*)((byte*)forwarder + 8)) ((DTMDynamicFeatureType)featureType, ToManaged (tPoint, nPoint), UserObject (forwarder)) ? 0 : 1;
    }

    internal static unsafe int ForwardFeature (DTMFeaturesBrowsingCallbackForwarder* forwarder, int featureType, long featureTag, long featureId, _dPoint3d* tPoint, int nPoint, void* userP)
    {
        DTMFeatureInfo info = new DTMFeatureInfo (new DTMFeatureId (featureId), (DTMFeatureType)featureType, featureTag);
        return GetLinearFeaturesRoot ((LinearFeaturesRoot*)((byte*)forwarder + 8)) (info, ToManaged (tPoint, nPoint), UserObject (forwarder)) ? 0 : 1;
    }

    internal static unsafe int ForwardContour (DTMContoursBrowsingCallbackForwarder* forwarder, int featureType, long featureTag, long featureId, _dPoint3d* tPoint, int nPoint, void* userP)
    {
        DPoint3d[] points = ToManaged (tPoint, nPoint);
        DPoint3d direction = points.Length > 1 ? points[1] - points[0] : new DPoint3d ();
        return GetContoursRoot ((ContoursRoot*)((byte*)forwarder + 8)) (points, direction, UserObject (forwarder)) ? 0 : 1;
    }

    internal static unsafe int ForwardPoints (DTMPointsCallbackForwarder* forwarder, int featureType, long featureTag, long featureId, _dPoint3d* tPoint, int nPoint, void* userP)
    {
        return GetPointsRoot ((PointsRoot*)((byte*)forwarder + 8)) (ToManaged (tPoint, nPoint), UserObject (forwarder)) ? 0 : 1;
    }

    internal static unsafe int ForwardPointFeature (DTMPointFeaturesCallbackForwarder* forwarder, int featureType, long featureTag, long featureId, _dPoint3d* tPoint, int nPoint, void* userP)
    {
        DTMFeatureInfo info = new DTMFeatureInfo (new DTMFeatureId (featureId), (DTMFeatureType)featureType, featureTag);
        return GetPointFeaturesRoot ((PointFeaturesRoot*)((byte*)forwarder + 8)) (info, ToManaged (tPoint, nPoint), UserObject (forwarder)) ? 0 : 1;
    }

    internal static unsafe int ForwardTriangleMesh (DTMTriangleMeshBrowsingCallbackForwarder* forwarder, int featureType, int numTriangles, int numMeshPoints, _dPoint3d* meshPointsP, int numMeshFaces, int* meshFacesP, void* userP)
    {
        int[] faces = new int[Math.Max (numMeshFaces, 0)];
        for (int i = 0; i < faces.Length; i++)
            faces[i] = meshFacesP[i];
        return GetTriangleMeshRoot ((TriangleMeshRoot*)((byte*)forwarder + 8)) (ToManaged (meshPointsP, numMeshPoints), faces, UserObject (forwarder)) ? 0 : 1;
    }

    internal static unsafe int ForwardSinglePointFeature (DTMSinglePointFeaturesBrowsingCallbackForwarder* forwarder, int featureType, _dPoint3d* point)
    {
        return GetSinglePointFeaturesRoot ((SinglePointFeaturesRoot*)((byte*)forwarder + 8)) ((DTMDynamicFeatureType)featureType, ToManaged (point, 1)[0], UserObject (forwarder)) ? 0 : 1;
    }

    /// <summary>vector&lt;DtmString&gt; too long.</summary>
    internal static void ThrowStringVectorTooLong ()
    {
        throw ThrowingPolicy.Apply (new OutOfMemoryException ("vector<DtmString> too long"));
    }

    /// <summary>vector&lt;_dPoint3d&gt; too long.</summary>
    internal static void ThrowPointVectorTooLong ()
    {
        throw ThrowingPolicy.Apply (new OutOfMemoryException ("vector<_dPoint3d> too long"));
    }

    internal static unsafe DtmString* AllocateStrings (uint count, int hint)
    {
        return (DtmString*)Marshal.AllocHGlobal ((IntPtr)(count * (uint)sizeof (DtmString)));
    }

    internal static unsafe _dPoint3d* AllocatePoints (uint count, int hint)
    {
        return (_dPoint3d*)Marshal.AllocHGlobal ((IntPtr)(count * (uint)sizeof (_dPoint3d)));
    }

    internal static unsafe void UninitializedFillPoints (_dPoint3d* ptr, uint count, _dPoint3d* val, std.PointAllocator* allocator)
    {
        for (uint i = 0; i < count; i++)
            ptr[i] = *val;
    }

    internal static unsafe DtmString* UninitializedCopyStrings (std.DtmStringIterator first, std.DtmStringIterator last, DtmString* ptr, std.DtmStringAllocator* allocator)
    {
        for (DtmString* s = (DtmString*)first.ptr; s != (DtmString*)last.ptr; s++, ptr++)
            ConstructDtmString (ptr, s);
        return ptr;
    }

    internal static unsafe _dPoint3d* UninitializedCopyPoints (_dPoint3d* first, _dPoint3d* last, _dPoint3d* ptr, std.PointAllocator* allocator)
    {
        for (_dPoint3d* p = first; p != last; p++, ptr++)
            *ptr = *p;
        return ptr;
    }

    /// <summary>Copies a string: a buffer of its own with the same characters.</summary>
    internal static unsafe void CopyConstructDtmString (DtmString* target, DtmString* source)
    {
        target->length = source->length;
        target->buffer = null;
        if (source->buffer != null)
        {
            target->buffer = (sbyte*)Marshal.AllocHGlobal (source->length + 1);
            for (int i = 0; i <= source->length; i++)
                target->buffer[i] = source->buffer[i];
        }
    }
}
