/*
 * Graph block that marks a vertical PI in a profile. Its origin maps the PI's station to X and
 * elevation to Z, with Y fixed at 0, and writing the origin updates the PI's station and
 * elevation. OriginalPiv, PreviousPiv and NextPiv are plain storage for related PIs that nothing
 * here reads, and drawing is left wholly to the base block.
 */
using SysaNix;
using CPEngineControl.Drawable;
using TortaTix.Point;
using TortaTix.Roads.VerticalAlignment;
using CPGraphic.GraphObject;
using CPGraphic.Layer;
using CPGraphic.Style;

namespace CPGraphic.GraphObject.CurveV
{
    public class CPGraphPiv : CPGraphBlock
    {
        #region CPGraphPiV Content


        private TortaTix.Roads.VerticalAlignment.CPPiv m_piv;
        public TortaTix.Roads.VerticalAlignment.CPPiv Piv
        {
            get
            {
                return m_piv;
            }
            set
            {
                m_piv = value;
            }
        }
        private TortaTix.Roads.VerticalAlignment.CPPiv m_originalPiv;
        public TortaTix.Roads.VerticalAlignment.CPPiv OriginalPiv
        {
            get
            {
                return m_originalPiv;
            }
            set
            {
                m_originalPiv = value;
            }
        }
        private TortaTix.Roads.VerticalAlignment.CPPiv m_previousPiV;
        public TortaTix.Roads.VerticalAlignment.CPPiv PreviousPiv
        {
            get
            {
                return m_previousPiV;
            }
            set
            {
                m_previousPiV = value;
            }
        }
        private TortaTix.Roads.VerticalAlignment.CPPiv m_nextPiV;
        public TortaTix.Roads.VerticalAlignment.CPPiv NextPiv
        {
            get
            {
                return m_nextPiV;
            }
            set
            {
                m_nextPiV = value;
            }
        }

        #endregion

        /// <summary>
        /// Block drawn at the vertical PI piv; its origin follows the PI's station and elevation.
        /// </summary>
        public CPGraphPiv(CPLayer layer, CPStyle style, TortaTix.Roads.VerticalAlignment.CPPiv piv, double angle, double scale, bool addToLayer)
            : base(layer, style, null, angle, scale, GraphType.PIV, addToLayer)
        {
            Piv = piv;
        }

        public override CPPoint3D PtOrigin
        {
            get
            {
                // A new point is built on each read, so changing the returned point's coordinates
                // does not touch the PI; the PI moves only when PtOrigin is assigned. The result
                // is null when no PI is attached.
                return Piv != null
                    ? new CPPoint3D(Piv.Station, 0, Piv.Elevation)
                    : null;
            }
            set
            {
                // The setter reads elevation from value.Z, as the getter writes it, so
                // setting an origin back from the getter keeps the elevation.
                if (Piv == null) return;
                // value.Y is ignored, and value must be non-null whenever a PI is attached.
                Piv.Station = value.X;
                Piv.Elevation = value.Z;
            }
        }

        public override CPDrawableCollection PopulateDrawableCollection(CPObjectFilter filter, bool isLink)
        {
            // Delegates unchanged to the base block's drawing.
            return base.PopulateDrawableCollection(filter, isLink);
        }

    }
}
