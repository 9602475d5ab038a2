// Stand-in for the EC object framework: the base of the EC types (primitive, array).
namespace Bentley.ECObjects.Schema
{
    public abstract class ECType
    {
        /// <summary>The type's name.</summary>
        public string Name
        {
            get { return ((IECType) this).Name; }
        }
    }
}
