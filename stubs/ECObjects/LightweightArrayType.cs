// Stand-in for the EC object framework: an array property type of a lightweight class; its members are of the
// element type and live in the owner's object like other lightweight values.
using Bentley.ECObjects.Schema;

namespace Bentley.ECObjects.Lightweight
{
    public class LightweightArrayType : ECArrayType, IECLightweightType
    {
        public LightweightArrayType (IECType elementType) : base (elementType)
        {
        }

        /// <summary>Asked for the number of members; null: the array keeps none.</summary>
        public ArrayCountDelegate ArrayCountDelegate { get; set; }

        /// <summary>Told to drop all members before they are read anew.</summary>
        public ArrayClearDelegate ArrayClearDelegate { get; set; }
    }
}
