using System;
using Bentley.Civil;
using Bentley.Civil.Objects;
using Bentley.Geometry;

namespace Bentley.Civil.CadSystem
    {
    ///----------------------------------------------------------------------------------
    ///<summary>
    /// Encapsulates information regarding the computed snap detail for a snap desriptor.
    /// This information will be passed back to the software raising the event to adjust
    /// the computed snap for this snap descriptor.
    ///</summary>
    ///----------------------------------------------------------------------------------
    public class SnapKeyPointSelectionResponse : ISnapKeyPointSelectionResponse
        {
        /// <summary>
        /// Set by both constructors.
        /// </summary>
        SnapSelectionStatus m_status;
        /// <summary>
        /// Origin and First are the values the status-only constructor leaves in place.
        /// </summary>
        DPoint3d m_computedPoint = new DPoint3d (0.0, 0.0);
        /// <summary>
        /// Set by both constructors.
        /// </summary>
        SnapType m_computedMode = SnapType.First;

        ///-----------------------------------------------------------------------------------
        ///<summary> Constructor that specifies a status </summary>
        ///<param name="status">Status of the snap</param>
        ///-----------------------------------------------------------------------------------
        public SnapKeyPointSelectionResponse (SnapSelectionStatus status)
            {
            // Stored before the check, but a throw discards the whole object.
            m_status = status;

            // Modify needs a computed point and mode, which this overload does not take, so it is
            // rejected.
            if (status == SnapSelectionStatus.Modify)
                throw new Exception ("Invalid selection status"); // this behavior is not supported
            }

        /// <summary>
        /// This overload accepts any status, including Modify.
        /// </summary>
        public SnapKeyPointSelectionResponse(SnapSelectionStatus status, SnapType computedMode, DPoint3d computedPoint)
            {
            m_status = status;
            m_computedMode = computedMode;
            m_computedPoint = computedPoint;
            }

        ///--------------------------------------------------------------------------------------
        ///<summary>
        /// Gets the computed mode
        ///</summary>
        ///--------------------------------------------------------------------------------------
        public SnapType ComputedMode
            {
            get { return m_computedMode; }
            }

        ///--------------------------------------------------------------------------------------
        ///<summary>
        /// Gets the computed point
        ///</summary>
        ///--------------------------------------------------------------------------------------
        public DPoint3d ComputedPoint
            {
            get { return m_computedPoint; }
            }

        ///--------------------------------------------------------------------------------------
        ///<summary>
        /// Gets the status of the response
        ///</summary>
        ///--------------------------------------------------------------------------------------
        public SnapSelectionStatus Status
            {
            get { return m_status; }
            }
        }
    }
