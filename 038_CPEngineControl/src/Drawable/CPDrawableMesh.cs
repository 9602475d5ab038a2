/*
 * Holds an index list as a triangle or quad mesh drawable, refusing any other type and a null list
 * at construction, and prints the indices in ToString.
 */
using SysaNix;
using System;

namespace CPEngineControl.Drawable
{
    public class CPDrawableMesh : CPDrawable
    {
        //**********************************************
        //  public properties
        //**********************************************
        public CPMultiList<UInt32> Int32Array { get; private set; }

        //**********************************************
        //  constructor
        //**********************************************
        internal CPDrawableMesh(DrawableType type, CPMultiList<UInt32> int32Array) : base(type)
        {
            // Types other than TriangleArray and QuadArray are rejected with an exception, so the
            // stored type is always one of those two.
            if (type != DrawableType.TriangleArray && type != DrawableType.QuadArray)
            {
                throw new ArgumentNullException("Invalid type. Use only TriangleArray or QuadArray");
            }

            if (int32Array == null)
            {
                throw new ArgumentNullException("int32Array");
            }

            // IsValid is inherited and returns true, so any non-null list is added by the
            // collection whatever its length.
            Int32Array = int32Array;
        }

        //**********************************************
        //  public methods
        //**********************************************
        public override string ToString()
        {
            if (Int32Array != null)
            {
                string arrayString = " Int32Array:";

                for (int i = 0; i < Int32Array.Count; i++)
                {
                    arrayString += " [" + i + "]=" + Int32Array[i].ToString();
                }

                return base.ToString() + arrayString;
            }
            else
                return base.ToString();
        }
    }
}
