/*
 * Graph block that places a symbol at a horizontal PI object. Its origin is not held by the block
 * but read from and written to the PI's Position, so relocating or moving the block moves the PI
 * itself. PreviousPih and NextPih are plain slots for neighbouring PIs that none of the methods
 * here read, and drawing is left wholly to the base block.
 */
using SysaNix;
using CPEngineControl.Drawable;
using CPEngineControl.Interfaces;
using TortaTix.Point;
using TortaTix.Roads.HorizontalAlignment;
using CPGraphic.GraphObject;
using CPGraphic.Layer;
using CPGraphic.Style;

namespace CPGraphic.GraphObject.CurveH
{
    public class CPGraphPhi : CPGraphBlock
    {
        #region CPGraphPiH Content


        private TortaTix.Roads.HorizontalAlignment.CPPhi m_pih;
        public TortaTix.Roads.HorizontalAlignment.CPPhi Pih
        {
            get
            {
                return m_pih;
            }
            set
            {
                m_pih = value;
            }
        }
        private TortaTix.Roads.HorizontalAlignment.CPPhi m_previousPiH;
        public TortaTix.Roads.HorizontalAlignment.CPPhi PreviousPih
        {
            get
            {
                return m_previousPiH;
            }
            set
            {
                m_previousPiH = value;
            }
        }
        private TortaTix.Roads.HorizontalAlignment.CPPhi m_nextPiH;
        public TortaTix.Roads.HorizontalAlignment.CPPhi NextPih
        {
            get
            {
                return m_nextPiH;
            }
            set
            {
                m_nextPiH = value;
            }
        }

        #endregion

        /// <summary>
        /// Block drawn at the PI of pih; its origin follows the PI's position.
        /// </summary>
        public CPGraphPhi(CPLayer layer, CPStyle style, TortaTix.Roads.HorizontalAlignment.CPPhi pih, double angle, double scale, bool addToLayer)
            : base(layer, style, null, angle, scale, GraphType.PIH, addToLayer)
        {
            Pih = pih;
        }

        public override CPPoint3D PtOrigin
        {
            // Null when no PI is attached, and the setter then ignores assignments.
            get => Pih?.Position;
            set
            {
                if (Pih != null)
                {
                    Pih.Position = value;
                }
            }
        }

        public override CPDrawableCollection PopulateDrawableCollection(CPObjectFilter filter, bool isLink)
        {
            // Adds no drawing of its own; the block's drawables come entirely from the base class.
            return base.PopulateDrawableCollection(filter, isLink);
        }

        public override void MoveObject(CPPoint3D vector, bool recalculateDrawables = true)
        {
            // Pih must be set here, since its Position is moved directly before the base class
            // applies its own move.
            Pih.Position.Move(vector);
            base.MoveObject(vector, recalculateDrawables);
        }
    }
}
