/*
 * An element preview that stretches a requested preview area to the control's aspect ratio on
 * every paint, then raises PreviewPaint so subscribers can draw with DisplayElementDescr or
 * DisplayElemHandle, which use the fitted area and the control's size.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Bentley.MicroStation;
using Bentley.MicroStation.WinForms.Controls;
using Bentley.Geometry;

namespace Bentley.PrintPreparation
    {
    /*---------------------------------------------------------------------------------**//**
    * Data that the PreviewPaint event passes to event handlers
    +---------------+---------------+---------------+---------------+---------------+------*/
    public class PreviewPaintEventArgs : EventArgs
        {
        private DPoint3d m_origin;
        private DPoint3d m_range;

        public PreviewPaintEventArgs ()
            {
            }
        
        internal DPoint3d Origin {set {m_origin = value;}}
        internal DPoint3d Range {set {m_range = value;}}
        }

    /*---------------------------------------------------------------------------------**//**
    * Control with preview shape
    +---------------+---------------+---------------+---------------+---------------+------*/
    public class PreviewControl : ElementPreview 
        {
        public event EventHandler<PreviewPaintEventArgs>  PreviewPaint;

        /// <summary>
        /// Requested preview area: origin is the lower-left corner and range its width and height
        /// in model units.
        /// </summary>
        private DPoint3d m_previewOrigin;
        private DPoint3d m_previewRange;

        private ViewFlags m_viewFlags;

        /// <summary>
        /// Fitted copies recomputed in each paint; the Display methods use them, so they reflect
        /// the size seen at the last paint.
        /// </summary>
        private DPoint3d m_fitOrigin;
        private DPoint3d m_fitRange;
        private Rectangle m_rectangle;

        private bool  m_updateYourself;

        public PreviewControl ()
            {
            m_updateYourself            = true;

            // Fill display is on for everything drawn in this preview.
            m_viewFlags.fill = true;

            // Default area runs from -10 to 100 in X and Y, a 110 by 110 square.
            m_previewOrigin             = new DPoint3d (-10, -10, 0);
            m_previewRange              = new DPoint3d (100+10, 100+10, 0);
            }

        protected override void OnResize(System.EventArgs e)
            {
            base.OnResize (e);
            }

        protected override void OnPaint (PaintEventArgs e)
            {
            base.OnPaint (e);

            // Nothing is drawn without subscribers, and zero sizes are skipped because they would
            // divide by zero in the ratios below.
            if ((null == PreviewPaint) || (0 == Width) || (0 == Height) || (0 == m_previewRange.X) || (0==m_previewRange.Y))
                return;

            double rectangleRatio = (double) Height/Width;
            double rangeRatio = m_previewRange.Y / m_previewRange.X;
            // Example: a 200 by 100 control with the default 110 by 110 range gives 0.5 / 1 = 0.5,
            // so the X branch runs.
            double zoomRatio = rectangleRatio / rangeRatio;

            m_rectangle.Width  = Width;
            m_rectangle.Height = Height;

            m_fitRange = m_previewRange;
            m_fitOrigin = m_previewOrigin;

            // A ratio above 1 means the control is taller than the area, so Y grows; otherwise X
            // grows. Either way the area stays centred.
            if (zoomRatio > 1)
                {
                m_fitRange.Y *= zoomRatio;
                m_fitOrigin.Y -= (m_fitRange.Y - m_previewRange.Y)/2;
                }
            else
                {
                // With zoomRatio 0.5, X range becomes 110 / 0.5 = 220 and X origin -10 - (220 -
                // 110) / 2 = -65, so 220 by 110 matches the 2:1 control.
                m_fitRange.X /= zoomRatio;
                m_fitOrigin.X -= (m_fitRange.X - m_previewRange.X)/2;
                }

            PreviewPaintEventArgs previewPaintEvent = new PreviewPaintEventArgs ();
    
            previewPaintEvent.Range  = m_fitRange;
            previewPaintEvent.Origin = m_fitOrigin;

            PreviewPaint (this, previewPaintEvent);

            // The flag alternates, so a paint that finds it true requests exactly one more paint,
            // and that paint resets it.
            if (m_updateYourself)
                {
                // Some weird situation prevents the control from completely initializing itself.
                // Get around it by invalidating the control
                m_updateYourself = false;
                this.Invalidate();
                }
            else
                {
                m_updateYourself = true;
                }
            }

        [Browsable (false), DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
        public DPoint3d PreviewOrigin
            {
            get {return m_previewOrigin;}
            set {m_previewOrigin = value;}
            }

        [Browsable (false), DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
        public DPoint3d PreviewRange
            {
            get {return m_previewRange;}
            set {m_previewRange = value;}
            }
        public int DisplayElementDescr (IntPtr pDescrIn, bool freeDescr)
            {
            // freeDescr is passed through unchanged to the base call.
            return base.DisplayElementDescr (pDescrIn, m_viewFlags, m_rectangle, null, m_fitOrigin, m_fitRange, freeDescr);
            }
        public int DisplayElemHandle (IntPtr pHandleIn)
            {
            return base.DisplayElemHandle (pHandleIn, m_viewFlags, m_rectangle, null, m_fitOrigin, m_fitRange);
            }
        }
    }
