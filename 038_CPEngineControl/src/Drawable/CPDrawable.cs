using SysaNix;
using TortaTix.Point;
using System;
using System.IO;
using System.Reflection;

namespace CPEngineControl.Drawable
{
    /// <summary>
    /// Base for every item a viewer can draw. DrawableType tells the consumer which subclass to
    /// cast to.
    /// </summary>
    public class CPDrawable
    {
        //**********************************************
        //  public properties
        //**********************************************

        /// <summary>
        /// Get the type of drawable
        /// </summary>
        public DrawableType DrawableType { get; private set; }

        //**********************************************
        //  constructor methods
        //**********************************************
        internal CPDrawable(DrawableType drawableType)
        {
            DrawableType = drawableType;
        }

        //**********************************************
        //  public methods
        //**********************************************
        public virtual bool IsValid()
        {
            // The base accepts any instance. Subclasses narrow this, and the collection refuses
            // items that fail it.
            return true;
        }

        public override string ToString()
        {
            return "DrawableType[" + DrawableType.ToString() + "] Valid[" + IsValid() + "]";
        }

        /// <summary>
        /// Writes one line per drawable and flushes on every call. Any write error is rethrown as a
        /// CPException with File_write_fail.
        /// </summary>
        public void SaveToStream(StreamWriter writer)
        {
            try
            {
                writer.WriteLine(ToString());
                writer.Flush();
            }
            catch (Exception e)
            {
                throw new CPException(CPStatus.File_write_fail, MethodInfo.GetCurrentMethod(), e);
            }
        }
    }
}
