using Bentley.ECObjects.Schema;

namespace Bentley.MicroStation.Templates.Support
{
    /// <summary>
    /// The installed EC type of an element colour: a colour index, shown by the pane's colour editor.
    /// </summary>
    public class ECElementColorType : ECPrimitiveType
    {
        public static readonly ECElementColorType Instance = new ECElementColorType("ECElementColor");

        protected ECElementColorType(string name) : base(name, typeof(int))
        {
        }
    }
}
