/*
 * Wraps a selected IGraphicObject with an extra info slot that only this assembly sets and that
 * starts as null, and keeps such entries in a list searchable by graphic object.
 */
using SysaNix;
using CPEngineControl.Interfaces;
using TortaTix;
using TortaTix.Point;
using System.Collections.Generic;
using System.Linq;

namespace CPEngineControl
{
    public class CPSelectedObject
    {
        public IGraphicObject GraphicObject { get; private set; }
        public object AdditionalInfo { get; internal set; }

        internal CPSelectedObject(IGraphicObject graphicObject)
        {
            GraphicObject = graphicObject;
            AdditionalInfo = null;
        }
    }

    /// <summary>
    /// Specialization design pattern
    /// </summary>
    public class CPSelectedObjectCollection : List<CPSelectedObject>
    {

        public CPSelectedObject Find(IGraphicObject graphicObject)
        {
            // Compares by reference and returns the first match, or null when none is found.
            return this.Where(p => p.GraphicObject == graphicObject).FirstOrDefault();
        }
    }
}
