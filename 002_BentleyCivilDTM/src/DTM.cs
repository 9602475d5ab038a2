using System;
using System.Runtime.InteropServices;
using Bentley.Geometry;

namespace Bentley.Civil.DTM
{
    /// <summary>
    /// Represents a Digital Terrain Model (DTM) object.
    /// </summary>
    /// <remarks>
    /// <para>
    /// The DTM object is a container for all entities that constitute a single terrain surface. Full member access documentation
    /// can be found in a separate file within the Help folder called DTMOMOverview.  This file also contains extensive information on naming conventions and expanded member descriptions 
    /// for much of the programming interface.
    /// </para>
    /// </remarks>
    public partial class DTM : IDisposable
    {
        /// <summary>
        /// The native state value that CheckIsTriangulated treats as triangulated. Any other state
        /// fails the check.
        /// </summary>
        const int                                TriangulatedState = 3;

        internal unsafe Bentley.DTM.IBcDTM*      m_nativeDtm;
        /// <summary>
        /// m_memoryUsed is set to 0 in every constructor, and the memory pressure check begins from
        /// it.
        /// </summary>
        uint                                     m_memoryUsed;
        bool                                     m_disposed;
        bool                                     m_autoUpdateMemoryPressure;
        
        /// <summary>
        /// Initializes a new instance of the DTM class with the specified initial and incremental memory allocations.
        /// </summary>
        /// <param name="iniPoint">Initial size for the memory allocation.</param>
        /// <param name="incPoint">Incremental size for the memory allocation.</param>
        public unsafe DTM (int iniPoint, int incPoint)
        {
            // The auto-update flag must be true before CheckMemoryPressure runs, so that the
            // native memory of the new DTM is reported from the start.
            m_autoUpdateMemoryPressure = true;
            m_memoryUsed = 0;
            m_nativeDtm = Bentley.DTM.unsafeNative.bccivildtm_createByDTM(iniPoint, incPoint);
            CheckMemoryPressure();
        }

        /// <summary>
        /// Initializes a new instance of the DTM class with a default memory allocations.
        /// </summary>
        public unsafe DTM ()
        {
            m_memoryUsed = 0;
            m_autoUpdateMemoryPressure = true;
            m_nativeDtm = Bentley.DTM.unsafeNative.bccivildtm_createByDTM();
            CheckMemoryPressure();
        }

        /// <summary>
        /// Initializes a new instance of the DTM class using handles to its internal data structures.
        /// </summary>
        /// <param name="handles">Handle to internal data structures.</param>
        protected unsafe DTM (DTMHandles handles)
        {
            m_autoUpdateMemoryPressure = true;
            m_memoryUsed = 0;
            // The handles are passed to native code as they are. The DTM built this way refers to
            // those native structures.
            m_nativeDtm = Bentley.DTM.unsafeNative.bccivildtm_createByHandlesAndSetSt(handles);
            CheckMemoryPressure();
        }

        internal virtual unsafe Bentley.DTM.IBcDTM* BcDTM
        {
            get
            {
                // A DTM with no native object throws here, so every member that reads BcDTM fails
                // with ArgumentNullException rather than dereferencing a null pointer.
                Bentley.DTM.IBcDTM*      result = m_nativeDtm;
                if (result == null)
                {
                    throw Bentley.Exceptions.ThrowingPolicy.Apply(new System.ArgumentNullException("This doesn't support this method"));
                }
                return result;
            }
        }
        
        /// <summary>
        /// Used when disposing explicitly. It releases the native object and stops the finalizer so
        /// it is not released a second time.
        /// </summary>
        private unsafe void nativeDispose ()
        {
            this.InternalDispose();
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the native object without suppressing finalization.
        /// </summary>
        private unsafe void nativedtorforcli ()
        {
            this.InternalDispose();
        }

        internal unsafe Bentley.DTM.IBcDTM * Handle
        {
            // Unlike BcDTM, this returns a null native pointer without throwing.
            get { return m_nativeDtm; }
        }

        /// <summary>
        /// Checks to see if the DTM is triangulated.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This is method doesn't need to be called externally.
        /// </para>
        /// </remarks>
        /// <exception cref="DTMException">
        /// If the DTM is not triangulated.
        /// </exception>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public unsafe void CheckIsTriangulated ()
        {
            // Every operation that needs a triangulated DTM calls this first, and it raises
            // DTMException with status 0 and number 0.
            if (Bentley.DTM.unsafeNative.bcdtmObject_getStateConstDTMP(BcDTM) != TriangulatedState)
            {
                throw Bentley.Exceptions.ThrowingPolicy.Apply(new DTMException(0, 0, "Method Requires Triangulated DTM."));
            }
        }

        /// <summary>
        /// Gets a handle to the DTM.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This method should only be called where an IntPtr is specifically needed.
        /// </para>
        /// </remarks>
        public unsafe IntPtr ExternalHandle
        {
            get 
            {
                IntPtr      t;
                t = new System.IntPtr(m_nativeDtm);
                return t;
            }
        }
        /// <summary>
        /// Triangulates the DTM.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The DTM object is passed to the triangulation engine to create a triangle mesh.  This method takes the
        /// information that is in the DTM object and builds triangles from the feature, hull and point data
        /// contained in the DTM
        /// </para>
        /// <para>
        /// This action will fail if the DTM object contains information which will prevent the triangulation from
        /// completing.  For example duplicated point or features, non regular polygons etc.  A function is provided
        /// to validate the object containing the DTM, ValidateDTM.
        /// </para>
        /// </remarks>
        /// <exception cref="DTMException">
        /// If the DTM cannot be triangulated or if a result fails to return.
        /// </exception>
        public unsafe TriangulationReport Triangulate ()
        {
			// Success is set to true before the native call and is never changed. A failure is
			// reported only by the exception from CheckForErrorStatus.
			TriangulationReport     report = default(TriangulationReport);
			report.Success = true;
			// Triangulation asks the engine to clean up duplicate feature points and collinear
			// points as well, so the point count can change. The call's own return value is
			// ignored and the error comes from the DTM report that follows.
			Bentley.DTM.unsafeNative.bcdtmObject_triangulateDTMObject (BcDTM, (Bentley.DTM.CleanUpOptions)((int)Bentley.DTM.CleanUpOptions.CleanUpDuplicateFeaturePoints | (int)Bentley.DTM.CleanUpOptions.CleanUpCollinearPoints));
            DTMException.CheckForErrorStatus(Bentley.DTM.unsafeNative.bcdtmObject_getDTMReportMP(BcDTM));
            // Memory pressure is checked only after the error check, so it is skipped when
            // triangulation throws.
            this.CheckMemoryPressure();
            return report;
        }

        /// <summary>
        /// Tests whether the DTM has been triangulated and features which represent data are able to be returned.
        /// </summary>
        /// <returns>
        /// <para>
        /// Returns true if there are triangles in the DTM otherwise false.
        /// </para>
        /// </returns>
        public unsafe bool CheckTriangulation ()
        {
            int     b;
            // A non-zero test result means the structure is empty, so false means no triangles and
            // true means some are present.
            if (Bentley.DTM.unsafeNative.bcdtmList_testForEmptyDataStructureDTM(this.BcDTM) != 0)
            {
                  b = 0;
            }
            else 
            {
                  b = 1;
            }
            return b != 0;
        }

        /// <summary>
        /// Sets the DTM triangulation parameters.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This action will set the triangulation parameters such as the tolerance, the edge option, the side
        /// of the hull etc.
        /// </para>
        /// </remarks>
        /// <param name="pointTol">Point to point tolerance.</param>
        /// <param name="lineTol">Point to line tolerance.</param>
        /// <param name="edgeOption">Sets the edge option.</param>
        /// <param name="maxSide">Sets the maxside factor as DTM.HullLength / maxSide.</param>
        public unsafe bool SetTriangulationParameters(double pointTol, double lineTol, DTMEdgeOption edgeOption, double maxSide)
        {
            DTMException.CheckForErrorStatus(Bentley.DTM.unsafeNative.bcdtmObject_setMaximumTinHullSideCCP(BcDTM, pointTol, lineTol, (int)edgeOption, maxSide));
            return true;
        }

        /// <summary>
        /// Retrieve the number of vertices held in the DTM.
        /// </summary>
        public unsafe int VerticesCount
        {
            get { return Bentley.DTM.unsafeNative.bcdtmObject_getNumberOfPointsDTMObject(BcDTM); }
        }
        
        /// <summary>
        /// Retrieves the number of features representing linear element held in the DTM.
        /// </summary>
        public unsafe int LinesCount
        {
            get { return Bentley.DTM.unsafeNative.bcdtmObject_getNumberOfLinesDTMObject(BcDTM); }
        }

        /// <summary>
        /// Retrieves the number of (Triangles) held in the DTM    
        /// </summary>
        public unsafe int TrianglesCount
        {
            get { return Bentley.DTM.unsafeNative.bcdtmObject_getNumberOfTrianglesDTMObject(BcDTM); }
        }

        /// <summary>
        /// Gets the number of features held in the DTM.
        /// </summary>
        /// <returns>
        /// <para>
        /// The total number of features (all types) is returned.
        /// </para>
        /// </returns>
        public int FeaturesCount
        {
            // Each feature count property runs CalculateFeatureStatistics again. Read the
            // statistics once when several counts are needed.
            get { return CalculateFeatureStatistics().FeaturesCount; }
        }

        /// <summary>
        /// Gets the number of break - 'non-internal' linear features held in the DTM.
        /// </summary>
        /// <returns>
        /// <para>
        /// The number of non internal features is returned.
        /// i.e. FeaturesCount - InternalFeaturesCount.
        /// <para>
        /// </returns>
        public int BreakLinesCount
        {
            get { return CalculateFeatureStatistics().BreakLinesCount; }
        }

        /// <summary>
        /// Gets the number of voids in the DTM.
        /// </summary>       
        /// <returns>
        /// <para>
        /// The number of voids held in the DTM.
        /// <para>
        /// </returns>
        public int VoidsCount
        {
            get { return CalculateFeatureStatistics().VoidsCount; }
        }

        /// <summary>
        /// Gets the number of islands in the DTM.
        /// </summary>
        /// <returns>
        /// <para>
        /// The number of Islands held in the DTM.
        /// <para>
        /// </returns>
        public int IslandsCount            
        {
            get { return CalculateFeatureStatistics().IslandsCount; }           
        }

        /// <summary>
        /// Gets the number of holes in the DTM.
        /// </summary>
        /// <returns>
        /// <para>
        /// The number of Holes held in the DTM.
        /// <para>
        /// </returns>
        public int HolesCount
        {
            get { return CalculateFeatureStatistics().HolesCount; }
        }
            
        /// <summary>
        /// Exports the DTM object to an object to the providers internal format.
        /// </summary>
        /// <example>
        /// This Example shows how to export a DTM object to a FileStream i.e. file.
        /// <code>
        /// using (FileStream fs = new FileStream("Dtm.xml", FileMode.Create))
        /// {
        /// using (StreamWriter writer = new StreamWriter(fs))
        /// {
        /// dtm.ExportToObject (new ExportDTMToTextFile (writer)));
        /// writer.Flush();
        /// }
        /// }
        /// </code>
        /// </example>
        /// <param name="object">An implementation of the IDTMExportProvider.</param>
        public void ExportToObject (IDTMExportProvider @object)
        {
            @object.DTMExport (this);
        }

        /// <summary>
        /// Deletes a feature from the DTM.
        /// </summary>
        /// <remarks>
        /// <para>
        /// DeleteFeatureById deletes a single feature by id from the DTM.
        /// </para>
        /// </remarks>
        /// <exception cref="DTMException">
        /// If the id is not valid.
        /// </exception>
        /// <param name="id">The id of a feature to remove.</param>
        public unsafe void DeleteFeatureById(DTMFeatureId id)
        {
            DTMException.CheckForErrorStatus(Bentley.DTM.unsafeNative.bcdtmObject_deleteFeatureByLnPntDTMObject(BcDTM, id.ID));
            this.CheckMemoryPressure();
        }

        /// <summary>
        /// Deletes features from the DTM.
        /// </summary>
        /// <remarks>
        /// <para>
        /// BulkDeleteFeaturesByFeatureId deletes a group of features from the DTM.
        /// </para>
        /// </remarks>
        /// <param name="featureIds">An array of id of a features to remove.</param>
        public unsafe void BulkDeleteFeaturesByFeatureId (DTMFeatureId[] featureIds)
        {
            int     count;
            count = featureIds.Length;
            // An empty array makes no native call at all, and a null array throws
            // NullReferenceException on Length.
            if (count > 0)
            {
                int     tempSize;
                // Guards count * 8 against overflow. 536870911 * 8 is 4294967288, which fits in
                // uint, so anything larger sets -1 and becomes uint.MaxValue in the allocation
                // below.
                if ((UInt32)(count) <= 536870911)
                {
                    // Eight bytes for each Int64 id. For example, 3 ids give 24 bytes.
                    tempSize = count << 3;
                }
                else
                {
                    tempSize = -1;
                }
                int         k;
                Int64 *     pData;
                pData = (Int64*)Bentley.DTM.unsafeNative.bccivildtm_allocateMemoryForArraySt((uint)(tempSize));
                for (k = 0; k < count; k ++)
                {
                    pData[k] = featureIds[k].ID;
                }
                // The native buffer is freed in the finally block even if the delete throws.
                try
                {
                    DTMException.CheckForErrorStatus(Bentley.DTM.unsafeNative.bcdtmObject_deleteFeaturesByArrayDTMObject(BcDTM, pData, count));
                    CheckMemoryPressure();
                }
                finally
                {
                    // The buffer is freed with the matching native free call, after the delete and the
                    // memory pressure check.
                    Bentley.DTM.unsafeNative.bccivildtm_freeMemoryForArraySt(pData);
                }
            }
        }

        /// <summary>
        /// Deletes a feature from a DTM using the encoded heap address.
        /// </summary>
        /// <remarks>
        /// <para>
        /// DeleteFeatureByUserTag deletes a single feature by UserTag from the DTM.
        /// </para>
        /// </remarks>
        /// <exception cref="DTMException">
        /// If the userTag is not valid.
        /// </exception>
        /// <param name="userTag">The userTag of the feature to remove.</param>
        public unsafe void DeleteFeatureByUserTag (long userTag)
        {
            DTMException.CheckForErrorStatus(Bentley.DTM.unsafeNative.bcdtmObject_deleteFeatureByUserTagDTMObject(BcDTM, userTag));
            CheckMemoryPressure();
        }

        /// <summary>
        /// Removes the convex hull from the the DTM.
        /// </summary>
        /// <remarks>
        /// <para>
        /// RemoveHull removes all the internal features from the DTM and thus the boundary.
        /// </para>
        /// </remarks>
        /// <exception cref="DTMException">
        /// If the the convex hull cannot be removed.
        /// </exception>
        public unsafe void RemoveHull ()
        {
            DTMException.CheckForErrorStatus(Bentley.DTM.unsafeNative.bcdtmObject_removeRectangularHullDtmObject(BcDTM));
            CheckMemoryPressure();
        }

        /// <summary>
        /// Removes any "None" feature hull lines from the the DTM.
        /// </summary>
        /// <remarks>
        /// <para>
        /// RemoveNoneFeatureHullLines removes all the internal features from the DTM and thus the boundary.
        /// </para>
        /// </remarks>
        /// <exception cref="DTMException">
        /// If the the 'None' features cannot be removed.
        /// </exception>
        public unsafe void RemoveNoneFeatureHullLines ()
        {
            DTMException.CheckForErrorStatus(Bentley.DTM.unsafeNative.bcdtmObject_removeNoneHullLinesRectangularHullDtmObject(BcDTM));
            CheckMemoryPressure();
        }

        /// <summary>
        /// Merges a debugged DTM into the current DTM replacing obsolete data and inserting new data.
        /// </summary>
        /// <remarks>
        /// <para> DTM or DTM objects are a powerful internal data storage, manipulation and analysis mechanism for Civil. Civil allows you to modify a DTM or DTM object. During the manipulation it is possible for undesirable triangle artifacts to occur. Civil tin repair methods allow you to "clean up a DTM of artifacts and problem areas.</para>
        /// </remarks>
        /// <exception cref="DTMException">
        /// If the the merge cannot be completed.
        /// </exception>
        public unsafe void Merge (DTM dtm)
        {
            if (dtm == null)
            {
                throw Bentley.Exceptions.ThrowingPolicy.Apply(new System.ArgumentNullException ("dtm"));
            }
            // Only this DTM must be triangulated before a merge. The DTM passed in is not checked
            // here.
            this.CheckIsTriangulated();
            DTMException.CheckForErrorStatus(Bentley.DTM.unsafeNative.bcdtmObject_mergeDTMObject(BcDTM, dtm.BcDTM));
            CheckMemoryPressure();
        }
        
        /// <summary>
        /// Merges a debugged Adjacent DTM into the current DTM.
        /// </summary>     
        /// <remarks>
        /// <para>
        /// Merges the adjacent DTM with the current DTM.   Optimized to retriangulate only the areas where the DTM's coincide.
        /// When merging feature DTMs together use MergeAdjacent for improved performance.</para>
        /// </remarks>
        /// <param name="dtm">The DTM to merge with.</param>
        /// <exception cref="DTMException">
        /// If the the merge cannot be completed.
        /// </exception>
        public unsafe void MergeAdjacent (DTM dtm)
        {
            if (dtm == null)
            {
                throw Bentley.Exceptions.ThrowingPolicy.Apply(new System.ArgumentNullException("dtm"));
            }
            this.CheckIsTriangulated();
            DTMException.CheckForErrorStatus(Bentley.DTM.unsafeNative.bcdtmObject_mergeAdjacentDTMObject(BcDTM, dtm.BcDTM));
            CheckMemoryPressure();
        }
        
        /// <summary>
        /// Increases or decreases the elevations of all vertices in a DTM by the specified amount.
        /// </summary>
        /// <remarks>
        /// <para>Offsets or shifts the Z value of all the points in a DTM by a specified height. </para>
        /// </remarks>
        /// <param name="elevation">Height in master units by which the Z value should be offset.
        /// </param>
        public unsafe void OffsetDeltaElevation(double elevation)
        {
            // Memory pressure is not checked here, unlike the delete and merge methods. The 2 is a
            // fixed mode passed to the native call.
            DTMException.CheckForErrorStatus(Bentley.DTM.unsafeNative.bcdtmObject_deltaFeatureZCascDtmObject(BcDTM, 2, elevation));
        }

        /// <summary>
        /// Refines catchments DTM object.
        /// </summary>
        /// <remarks>
        /// <para>
        /// RefineCatchments breaks the current DTM object into smaller more efficient DTM objects in terms of triangles.
        /// </para>
        /// </remarks>
        /// <param name="minLowPointDepth">Minimum low point depth.</param>
        /// <param name="range">The range of the DTM object to refine.</param>
        /// <exception cref="DTMException">
        /// If the DTM object cannot be refined.
        /// </exception>
        public unsafe void RefineCatchments (double minLowPointDepth, DRange3d range)
        {
            this.CheckIsTriangulated();
            // Only the XY corners of the range are passed, so its Z limits have no effect.
            DTMException.CheckForErrorStatus(Bentley.DTM.unsafeNative.bcdtmObject_refineForCatchmentsDTMObject(BcDTM, minLowPointDepth, range.low.x, range.low.y, range.high.x, range.high.y));
            this.CheckMemoryPressure();
        }

        /// <summary>
        /// Prepares a DTM for a Surface Analysis
        /// </summary>
        /// <remarks>
        /// <para>
        /// Refining a DTM can improve processing and display of a Design Surface / Surface Analysis. Refining a DTM breaks the triangles
        /// of the DTM object where needed for efficient processing to occur, and better displays.
        /// </para>
        /// </remarks>
        /// <param name="minLowPointDepth">The DTM object Minimum low point depth.</param>
        /// <exception cref="DTMException">
        /// If the DTM object cannot be refined.
        /// </exception>
        public unsafe void RefineForCatchmentAnalysis (double minLowPointDepth)
        {
            this.CheckIsTriangulated();
            DTMException.CheckForErrorStatus(Bentley.DTM.unsafeNative.bcdtmObject_refineForCatchmentAnalysisDTMObject(BcDTM, minLowPointDepth));
            CheckMemoryPressure();
        }

        /// <summary>
        /// Appends a checked debugged DTM to the current DTM.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Appends the supplied DTM object to the current DTM.  When DTM objects are appended together the objects
        /// are not checked for common features, triangles and the new points are not retriangulated.  This is simple
        /// a file level append of structures that describe features etc.  Is assumed that both DTMs are debugged and
        /// triangulated before use in this function.
        /// </para>
        /// </remarks>
        /// <exception cref="DTMException">
        /// If the the append cannot be completed.
        /// </exception>
        public unsafe void Append (DTM dtmToAppend)
        {
            // A null dtmToAppend throws NullReferenceException here rather than
            // ArgumentNullException.
            DTMException.CheckForErrorStatus(Bentley.DTM.unsafeNative.bcdtmObject_appendDtmObject(BcDTM, dtmToAppend.BcDTM));
            this.CheckMemoryPressure();
        }

        /// <summary>
        /// Retrieves a new instance (non deep copy) of the DTM.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The DTM that is returned is just a shallow clone of the original DTM, which means that it is a copy of
        /// the original but the structure it points to remains.  If any changes are made to the clone, these changes 
        /// will also be made to the original DTM.
        /// </para>
        /// </remarks>
        /// <returns>
        /// <para>
        /// A new copy of the DTM.
        /// <para>
        /// </returns>
        public virtual unsafe DTM CloneNotDeep ()
        {
            // The new DTM wraps the same native pointer, so both objects act on one native DTM.
            return new DTM (BcDTM);
        }

        /// <summary>
        /// Performs a triangle based browse on the dtm and calls a supplied delegate method for each triangle
        /// encountered with a polygon describing each triangle.
        /// </summary>
        /// <param name="criteria">BrowsingCriteria used for fencing purposes - only include points in a certain area</param>
        /// <param name="hdlP">Delegate method to be called for each encountered point</param>
        /// <param name="oArg">User-defined data to be passed into the callback anytime between the BrowseDTMTriangle call. If 
        /// not required, pass in a null object.</param>
        public void BrowseTriangles (TrianglesBrowsingCriteria criteria, DynamicFeaturesBrowsingDelegate hdlP, object oArg)
        {
            if (criteria == null)
            {
                throw Bentley.Exceptions.ThrowingPolicy.Apply(new System.ArgumentNullException ("criteria"));
            }
            if (hdlP == null)
            {
                throw Bentley.Exceptions.ThrowingPolicy.Apply(new System.ArgumentNullException ("hdlP"));
            }
            // BrowseTriangles and BrowseTriangleEdges check their arguments and the triangulated
            // state before the generic dynamic feature browse runs.
            this.CheckIsTriangulated();
            this.BrowseDynamicFeatures (criteria, DTMDynamicFeatureType.Triangle, hdlP, oArg);
        }

        /// <summary>
        /// Performs a triangle edge based browse on the dtm and calls a supplied delegate method for each triangle edge
        /// encountered with an array of points describing the edge.
        /// </summary>
        /// <param name="criteria">BrowsingCriteria used for fencing purposes - only include points in a certain area</param>
        /// <param name="hdlP">Delegate method to be called for each encountered point</param>
        /// <param name="oArg">User-defined data to be passed into the callback anytime between the BrowseDTMTriangle call. If 
        /// not required, pass in a null object.</param>
        public void BrowseTriangleEdges (TriangleEdgesBrowsingCriteria criteria, DynamicFeaturesBrowsingDelegate hdlP, object oArg)
        {
            if (criteria == null)
            {
                throw Bentley.Exceptions.ThrowingPolicy.Apply(new System.ArgumentNullException ("criteria"));
            }
            if (hdlP == null)
            {
                throw Bentley.Exceptions.ThrowingPolicy.Apply(new System.ArgumentNullException ("hdlP"));
            }
            this.CheckIsTriangulated();
            this.BrowseDynamicFeatures (criteria, DTMDynamicFeatureType.TriangleEdge, hdlP, oArg);
        }

        /// <summary>
        /// Imports the object into the DTM object.
        /// </summary>
        /// <example>
        /// This Example shows how to import a text file describing a dtm as a dtm object:
        /// <code>
        /// using (FileStream fs = new FileStream ("TextFile.txt", FileMode.Open))
        /// {
        ///    using (StreamReader reader = new StreamReader (fs))
        ///    {
        ///       dtm = DTM.ImportFromObject (new ExportDTMToTextFile (reader));
        ///    }
        /// }
        /// </code>
        /// </example>
        /// <returns>
        /// <para>
        /// Returns a new DTM created by the IDTMImportProvider.
        /// <para>
        /// </returns>
        /// <param name="object">An implementation of the IDTMImportProvider.</param>
        public static DTM ImportFromObject (IDTMImportProvider @object)
        {
            // The provider fills the new empty DTM in place. If it throws, the DTM is left
            // undisposed.
            DTM      dtm = new DTM ();
            @object.DTMImport (dtm);
            return dtm;
        }


        /// <summary>
        /// Retrieves a DTM object from a handle to the internal native version class.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This function will create a new DTM object that refers to (and can modify) the internal Data structures of another DTM
        /// object.  The newly created DTM object can be used to call any of the functions that can be called with a DTM
        /// <para>
        /// </remarks>
        /// <param name="handle">A handle to a native DTM.</param>
        public static unsafe DTM FromHandle(IntPtr handle)
        {
            if ((handle == System.IntPtr.Zero))
            {
                throw Bentley.Exceptions.ThrowingPolicy.Apply(new System.ArgumentNullException ("handle"));
            }
            // The handle is wrapped without taking a copy, so the native DTM must stay alive as
            // long as this wrapper is used.
            return new DTM((Bentley.DTM.IBcDTM*)handle.ToPointer());
        }

        /// <summary>
        /// Retrieves the handles (memory pointers) to DTM data.
        /// </summary>
        /// <returns>
        /// <para>
        /// Returns null; the handles are not exposed.
        /// <para>
        /// </returns>
        public DTMHandles GetHandles()
        {
            // Always returns null, so callers must handle a null result.
            return null;
        }

        /// <summary>
        /// Convert the data in the DTM from one unit of measure to another.
        /// </summary>
        /// <remarks>
        /// <para>
        /// ConvertUnits converts between a DTM created in meters to a DTM created in feet or the reverse.
        /// </para>
        /// </remarks>
        /// <param name="xyFactor">The conversion factor for the xy-axis.</param>
        /// <param name="zFactor">The conversion factor for the z-axis.</param>
        /// <exception cref="DTMException">
        /// If the function could not complete.
        /// </exception>
        public unsafe void ConvertUnits (double xyFactor, double zFactor)
        {
            DTMException.CheckForErrorStatus(Bentley.DTM.unsafeNative.bcdtmObject_changeUnitsOfDTMObject(BcDTM, xyFactor, zFactor));
        }

        /// <summary>
        /// Returns a DTMTinEditor that can be used to add and remove triangles from the DTM.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This function retrieves an object that is a TIN editor for the DTM. The TIN tools allow the creation, operations of and on features known as TIN and triangle lists.
        /// </para>
        /// </remarks>
        public unsafe DTMTinEditor GetTinEditor()
        {
            return new DTMTinEditor(BcDTM);
        }

        /// <summary>
        /// Frees the internal DTM data selected by the supplied flags.
        /// </summary>
        public unsafe void PurgeDTM(DTMPurgeFlags flags)
        {
            // The flags enum is passed to native code as its raw unsigned value.
            DTMException.CheckForErrorStatus(Bentley.DTM.unsafeNative.bcdtmObject_freeDTMObjectMemories(BcDTM, (uint)(flags)));
            CheckMemoryPressure();
        }

        /// <summary>
        /// Converts the state of a DTM to a data state.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Converts the state of a DTM to a data state.
        /// </para>
        /// </remarks>
        public unsafe void ConvertToDataState()
        {
            DTMException.CheckForErrorStatus(Bentley.DTM.unsafeNative.bcdtmObject_convertStateToDataCDO(BcDTM));
        }

        /// <summary>
        /// Resets the memory management parameters of an existing DTM object.
        /// </summary>
        /// <remarks>
        /// <para>Allows a DTM with a known number of points to be allocated all required memory at once.  Sure signs that this operation is required is if you are getting messages memory full over and over e.g. DTM is full.</para>
        /// </remarks>
        /// <param name="initialPointSize">The new point limit plus any required and 'padding'.</param>
        /// <param name="incrementalPointSize">Can be used to create 'padding' in the DTM for point growth.</param>
        public unsafe void SetMemoryAllocationParameters (int initialPointSize, int incrementalPointSize)
        {
            DTMException.CheckForErrorStatus(Bentley.DTM.unsafeNative.bcdtmObject_setMemoryAllocationParametersOfDTMObject(BcDTM, initialPointSize, incrementalPointSize));
        }

        /// <summary>
        /// Provides the ability to disable the auto update memory pressure functionality.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The .NET GC sample the amount of managed memory to try and determine what GC collections type to perform.  If the DTM is updated in a way that increases the amount of native memory the DTM uses due to adding a feature or points the GC should be informed so it can potentially perform a full collection which will clean up lost references hold native resources. Updating memory pressure enables the DTM to tell the GC that it has changed the amount of memory and potentially trigger a full collection or, if the GC detects this at a generation 0 or 1 collection, not to expand memory.  This functionality is likely useful in some cases but will lead to GC performance degradations from single operations in others.
        /// </para>
        /// </remarks>
        public bool AutoUpdateMemoryPressure
        {
            get { return this.m_autoUpdateMemoryPressure; }
            set 
            {
                this.m_autoUpdateMemoryPressure = value;
                // Turning the flag on checks the pressure at once, so memory changes made while it
                // was off are reported.
                if (value)
                {
                    this.CheckMemoryPressure();
                }
            }
        }

        /// <summary>
        /// Saves the current state of the DTM.
        /// </summary>
        public unsafe void Commit ()
        {
            // The result of the save call is ignored, so a failed save raises nothing. The 4 is a
            // fixed argument passed to native code.
            Bentley.DTM.unsafeNative.bcdtmObject_saveDtmObject(BcDTM, 4);
        }

        protected virtual void Dispose ([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Both paths release the native DTM. Only the disposing path also suppresses
            // finalization.
            if (disposing)
            {
                nativeDispose();
            }
            else
            {
                InternalDispose();
            }
        }

        /// <summary>
        /// Releases the native resources held by the DTM.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            // Suppressing finalization here and again in nativeDispose does no harm.
            GC.SuppressFinalize(this);
        }
    }
}
