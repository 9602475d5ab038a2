/*
 * Trims a loaded instance to the properties a select clause asks for by removing every other
 * property value in place. Nothing changes when all properties are selected, and null arguments
 * throw ArgumentNullException.
 */
using System;
using System.Collections.Generic;
using Bentley.EC.Persistence.Query;
using Bentley.ECObjects.Instance;

namespace Bentley.SQLECPlugin
{
    internal static class SelectCriteriaManager
    {
        public static void ApplySelectClause(IECInstance instance, SelectCriteria selectCriteria)
        {
            if (instance == null)
            {
                throw new ArgumentNullException("instance", "Instance for property filtering shouldn't be null");
            }
            if (selectCriteria == null)
            {
                throw new ArgumentNullException("selectCriteria", "Select criteria shouldn't be null");
            }
            if (!selectCriteria.SelectAllProperties)
            {
                // Names are compared with ordinary string equality, so matching is case-sensitive
                // and goes by property name only.
                List<string> selectedProperties = new List<string>(); //Optimization
                foreach (var selectedProperty in selectCriteria.SelectedProperties)
                {
                    selectedProperties.Add(selectedProperty.Name);
                }

                // Values are collected first and removed after the loop, so the instance is not
                // changed while it is being enumerated. With SelectAllProperties false and no
                // selected properties, every value is removed.
                List<IECPropertyValue> propertiesToRemove = new List<IECPropertyValue>();
                foreach (IECPropertyValue propertyValue in instance)
                {
                    if (!selectedProperties.Contains(propertyValue.Property.Name))
                    {
                        propertiesToRemove.Add(propertyValue);
                    }
                }
                foreach (IECPropertyValue propertyValue in propertiesToRemove)
                {
                    instance.RemoveValue(propertyValue);
                }
            }
        }
    }
}
