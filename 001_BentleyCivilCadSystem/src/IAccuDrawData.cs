/*
 * Read-only view of AccuDraw state exposed by IAccuDrawManager.AccuDrawData; ResetFlags is its
 * only member that is not a getter.
 */
using Bentley.Geometry;

namespace Bentley.Civil.CadSystem
    {
    public interface IAccuDrawData
        {
        /// <summary>
        /// Holds AccuDrawFlags bits, so several may be set at once.
        /// </summary>
        AccuDrawFlags Flags { get; }

        /// From GetConstructionData
        DPoint3d Origin { get; }
        DPoint3d Delta { get; }
        DMatrix3d Rotation { get; }

        /// From GetNumericData
        DVector3d Vector { get; }
        double Distance { get; }
        double Angle { get; }

        void ResetFlags ();
        }
    }
