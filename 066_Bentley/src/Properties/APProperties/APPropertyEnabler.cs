/*
 * Supplies element properties from the schema named "APProperties" version 1.0, found by exact
 * match or else created empty, and registers itself with the property manager when constructed.
 * Lookups by class chain together: EvaluateProperty calls GetPropertyValue, which calls
 * GetInstance, which runs GetProperties and returns the first instance whose class matches the
 * name. The schema, the input category and the two navigation enablers are each built on first
 * access and then cached in fields. Both enablers are given the same schema object.
 */
using System.Text;
using Bentley.ECObjects.Declaration;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.UI;

using Ustn = Bentley.Ustn;

namespace Bentley.Properties.APProperties
{
    #region APPropertyEnabler

    /// <summary>
    /// Base element property enabler.
    /// </summary>
    [InstanceOnLoadAttribute]

    partial class APPropertyEnabler : BaseElementPropertyEnabler
        {
	    /// <summary>
	    /// Cached by the Schema getter and null until its first read.
	    /// </summary>
	    IECSchema m_schema = null;
	    IECInstance m_inputCategory = null;
	    NavPropertyEnabler m_locatorEnabler = null;
	    NavPropertyEnabler m_dataItemEnabler = null;

	    /// <summary>
	    /// Adds one instance for the native locator to instanceList. The first time the Locator
	    /// class is missing from Schema, it is created and added there, so later calls reuse it.
	    /// </summary>
	    unsafe protected PropertyStatus AddLocatorProperties(ECInstanceList instanceList, Ustn.Relationship.Locator* loc)
		{
		IECClass ecLocator = Schema["Locator"];
		if (null == ecLocator)
		    {
		    ecLocator = Module1.CreateLocatorClass ()
                ;
		    if (null == ecLocator) return 0;
		    Schema.AddClass(ecLocator);
		    }

		// Assigned on every call, so locator properties always fall under the shared input
		// category.
		ECPropertyPane.SetCategory(ecLocator, InputCategory);

	    	IECInstance ecLocatorInstance = Module1.CreateLocatorInstance (ecLocator, loc)
                ;
		// The class is already in the schema at this point, so a failed instance still leaves it
		// registered.
		if (null == ecLocatorInstance) return (PropertyStatus) (-1);
		instanceList.Add(ecLocatorInstance);
		return PropertyStatus.Success;
	    	}

	    	
	    	
	    	/////////////////////////////////////////////////////////////////////

	    	public unsafe APPropertyEnabler() : base ("APPropertyEnabler","")
			{
			// Every construction registers the enabler with the property manager straight away.
			PropertyManager.Instance.AddElementPropertyEnabler(this);
			}

	    	public override IECSchema Schema
			{
			get
			    {
			    if (null == m_schema)
				{
				// An exact match means a schema of another version is not taken. If nothing
				// matches, the empty fallback below is built.
				m_schema = Bentley.ECObjects.ECObjects.LocateSchema("APProperties.01.0"
                    , SchemaMatchType.Exact
                    , null, null)
                    ;
				if (null != m_schema) return m_schema;
				// The fallback starts with no classes. Classes such as Locator are added later by
				// AddLocatorProperties when they are needed.
				m_schema = new Bentley.ECObjects.Schema.ECSchema("APProperties",1,0,"Properties");
				}
			    return m_schema;
			    }
			}

		public override IECInstance GetInstance(string className, Bentley.Internal.MicroStation.Elements.Element mstnElement)
			{
			ECInstanceList instanceList = new ECInstanceList();
			// Any status other than Success makes the lookup return null, the same as when no
			// instance matches.
			if (PropertyStatus.Success != GetProperties(instanceList, mstnElement, (ECPropertyPane.PropertyCategory)(-1))) return null;
			foreach (IECInstance instance in instanceList)
			    {
			    // Returns the first match in list order, so when two instances share a class only
			    // the earlier one is ever returned.
			    if (!Module1.IsOfClass (((IECNamedValueContainer) instance).ClassDefinition, className)) continue;
			    return instance;
			    }


			return null;
			}

	    	public override IECPropertyValue GetPropertyValue
			(
			string className,
			string accessString,
			Bentley.Internal.MicroStation.Elements.Element mstnElement
			)
			{

			IECInstance ecInstance = this.GetInstance(className, mstnElement);
			if (null != ecInstance)
			    {
			    // Only reached with a matching instance; when nothing matches, the method returns
			    // null below.
			    return ecInstance[accessString];
			    }

			return null;
			}

	    	public override object EvaluateProperty(string className, string accessString, Bentley.Internal.MicroStation.Elements.Element mstnElement)
		    {
		    IECPropertyValue ecpropValue = GetPropertyValue(className, accessString, mstnElement);
		    // Gives the raw NativeValue, and null when either the instance or the property value
		    // was not found.
		    if (null != ecpropValue) return ecpropValue.NativeValue;
		    return null;
		    }

            public override string Name
		    {
		    get { return "APPropertyEnabler"; }
		    // The setter discards its value, so the name stays fixed.
		    set {}
		    }

            public override string DisplayLabel
		    {
		    // When the resource is missing or empty, LocalizableStrings.Get returns the key
		    // itself.
		    get { return LocalizableStrings.Get("Enabler_Description"); }
		    set {}
		    }


	    internal IECInstance InputCategory
		{
		get
		    {
		    if (null == m_inputCategory)
			{
			// Built once and shared, so every AddLocatorProperties call assigns this same category
			// object. Its label reads the resource directly, without the key fallback that Get
			// adds.
			m_inputCategory = ECPropertyPane.CreateCategory
			    (
				"CategoryInput", 
				LocalizableStrings.GetResourceManager().GetString("CategoryInput"),
				null,
				100000
			    );
			}
		    return m_inputCategory;
		    }
		}


	    internal NavPropertyEnabler LocatorEnabler
		{
		get
		    {
		    // Built from this enabler's Schema, which that getter creates first if needed.
		    if (null == m_locatorEnabler) m_locatorEnabler = new LocatorEnabler(this.Schema);
		    return m_locatorEnabler;
		    }
		}

	    internal NavPropertyEnabler DataItemEnabler
		{
		get
		    {
		    if (null == m_dataItemEnabler) m_dataItemEnabler = new DataItemEnabler(this.Schema);
		    return m_dataItemEnabler;
		    }
		}

	    /////////////////////////////////////////////////////////////////////////

	    }
    #endregion
    }
