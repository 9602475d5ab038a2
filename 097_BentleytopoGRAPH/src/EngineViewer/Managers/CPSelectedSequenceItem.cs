/*
 * Pairs a graphic object with a settable inverted flag as one item, constructing its base with an
 * undefined object type.
 */
using SysaNix;
using CPGraphic.GraphObject;

namespace Bentley.topoGRAPH.EngineViewer.Managers
{
    public class CPSelectedSequenceItem:CPObject
    {

        public CPGraphObject GraphicObject { get; private set; }
        public bool Inverted { get; set; }

        public CPSelectedSequenceItem(CPGraphObject graphicObject, bool inverted):base(ObjectType.Undefined)
        {
            GraphicObject = graphicObject;
            Inverted = inverted;
        }
    }
}
