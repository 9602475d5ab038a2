/*
 * Contract for an auxiliary coordinate system that IACSManager activates per viewport: it supplies
 * identity strings, origin and rotation, converts points to and from text, and draws and snaps to
 * a grid in a viewport.
 */
using Bentley.Civil;
using Bentley.Geometry;
using Bentley.Civil.Geometry;

using Bentley.Civil.BCSystem;
using Bentley.Civil.Objects;
using Bentley.Civil.Graphics;
using Bentley.Civil.Geometry.Linear;

namespace Bentley.Civil.CadSystem
    {
    ///-------------------------------------------------------------------------------------
    ///<summary>
    /// Auxiliary Coordinate System interface.
    ///</summary>
    ///-------------------------------------------------------------------------------------
    public interface IAuxiliaryCoordinatesSystem
        {
        string Name
            {
            get;
            }

        string Description
            {
            get;
            }

        string TypeName
            {
            get;
            }

        string GetAxisLabel (int axis);

        DPoint3d GetOrigin (DPoint3d origin);

        DMatrix3d GetRotation (DMatrix3d matrix);

        DMatrix3d GetRotation (DMatrix3d matrix, DPoint3d position);

        DPoint3d PointFromString (string errorMsg, string inString, bool relative, DPoint3d lastPoint);

        /// <summary>
        /// Opposite direction of PointFromString; delta and deltaOrigin play the part that relative
        /// and lastPoint play there.
        /// </summary>
        string StringFromPoint (string errorMsg, DPoint3d inPoint, bool delta, DPoint3d deltaOrigin);

        void DrawGrid (IViewport vP);

        DPoint3d PointToGrid (IViewport vP, DPoint3d point);
        }
    }
