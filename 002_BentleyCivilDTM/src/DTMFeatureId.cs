using System;
using System.Collections.Generic;
using Bentley.DTM;
using Bentley.Exceptions;
using Bentley.Geometry;

namespace Bentley.Civil.DTM
    {
    /// <summary>
    /// This struct represents the feature id list from DTM
    /// </summary>
    public struct DTMFeatureId
        {
        /// <summary>
        /// Raw identifier handed out by the native terrain model; the struct adds no validation, so
        /// any long value can be held, including the sentinel tested by IsNullID.
        /// </summary>
        private long    m_id;

        /// <summary>
        /// Constructor of the class from internal id
        /// </summary>
        internal DTMFeatureId (long id)
            {
            m_id = id;
            }

        /// <summary>
        ///  Get the id of the structure
        /// </summary>
        internal long ID
            {
            get {return m_id;}
            }

        #region Object overrides
        /// <summary>
        /// Get string representation of the structure
        /// </summary>
        public override string ToString ()
            {
            // The decimal text written here is exactly what FromString parses back, so a round
            // trip keeps the id unchanged.
            return m_id.ToString ();
            }

        /// <summary>
        /// Create a DTMFeatureId from a string
        /// </summary>
        public static DTMFeatureId FromString (string @string)
            {
            DTMFeatureId  dtmFeatureId = new DTMFeatureId ();
            // long.Parse throws on null, empty, non-numeric or out-of-range text; a caller passing
            // user input should expect those exceptions rather than a default id.
            dtmFeatureId.m_id = long.Parse (@string);
            return dtmFeatureId;
            }

        /// <summary>
        /// Create an empty DTMFeatureId for storage bytes
        /// </summary>
        public static DTMFeatureId FromStorage (byte[] bytes)
            {
            // The bytes are not read: the result always carries id 0 whatever is passed, including
            // null.
            DTMFeatureId  dtmFeatureId = new DTMFeatureId ();
            dtmFeatureId.m_id = 0;
            return dtmFeatureId;
            }

        /// <summary>
        /// Check if DTMFeatureId is null, required in cases where the feature id is not important.
        /// </summary>
        public bool IsNullID
            {
            get
                {
                // Only this exact sentinel counts as a null id; 0, the value from FromStorage and
                // from the default constructor, is not treated as null.
                if ( m_id == -9898989898 )
                    {
                    return true;
                    }
                
                return false;
                }
            }
        #endregion
        }

    /// <summary>
    /// A base class for DTM features
    /// </summary>
    abstract public partial class DTMFeature : IDisposable
        {
        /// <summary>
        /// Handle
        /// </summary>
        unsafe protected IBcDTMFeature* m_dtmFeature;

        /// <summary>
        /// Get the points at a specified element index.
        /// </summary>
        abstract public DPoint3d[] GetElementPoints(int element);

        /// <summary>
        /// Dispose
        /// </summary>
        protected virtual void Dispose(bool bDisposing)
            {
            // Both paths release the native feature: an explicit Dispose(true) and the finalizer.
            Release ();
            }

        /// <summary>
        /// Returns the count of elements
        /// </summary>
        virtual public int ElementsCount
            {
            // Single-element features need no override; GetElementPoints should accept indices 0
            // through ElementsCount - 1.
            get { return 1;}
            }

        [System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Never)]
        unsafe public IBcDTMFeature* ExternalHandle
            {get {return m_dtmFeature;}}
        #region IDisposable Members
        public void Dispose()
            {
            Dispose(true);
            // Dispose(true) already released the native feature, so the finalizer is suppressed.
            GC.SuppressFinalize(this);
            }
        #endregion
        }

    /// <summary>
    /// A spot elevation point
    /// </summary>
    public partial class DTMSpot : DTMFeature
        {
        /// <summary>
        /// Get the points at a specified element index.
        /// </summary>
        override public DPoint3d[] GetElementPoints(int element)
            {
            // A spot has one element, so only index 0 yields points; any other index returns null
            // rather than throwing.
            if (element==0)
                return GetPoints ();
            return null;
            }
        }

    /// <summary>
    /// A linear DTM feature
    /// </summary>
    public partial class DTMLinearFeature : DTMFeature
        {
        internal unsafe DTMLinearFeature (IBcDTMFeature* dtmLinearFeature): base (dtmLinearFeature)
            {}
        }

    /// <summary>
    /// Utility functions used in core and non-core technology
    /// </summary>
    public class DTMHelpers
        {
        internal unsafe static void        Copy (int* targetType, DTMFeatureType sourceType)
                {
                *targetType = (int) sourceType;
                }

        internal unsafe static void        Copy (DTMFeatureType* targetType, int sourceType)
                {
                *targetType = (DTMFeatureType) sourceType;
                }

        internal unsafe static void        Copy (int* targetType, DTMDynamicFeatureType sourceType)
                {
                *targetType = (int) sourceType;
                }

        internal unsafe static void        Copy (DTMDynamicFeatureType* targetType, int sourceType)
                {
                *targetType = (DTMDynamicFeatureType) sourceType;
                }

        internal unsafe static int        Copy (_dPoint3d** targetPtPP, IEnumerable<DPoint3d> sourcePt)
                {
                // A null sequence leaves the target pointer null and reports zero points, so the
                // caller must not free or read it.
                if (sourcePt == null)
                    {
                    *targetPtPP = null;
                    return 0;
                    }

                int             nPoint;
                IEnumerator<DPoint3d>    sourcePtItor;

                nPoint = 0;
                sourcePtItor = sourcePt.GetEnumerator ();
                // The sequence is walked twice, once to count and once to copy, so it must return
                // the same items each time; a sequence that changes between passes would overrun
                // or underfill the buffer.
                sourcePtItor.Reset ();

                if (sourcePtItor.MoveNext ())
                    {
                    do 
                        {
                        ++nPoint;
                        }while (sourcePtItor.MoveNext ());
                    }

                *targetPtPP = (_dPoint3d*) NativeMethods.bcMem_malloc ((UInt32)(nPoint * sizeof (_dPoint3d)));

                int     index;

                index = 0;

                // A fresh enumerator is taken because the counting one is exhausted; only this
                // second enumerator is disposed.
                sourcePtItor = sourcePt.GetEnumerator ();
                try
                    {
                    while (sourcePtItor.MoveNext ())
                        {
                        DPoint3d    point = sourcePtItor.Current;

                        Copy (*targetPtPP + index, ref point);
                        ++index;
                        }
                    }
                finally
                    {
                    if (sourcePtItor != null)
                        sourcePtItor.Dispose ();
                    }

                // The count from the first pass is returned, which matches the copied items only
                // if the sequence was stable.
                return nPoint;
                }

        internal unsafe static void        Copy (_dPoint3d** targetPtPP, DPoint3d[] sourcePt, int nPoint)
                {
                int             index = 0;
                _dPoint3d*      targetPt;

                *targetPtPP = (_dPoint3d*) NativeMethods.bcMem_malloc ((UInt32)(nPoint * sizeof (_dPoint3d)));

                // nPoint must not exceed sourcePt.Length, or the indexer throws after the buffer
                // has already been allocated.
                for (targetPt = *targetPtPP; index < nPoint; ++index, ++targetPt)
                    {
                    Copy (targetPt, ref sourcePt[index]);
                    }
                }

        internal unsafe static void        Copy (ref DPoint3d targetPt, _dPoint3d* sourcePt)
                {
                targetPt.X = (sourcePt->x);
                targetPt.Y = (sourcePt->y);
                targetPt.Z = (sourcePt->z);
                }

        internal unsafe static void        Copy (_dPoint3d* targetPt, ref DPoint3d sourcePt)
                {
                targetPt->x = (sourcePt.X);
                targetPt->y = (sourcePt.Y);
                targetPt->z = (sourcePt.Z);
                }
        }
    }
