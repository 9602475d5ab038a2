/*
 * Carries a list of color bytes as a ColorArray drawable, refusing a null list at construction and
 * writing it as indexed values in ToString.
 */
using SysaNix;
using System;

namespace CPEngineControl.Drawable
{
    public class CPDrawableColorArray : CPDrawable
    {
        //**********************************************
        //  public properties
        //**********************************************
        public CPMultiList<Byte> ColorArray { get; private set; }

        //**********************************************
        //  constructor
        //**********************************************
        internal CPDrawableColorArray(ref CPMultiList<Byte> colors) : base(DrawableType.ColorArray)
        {
            // Null is rejected here, which is why the inherited IsValid, returning true, needs no
            // check of its own.
            if (colors == null)
            {
                throw new ArgumentNullException("colors");
            }

            ColorArray = colors;
        }

        //**********************************************
        //  public methods
        //**********************************************
        public override string ToString()
        {
            if (ColorArray != null)
            {
                string arrayString = " Array:";

                // Each byte is appended with its index, for example " Array: [0]=255 [1]=128".
                for (int i = 0; i < ColorArray.Count; i++)
                {
                    arrayString += " [" + i + "]=" + ColorArray[i].ToString();
                }

                return base.ToString() + arrayString;
            }
            else
                return base.ToString();
        }
    }
}
