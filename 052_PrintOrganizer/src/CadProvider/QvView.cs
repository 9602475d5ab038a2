using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace PrintOrganizer.CadProvider
{
    /// <summary>
    /// Wraps a QVision view and display list used to draw 2D graphics.
    /// </summary>
    internal sealed class QvView
    {
        /// <summary>Default paint content of DC</summary>
        private const int QV_DISPLAY_BUFFER = 0x1;
        /// <summary>Objects are filled</summary>
        private const uint QV_ATTR_FILL = 1U;
        /// <summary>Match Celll type lines styles to defined symbology</summary>
        private const uint QV_ATTR_LSTYLE = 2U;
        /// <summary>Match Celll type lines widths to defined symbology</summary>
        private const uint QV_ATTR_LWEIGHT = 4U;
        /// <summary>Allow true zero length lines to draw as dots</summary>
        private const uint QV_ATTR_LTRUEMIN = 8U;
        /// <summary>Wireframe Display - Use element ID instead of line color</summary>
        private const uint QV_ATTR_ENTERDATA = 16U;
        private const uint QV_ATTR_BADTEXTURE = 32U;
        private const uint QV_ATTR_NOCLIPEDGES = 64U;
        /// <summary>Redraw elements in file order ( default ). Useful for creating surfaces</summary>
        private const uint QV_ATTR_FILEORDER = 128U;
        /// <summary>Anti-alias all Lines/Linestrings</summary>
        private const uint QV_ATTR_AALINES = 256U;
        /// <summary>Anti-alias all text</summary>
        private const uint QV_ATTR_AATEXT = 512U;
        /// <summary>Disable use of enhanced line positioning</summary>
        private const uint QV_ATTR_LEGACYLINES = 1024U;
        /// <summary>Disable use of enhanced text alignment</summary>
        private const uint QV_ATTR_LEGACYTEXT = 2048U;
        /// <summary>Expand zero length rays to visible lines</summary>
        private const uint QV_ATTR_POLYCAULK = 4096U;
        /// <summary>Enhance illumination of white elements</summary>
        private const uint QV_ATTR_WHITETOBLACK = 8192U;
        /// <summary>Anti-Alias lines bits</summary>
        private const uint QV_ATTR_ANTIALIAS = 768U;
        /// <summary>Sort elements by depth before adding to QVview</summary>
        private const uint QV_DLIST_SORTBYDEPTH = 1U;
        /// <summary>Add 2D display list data to views</summary>
        private const uint QV_DLIST_PREBOARDVIEWLET = 256U;
        /// <summary>
        /// Element data from display list cache are already sorted, do not sort as
        /// they are added to the QVview. This flag also implies that inking has been
        /// preprocessed and inking elements are in the list as C_INKFILL or C_INKSTROKE
        /// elements.
        /// </summary>
        private const uint QV_DLIST_PRESORTED = 512U;
        /// <summary>
        /// Clip all fill objects to the current clip boundary only ( RGBA, and
        /// Revisions only ).
        /// </summary>
        private const uint QV_DLIST_CLIPFILLSHAPES = 1024U;
        /// <summary>
        /// Shadow casting list, use to evaluate the z depth of a display list and
        /// replace the z depth value of each element and/or shape with the z depth
        /// value of the background surface or model.
        /// </summary>
        private const uint QV_DLIST_SHADOWCASTING = 4096U;
        /// <summary>RGBA  data</summary>
        private const uint QV_RGBA_FORMAT = 0U;
        /// <summary>BRGA  data</summary>
        private const uint QV_BGRA_FORMAT = 1U;
        /// <summary>Start depth value</summary>
        private const double START_ZDEPTH = -100000;
        /// <summary>Z depth increment per element used to maintain element order</summary>
        private const double ZDEPTH_INCREMENT = 0.05;
        /// <summary>QVision View</summary>
        private IntPtr m_view = IntPtr.Zero;
        /// <summary>QVision display list element list</summary>
        private IntPtr m_displayList = IntPtr.Zero;
        /// <summary>Viewing rectangle: Left and Top</summary>
        private DPoint2d m_viewOrigin;
        /// <summary>Viewing rectangle: Width and Height</summary>
        private DPoint2d m_viewExtent;
        /// <summary>QVision element ID</summary>
        private UInt32 m_elemID = 0;
        /// <summary>QVision clip ID</summary>
        private UInt32 m_clipID = 0;
        /// <summary>QVision start index of textures (bitmaps)</summary>
        private UInt32 m_startTileID = 0;
        /// <summary>QVision tile ID (used for textures / bitmaps)</summary>
        private UInt32 m_tileID = 0;
        /// <summary>QVision z depth value</summary>
        private double m_zDepth;
        /// <summary>QVision color</summary>
        private UInt32 m_qvColor;
        /// <summary>QVision fill color</summary>
        private UInt32 m_qvFillColor;
        /// <summary>QVision raster line width</summary>
        private Int32 m_qvRasterWidth;
        /// <summary>QVision raster pattern</summary>
        private UInt32 m_qvPattern;
        /// <summary>
        /// Clip planes structure
        /// </summary>
        public struct ClipPlaneSet
        {
            /// <summary> need not be same as number of ClipPlanes  </summary>
            public Int32 nPlanes;

            /// <summary>Pointer to the next clip plane set</summary>
            public unsafe void* next;

            /// <summary>Pointer to 0 or numPlanes + n Clip Planes</summary>
            public ClipPlane planes;
        }

        /// <summary>
        /// A clip plane has a normal and a distance.
        /// </summary>
        public struct ClipPlane
        {
            /// <summary>E[0], E[1], E[2]</summary>
            public DPoint3d normal;

            /// <summary>E[3]</summary>
            public double distance;

            /// <summary>Interior flag</summary>
            public Int32 interior;
        }

        /// <summary>Matrix</summary>
        public unsafe struct DMatrix4d
        {
            /// <summary>Coefficients</summary>
            public fixed double coff[16];
        }

        /// <summary>2D point / vector ( double )</summary>
        public struct DPoint2d
        {
            /// <summary>x value</summary>
            public double x;

            /// <summary>y value</summary>
            public double y;
        }

        /// <summary>3D point / vector ( double )</summary>
        public struct DPoint3d
        {
            /// <summary>x value</summary>
            public double x;

            /// <summary>y value</summary>
            public double y;

            /// <summary>z value</summary>
            public double z;
        }

        /// <summary>RGB color ( float )</summary>
        public struct QVrgb
        {
            /// <summary>rgb red  ( N.B. float )</summary>
            public float red;

            /// <summary>rgb green ( N.B. float )</summary>
            public float green;

            /// <summary>rgb blue ( N.B. float )</summary>
            public float blue;
        }

        /// <summary>RGBA color structure</summary>
        public struct RGBA
        {
            /// <summary>rgb red</summary>
            public byte red;

            /// <summary>rgb green</summary>
            public byte green;

            /// <summary>rgb blue</summary>
            public byte blue;

            /// <summary>alpha</summary>
            public byte alpha;
        }

        /// <summary>
        /// Create a QVision view
        /// </summary>
        /// <returns>The multi platform view handle</returns>
        [DllImport("qvision.dll", SetLastError = false, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr qv_createView();

        /// <summary>
        /// Delete a QVision view
        /// </summary>
        /// <param name="hView">QVision view handle</param>
        [DllImport("qvision.dll", SetLastError = false, CallingConvention = CallingConvention.Cdecl)]
        private static extern void qv_deleteView(IntPtr hView);

        /// <summary>
        /// 'Rest QVision View'
        /// - This function resets a view after it has been used. This resets the added clipfills, viewlets,
        /// and drawmodes within the view.
        /// </summary>
        /// <param name="hView">QVision view handle</param>
        [DllImport("qvision.dll", SetLastError = false, CallingConvention = CallingConvention.Cdecl)]
        private static extern void qv_resetView(IntPtr hView);

        /// <summary>
        /// 'Set QVision View Attributes'
        /// </summary>
        /// <param name="hView">QVision view handle</param>
        /// <param name="attrFlags">Bitmask option</param>
        [DllImport("qvision.dll", SetLastError = false, CallingConvention = CallingConvention.Cdecl)]
        private static extern void qv_setViewAttributes(IntPtr hView, UInt32 attrFlags);

        /// <summary>
        /// 'Set Display List Attribute'
        /// qv_setDispListAttributes - This function sets the display list attributes to be applied to all display lists.
        /// </summary>
        /// <param name="hView">QVision view handle</param>
        /// <param name="dlistFlags">Bitmask options</param>
        [DllImport("qvision.dll", SetLastError = false, CallingConvention = CallingConvention.Cdecl)]
        private static extern void qv_setDispListAttributes(IntPtr hView, UInt32 dlistFlags);

        /// <summary>
        /// 'Set QVision View to Wireframe'
        /// </summary>
        /// <param name="hView">QVision view handle</param>
        /// <param name="allViewlets">0 - Add data to current view let only 1 - Add data to all view lets</param>
        /// <param name="flags">Unused - Should be set to 0</param>
        [DllImport("qvision.dll", SetLastError = false, CallingConvention = CallingConvention.Cdecl)]
        private static extern void qv_viewWireframe(IntPtr hView, Int32 allViewlets, UInt32 flags);

        /// <summary>
        /// 'Select Main ViewList'
        /// </summary>
        /// <param name="hView">QVision view handle</param>
        [DllImport("qvision.dll", SetLastError = false, CallingConvention = CallingConvention.Cdecl)]
        private static extern void qv_selectMainList(IntPtr hView);

        /// <summary>
        /// 'Install Device Context'
        /// </summary>
        /// <param name="hView">QVision view handle</param>
        /// <param name="hdc">The windows device context handle of the drawing window</param>
        /// <param name="clientExtent">The dimensions of the client window in pixels</param>
        /// <param name="viewOrigin">The origin of the portion of the world being displayed</param>
        /// <param name="viewExtent">The extent of the portion of the world being displayed</param>
        /// <param name="bgColor">Color to flood DC before displaying, only valid when the flag QV_DISPLAY_BUFFER is supplied to the paint function qv_paint</param>
        /// <returns>0 if successful, -1 if failed</returns>
        [DllImport("qvision.dll", SetLastError = false, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 qv_assignDC(
            IntPtr hView,
            IntPtr hdc,
            ref DPoint2d clientExtent,
            ref DPoint2d viewOrigin,
            ref DPoint2d viewExtent,
            ref QVrgb bgColor);

        /// <summary>
        /// 2D orthographic frustum definition function
        /// The frustum in QVision is the view volume,  this definition controls the depth setting attributes for the elements in the view.
        /// Each view in QVision must have a definition of a valid frustum without which the view will not respond, in this case the QVision defaults shall prevail (not recommended).
        /// </summary>
        /// <param name="hView">QVision view handle</param>
        /// <param name="farLowerLeft">Must be closer to the viewer than ‘near lower left’.</param>
        /// <param name="farLowerRight">Must be closer to the viewer than ‘near lower left’.</param>
        /// <param name="farUpperLeft">Must be closer to the viewer than ‘near lower left’.</param>
        /// <param name="nearLowerLeft">Must be further away from the viewer than ‘far’.</param>
        /// <param name="scale">A scale factor applied to all points to reduce the double.</param>
        /// <returns>0 if successful</returns>
        [DllImport("qvision.dll", SetLastError = false, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 qv_defineFrustum2d(
            IntPtr hView,
            ref DPoint3d farLowerLeft,
            ref DPoint3d farLowerRight,
            ref DPoint3d farUpperLeft,
            ref DPoint3d nearLowerLeft,
            Double scale);

        /// <summary>
        /// 'Create Display List Cache'
        /// </summary>
        /// <param name="enableSearchIndex">Unused</param>
        /// <returns>Display list cache handle</returns>
        [DllImport("qvision.dll", SetLastError = false, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr qv_createCache(Int32 enableSearchIndex);

        /// <summary>
        /// 'Reset Display List Cache'
        /// </summary>
        /// <param name="hCache">Display list cache handle</param>
        [DllImport("qvision.dll", SetLastError = false, CallingConvention = CallingConvention.Cdecl)]
        private static extern void qv_resetCache(IntPtr hCache);

        /// <summary>
        /// 'Delete Display List Cache'
        /// </summary>
        /// <param name="hCache">Display list cache handle</param>
        [DllImport("qvision.dll", SetLastError = false, CallingConvention = CallingConvention.Cdecl)]
        private static extern void qv_deleteCache(IntPtr hCache);

        /// <summary>
        /// 'Begin 2D Element'
        /// </summary>
        /// <param name="hCache">Display list cache handle</param>
        /// <param name="elemID">Unique element ID, should be set to 0 unless pop element from method qv_pickPointReview</param>
        /// <param name="pTransform">Unused, set as NULL</param>
        /// <param name="zDepth">Z depth of element</param>
        /// <returns>Handle to element</returns>
        [DllImport("qvision.dll", SetLastError = false, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr qv_beginElement2d(
            IntPtr hCache,
            UInt32 elemID,
            IntPtr pTransform,
            Double zDepth);

        /// <summary>
        /// 'End Element'
        /// </summary>
        /// <param name="hElem">Handle to element</param>
        /// <returns>0 if successful</returns>
        [DllImport("qvision.dll", SetLastError = false, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 qv_endElement(IntPtr hElem);

        /// <summary>
        /// 'Define Material Symbology'
        /// </summary>
        /// <param name="lineColor">RGB value, wireframe tri color or illumination color for rendering</param>
        /// <param name="fillColor">RGB value, fill color</param>
        /// <param name="rasterWidth">Width</param>
        /// <param name="rasterPat">Pattern</param>
        /// <returns>Handle to material</returns>
        [DllImport("qvision.dll", SetLastError = false, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr qv_defineMatSymb(
            UInt32 lineColor,
            UInt32 fillColor,
            Int32 rasterWidth,
            UInt32 rasterPat);

        /// <summary>
        /// 'Set View MaterialSymbology'
        /// - Defines the current MSymb to be used to render geometry added to the
        ///   actions specified view.
        /// </summary>
        /// <param name="hView">QVision view handle</param>
        /// <param name="hMatSymb">Handle to material</param>
        /// <param name="multiMatIndex">Unused</param>
        [DllImport("qvision.dll", SetLastError = false, CallingConvention = CallingConvention.Cdecl)]
        private static extern void qv_setViewMatSymb(
            IntPtr hView,
            IntPtr hMatSymb,
            UInt32 multiMatIndex);

        /// <summary>
        /// 'Set Element Material Symbology'
        /// Defines the MSymb to be used to render the element
        /// </summary>
        /// <param name="hElem">Handle to element</param>
        /// <param name="hMatSymb">Handle to material</param>
        [DllImport("qvision.dll", SetLastError = false, CallingConvention = CallingConvention.Cdecl)]
        private static extern void qv_setElemMatSymb(
            IntPtr hElem,
            IntPtr hMatSymb);

        /// <summary>
        /// 'Define Clipping Rectangle'
        /// QVision provides transient clipping.
        /// Transient clipping will only persist for the duration that an element is pushed onto the clip stack.
        /// </summary>
        /// <param name="hElem">Handle to element</param>
        /// <param name="tClipID">Transient clip ID</param>
        /// <param name="viewRelative">boolean - True indicates View - Relative clipping</param>
        /// <param name="mtx">Transform, unused , set as NULL </param>
        /// <param name="zDepth">Z depth </param>
        /// <param name="cps">Clip plane set </param>
        [DllImport("qvision.dll", SetLastError = false, CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe void qv_defineTransClip(
            IntPtr hElem,
            UInt32 tClipID,
            Int32 viewRelative,
            ref DMatrix4d mtx,
            Double zDepth,
            ClipPlaneSet* cps);

        /// <summary>
        /// 'Define Transient Clip with Clip Fill'
        /// </summary>
        /// <param name="hView">QVision view handle</param>
        /// <param name="clipID">Clip ID</param>
        /// <param name="viewRelative">Boolean - 'True' will indicate that the clip is View-Relative</param>
        /// <param name="mtx">Transform, unused , set as NULL</param>
        /// <param name="zDepth">Z depth</param>
        /// <param name="hElem">Handle to element</param>
        [DllImport("qvision.dll", SetLastError = false, CallingConvention = CallingConvention.Cdecl)]
        private static extern void qv_defineTransClipFill(
            IntPtr hView,
            UInt32 clipID,
            Int32 viewRelative,
            ref DMatrix4d mtx,
            Double zDepth,
            IntPtr hElem);

        /// <summary>
        /// 'Define Non-Transient Clip with Clip Fill'
        /// </summary>
        /// <param name="hView">QVision view handle</param>
        /// <param name="clipID">Clip ID</param>
        /// <param name="hElem">Handle to element</param>
        [DllImport("qvision.dll", SetLastError = false, CallingConvention = CallingConvention.Cdecl)]
        private static extern void qv_defineClipFill(
            IntPtr hView,
            UInt32 clipID,
            IntPtr hElem);

        /// <summary>
        /// ''Push Transient Clip onto Stack'
        /// </summary>
        /// <param name="hView">QVision view handle</param>
        /// <param name="tClipID">Transient clip ID</param>
        /// <returns>0 if successful</returns>
        [DllImport("qvision.dll", SetLastError = false, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 qv_pushTransClip(IntPtr hView, UInt32 tClipID);

        /// <summary>
        /// 'Pop Transient Clip off Stack'
        /// </summary>
        /// <param name="hView">QVision view handle</param>
        [DllImport("qvision.dll", SetLastError = false, CallingConvention = CallingConvention.Cdecl)]
        private static extern void qv_popTransClip(IntPtr hView);

        /// <summary>
        /// 'Pop All from Stack'
        /// </summary>
        /// <param name="hView">QVision view handle</param>
        [DllImport("qvision.dll", SetLastError = false, CallingConvention = CallingConvention.Cdecl)]
        private static extern void qv_popAll(IntPtr hView);

        //
        // Graphic Primitives - Line Strips
        //
        [DllImport("qvision.dll", SetLastError = false, CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe void qv_addLineStrip2d(
            IntPtr hElem,
            Int32 numPoints,
            DPoint2d* points);

        //
        // Graphic Primitives - Shapes (Non Complex)
        //
        [DllImport("qvision.dll", SetLastError = false, CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe void qv_addShape2d(
            IntPtr hElem,
            Int32 numPoints,
            DPoint2d* points,
            Int32 fill);

        //
        // Graphic Primitives - Bezier Curves
        //
        [DllImport("qvision.dll", SetLastError = false, CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe void qv_addBezier2d(
            IntPtr hElem,
            Int32 order,
            Int32 numPoles,
            DPoint2d* poles,
            double* weights,
            Int32 weightedPoles);

        //
        // Begin a Complex String - all primitives placed until end of element from 'qv_endComplex'
        // will be stored in a Complex String element.
        //
        [DllImport("qvision.dll", SetLastError = false, CallingConvention = CallingConvention.Cdecl)]
        private static extern void qv_beginComplexString(IntPtr hElem);

        //
        // Begin a Complex Shape - all primitives placed until end of element from 'qv_endComplex'
        // will be stored in a Complex Shape element.
        //
        [DllImport("qvision.dll", SetLastError = false, CallingConvention = CallingConvention.Cdecl)]
        private static extern void qv_beginComplexShape(
            IntPtr hElem,
            Int32 fill);

        //
        // Breaks line tracing in a complex element
        //
        [DllImport("qvision.dll", SetLastError = false, CallingConvention = CallingConvention.Cdecl)]
        private static extern void qv_addDisconnect(IntPtr hElem);

        //
        // End a complex element ( KEEPS THE ELEMENT OPEN FOR MODIFICATION / ATTRIBUTE ASSIGNMENT )
        //
        [DllImport("qvision.dll", SetLastError = false, CallingConvention = CallingConvention.Cdecl)]
        private static extern void qv_endComplex(IntPtr hElem);

        //
        // Graphic Primitives - Define Non progressive Texture
        //
        [DllImport("qvision.dll", SetLastError = false, CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe void qv_defineTile(
            UInt32 tileID,
            byte* tileName,
            Int32 xSize,
            Int32 ySize,
            Int32 enableAlpha,
            UInt32 format,
            byte* texels);

        //
        // Define an Icon ( dynamic bitmap element )
        //
        [DllImport("qvision.dll", SetLastError = false, CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe void qv_defineIcon(
            UInt32 iconID,
            byte* iconName,
            Int32 xSize,
            Int32 ySize,
            Int32 enableAlpha,
            UInt32 format,
            byte* texels);

        //
        // Graphic Primitives - Texture Mosaic
        //
        [DllImport("qvision.dll", SetLastError = false, CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe void qv_addMosaic2d(
            IntPtr hElem,
            Int32 numX,
            Int32 numY,
            ref UInt32 textureIDs,
            DPoint2d* verts);

        //
        // Graphic Primitives - Add Icon
        //
        [DllImport("qvision.dll", SetLastError = false, CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe void qv_addIcon(
            IntPtr hElem,
            UInt32 textureID,
            UInt32 highlightID,
            DPoint3d* origin,
            DPoint3d* xAxis);

        //
        // Delete a texture definition from the internal list
        //
        [DllImport("qvision.dll", SetLastError = false, CallingConvention = CallingConvention.Cdecl)]
        private static extern void qv_deleteTexture(UInt32 tileID);

        //
        // Assigns a view specific element to the display list - and any transforms associated with the view
        //
        [DllImport("qvision.dll", SetLastError = false, CallingConvention = CallingConvention.Cdecl)]
        private static extern void qv_assignElementToView(
            IntPtr hView,
            IntPtr hElem,
            Int32 viewMode);

        //
        // Paint all active viewlets onto a device
        //
        [DllImport("qvision.dll", SetLastError = false, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 qv_paint(
            IntPtr hView,
            Int32 selectMask,
            IntPtr origin,
            IntPtr extent,
            Int32 erase);

        //
        // Log a message
        //
        [DllImport("qvision.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        private static extern void qv_log(
            [MarshalAs(UnmanagedType.LPStr)] string text);

        /// <summary>
        /// Initializes a new instance of the <see cref="QvView"/> class.
        /// </summary>
        /// <param name="viewRectangle">The view rectangle</param>
        public unsafe QvView(System.Drawing.Rectangle viewRectangle)
        {
            m_viewOrigin.x = viewRectangle.Left;
            m_viewOrigin.y = viewRectangle.Top;

            m_viewExtent.x = viewRectangle.Width;
            m_viewExtent.y = viewRectangle.Height;

            // The frustum covers the view extent plus a one-unit margin on each side. Its z range
            // of -1000000 to 1000000 contains START_ZDEPTH and all the depths after it. Stepping
            // from -100000 by 0.05 leaves room for about 22 million elements before the near plane
            // is reached.
            DPoint3d farLowerLeft;
            farLowerLeft.x = -1;
            farLowerLeft.y = -1;
            farLowerLeft.z = -1000000;

            DPoint3d farLowerRight;
            farLowerRight.x = m_viewExtent.x + 1;
            farLowerRight.y = -1;
            farLowerRight.z = -1000000;

            DPoint3d farUpperLeft;
            farUpperLeft.x = -1;
            farUpperLeft.y = m_viewExtent.y + 1;
            farUpperLeft.z = -1000000;

            DPoint3d nearLowerLeft;
            nearLowerLeft.x = -1;
            nearLowerLeft.y = -1;
            nearLowerLeft.z = 1000000;

            // Create view
            m_view = qv_createView();

            // The frustum is defined straight after the view is created, before any attributes or
            // elements are added.
            qv_defineFrustum2d(m_view, ref farLowerLeft, ref farLowerRight, ref farUpperLeft, ref nearLowerLeft, 1.0);

            // These flags OR together to 1024 | 64 | 4 | 2 | 1 = 1095.
            UInt32 viewAttrbutes = QV_ATTR_LEGACYLINES | QV_ATTR_NOCLIPEDGES | QV_ATTR_LWEIGHT | QV_ATTR_LSTYLE | QV_ATTR_FILL;
            qv_setViewAttributes(m_view, viewAttrbutes);

            // PRESORTED means the library does not sort elements by depth. Draw order therefore
            // depends on each new element getting a larger z depth than the one before.
            qv_setDispListAttributes(m_view, QV_DLIST_PRESORTED);

            qv_viewWireframe(m_view, 1, 0);

            qv_selectMainList(m_view);

            // Create Display list Cache
            m_displayList = qv_createCache(0);

            // Set Initial TileID
            m_startTileID = m_tileID = (UInt32)m_view.ToPointer();

            // Set initial depth
            m_zDepth = START_ZDEPTH;
        }

        /// <summary>
        /// Closes the view.
        /// </summary>
        public void Close()
        {
            Dispose(true);
        }

        /// <summary>
        /// Dispose the memory.
        /// </summary>
        /// <param name="disposing">True to delete the view, false to ignore.</param>
        private void Dispose(bool disposing)
        {
            // After the first call the view handle is zero, so calling Close again does nothing.
            if (m_view != IntPtr.Zero)
            {
                // Reset / remove any materials defined
                ResetView();

                // Delete memory for Display list Cache
                qv_deleteCache(m_displayList);

                // Delete view
                qv_deleteView(m_view);

                m_view = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Resets the view.
        /// Resets a view after it has been used. This reset everything associated with the view, e.g. the added ClipFills, viewlets, and drawmodes etc.
        /// </summary>
        public void ResetView()
        {
            // Memory Reset 
            qv_resetCache(m_displayList);
            // The cache and the view are reset before textures are deleted and counters are reset.
            qv_resetView(m_view);

            // Delete any textures created
            for (UInt32 idx = m_startTileID; idx < m_tileID; idx++)
            {
                // This deletes every tile ID handed out since the last reset. When no tile was
                // created, m_tileID equals m_startTileID and the loop does not run.
                qv_deleteTexture(idx);
            }

            // Set start point back to 0
            m_elemID = 0;
            m_clipID = 0;
            // Element IDs, clip IDs, tile IDs and depth all start over, so the next element again
            // gets depth -99999.95.
            m_tileID = m_startTileID;

            // Reset depth
            m_zDepth = START_ZDEPTH;
        }

        /// <summary>
        /// Converts a system color to a packed QVision RGB color
        /// </summary>
        /// <param name="color">The color to convert</param>
        /// <returns>A packed RGB color</returns>
        private UInt32 GetQvColorFromSystemColor(System.Drawing.Color color)
        {
            // Red goes in the low byte, then green, then blue. Alpha is dropped. For example, pure
            // red (255, 0, 0) packs to 0x000000FF.
            return (UInt32)(color.R & 0xFF | ((color.G & 0xFF) << 8) | ((color.B & 0xFF) << 16));
        }

        /// <summary>
        /// Converts a RGBA to a packed QVision RGBA color
        /// </summary>
        /// <param name="rgba">The color to convert</param>
        /// <returns>Returns a packed RGBA color</returns>
        private UInt32 GetQvColorFromRGBA(RGBA rgba)
        {
            // This uses the same layout as the system color packing, with alpha added in the high
            // byte. For example, red with alpha 128 packs to 0x800000FF.
            return (UInt32)(rgba.red | (rgba.green << 8) | (rgba.blue << 16) | (rgba.alpha << 24));
        }


        /// <summary>
        /// Gets the raster line style and returns a value that QVision understands
        /// </summary>
        /// <param name="style">Raster line style</param>
        /// <returns>QVision raster line pattern</returns>
        private UInt32 GetQvRasterPatternFromStyle(int style)
        {
            // Styles 0 to 7 map to fixed 32-bit raster patterns.
            switch (style)
            {

                case 0:
                    return 0xFFFFFFFF;

                case 1:
                    return 0x80808080;

                case 2:
                    return 0xF8F8F8F8;

                case 3:
                    return 0xFFE0FFE0;

                case 4:
                    return 0xFE10FE10;

                case 5:
                    return 0xE0E0E0E0;

                case 6:
                    return 0xF888F888;

                case 7:
                    return 0xFF18FF18;
            }

            // Any style outside 0 to 7 falls back to the same solid pattern as style 0.
            return 0xFFFFFFFF; // Return an unknown line style
        }

        /// <summary>
        /// QVision sets the view material symbology.
        /// </summary>
        private void SetViewMatSymb()
        {
            // Every call defines a new material from the four cached fields, so changing one
            // setting keeps the other three.
            IntPtr hMatSymb = qv_defineMatSymb(m_qvColor, m_qvFillColor, m_qvRasterWidth, m_qvPattern);
            UInt32 multiMatIndex = 0;
            qv_setViewMatSymb(m_view, hMatSymb, multiMatIndex);
        }

        /// <summary>
        /// Sets the symbology.
        /// </summary>
        /// <param name="color">Color</param>
        /// <param name="rasterWidth">Raster with</param>
        /// <param name="style">Raster pattern</param>
        public void SetSymbology(System.Drawing.Color color, int rasterWidth, int style)
        {
            // The fill color defaults to white.
            SetSymbology(color, System.Drawing.Color.White, rasterWidth, style);
        }

        /// <summary>
        /// Set the color symbology
        /// </summary>
        /// <param name="color"></param>
        /// <param name="fillColor"></param>
        /// <param name="rasterWidth"></param>
        /// <param name="style"></param>
        public void SetSymbology(System.Drawing.Color color, System.Drawing.Color fillColor, int rasterWidth, int style)
        {
            m_qvColor = GetQvColorFromSystemColor(color);
            m_qvFillColor = GetQvColorFromSystemColor(fillColor);
            // The width is stored as given here. Only SetLineWidth clamps it.
            m_qvRasterWidth = rasterWidth;
            m_qvPattern = GetQvRasterPatternFromStyle(style);
            SetViewMatSymb();
        }

        /// <summary>
        /// Set the color material symbology
        /// </summary>
        /// <param name="rgba"></param>
        public void SetColor(RGBA rgba)
        {
            // Line and fill take the same color, including its alpha.
            m_qvColor = m_qvFillColor = GetQvColorFromRGBA(rgba);
            SetViewMatSymb();
        }

        /// <summary>
        /// Sets the raster line width
        /// </summary>
        /// <param name="rasterWidth"></param>
        public void SetLineWidth(int rasterWidth)
        {
            // A zero or negative width is stored as 1.
            m_qvRasterWidth = rasterWidth > 0 ? rasterWidth : 1;
            SetViewMatSymb();
        }

        /// <summary>
        /// Sets the raster line style
        /// </summary>
        /// <param name="style"></param>
        public void SetLineStyle(int style)
        {
            m_qvPattern = GetQvRasterPatternFromStyle(style);
            SetViewMatSymb();
        }

        /// <summary>
        /// QVision provides transient clipping.
        /// Transient clipping will only persist for the duration that an element is pushed onto the clip stack.
        /// </summary>
        /// <param name="clipRect">Clipping rectangle</param>
        /// <param name="shrinkClip">The clip rectangle is reduced by this amount</param>
        public unsafe void DefineTransClip(System.Drawing.Rectangle clipRect, int shrinkClip)
        {
            DMatrix4d mtx = new DMatrix4d();
            // Coefficients 0, 5, 10 and 15 form the diagonal of the 4x4 matrix, so this makes an
            // identity transform.
            mtx.coff[0] = mtx.coff[5] = mtx.coff[10] = mtx.coff[15] = 1.0;

            int numPlanes = 4;
            // ClipPlaneSet already holds one ClipPlane inline as its last field, so only numPlanes
            // - 1 extra planes are appended. For 4 planes the buffer is one ClipPlaneSet plus 3
            // ClipPlanes, laid out so the planes sit one after another in memory.
            int planeSize = sizeof(ClipPlaneSet) + (numPlanes - 1) * sizeof(ClipPlane);
            Byte[] buff = new Byte[planeSize];

            fixed (Byte* pClipSet = buff)
            {
                ClipPlaneSet* pClipPlanes = (ClipPlaneSet*)pClipSet;
                pClipPlanes->nPlanes = numPlanes;

                // Pointer increment to interior planes array
                Int32 phOffset = (sizeof(ClipPlaneSet) - sizeof(ClipPlane));
                // The offset assumes the inline planes field is the last member of ClipPlaneSet,
                // so this pointer lands on it. Each pClipPlane++ then steps into the extra planes
                // appended in the buffer.
                ClipPlane* pClipPlane = (ClipPlane*)(pClipSet + phOffset);

                // A clip plane has a normal and a distance

                // left
                pClipPlane->normal.x = 1;
                pClipPlane->normal.y = 0;
                pClipPlane->normal.z = 0;
                // With normal (1, 0, 0) this plane bounds x at Left + shrinkClip. For example,
                // Left = 10 and shrinkClip = 2 give a boundary at x = 12.
                pClipPlane->distance = (double)clipRect.Left + shrinkClip;
                pClipPlane++;

                // top
                pClipPlane->normal.x = 0;
                pClipPlane->normal.y = -1;
                pClipPlane->normal.z = 0;
                // The normal points along -y and the distance is negated to match, so this plane
                // bounds y at the last pixel row less the shrink. For example, Bottom = 110 and
                // shrinkClip = 2 give y = 107.
                pClipPlane->distance = -((double)clipRect.Bottom - 1 - shrinkClip);
                pClipPlane++;

                // right
                pClipPlane->normal.x = -1;
                pClipPlane->normal.y = 0;
                pClipPlane->normal.z = 0;
                // The normal points along -x with a negated distance, which bounds x at Right - 1
                // - shrinkClip. For example, Right = 50 and shrinkClip = 2 give x = 47.
                pClipPlane->distance = -((double)clipRect.Right - 1 - shrinkClip);
                pClipPlane++;

                // bottom
                pClipPlane->normal.x = 0;
                pClipPlane->normal.y = 1;
                pClipPlane->normal.z = 0;
                // This plane bounds y at Top + shrinkClip. It is the fourth and last plane, so the
                // pointer is not advanced after it.
                pClipPlane->distance = (double)clipRect.Top + shrinkClip;

                // The clip is defined and pushed under the current m_clipID before the counter
                // moves on, so the define and the push always refer to the same ID.
                qv_defineTransClip(m_view, m_clipID, 0, ref mtx, 0, pClipPlanes);

                // Push Clip
                qv_pushTransClip(m_view, m_clipID);

                // Every clip gets a fresh ID. The counter only returns to 0 in ResetView.
                ++m_clipID;
            }

        }

        /// <summary>
        /// Define transient clip fill with view-relative indication.
        /// </summary>
        /// <param name="elem">Element</param>
        public unsafe void DefineTransClip(IntPtr elem)
        {
            DMatrix4d mtx = new DMatrix4d();
            mtx.coff[0] = mtx.coff[5] = mtx.coff[10] = mtx.coff[15] = 1.0;
            // The element supplies the clip outline. It is normally one built with
            // EndComplex(elem, false), so it is not also drawn in the view.
            qv_defineTransClipFill(m_view, m_clipID, 0, ref mtx, 0, elem);

            // Push Clip
            qv_pushTransClip(m_view, m_clipID);
            ++m_clipID;
        }

        /// <summary>
        /// QVision removes transient clipping from the stack.
        /// Lets clipping persist from previous redraws.
        /// All you need to do is add another clip defintion, usually a 'pop' and then 'push' will do the trick - but each time you will need to
        /// define a new clip ID via qv_defineTransClip or qv_defineTransClipFill
        /// </summary>
        public void PopTransClip()
        {
            // This removes only the most recent clip. A clip popped here needs a new ID if it is
            // pushed again.
            qv_popTransClip(m_view);
        }

        /// <summary>
        /// Converts a System.Drawing rectangle into QVision DPoint2d points
        /// </summary>
        /// <param name="rect">Rectangle</param>
        /// <returns>Collection of points</returns>
        private DPoint2d[] GetDPointsFromRectangle(System.Drawing.Rectangle rect)
        {
            // Make sure it is closed
            DPoint2d[] returnVal = new DPoint2d[5];
            // The corners are inclusive pixel positions. For example, X = 5 and Width = 10 span x
            // = 5 to 14.
            returnVal[0].x = rect.Location.X;
            returnVal[0].y = rect.Location.Y;
            returnVal[1].x = rect.Location.X;
            returnVal[1].y = rect.Location.Y + rect.Height - 1;
            returnVal[2].x = rect.Location.X + rect.Width - 1;
            returnVal[2].y = rect.Location.Y + rect.Height - 1;
            returnVal[3].x = rect.Location.X + rect.Width - 1;
            returnVal[3].y = rect.Location.Y;

            // Close the shaoe
            returnVal[4].x = returnVal[0].x;
            returnVal[4].y = returnVal[0].y;
            return returnVal;
        }

        /// <summary>
        /// Converts points to DPoint2d points
        /// </summary>
        /// <param name="inputPoints">Collection of 2d points</param>
        /// <returns>Collection of 2d points</returns>
        private DPoint2d[] GetDPointsFromPoints(System.Drawing.Point[] inputPoints)
        {
            // An empty input gives an empty array, and AddShape is then called with 0 points.
            DPoint2d[] returnVal = new DPoint2d[inputPoints.GetLength(0)];

            // Copy the points
            UInt32 pCount = (UInt32)inputPoints.GetLength(0);
            for (UInt32 idx = 0; idx < pCount; idx++)
            {
                returnVal[idx].x = inputPoints[idx].X;
                returnVal[idx].y = inputPoints[idx].Y;
            }

            return returnVal;
        }

        /// <summary>
        /// QVision creation of a rectangle.
        /// </summary>
        /// <param name="rect">Rectangle</param>
        /// <param name="fill">Indicates whether rectangle should be filed</param>
        public unsafe void AddRectangle(System.Drawing.Rectangle rect, bool fill)
        {
            DPoint2d[] points = GetDPointsFromRectangle(rect);
            fixed (DPoint2d* pPoints = points)
            {
                AddShape(points.GetLength(0), pPoints, fill);
            }
        }

        /// <summary>
        /// Creates a shape from an array of points
        /// </summary>
        /// <param name="inputPoints">Array of points</param>
        /// <param name="fill">Indicates whether the shape should be filed</param>
        public unsafe void AddShape(System.Drawing.Point[] inputPoints, bool fill)
        {
            DPoint2d[] points = GetDPointsFromPoints(inputPoints);
            fixed (DPoint2d* pPoints = points)
            {
                AddShape(points.GetLength(0), pPoints, fill);
            }
        }

        /// <summary>
        /// Creates a shape with a given number of points.
        /// </summary>
        /// <param name="numPoints">The number of points</param>
        /// <param name="points">The points</param>
        /// <param name="fill">Whether or not the shape is filled</param>
        public unsafe void AddShape(int numPoints, DPoint2d* points, bool fill)
        {
            // The element ID is passed first and then incremented, while the depth is raised
            // before it is passed. The first element after a reset gets ID 0 at depth -99999.95,
            // and each later element sits 0.05 above the previous one.
            IntPtr hElem = qv_beginElement2d(m_displayList, m_elemID++, IntPtr.Zero, (m_zDepth += ZDEPTH_INCREMENT));
            qv_addShape2d(hElem, numPoints, points, fill ? 1 : 0);
            // The element is ended before it is assigned to the view.
            qv_endElement(hElem);

            // Assign to View
            qv_assignElementToView(m_view, hElem, 0);
        }

        /// <summary>
        /// Adds a shape to a cell.
        /// </summary>
        /// <param name="elem">The Cell</param>
        /// <param name="numPoints">The number of points</param>
        /// <param name="points">The points</param>
        /// <param name="fill">If the shape is filled</param>
        public unsafe void AddShape(IntPtr elem, int numPoints, DPoint2d* points, bool fill)
        {
            // This adds geometry to an element the caller already opened. It takes no new ID, no
            // new depth and no view assignment.
            qv_addShape2d(elem, numPoints, points, fill ? 1 : 0);
        }

        /// <summary>
        /// Creates a line strip
        /// </summary>
        /// <param name="numPoints">The number of points</param>
        /// <param name="points">The points</param>
        public unsafe void AddLineStrip(int numPoints, DPoint2d* points)
        {
            IntPtr hElem = qv_beginElement2d(
                m_displayList,
                m_elemID++,
                IntPtr.Zero,
                (m_zDepth += ZDEPTH_INCREMENT));
            qv_addLineStrip2d(hElem, numPoints, points);
            qv_endElement(hElem);

            // Assign to View
            qv_assignElementToView(m_view, hElem, 0);
        }

        /// <summary>
        /// Adds a line strip
        /// </summary>
        /// <param name="elem">The Cell</param>
        /// <param name="numPoints">The number of points</param>
        /// <param name="points">The points</param>
        public unsafe void AddLineStrip(IntPtr elem, int numPoints, DPoint2d* points)
        {
            // This appends to the open element only. Closing it is left to EndElement or
            // EndComplex.
            qv_addLineStrip2d(elem, numPoints, points);
        }

        /// <summary>
        /// Creates a cubic Bezier curve
        /// </summary>
        /// <param name="points">The points</param>
        public unsafe void AddCubicBezier(DPoint2d* points)
        {
            IntPtr hElem = qv_beginElement2d(
                m_displayList,
                m_elemID++,
                IntPtr.Zero,
                (m_zDepth += ZDEPTH_INCREMENT));
            // Order 4 with 4 poles makes a single cubic segment, so points must hold exactly 4
            // entries. Passing null weights gives an unweighted curve.
            qv_addBezier2d(hElem, 4, 4, points, null, 0);
            qv_endElement(hElem);

            // Assign to View
            qv_assignElementToView(m_view, hElem, 0);
        }

        /// <summary>
        /// Adds a cubic Bezier curve to a cell
        /// </summary>
        /// <param name="elem">The Cell</param>
        /// <param name="points">The points</param>
        public unsafe void AddCubicBezier(IntPtr elem, DPoint2d* points)
        {
            // This uses the same 4-pole cubic as above, added to the caller's open element.
            qv_addBezier2d(elem, 4, 4, points, null, 0);
        }

        /// <summary>
        /// Starts a graphic element, allowing additional features to be added.
        /// </summary>
        /// <returns>The active element</returns>
        public IntPtr BeginElement()
        {
            // The element stays open and is not assigned to the view. The caller must end it with
            // EndElement.
            return qv_beginElement2d(
                m_displayList,
                m_elemID++,
                IntPtr.Zero,
                (m_zDepth += ZDEPTH_INCREMENT));
        }

        /// <summary>
        /// Ends active graphic element
        /// </summary>
        /// <param name="elem">The Cell</param>
        public void EndElement(IntPtr elem)
        {
            qv_endElement(elem);
        }

        /// <summary>
        /// Starts a complex string that contains all subsequently created lines and line strings.
        /// </summary>
        /// <returns>The active element</returns>
        public IntPtr BeginComplexString()
        {
            IntPtr hElem = qv_beginElement2d(
                m_displayList,
                m_elemID++,
                IntPtr.Zero,
                (m_zDepth += ZDEPTH_INCREMENT));

            // The element stays open so that later primitives go into the complex string until
            // EndComplex is called.
            qv_beginComplexString(hElem);

            return hElem;
        }

        /// <summary>
        /// Starts a complex shape that contains all subsequently created shapes.
        /// </summary>
        /// <param name="fill">Whether or not the shape is filled</param>
        /// <returns>The active element</returns>
        public IntPtr BeginComplexShape(bool fill)
        {
            IntPtr hElem = qv_beginElement2d(
                m_displayList,
                m_elemID++,
                IntPtr.Zero,
                (m_zDepth += ZDEPTH_INCREMENT));

            // The element stays open so that later shapes go into the complex shape until
            // EndComplex is called.
            qv_beginComplexShape(hElem, fill ? 1 : 0);

            return hElem;
        }

        /// <summary>
        /// Breaks line tracing in a complex element
        /// </summary>
        /// <param name="elem">The Cell</param>
        public void AddDisconnect(IntPtr elem)
        {
            qv_addDisconnect(elem);
        }

        /// <summary>
        /// Adds a raster of width x height texels (RGBA, or RGB with no alpha) spanning the two corners.
        /// </summary>
        public unsafe void AddRgbaRaster(bool isRGBA, int width, int height, DPoint2d lowerLeft, DPoint2d upperRight, byte* texels)
        {
            UInt32 tileID = m_tileID++;
            qv_defineTile(tileID, null, width, height, isRGBA ? 1 : 0, QV_RGBA_FORMAT, texels);

            DPoint2d* corners = stackalloc DPoint2d[4];
            corners[0] = lowerLeft;
            corners[1].x = upperRight.x;
            corners[1].y = lowerLeft.y;
            corners[2] = upperRight;
            corners[3].x = lowerLeft.x;
            corners[3].y = upperRight.y;

            IntPtr elem = BeginElement();
            qv_addMosaic2d(elem, 1, 1, ref tileID, corners);
            EndElement(elem);
            qv_assignElementToView(m_view, elem, 0);
        }

        /// <summary>
        /// Ends a graphic element and performs another action
        /// </summary>
        /// <param name="elem">The Cell</param>
        /// <param name="assignElementToView">Whether or not the element is added to the view immediately</param>
        public void EndComplex(IntPtr elem, bool assignElementToView)
        {
            // qv_endComplex closes only the complex group and leaves the element open.
            // qv_endElement must follow it, in this order.
            qv_endComplex(elem);
            qv_endElement(elem);

            // Assign to View
            if (assignElementToView)
            {
                // When the element is not assigned, it is built but not drawn. This lets it serve
                // as a clip outline passed to DefineTransClip(IntPtr).
                qv_assignElementToView(m_view, elem, 0);
            }
        }

        /// <summary>
        /// Paints the display list onto a device context.
        /// </summary>
        /// <param name="hdc">Device context handle</param>
        /// <param name="backgroundColor">Background color</param>
        public void PaintDisplayList(IntPtr hdc, System.Drawing.Color backgroundColor)
        {
            QVrgb rgbColor = new QVrgb();
            // Each byte channel is scaled to a float from 0 to 1. For example, 255 becomes 1.0 and
            // 128 becomes about 0.502.
            rgbColor.red = backgroundColor.R / 255.0f;
            rgbColor.green = backgroundColor.G / 255.0f;
            rgbColor.blue = backgroundColor.B / 255.0f;

            // A nonzero result means the device context was not installed, so painting is skipped.
            if (qv_assignDC(m_view, hdc, ref m_viewExtent, ref m_viewOrigin, ref m_viewExtent, ref rgbColor) != 0)
            {
                return; // Cannot call paint
            }

            // Paint ..
            qv_paint(m_view, QV_DISPLAY_BUFFER, IntPtr.Zero, IntPtr.Zero, 1);
        }
    }
}
