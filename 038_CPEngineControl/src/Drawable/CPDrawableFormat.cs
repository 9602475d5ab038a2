/*
 * Represents a drawable of one of nine allowed marker types, carrying an optional untyped Info
 * object that stays writable after construction.
 */
using System;

namespace CPEngineControl.Drawable
{
    public class CPDrawableFormat : CPDrawable
    {
        //**********************************************
        //  public properties
        //**********************************************
        public Object Info { get; set; }

        //**********************************************
        //  constructor
        //**********************************************
        internal CPDrawableFormat(DrawableType type, Object info = null) : base(type)
        {
            // Any type outside these nine throws ArgumentOutOfRangeException, so, for example, a
            // Point or TriangleArray type cannot be built here.
            if (type != DrawableType.Begin && type != DrawableType.GroupStart && type != DrawableType.GroupEnd && 
                type != DrawableType.Image && type != DrawableType.AlphaColor && 
                type != DrawableType.SetShowMesh && type != DrawableType.SetColor && 
                type != DrawableType.SetThickness && type != DrawableType.SetTranslationPoint)
            {
                throw new ArgumentOutOfRangeException("type");
            }
            // Info may stay null and is not inspected; IsValid is always true, so every format
            // entry that survives the constructor is added by the collection.
            Info = info;
        }

        //**********************************************
        //  public methods
        //**********************************************
        public override bool IsValid()
        {
            return true;
        }

        public override string ToString()
        {
            return base.ToString();
        }
    }
}
