using System;
using System.Collections.Generic;
using Bentley.Geometry;
using Bentley.GeoCoordinates;
using CoordinateSystem = ProjNet.CoordinateSystems.CoordinateSystem;
using ProjNet.CoordinateSystems.Transformations;

/// <summary>
/// The wrapper's native half, in C#: each cs_geocoord_wrap__ function works on the definition behind a native
/// block (see NativeHeap). Angles cross this boundary in degrees.
/// </summary>
internal static unsafe class Module1
{
    private static CsDef Cs(BaseGCS* p) { return NativeHeap.Get<CsDef>(p); }
    private static DatumDef Dt(Datum* p) { return NativeHeap.Get<DatumDef>(p); }
    private static EllipsoidDef El(Ellipsoid* p) { return NativeHeap.Get<EllipsoidDef>(p); }

    /// <summary>Sets a parameter only while the system may be edited; the built projection is dropped.</summary>
    private static void Edit(BaseGCS* p, Action<CsDef> set)
    {
        CsDef cs = Cs(p);
        if (!cs.CanEdit)
            return;
        set(cs);
        cs.Changed();
    }

    #region BaseGCS construction and conversion
    /// <summary>A copy of the library's definition of the named system (key or EPSG:n); null when there is none.</summary>
    internal static BaseGCS* cs_geocoord_wrap__BaseGCS_FromName(string name)
    {
        CsDef def = GcsDictionary.Instance.FindSystem(name);
        return null == def ? null : NativeHeap.Alloc<BaseGCS>(def.Copy());
    }

    internal static BaseGCS* cs_geocoord_wrap__BaseGCS_AddRef(BaseGCS* p) { return NativeHeap.Alloc<BaseGCS>(Cs(p)); }
    internal static void cs_geocoord_wrap__BaseGCS_DeleteMe(BaseGCS* p) { NativeHeap.Free(p); }

    private static bool InUsefulRange(CsDef cs, double longitude, double latitude)
    {
        return longitude >= cs.MinimumLongitude && longitude <= cs.MaximumLongitude && latitude >= cs.MinimumLatitude && latitude <= cs.MaximumLatitude;
    }

    /// <summary>0 when converted inside the useful range, 1 when outside it, 2 when the math fails, -1 when the projection is not computed.</summary>
    internal static int cs_geocoord_wrap__BaseGCS_CartesianFromLatLong(BaseGCS* p, DPoint3d* outCartesian, GeoPoint* inLatLong)
    {
        CsDef cs = Cs(p);
        CoordinateSystem system = cs.ProjNet();
        if (null == system)
            return -1;
        double x = inLatLong->longitude, y = inLatLong->latitude;
        if (!cs.IsGeographic)
        {
            double[] xy = new CoordinateTransformationFactory().CreateFromCoordinateSystems(cs.GeographicProjNet(), system).MathTransform.Transform(new double[] { x, y });
            x = xy[0];
            y = xy[1];
        }
        if (double.IsNaN(x) || double.IsNaN(y) || double.IsInfinity(x) || double.IsInfinity(y))
            return 2;
        if (cs.Local.HasValue)
        {
            LocalTransformer t = cs.Local.Value;
            double lx = t.m_a0 + t.m_a1 * x + t.m_a2 * y, ly = t.m_b0 + t.m_b1 * x + t.m_b2 * y;
            x = lx;
            y = ly;
        }
        outCartesian->x = x;
        outCartesian->y = y;
        outCartesian->z = inLatLong->elevation;
        return InUsefulRange(cs, inLatLong->longitude, inLatLong->latitude) ? 0 : 1;
    }

    internal static int cs_geocoord_wrap__BaseGCS_LatLongFromCartesian(BaseGCS* p, GeoPoint* outLatLong, DPoint3d* inCartesian)
    {
        CsDef cs = Cs(p);
        CoordinateSystem system = cs.ProjNet();
        if (null == system)
            return -1;
        double x = inCartesian->x, y = inCartesian->y;
        if (cs.Local.HasValue)
        {
            LocalTransformer t = cs.Local.Value;
            double det = t.m_a1 * t.m_b2 - t.m_a2 * t.m_b1;
            if (0 == det)
                return 2;
            double dx = x - t.m_a0, dy = y - t.m_b0;
            x = (t.m_b2 * dx - t.m_a2 * dy) / det;
            y = (t.m_a1 * dy - t.m_b1 * dx) / det;
        }
        if (!cs.IsGeographic)
        {
            double[] ll = new CoordinateTransformationFactory().CreateFromCoordinateSystems(system, cs.GeographicProjNet()).MathTransform.Transform(new double[] { x, y });
            x = ll[0];
            y = ll[1];
        }
        if (double.IsNaN(x) || double.IsNaN(y))
            return 2;
        outLatLong->longitude = x;
        outLatLong->latitude = y;
        outLatLong->elevation = inCartesian->z;
        return InUsefulRange(cs, x, y) ? 0 : 1;
    }

    /// <summary>Moves a geographic point from this system's datum to the destination's datum (through WGS84).</summary>
    internal static int cs_geocoord_wrap__BaseGCS_LatLongFromLatLong(BaseGCS* p, GeoPoint* outLatLong, GeoPoint* inLatLong, BaseGCS* destination)
    {
        CsDef source = Cs(p), target = Cs(destination);
        GeoPoint input = *inLatLong;
        double[] result = new double[] { input.longitude, input.latitude, input.elevation };
        if (!source.HasEquivalentDatum(target))
            result = new CoordinateTransformationFactory().CreateFromCoordinateSystems(source.GeographicProjNet(), target.GeographicProjNet()).MathTransform.Transform(result);
        if (double.IsNaN(result[0]) || double.IsNaN(result[1]))
            return 2;
        outLatLong->longitude = result[0];
        outLatLong->latitude = result[1];
        outLatLong->elevation = result.Length > 2 ? result[2] : input.elevation;
        return InUsefulRange(target, result[0], result[1]) ? 0 : 1;
    }
    #endregion

    #region BaseGCS queries
    internal static int cs_geocoord_wrap__BaseGCS_DefinitionComplete(BaseGCS* p)
    {
        CsDef cs = Cs(p);
        if (null == cs.Datum || null == cs.Datum.Ellipsoid)
            return 1;
        try { return null == cs.ProjNet() ? 2 : 0; }
        catch (Exception) { return 3; }
    }

    internal static bool cs_geocoord_wrap__BaseGCS_IsEquivalent(BaseGCS* p, BaseGCS* other)
    {
        return Cs(p).IsEquivalent(Cs(other));
    }

    internal static bool cs_geocoord_wrap__BaseGCS_HasEquivalentDatum(BaseGCS* p, BaseGCS* other)
    {
        return Cs(p).HasEquivalentDatum(Cs(other));
    }

    /// <summary>The system's EPSG code; when it has none, the code of an equivalent library system unless dontSearch.</summary>
    internal static int cs_geocoord_wrap__BaseGCS_GetEPSGCode(BaseGCS* p, bool dontSearch)
    {
        CsDef cs = Cs(p);
        if (0 != cs.EPSG || dontSearch)
            return cs.EPSG;
        CsDef match = GcsDictionary.Instance.Systems.Find(s => s.EPSG != 0 && s.IsEquivalent(cs));
        return null == match ? 0 : match.EPSG;
    }

    internal static int cs_geocoord_wrap__BaseGCS_GetEPSGDatumCode(BaseGCS* p, bool dontSearch)
    {
        DatumDef datum = Cs(p).Datum;
        return null == datum ? 0 : datum.EPSG;
    }

    /// <summary>GeoTIFF keys hold an EPSG code or the parameters of the projections they name.</summary>
    internal static bool cs_geocoord_wrap__BaseGCS_CanSaveToGeoTiffKeys(BaseGCS* p)
    {
        CsDef cs = Cs(p);
        return 0 != cs.EPSG || Array.IndexOf(new int[] { 1, 3, 4, 6, 34, 37, 44 }, cs.ProjectionCode) >= 0;
    }

    internal static int cs_geocoord_wrap__BaseGCS_SetAffineParameters(BaseGCS* p, double a0, double a1, double a2, double b0, double b1, double b2)
    {
        CsDef cs = Cs(p);
        if (!cs.CanEdit)
            return 1;
        cs.Affine = new double[] { a0, a1, a2, b0, b1, b2 };
        cs.Changed();
        return 0;
    }

    internal static char* cs_geocoord_wrap__BaseGCS_cs_name(BaseGCS* p) { CsDef cs = Cs(p); return cs.Str("name", cs.Key); }
    internal static char* cs_geocoord_wrap__BaseGCS_cs_description(BaseGCS* p) { CsDef cs = Cs(p); return cs.Str("desc", cs.Description); }
    internal static char* cs_geocoord_wrap__BaseGCS_cs_projection(BaseGCS* p) { CsDef cs = Cs(p); return cs.Str("proj", cs.ProjectionName); }
    internal static char* cs_geocoord_wrap__BaseGCS_cs_group(BaseGCS* p) { CsDef cs = Cs(p); return cs.Str("group", cs.Group); }
    internal static char* cs_geocoord_wrap__BaseGCS_cs_quadname(BaseGCS* p) { CsDef cs = Cs(p); return cs.Str("location", cs.Location); }
    internal static char* cs_geocoord_wrap__BaseGCS_cs_source(BaseGCS* p) { CsDef cs = Cs(p); return cs.Str("source", cs.Source); }
    internal static char* cs_geocoord_wrap__BaseGCS_cs_units(BaseGCS* p) { CsDef cs = Cs(p); return cs.Str("units", CsDef.UnitName(cs.UnitCode)); }
    internal static char* cs_geocoord_wrap__BaseGCS_datum_name(BaseGCS* p) { CsDef cs = Cs(p); return cs.Str("datum", cs.DatumName); }
    internal static char* cs_geocoord_wrap__BaseGCS_datum_desc(BaseGCS* p) { CsDef cs = Cs(p); return cs.Str("datumDesc", null == cs.Datum ? "" : cs.Datum.Description); }
    internal static char* cs_geocoord_wrap__BaseGCS_cs_VerticalDatumName(BaseGCS* p) { CsDef cs = Cs(p); return cs.Str("vdatum", ((BaseGeoCoordinateSystem.VerticalDatumCode)cs.VerticalDatum).ToString().Substring(3)); }
    internal static char* cs_geocoord_wrap__BaseGCS_cs_ellipsoidName(BaseGCS* p) { CsDef cs = Cs(p); return cs.Str("ellipsoid", cs.Datum.EllipsoidName); }
    internal static char* cs_geocoord_wrap__BaseGCS_cs_ellipsoidDesc(BaseGCS* p) { CsDef cs = Cs(p); return cs.Str("ellipsoidDesc", cs.Datum.Ellipsoid.Description); }

    internal static int cs_geocoord_wrap__BaseGCS_ProjectionCode_get(BaseGCS* p) { return Cs(p).ProjectionCode; }
    internal static void cs_geocoord_wrap__BaseGCS_ProjectionCode_set(BaseGCS* p, BaseGCS.ProjectionCodeValue value) { Edit(p, cs => cs.ProjectionCode = (int)value); }
    internal static int cs_geocoord_wrap__BaseGCS_cs_unit_get(BaseGCS* p) { return Cs(p).UnitCode; }
    /// <summary>A new linear unit converts the values held in the system's unit (false origin, local offsets) into it; degrees are not converted.</summary>
    internal static void cs_geocoord_wrap__BaseGCS_cs_unit_set(BaseGCS* p, int value)
    {
        Edit(p, cs =>
        {
            if (4 != cs.UnitCode && 4 != value)
            {
                double factor = CsDef.MetersPerUnit(cs.UnitCode) / CsDef.MetersPerUnit(value);
                cs.FalseEasting *= factor;
                cs.FalseNorthing *= factor;
                cs.Affine[0] *= factor;
                cs.Affine[3] *= factor;
                if (cs.Local.HasValue)
                {
                    LocalTransformer t = cs.Local.Value;
                    t.m_a0 *= factor;
                    t.m_b0 *= factor;
                    cs.Local = t;
                }
            }
            cs.UnitCode = value;
        });
    }
    internal static int cs_geocoord_wrap__BaseGCS_DatumConvertMethod_get(BaseGCS* p) { DatumDef d = Cs(p).Datum; return null == d ? 0 : d.Method; }
    internal static int cs_geocoord_wrap__BaseGCS_datum_code_get(BaseGCS* p) { DatumDef d = Cs(p).Datum; return null == d ? 0 : d.Code; }
    internal static void cs_geocoord_wrap__BaseGCS_datum_code_set(BaseGCS* p, int value)
    {
        DatumDef d = GcsDictionary.Instance.Datums.Find(x => x.Code == value);
        if (null != d)
            Edit(p, cs => cs.DatumName = d.Name);
    }
    internal static double cs_geocoord_wrap__BaseGCS_datum_scale(BaseGCS* p) { return CsDef.MetersPerUnit(Cs(p).UnitCode); }
    internal static int cs_geocoord_wrap__BaseGCS_VerticalDatum_get(BaseGCS* p) { return Cs(p).VerticalDatum; }
    internal static void cs_geocoord_wrap__BaseGCS_VerticalDatum_set(BaseGCS* p, VertDatumCode value) { Edit(p, cs => cs.VerticalDatum = (int)value); }
    internal static int cs_geocoord_wrap__BaseGCS_cs_ellipsoidCode_get(BaseGCS* p) { return Cs(p).Datum.Ellipsoid.Code; }
    /// <summary>The ellipsoid belongs to the datum: the system moves to the first library datum on that ellipsoid.</summary>
    internal static void cs_geocoord_wrap__BaseGCS_cs_ellipsoidCode_set(BaseGCS* p, int value)
    {
        DatumDef d = GcsDictionary.Instance.Datums.Find(x => null != x.Ellipsoid && x.Ellipsoid.Code == value);
        if (null != d)
            Edit(p, cs => cs.DatumName = d.Name);
    }
    internal static double cs_geocoord_wrap__BaseGCS_EllipsoidPolarRadius_get(BaseGCS* p) { return Cs(p).Datum.Ellipsoid.PolarRadius; }
    internal static double cs_geocoord_wrap__BaseGCS_EllipsoidEquatorialRadius_get(BaseGCS* p) { return Cs(p).Datum.Ellipsoid.EquatorialRadius; }
    internal static double cs_geocoord_wrap__BaseGCS_EllipsoidEccentricity_get(BaseGCS* p) { return Cs(p).Datum.Ellipsoid.Eccentricity; }

    internal static double cs_geocoord_wrap__BaseGCS_OriginLatitude_get(BaseGCS* p) { return Cs(p).OriginLatitude; }
    internal static void cs_geocoord_wrap__BaseGCS_OriginLatitude_set(BaseGCS* p, double value) { Edit(p, cs => cs.OriginLatitude = value); }
    internal static double cs_geocoord_wrap__BaseGCS_OriginLongitude_get(BaseGCS* p) { return Cs(p).CentralMeridian; }
    internal static void cs_geocoord_wrap__BaseGCS_OriginLongitude_set(BaseGCS* p, double value) { Edit(p, cs => cs.CentralMeridian = value); }
    internal static double cs_geocoord_wrap__BaseGCS_FalseEasting_get(BaseGCS* p) { return Cs(p).FalseEasting; }
    internal static void cs_geocoord_wrap__BaseGCS_FalseEasting_set(BaseGCS* p, double value) { Edit(p, cs => cs.FalseEasting = value); }
    internal static double cs_geocoord_wrap__BaseGCS_FalseNorthing_get(BaseGCS* p) { return Cs(p).FalseNorthing; }
    internal static void cs_geocoord_wrap__BaseGCS_FalseNorthing_set(BaseGCS* p, double value) { Edit(p, cs => cs.FalseNorthing = value); }
    internal static double cs_geocoord_wrap__BaseGCS_ScaleReduction_get(BaseGCS* p) { return Cs(p).ScaleReduction; }
    internal static void cs_geocoord_wrap__BaseGCS_ScaleReduction_set(BaseGCS* p, double value) { Edit(p, cs => cs.ScaleReduction = value); }
    internal static double cs_geocoord_wrap__BaseGCS_MinimumLongitude_get(BaseGCS* p) { return Cs(p).MinimumLongitude; }
    internal static void cs_geocoord_wrap__BaseGCS_MinimumLongitude_set(BaseGCS* p, double value) { Edit(p, cs => cs.MinimumLongitude = value); }
    internal static double cs_geocoord_wrap__BaseGCS_MaximumLongitude_get(BaseGCS* p) { return Cs(p).MaximumLongitude; }
    internal static void cs_geocoord_wrap__BaseGCS_MaximumLongitude_set(BaseGCS* p, double value) { Edit(p, cs => cs.MaximumLongitude = value); }
    internal static double cs_geocoord_wrap__BaseGCS_MinimumLatitude_get(BaseGCS* p) { return Cs(p).MinimumLatitude; }
    internal static void cs_geocoord_wrap__BaseGCS_MinimumLatitude_set(BaseGCS* p, double value) { Edit(p, cs => cs.MinimumLatitude = value); }
    internal static double cs_geocoord_wrap__BaseGCS_MaximumLatitude_get(BaseGCS* p) { return Cs(p).MaximumLatitude; }
    internal static void cs_geocoord_wrap__BaseGCS_MaximumLatitude_set(BaseGCS* p, double value) { Edit(p, cs => cs.MaximumLatitude = value); }
    /// <summary>The useful range is the one the definition gives, clipped to the mathematical domain of the earth.</summary>
    internal static double cs_geocoord_wrap__BaseGCS_MinimumUsefulLongitude_get(BaseGCS* p) { return Math.Max(-180.0, Cs(p).MinimumLongitude); }
    internal static double cs_geocoord_wrap__BaseGCS_MaximumUsefulLongitude_get(BaseGCS* p) { return Math.Min(180.0, Cs(p).MaximumLongitude); }
    internal static double cs_geocoord_wrap__BaseGCS_MinimumUsefulLatitude_get(BaseGCS* p) { return Math.Max(-90.0, Cs(p).MinimumLatitude); }
    internal static double cs_geocoord_wrap__BaseGCS_MaximumUsefulLatitude_get(BaseGCS* p) { return Math.Min(90.0, Cs(p).MaximumLatitude); }
    internal static double cs_geocoord_wrap__BaseGCS_StandardParallel1_get(BaseGCS* p) { return Cs(p).StandardParallel1; }
    internal static void cs_geocoord_wrap__BaseGCS_StandardParallel1_set(BaseGCS* p, double value) { Edit(p, cs => cs.StandardParallel1 = value); }
    internal static double cs_geocoord_wrap__BaseGCS_StandardParallel2_get(BaseGCS* p) { return Cs(p).StandardParallel2; }
    internal static void cs_geocoord_wrap__BaseGCS_StandardParallel2_set(BaseGCS* p, double value) { Edit(p, cs => cs.StandardParallel2 = value); }
    internal static double cs_geocoord_wrap__BaseGCS_CentralMeridian_get(BaseGCS* p) { return Cs(p).CentralMeridian; }
    internal static void cs_geocoord_wrap__BaseGCS_CentralMeridian_set(BaseGCS* p, double value) { Edit(p, cs => cs.CentralMeridian = value); }
    internal static double cs_geocoord_wrap__BaseGCS_EasternMeridian_get(BaseGCS* p) { return Cs(p).EasternMeridian; }
    internal static void cs_geocoord_wrap__BaseGCS_EasternMeridian_set(BaseGCS* p, double value) { Edit(p, cs => cs.EasternMeridian = value); }
    internal static double cs_geocoord_wrap__BaseGCS_CentralPointLongitude_get(BaseGCS* p) { return Cs(p).CentralPointLongitude; }
    internal static void cs_geocoord_wrap__BaseGCS_CentralPointLongitude_set(BaseGCS* p, double value) { Edit(p, cs => cs.CentralPointLongitude = value); }
    internal static double cs_geocoord_wrap__BaseGCS_CentralPointLatitude_get(BaseGCS* p) { return Cs(p).CentralPointLatitude; }
    internal static void cs_geocoord_wrap__BaseGCS_CentralPointLatitude_set(BaseGCS* p, double value) { Edit(p, cs => cs.CentralPointLatitude = value); }
    internal static double cs_geocoord_wrap__BaseGCS_Azimuth_get(BaseGCS* p) { return Cs(p).Azimuth; }
    internal static void cs_geocoord_wrap__BaseGCS_Azimuth_set(BaseGCS* p, double value) { Edit(p, cs => cs.Azimuth = value); }
    internal static double cs_geocoord_wrap__BaseGCS_GeoidSeparation_get(BaseGCS* p) { return Cs(p).GeoidSeparation; }
    internal static void cs_geocoord_wrap__BaseGCS_GeoidSeparation_set(BaseGCS* p, double value) { Edit(p, cs => cs.GeoidSeparation = value); }
    internal static double cs_geocoord_wrap__BaseGCS_ElevationAboveGeoid_get(BaseGCS* p) { return Cs(p).ElevationAboveGeoid; }
    internal static void cs_geocoord_wrap__BaseGCS_ElevationAboveGeoid_set(BaseGCS* p, double value) { Edit(p, cs => cs.ElevationAboveGeoid = value); }
    internal static int cs_geocoord_wrap__BaseGCS_cs_UTMZone_get(BaseGCS* p) { return Math.Abs(Cs(p).UTMZone); }
    internal static void cs_geocoord_wrap__BaseGCS_cs_UTMZone_set(BaseGCS* p, int value) { Edit(p, cs => cs.UTMZone = value); }
    internal static int cs_geocoord_wrap__BaseGCS_cs_Hemisphere_get(BaseGCS* p) { return Cs(p).Hemisphere; }
    internal static void cs_geocoord_wrap__BaseGCS_cs_Hemisphere_set(BaseGCS* p, int value) { Edit(p, cs => cs.Hemisphere = value); }
    internal static int cs_geocoord_wrap__BaseGCS_Quadrant_get(BaseGCS* p) { return Cs(p).Quadrant; }
    internal static void cs_geocoord_wrap__BaseGCS_Quadrant_set(BaseGCS* p, int value) { Edit(p, cs => cs.Quadrant = value); }
    internal static int cs_geocoord_wrap__BaseGCS_DanishSys34Region_get(BaseGCS* p) { return Cs(p).DanishSys34Region; }
    internal static void cs_geocoord_wrap__BaseGCS_DanishSys34Region_set(BaseGCS* p, int value) { Edit(p, cs => cs.DanishSys34Region = value); }
    internal static double cs_geocoord_wrap__BaseGCS_Point1Longitude_get(BaseGCS* p) { return Cs(p).Point1Longitude; }
    internal static void cs_geocoord_wrap__BaseGCS_Point1Longitude_set(BaseGCS* p, double value) { Edit(p, cs => cs.Point1Longitude = value); }
    internal static double cs_geocoord_wrap__BaseGCS_Point1Latitude_get(BaseGCS* p) { return Cs(p).Point1Latitude; }
    internal static void cs_geocoord_wrap__BaseGCS_Point1Latitude_set(BaseGCS* p, double value) { Edit(p, cs => cs.Point1Latitude = value); }
    internal static double cs_geocoord_wrap__BaseGCS_Point2Longitude_get(BaseGCS* p) { return Cs(p).Point2Longitude; }
    internal static void cs_geocoord_wrap__BaseGCS_Point2Longitude_set(BaseGCS* p, double value) { Edit(p, cs => cs.Point2Longitude = value); }
    internal static double cs_geocoord_wrap__BaseGCS_Point2Latitude_get(BaseGCS* p) { return Cs(p).Point2Latitude; }
    internal static void cs_geocoord_wrap__BaseGCS_Point2Latitude_set(BaseGCS* p, double value) { Edit(p, cs => cs.Point2Latitude = value); }
    internal static double cs_geocoord_wrap__BaseGCS_AffineA0_get(BaseGCS* p) { return Cs(p).Affine[0]; }
    internal static void cs_geocoord_wrap__BaseGCS_AffineA0_set(BaseGCS* p, double value) { Edit(p, cs => cs.Affine[0] = value); }
    internal static double cs_geocoord_wrap__BaseGCS_AffineA1_get(BaseGCS* p) { return Cs(p).Affine[1]; }
    internal static void cs_geocoord_wrap__BaseGCS_AffineA1_set(BaseGCS* p, double value) { Edit(p, cs => cs.Affine[1] = value); }
    internal static double cs_geocoord_wrap__BaseGCS_AffineA2_get(BaseGCS* p) { return Cs(p).Affine[2]; }
    internal static void cs_geocoord_wrap__BaseGCS_AffineA2_set(BaseGCS* p, double value) { Edit(p, cs => cs.Affine[2] = value); }
    internal static double cs_geocoord_wrap__BaseGCS_AffineB0_get(BaseGCS* p) { return Cs(p).Affine[3]; }
    internal static void cs_geocoord_wrap__BaseGCS_AffineB0_set(BaseGCS* p, double value) { Edit(p, cs => cs.Affine[3] = value); }
    internal static double cs_geocoord_wrap__BaseGCS_AffineB1_get(BaseGCS* p) { return Cs(p).Affine[4]; }
    internal static void cs_geocoord_wrap__BaseGCS_AffineB1_set(BaseGCS* p, double value) { Edit(p, cs => cs.Affine[4] = value); }
    internal static double cs_geocoord_wrap__BaseGCS_AffineB2_get(BaseGCS* p) { return Cs(p).Affine[5]; }
    internal static void cs_geocoord_wrap__BaseGCS_AffineB2_set(BaseGCS* p, double value) { Edit(p, cs => cs.Affine[5] = value); }
    internal static bool cs_geocoord_wrap__BaseGCS_reprjelev_get(BaseGCS* p) { return Cs(p).ReprojectElevation; }
    internal static void cs_geocoord_wrap__BaseGCS_reprjelev_set(BaseGCS* p, bool value) { Cs(p).ReprojectElevation = value; }
    internal static bool cs_geocoord_wrap__BaseGCS_CanEdit_get(BaseGCS* p) { return Cs(p).CanEdit; }
    internal static void cs_geocoord_wrap__BaseGCS_CanEdit_set(BaseGCS* p, bool value) { Cs(p).CanEdit = value; }
    internal static bool cs_geocoord_wrap__BaseGCS_IsNAD27(BaseGCS* p) { return "NAD27" == Cs(p).DatumName; }
    internal static bool cs_geocoord_wrap__BaseGCS_IsNAD83(BaseGCS* p) { return "NAD83" == Cs(p).DatumName; }
    internal static Library* cs_geocoord_wrap__BaseGCS_SourceLibrary_get(BaseGCS* p) { Cs(p); return GcsDictionary.SystemLibrary; }

    /// <summary>A null transformer clears the local transform (identity).</summary>
    internal static void cs_geocoord_wrap__BaseGCS_LocalTransformer_set(BaseGCS* p, LocalTransformer* transformer)
    {
        CsDef cs = Cs(p);
        cs.Local = null == transformer ? null : *transformer;
        if (null != transformer)
            System.Runtime.InteropServices.Marshal.FreeHGlobal((IntPtr)transformer);
    }

    /// <summary>A Helmert transformer: scale, rotation (degrees) and the x, y, z offsets, as an affine. The setter that receives it takes it over.</summary>
    internal static LocalTransformer* cs_geocoord_wrap__newAffineLocalTransformer(double scale, double rotation, double dx, double dy, double dz)
    {
        LocalTransformer* t = (LocalTransformer*)System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(LocalTransformer));
        double radians = rotation * Math.PI / 180.0;
        t->m_a0 = dx;
        t->m_a1 = scale * Math.Cos(radians);
        t->m_a2 = -scale * Math.Sin(radians);
        t->m_b0 = dy;
        t->m_b1 = scale * Math.Sin(radians);
        t->m_b2 = scale * Math.Cos(radians);
        return t;
    }
    #endregion

    #region Library
    internal static Library* cs_geocoord_wrap__Library_GetSystemLibrary() { return GcsDictionary.SystemLibrary; }

    /// <summary>Key of the library's system at index, or null past the last one.</summary>
    internal static string cs_geocoord_wrap__Library_GetCSName(Library* library, int index)
    {
        List<CsDef> systems = GcsDictionary.FromLibrary(library).Systems;
        return index >= 0 && index < systems.Count ? systems[index].Key : null;
    }
    #endregion

    #region GeoDatum
    private static string Text(sbyte* chars) { return new string(chars).TrimEnd('\0'); }

    internal static Datum* cs_geocoord_wrap__GeoDatum_FromName(string name)
    {
        DatumDef d = GcsDictionary.Instance.FindDatum(name);
        return null == d ? null : NativeHeap.Alloc<Datum>(d);
    }
    internal static Datum* cs_geocoord_wrap__GeoDatum_CopyCtor(Datum* p) { return NativeHeap.Alloc<Datum>(Dt(p).Copy()); }
    internal static void cs_geocoord_wrap__GeoDatum_DeleteMe(Datum* p) { NativeHeap.Free(p); }
    /// <summary>A datum from a definition record; its Error is 1 when the record names an ellipsoid the library lacks.</summary>
    internal static Datum* cs_geocoord_wrap__GeoDatum_InstanceConstructor(cs_Dtdef_* def, Library* library)
    {
        if (null == def)
            return null;
        GcsDictionary.FromLibrary(library);
        DatumDef d = new DatumDef { Name = Text(def->key_nm), EllipsoidName = Text(def->ell_knm), Description = Text(def->name), Source = Text(def->source), EPSG = def->epsgNbr, Method = def->to84_via };
        d.ToWgs84 = new double[] { def->delta_X, def->delta_Y, def->delta_Z, def->rot_X, def->rot_Y, def->rot_Z, def->bwscale };
        d.Error = null == GcsDictionary.Instance.FindEllipsoid(d.EllipsoidName) ? 1 : 0;
        return NativeHeap.Alloc<Datum>(d);
    }
    internal static int cs_geocoord_wrap__GeoDatum_ErrorGet(Datum* p) { return Dt(p).Error; }
    internal static char* cs_geocoord_wrap__GeoDatum_NameGet(Datum* p) { DatumDef d = Dt(p); return d.Str("name", d.Name); }
    internal static char* cs_geocoord_wrap__GeoDatum_DescriptionGet(Datum* p) { DatumDef d = Dt(p); return d.Str("desc", d.Description); }
    internal static char* cs_geocoord_wrap__GeoDatum_SourceGet(Datum* p) { DatumDef d = Dt(p); return d.Str("source", d.Source); }
    internal static int cs_geocoord_wrap__GeoDatum_EllipsoidCodeGet(Datum* p) { EllipsoidDef e = Dt(p).Ellipsoid; return null == e ? 0 : e.Code; }
    internal static void cs_geocoord_wrap__GeoDatum_EllipsoidCodeSet(Datum* p, int value)
    {
        EllipsoidDef e = GcsDictionary.Instance.Ellipsoids.Find(x => x.Code == value);
        if (null != e)
            Dt(p).EllipsoidName = e.Name;
    }
    internal static char* cs_geocoord_wrap__GeoDatum_EllipsoidNameGet(Datum* p) { DatumDef d = Dt(p); return d.Str("ellipsoid", d.EllipsoidName); }
    internal static char* cs_geocoord_wrap__GeoDatum_EllipsoidDescriptionGet(Datum* p) { DatumDef d = Dt(p); return d.Str("ellipsoidDesc", null == d.Ellipsoid ? "" : d.Ellipsoid.Description); }
    internal static char* cs_geocoord_wrap__GeoDatum_EllipsoidSourceGet(Datum* p) { DatumDef d = Dt(p); return d.Str("ellipsoidSource", null == d.Ellipsoid ? "" : d.Ellipsoid.Source); }
    internal static int cs_geocoord_wrap__GeoDatum_Method_get(Datum* p) { return Dt(p).Method; }
    internal static void cs_geocoord_wrap__GeoDatum_Method_set(Datum* p, WGS84ConvertCode value) { Dt(p).Method = (int)value; }
    internal static double cs_geocoord_wrap__GeoDatum_Scale_get(Datum* p) { return Dt(p).ToWgs84[6]; }
    internal static void cs_geocoord_wrap__GeoDatum_Scale_set(Datum* p, double value) { Dt(p).ToWgs84[6] = value; }
    internal static int cs_geocoord_wrap__GeoDatum_EPSGCodeGet(Datum* p) { return Dt(p).EPSG; }
    internal static Library* cs_geocoord_wrap__GeoDatum_SourceLibraryGet(Datum* p) { return Dt(p).SourceLibrary; }
    internal static double cs_geocoord_wrap__GeoDatum_EllipsoidPolarRadiusGet(Datum* p) { return Dt(p).Ellipsoid.PolarRadius; }
    internal static double cs_geocoord_wrap__GeoDatum_EllipsoidEquatorialRadiusGet(Datum* p) { return Dt(p).Ellipsoid.EquatorialRadius; }
    internal static double cs_geocoord_wrap__GeoDatum_EllipsoidEccentricityGet(Datum* p) { return Dt(p).Ellipsoid.Eccentricity; }

    /// <summary>0 when added; 1 when the library already holds a datum of that name, 2 when its ellipsoid is unknown.</summary>
    internal static int cs_geocoord_wrap__GeoDatum_AddToLibrary(Datum* p)
    {
        DatumDef d = Dt(p);
        if (null != GcsDictionary.Instance.FindDatum(d.Name))
            return 1;
        if (null == d.Ellipsoid)
            return 2;
        DatumDef added = d.Copy();
        added.Code = GcsDictionary.Instance.Datums.Count + 1;
        GcsDictionary.Instance.Datums.Add(added);
        return 0;
    }

    /// <summary>Replaces the library's datum of this name by the replacement's definition; 1 when there is none.</summary>
    internal static int cs_geocoord_wrap__GeoDatum_ReplaceInLibrary(Datum* p, Datum* replacement)
    {
        List<DatumDef> datums = GcsDictionary.Instance.Datums;
        int index = datums.FindIndex(x => x.Name == Dt(p).Name);
        if (index < 0)
            return 1;
        DatumDef copy = Dt(replacement).Copy();
        copy.Code = datums[index].Code;
        datums[index] = copy;
        return 0;
    }
    #endregion

    #region GeoEllipsoid
    internal static Ellipsoid* cs_geocoord_wrap__GeoEllipsoid_FromName(string name)
    {
        EllipsoidDef e = GcsDictionary.Instance.FindEllipsoid(name);
        return null == e ? null : NativeHeap.Alloc<Ellipsoid>(e);
    }
    internal static Ellipsoid* cs_geocoord_wrap__GeoEllipsoid_CopyCtor(Ellipsoid* p) { return NativeHeap.Alloc<Ellipsoid>(El(p).Copy()); }
    internal static void cs_geocoord_wrap__GeoEllipsoid_DeleteMe(Ellipsoid* p) { NativeHeap.Free(p); }
    /// <summary>An ellipsoid from a definition record; its Error is 1 when the radii are not positive.</summary>
    internal static Ellipsoid* cs_geocoord_wrap__GeoEllipsoid_InstanceConstructor(cs_Eldef_* def, Library* library)
    {
        if (null == def)
            return null;
        GcsDictionary.FromLibrary(library);
        EllipsoidDef e = new EllipsoidDef { Name = Text(def->key_nm), Description = Text(def->name), Source = Text(def->source), EquatorialRadius = def->e_rad, PolarRadius = def->p_rad, EPSG = def->epsgNbr };
        e.Error = (def->e_rad > 0 && def->p_rad > 0) ? 0 : 1;
        return NativeHeap.Alloc<Ellipsoid>(e);
    }
    internal static int cs_geocoord_wrap__GeoEllipsoid_ErrorGet(Ellipsoid* p) { return El(p).Error; }
    internal static char* cs_geocoord_wrap__GeoEllipsoid_NameGet(Ellipsoid* p) { EllipsoidDef e = El(p); return e.Str("name", e.Name); }
    internal static char* cs_geocoord_wrap__GeoEllipsoid_DescriptionGet(Ellipsoid* p) { EllipsoidDef e = El(p); return e.Str("desc", e.Description); }
    internal static char* cs_geocoord_wrap__GeoEllipsoid_SourceGet(Ellipsoid* p) { EllipsoidDef e = El(p); return e.Str("source", e.Source); }
    internal static double cs_geocoord_wrap__GeoEllipsoid_PolarRadiusGet(Ellipsoid* p) { return El(p).PolarRadius; }
    internal static void cs_geocoord_wrap__GeoEllipsoid_PolarRadiusSet(Ellipsoid* p, double value) { El(p).PolarRadius = value; }
    internal static double cs_geocoord_wrap__GeoEllipsoid_EquatorialRadiusGet(Ellipsoid* p) { return El(p).EquatorialRadius; }
    internal static void cs_geocoord_wrap__GeoEllipsoid_EquatorialRadiusSet(Ellipsoid* p, double value) { El(p).EquatorialRadius = value; }
    internal static double cs_geocoord_wrap__GeoEllipsoid_EccentricityGet(Ellipsoid* p) { return El(p).Eccentricity; }
    internal static int cs_geocoord_wrap__GeoEllipsoid_EPSGCodeGet(Ellipsoid* p) { return El(p).EPSG; }

    internal static int cs_geocoord_wrap__GeoEllipsoid_AddToLibrary(Ellipsoid* p)
    {
        EllipsoidDef e = El(p);
        if (null != GcsDictionary.Instance.FindEllipsoid(e.Name))
            return 1;
        EllipsoidDef added = e.Copy();
        added.Code = GcsDictionary.Instance.Ellipsoids.Count + 1;
        GcsDictionary.Instance.Ellipsoids.Add(added);
        return 0;
    }

    internal static int cs_geocoord_wrap__GeoEllipsoid_ReplaceInLibrary(Ellipsoid* p, Ellipsoid* replacement)
    {
        List<EllipsoidDef> ellipsoids = GcsDictionary.Instance.Ellipsoids;
        int index = ellipsoids.FindIndex(x => x.Name == El(p).Name);
        if (index < 0)
            return 1;
        EllipsoidDef copy = El(replacement).Copy();
        copy.Code = ellipsoids[index].Code;
        ellipsoids[index] = copy;
        return 0;
    }
    #endregion
}
