/*
 * Draws a scaled thumbnail of a CAD print definition's page inside a WinForms control.
 * CalculateLayoutGeometry maps the form's total and printable sizes to window rectangles and a
 * paper-to-window scale. DrawNonDesignGeometry adds the sheet, printable area and print outline to
 * a display list held by m_qvView, and OnPaint paints that list. When design geometry is wanted,
 * BuildDisplayList starts a worker thread. The worker's Preview call feeds byte command buffers to
 * PreviewGraphicsHandler, which decodes them into the same list. Initialize must run before
 * BuildDisplayList. The display list is built and painted under a lock on m_qvView because the UI
 * thread and the worker both use it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;

using Bentley.Print;
using Bentley.Geometry;
using Bentley.MicroStation.Print;

using Orientation = Bentley.MicroStation.Print.Orientation;

namespace PrintOrganizer.CadProvider
{
    /// <summary>
    /// OnPreviewComplete is raised here with a success flag but is not declared in this sealed
    /// class, so it comes from the base type, as do the members marked override.
    /// </summary>
    internal sealed class ThumbnailPreviewControl : IThumbnailPreviewControl
    {
        /// <summary>
        /// Holds the display list that is reset, filled and painted, and also serves as the lock
        /// object for that work. It is created by Initialize and set to null by Uninitialize, so
        /// OnPaint checks it for null.
        /// </summary>
        QvView m_qvView;

        ICadPrintDefinition m_cadPrintDefinition;             // In database or UI units.
        ICadPrintDefinition m_previewCadPrintDefinition;      // In database (GPU) units.
        bool m_isPreviewPrintDefinitionCloned;                // The printDefinition is the same object as the cadPrintDefinition unless an orientation swap is required.
        /// <summary>
        /// BuildDisplayList resets this to false. The first PreviewGraphicsHandler call sees false,
        /// clears the view and redraws the backdrop with clipping, then sets it to true so that
        /// later buffers append.
        /// </summary>
        bool m_isAnyDesignGeometryDrawn;                      // Used to display the white, non-print area inside the rectangle border if there is no FGD layer.

        /// <summary>
        /// CancelPreviewGeometryThread sets this for the whole cancel; PreviewGeometryThreadProc
        /// checks it just before raising OnPreviewComplete.
        /// </summary>
        bool m_suppressOnCompleteEvent;                       // Suppress event in this class when thread stopped due to unload or close.

        /// <summary>
        /// The timeout handed to the running thread's Preview call. BuildDisplayList copies
        /// m_timeoutSec into it, or 0 when ignoreTimeout is true, so changing TimeoutSec does not
        /// affect a thread already started.
        /// </summary>
        int m_activeTimeoutSec;
        /// <summary>
        /// Runs PreviewGeometryThreadProc. It is null when no thread was started or after a running
        /// one was cancelled.
        /// </summary>
        Thread m_previewGeometryThread;
        /// <summary>
        /// Overlay label shown while design geometry is generated; it is created in Initialize and
        /// hidden through HideStatusLabel.
        /// </summary>
        Label m_statusLabel;

        bool m_showDesignInPreview;                           // Indicates whether design geometry and appearance settings are displayed in the preview.
        bool m_showEntirePaperInPreview;                      // Indicates whether whole sheet, or selected paper/margin size, is displayed in preview.
        bool m_showAccuratePreviewRotation;                   // Indicates whether preview is rotated to dispay exact rotation.
        /// <summary>
        /// Default timeout in seconds, used for a build unless BuildDisplayList is told to ignore
        /// it.
        /// </summary>
        int m_timeoutSec;

        // Calculated when print definition changes.

        bool m_paperRectangleRepresentsTotalSize;             // Indicates whether rectangle displayed in window represents whole sheet, or selected paper/margin size. 
        double m_paperToWindowScale;                          // Scale factor applied to paper coordinates (in UORs) to map paper to window
        DPoint2d m_previewScaleRatio;                         // Ratio of sheet size in window units by sheet size in UORs.
        /// <summary>
        /// Set from the top-left of the paper or printable rectangle in window units.
        /// CalculateWindowPointFromPaperPoint adds it to every converted point, and Preview
        /// receives it too.
        /// </summary>
        DPoint2d m_designGeometryOffset;                      // Offset for design geometry in Pw.
        Rectangle m_paperRectangleWindowUnits;                // Rectangle displayed in window that represents the paper or total sheet. (If showing separate printable area as well as total sheet, this is the total sheet and m_printableRectangleWindowUnits is the paper.)
        Rectangle m_printableRectangleWindowUnits;            // Rectangle displayed in window that represents the printable area.
        Rectangle m_printBoundingBoxRectangleWindowUnits;     // Rectangle defined by component pt1 and pt2. If rotated, bounding box area not included in the print area is drawn as dashed / red.
        Point[] m_printOutlineWindowUnits;                    // Points forming outline to draw inside rectangle.

        /// <summary>
        /// Parameterless delegate passed to BeginInvoke so that code on the worker thread can run
        /// HideStatusLabel on the UI thread.
        /// </summary>
        delegate void InvokeDelegate();
        
        public ThumbnailPreviewControl()
        {
            // Double-buffering and performance optimization for drawing OpenGL on control.
            this.SetStyle(ControlStyles.UserPaint, true);
            // With UserPaint and AllPaintingInWmPaint set, drawing goes through OnPaint, which
            // paints the display list straight onto the device context.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
        }

        #region Current dialog settings

        /// <summary>
        /// When false, BuildDisplayList draws only the sheet and outlines and raises
        /// OnPreviewComplete(true) at once, without starting a thread.
        /// </summary>
        public bool ShowDesignInPreview
        {
            get { return m_showDesignInPreview; }
            set { m_showDesignInPreview = value; }
        }

        /// <summary>
        /// Read by CalculateLayoutGeometry only for a system printer whose definition is not full
        /// sheet. It decides whether the window rectangle shows the whole sheet or only the
        /// printable area.
        /// </summary>
        public override bool ShowEntirePaperInPreview
        {
            get { return m_showEntirePaperInPreview; }
            set { m_showEntirePaperInPreview = value; }
        }

        /// <summary>
        /// When true, IsOrientationSwapNeeded returns false immediately, so the preview uses the
        /// definition as it is rather than an orientation-swapped clone.
        /// </summary>
        public override bool ShowAccuratePreviewRotation
        {
            get { return m_showAccuratePreviewRotation; }
            set { m_showAccuratePreviewRotation = value; }
        }

        public int TimeoutSec
        {
            get { return m_timeoutSec; }
            set { m_timeoutSec = value; }
        }
        #endregion

        #region Initialization

        /// <summary>
        /// Prepare to display a preview.
        /// </summary>
        public void Initialize(ICadPrintDefinition cadPrintDefinition)
        {
            // Reading Handle forces the window handle to be created, so the worker thread's later
            // BeginInvoke calls have a handle to post to.
            _ = this.Handle;

            m_cadPrintDefinition = cadPrintDefinition;
            m_suppressOnCompleteEvent = false;

            // A new view is created on each Initialize, sized to the client rectangle as it is at
            // that moment.
            m_qvView = new QvView(this.ClientRectangle);

            m_statusLabel = new Label();
            m_statusLabel.Enabled = true;
            m_statusLabel.Visible = false;
            m_statusLabel.Text = Utilities.GetResourceString("MESSAGE_GeneratingPreviewGraphics");
            m_statusLabel.TextAlign = ContentAlignment.MiddleCenter;
            // The label covers the whole control with centred, transparent text, so the message
            // sits over the preview until HideStatusLabel runs.
            m_statusLabel.Size = this.Size;
            m_statusLabel.Location = new Point(this.ClientRectangle.X, this.ClientRectangle.Y);
            m_statusLabel.BackColor = Color.Transparent;
            Controls.Add(m_statusLabel);
            m_statusLabel.BringToFront();
            m_statusLabel.Show();
        }

        public override void Initialize(IPrintDefinition printDefinition)
        {
            // Only a CAD print definition is accepted. Any other definition, or null, leaves the
            // control's state unchanged.
            ICadPrintDefinition cadPrintDefinition = printDefinition as ICadPrintDefinition;

            if (null != cadPrintDefinition)
            {
                this.Initialize(cadPrintDefinition);
            }
        }

        /// <summary>
        /// Dereference and dispose of any preview-related objects.
        /// </summary>
        public override void Uninitialize()
        {
            if (null != m_statusLabel)
            {
                this.HideStatusLabel();
            }

            // The worker must be stopped before the view is closed, because it locks and writes
            // m_qvView.
            if (null != m_previewGeometryThread && m_previewGeometryThread.IsAlive)
            {
                this.CancelPreviewGeometryThread();
                m_previewGeometryThread = null;
            }

            // Only a clone made by CalculateLayoutGeometry is closed. When no swap was needed, the
            // preview definition is the caller's own object and is left open.
            if (m_isPreviewPrintDefinitionCloned && null != m_previewCadPrintDefinition)
            {
                m_previewCadPrintDefinition.Close();
                m_previewCadPrintDefinition = null;
                m_isPreviewPrintDefinitionCloned = false;
            }

            // There is no null check here, so Uninitialize expects Initialize to have run first.
            m_qvView.Close();
            m_qvView = null;

            m_statusLabel = null;
        }
        #endregion

        #region Preview Image Creation

        /// <summary>
        /// Regenerates the displayList that needs to reflect any metric change.
        /// </summary>
        public override void BuildDisplayList(bool ignoreTimeout)
        {
            // Cleared first so that the next handler call starts a fresh display list, replacing
            // the outline-only list drawn below.
            m_isAnyDesignGeometryDrawn = false;

            if (null == m_cadPrintDefinition)
            {
                return;
            }

            // A running worker is cancelled before the view is reset, so it cannot keep appending
            // old geometry to the new list.
            if (null != m_previewGeometryThread && m_previewGeometryThread.IsAlive)
            {
                // A preview thread is already running. Cancel it so we can build a new one with the current settings. 
                this.CancelPreviewGeometryThread();
                m_previewGeometryThread = null;
            }

            lock (m_qvView)
            {
                m_qvView.ResetView();
            }

            // Returns false when a form size is zero. In that case the view stays empty, no thread
            // starts and OnPreviewComplete is not raised.
            if (!CalculateLayoutGeometry())         // Initialize display area geometry and m_previewCadPrintDefinition.
            {
                return;
            }

            // This is the immediate display shown while any worker runs. It includes the print
            // outlines but no clipping, and the first design buffer replaces it.
            this.DrawNonDesignGeometry(true, false); // Add outline and backdrop for empty geometry.
            // Refresh repaints synchronously, so the outline-only preview appears before the
            // worker starts.
            this.Refresh();

            if (m_showDesignInPreview)
            {
                // Generate design geometry on background thread and update display when ready.
                m_statusLabel.Show();
                // A timeout of 0 is passed when ignoreTimeout is true; otherwise the current
                // TimeoutSec value is passed.
                m_activeTimeoutSec = ignoreTimeout ? 0 : m_timeoutSec;
                m_previewGeometryThread = new Thread(new ThreadStart(this.PreviewGeometryThreadProc));
                m_previewGeometryThread.Name = "PreviewGeometryThread";
                // The worker copies the UI thread's cultures so that resource strings and number
                // formatting it produces match the dialog.
                m_previewGeometryThread.CurrentCulture = Thread.CurrentThread.CurrentCulture;
                m_previewGeometryThread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
                m_previewGeometryThread.Start();
            }
            else
            {
                // Everything has already been drawn. All done.
                this.HideStatusLabel();
                // This branch raises the event on the UI thread, whereas the threaded branch
                // raises it from the worker.
                if (null != OnPreviewComplete)
                {
                    OnPreviewComplete(true);        // Tell the dialog that the preview is complete.
                }
            }
        }

        private bool CalculateLayoutGeometry()      // m_cadPrintDefinition definition -> m_previewCadPrintDefinition, m_paperRectangleWindowUnits, m_printableRectangleWindowUnits, m_designGeometryOffset, m_paperToWindowScale, and m_previewScaleRatio.
        {
            // A false return leaves the window rectangles from the previous build in place,
            // although m_previewCadPrintDefinition has already been replaced by then.
            bool isFullSheetPreview = false;

            // Determine sheet preview size. Show full sheet size in plotter preview.
            if (m_cadPrintDefinition.PrintSet.Printer.IsSystemPrinter)
            {
                // A full-sheet system printer forces the total-sheet view and a design offset
                // taken from the paper corner. Other system printers follow
                // ShowEntirePaperInPreview.
                if (m_cadPrintDefinition.IsFullSheet)
                {
                    m_paperRectangleRepresentsTotalSize = true;
                    isFullSheetPreview = true;
                }
                else
                {
                    m_paperRectangleRepresentsTotalSize = m_showEntirePaperInPreview;
                }
            }

            // Closing the previous clone before a new one is made means each build owns at most
            // one clone.
            if (m_isPreviewPrintDefinitionCloned && null != m_previewCadPrintDefinition)
            {
                // Pop previous clone out of cache.
                m_previewCadPrintDefinition.Close();
                m_isPreviewPrintDefinitionCloned = false;
                m_previewCadPrintDefinition = null;
            }

            // Check if orientation swap is required.
            Orientation previewOrientation;
            // When a swap is needed, a clone receives the swapped orientation and zero rotation,
            // because the orientation change replaces the 90 or 270 degree rotation. The original
            // definition is not modified.
            if (IsOrientationSwapNeeded(m_cadPrintDefinition, out previewOrientation))
            {
                bool isMirrorAboutX = m_cadPrintDefinition.IsMirrorAboutX;
                bool isMirrorAboutY = m_cadPrintDefinition.IsMirrorAboutY;

                m_previewCadPrintDefinition = (ICadPrintDefinition)m_cadPrintDefinition.Copy(false);
                m_isPreviewPrintDefinitionCloned = true;

                // Change events are turned off before the clone's properties are edited below.
                m_previewCadPrintDefinition.EnablePropertyChangedEvent = false;
                m_previewCadPrintDefinition.Orientation = previewOrientation;
                m_previewCadPrintDefinition.Rotation = 0.0;
                m_previewCadPrintDefinition.SetScale(m_cadPrintDefinition.ScaleMU, m_cadPrintDefinition.ScalePU);

                // The origin axes and the two mirror flags are exchanged to match the swapped
                // orientation. For example, an origin of (2, 5) becomes (5, 2), and mirror-about-X
                // becomes mirror-about-Y.
                DPoint2d origin = m_cadPrintDefinition.Origin;
                m_previewCadPrintDefinition.OriginX = origin.y;
                m_previewCadPrintDefinition.OriginY = origin.x;
                m_previewCadPrintDefinition.IsMirrorAboutX = isMirrorAboutY;
                m_previewCadPrintDefinition.IsMirrorAboutY = isMirrorAboutX;
            }
            else
            {
                m_previewCadPrintDefinition = m_cadPrintDefinition;
            }

            Rectangle paperRectangleWindowUnits;
            Rectangle printableRectangleWindowUnits;
            DPoint2d paperSizePrintUnits;

            // This fills the paper and printable rectangles and sets m_paperToWindowScale, which
            // the point conversions below depend on.
            if (!this.CalculatePaperRectanglesInWindowUnits(out paperRectangleWindowUnits, out printableRectangleWindowUnits, out paperSizePrintUnits))
            {
                return false;
            }

            m_printableRectangleWindowUnits = printableRectangleWindowUnits;

            if (m_paperRectangleRepresentsTotalSize)
            {
                m_paperRectangleWindowUnits = paperRectangleWindowUnits;
            }
            else
            {
                m_paperRectangleWindowUnits = printableRectangleWindowUnits;
            }

            // The offset chooses which rectangle's top-left the design geometry and outline points
            // are placed from.
            if (isFullSheetPreview)             // Plot driver reporting limited size, but we are printing to an IOS vector printer. Priorities: show full sheet and use driver size for outline (scale accurate outline and full paper view are mutually exclusive).
            {
                m_designGeometryOffset.x = paperRectangleWindowUnits.Left;
                m_designGeometryOffset.y = paperRectangleWindowUnits.Top;
            }
            else
            {
                m_designGeometryOffset.x = printableRectangleWindowUnits.Left;
                m_designGeometryOffset.y = printableRectangleWindowUnits.Top;
            }

            // Calculate window-to-paper scale factors.
            IPrinter aksPrinter = m_previewCadPrintDefinition.PrintSet.Printer;
            Units previewUnits = m_previewCadPrintDefinition.Units;
            DPoint2d paperSizeDgnUnits;
            paperSizeDgnUnits.x = aksPrinter.ConvertUnits(paperSizePrintUnits.x, previewUnits, Units.DGN);
            paperSizeDgnUnits.y = aksPrinter.ConvertUnits(paperSizePrintUnits.y, previewUnits, Units.DGN);

            m_previewScaleRatio.x = m_paperRectangleWindowUnits.Width / paperSizeDgnUnits.x;
            m_previewScaleRatio.y = m_paperRectangleWindowUnits.Height / paperSizeDgnUnits.y;


            // Convert print outline to window units.
            ICollection<DPoint2d> printPolygon = m_previewCadPrintDefinition.GetPrintPolygon();
            // Both the offset and m_paperRectangleWindowUnits must already be set here, because
            // CalculateWindowPointFromPaperPoint shifts points by the first and clamps them to the
            // second.
            m_printOutlineWindowUnits = this.CalculateWindowPointsFromPaperPoints(printPolygon);

            // The bounding box spans Origin to Origin plus SizeX and SizeY, converted and clamped
            // like the outline. Its corners are inclusive, so a window origin of (10, 20) and a
            // corner of (109, 69) give a 100 x 50 rectangle.
            DPoint2d cellOrigin = m_previewCadPrintDefinition.Origin;
            DPoint2d cellCorner;
            cellCorner.x = cellOrigin.x + m_previewCadPrintDefinition.SizeX;
            cellCorner.y = cellOrigin.y + m_previewCadPrintDefinition.SizeY;

            Point bbOriginWindow = this.CalculateWindowPointFromPaperPoint(cellOrigin);
            Point bbCornerWindow = this.CalculateWindowPointFromPaperPoint(cellCorner);

            m_printBoundingBoxRectangleWindowUnits = new Rectangle(bbOriginWindow.X, bbOriginWindow.Y, 1 + bbCornerWindow.X - bbOriginWindow.X, 1 + bbCornerWindow.Y - bbOriginWindow.Y);
                 
            return true;
        }

        /// <summary>
        /// Returns true only when accurate rotation is off, the printer is not a system printer and
        /// does not support orientation, the rotation is orthogonal, the printable area is not
        /// square, and a 90 or 270 degree rotation flips the orientation. For example, Portrait
        /// with a 90 degree rotation gives Landscape and true, while Portrait with a 0 or 180
        /// degree rotation stays Portrait and gives false.
        /// </summary>
        private bool IsOrientationSwapNeeded(ICadPrintDefinition cadPrintDefinition, out Orientation previewOrientation)
        {
            Orientation cellOrientation = cadPrintDefinition.Orientation;
            previewOrientation = cellOrientation;

            if (m_showAccuratePreviewRotation)
            {
                return false;
            }

            if (cadPrintDefinition.PrintSet.Printer.IsSystemPrinter)
            {
                return false;
            }

            if (cadPrintDefinition.PrintSet.Printer.SupportsOrientation)
            {
                return false;
            }

            if (!cadPrintDefinition.IsPrintRotationOrthogonal)
            {
                return false;
            }

            DPoint2d cellPrintableDimensions = cadPrintDefinition.FormPrintableSize;
            // A square printable area looks the same in either orientation, so it needs no swap.
            // The tolerance absorbs floating-point noise.
            if (Math.Abs(cellPrintableDimensions.X - cellPrintableDimensions.Y) < 0.000000000001)
            {
                return false;
            }

            bool isLandscape = cadPrintDefinition.IsPrintRotation90or270;
            if (Orientation.Portrait == cellOrientation)
            {
                previewOrientation = isLandscape ? Orientation.Landscape : Orientation.Portrait;
            }
            else
            {
                previewOrientation = isLandscape ? Orientation.Portrait : Orientation.Landscape;
            }

            return cellOrientation != previewOrientation;
        }

        private bool CalculatePaperRectanglesInWindowUnits(out Rectangle paperRectangleWindowUnits, out Rectangle printableRectangleWindowUnits, out DPoint2d paperSizePrintUnits)
        {
            // The out values are zeroed first so that the caller receives defined values on the
            // early false return.
            paperRectangleWindowUnits = new Rectangle(0, 0, 0, 0);
            printableRectangleWindowUnits = new Rectangle(0, 0, 0, 0);
            paperSizePrintUnits = new DPoint2d(0.0, 0.0);

            DPoint2d cellTotalDimensions = m_previewCadPrintDefinition.FormTotalSize;
            DPoint2d cellPrintableDimensions = m_previewCadPrintDefinition.FormPrintableSize;

            // This guard also keeps the scale divisions below from dividing by zero.
            if (0.0 == cellTotalDimensions.x || 0.0 == cellTotalDimensions.y || 0.0 == cellPrintableDimensions.x || 0.0 == cellPrintableDimensions.y) // Protect against starting up with zero size.
            {
                return false;
            }

            if (m_paperRectangleRepresentsTotalSize)
            {
                DPoint2d nonPrintableOffset = m_previewCadPrintDefinition.FormPrintableOffset;

                // The smaller ratio makes the whole sheet fit. For a 300 x 200 client and a 1100 x
                // 850 sheet, scaleX is about 0.273 and scaleY about 0.235, so 0.235 is used. The
                // sheet becomes 259 x 200 px, and its origin X is Math.Round(20.5), which rounds
                // to even and gives 20.
                double scaleX = ClientRectangle.Width / cellTotalDimensions.x;
                double scaleY = ClientRectangle.Height / cellTotalDimensions.y;
                m_paperToWindowScale = scaleX < scaleY ? scaleX : scaleY;   // m_paperToWindowScale = model to window.

                Size paperSizeWindowUnits = new Size((int)Math.Round(cellTotalDimensions.x * m_paperToWindowScale), (int)Math.Round(cellTotalDimensions.y * m_paperToWindowScale));
                Size printableSizeWindowUnits = new Size((int)Math.Round(cellPrintableDimensions.x * m_paperToWindowScale), (int)Math.Round(cellPrintableDimensions.y * m_paperToWindowScale));
                Point paperOffsetWindowUnits = new Point((int)Math.Round(nonPrintableOffset.x * m_paperToWindowScale), (int)Math.Round(nonPrintableOffset.y * m_paperToWindowScale));
                Point paperOriginWindowUnits = new Point((int)Math.Round((double)(ClientSize.Width - paperSizeWindowUnits.Width) / 2), (int)Math.Round((double)(ClientSize.Height - paperSizeWindowUnits.Height) / 2));
                // Corners are inclusive pixel positions, hence the minus 1. The size is rebuilt
                // later with plus 1.
                Point paperCornerWindowUnits = new Point(paperOriginWindowUnits.X + paperSizeWindowUnits.Width - 1, paperOriginWindowUnits.Y + paperSizeWindowUnits.Height - 1);

                Point printableOriginWindowUnits = new Point(paperOriginWindowUnits.X + paperOffsetWindowUnits.X, paperOriginWindowUnits.Y + paperOffsetWindowUnits.Y);
                Point printableCornerWindowUnits = new Point(printableOriginWindowUnits.X + printableSizeWindowUnits.Width - 1, printableOriginWindowUnits.Y + printableSizeWindowUnits.Height - 1);

                if (printableOriginWindowUnits.X < paperOriginWindowUnits.X + 2)    // Ensure printable rectangle isn't too small to display & prevent sing- vs double- quads in OpenGL. (Changing value from 1 to 2 cleans display at very small sheet-to-total scales, but can display a 1-pixel line even when no margins are specified unless scale is zero.)
                {
                    printableOriginWindowUnits.X = paperOriginWindowUnits.X;
                }

                // Each printable edge that lies within 2 px inside the paper edge is snapped onto
                // it. For example, with a paper origin X of 20, a printable origin X of 21 is less
                // than 22 and becomes 20.
                if (printableOriginWindowUnits.Y < paperOriginWindowUnits.Y + 2)
                {
                    printableOriginWindowUnits.Y = paperOriginWindowUnits.Y;
                }

                if (printableCornerWindowUnits.X > paperCornerWindowUnits.X - 2)
                {
                    printableCornerWindowUnits.X = paperCornerWindowUnits.X;
                }

                if (printableCornerWindowUnits.Y > paperCornerWindowUnits.Y - 2)
                {
                    printableCornerWindowUnits.Y = paperCornerWindowUnits.Y;
                }

                paperRectangleWindowUnits.Location = paperOriginWindowUnits;
                paperRectangleWindowUnits.Size = paperSizeWindowUnits;
                printableRectangleWindowUnits.Location = printableOriginWindowUnits;
                // The size is recomputed from the possibly snapped inclusive corners, so the
                // snapping can enlarge the printable rectangle.
                printableRectangleWindowUnits.Size = new Size(1 + printableCornerWindowUnits.X - printableOriginWindowUnits.X, 1 + printableCornerWindowUnits.Y - printableOriginWindowUnits.Y);

                paperSizePrintUnits = cellTotalDimensions;                
            }
            else
            {
                // In this branch the printable area alone is fitted, with truncating casts and
                // integer centring. For a 300 x 200 client and a 1000 x 800 area, the scale is
                // min(0.3, 0.25) = 0.25, giving 250 x 200 at (25, 0).
                double scaleX = ClientRectangle.Width / (double)cellPrintableDimensions.X;
                double scaleY = ClientRectangle.Height / (double)cellPrintableDimensions.Y;
                m_paperToWindowScale = scaleX < scaleY ? scaleX : scaleY;   // m_paperToWindowScale = model to window.

                Size printableSizeWindowUnits = new Size((int)(cellPrintableDimensions.x * m_paperToWindowScale), (int)(cellPrintableDimensions.y * m_paperToWindowScale));
                printableRectangleWindowUnits.Size = printableSizeWindowUnits;
                printableRectangleWindowUnits.Location = new Point((ClientSize.Width - printableSizeWindowUnits.Width) / 2, (ClientSize.Height - printableSizeWindowUnits.Height) / 2);
                // Paper and printable rectangles are the same here, so DrawNonDesignGeometry skips
                // the separate printable outline.
                paperRectangleWindowUnits = printableRectangleWindowUnits;
                paperSizePrintUnits = cellPrintableDimensions;
            }

            return true;
        }
    
        /// <summary>
        /// The output has one point per input point, in enumeration order. An empty collection
        /// gives an empty array.
        /// </summary>
        private Point[] CalculateWindowPointsFromPaperPoints(ICollection<DPoint2d> paperPoints)
        {
            Point[] windowPoints = new Point[paperPoints.Count];

            int iPoint = 0;
            foreach (DPoint2d pt in paperPoints)
            {
                windowPoints[iPoint++] = this.CalculateWindowPointFromPaperPoint(pt);
            }
            return windowPoints;
        }

        /// <summary>
        /// Scales, shifts by the design offset, then clamps into the paper rectangle. With a scale
        /// of 0.25, an offset of (25, 0) and a paper rectangle from X 25 to 274, the point (400,
        /// 100) maps to (125, 25), and the point (1200, 100) maps to 325, which is clamped to 274.
        /// </summary>
        private Point CalculateWindowPointFromPaperPoint(DPoint2d paperPoint)
        {
            Point windowPoint = new Point((int)Math.Round(paperPoint.x * m_paperToWindowScale), (int)Math.Round(paperPoint.y * m_paperToWindowScale));
            // The double offset is truncated toward zero by the cast, not rounded.
            windowPoint.X += (int)m_designGeometryOffset.x;
            windowPoint.Y += (int)m_designGeometryOffset.y;

            // Ensure points are in window.
            if (windowPoint.X < m_paperRectangleWindowUnits.Left)
            {
                windowPoint.X = m_paperRectangleWindowUnits.Left;
            }

            if (windowPoint.X > m_paperRectangleWindowUnits.Right - 1)
            {
                windowPoint.X = m_paperRectangleWindowUnits.Right - 1;
            }

            if (windowPoint.Y < m_paperRectangleWindowUnits.Top)
            {
                windowPoint.Y = m_paperRectangleWindowUnits.Top;
            }

            if (windowPoint.Y > m_paperRectangleWindowUnits.Bottom - 1)
            {
                windowPoint.Y = m_paperRectangleWindowUnits.Bottom - 1;
            }
            return windowPoint;
        }

        /// <summary>
        /// The corners are inclusive, so (10, 10) to (19, 14) gives a 10 x 5 rectangle.
        /// </summary>
        private Rectangle BuildRectangleFromPoints(int originX, int originY, int cornerX, int cornerY)
        {
            Point origin = new Point(originX, originY);
            Size size = new Size(1 + cornerX - originX, 1 + cornerY - originY);
            return new Rectangle(origin, size);
        }

        /// <summary>
        /// BuildDisplayList calls this with outlines and no clip. The first handler buffer calls it
        /// with a clip and no outlines, so design geometry is confined to the printable or paper
        /// rectangle.
        /// </summary>
        private void DrawNonDesignGeometry(bool includePrintOutline, bool defineClipRegion)
        {
            lock (m_qvView)
            {
                m_qvView.SetSymbology(Color.Black, Color.White, 1, 0);
                m_qvView.AddRectangle(m_paperRectangleWindowUnits, true);       // Backdrop for possible design geometry. Fill rectangle with white or white backdrop will not appear in preview geometry.
                m_qvView.AddRectangle(m_paperRectangleWindowUnits, false);      // Outline sheet.

                if (includePrintOutline)
                {
                    // The black bounding box is added only when it differs from the sheet
                    // rectangle, for example when rotation leaves part of the box outside the
                    // print area.
                    if (!m_printBoundingBoxRectangleWindowUnits.Equals(m_paperRectangleWindowUnits))
                    {
                        m_qvView.SetSymbology(Color.Black, 1, 1);
                        m_qvView.AddRectangle(m_printBoundingBoxRectangleWindowUnits, false);
                    }
                    m_qvView.SetSymbology(Color.Blue, 1, 0);
                    m_qvView.AddShape(m_printOutlineWindowUnits, false);
                    // The sheet border is redrawn after the blue outline, whose points are clamped
                    // onto the sheet edges and so can lie on it.
                    m_qvView.SetSymbology(Color.Black, 1, 0);
                    m_qvView.AddRectangle(m_paperRectangleWindowUnits, false);                    
                }

                // The separate printable outline appears only in the total-sheet view and only
                // when snapping has not made it equal to the sheet.
                if (m_paperRectangleRepresentsTotalSize && !m_printableRectangleWindowUnits.Equals(m_paperRectangleWindowUnits))
                {
                    // Show printable area if we are showing total sheet.
                    m_qvView.SetSymbology(Color.LightGray, Color.White, 1, 2);
                    m_qvView.AddRectangle(m_printableRectangleWindowUnits, false);  // Show printable area.
                    m_qvView.SetSymbology(Color.Black, 1, 0);
                    m_qvView.AddRectangle(m_paperRectangleWindowUnits, false);      // Overwrite small corners that may get covered in dashed lines.

                    // In the total-sheet view, design geometry is clipped to the printable area
                    // rather than to the whole sheet.
                    if (defineClipRegion)
                    {
                        m_qvView.DefineTransClip(m_printableRectangleWindowUnits, 1);
                    }
                }
                else if (defineClipRegion)
                {
                    m_qvView.DefineTransClip(m_paperRectangleWindowUnits, 1);
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)      // This expects to find the display list built by this.BuildDisplayList().
        {
            // Before Initialize there is nothing to show: in the overrides-only context the main page, this
            // control's page, is removed uninitialized, and Mono still delivers the paint it queued while shown.
            if (null == m_qvView)
                return;
            // The lock keeps painting from running while the worker is changing the display list.
            lock (m_qvView)
            {
                Graphics g = e.Graphics;
                // GetHdc must be paired with ReleaseHdc, and the Graphics object cannot be used
                // between the two calls.
                IntPtr hdc = g.GetHdc();
                // The area outside the paper is painted in the owning form's background colour.
                m_qvView.PaintDisplayList(hdc, this.FindForm().BackColor);
                g.ReleaseHdc(hdc);
            }
        }
        #endregion

        #region Preview Geometry Background Thread

        /// <summary>
        /// Runs on the worker thread. After Preview returns, it hides the label through the UI
        /// thread, adds a final sheet border on top of the design geometry, and raises
        /// OnPreviewComplete with Preview's result.
        /// </summary>
        private void PreviewGeometryThreadProc()
        {
            bool complete = false;
            PreviewGraphicsDelegate graphicsDelegate;
            try
            {
                graphicsDelegate = new PreviewGraphicsDelegate(this.PreviewGraphicsHandler);

                string documentFileSpec = App.DocumentManager.GetDocumentUfs();
                FileSpec documentFileSpecPW = new FileSpec(documentFileSpec);
                // While Preview runs, PreviewGraphicsHandler receives the geometry on the thread
                // that makes the callback, using the scale ratio and offset computed by
                // CalculateLayoutGeometry.
                complete = m_previewCadPrintDefinition.PrintSet.Preview(graphicsDelegate, m_previewCadPrintDefinition, m_previewScaleRatio, m_designGeometryOffset, m_activeTimeoutSec, documentFileSpecPW);

                // The label belongs to the UI thread, so it is hidden through BeginInvoke rather
                // than directly.
                this.BeginInvoke(new InvokeDelegate(this.HideStatusLabel));               // Hide "Generating preview graphics" in dialog.

                lock (m_qvView)
                {
                    m_qvView.SetSymbology(Color.Black, 1, 0);                               // Outline sheet. (Design can flow outside sheet and floodd lower-priority layers.)
                    m_qvView.AddRectangle(m_paperRectangleWindowUnits, false);
                }

                // The event is raised on the worker thread, so subscribers must marshal to the UI
                // thread themselves. It is skipped while a cancel is in progress.
                if (null != OnPreviewComplete && !m_suppressOnCompleteEvent)
                {
                    OnPreviewComplete(complete);        // Tell the dialog that the preview is complete.
                }
            }
            catch (Exception e)
            {
                // An exception ends the thread after reporting a message, and OnPreviewComplete is
                // not raised.
                IUserMessage userMessage = PrintTools.BuildErrorMessage("Exception", "ThumbnailPreviewControl.PreviewGeometryThreadProc");
                userMessage.Details = e.Message;
                MessageHandler.GetInstance().DisplayMessage(userMessage);
                complete = false;
            }
        }

        private void HideStatusLabel()
        {
            // Touches the label directly, so it has to run on the UI thread.
            m_statusLabel.Hide();
        }

        /// <summary>
        ///     Delegate that receives the drawn geometry.
        ///  
        /// @param  graphics    The command stream which holds the
        ///                     complete drawn geometry.
        /// </summary>
        private unsafe void PreviewGraphicsHandler(byte[] graphics)
        {
            // Decodes one buffer of commands under the view lock. Each command is a one-byte
            // letter followed by its operands, read in native layout: 4-byte ints and
            // QvView.DPoint2d points. The index i advances past every operand to reach the next
            // letter, and an unrecognised letter advances it by one byte only.
            lock (m_qvView)
            {
                try
                {
                    if (!m_isAnyDesignGeometryDrawn)
                    {
                        this.BeginInvoke(new InvokeDelegate(this.HideStatusLabel));               // Hide "Generating preview graphics" in dialog.

                        // This discards the outline-only list built by BuildDisplayList and
                        // redraws the white backdrop and clip before the first design element is
                        // added.
                        m_qvView.ResetView();
                        DrawNonDesignGeometry(false, true); // Ignore print outlines from design file, but add backdrop for empty design file.

                        m_isAnyDesignGeometryDrawn = true;
                    }
                    // Pinning the array lets the pointer reads below address it directly until the
                    // block ends.
                    fixed (byte* data = graphics)
                    {
                        int i = 0;
                        int count = graphics.Length;

                        while (i < count)
                        {
                            char cmd = (char)data[i];
                            ++i;

                            switch (cmd)
                            {
                                // Generate primitives.
                                case 'a':
                                    {
                                        {
                                            // The color is ignored because it is set before EVERY 
                                            // data element and determined by elemPaletteIndex + colorPalette.
                                            _ = *(int*)(data + i);
                                            // Command 'a' reads one ignored int, a loop count,
                                            // then for each loop an int point count followed by
                                            // that many points. For example, two loops of 4 and 3
                                            // points consume 4 + 4 + (4 + 4s) + (4 + 3s) bytes,
                                            // where s is the size of one point.
                                            i += 4;

                                            int vertCount = *(int*)(data + i);
                                            i += 4;

                                            IntPtr element;

                                            // Several loops form one complex shape, separated by
                                            // disconnects. One loop, or zero, gives a plain
                                            // element.
                                            if (vertCount > 1)
                                            {
                                                element = m_qvView.BeginComplexShape(false);
                                            }
                                            else
                                            {
                                                element = m_qvView.BeginElement();                    
                                            }

                                            for (int vert = 0; vert < vertCount; ++vert)
                                            {
                                                if (vert > 0)
                                                {
                                                    m_qvView.AddDisconnect(element);
                                                }

                                                int pointCount = *(int*)(data + i);
                                                i += 4;

                                                QvView.DPoint2d* points = (QvView.DPoint2d*)(data + i);
                                                i += pointCount * sizeof(QvView.DPoint2d);

                                                m_qvView.AddShape(element, pointCount, points, false);
                                            }

                                            if (vertCount > 1)
                                            {
                                                m_qvView.EndComplex(element, false);
                                            }
                                            else
                                            {
                                                m_qvView.EndElement(element);
                                            }

                                            // The finished element becomes a clip region for the
                                            // geometry that follows, until a 'b' command pops it.
                                            m_qvView.DefineTransClip(element);
                                        }
                                    }
                                    break;

                                // Clear clipping region.
                                case 'b':
                                    {
                                        m_qvView.PopTransClip();
                                    }
                                    break;


                                // Set symbology commands.
                                case 'c':
                                    {
                                        // Command 'c' reads four bytes in the order red, green,
                                        // blue, alpha.
                                        QvView.RGBA color = new QvView.RGBA();
                                        color.red = data[i];
                                        color.green = *(data + i + 1);
                                        color.blue = *(data + i + 2);
                                        color.alpha = *(data + i + 3);
                                        i += 4;

                                        m_qvView.SetColor(color);
                                    }
                                    break;

                                case 'w':
                                    {
                                        // Command 'w' reads one int for the line width, and
                                        // command 's' below reads one int for the line style code.
                                        int width = *(int*)(data + i);
                                        i += 4;

                                        m_qvView.SetLineWidth(width);
                                    }
                                    break;

                                case 's':
                                    {
                                        int linecode = *(int*)(data + i);
                                        i += 4;

                                        m_qvView.SetLineStyle(linecode);
                                    }
                                    break;


                                // Generate annotation components.
                                case 'l':
                                    {
                                        // Command 'l' reads an int point count and then the
                                        // points, drawn as one line strip.
                                        int pointCount = *(int*)(data + i);
                                        i += 4;

                                        QvView.DPoint2d* points = (QvView.DPoint2d*)(data + i);
                                        i += pointCount * sizeof(QvView.DPoint2d);

                                        m_qvView.AddLineStrip(pointCount, points);
                                    }
                                    break;

                                case 'h':
                                    {
                                        int vertCount = *(int*)(data + i);
                                        i += 4;

                                        // With several loops, command 'h' builds a filled complex
                                        // shape. With one loop it adds a filled shape directly and
                                        // no element is created. Zero loops consume only the
                                        // count.
                                        IntPtr element = (vertCount > 1) ? m_qvView.BeginComplexShape(true) : IntPtr.Zero;

                                        for (int vert = 0; vert < vertCount; ++vert)
                                        {
                                            if (vert > 0)
                                            {
                                                m_qvView.AddDisconnect(element);
                                            }

                                            int pointCount = *(int*)(data + i);
                                            i += 4;

                                            QvView.DPoint2d* points = (QvView.DPoint2d*)(data + i);
                                            i += pointCount * sizeof(QvView.DPoint2d);

                                            if (vertCount > 1)
                                            {
                                                m_qvView.AddShape(element, pointCount, points, false);
                                            }
                                            else
                                            {
                                                m_qvView.AddShape(pointCount, points, true);
                                            }
                                        }

                                        if (vertCount > 1)
                                        {
                                            m_qvView.EndComplex(element, true);
                                        }
                                    }
                                    break;

                                case 'p':
                                    {
                                        // Command 'p' reads a flag byte, an int command count, an
                                        // int point count, the command bytes, and then the points.
                                        // The sub-commands walk the points with pPoint.
                                        bool complex = (1 == data[i]);
                                        ++i;

                                        int cntCommands = *(int*)(data + i);
                                        i += 4;

                                        int cntPoints = *(int*)(data + i);
                                        i += 4;

                                        byte* commands = data + i;
                                        i += cntCommands;

                                        QvView.DPoint2d* points = (QvView.DPoint2d*)(data + i);
                                        i += cntPoints * sizeof(QvView.DPoint2d);

                                        // Add text elements to the existing display list.
                                        {
                                            IntPtr element = IntPtr.Zero;

                                            if (complex)
                                            {
                                                element = m_qvView.BeginComplexShape(true);
                                            }

                                            byte* pCommand = commands;
                                            QvView.DPoint2d* pPoint = points;

                                            for (int jCommand = 0; jCommand < cntCommands; ++jCommand, ++pCommand)
                                            {
                                                switch ((char)*pCommand)
                                                {
                                                    case 'm':
                                                        {
                                                            // A move at index 0 uses the first point as it
                                                            // stands. A later move steps to the next point and,
                                                            // in a complex path, inserts a disconnect.
                                                            if (jCommand > 0)
                                                            {
                                                                if (complex)
                                                                {
                                                                    m_qvView.AddDisconnect(element);
                                                                }

                                                                ++pPoint;
                                                            }
                                                            break;
                                                        }
                                                    case 'l':
                                                        {
                                                            // Run-length encoding to reduce overhead to gap between points and a functional limits.
                                                            int runLength;
                                                            // Consecutive 'l' sub-commands are merged into one
                                                            // run. A run of n lines uses n + 1 points starting
                                                            // at the current point, so "lll" draws 4 points in
                                                            // one call.
                                                            for (runLength = 1; ((jCommand + 1) < cntCommands) && ((byte)'l' == *(pCommand + 1)); ++pCommand, ++jCommand)
                                                            {
                                                                ++runLength;
                                                            }

                                                            if (IntPtr.Zero != element)
                                                            {
                                                                // Run length doesn't require drawing all the way back to origin.
                                                                m_qvView.AddShape(element, runLength + 1, pPoint, (IntPtr)pPoint == (IntPtr)points);
                                                            }
                                                            else
                                                            {
                                                                m_qvView.AddLineStrip(runLength + 1, pPoint);
                                                            }

                                                            // The pointer advances by n, not n + 1, so the run's
                                                            // end point becomes the start of the next segment.
                                                            // For "mllc" with points P0 to P5, the run draws P0
                                                            // to P2 and the curve then starts at P2.
                                                            pPoint += runLength;
                                                            break;
                                                        }
                                                    case 'c':
                                                        {
                                                            if (IntPtr.Zero != element)
                                                            {
                                                                m_qvView.AddCubicBezier(element, pPoint);
                                                            }
                                                            else
                                                            {
                                                                m_qvView.AddCubicBezier(pPoint);
                                                            }

                                                            // The curve shares its start point with the previous
                                                            // segment, so three new points are consumed. A
                                                            // sub-command byte that matches no case leaves
                                                            // pPoint unchanged.
                                                            pPoint += 3; // Move to next segment.
                                                            break;
                                                        }
                                                }
                                            }

                                            if (IntPtr.Zero != element)
                                            {
                                                m_qvView.EndComplex(element, true);
                                            }
                                        }
                                    }
                                    break;

                                // Generate Raster.
                                case 'r':
                                    {
                                        // Extract the relevant data
                                        bool isRGBA = (1 == data[i]);
                                        ++i;

                                        int width = *(int*)(data + i);
                                        i += 4;

                                        int height = *(int*)(data + i);
                                        i += 4;

                                        // Command 'r' reads two corners as four doubles, 32 bytes,
                                        // after the flag byte and the int width and height.
                                        QvView.DPoint2d lowerLeft;
                                        lowerLeft.x = *(double*)(data + i);
                                        i += 8;
                                        lowerLeft.y = *(double*)(data + i);
                                        i += 8;

                                        QvView.DPoint2d upperRight;
                                        upperRight.x = *(double*)(data + i);
                                        i += 8;
                                        upperRight.y = *(double*)(data + i);
                                        i += 8;

                                        byte* woData = data + i;             // Workaround for unsafe pointer error.
                                        // The pointer is taken before i advances, so it addresses
                                        // the start of the pixel data. The advance uses 4 bytes
                                        // per pixel when isRGBA is true and 1 byte otherwise. For
                                        // example, a 10 x 5 RGBA raster skips 200 bytes.
                                        i += (isRGBA ? 4 : 1) * width * height;          // Each element is 1 or 4 bytes.

                                        // Add raster to the OpenGL context.
                                        m_qvView.AddRgbaRaster(isRGBA, width, height, lowerLeft, upperRight, woData);
                                    }
                                    break;
                            }
                        }
                    }
                }
                catch (System.Exception e)
                {
                    // A decoding error is reported as a message and the rest of this buffer is
                    // skipped. The lock is still released when the block ends.
                    IUserMessage userMessage = PrintTools.BuildErrorMessage("Exception", "ThumbnailPreviewControl.PreviewGraphicsHandler");
                    userMessage.Details = e.Message;
                    MessageHandler.GetInstance().DisplayMessage(userMessage);
                }
            }
        }

        /// <summary>
        /// Runs CancelPreviewGeometryThreadProc as a modal background operation while the
        /// suppression flag is set, so the stopping worker does not raise OnPreviewComplete.
        /// Messages raised meanwhile are queued and flushed afterwards.
        /// </summary>
        private void CancelPreviewGeometryThread()
        {       
            // Stop background thread. 
            m_suppressOnCompleteEvent = true;
            MessageHandler.GetInstance().BeginQueue();       
            App.BackgroundOperation = new BackgroundOperation();
            App.BackgroundOperation.OperationText = Utilities.GetResourceString("MESSAGE_StoppingProcessingEngine");
            App.BackgroundOperation.ThreadStart = new ThreadStart(CancelPreviewGeometryThreadProc);
            App.BackgroundOperation.HideStatus = true;
            App.BackgroundOperation.FormStartupDelayMs = 1000;
            // CancelPreviewGeometryThreadProc ends the operation with End(true) once the worker
            // has stopped.
            App.BackgroundOperation.RunModal(); 
            App.BackgroundOperation = null;
            MessageHandler.GetInstance().FlushQueue();  
            m_suppressOnCompleteEvent = false;
        }

        private void CancelPreviewGeometryThreadProc()
        {                  
            // The request to stop goes through the print set, and the loop then polls the worker
            // every 100 ms for up to 200 tries, about 20 seconds.
            m_previewCadPrintDefinition.PrintSet.Cancel();

            // Give the thread a few seconds to shut down gracefully.
            for (int i = 0; i < 200; ++i)
            {
                if (!m_previewGeometryThread.IsAlive)
                {
                    break;
                }
                Thread.Sleep(100);
            }

            // Use brute force as a last resort.
            if (m_previewGeometryThread.IsAlive)
            {
                // If the worker is still alive, TerminateWorkerMicroStation is called, and the
                // loop below then waits with no time limit until the thread ends.
                m_previewCadPrintDefinition.PrintSet.TerminateWorkerMicroStation();
                while(m_previewGeometryThread.IsAlive)
                {
                    Thread.Sleep(100);
                }          
            }

            // End modal background operation.
            App.BackgroundOperation.End(true);
        }
        #endregion

        #region Auto Generated
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        public void InitializeResources(String elemName, System.ComponentModel.ComponentResourceManager resources, System.Drawing.Point location, System.Drawing.Size size)
        { 
            // Resources are applied first, so the location, size and name passed in override any
            // values they set. The preview defaults to design shown, whole sheet and swapped
            // orientation rather than accurate rotation.
            resources.ApplyResources(this, elemName);
            this.Location = location;
            this.Size = size;
            this.Name = elemName;
            this.UseVisualStyleBackColor = true;
            this.ShowDesignInPreview = true;
            this.ShowEntirePaperInPreview = true;
            this.ShowAccuratePreviewRotation = false;
        }
        #endregion
    }
}
