/*
 * Wraps a native terrain-model library for managed callers and builds the native input tables that
 * side-slope and slope-table operations use. The DTM operations in CivilDTM each read a DTM's
 * ExternalHandle as an IBcDTM pointer, make one native call, and pass its status to
 * DTMException.CheckForErrorStatus. Side-slope input is gathered first as managed
 * DTMSideSlopeInputPoint objects inside a DTMSideSlopeInput collection. The collection then copies
 * them, in list order, into a zeroed native DTM_SIDE_SLOPE_TABLE array. DTMSlopeTable copies its
 * elevation ranges into a native DTM_SLOPE_TABLE array in the same way.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using Bentley.Geometry;
using Bentley.DTM;
using Bentley.DTM.Internal;

namespace Bentley.Civil.DTM.Extension
    {
    using DTM = global::Bentley.Civil.DTM.DTM;

    // ---- Source Feature
    public class DTMSourceFeatureInfo
        {
        /// <summary>
        /// Keeps the native model pointer that the feature info belongs to; the feature fields stay
        /// at their defaults until InitSourceFeatureInfo fills them.
        /// </summary>
        unsafe internal DTMSourceFeatureInfo (IBcDTM * dtm)
            {
            m_dtm               = dtm;
            }

        /// <summary>
        /// Overwrites every feature field in one call, so the same instance can be filled again for
        /// each feature without a new allocation. The raw feature index is stored but has no public
        /// property.
        /// </summary>
        internal void InitSourceFeatureInfo (int dtmFeature, DTMFeatureType dtmFeatureType, DTMFeatureId dtmFeatureId, long dtmUserTag)
            {
            m_dtmFeature        = dtmFeature;
            m_dtmFeatureId      = dtmFeatureId;
            m_dtmFeatureType    = dtmFeatureType;
            m_dtmUserTag        = dtmUserTag;
            }

        /// <summary>
        /// Raw pointer into native memory; this object does not own it or release it.
        /// </summary>
        unsafe private IBcDTM * m_dtm;
        private int             m_dtmFeature;
        private DTMFeatureId    m_dtmFeatureId;
        private DTMFeatureType  m_dtmFeatureType;
        private long            m_dtmUserTag;

        public DTMFeatureType    DtmFeatureType
            {
            get { return m_dtmFeatureType; }
            }

        public DTMFeatureId      DtmFeatureId
            {
            get { return m_dtmFeatureId; }
            }

        public long              DtmUserTag
            {
            get { return m_dtmUserTag; }
            }
        }

    /// <summary>
    /// Adds to the source feature info the old and new feature IDs, which are kept as raw longs.
    /// </summary>
    public class DTMFeatureIDCallbackArgs : DTMSourceFeatureInfo
        {
        unsafe internal DTMFeatureIDCallbackArgs (IBcDTM * dtm): base (dtm)
            {
            }

        /// <summary>
        /// Sets only the ID pair. The inherited feature fields are set separately through
        /// InitSourceFeatureInfo.
        /// </summary>
        internal void InitFeatureIDCallbackArgs (long oldID, long newID)
            {
            m_oldID     = oldID;
            m_newID     = newID;
            }

        public DTMFeatureId OldID
            {
            // Builds a new DTMFeatureId from the stored long on each read rather than caching one.
            get { DTMFeatureId id = new DTMFeatureId (m_oldID); return id; }
            }

        public DTMFeatureId NewID
            {
            get { DTMFeatureId id = new DTMFeatureId (m_newID); return id; }
            }
        private long            m_oldID;
        private long            m_newID;
        }

    /// <summary>
    /// The return attribute marshals the bool as one byte, so a callback's true or false crosses
    /// into native code as a one-byte value rather than the default four-byte BOOL.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public delegate bool DTMBrowseSourceFeatureDelegate (DTMSourceFeatureInfo info, object oArg);
    [return: MarshalAs(UnmanagedType.U1)]
    public delegate bool DTMDynamicDtmFeatureBrowseDelegate (DTMDynamicFeatureType dtmFeatureType, DPoint3d [] dtmFeaturePoints, object oArg);
    [return: MarshalAs(UnmanagedType.U1)]
    public delegate bool DTMFeatureIDCallbackDelegate (DTMFeatureIDCallbackArgs args, object oArg);


    public static partial class CivilDTM
        {
        /// <summary>
        /// Clips the voids and islands of dtm against the boundary model bndyDtm, with both passed
        /// to native code as raw pointers.
        /// </summary>
        unsafe public static void VoidIslandClip (DTM dtm, DTM bndyDtm)
            {
            // Only bndyDtm gets an explicit null check, and the exception is passed through the
            // library's throwing policy before it is thrown. A null dtm fails when its
            // ExternalHandle is read.
            if (null == bndyDtm)
                throw Bentley.Exceptions.ThrowingPolicy.Apply(new System.ArgumentNullException("bndyDtm"));

            IBcDTM* dtmP = (IBcDTM*)dtm.ExternalHandle;
            IBcDTM* bndyDtmP = (IBcDTM*)bndyDtm.ExternalHandle;

            // A nonzero native status becomes an exception through CheckForErrorStatus, and the
            // same pattern holds for every wrapper below.
            DTMException.CheckForErrorStatus (DTMLibraryMethods.bcdtmVoidIslandClip_DTM(dtmP, bndyDtmP));
            }

        /// <summary>
        /// Applies one user tag to every feature in the model through a single native call.
        /// </summary>
        unsafe public static void SetUserTagForAllFeatures (DTM dtm, long userTag)
            {
            IBcDTM* dtmP = (IBcDTM*)dtm.ExternalHandle;
            DTMException.CheckForErrorStatus (DTMLibraryMethods.dtmModifyUserTagAllFeatures (dtmP, userTag));
            }

        /// <summary>
        /// The first model receives the data and the second supplies it. The argument order decides
        /// which model is changed.
        /// </summary>
        unsafe public static void Append (DTM dtm, DTM dtmToAppend)
            {
            IBcDTM* dtmP = (IBcDTM*)dtm.ExternalHandle;
            IBcDTM* dtmToAppendP = (IBcDTM*)dtmToAppend.ExternalHandle;
            DTMException.CheckForErrorStatus (DTMLibraryMethods.dtmAppend (dtmP, dtmToAppendP));
            }

        /// <summary>
        /// Same handle-and-status pattern as Append, but it calls the native merge routine instead
        /// of the append routine.
        /// </summary>
        unsafe public static void Merge (DTM dtm, DTM dtmToMerge)
            {
            IBcDTM* dtmP = (IBcDTM*)dtm.ExternalHandle;
            IBcDTM* dtmToMergeP = (IBcDTM*)dtmToMerge.ExternalHandle;
            DTMException.CheckForErrorStatus (DTMLibraryMethods.dtmMerge (dtmP, dtmToMergeP));
            }

        /// <summary>
        /// Groups loose points into point features of at most maxNumPerFeature points each, and
        /// each feature carries userTag.
        /// </summary>
        unsafe public static void ConvertPointsToPointFeatures (DTM dtm, long userTag, int maxNumPerFeature)
            {
            IBcDTM* dtmP = (IBcDTM*)dtm.ExternalHandle;
            DTMException.CheckForErrorStatus (DTMLibraryMethods.dtmPointFeatureFromPoints (dtmP, userTag, maxNumPerFeature));
            }

        unsafe public static void ResolveVoidsAndIslands (DTM dtm)
            {
            IBcDTM* dtmP = (IBcDTM*)dtm.ExternalHandle;
            DTMException.CheckForErrorStatus (DTMLibraryMethods.dtmResolveVoidsAndIslands (dtmP));
            }

        unsafe public static void Clean (DTM dtm)
            {
            IBcDTM* dtmP = (IBcDTM*)dtm.ExternalHandle;
            DTMException.CheckForErrorStatus (DTMLibraryMethods.dtmDtm_clean (dtmP));
            }

        /// <summary>
        /// Passes false as the extra flag argument, so callers that do not care about it get the
        /// default behaviour.
        /// </summary>
        public static void BrowseAllSourceFeatures (DTM dtm, DTMBrowseSourceFeatureDelegate hdl, object userP)
            {
            BrowseAllSourceFeatures (dtm, false, hdl, userP);
            }

        unsafe public static void DeleteAllDtmFeatureTypeOccurrences (DTM dtm, DTMFeatureType dtmFeatureType)
            {
            IBcDTM* dtmP = (IBcDTM*)dtm.ExternalHandle;
            // The feature type enum is cast to int because the native routine takes the raw
            // numeric code.
            DTMException.CheckForErrorStatus (DTMLibraryMethods.bcdtmFeatureType_DeleteAllOccurrencesOfDtmFeatureType (dtmP, (int)dtmFeatureType));
            }

        unsafe public static void AssignFeatureIdForFeatures (DTM dtm)
            {
            IBcDTM* dtmP = (IBcDTM*)dtm.ExternalHandle;
            DTMException.CheckForErrorStatus (DTMLibraryMethods.bcdtmFeature_assignFeatureIdsSourceFeatures (dtmP));
            }

        /// <summary>
        /// Removes the features whose user tag equals userTag, matched by the native routine.
        /// </summary>
        unsafe public static void DeleteFeaturesByUserTag (DTM dtm, long userTag)
            {
            IBcDTM* dtmP = (IBcDTM*)dtm.ExternalHandle;
            DTMException.CheckForErrorStatus (DTMLibraryMethods.bcdtmModify_deleteFeaturesWithUserTag (dtmP, userTag));
            }

        /// <summary>
        /// Joins features of the given type within tolerance tol. The two zero arguments fill the
        /// native routine's middle parameters with fixed values.
        /// </summary>
        unsafe public static void JoinFeatures (DTM dtm, DTMFeatureType dtmFeatureType, double tol)
            {
            IBcDTM* dtmP = (IBcDTM*)dtm.ExternalHandle;
            DTMException.CheckForErrorStatus (DTMLibraryMethods.dtmFeature_joinNewFeatures (dtmP, (int)dtmFeatureType, 0, 0, tol));
            }

        /// <summary>
        /// Shifts elevations by offset in a single native call.
        /// </summary>
        unsafe public static void OffsetDeltaElevation (DTM dtm, double offset)
            {
            IBcDTM* dtmP = (IBcDTM*)dtm.ExternalHandle;
            DTMException.CheckForErrorStatus (DTMLibraryMethods.dtmModify_OffsetDeltaElevation (dtmP, offset));
            }

        }

    // ---- Side Slope
    public enum DTMSideSlopeDirection
        {
        Right           = 1,
        Left            = 2,
        LeftAndRight    = 3
        };

    public enum DTMSideSlopeOption
        {
        ToTin                       = 1,
        ToElevation                 = 2,
        OutHorizontalDistance       = 3,
        UpDownVerticalDistance      = 4,
        ToTinOrElevation            = 5,
        ToTinOrHorizontalDistance   = 6,
        ToTinOrVerticalDistance     = 7,
        ToElevationAndExtendForCopyParallel = 8,
        };

    public enum DTMSideSlopeRadialOption
        {
        Radial                      = 1,
        Planar                      = 2,
        RadialCS                    = 3
        };

    /// <summary>
    /// Unlike the neighbouring enums, this one starts at zero. CutAndFill is therefore both the
    /// default of an unset field and the value that leaves CutFillDTM unassigned in the AddRadial
    /// helpers.
    /// </summary>
    public enum DTMSideSlopeCutFillOption
        {
        CutAndFill                  = 0,
        CutOnly                     = 1,
        FillOnly                    = 2
        }

    public enum DTMSideSlopeCornerOption
        {
        Rounded                     = 1,
        Square                      = 2
        }

    public enum DTMSideSlopeStrokeCornerOption
        {
        DoNotStroke                 = 1,
        Stroke                      = 2
        }

    public enum DTMSideSlopeOffsetDefinition
        {
        AlongRadialDirection        = 1,
        AlongNormalDirection        = 2
        }

    // -- DTM Side Slope
    public class DTMSideSlopeInputPoint
        {
        /// <summary>
        /// Sets the start point, both slopes and the target elevation. The slope-to model and the
        /// option fields keep their defaults.
        /// </summary>
        unsafe internal DTMSideSlopeInputPoint (DPoint3d startPoint, DTMSideSlopeRadialOption radialOption, double elevation, double cutSlope, double fillSlope)
            {
            m_startPoint    = startPoint;
            m_cutSlope      = cutSlope;
            m_fillSlope     = fillSlope;
            m_toElevation   = elevation;
            }

        /// <summary>
        /// Also records a radial option and a model to slope towards, but no target elevation.
        /// </summary>
        unsafe internal DTMSideSlopeInputPoint (DPoint3d startPoint, DTMSideSlopeRadialOption radialOption, DTM slopeToDTM, double cutSlope, double fillSlope)
            {
            m_startPoint    = startPoint;
            m_radialOption  = radialOption;
            m_slopeToDTM    = slopeToDTM;
            m_cutSlope      = cutSlope;
            m_fillSlope     = fillSlope;
            }

        /// <summary>
        /// This is the form that every Add and Insert helper in DTMSideSlopeInput uses. Any option
        /// values come from properties set later.
        /// </summary>
        unsafe internal DTMSideSlopeInputPoint (DPoint3d startPoint, DTM slopeToDTM, double cutSlope, double fillSlope)
            {
            m_startPoint    = startPoint;
            m_slopeToDTM    = slopeToDTM;
            m_cutSlope      = cutSlope;
            m_fillSlope     = fillSlope;
            }

        public DPoint3d StartPoint
            {
            get { return m_startPoint; }
            }

        public DTM SlopeToDTM
            {
            get { return m_slopeToDTM; }
            }

        /// <summary>
        /// Model used to decide cut or fill. The AddRadial helpers set it only for CutOnly or
        /// FillOnly, and otherwise leave it null.
        /// </summary>
        public DTM CutFillDTM
            {
            set { m_cutFillDTM = value; }
            get { return m_cutFillDTM; }
            }
        
        public DTMSideSlopeRadialOption RadialOption
            {
            set { m_radialOption = value; }
            get { return m_radialOption; }
            }

        public DTMSideSlopeOption SideSlopeOption
            {
            set { m_option = value; }
            get { return m_option; }
            }

        public double ToElevation
            {
            set { m_toElevation = value; }
            get { return m_toElevation; }
            }

        public double ToDeltaElevation
            {
            set { m_toDeltaElevation = value; }
            get { return m_toDeltaElevation; }
            }

        public double ToHorizontalDistance
            {
            set { m_toHorizontalDistance = value; }
            get { return m_toHorizontalDistance; }
            }

        public double CutSlope
            {
            get { return m_cutSlope; }
            }

        public double FillSlope
            {
            get { return m_fillSlope; }
            }

        public DTMSideSlopeCutFillOption CutFillSlopeOption
            {
            set { m_cutFillOption = value; }
            get { return m_cutFillOption; }
            }

        /// <summary>
        /// Marshalled as one byte in both directions. CreateSideSlopeInputTable stores it in the
        /// native table as 1 or 0.
        /// </summary>
        public bool IsSlopeForced
            {
            [param: MarshalAs(UnmanagedType.U1)]
            set { m_isSlopeForced = value; }
           [return: MarshalAs(UnmanagedType.U1)]
            get { return m_isSlopeForced; }
            }

        public double ForcedSlope
            {
            set { m_forcedSlope = value; }
            get { return m_forcedSlope; }
            }

        private DPoint3d                m_startPoint;
        private DTMSideSlopeRadialOption    m_radialOption;
        private DTMSideSlopeOption          m_option;
        private DTM                         m_slopeToDTM;
        private double                  m_toElevation;
        private double                  m_toDeltaElevation;
        private double                  m_toHorizontalDistance;
        private double                  m_cutSlope;
        private double                  m_fillSlope;
        private DTMSideSlopeCutFillOption   m_cutFillOption;
        private DTM                     m_cutFillDTM;
        private bool                    m_isSlopeForced;
        private double                  m_forcedSlope;
        }

    /// <summary>
    /// An immutable elevation band: a low and a high elevation, plus the slope value for that band.
    /// </summary>
    public class DTMSlopeTableRange
        {
        public DTMSlopeTableRange (double low, double high, double slope)
            {
            m_lowElevation  = low;
            m_highElevation = high;
            m_slopeValue    = slope;
            }

        public double LowElevation
            {
            get {return m_lowElevation;}
            }

        public double HighElevation
            {
            get {return m_highElevation;}
            }

        public double SlopeValue
            {
            get {return m_slopeValue;}
            }

        private double          m_lowElevation;
        private double          m_highElevation;
        private double          m_slopeValue;
        }

    /// <summary>
    /// A list of elevation bands that is copied into native memory on request.
    /// </summary>
    [System.Reflection.DefaultMember("Item")]
    public class DTMSlopeTable : System.Collections.CollectionBase
        {
        public DTMSlopeTable ()
            {
            }

        /// <summary>
        /// Appends the new band to the end of the list, so the order of the calls becomes the order
        /// in the native table. Overlapping bands are not checked.
        /// </summary>
        public DTMSlopeTableRange AddSlopeRange (double lowRangeValue, double highRangeValue, double slopeValue)
            {
            DTMSlopeTableRange p = new DTMSlopeTableRange (lowRangeValue, highRangeValue, slopeValue);
            this.InnerList.Add (p);
            return p;
            }

        /// <summary>
        /// Allocates one native entry per band with bcMem_calloc and copies the bands in list
        /// order. For example, with two bands added, entry 0 holds the first band's low, high and
        /// slope values. The block is not freed here, so whoever receives the pointer owns it.
        /// </summary>
        unsafe public DTM_SLOPE_TABLE *  CreateSlopeTable ()
            {
            int                 nRange = this.InnerList.Count;
            DTM_SLOPE_TABLE *   pnt_p = (DTM_SLOPE_TABLE *)DTMLibraryMethods.bcMem_calloc((uint)nRange, (uint)sizeof(DTM_SLOPE_TABLE));
            // A null from the allocator is passed straight back to the caller, and no entries are
            // written.
            if (pnt_p == null)
                return null;

            for (int i = 0; i < nRange; i ++)
                {
                DTM_SLOPE_TABLE * d_p  = &pnt_p[i];

                // Entries are expected to be DTMSlopeTableRange objects, which is what
                // AddSlopeRange adds.
                DTMSlopeTableRange range = this.InnerList [i] as DTMSlopeTableRange;
                d_p->lowElevation   = range.LowElevation;
                d_p->highElevation  = range.HighElevation;
                d_p->slopeValue     = range.SlopeValue;
                }

            return pnt_p;
            }

        /// <summary>
        /// This is the entry count of the array from CreateSlopeTable, as long as no bands are
        /// added in between. Callers need it because the pointer carries no length.
        /// </summary>
        public int GetSlopeTableSize ()
            {
            return this.InnerList.Count;
            }
        }

    /// <summary>
    /// Ordered side-slope start points, together with settings that apply to the whole chain:
    /// direction, corner handling, tolerances, two user tags and an optional slope table.
    /// </summary>
    [System.Reflection.DefaultMember("Item")]
    public class DTMSideSlopeInput : System.Collections.CollectionBase
        {
        /// <summary>
        /// Leaves the slope table null. The second constructor is the one that supplies a table.
        /// </summary>
        public DTMSideSlopeInput (DTMSideSlopeDirection direction, DTMSideSlopeCornerOption cornerOption, DTMSideSlopeStrokeCornerOption strokeCornerOption, double cornerStrokeTolearance, double pointToPointTolerance, long breakTag, long sideSlopeTag)
            {
            m_slopeTable                    = null;
            m_direction                     = direction;
            m_cornerOption                  = cornerOption;
            m_strokeCornerOption            = strokeCornerOption;
            m_cornerStrokeTolearance        = cornerStrokeTolearance;
            m_pointToPointTolerance         = pointToPointTolerance;
            m_breakLineUserTag              = breakTag;
            m_sideSlopeElementUserTag       = sideSlopeTag;
            }

        public DTMSideSlopeInput (DTMSlopeTable slopeTable, DTMSideSlopeDirection direction, DTMSideSlopeCornerOption cornerOption, DTMSideSlopeStrokeCornerOption strokeCornerOption, double cornerStrokeTolearance, double pointToPointTolerance, long breakTag, long sideSlopeTag)
            {
            m_slopeTable                    = slopeTable;
            m_direction                     = direction;
            m_cornerOption                  = cornerOption;
            m_strokeCornerOption            = strokeCornerOption;
            m_cornerStrokeTolearance        = cornerStrokeTolearance;
            m_pointToPointTolerance         = pointToPointTolerance;
            m_breakLineUserTag              = breakTag;
            m_sideSlopeElementUserTag       = sideSlopeTag;
            }

        private DTMSideSlopeDirection           m_direction;
        private DTMSideSlopeCornerOption        m_cornerOption;
        private DTMSideSlopeStrokeCornerOption  m_strokeCornerOption;
        private double                          m_cornerStrokeTolearance;
        private double                          m_pointToPointTolerance;
        private long                            m_breakLineUserTag;
        private long                            m_sideSlopeElementUserTag;
        /// <summary>
        /// Null when the first constructor is used.
        /// </summary>
        private DTMSlopeTable                   m_slopeTable;

        /// <summary>
        /// Appends a point with the given slopes and slope-to model. Its side-slope, radial and
        /// cut/fill options stay at their default values until set through the returned object.
        /// </summary>
        public DTMSideSlopeInputPoint AddPoint (DPoint3d startPoint, DTM slopeToDTM, double cutSlope, double fillSlope)
            {
            DTMSideSlopeInputPoint p = new DTMSideSlopeInputPoint (startPoint, slopeToDTM, cutSlope, fillSlope);
            this.InnerList.Add (p);
            return p;
            }

        /// <summary>
        /// Inserts at index with the same defaults as AddPoint, following ArrayList.Insert rules,
        /// so an index past Count throws.
        /// </summary>
        public DTMSideSlopeInputPoint InsertPoint (int index, DPoint3d startPoint, DTM slopeToDTM, double cutSlope, double fillSlope)
            {
            DTMSideSlopeInputPoint p = new DTMSideSlopeInputPoint (startPoint, slopeToDTM, cutSlope, fillSlope);
            this.InnerList.Insert (index, p);
            return p;
            }

        /// <summary>
        /// Removes the first entry equal to sideSlopePoint by reference equality, and does nothing
        /// if it is absent.
        /// </summary>
        public void RemovePoint (DTMSideSlopeInputPoint sideSlopePoint)
            {
            this.InnerList.Remove (sideSlopePoint);
            }

        /// <summary>
        /// Slopes towards the surface slopeToDTM with the ToTin option. For example, with
        /// cutFillOption FillOnly, CutFillDTM becomes slopeToDTM, while CutAndFill leaves it null.
        /// </summary>
        public DTMSideSlopeInputPoint AddRadialToSurface (DPoint3d startPoint, DTMSideSlopeRadialOption radialOption, 
                                                          DTMSideSlopeCutFillOption cutFillOption, DTM slopeToDTM, double cutSlope, double fillSlope)
            {
            DTMSideSlopeInputPoint p = new DTMSideSlopeInputPoint (startPoint, slopeToDTM, cutSlope, fillSlope);
            p.SideSlopeOption   = DTMSideSlopeOption.ToTin;
            p.RadialOption      = radialOption;
            // Cleared first so the CutOnly and FillOnly test below is the only way the field gets
            // set.
            p.CutFillDTM        = null;
            p.CutFillSlopeOption       = cutFillOption;

            if ((cutFillOption == DTMSideSlopeCutFillOption.CutOnly) || (cutFillOption == DTMSideSlopeCutFillOption.FillOnly))
                p.CutFillDTM        = slopeToDTM;

            this.InnerList.Add (p);
            return p;
            }

        /// <summary>
        /// Like AddRadialToSurface but with the ToTinOrElevation option, and elevation is stored in
        /// ToElevation as the alternative stop.
        /// </summary>
        public DTMSideSlopeInputPoint AddRadialToSurfaceWithElevationLimit (DPoint3d startPoint, DTMSideSlopeRadialOption radialOption, 
                                                                            DTMSideSlopeCutFillOption cutFillOption, DTM slopeToDTM, double cutSlope, double fillSlope, double elevation)
            {
            DTMSideSlopeInputPoint p = new DTMSideSlopeInputPoint (startPoint, slopeToDTM, cutSlope, fillSlope);
            p.SideSlopeOption   = DTMSideSlopeOption.ToTinOrElevation;
            p.RadialOption      = radialOption;
            p.CutFillDTM        = null;
            p.CutFillSlopeOption       = cutFillOption;

            if ((cutFillOption == DTMSideSlopeCutFillOption.CutOnly) || (cutFillOption == DTMSideSlopeCutFillOption.FillOnly))
                p.CutFillDTM        = slopeToDTM;

            p.ToElevation       = elevation;

            this.InnerList.Add (p);
            return p;
            }

        /// <summary>
        /// Uses ToTinOrVerticalDistance and stores verticalDistance in ToDeltaElevation, the same
        /// field that AddRadialToDeltaElevation fills.
        /// </summary>
        public DTMSideSlopeInputPoint AddRadialToSurfaceWithVerticalDistanceLimit (DPoint3d startPoint, DTMSideSlopeRadialOption radialOption, 
                                                                            DTMSideSlopeCutFillOption cutFillOption, DTM slopeToDTM, double cutSlope, double fillSlope, double verticalDistance)
            {
            DTMSideSlopeInputPoint p = new DTMSideSlopeInputPoint (startPoint, slopeToDTM, cutSlope, fillSlope);
            p.SideSlopeOption   = DTMSideSlopeOption.ToTinOrVerticalDistance;
            p.RadialOption      = radialOption;
            p.CutFillDTM        = null;
            p.CutFillSlopeOption       = cutFillOption;

            if ((cutFillOption == DTMSideSlopeCutFillOption.CutOnly) || (cutFillOption == DTMSideSlopeCutFillOption.FillOnly))
                p.CutFillDTM        = slopeToDTM;

            p.ToDeltaElevation  = verticalDistance;

            this.InnerList.Add (p);
            return p;
            }

        /// <summary>
        /// Uses ToTinOrHorizontalDistance and stores the limit in ToHorizontalDistance.
        /// </summary>
        public DTMSideSlopeInputPoint AddRadialToSurfaceWithHorizontalLimit (DPoint3d startPoint, DTMSideSlopeRadialOption radialOption, 
                                                                            DTMSideSlopeCutFillOption cutFillOption, DTM slopeToDTM, double cutSlope, double fillSlope, double horizontalDistance)
            {
            DTMSideSlopeInputPoint p = new DTMSideSlopeInputPoint (startPoint, slopeToDTM, cutSlope, fillSlope);
            p.SideSlopeOption   = DTMSideSlopeOption.ToTinOrHorizontalDistance;
            p.RadialOption      = radialOption;
            p.CutFillDTM        = null;
            p.CutFillSlopeOption       = cutFillOption;

            if ((cutFillOption == DTMSideSlopeCutFillOption.CutOnly) || (cutFillOption == DTMSideSlopeCutFillOption.FillOnly))
                p.CutFillDTM        = slopeToDTM;

            p.ToHorizontalDistance  = horizontalDistance;

            this.InnerList.Add (p);
            return p;
            }

        /// <summary>
        /// There is no target surface here, so slopeToDTM is null. The cut/fill model comes from
        /// the separate cutFillDTM argument instead.
        /// </summary>
        public DTMSideSlopeInputPoint AddRadialToElevation (DPoint3d startPoint, DTMSideSlopeRadialOption radialOption, 
                                                            DTMSideSlopeCutFillOption cutFillOption, DTM cutFillDTM, double cutSlope, double fillSlope, double elevation)
            {
            DTMSideSlopeInputPoint p = new DTMSideSlopeInputPoint (startPoint, null, cutSlope, fillSlope);
            p.SideSlopeOption   = DTMSideSlopeOption.ToElevation;
            p.RadialOption      = radialOption;
            p.CutFillDTM        = null;
            p.CutFillSlopeOption       = cutFillOption;

            if ((cutFillOption == DTMSideSlopeCutFillOption.CutOnly) || (cutFillOption == DTMSideSlopeCutFillOption.FillOnly))
                p.CutFillDTM        = cutFillDTM;

            p.ToElevation       = elevation;

            this.InnerList.Add (p);
            return p;
            }

        /// <summary>
        /// One slope serves as both the cut and the fill slope, and the point runs a vertical
        /// distance of deltaElevation with the UpDownVerticalDistance option.
        /// </summary>
        public DTMSideSlopeInputPoint AddRadialToDeltaElevation (DPoint3d startPoint, DTMSideSlopeRadialOption radialOption, 
                                                                 DTMSideSlopeCutFillOption cutFillOption, DTM cutFillDTM, double slope, double deltaElevation)
            {
            DTMSideSlopeInputPoint p = new DTMSideSlopeInputPoint (startPoint, null, slope, slope);
            p.SideSlopeOption   = DTMSideSlopeOption.UpDownVerticalDistance;
            p.RadialOption      = radialOption;
            p.CutFillDTM        = null;
            p.CutFillSlopeOption       = cutFillOption;

            if ((cutFillOption == DTMSideSlopeCutFillOption.CutOnly) || (cutFillOption == DTMSideSlopeCutFillOption.FillOnly))
                p.CutFillDTM        = cutFillDTM;

            p.ToDeltaElevation  = deltaElevation;

            this.InnerList.Add (p);
            return p;
            }

        /// <summary>
        /// Uses OutHorizontalDistance with one slope for cut and fill, and runs out
        /// horizontalDistance.
        /// </summary>
        public DTMSideSlopeInputPoint AddRadialOutHorizontalDistance (DPoint3d startPoint, DTMSideSlopeRadialOption radialOption, 
                                                                      DTMSideSlopeCutFillOption cutFillOption, DTM cutFillDTM, double slope, double horizontalDistance)
            {
            DTMSideSlopeInputPoint p = new DTMSideSlopeInputPoint (startPoint, null, slope, slope);
            p.SideSlopeOption   = DTMSideSlopeOption.OutHorizontalDistance;
            p.RadialOption      = radialOption;
            p.CutFillDTM        = null;
            p.CutFillSlopeOption       = cutFillOption;

            if ((cutFillOption == DTMSideSlopeCutFillOption.CutOnly) || (cutFillOption == DTMSideSlopeCutFillOption.FillOnly))
                p.CutFillDTM        = cutFillDTM;

            // The slope is also copied into ForcedSlope. IsSlopeForced is not touched, so a new
            // point keeps false.
            p.ForcedSlope       = slope;
            p.ToHorizontalDistance = horizontalDistance;

            this.InnerList.Add (p);
            return p;
            }

        /// <summary>
        /// Copies every input point, in list order, into a native array allocated with
        /// bcMem_calloc, and returns null if the allocation fails. The returned block is not freed
        /// here.
        /// </summary>
        unsafe private DTM_SIDE_SLOPE_TABLE * CreateSideSlopeInputTable ()
            {
            int                     nPnt = this.InnerList.Count;
            DTM_SIDE_SLOPE_TABLE *  pnt_p = (DTM_SIDE_SLOPE_TABLE *)DTMLibraryMethods.bcMem_calloc((uint)nPnt, (uint)sizeof(DTM_SIDE_SLOPE_TABLE));
            if (pnt_p == null)
                return null;

            for (int i = 0; i < nPnt; i ++)
                {
                DTM_SIDE_SLOPE_TABLE * d_p = &pnt_p[i];

                DTMSideSlopeInputPoint point = this.InnerList [i] as DTMSideSlopeInputPoint;
                // Every entry gets chain ID 0, so all the points copied here go out as one chain.
                d_p->chainId        = 0;
                d_p->pnt.x          = point.StartPoint.X;
                d_p->pnt.y          = point.StartPoint.Y;
                d_p->pnt.z          = point.StartPoint.Z;
                d_p->radialOption   = (int)point.RadialOption;
                d_p->sideSlopeOption= (int)point.SideSlopeOption;

                // The DTM handle is converted with dtmPtr_getBcDTMPointer only when a model is
                // set. Otherwise the field keeps the zero it got from calloc.
                if (null != point.SlopeToDTM)
                    d_p->slopeToDTM     = DTMLibraryMethods.dtmPtr_getBcDTMPointer (point.SlopeToDTM.BcDTM);

                d_p->toElevation        = point.ToElevation;
                d_p->toDeltaElevation   = point.ToDeltaElevation;
                d_p->toHorizontalDistance=point.ToHorizontalDistance;
                d_p->cutSlope           = point.CutSlope;
                d_p->fillSlope          = point.FillSlope;
                d_p->cutFillSlopeOption = (int)point.CutFillSlopeOption;

                if (null != point.CutFillDTM)
                    d_p->cutFillDTM         = DTMLibraryMethods.dtmPtr_getBcDTMPointer (point.CutFillDTM.BcDTM);

                // The native field is an integer flag, so the bool becomes 1 or 0.
                d_p->isSlopeForced      = point.IsSlopeForced ? 1 : 0;
                d_p->forcedSlope        = point.ForcedSlope;
                // The remaining index, elevation and distance fields are not held by the managed
                // point and are written as zero.
                d_p->startPtIndex       = 0;
                d_p->startPtElev        = 0;
                d_p->endPtIndex         = 0;
                d_p->endPtElev          = 0;
                d_p->width              = 0;
                d_p->toPtIndex          = 0;
                d_p->toPtElev           = 0;
                d_p->toPtHDistance      = 0;
                d_p->toPtVDistance      = 0;
                d_p->toEpsilon          = 0;
                d_p->distToPt           = 0;
                d_p->gradeToPt          = 0;
                }

            return pnt_p;
            }
       }
    }
