using System;
using Bentley.GeoCoordinates;
using Bentley.Internal.MicroStation;
using Bentley.Ustn;

/// <summary>
/// The add-in's native code, in C#: the settings object, the model's coordinate system (kept by the host's model as
/// a native MstnGCS) and the small host wrappers the glue constructs.
/// </summary>
internal static unsafe class GeoCoordNative
{
    internal static GeoCoordType66Handler* GeoCoordType66Handler_Construct(GeoCoordType66Handler* p) { p->m_vtable = 66; return p; }

    internal static Bentley.NamedModelObject* NamedModelObject_Construct(Bentley.NamedModelObject* p, sbyte* name, DgnModelRef* modelRef) { p->m_modelRef = (int)modelRef; return p; }

    internal static void ElemHandle_Destroy(Bentley.Ustn.Element.ElemHandle* p) { p->ElementId = 0; }

    internal static Bentley.Ustn.Element.ElemHandle* ElemHandle_Construct(Bentley.Ustn.Element.ElemHandle* p, IElementRef* elementRef, DgnModelRef* modelRef)
    {
        p->ElementId = null == elementRef ? 0 : elementRef->ElementId;
        return p;
    }

    #region Model coordinate system
    internal static ModelReference Model(DgnModelRef* modelRef)
    {
        ModelReference model = ModelReference.FromHandle((IntPtr)modelRef);
        if (null == model)
            throw new ArgumentException("not a model reference");
        return model;
    }

    /// <summary>UORs to cartesian: remove the global origin, divide by the UORs per cartesian unit.</summary>
    internal static void MstnGCS_CartesianFromUors(MstnGCS* gcs, _dPoint3d* outCartesian, _dPoint3d* inUors)
    {
        _dPoint3d uors = *inUors;
        outCartesian->x = (uors.x - gcs->m_globalOriginX) / gcs->m_uorsPerUnit;
        outCartesian->y = (uors.y - gcs->m_globalOriginY) / gcs->m_uorsPerUnit;
        outCartesian->z = (uors.z - gcs->m_globalOriginZ) / gcs->m_uorsPerUnit;
    }

    internal static void MstnGCS_UorsFromCartesian(MstnGCS* gcs, _dPoint3d* outUors, _dPoint3d* inCartesian)
    {
        _dPoint3d cartesian = *inCartesian;
        outUors->x = cartesian.x * gcs->m_uorsPerUnit + gcs->m_globalOriginX;
        outUors->y = cartesian.y * gcs->m_uorsPerUnit + gcs->m_globalOriginY;
        outUors->z = cartesian.z * gcs->m_uorsPerUnit + gcs->m_globalOriginZ;
    }

    internal static int MstnGCS_LatLongFromUors(MstnGCS* gcs, _dPoint3d* inUors, GeoPoint* outLatLong)
    {
        _dPoint3d cartesian;
        MstnGCS_CartesianFromUors(gcs, &cartesian, inUors);
        return MstnGCS.LatLongFromCartesian(&gcs->m_baseGCS, outLatLong, (Bentley.Geometry.DPoint3d*)&cartesian);
    }

    internal static int MstnGCS_UorsFromLatLong(MstnGCS* gcs, GeoPoint* inLatLong, _dPoint3d* outUors)
    {
        _dPoint3d cartesian;
        int status = MstnGCS.CartesianFromLatLong(&gcs->m_baseGCS, (Bentley.Geometry.DPoint3d*)&cartesian, inLatLong);
        if (status < 0)
            return status;
        MstnGCS_UorsFromCartesian(gcs, outUors, &cartesian);
        return status;
    }

    /// <summary>
    /// Stores a copy of the coordinate system with the model, replacing the one it had. With reprojectData the
    /// model's element points are taken from the system it had to the new one; the other flags are kept for the host
    /// (whether it is the model's primary system, whether to write history). 0 on success.
    /// </summary>
    internal static int MstnGCS_Store(MstnGCS* gcs, DgnModelRef* modelRef, bool primaryCoordSys, bool writeHistory, bool reprojectData)
    {
        ModelReference model = Model(modelRef);
        if (null == gcs)
            return 1;
        MstnGCS* copy = MstnGCS.Copy(gcs);
        MstnGCS* old = (MstnGCS*)model.GeoCoordinateSystem;
        if (reprojectData && null != old)
            Reproject(model, old, copy);
        if (null != old)
            MstnGCS.Free(old);
        model.GeoCoordinateSystem = (IntPtr)copy;
        return 0;
    }

    /// <summary>Moves each element point of the model from its place in one system to the same place in the other.</summary>
    private static void Reproject(ModelReference model, MstnGCS* from, MstnGCS* to)
    {
        using (BaseGeoCoordinateSystem source = new BaseGeoCoordinateSystem((IntPtr)from), target = new BaseGeoCoordinateSystem((IntPtr)to))
        {
            foreach (Bentley.Internal.MicroStation.Elements.Element element in model.Elements)
            {
                for (int i = 0; i < element.Points.Count; i++)
                {
                    _dPoint3d uors = new _dPoint3d { x = element.Points[i].x, y = element.Points[i].y, z = element.Points[i].z };
                    GeoPoint latLong, moved = new GeoPoint();
                    // A status past 1 (or negative) is a point the systems cannot convert: it stays where it is.
                    if ((uint)MstnGCS_LatLongFromUors(from, &uors, &latLong) > 1 || (uint)source.LatLongFromLatLong(ref moved, ref latLong, target) > 1
                        || (uint)MstnGCS_UorsFromLatLong(to, &moved, &uors) > 1)
                        continue;
                    element.Points[i] = new Bentley.Geometry.DPoint3d(uors.x, uors.y, uors.z);
                }
            }
        }
    }

    /// <summary>A copy of the model's coordinate system that the caller frees; null when the model has none.</summary>
    internal static MstnGCS* MstnGCS_FromModel(DgnModelRef* modelRef, bool primaryCoordSys)
    {
        ModelReference model = Model(modelRef);
        if (IntPtr.Zero == model.GeoCoordinateSystem)
            return null;
        return MstnGCS.Copy((MstnGCS*)model.GeoCoordinateSystem);
    }
    #endregion

    #region ReprojectionSettings
    /// <summary>The defaults: tolerance 0.1, stroke and cell options "if large", text and cells scaled and rotated.</summary>
    internal static ReprojectionSettings* ReprojectionSettings_Construct(ReprojectionSettings* p)
    {
        *p = new ReprojectionSettings();
        p->m_interface.m_vtable = 48;
        p->m_strokeTolerance = 0.1;
        p->m_cellElements = p->m_multilineTextElements = ReprojectionOption.ReprojectionOptionIfLarge;
        p->m_strokeArcs = p->m_strokeEllipses = p->m_strokeCurves = ReprojectionOption.ReprojectionOptionIfLarge;
        p->m_scaleText = p->m_rotateText = p->m_scaleCells = p->m_rotateCells = 1;
        return p;
    }

    internal static ReprojectionSettings* ReprojectionSettings_Construct(ReprojectionSettings* p, ReprojectionSettings* source)
    {
        if (null == source)
            return ReprojectionSettings_Construct(p);
        *p = *source;
        return p;
    }

    internal static void ReprojectionSettings_SetStrokeTolerance(ReprojectionSettings* p, double value) { p->m_strokeTolerance = value; }
    internal static void ReprojectionSettings_SetCellElements(ReprojectionSettings* p, ReprojectionOption value) { p->m_cellElements = value; }
    internal static void ReprojectionSettings_SetMultilineTextElements(ReprojectionSettings* p, ReprojectionOption value) { p->m_multilineTextElements = value; }
    internal static void ReprojectionSettings_SetScaleText(ReprojectionSettings* p, bool value) { p->m_scaleText = (byte)(value ? 1 : 0); }
    internal static void ReprojectionSettings_SetRotateText(ReprojectionSettings* p, bool value) { p->m_rotateText = (byte)(value ? 1 : 0); }
    internal static void ReprojectionSettings_SetScaleCells(ReprojectionSettings* p, bool value) { p->m_scaleCells = (byte)(value ? 1 : 0); }
    internal static void ReprojectionSettings_SetRotateCells(ReprojectionSettings* p, bool value) { p->m_rotateCells = (byte)(value ? 1 : 0); }
    internal static void ReprojectionSettings_SetStrokeArcs(ReprojectionSettings* p, ReprojectionOption value) { p->m_strokeArcs = value; }
    internal static void ReprojectionSettings_SetStrokeEllipses(ReprojectionSettings* p, ReprojectionOption value) { p->m_strokeEllipses = value; }
    internal static void ReprojectionSettings_SetStrokeCurves(ReprojectionSettings* p, ReprojectionOption value) { p->m_strokeCurves = value; }
    internal static void ReprojectionSettings_SetPostStrokeLinear(ReprojectionSettings* p, bool value) { p->m_postStrokeLinear = (byte)(value ? 1 : 0); }
    internal static void ReprojectionSettings_SetReprojectElevation(ReprojectionSettings* p, bool value) { p->m_reprojectElevation = (byte)(value ? 1 : 0); }
    #endregion
}
