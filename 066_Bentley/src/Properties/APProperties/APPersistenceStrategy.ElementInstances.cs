using System;
using System.Collections.Generic;

using Bentley.DGNECPlugin;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.Ustn;

using Mstn = Bentley.Internal.MicroStation;

namespace Bentley.Properties.APProperties
{
    partial class APPersistenceStrategy
    {
        /// <summary>
        /// The placement component instance the element's model keeps for the element (an instance whose
        /// reference object is the element) of a class of schema; null when it keeps none.
        /// </summary>
        unsafe IECInstance FindComponentInstance (IElementRef* elementRef, DgnModelRef* model, IECSchema schema)
        {
            if (null == elementRef || null == schema)
                return null;
            Mstn.Elements.Element element = Mstn.Elements.Element.FromElementId (elementRef->ElementId);
            if (null == element)
                return null;
            Mstn.ModelReference modelRef = null != model ? Mstn.ModelReference.FromHandle ((IntPtr) model) : element.GetModelReference ();
            if (null == modelRef)
                return null;
            foreach (IECInstance instance in modelRef.ECInstances)
            {
                if (instance.ReferenceObject != element)
                    continue;
                if (null != schema.GetClass (instance.ClassDefinition.Name))
                    return instance;
            }
            return null;
        }

        unsafe IECClass GetECClassForElement (IElementRef* elementRef, DgnModelRef* model, IECSchema schema)
        {
            IECInstance instance = FindComponentInstance (elementRef, model, schema);
            return null == instance ? null : schema.GetClass (instance.ClassDefinition.Name);
        }

        unsafe IECInstance GetECInstanceForElement (DgnRepositoryConnection repositoryConnection, IElementRef* elementRef, DgnModelRef* model, IECClass ecClass)
        {
            if (null == ecClass)
                return null;
            IECInstance instance = FindComponentInstance (elementRef, model, m_schema);
            return (null != instance && instance.ClassDefinition.Name == ecClass.Name) ? instance : null;
        }

        /// <summary>
        /// The elements of the named groups the element belongs to; the host here keeps no named groups.
        /// </summary>
        unsafe IList<IntPtr> GetRelatedElements (IElementRef* elementRef, DgnModelRef* model)
        {
            m_relatedElementsList = new List<IntPtr> ();
            return m_relatedElementsList;
        }
    }
}
