using System;
using System.Collections.Generic;
using System.Linq;
using Bentley.DTM;
using Bentley.DTM.Internal;
using Bentley.Geometry;

namespace Bentley.Civil.DTM.Extension
    {
    using DTM = global::Bentley.Civil.DTM.DTM;

    public static partial class CivilDTM
        {
        /// <summary>
        /// Calls the delegate for each source feature of the DTM, in the order they were added, until it returns
        /// false. With includeDeleted the features marked deleted (not yet purged) are browsed too.
        /// </summary>
        unsafe public static void BrowseAllSourceFeatures (DTM dtm, bool includeDeleted, DTMBrowseSourceFeatureDelegate hdl, object userP)
            {
            if (null == dtm)
                throw Bentley.Exceptions.ThrowingPolicy.Apply (new System.ArgumentNullException ("dtm"));
            if (null == hdl)
                throw Bentley.Exceptions.ThrowingPolicy.Apply (new System.ArgumentNullException ("hdl"));
            IBcDTM* dtmP = (IBcDTM*)dtm.ExternalHandle;
            List<TinModel.Feature> features = NativeHandle.Model (dtmP).Features.Where (f => includeDeleted || !f.Deleted).ToList ();
            DTMSourceFeatureInfo info = new DTMSourceFeatureInfo (dtmP);
            for (int i = 0; i < features.Count; i++)
                {
                info.InitSourceFeatureInfo (i, (DTMFeatureType)features[i].Type, DTMLibraryMethods.FeatureId (features[i].Id), features[i].UserTag);
                if (!hdl (info, userP))
                    return;
                }
            }

        /// <summary>
        /// Writes the DTM as a .dtm file, read back whole by DTM.ImportFromInroadsDtmFile.
        /// </summary>
        public static void ExportToInroadsDtmFile (DTM dtm, string fileName, string surfaceName, string description)
            {
            if (null == dtm)
                throw Bentley.Exceptions.ThrowingPolicy.Apply (new System.ArgumentNullException ("dtm"));
            if (string.IsNullOrEmpty (fileName))
                throw Bentley.Exceptions.ThrowingPolicy.Apply (new System.ArgumentNullException ("fileName"));
            dtm.ExportToDtmFile (fileName);
            }
        }
    }

namespace Bentley.DTM.Internal
    {
    /// <summary>
    /// The engine library's feature-upkeep calls, done on the managed model behind the IBcDTM handle. Each
    /// returns 0, or 1 with the engine's error set.
    /// </summary>
    internal static unsafe class DTMLibraryMethods
        {
        internal static Bentley.Civil.DTM.DTMFeatureId FeatureId (long id)
            {
            return Bentley.Civil.DTM.DTMFeatureId.FromString (id.ToString (System.Globalization.CultureInfo.InvariantCulture));
            }

        internal static void* bcMem_calloc (uint count, uint size)
            {
            return NativeMethods.bcMem_calloc (count, size);
            }

        internal static int dtmPtr_getBcDTMPointer (IBcDTM* dtm)
            {
            return NativeMethods.GetDtmHandle (dtm);
            }

        static int Retriangulate (TinModel model)
            {
            return model.State == TinModel.StateTin ? model.Triangulate () : TinModel.Ok ();
            }

        /// <summary>The boundary DTM's voids, holes and islands become this DTM's, which is triangulated again when it was.</summary>
        internal static int bcdtmVoidIslandClip_DTM (IBcDTM* dtm, IBcDTM* bndyDtm)
            {
            TinModel model = NativeHandle.Model (dtm), boundary = NativeHandle.Model (bndyDtm);
            List<TinModel.Feature> clips = boundary.LiveFeatures.Where (f => f.Type == TinModel.Void || f.Type == TinModel.Hole || f.Type == TinModel.Island).ToList ();
            if (clips.Count == 0)
                return TinModel.Fail (110, "Boundary DTM Has No Voids Or Islands");
            bool wasTin = model.State == TinModel.StateTin;
            foreach (TinModel.Feature f in clips)
                model.AddFeature (f.Type, f.UserTag, f.Points);
            return wasTin ? model.Triangulate () : TinModel.Ok ();
            }

        internal static int dtmModifyUserTagAllFeatures (IBcDTM* dtm, long userTag)
            {
            foreach (TinModel.Feature f in NativeHandle.Model (dtm).LiveFeatures)
                f.UserTag = userTag;
            return TinModel.Ok ();
            }

        internal static int dtmAppend (IBcDTM* dtm, IBcDTM* dtmToAppend)
            {
            return unsafeNative.bcdtmObject_appendDtmObject (dtm, dtmToAppend);
            }

        internal static int dtmMerge (IBcDTM* dtm, IBcDTM* dtmToMerge)
            {
            return unsafeNative.bcdtmObject_mergeDTMObject (dtm, dtmToMerge);
            }

        /// <summary>The random points become point features of at most maxNumPerFeature points, with the user tag.</summary>
        internal static int dtmPointFeatureFromPoints (IBcDTM* dtm, long userTag, int maxNumPerFeature)
            {
            if (maxNumPerFeature <= 0)
                return TinModel.Fail (111, "Invalid Number Of Points Per Feature");
            TinModel model = NativeHandle.Model (dtm);
            List<DPoint3d> points = new List<DPoint3d> (model.RandomPoints);
            model.RandomPoints.Clear ();
            for (int i = 0; i < points.Count; i += maxNumPerFeature)
                model.AddFeature (TinModel.PointFeature, userTag, points.Skip (i).Take (maxNumPerFeature).ToArray ());
            return TinModel.Ok ();
            }

        static bool Inside (DPoint3d[] outer, DPoint3d[] inner)
            {
            return inner.All (p => TinModel.InPolygon (outer, p.x, p.y));
            }

        /// <summary>Voids inside other voids are dropped, and islands that lie in no void.</summary>
        internal static int dtmResolveVoidsAndIslands (IBcDTM* dtm)
            {
            TinModel model = NativeHandle.Model (dtm);
            List<TinModel.Feature> voids = model.LiveFeatures.Where (f => f.Type == TinModel.Void).ToList ();
            foreach (TinModel.Feature v in voids)
                if (voids.Any (o => o != v && !o.Deleted && Inside (o.Points, v.Points)))
                    v.Deleted = true;
            foreach (TinModel.Feature i in model.LiveFeatures.Where (f => f.Type == TinModel.Island).ToList ())
                if (!voids.Any (v => !v.Deleted && Inside (v.Points, i.Points)))
                    i.Deleted = true;
            return Retriangulate (model);
            }

        /// <summary>Drops deleted features, repeated vertices of features, linear features left with fewer than two points and repeated random points.</summary>
        internal static int dtmDtm_clean (IBcDTM* dtm)
            {
            TinModel model = NativeHandle.Model (dtm);
            model.Features.RemoveAll (f => f.Deleted);
            foreach (TinModel.Feature f in model.Features)
                f.Points = f.Points.Where ((p, k) => k == 0 || p.DistanceXY (f.Points[k - 1]) > model.PointTolerance).ToArray ();
            model.Features.RemoveAll (f => TinModel.IsLinear (f.Type) && f.Points.Length < 2);
            List<DPoint3d> unique = model.RandomPoints.GroupBy (p => (Math.Round (p.x / model.PointTolerance), Math.Round (p.y / model.PointTolerance))).Select (g => g.First ()).ToList ();
            model.RandomPoints.Clear ();
            model.RandomPoints.AddRange (unique);
            return TinModel.Ok ();
            }

        internal static int bcdtmFeatureType_DeleteAllOccurrencesOfDtmFeatureType (IBcDTM* dtm, int dtmFeatureType)
            {
            return unsafeNative.bcdtmObject_deleteFeaturesByTypeDTMObject (dtm, dtmFeatureType);
            }

        /// <summary>Numbers the features not deleted 1, 2, ... in the order they were added.</summary>
        internal static int bcdtmFeature_assignFeatureIdsSourceFeatures (IBcDTM* dtm)
            {
            TinModel model = NativeHandle.Model (dtm);
            long id = 1;
            foreach (TinModel.Feature f in model.LiveFeatures)
                f.Id = id++;
            model.NextFeatureId = id;
            return TinModel.Ok ();
            }

        internal static int bcdtmModify_deleteFeaturesWithUserTag (IBcDTM* dtm, long userTag)
            {
            TinModel model = NativeHandle.Model (dtm);
            foreach (TinModel.Feature f in model.LiveFeatures.Where (f => f.UserTag == userTag).ToList ())
                f.Deleted = true;
            return Retriangulate (model);
            }

        /// <summary>Features of the type whose ends meet within the tolerance are joined into one, over and over.</summary>
        internal static int dtmFeature_joinNewFeatures (IBcDTM* dtm, int dtmFeatureType, int option1, int option2, double tol)
            {
            if (tol < 0)
                return TinModel.Fail (112, "Invalid Join Tolerance");
            TinModel model = NativeHandle.Model (dtm);
            bool joined = true;
            while (joined)
                {
                joined = false;
                List<TinModel.Feature> lines = model.LiveFeatures.Where (f => f.Type == dtmFeatureType).ToList ();
                for (int i = 0; i < lines.Count && !joined; i++)
                    for (int j = 0; j < lines.Count && !joined; j++)
                        {
                        if (i == j)
                            continue;
                        DPoint3d[] a = lines[i].Points, b = lines[j].Points;
                        DPoint3d[] joinedPoints = null;
                        if (a[a.Length - 1].DistanceXY (b[0]) <= tol)
                            joinedPoints = a.Concat (b.Skip (1)).ToArray ();
                        else if (a[a.Length - 1].DistanceXY (b[b.Length - 1]) <= tol)
                            joinedPoints = a.Concat (Enumerable.Reverse (b).Skip (1)).ToArray ();
                        if (joinedPoints != null)
                            {
                            lines[i].Points = joinedPoints;
                            lines[j].Deleted = true;
                            joined = true;
                            }
                        }
                }
            return Retriangulate (model);
            }

        internal static int dtmModify_OffsetDeltaElevation (IBcDTM* dtm, double offset)
            {
            return unsafeNative.bcdtmObject_deltaFeatureZCascDtmObject (dtm, 2, offset);
            }
        }
    }
