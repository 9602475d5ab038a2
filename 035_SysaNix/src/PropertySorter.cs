using System;
using System.Collections;
using System.ComponentModel;
using System.Reflection;

namespace SysaNix
{
    /// <summary>
    /// Type converter that shows expandable properties in PropertyOrder sequence instead of the
    /// default grid order.
    /// </summary>
    public class PropertySorter : ExpandableObjectConverter
    {

        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            // Returning true is required for the grid to call GetProperties and expand the object.
            return true;
        }


        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            // Get the collection of properties
            PropertyDescriptorCollection propCollection = TypeDescriptor.GetProperties(value, attributes);

            // Create array list to store a list of the property names and attributes
            ArrayList arrayList = new ArrayList();

            // Use a foreach loop to loop through the properties 
            foreach (PropertyDescriptor desc in propCollection)
            {
                // Get the PropertyOrder attributes for each property using attributes dictionary
                Attribute attr = desc.Attributes[typeof(PropertyOrderAttribute)];

                // Check for the existence of the attribute. If attribute found, then use it's order,
                // else attribute order is 0.
                if (attr != null)
                {
                    PropertyOrderAttribute poa = (PropertyOrderAttribute)attr;
                    arrayList.Add(new PropertyOrderPair(desc.Name, poa.Order));
                }
                else
                {
                    // Properties without the attribute get order 0, so they come before positive
                    // orders and after negative ones.
                    arrayList.Add(new PropertyOrderPair(desc.Name, 0));
                }
            }
            
            // Sort the properties by their orders
            arrayList.Sort();

            // Create an arraylist to store sorted names.
            ArrayList sortedList = new ArrayList();
            foreach (PropertyOrderPair pop in arrayList)
            {
                sortedList.Add(pop.Name);
            }

            // Sort by an explicit name list makes the collection follow exactly the computed
            // order.
            return propCollection.Sort((string[])sortedList.ToArray(typeof(string)));
        }
    }
}
