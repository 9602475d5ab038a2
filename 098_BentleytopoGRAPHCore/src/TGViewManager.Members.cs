using System;
using TortaTix;
using TortaTix.Point;

namespace Bentley.topoGRAPH.Core
{
    public partial class TGViewManager
    {
        /// <summary>
        /// Shows the area between the two corners (master units of the active model) in the view.
        /// </summary>
        public virtual unsafe bool FitToPoints(int viewIndex, CPPoint3D LowerLeft, CPPoint3D UpperRight)
        {
            if (!IsValidIndex(viewIndex) || LowerLeft == null || UpperRight == null)
                return false;
            double uors = Bentley.Internal.MicroStation.ModelReference.Active.UorPerMaster;
            double* origin = stackalloc double[3];
            double* delta = stackalloc double[3];
            origin[0] = Math.Min(LowerLeft.X, UpperRight.X) * uors;
            origin[1] = Math.Min(LowerLeft.Y, UpperRight.Y) * uors;
            origin[2] = Math.Min(LowerLeft.Z, UpperRight.Z) * uors;
            delta[0] = Math.Abs(UpperRight.X - LowerLeft.X) * uors;
            delta[1] = Math.Abs(UpperRight.Y - LowerLeft.Y) * uors;
            delta[2] = Math.Abs(UpperRight.Z - LowerLeft.Z) * uors;
            return Utilities.mdlView_setArea(viewIndex, origin, delta) == 0 && RefreshView(viewIndex);
        }

        /// <summary>
        /// Defines a fence of the points (master units) in the view; a fence needs three points or more.
        /// </summary>
        public virtual unsafe bool CreateFence(int viewIndex, CPPoint3DCollection points)
        {
            if (!IsValidIndex(viewIndex) || points == null || points.Count < 3)
                return false;
            double uors = Bentley.Internal.MicroStation.ModelReference.Active.UorPerMaster;
            double[] vertices = new double[points.Count * 3];
            for (int i = 0; i < points.Count; i++)
            {
                vertices[3 * i] = points[i].X * uors;
                vertices[3 * i + 1] = points[i].Y * uors;
                vertices[3 * i + 2] = points[i].Z * uors;
            }
            fixed (double* vertex = vertices)
                return Utilities.mdlFence_define(vertex, points.Count, viewIndex, 1) == 0;
        }

        /// <summary>
        /// Rotates the view about its z axis to the angle (radians).
        /// </summary>
        public virtual unsafe bool RotateView(int viewIndex, double angle)
        {
            if (!IsValidIndex(viewIndex))
                return false;
            double* rotation = stackalloc double[9];
            double cos = Math.Cos(angle), sin = Math.Sin(angle);
            rotation[0] = cos; rotation[1] = -sin; rotation[2] = 0;
            rotation[3] = sin; rotation[4] = cos; rotation[5] = 0;
            rotation[6] = 0; rotation[7] = 0; rotation[8] = 1;
            return Utilities.mdlView_rotateToRMatrix(rotation, viewIndex) == 0 && RefreshView(viewIndex);
        }
    }
}
