// Stand-in for the EC object framework: copies a class (its own properties, labels and custom attributes) into
// a new class that belongs to no schema, or to the schema given.
using System.Collections.Generic;
using Bentley.ECObjects.Instance;

namespace Bentley.ECObjects.Schema
{
    public static class ECClassCopier
    {
        public static IECClass Copy (IECClass sourceClass, IECSchema targetSchema)
        {
            ECClass copy = new ECClass (sourceClass.Name, sourceClass.IsStruct);
            copy.DisplayLabel = sourceClass.DisplayLabel;
            copy.Description = sourceClass.Description;
            foreach (IECProperty property in sourceClass)
                if (null != sourceClass.FindLocalProperty (property.Name))
                    {
                    ECProperty propertyCopy = new ECProperty (property.Name, property.Type);
                    propertyCopy.DisplayLabel = property.DisplayLabel;
                    copy.Add (propertyCopy);
                    }
            IList<IECInstance> attributes = sourceClass.GetCustomAttributeList ();
            if (null != attributes)
                foreach (IECInstance attribute in attributes)
                    copy.SetCustomAttribute (attribute);
            copy.Schema = targetSchema;
            return copy;
        }
    }
}
