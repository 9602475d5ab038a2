using Bentley.Geometry;

namespace Bentley.Civil.DTM
{
    /// <summary>
    /// Represents a Pond Design Criteria
    /// </summary>
    public class DTMPondDesignCriteria
    {
        /// <summary>
        /// What to design from
        /// </summary>
        public enum DTMPondDesignMethodEnum
        {
            /// <summary>
            /// Perimeter
            /// </summary>
            TopDown = 2,

            /// <summary>
            /// Lowest Point
            /// </summary>
            BottomUp = 1,
        }

        /// <summary>
        /// What to show
        /// </summary>
        public enum DTMPondTargetEnum
        {
            /// <summary>
            /// Need Volume
            /// </summary>
            Volume = 1,

            /// <summary>
            /// ANd Elevation
            /// </summary>
            Elevation = 2,
        }

        /// <summary>
        /// Result of the pond design.
        /// </summary>
        public enum DTMPondResult
        {
            /// <summary>
            /// Problem
            /// </summary>
            UnknownError = 5,

            /// <summary>
            /// Request Reference Points
            /// </summary>
            NoReferencePoints = 4,

            /// <summary>
            /// Request Design Criteria
            /// </summary>
            NoDesignCriteria = 3,

            /// <summary>
            /// Volume too Big
            /// </summary>
            TargetVolumeExceedsPondMaxVolume = 2,

            /// <summary>
            /// Volume too small
            /// </summary>
            TargetVolumeLessThanPondBoundary = 1,

            /// <summary>
            /// Just Fine
            /// </summary>
            TargetObtained = 0,
        }

        /// <summary>
        /// m_points is stored without copying, so ReferencePoints returns the same array the caller
        /// supplied.
        /// </summary>
        DPoint3d[] m_points;
        double m_sideSlope, m_freeBoard;
        DTMPondTargetEnum m_pondTarget;
        DTMPondDesignMethodEnum m_designMethod;
        double m_targetElevation, m_targetVolume;
        double m_pondElevation, m_pondVolume;
        DTMPondResult m_lastResult;

        /// <summary>
        /// Constructor for criteria targeting a volume or an elevation
        /// </summary>
        /// <param name="perimeterOrInvert">The design method.</param>
        /// <param name="perimerOrInvertPoints">The perimeter or invert points.</param>
        /// <param name="sideSlope">The side slope.</param>
        /// <param name="freeBoard">The free board.</param>
        /// <param name="pondTarget">What the design targets.</param>
        /// <param name="target">The target volume or elevation.</param>
        public DTMPondDesignCriteria(DTMPondDesignMethodEnum perimeterOrInvert, DPoint3d[] perimerOrInvertPoints, double sideSlope,
            double freeBoard, DTMPondTargetEnum pondTarget, double target)
        {
            m_designMethod = perimeterOrInvert;
            m_points = perimerOrInvertPoints;
            m_sideSlope = sideSlope;
            m_freeBoard = freeBoard;
            m_pondTarget = pondTarget;

            // Only the target that matches pondTarget is set. The other target stays 0.
            if (pondTarget == DTMPondTargetEnum.Elevation)
                m_targetElevation = target;
            else
                m_targetVolume = target;

            // The achieved values start at 0 and the last result at TargetObtained, and none of
            // the code here changes them later.
            m_pondElevation = 0;
            m_pondVolume = 0;
            m_lastResult = DTMPondResult.TargetObtained;
        }

        /// <summary>
        /// Default Constructor
        /// </summary>
        public DTMPondDesignCriteria()
        {
            // The default constructor leaves the reference points null and the design method at
            // its zero default, which is not a named DTMPondDesignMethodEnum member.
            m_sideSlope = 1.0;
            m_freeBoard = 0;
            m_pondTarget = DTMPondTargetEnum.Volume;
            // Targets a volume of 100000 with a side slope of 1.0 and no freeboard.
            m_targetVolume = 100000;
            m_targetElevation = 0;
            m_pondElevation = 0;
            m_pondVolume = 0;
            m_lastResult = DTMPondResult.TargetObtained;
        }

        /// <summary>
        /// Provides Side Slope property for the pond.
        /// </summary>
        public double SideSlope
        {
            get { return m_sideSlope; }
            set { m_sideSlope = value; }
        }

        /// <summary>
        /// Provides Free Board property for the pond.
        /// </summary>
        public double FreeBoard
        {
            get { return m_freeBoard; }
            set { m_freeBoard = value; }
        }

        /// <summary>
        /// Specifies if the pond design is to target a volume.
        /// </summary>
        public DTMPondTargetEnum PondTarget
        {
            get { return m_pondTarget; }
            set { m_pondTarget = value; }
        }

        /// <summary>
        /// Specifies how the pond design is to be performed.  On a bottom up method or from a perimeter.
        /// </summary>
        public DTMPondDesignMethodEnum PondDesignMethod
        {
            get { return m_designMethod; }
            set { m_designMethod = value; }
        }

        /// <summary>
        /// Provides the target volume.
        /// </summary>
        public double TargetVolume
        {
            get { return m_targetVolume; }
            set { m_targetVolume = value; }
        }

        /// <summary>
        /// Provides the target elevation.
        /// </summary>
        public double TargetElevation
        {
            get { return m_targetElevation; }
            set { m_targetElevation = value; }
        }

        /// <summary>
        /// Provides the bounds for a pond design.
        /// </summary>
        public void SetReferencePoints(DPoint3d[] points)
        {
            m_points = points;
        }

        /// <summary>
        /// Provides access to the reference points.
        /// </summary>
        public DPoint3d[] ReferencePoints
        {
            get { return m_points; }
        }

        /// <summary>
        /// Returns the final pond elevation returned by the DTM. 
        /// </summary>
        public double AchievedPondElevation
        {
            get { return m_pondElevation; }
        }

        /// <summary>
        /// Returns the final pond volume returned by the DTM.
        /// </summary>
        public double AchievedPondVolume
        {
            get { return m_pondVolume; }
        }

        /// <summary>
        /// Returns the result of the last pond design analysis.
        /// </summary>
        public DTMPondResult LastResult
        {
            get { return m_lastResult; }
        }
    }
}
