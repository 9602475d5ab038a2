using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Bentley.Geometry;

namespace Bentley.DTM
{
    /// <summary>
    /// The engine's entry points that DTM calls. The engine itself is not here: each entry point does its work on
    /// the managed TinModel behind the IBcDTM handle. Calls return 0 for success, else 1 with the error kept for
    /// bcdtmObject_getDTMReportMP and DTMException.CheckForErrorStatus.
    /// </summary>
    public static unsafe class unsafeNative
    {
        public static IBcDTM* bccivildtm_createByDTM ()
        {
            return NativeHandle.Alloc<IBcDTM> (new TinModel ());
        }

        public static IBcDTM* bccivildtm_createByDTM (int iniPoint, int incPoint)
        {
            TinModel model = new TinModel ();
            model.InitialPoints = iniPoint;
            model.IncrementPoints = incPoint;
            return NativeHandle.Alloc<IBcDTM> (model);
        }

        /// <summary>The handles carry no engine structures (DTM.GetHandles gives none), so an empty model is made.</summary>
        public static IBcDTM* bccivildtm_createByHandlesAndSetSt (Bentley.Civil.DTM.DTMHandles handles)
        {
            return NativeHandle.Alloc<IBcDTM> (new TinModel ());
        }

        internal static IBcDTM* CreateFromModel (TinModel model)
        {
            return NativeHandle.Alloc<IBcDTM> (model);
        }

        public static void bccivildtm_release (IBcDTM* dtm)
        {
            NativeHandle.Free (dtm);
        }

        public static void* bccivildtm_allocateMemoryForArraySt (uint size)
        {
            return (void*)Marshal.AllocHGlobal ((IntPtr)size);
        }

        public static void bccivildtm_freeMemoryForArraySt (void* memory)
        {
            Marshal.FreeHGlobal ((IntPtr)memory);
        }

        public static int bcdtmObject_getStateConstDTMP (IBcDTM* dtm)
        {
            return NativeHandle.Model (dtm).State;
        }

        public static int bcdtmObject_triangulateDTMObject (IBcDTM* dtm, CleanUpOptions options)
        {
            return NativeHandle.Model (dtm).Triangulate ();
        }

        /// <summary>The status of the last call on this thread.</summary>
        public static int bcdtmObject_getDTMReportMP (IBcDTM* dtm)
        {
            return TinModel.LastStatus;
        }

        public static int bcdtmList_testForEmptyDataStructureDTM (IBcDTM* dtm)
        {
            TinModel model = NativeHandle.Model (dtm);
            return model.State == TinModel.StateTin && model.Triangles.Count > 0 ? 0 : 1;
        }

        public static int bcdtmObject_setMaximumTinHullSideCCP (IBcDTM* dtm, double pointTol, double lineTol, int edgeOption, double maxSide)
        {
            if (pointTol < 0 || lineTol < 0)
                return TinModel.Fail (10, "Invalid Tolerance");
            if (edgeOption < 1 || edgeOption > 4)
                return TinModel.Fail (11, "Invalid Edge Option");
            TinModel model = NativeHandle.Model (dtm);
            model.PointTolerance = pointTol;
            model.LineTolerance = lineTol;
            model.EdgeOption = edgeOption;
            model.MaxSide = maxSide;
            return TinModel.Ok ();
        }

        public static int bcdtmObject_getNumberOfPointsDTMObject (IBcDTM* dtm)
        {
            return NativeHandle.Model (dtm).PointCount;
        }

        public static int bcdtmObject_getNumberOfLinesDTMObject (IBcDTM* dtm)
        {
            return NativeHandle.Model (dtm).LineCount;
        }

        public static int bcdtmObject_getNumberOfTrianglesDTMObject (IBcDTM* dtm)
        {
            TinModel model = NativeHandle.Model (dtm);
            return model.State == TinModel.StateTin ? model.Triangles.Count : 0;
        }

        static int DeleteWhere (IBcDTM* dtm, Func<TinModel.Feature, bool> match, string what)
        {
            TinModel model = NativeHandle.Model (dtm);
            List<TinModel.Feature> found = model.LiveFeatures.Where (match).ToList ();
            if (found.Count == 0)
                return TinModel.Fail (20, what + " Not Found");
            foreach (TinModel.Feature f in found)
                f.Deleted = true;
            return Retriangulate (model);
        }

        /// <summary>A triangulated model is triangulated again after its features change.</summary>
        static int Retriangulate (TinModel model)
        {
            if (model.State == TinModel.StateTin)
                return model.Triangulate ();
            return TinModel.Ok ();
        }

        public static int bcdtmObject_deleteFeatureByLnPntDTMObject (IBcDTM* dtm, long id)
        {
            return DeleteWhere (dtm, f => f.Id == id, "Feature Id " + id);
        }

        public static int bcdtmObject_deleteFeaturesByArrayDTMObject (IBcDTM* dtm, long* ids, int count)
        {
            HashSet<long> set = new HashSet<long> ();
            for (int i = 0; i < count; i++)
                set.Add (ids[i]);
            return DeleteWhere (dtm, f => set.Contains (f.Id), "Feature Ids");
        }

        public static int bcdtmObject_deleteFeatureByUserTagDTMObject (IBcDTM* dtm, long userTag)
        {
            return DeleteWhere (dtm, f => f.UserTag == userTag, "Feature User Tag " + userTag);
        }

        public static int bcdtmObject_deleteFeaturesByTypeDTMObject (IBcDTM* dtm, int featureType)
        {
            TinModel model = NativeHandle.Model (dtm);
            foreach (TinModel.Feature f in model.LiveFeatures.Where (f => f.Type == featureType).ToList ())
                f.Deleted = true;
            return Retriangulate (model);
        }

        public static int bcdtmObject_removeRectangularHullDtmObject (IBcDTM* dtm)
        {
            TinModel model = NativeHandle.Model (dtm);
            foreach (TinModel.Feature f in model.LiveFeatures.Where (f => f.Type == TinModel.Hull).ToList ())
                f.Deleted = true;
            return Retriangulate (model);
        }

        public static int bcdtmObject_removeNoneHullLinesRectangularHullDtmObject (IBcDTM* dtm)
        {
            TinModel model = NativeHandle.Model (dtm);
            foreach (TinModel.Feature f in model.LiveFeatures.Where (f => f.Type == TinModel.GraphicBreak).ToList ())
                f.Deleted = true;
            return Retriangulate (model);
        }

        /// <summary>The merged DTM replaces this one where it has triangles; the rest of this one stays.</summary>
        public static int bcdtmObject_mergeDTMObject (IBcDTM* dtm, IBcDTM* other)
        {
            TinModel model = NativeHandle.Model (dtm), source = NativeHandle.Model (other);
            if (source.State != TinModel.StateTin)
                return TinModel.Fail (30, "Merge DTM Not Triangulated");
            List<DPoint3d> kept = model.Vertices.Where (v => source.FindTriangle (v.x, v.y, out _, out _, out _) < 0).ToList ();
            return MergeInto (model, source, kept);
        }

        public static int bcdtmObject_mergeAdjacentDTMObject (IBcDTM* dtm, IBcDTM* other)
        {
            TinModel model = NativeHandle.Model (dtm), source = NativeHandle.Model (other);
            if (source.State != TinModel.StateTin)
                return TinModel.Fail (30, "Merge DTM Not Triangulated");
            return MergeInto (model, source, new List<DPoint3d> (model.Vertices));
        }

        static int MergeInto (TinModel model, TinModel source, List<DPoint3d> kept)
        {
            model.RandomPoints.Clear ();
            model.RandomPoints.AddRange (kept);
            model.RandomPoints.AddRange (source.Vertices);
            foreach (TinModel.Feature f in model.Features.Where (f => !f.Deleted && f.Type == TinModel.Hull))
                f.Deleted = true;
            foreach (TinModel.Feature f in source.LiveFeatures.Where (f => TinModel.IsLinear (f.Type) && f.Type != TinModel.Hull))
                model.AddFeature (f.Type, f.UserTag, f.Points);
            return model.Triangulate ();
        }

        public static int bcdtmObject_deltaFeatureZCascDtmObject (IBcDTM* dtm, int mode, double elevation)
        {
            NativeHandle.Model (dtm).ApplyToAllPoints (p => new DPoint3d (p.x, p.y, p.z + elevation));
            return TinModel.Ok ();
        }

        public static int bcdtmObject_refineForCatchmentsDTMObject (IBcDTM* dtm, double minLowPointDepth, double xMin, double yMin, double xMax, double yMax)
        {
            return TinModel.Fail (40, "Catchment Refinement Not Available");
        }

        public static int bcdtmObject_refineForCatchmentAnalysisDTMObject (IBcDTM* dtm, double minLowPointDepth)
        {
            return TinModel.Fail (40, "Catchment Refinement Not Available");
        }

        /// <summary>Appends the other DTM's data and, when both are triangulated, its triangles, without retriangulating.</summary>
        public static int bcdtmObject_appendDtmObject (IBcDTM* dtm, IBcDTM* other)
        {
            TinModel model = NativeHandle.Model (dtm), source = NativeHandle.Model (other);
            bool bothTin = model.State == TinModel.StateTin && source.State == TinModel.StateTin;
            model.RandomPoints.AddRange (source.RandomPoints);
            foreach (TinModel.Feature f in source.LiveFeatures)
                model.AddFeature (f.Type, f.UserTag, f.Points);
            if (bothTin)
            {
                int offset = model.Vertices.Count;
                model.Vertices.AddRange (source.Vertices);
                model.Triangles.AddRange (source.Triangles.Select (t => new[] { t[0] + offset, t[1] + offset, t[2] + offset }));
                model.State = TinModel.StateTin;
            }
            return TinModel.Ok ();
        }

        public static int bcdtmObject_changeUnitsOfDTMObject (IBcDTM* dtm, double xyFactor, double zFactor)
        {
            if (xyFactor <= 0 || zFactor <= 0)
                return TinModel.Fail (50, "Invalid Unit Conversion Factor");
            NativeHandle.Model (dtm).ApplyToAllPoints (p => new DPoint3d (p.x * xyFactor, p.y * xyFactor, p.z * zFactor));
            return TinModel.Ok ();
        }

        public static int bcdtmObject_transformDtmObject (IBcDTM* dtm, DTransform3d transform)
        {
            NativeHandle.Model (dtm).ApplyToAllPoints (p => transform.Multiply (p));
            return TinModel.Ok ();
        }

        /// <summary>Flag 1 drops the deleted features for good; flag 2 drops features with errors (fewer than two points).</summary>
        public static int bcdtmObject_freeDTMObjectMemories (IBcDTM* dtm, uint flags)
        {
            TinModel model = NativeHandle.Model (dtm);
            if ((flags & 1) != 0)
                model.Features.RemoveAll (f => f.Deleted);
            if ((flags & 2) != 0)
                model.Features.RemoveAll (f => TinModel.IsLinear (f.Type) && f.Points.Length < 2);
            return TinModel.Ok ();
        }

        public static int bcdtmObject_convertStateToDataCDO (IBcDTM* dtm)
        {
            TinModel model = NativeHandle.Model (dtm);
            if (model.State == TinModel.StateTin)
            {
                // The TIN's vertices that no feature holds become random points again.
                HashSet<(double, double)> featurePoints = new HashSet<(double, double)> (model.LiveFeatures.SelectMany (f => f.Points).Select (p => (p.x, p.y)));
                model.RandomPoints.Clear ();
                model.RandomPoints.AddRange (model.Vertices.Where (v => !featurePoints.Contains ((v.x, v.y))));
                model.Vertices.Clear ();
                model.Triangles.Clear ();
                model.State = TinModel.StateData;
            }
            return TinModel.Ok ();
        }

        public static int bcdtmObject_setMemoryAllocationParametersOfDTMObject (IBcDTM* dtm, int initialPointSize, int incrementalPointSize)
        {
            if (initialPointSize <= 0 || incrementalPointSize <= 0)
                return TinModel.Fail (60, "Invalid Memory Allocation Parameters");
            TinModel model = NativeHandle.Model (dtm);
            model.InitialPoints = initialPointSize;
            model.IncrementPoints = incrementalPointSize;
            return TinModel.Ok ();
        }

        /// <summary>
        /// Sets the function that saves the DTM for the handle's owner (a DTM kept in an element, say); it is
        /// given the handle and returns 0 when saved.
        /// </summary>
        public static void bcdtmObject_setSaveFunction (IBcDTM* dtm, Func<IntPtr, int> saveFunction)
        {
            NativeHandle.Model (dtm).SaveFunction = saveFunction;
        }

        /// <summary>Saves the model through its owner's save function, else to the file it was read from.</summary>
        public static int bcdtmObject_saveDtmObject (IBcDTM* dtm, int mode)
        {
            TinModel model = NativeHandle.Model (dtm);
            if (model.SaveFunction != null)
                return model.SaveFunction ((IntPtr)dtm) == 0 ? TinModel.Ok () : TinModel.Fail (71, "DTM Owner Could Not Save It");
            if (model.FileName == null)
                return TinModel.Fail (70, "DTM Has No File To Save To");
            DtmFile.Write (model, model.FileName);
            return TinModel.Ok ();
        }
    }
}
