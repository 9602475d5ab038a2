/*
 * Wraps native DTM handles for managed code: an editor that holds a native DTM pointer, value
 * records naming the feature a draped point lies on, and a draped line whose points are walked by
 * an enumerator. The line hands its native handle to each new enumerator. The enumerator keeps an
 * index cursor and asks the native line for its size on every MoveNext. The line and the
 * enumerator both reach Release from Dispose(true) and from Dispose(false).
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using Bentley.DTM;
using Bentley.Geometry;
using Bentley.Exceptions;

namespace Bentley.Civil.DTM
    {
    /// <summary>
    /// This class defines the DTM editor
    /// </summary>
    public class DTMTinEditor : IDisposable
        {
        /// <summary>
        /// Starts as null, so SelectedFeaturePoints returns null until this field is assigned.
        /// </summary>
        private DPoint3d[]      m_featurePoints    = null;
       
        /// <summary>
        /// Get selected feature points
        /// </summary>
        public DPoint3d[] SelectedFeaturePoints
            {
            get { return m_featurePoints; }
            }

        /// <summary>
        /// Raw native DTM pointer taken as given by the constructor; the empty Dispose(bool) below
        /// does not touch it.
        /// </summary>
        unsafe private IBcDTM* m_nativeDtm;

        unsafe internal DTMTinEditor (IBcDTM* nativeDtm)
            {
            m_nativeDtm = nativeDtm;
            }

        /// <summary>
        /// Copies the field into a local and checks it once, so callers get either a non-null
        /// pointer or an ArgumentNullException passed through ThrowingPolicy.Apply.
        /// </summary>
        unsafe private IBcDTM* BcDTM
            {
            get
                {
                IBcDTM*   nativeDtm = m_nativeDtm;
                if (null == nativeDtm)
                    {
                    throw ThrowingPolicy.Apply (new ArgumentNullException ("m_nativeDtm"));
                    }

                return nativeDtm;
                }
            }

        /// <summary>
        /// Does nothing for either argument, so disposing the editor frees nothing; Dispose() still
        /// suppresses finalization.
        /// </summary>
        protected virtual void Dispose(bool bDisposing)
            {
            }
        #region IDisposable Members
        public void Dispose()
            {
            Dispose(true);
            GC.SuppressFinalize(this);
            }
        #endregion
        }

    /// <summary>
    /// Drape point structure
    /// </summary>
	public struct DTMDrapePointFeature
        {
        /// <summary>
        /// Set only through the internal constructor; a default-constructed instance has zero for
        /// every number and default values for the type and id.
        /// </summary>
        private int               m_dtmFeatureIndex;
        private DTMFeatureType    m_dtmFeatureType;
        private long              m_dtmUserTag;
        private DTMFeatureId      m_dtmFeatureId;
        private int               m_priorFeaturePoint;
        private int               m_nextFeaturePoint;

        /// <summary>
        /// Initializes the drape point feature
        /// </summary>
        internal DTMDrapePointFeature (int dtmFeatureIndex, DTMFeatureType dtmFeatureType, long dtmUserTag, DTMFeatureId dtmFeatureId, int priorFeaturePoint,int nextFeaturePoint)
            {
            m_dtmFeatureIndex = dtmFeatureIndex;
            m_dtmFeatureType = dtmFeatureType;
            m_dtmUserTag=dtmUserTag;
            m_dtmFeatureId=dtmFeatureId;
            m_priorFeaturePoint=priorFeaturePoint;
            m_nextFeaturePoint=nextFeaturePoint;
            }

        /// <summary>
        /// Gets the feature index
        /// </summary>
        public Int32 DtmFeatureIndex
            {
            get { return m_dtmFeatureIndex; }
            }

        /// <summary>
        /// Gets the feature type
        /// </summary>
        public DTMFeatureType DtmFeatureType
            {
            get { return m_dtmFeatureType; }
            }

        /// <summary>
        /// Gets feature ID
        /// </summary>
        public DTMFeatureId DtmFeatureId
            {
            get {return m_dtmFeatureId;}        
            }

        /// <summary>
        /// Gets the user tag
        /// </summary>
        public Int64 DtmUserTag
            {
            get {return m_dtmUserTag;}
            }

        /// <summary>
        /// Gets the prior feature point
        /// </summary>
        public Int32 DtmFeaturePriorPoint
            {
            get {return m_priorFeaturePoint;}
            }

        /// <summary>
        /// Gets the next feature point
        /// </summary>
        public Int32 DtmFeatureNextPoint
            {
            get { return m_nextFeaturePoint; }
            }
        }

    /// <summary>
    /// This class defines drape point
    /// </summary>
    public partial class DTMDrapedLinearElementPoint
        {
        #region Public Properties
        /// <summary>
        /// Drape point code
        /// </summary>
        public DTMDrapedLinearElementPointCode Code
            {
            get { return m_code; }
            }

        /// <summary>
        /// Distance along
        /// </summary>
        public Double DistanceAlong
            {
            get { return m_distanceAlong; }
            }

        /// <summary>
        /// Coordinates of the point
        /// </summary>
        public DPoint3d Coordinates
            {
            get { return m_coordinates; }
            }

        /// <summary>
        /// Feature Ids the point drapes on
        /// </summary>
        public DTMFeatureId[] FeatureIds
            {
            get { return m_featureIds; }
            }

        /// <summary>
        /// Draped features
        /// </summary>
        public DTMDrapePointFeature[] Features
            {
            get { return m_features; }
            }
        #endregion

        #region private members
        private DTMDrapedLinearElementPointCode m_code;
        private Double m_distanceAlong;
        private DPoint3d m_coordinates;
        private DTMFeatureId[] m_featureIds;
        private DTMDrapePointFeature[] m_features;
        /// <summary>
        /// Private, so only code inside this class can create instances; outside callers get points
        /// only from the draped line's enumerator.
        /// </summary>
        private DTMDrapedLinearElementPoint ()
            {
            }
        #endregion
        }


    /// <summary>
    /// This class describes linear elements draped on DTM
    /// </summary>
    public partial class DTMDrapedLinearElement : IEnumerable<DTMDrapedLinearElementPoint>, System.IDisposable
        {
        #region IEnumerable Members
        /// <summary>
        /// Every GetEnumerator call passes this same handle to a new enumerator, so all enumerators
        /// over one line share it.
        /// </summary>
        unsafe IBcDTMDrapedLine* m_dtmDrapedLine;
        
        [System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Never)]
        unsafe public IBcDTMDrapedLine* ExternalHandle
            {get {return m_dtmDrapedLine;}}
        
        /// <summary>
        /// The non-generic GetEnumerator routes through here to the virtual generic GetEnumerator,
        /// so overriding either method changes what both foreach forms return.
        /// </summary>
        internal virtual System.Collections.IEnumerator         GetEnumeratorInternal()
            {
            return GetEnumerator();
            }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
            return GetEnumeratorInternal();
            }

        unsafe public virtual System.Collections.Generic.IEnumerator<DTMDrapedLinearElementPoint> GetEnumerator()
            {
            return new DTMDrapedLinearElementPointEnumerator (m_dtmDrapedLine);
            }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Dispose(true) goes through Destroy, which only calls Release, so both branches end in
        /// the same Release call.
        /// </summary>
        protected virtual void Dispose(bool bDisposing)
            {
            if (bDisposing)
                {
                Destroy ();
                }
            else
                {
                Release ();
                }
            }

        private void Destroy()
            {
            Release ();
            }

        /// <summary>
        /// Dispose of the DTM
        /// </summary>
        public void Dispose()
            {
            Dispose(true);
            GC.SuppressFinalize(this);
            }
        #endregion
        }

    /// <summary>
    ///  Stepping enumerator for the feature's points.
    /// </summary>
    public partial class DTMDrapedLinearElementPointEnumerator : IEnumerator<DTMDrapedLinearElementPoint>
        {    
        unsafe IBcDTMDrapedLine* m_dtmDrapedLine;
        /// <summary>
        /// Cursor into the native line; Reset sets it to -1, before the first point, so the next
        /// MoveNext lands on index 0.
        /// </summary>
        int                     m_index;

        object System.Collections.IEnumerator.Current
            {get { return Current; }}

        protected virtual void Dispose(bool bDisposing)
            {
            if (bDisposing)
                {
                Destroy ();
                }
            else
                {
                Release ();
                }
            }

        private void Destroy()
            {
            Release ();
            }

        #region IEnumerator Members

        /// <summary>
        /// Move to next
        /// </summary>
        unsafe public virtual bool MoveNext ()
            {
            // The size is read fresh on each call. Example: size 3 after Reset gives true three
            // times (cursor 0, 1, 2), then false because 2 < 2 fails. Size 0 gives false at once
            // because -1 < -1 fails.
            int count = NativeMethods.DTMDrapedLine_getSize (m_dtmDrapedLine);
            int index = m_index;

            if (index < count - 1)
                {
                m_index = index + 1;

                return true;
                }
            else
                return false;
            }

        /// <summary>
        /// Reset the state
        /// </summary>
        public virtual void Reset ()
            {
            // Needed before a second pass, since MoveNext never moves the cursor back.
            m_index = -1;
            }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
            {
            Dispose(true);
            GC.SuppressFinalize(this);
            }
        #endregion
        }
    }
