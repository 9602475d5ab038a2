/*
 * Keeps an editable list of 3D points tied to a reference point, with Add, Remove and Clear to
 * change the list and methods that rotate or move every point in place. Rotations pivot on
 * ReferencePoint unless a pivot is passed in, and Move shifts the reference point too, so later
 * rotations turn around the moved pivot.
 */
using SysaNix;
using TortaTix;
using TortaTix.Point;
using System;
using System.Collections.Generic;

namespace CPEngineControl
{
    public class CPRubberband
    {
        //****************************************************
        //  public properties and events
        //****************************************************
        public bool IsPolyline { get; set; }

        public bool IsContinuous { get; set; }

        public List<CPPoint3D> Points { get; set; }

        public CPPoint3D ReferencePoint { get; set; }

        //****************************************************
        //  constructor methods
        //****************************************************
        public CPRubberband(CPPoint3D referencePoint, bool isPolyline, bool isContinuous)
        {
            IsPolyline = isPolyline;
            IsContinuous = isContinuous;
            Points = new List<CPPoint3D>();
            ReferencePoint = referencePoint;
        }

        public void Add(CPPoint3D point)
        {
            Points.Add(point);
        }

        /// <summary>
        /// Drops the most recent point, so repeated calls undo Add in reverse order; on an empty
        /// list it does nothing.
        /// </summary>
        public void Remove()
        {
            if (Points.Count > 0)
                Points.RemoveAt(Points.Count - 1);
        }

        public void Clear()
        {
            Points.Clear();
        }

        public int Count()
        {
            return Points.Count;
        }

        /// <summary>
        /// Rotates every point about ReferencePoint in the XY plane by an angle in radians, keeping
        /// Z and writing into the existing point objects. With the reference at (1, 1) and rotation
        /// π/2, a point at (2, 1) has offset (1, 0), which becomes (0, 1), so the point ends at (1,
        /// 2).
        /// </summary>
        public void Rotate2D(double rotation)
        {
            double s = Math.Sin(rotation);
            double c = Math.Cos(rotation);

            foreach (CPPoint3D p in Points)
            {
                double x = p.X - ReferencePoint.X;
                double y = p.Y - ReferencePoint.Y;
                double z = p.Z;
                double zRef = ReferencePoint.Z;

                p.X = x * c + y * -s + ReferencePoint.X;
                p.Y = x * s + y * c + ReferencePoint.Y;
                p.Z = z;
            }
        }

        /// <summary>
        /// Delegates each point to CPPoint3D.Rotate about the z axis around ReferencePoint and
        /// copies the result back, so list entries keep their object identity.
        /// </summary>
        public void Rotate(double rotation)
        {
            foreach (CPPoint3D p in Points)
            {
                CPPoint3D rotatedPoint = p.Rotate(rotation, ReferencePoint, AxisId.zAxis);
                p.X = rotatedPoint.X;
                p.Y = rotatedPoint.Y;
                p.Z = rotatedPoint.Z;
            }
        }

        public void Move(CPPoint3D moveVector)
        {
            ReferencePoint.Move(moveVector);
            foreach (CPPoint3D p in Points)
                p.Move(moveVector);
        }

        /// <summary>
        /// Same rotation as the other Rotate2D, but about the given pivot; ReferencePoint is
        /// neither used nor changed.
        /// </summary>
        public void Rotate2D(double rotation, CPPoint3D referencePoint)
        {
            double s = Math.Sin(rotation);
            double c = Math.Cos(rotation);

            foreach (CPPoint3D p in Points)
            {
                double x = p.X - referencePoint.X;
                double y = p.Y - referencePoint.Y;
                double z = p.Z;
                double zRef = referencePoint.Z;

                p.X = x * c + y * -s + referencePoint.X;
                p.Y = x * s + y * c + referencePoint.Y;
                p.Z = z;
            }
        }

    }
}
