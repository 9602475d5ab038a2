/*
 * Holds a look-at camera as a Position, a target Origin and an orthonormal
 * ViewDirection/RightVector/UpVector frame, plus field of view and clip distances. The movement
 * methods shift Position, Origin or both. The rotation methods swing one point around the other
 * and then call CalculateViewAndRightVectors to rebuild the frame. GetModelMatrix and
 * GetProjectionMatrix turn this state into matrices for rendering. Serialization writes only
 * base-class data and skips camera values found in older streams.
 */
using System;
using System.IO;
using SysaNix;
using OpenTK;
using OpenTK.Graphics.OpenGL;

namespace CPEngineControl.OpenGL
{
    /// <summary>
    /// camera
    /// </summary>
    public class CPCameraGL : CPObject
    {
        /// <summary>
        /// Kept at one twentieth of the current Fov, so each zoom changes the field of view by 5%
        /// of its present value.
        /// </summary>
        private float zoomStep;
        /// <summary>
        /// Percentage of the distance to Origin covered by one parameterless forward or backward
        /// step.
        /// </summary>
        private float moveFactor;

        public Vector3 Position { get; set; }
        public Vector3 ViewDirection { get; set; }
        public Vector3 RightVector { get; set; }
        public Vector3 UpVector { get; set; }
        public Vector3 Origin { get; set; }

        public float AspectRatio { get; set; }
        public float Fov { get; set; }
        public float ZNear { get; set; }
        public float ZFar { get; set; }

        /// <summary>
        /// Starts 100 units up +Z, looking at the world origin along −Z, with +Y up.
        /// </summary>
        internal CPCameraGL() : base(ObjectType.Undefined, 1)
        {
            Position = new Vector3(0.0f, 0.0f, 100.0f);
            ViewDirection = new Vector3(0.0f, 0.0f, -1.0f);
            RightVector = new Vector3(1.0f, 0.0f, 0.0f);
            UpVector = new Vector3(0.0f, 1.0f, 0.0f);
            Origin = new Vector3(0.0f, 0.0f, 0.0f);

            AspectRatio = 1.0f;
            // In radians: π/4, a 45° field of view.
            Fov = (float)CPConstants.PI/4.0f;
            ZNear = 1e-3f;
            ZFar = 1e5f;

            zoomStep = Fov / 20;
            moveFactor = 10.0f;
        }

        /// <summary>
        /// Scales Position and Origin per axis before building the look-at matrix; UpVector is not
        /// scaled.
        /// </summary>
        public Matrix4 GetModelMatrix(float scaleX, float scaleY, float scaleZ)
        {
            Vector3 position = new Vector3(Position.X * scaleX, Position.Y * scaleY, Position.Z * scaleZ);
            Vector3 origin = new Vector3(Origin.X * scaleX, Origin.Y * scaleY, Origin.Z * scaleZ);
            Matrix4 modelMatrix = Matrix4.LookAt(position, origin, UpVector);
            return modelMatrix;
        }
 
        public Matrix4 GetProjectionMatrix(CPProjectionType projectionType, CPPointOfView pointOfView, int width, int height)
        {
            Matrix4 projectionMatrix;

            if (projectionType == CPProjectionType.Perspective)
            {
                // The perspective case uses the stored AspectRatio and ignores width and height.
                projectionMatrix = Matrix4.CreatePerspectiveFieldOfView(Fov, AspectRatio, ZNear, ZFar);
            }
            else
            {
                Vector3 vector = Position - Origin;
                // The visible height is twice what the perspective frustum shows at the target
                // distance. For example, at distance 100 with Fov π/4: 100 × tan(π/8) × 2 ≈ 82.8.
                // Height must be nonzero for the width ratio.
                float height2 = (float)(vector.Length * Math.Tan(Fov / 2)) * 2; // adding the factor '2' makes a better fit
                float width2 = height2 * width / height;
                projectionMatrix = Matrix4.CreateOrthographic(width2, height2, 0.0f, 3.4028236e+34f);
            }


            return projectionMatrix;
        }

        public void Move(float dx, float dy, float dz)
        {
            Vector3 displacement = new Vector3(dx, dy, dz);
            Move(displacement);
        }

        /// <summary>
        /// Translates Position and Origin together, so the view direction is unchanged.
        /// </summary>
        public void Move(Vector3 displacement)
        {
            Position += displacement;

            Origin += displacement;
        }

        /// <summary>
        /// Moves only Position, so the distance to Origin changes, but ViewDirection is not
        /// recomputed.
        /// </summary>
        public void MoveForward(float distance)
        {
            Position += ViewDirection * distance;
        }

        public void StrafeRight(float distance)
        {
            Position += RightVector * distance;
            Origin += RightVector * distance;
        }

        public void MoveUpward(float distance)
        {
            Position += UpVector * distance;
            Origin += UpVector * distance;
        }

        /// <summary>
        /// Returns origin + R·(point − origin), using only the 3×3 rotation part of the matrix. The
        /// angle is in radians, about the given direction.
        /// </summary>
        private Vector3 RotatePoint(Vector3 point, Vector3 origin, Vector3 direction, float angle)
        {
            Matrix4 matrix = Matrix4.CreateFromAxisAngle(direction, angle);
            Vector3 vector = point - origin;
            Vector3 p;
            p.X = matrix.M11 * vector.X + matrix.M12 * vector.Y + matrix.M13 * vector.Z;
            p.Y = matrix.M21 * vector.X + matrix.M22 * vector.Y + matrix.M23 * vector.Z;
            p.Z = matrix.M31 * vector.X + matrix.M32 * vector.Y + matrix.M33 * vector.Z;
            p += origin;

            return p;
        }

        /// <summary>
        /// Orbits Position around Origin, first about UpVector and then about the old RightVector.
        /// It tilts UpVector by the same vertical angle so the frame stays consistent before it is
        /// rebuilt.
        /// </summary>
        public void Rotate(float angleX, float angleY)
        {
            Position = RotatePoint(Position, Origin, UpVector, angleX);
            Position = RotatePoint(Position, Origin, RightVector, angleY);

            UpVector = Vector3.Normalize(RotatePoint(Origin + UpVector, Origin, RightVector, angleY) - Origin);

            CalculateViewAndRightVectors();
        }

        /// <summary>
        /// The mirror of Rotate: Origin swings around a fixed Position, turning the camera in
        /// place.
        /// </summary>
        public void RotateCamera(float angleX, float angleY)
        {
            Origin = RotatePoint(Origin, Position, UpVector, angleX);
            Origin = RotatePoint(Origin, Position, RightVector, angleY);

            UpVector = Vector3.Normalize(RotatePoint(Position + UpVector, Position, RightVector, angleY) - Position);

            CalculateViewAndRightVectors();
        }

        public void ZoomIn()
        {
            // Because the step is always Fov/20, the guard holds for any positive Fov. For
            // example, Fov 0.785 gives step 0.039, leaving Fov 0.746 and the next step 0.037.
            if (Fov - zoomStep > 0.0)
            {
                Fov -= zoomStep;
                zoomStep = Fov / 20.0f;
            }
        }

        public void ZoomOut()
        {
            // Keeps Fov below π, where tan(Fov/2) in the projection would blow up.
            if (Fov + zoomStep < (float)Math.PI)
            {
                Fov += zoomStep;
                zoomStep = Fov / 20.0f;
            }
        }

        public void MoveForward()
        {
            // Covers 10% of the remaining distance. For example, 100 becomes 90, then 81, so
            // repeated steps approach Origin without passing it.
            float distance = (Origin - Position).Length * moveFactor / 100.0f;
            MoveForward(distance);
        }

        public void MoveBackward()
        {
            float distance = (Origin - Position).Length * moveFactor / 100.0f;
            MoveForward(-distance);
        }

        /// <summary>
        /// Gram–Schmidt style: view from Position to Origin, right = view × up, then up re-derived
        /// as right × view. Position and Origin must differ or normalization yields NaN.
        /// </summary>
        public void CalculateViewAndRightVectors()
        {
            ViewDirection = Vector3.Normalize(Origin - Position);
            RightVector = Vector3.Normalize(Vector3.Cross(ViewDirection, UpVector));
            UpVector = Vector3.Normalize(Vector3.Cross(RightVector, ViewDirection));
        }

         public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);

            // Version-1 streams carry 21 single-precision values after the base data. They are
            // read only to advance the stream, and the camera keeps its current state.
            if (Version == 1)
            {
                binStream.ReadSingle();
                binStream.ReadSingle();
                binStream.ReadSingle();
                binStream.ReadSingle();
                binStream.ReadSingle();
                binStream.ReadSingle();
                binStream.ReadSingle();
                binStream.ReadSingle();
                binStream.ReadSingle();
                binStream.ReadSingle();
                binStream.ReadSingle();
                binStream.ReadSingle();
                binStream.ReadSingle();
                binStream.ReadSingle();
                binStream.ReadSingle();
                binStream.ReadSingle();
                binStream.ReadSingle();
                binStream.ReadSingle();
                binStream.ReadSingle();
                binStream.ReadSingle();
                binStream.ReadSingle();
            }
        }

        public override void SerializeOut(BinaryWriter binStream)
        {
            // Marks output as version 2 before the base write. No camera values follow, so
            // SerializeIn's version-1 skip does not apply to it.
            Version = 2;

            base.SerializeOut(binStream);
        }
    }
}
