/*
 * Wraps a list of doubles as a VertexArray drawable; the constructor rejects null, and ToString
 * lists every value with its index.
 */
using SysaNix;
using System;
using System.Runtime.CompilerServices;

namespace CPEngineControl.Drawable
{
    public class CPDrawableDoubleArray : CPDrawable
    {
        //**********************************************
        //  public properties
        //**********************************************
        public CPMultiList<Double> DoubleArray { get; private set; }

        //**********************************************
        //  constructor
        //**********************************************
        internal CPDrawableDoubleArray(ref CPMultiList<Double> doubleArray) : base(DrawableType.VertexArray)
        {
            // Length is not checked: an empty or short list is accepted, and
            // CPDrawableCollection.GetFirstPoint reads a point from it only when it holds more
            // than two values.
            if (doubleArray == null)
            {
                throw new ArgumentNullException("doubleArray");
            }

            DoubleArray = doubleArray;
        }

        //**********************************************
        //  public methods
        //**********************************************
        public override string ToString()
        {
            if (DoubleArray != null)
            {
                string arrayString = " Array:";

                // Each value is written with its index, for example " Array: [0]=1.5 [1]=-2
                // [2]=0".
                for (int i = 0; i < DoubleArray.Count; i++)
                {
                    arrayString += " [" + i + "]=" + DoubleArray[i].ToString();
                }

                return base.ToString() + arrayString;
            }
            else
                return base.ToString();
        }
    }
}
