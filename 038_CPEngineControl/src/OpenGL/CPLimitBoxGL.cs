/*
 * Keeps an axis-aligned 3D box between the corner points Min and Max, draws it as a wireframe with
 * OpenTK's immediate-mode OpenGL calls, and can clip other geometry to it with the six
 * fixed-function clip planes. Fourteen handle blips, one per corner and one per face centre, live
 * in a private collection that can be merged into a caller's collection for picking. Interaction
 * is two-phase: SetSelectedBlip picks a blip, then either SetResizingDelta (face blips) or
 * MovingPosition (vertex blips) sets a pending change that Draw previews in white. Resize or Move
 * then writes that change into Min/Max and clears the selection.
 */
namespace CPEngineControl.OpenGL
{
    using TortaTix.Point;
    using OpenTK;
    using OpenTK.Graphics.OpenGL;
    using System;
    using System.Drawing;

    /// <summary>
    /// Every corner, face centre and clip plane is recomputed from Min and Max on each access, so
    /// changing Max or Min moves the whole box and its handles on the next Draw or UpdateBlips.
    /// </summary>
    internal class CPLimitBoxGL
    {
        /// <summary>
        /// Holds the 14 handle blips in constructor order (V0..V7, then MxMin, MxMax, MyMin, MyMax,
        /// MzMin, MzMax); UpdateBlips reads them back by index 0..13, so that order must not
        /// change.
        /// </summary>
        private CPBlipCollectionGL blips = new CPBlipCollectionGL(null, Color.Cyan, 1);
        /// <summary>
        /// Blip chosen by SetSelectedBlip; null means no resize or move is in progress, and Draw
        /// shows no preview.
        /// </summary>
        private CPBlip selectedBlip;
        /// <summary>
        /// PositiveInfinity marks "no resize pending"; otherwise it is the coordinate the selected
        /// face would move to on Resize.
        /// </summary>
        private double resizingValue = double.PositiveInfinity;
        /// <summary>
        /// Corners of the selected face, captured when the blip is selected and not refreshed
        /// afterwards, so the resize preview stays anchored to the box as it was at selection time.
        /// </summary>
        private OpenTK.Vector3d v0, v1, v2, v3;
        /// <summary>
        /// End points of a segment through the selected face's centre along its normal, set only
        /// for face blips.
        /// </summary>
        private OpenTK.Vector3d s0, s1;

        public CPLimitBoxGL()
        {
            Max = new CPPoint3D();
            Min = new CPPoint3D();
            On = false;
            LineWidth = 2;
            Color = Color.Yellow;
            VertexBlipColor = Color.Blue;
            MiddleBlipColor = Color.Orange;
            selectedBlip = null;
            resizingValue = double.PositiveInfinity;
            MovingPosition = null;

            blips.Add(CreateBlip(V0, CPBlipType.LimitBoxV0, VertexBlipColor));
            blips.Add(CreateBlip(V1, CPBlipType.LimitBoxV1, VertexBlipColor));
            blips.Add(CreateBlip(V2, CPBlipType.LimitBoxV2, VertexBlipColor));
            blips.Add(CreateBlip(V3, CPBlipType.LimitBoxV3, VertexBlipColor));
            blips.Add(CreateBlip(V4, CPBlipType.LimitBoxV4, VertexBlipColor));
            blips.Add(CreateBlip(V5, CPBlipType.LimitBoxV5, VertexBlipColor));
            blips.Add(CreateBlip(V6, CPBlipType.LimitBoxV6, VertexBlipColor));
            blips.Add(CreateBlip(V7, CPBlipType.LimitBoxV7, VertexBlipColor));
            blips.Add(CreateBlip(MxMin, CPBlipType.LimitBoxMxMin, MiddleBlipColor));
            blips.Add(CreateBlip(MxMax, CPBlipType.LimitBoxMxMax, MiddleBlipColor));
            blips.Add(CreateBlip(MyMin, CPBlipType.LimitBoxMyMin, MiddleBlipColor));
            blips.Add(CreateBlip(MyMax, CPBlipType.LimitBoxMyMax, MiddleBlipColor));
            blips.Add(CreateBlip(MzMin, CPBlipType.LimitBoxMzMin, MiddleBlipColor));
            blips.Add(CreateBlip(MzMax, CPBlipType.LimitBoxMzMax, MiddleBlipColor));
        }

        /// <summary>
        /// CPPoint3D must be a reference type, because the X/Y/Z setters below assign through the
        /// property; a point assigned here is therefore shared, and Resize and Move change it in
        /// place.
        /// </summary>
        public CPPoint3D Max { get; set; }
        public CPPoint3D Min { get; set; }
        public double XMax
        {
            get { return Max.X; }
            set { Max.X = value; }
        }
        public double YMax
        {
            get { return Max.Y; }
            set { Max.Y = value; }
        }
        public double ZMax
        {
            get { return Max.Z; }
            set { Max.Z = value; }
        }
        public double XMin
        {
            get { return Min.X; }
            set { Min.X = value; }
        }
        public double YMin
        {
            get { return Min.Y; }
            set { Min.Y = value; }
        }
        public double ZMin
        {
            get { return Min.Z; }
            set { Min.Z = value; }
        }
        public bool On { get; set; }
        public float LineWidth { get; set; }
        public Color Color { get; set; }

        /// <summary>
        /// V0..V3 lie on the x = XMin face and V4..V7 on the x = XMax face, with Vn and Vn+4
        /// differing only in x; Draw relies on this pairing for its four connecting edges.
        /// </summary>
        private OpenTK.Vector3d V0 { get { return Vertex(XMin, YMin, ZMin); } }
        private OpenTK.Vector3d V1 { get { return Vertex(XMin, YMax, ZMin); } }
        private OpenTK.Vector3d V2 { get { return Vertex(XMin, YMax, ZMax); } }
        private OpenTK.Vector3d V3 { get { return Vertex(XMin, YMin, ZMax); } }
        private OpenTK.Vector3d V4 { get { return Vertex(XMax, YMin, ZMin); } }
        private OpenTK.Vector3d V5 { get { return Vertex(XMax, YMax, ZMin); } }
        private OpenTK.Vector3d V6 { get { return Vertex(XMax, YMax, ZMax); } }
        private OpenTK.Vector3d V7 { get { return Vertex(XMax, YMin, ZMax); } }

        /// <summary>
        /// Face centres are midpoints of a diagonal of each face: V0/V2 and V4/V6 for the x faces,
        /// V3/V4 and V2/V5 for the y faces, V0/V5 and V3/V6 for the z faces. With X 0..4, Y 0..2, Z
        /// 0..2, MxMax is (4,1,1) and MyMin is (2,0,1).
        /// </summary>
        private OpenTK.Vector3d MxMin { get { return MiddlePoint(V0, V2); } }
        private OpenTK.Vector3d MxMax { get { return MiddlePoint(V4, V6); } }
        private OpenTK.Vector3d MyMin { get { return MiddlePoint(V3, V4); } }
        private OpenTK.Vector3d MyMax { get { return MiddlePoint(V2, V5); } }
        private OpenTK.Vector3d MzMin { get { return MiddlePoint(V0, V5); } }
        private OpenTK.Vector3d MzMax { get { return MiddlePoint(V3, V6); } }

        public Color VertexBlipColor { get; set; }
        public Color MiddleBlipColor { get; set; }
        public OpenTK.Vector3d S0 { get { return s0; } }
        public OpenTK.Vector3d S1 { get { return s1; } }

        public CPPoint3D MovingPosition { get; set; }

        private OpenTK.Vector3d Vertex(double x, double y, double z)
        {
            OpenTK.Vector3d v = new OpenTK.Vector3d(x, y, z);
            return v;
        }

        private OpenTK.Vector3d MiddlePoint(OpenTK.Vector3d v1, OpenTK.Vector3d v2)
        {
            OpenTK.Vector3d m = (v1 + v2) / 2.0;
            return m;
        }

        /// <summary>
        /// Packs plane coefficients a, b, c, d in the order GL.ClipPlane expects; OpenGL keeps
        /// points where a*x + b*y + c*z + d &gt;= 0.
        /// </summary>
        private double[] Plane(double a, double b, double c, double d)
        {
            double[] plane = new double[] { a, b, c, d };
            return plane;
        }

        /// <summary>
        /// Each plane keeps one side of a face: XMinPlane gives x - XMin &gt;= 0 and XMaxPlane
        /// gives XMax - x &gt;= 0, so together the six keep only points inside the box.
        /// </summary>
        private double[] XMinPlane { get { return Plane(1, 0, 0, -XMin); } }
        private double[] XMaxPlane { get { return Plane(-1, 0, 0, XMax); } }
        private double[] YMinPlane { get { return Plane(0, 1, 0, -YMin); } }
        private double[] YMaxPlane { get { return Plane(0, -1, 0, YMax); } }
        private double[] ZMinPlane { get { return Plane(0, 0, 1, -ZMin); } }
        private double[] ZMaxPlane { get { return Plane(0, 0, -1, ZMax); } }

        /// <summary>
        /// The box is drawn only while On is set and both corners report valid, so Draw does
        /// nothing for an unset box.
        /// </summary>
        private bool IsVisible()
        {
            return On && Max.IsValid() && Min.IsValid();
        }

        /// <summary>
        /// Blips are created with a null first argument and -1 as their index-like argument; only
        /// the type and colour tell them apart, which RemoveBlips and AddBlips rely on.
        /// </summary>
        private CPBlip CreateBlip(OpenTK.Vector3d vector, CPBlipType blipType, Color color)
        {
            CPBlip blip = new CPBlip(null, vector.X, vector.Y, vector.Z, blipType, -1, color);
            return blip;
        }

        /// <summary>
        /// Moves an existing blip instead of replacing it, so a collection that received these
        /// blips through AddBlips sees the new positions without being rebuilt.
        /// </summary>
        private void UpdateBlip(CPBlip blip, OpenTK.Vector3d vertex, Color color)
        {
            blip.X = vertex.X;
            blip.Y = vertex.Y;
            blip.Z = vertex.Z;
            blip.Color = color;
        }

        /// <summary>
        /// Draw turns off all six clip planes before drawing the outline, whose edges lie exactly
        /// on those planes, and does not turn them back on; a caller that needs clipping afterwards
        /// must call EnableClipPlanes(true) again.
        /// </summary>
        public void Draw(float blipSize, CPBlipCollectionGL mainBlips)
        {
            if (!IsVisible())
                return;

            GL.Disable(EnableCap.ClipPlane0);
            GL.Disable(EnableCap.ClipPlane1);
            GL.Disable(EnableCap.ClipPlane2);
            GL.Disable(EnableCap.ClipPlane3);
            GL.Disable(EnableCap.ClipPlane4);
            GL.Disable(EnableCap.ClipPlane5);

            GL.Color3(Color);
            GL.LineWidth(this.LineWidth);
            // Two line loops outline the x = XMin and x = XMax faces, and the line list then joins
            // V0-V4, V1-V5, V2-V6 and V3-V7, giving all 12 edges.
            GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Line);

            GL.Begin(BeginMode.LineLoop);
            GL.Vertex3(V0);
            GL.Vertex3(V1);
            GL.Vertex3(V2);
            GL.Vertex3(V3);
            GL.End();

            GL.Begin(BeginMode.LineLoop);
            GL.Vertex3(V4);
            GL.Vertex3(V5);
            GL.Vertex3(V6);
            GL.Vertex3(V7);
            GL.End();

            GL.Begin(BeginMode.Lines);
            GL.Vertex3(V0);
            GL.Vertex3(V4);
            GL.Vertex3(V1);
            GL.Vertex3(V5);
            GL.Vertex3(V2);
            GL.Vertex3(V6);
            GL.Vertex3(V3);
            GL.Vertex3(V7);
            GL.End();

            // Blip positions are refreshed on every visible frame, so the handles follow any
            // change to Min or Max made since the last Draw.
            UpdateBlips(mainBlips);

            // A face selection previews a resize once resizingValue is finite; a vertex selection
            // keeps resizingValue infinite and previews a move only while MovingPosition is set.
            if (selectedBlip != null)
            {
                if (resizingValue != double.PositiveInfinity)
                    DrawResizing();
                else if (MovingPosition != null)
                    DrawMoving();
            }
        }

        /// <summary>
        /// Index i here must match the i-th blip added in the constructor; with a non-null
        /// mainBlips it also merges the handles into that collection.
        /// </summary>
        public void UpdateBlips(CPBlipCollectionGL mainBlips)
        {
            UpdateBlip(blips.Get(0), V0, VertexBlipColor);
            UpdateBlip(blips.Get(1), V1, VertexBlipColor);
            UpdateBlip(blips.Get(2), V2, VertexBlipColor);
            UpdateBlip(blips.Get(3), V3, VertexBlipColor);
            UpdateBlip(blips.Get(4), V4, VertexBlipColor);
            UpdateBlip(blips.Get(5), V5, VertexBlipColor);
            UpdateBlip(blips.Get(6), V6, VertexBlipColor);
            UpdateBlip(blips.Get(7), V7, VertexBlipColor);
            UpdateBlip(blips.Get(8), MxMin, MiddleBlipColor);
            UpdateBlip(blips.Get(9), MxMax, MiddleBlipColor);
            UpdateBlip(blips.Get(10), MyMin, MiddleBlipColor);
            UpdateBlip(blips.Get(11), MyMax, MiddleBlipColor);
            UpdateBlip(blips.Get(12), MzMin, MiddleBlipColor);
            UpdateBlip(blips.Get(13), MzMax, MiddleBlipColor);

            if (mainBlips != null)
                AddBlips(mainBlips);
        }

        /// <summary>
        /// The parameter hides the field, so this removes the 14 limit-box blip types from the
        /// collection passed in, not from this object's own collection.
        /// </summary>
        public void RemoveBlips(CPBlipCollectionGL blips)
        {
            blips.Remove(null, CPBlipType.LimitBoxV0);
            blips.Remove(null, CPBlipType.LimitBoxV1);
            blips.Remove(null, CPBlipType.LimitBoxV2);
            blips.Remove(null, CPBlipType.LimitBoxV3);
            blips.Remove(null, CPBlipType.LimitBoxV4);
            blips.Remove(null, CPBlipType.LimitBoxV5);
            blips.Remove(null, CPBlipType.LimitBoxV6);
            blips.Remove(null, CPBlipType.LimitBoxV7);
            blips.Remove(null, CPBlipType.LimitBoxMxMin);
            blips.Remove(null, CPBlipType.LimitBoxMxMax);
            blips.Remove(null, CPBlipType.LimitBoxMyMin);
            blips.Remove(null, CPBlipType.LimitBoxMyMax);
            blips.Remove(null, CPBlipType.LimitBoxMzMin);
            blips.Remove(null, CPBlipType.LimitBoxMzMax);
        }

        /// <summary>
        /// LimitBoxV0 serves as a marker that the handles are already present, which keeps repeated
        /// calls from adding the set twice.
        /// </summary>
        public void AddBlips(CPBlipCollectionGL mainBlips)
        {
            if (mainBlips.Get(CPBlipType.LimitBoxV0) == null)
                mainBlips.Add(this.blips);
        }

        /// <summary>
        /// GL.ClipPlane transforms each plane by the modelview matrix current at the call, so this
        /// must run with the same modelview used for the geometry that is to be clipped.
        /// </summary>
        public void EnableClipPlanes(bool enable)
        {
            if (enable)
            {
                GL.Enable(EnableCap.ClipPlane0);
                GL.Enable(EnableCap.ClipPlane1);
                GL.Enable(EnableCap.ClipPlane2);
                GL.Enable(EnableCap.ClipPlane3);
                GL.Enable(EnableCap.ClipPlane4);
                GL.Enable(EnableCap.ClipPlane5);

                GL.ClipPlane(ClipPlaneName.ClipPlane0, XMaxPlane);
                GL.ClipPlane(ClipPlaneName.ClipPlane1, XMinPlane);
                GL.ClipPlane(ClipPlaneName.ClipPlane2, YMaxPlane);
                GL.ClipPlane(ClipPlaneName.ClipPlane3, YMinPlane);
                GL.ClipPlane(ClipPlaneName.ClipPlane4, ZMaxPlane);
                GL.ClipPlane(ClipPlaneName.ClipPlane5, ZMinPlane);
            }
            else
            {
                GL.Disable(EnableCap.ClipPlane0);
                GL.Disable(EnableCap.ClipPlane1);
                GL.Disable(EnableCap.ClipPlane2);
                GL.Disable(EnableCap.ClipPlane3);
                GL.Disable(EnableCap.ClipPlane4);
                GL.Disable(EnableCap.ClipPlane5);
            }
        }

        /// <summary>
        /// Face-centre blips are the ones used for resizing one face; SetResizingDelta and Resize
        /// accept only these types.
        /// </summary>
        public static bool MiddleBlip(CPBlip blip)
        {
            return (blip.BlipType == CPBlipType.LimitBoxMxMax ||
                    blip.BlipType == CPBlipType.LimitBoxMxMin ||
                    blip.BlipType == CPBlipType.LimitBoxMyMax ||
                    blip.BlipType == CPBlipType.LimitBoxMyMin ||
                    blip.BlipType == CPBlipType.LimitBoxMzMax ||
                    blip.BlipType == CPBlipType.LimitBoxMzMin);
        }

        /// <summary>
        /// Corner blips select the whole box for moving instead of resizing a face.
        /// </summary>
        public static bool VertexBlip(CPBlip blip)
        {
            return (blip.BlipType == CPBlipType.LimitBoxV0 ||
                    blip.BlipType == CPBlipType.LimitBoxV1 ||
                    blip.BlipType == CPBlipType.LimitBoxV2 ||
                    blip.BlipType == CPBlipType.LimitBoxV3 ||
                    blip.BlipType == CPBlipType.LimitBoxV4 ||
                    blip.BlipType == CPBlipType.LimitBoxV5 ||
                    blip.BlipType == CPBlipType.LimitBoxV6 ||
                    blip.BlipType == CPBlipType.LimitBoxV7);
        }

        /// <summary>
        /// Unit normal of the plane through a, b, c from the cross product (b - a) x (c - a); its
        /// sign depends on the winding order of the three points.
        /// </summary>
        private OpenTK.Vector3d CalculateNormal(OpenTK.Vector3d a, OpenTK.Vector3d b, OpenTK.Vector3d c)
        {
            OpenTK.Vector3d ab = b - a;
            OpenTK.Vector3d ac = c - a;
            OpenTK.Vector3d normal = OpenTK.Vector3d.Cross(ab, ac);
            normal.Normalize();

            return normal;
        }

        /// <summary>
        /// For a face blip this stores the face's corners in v0..v3, the face's current coordinate
        /// as the starting resize value, and half the box extent along that axis. For a corner blip
        /// it only clears the resize value, and any other blip type throws.
        /// </summary>
        public void SetSelectedBlip(CPBlip blip)
        {
            selectedBlip = blip;

            if (selectedBlip == null)
            {
                resizingValue = double.PositiveInfinity;
                MovingPosition = null;
                return;
            }

            double size = 0.0;

            switch (selectedBlip.BlipType)
            {
                case CPBlipType.LimitBoxMxMax:
                    v0 = V4;
                    v1 = V7;
                    v2 = V6;
                    v3 = V5;
                    resizingValue = XMax;
                    size = Math.Abs(XMax - XMin);
                    break;
                case CPBlipType.LimitBoxMxMin:
                    v0 = V0;
                    v1 = V1;
                    v2 = V2;
                    v3 = V3;
                    resizingValue = XMin;
                    size = Math.Abs(XMax - XMin);
                    break;
                case CPBlipType.LimitBoxMyMax:
                    v0 = V1;
                    v1 = V5;
                    v2 = V6;
                    v3 = V2;
                    size = Math.Abs(YMax - YMin);
                    resizingValue = YMax;
                    break;
                case CPBlipType.LimitBoxMyMin:
                    v0 = V0;
                    v1 = V3;
                    v2 = V7;
                    v3 = V4;
                    size = Math.Abs(YMax - YMin);
                    resizingValue = YMin;
                    break;
                case CPBlipType.LimitBoxMzMax:
                    v0 = V2;
                    v1 = V6;
                    v2 = V7;
                    v3 = V3;
                    size = Math.Abs(ZMax - ZMin);
                    resizingValue = ZMax;
                    break;
                case CPBlipType.LimitBoxMzMin:
                    v0 = V0;
                    v1 = V4;
                    v2 = V5;
                    v3 = V1;
                    size = Math.Abs(ZMax - ZMin);
                    resizingValue = ZMin;
                    break;
                case CPBlipType.LimitBoxV0:
                case CPBlipType.LimitBoxV1:
                case CPBlipType.LimitBoxV2:
                case CPBlipType.LimitBoxV3:
                case CPBlipType.LimitBoxV4:
                case CPBlipType.LimitBoxV5:
                case CPBlipType.LimitBoxV6:
                case CPBlipType.LimitBoxV7:
                    resizingValue = double.PositiveInfinity;
                    return;
                default:
                    throw new Exception("Blip type not supported");
            }

            // The corner order in each case gives an inward normal when Max exceeds Min on every
            // axis, so s0 lands on the box centre and s1 lies outside the face. Example: X 0..4, Y
            // 0..2, Z 0..2, MxMax selected: centre (4,1,1), half size 2, normal (-1,0,0), so s0 =
            // (2,1,1) and s1 = (6,1,1).
            size /= 2.0;

            OpenTK.Vector3d normal = CalculateNormal(v0, v1, v2);
            // The centre is the blip's stored position, which matches the face centre only if
            // UpdateBlips ran after Min or Max last changed.
            OpenTK.Vector3d center = new OpenTK.Vector3d(selectedBlip.X, selectedBlip.Y, selectedBlip.Z);
            s0 = center + size * normal;
            s1 = center - size * normal;
        }

        /// <summary>
        /// Delta is applied to the committed Min/Max value, not added to the previous resizing
        /// value, so each call replaces the pending resize. A positive delta enlarges the box on
        /// both Max and Min faces, because Min faces subtract it.
        /// </summary>
        public void SetResizingDelta(double delta)
        {
            if (selectedBlip == null)
                return;

            // Minimum gap kept between the moved face and the opposite face. Example with XMin 0,
            // XMax 1 and delta -0.98: MxMax gives 0.02, which is clamped to 0.05; MxMin gives
            // 0.98, which is clamped to 0.95.
            double size = 0.05;

            switch (selectedBlip.BlipType)
            {
                case CPBlipType.LimitBoxMxMax:
                    if ((XMax + delta) <= (XMin + size))
                        resizingValue = XMin + size;
                    else
                        resizingValue = XMax + delta;
                    break;
                case CPBlipType.LimitBoxMxMin:
                    if ((XMin - delta) >= (XMax - size))
                        resizingValue = XMax - size;
                    else
                        resizingValue = XMin - delta;
                    break;
                case CPBlipType.LimitBoxMyMax:
                    if ((YMax + delta) <= (YMin + size))
                        resizingValue = YMin + size;
                    else
                        resizingValue = YMax + delta;
                    break;
                case CPBlipType.LimitBoxMyMin:
                    if ((YMin - delta) >= (YMax - size))
                        resizingValue = YMax - size;
                    else
                        resizingValue = YMin - delta;
                    break;
                case CPBlipType.LimitBoxMzMax:
                    if ((ZMax + delta) <= (ZMin + size))
                        resizingValue = ZMin + size;
                    else
                        resizingValue = ZMax + delta;
                    break;
                case CPBlipType.LimitBoxMzMin:
                    if ((ZMin - delta) >= (ZMax - size))
                        resizingValue = ZMax - size;
                    else
                        resizingValue = ZMin - delta;
                    break;
                // Corner blips reach this branch too, so this must only be called while a face
                // blip is selected.
                default:
                    throw new Exception("Blip type not supported");
            }
        }

        /// <summary>
        /// Builds the preview face by replacing the moving coordinate of the four captured corners
        /// with resizingValue. It returns without drawing if that value has reached the opposite
        /// face.
        /// </summary>
        private void DrawResizing()
        {
            OpenTK.Vector3d v0_, v1_, v2_, v3_;

            switch (selectedBlip.BlipType)
            {
                case CPBlipType.LimitBoxMxMax:
                    if (resizingValue <= XMin)
                        return;

                    v0_ = Vertex(resizingValue, v0.Y, v0.Z);
                    v1_ = Vertex(resizingValue, v1.Y, v1.Z);
                    v2_ = Vertex(resizingValue, v2.Y, v2.Z);
                    v3_ = Vertex(resizingValue, v3.Y, v3.Z);
                    break;
                case CPBlipType.LimitBoxMxMin:
                    if (resizingValue >= XMax)
                        return;

                    v0_ = Vertex(resizingValue, v0.Y, v0.Z);
                    v1_ = Vertex(resizingValue, v1.Y, v1.Z);
                    v2_ = Vertex(resizingValue, v2.Y, v2.Z);
                    v3_ = Vertex(resizingValue, v3.Y, v3.Z);
                    break;
                case CPBlipType.LimitBoxMyMax:
                    if (resizingValue <= YMin)
                        return;

                    v0_ = Vertex(v0.X, resizingValue, v0.Z);
                    v1_ = Vertex(v1.X, resizingValue, v1.Z);
                    v2_ = Vertex(v2.X, resizingValue, v2.Z);
                    v3_ = Vertex(v3.X, resizingValue, v3.Z);
                    break;
                case CPBlipType.LimitBoxMyMin:
                    if (resizingValue >= YMax)
                        return;

                    v0_ = Vertex(v0.X, resizingValue, v0.Z);
                    v1_ = Vertex(v1.X, resizingValue, v1.Z);
                    v2_ = Vertex(v2.X, resizingValue, v2.Z);
                    v3_ = Vertex(v3.X, resizingValue, v3.Z);
                    break;
                case CPBlipType.LimitBoxMzMax:
                    if (resizingValue <= ZMin)
                        return;

                    v0_ = Vertex(v0.X, v0.Y, resizingValue);
                    v1_ = Vertex(v1.X, v1.Y, resizingValue);
                    v2_ = Vertex(v2.X, v2.Y, resizingValue);
                    v3_ = Vertex(v3.X, v3.Y, resizingValue);
                    break;
                case CPBlipType.LimitBoxMzMin:
                    if (resizingValue >= ZMax)
                        return;

                    v0_ = Vertex(v0.X, v0.Y, resizingValue);
                    v1_ = Vertex(v1.X, v1.Y, resizingValue);
                    v2_ = Vertex(v2.X, v2.Y, resizingValue);
                    v3_ = Vertex(v3.X, v3.Y, resizingValue);
                    break;
                default:
                    throw new Exception("Blip type not supported");
            }

            // Draws the preview face in white, then lines from each original corner to its moved
            // copy, then the s0-s1 normal segment coloured red at s0 and light green at s1. The
            // 3-pixel width and last colour stay set after the call.
            GL.Color3(Color.White);
            GL.LineWidth(3);
            GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Line);

            GL.Begin(BeginMode.LineLoop);
            GL.Vertex3(v0_);
            GL.Vertex3(v1_);
            GL.Vertex3(v2_);
            GL.Vertex3(v3_);
            GL.End();

            GL.Begin(BeginMode.Lines);
            GL.Vertex3(v0);
            GL.Vertex3(v0_);
            GL.Vertex3(v1);
            GL.Vertex3(v1_);
            GL.Vertex3(v2);
            GL.Vertex3(v2_);
            GL.Vertex3(v3);
            GL.Vertex3(v3_);
            GL.Color3(Color.Red);
            GL.Vertex3(s0);
            GL.Color3(Color.LightGreen);
            GL.Vertex3(s1);
            GL.End();
        }

        /// <summary>
        /// Moving keeps the box's size: every corner is shifted by the same offset, the vector from
        /// the selected blip's stored position to MovingPosition.
        /// </summary>
        private void DrawMoving()
        {
            OpenTK.Vector3d delta = new OpenTK.Vector3d(MovingPosition.X - selectedBlip.X, MovingPosition.Y - selectedBlip.Y, MovingPosition.Z - selectedBlip.Z);
            
            OpenTK.Vector3d v0_ = V0 + delta;
            OpenTK.Vector3d v1_ = V1 + delta;
            OpenTK.Vector3d v2_ = V2 + delta;
            OpenTK.Vector3d v3_ = V3 + delta;
            OpenTK.Vector3d v4_ = V4 + delta;
            OpenTK.Vector3d v5_ = V5 + delta;
            OpenTK.Vector3d v6_ = V6 + delta;
            OpenTK.Vector3d v7_ = V7 + delta;
            
            GL.Disable(EnableCap.ClipPlane0);
            GL.Disable(EnableCap.ClipPlane1);
            GL.Disable(EnableCap.ClipPlane2);
            GL.Disable(EnableCap.ClipPlane3);
            GL.Disable(EnableCap.ClipPlane4);
            GL.Disable(EnableCap.ClipPlane5);

            GL.Color3(Color.White);
            GL.LineWidth(3);
            GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Line);

            // Same edge layout as Draw (two face loops plus four connecting lines), applied to the
            // shifted corners.
            GL.Begin(BeginMode.LineLoop);
            GL.Vertex3(v0_);
            GL.Vertex3(v1_);
            GL.Vertex3(v2_);
            GL.Vertex3(v3_);
            GL.End();

            GL.Begin(BeginMode.LineLoop);
            GL.Vertex3(v4_);
            GL.Vertex3(v5_);
            GL.Vertex3(v6_);
            GL.Vertex3(v7_);
            GL.End();

            GL.Begin(BeginMode.Lines);
            GL.Vertex3(v0_);
            GL.Vertex3(v4_);
            GL.Vertex3(v1_);
            GL.Vertex3(v5_);
            GL.Vertex3(v2_);
            GL.Vertex3(v6_);
            GL.Vertex3(v3_);
            GL.Vertex3(v7_);
            GL.End();
        }

        /// <summary>
        /// Commits the pending resize to the matching Min or Max component; it needs a selected
        /// face blip, and a corner blip or none throws. MovingPosition is left untouched.
        /// </summary>
        public void Resize()
        {
            switch (selectedBlip.BlipType)
            {
                case CPBlipType.LimitBoxMxMax:
                    Max.X = resizingValue;
                    break;
                case CPBlipType.LimitBoxMxMin:
                    Min.X = resizingValue;
                    break;
                case CPBlipType.LimitBoxMyMax:
                    Max.Y = resizingValue;
                    break;
                case CPBlipType.LimitBoxMyMin:
                    Min.Y = resizingValue;
                    break;
                case CPBlipType.LimitBoxMzMax:
                    Max.Z = resizingValue;
                    break;
                case CPBlipType.LimitBoxMzMin:
                    Min.Z = resizingValue;
                    break;
                default:
                    throw new Exception("Blip type not supported");
            }

            // The handles are refreshed without merging into any collection, and the selection and
            // resize marker are cleared so Draw stops previewing.
            UpdateBlips(null);
            selectedBlip = null;
            resizingValue = double.PositiveInfinity;
        }

        /// <summary>
        /// Needs both selectedBlip and MovingPosition to be set. It uses the same offset that
        /// DrawMoving previews, so the box ends up where the preview showed it.
        /// </summary>
        public void Move()
        {
            OpenTK.Vector3d delta = new OpenTK.Vector3d(MovingPosition.X - selectedBlip.X, MovingPosition.Y - selectedBlip.Y, MovingPosition.Z - selectedBlip.Z);
            // Adding the same offset to both corners keeps every extent unchanged. For example,
            // Min (0,0,0), Max (4,2,2), blip at (0,0,0) and MovingPosition (1,1,0) give Min
            // (1,1,0) and Max (5,3,2).
            Max.X += delta.X;
            Max.Y += delta.Y;
            Max.Z += delta.Z;
            Min.X += delta.X;
            Min.Y += delta.Y;
            Min.Z += delta.Z;
            
            UpdateBlips(null);
            selectedBlip = null;
            MovingPosition = null;
        }
    }
}
