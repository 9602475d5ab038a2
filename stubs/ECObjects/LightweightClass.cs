// Stand-in for the EC object framework: a class whose instances keep their values in the caller's object.
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;

namespace Bentley.ECObjects.Lightweight
{
    public class LightweightClass : ECClass, IECLightweightType
    {
        public LightweightClass (string name) : base (name)
        {
        }

        /// <summary>A class that starts with the properties of baseClass (its base class); its own properties replace them.</summary>
        public LightweightClass (string name, IECClass baseClass) : base (name, baseClass, false)
        {
        }

        public LightweightClass (string name, bool isStruct) : base (name, null, isStruct)
        {
        }

        public LightweightClass (string name, IECClass baseClass, bool isStruct) : base (name, baseClass, isStruct)
        {
        }

        /// <summary>An instance whose values are read from and written to instanceData through each property's type.</summary>
        /// <summary>Asked whether a value of the class's instances is read-only; null: never.</summary>
        public ReadOnlyDelegate IsReadOnlyDelegate { get; set; }

        public IECInstance CreateInstance (object instanceData)
        {
            return new LightweightInstance (this, instanceData);
        }
    }
}
