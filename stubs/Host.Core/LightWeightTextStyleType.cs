// Stand-in for the host's properties framework: the lightweight type of a text-style property; its value, the
// style's name, is got and set through the caller's delegates.
namespace Bentley.Properties.TextProperties
{
    public class LightWeightTextStyleType : Bentley.ECObjects.Lightweight.LightweightStringType
    {
        public LightWeightTextStyleType (ValueDelegate getter, SetDelegate setter) : base (getter, setter)
        {
        }
    }
}
