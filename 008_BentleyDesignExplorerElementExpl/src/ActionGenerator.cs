/*
 * Supplies two pieces of Navigator support: ActionGenerator passes action-list requests on to the
 * domain adapter a node carries, and ProviderPropertyEnabler shows a tree provider's layout, and
 * can show its name, as properties in a property pane. The enabler builds its schema, property
 * class and category lazily, on first access, and reuses them afterwards. Property values are read
 * and written through delegates bound in the constructor, which act on whatever provider object
 * the property instance was created for. GetProperties records the first provider it receives
 * before it builds the class, because filling the class reads Category, and a new category is
 * named from that stored provider.
 */
using System;
using System.Collections.Generic;
using Bentley.DesignExplorer;
using Bentley.ECObjects.UI;
using IProvider = Bentley.MicroStation.General.IProvider;

namespace Bentley.DesignExplorer.ElementExplorer
{
    /// <summary>
    /// Nodes whose domain adapter does not implement IActionGenerator add no actions.
    /// </summary>
    public class ActionGenerator : IActionGenerator
    {
        public ActionGenerator()
        {
        }

        /// <summary>
        /// Gets the actions offered by the node's domain adapter.
        /// </summary>
        public virtual int GetActionList (NavigatorNode nodeIn, List<Action> actionListOut)
        {
            IActionGenerator actionGenerator = nodeIn.DomainAdapter as IActionGenerator;
            if (null == actionGenerator)
            {
                // Nothing is added to actionListOut in this case.
                return 0;
            }
            // The adapter's return code and any actions it appends pass straight through to the
            // caller.
            return actionGenerator.GetActionList(nodeIn, actionListOut);
        }
    };

    /// <summary>
    /// Provider for the IECPropertyEnabler
    /// </summary>
    public class ProviderPropertyEnabler : Bentley.Properties.BaseObjectPropertyEnabler
    {
        /// <summary>
        /// These names serve as the property names, the localization keys for the labels and the
        /// property data handed to the helper.
        /// </summary>
        public static string PROVIDERNAME = "ProviderName";
        public static string NAVIGATORVIEWTYPE = "NavigatorViewType";

        Bentley.ECObjects.Schema.IECSchema m_schema;
        Bentley.ECObjects.Lightweight.LightweightClass m_providerPropertiesClass;
        Bentley.ECObjects.Lightweight.LightweightStringType m_string;
        Bentley.ECObjects.Lightweight.LightweightInt32Type m_int;
        /// <summary>
        /// Created from m_provider on first read, so the first provider's names stay in the
        /// category for later providers.
        /// </summary>
        Bentley.ECObjects.Instance.IECInstance m_category;
        /// <summary>
        /// Set by SetSourceObject or by the first GetProperties call, and read when a category is
        /// created.
        /// </summary>
        IProvider m_provider;
        Bentley.ECObjects.Lightweight.ReadOnlyDelegate m_readOnlyDelegate;

        /// <summary>
        /// Constructor. Provider supplies the current values for each property.
        /// </summary>
        public ProviderPropertyEnabler ()
            : base("ProviderProperties", ElementExplorer.Get().GetLocalizedString("ProviderProperties"))
        {
            // The delegates must be bound here, before FillProviderProperties hands m_int, and
            // AddNameProperty hands m_string, to the property helper.
            m_string = new Bentley.ECObjects.Lightweight.LightweightStringType (new Bentley.ECObjects.Lightweight.LightweightStringType.ValueDelegate (GetStringDelegate),
                                                                                new Bentley.ECObjects.Lightweight.LightweightStringType.SetDelegate (SetStringDelegate));
            m_int = new Bentley.ECObjects.Lightweight.LightweightInt32Type (new Bentley.ECObjects.Lightweight.LightweightInt32Type.ValueDelegate (GetIntDelegate),
                                                                            new Bentley.ECObjects.Lightweight.LightweightInt32Type.SetDelegate (SetIntDelegate));
            m_readOnlyDelegate = new Bentley.ECObjects.Lightweight.ReadOnlyDelegate (ReadOnlyDelegate);
        }

        #region Property Editing Delegates

        /// <summary>
        /// Find the property in the provider corresponding to propertyDataIn and returns its localized name. 
        /// </summary>
        string GetStringDelegate (object instanceDataIn, object propertyDataIn, int arrayIndexIn, Bentley.ECObjects.Instance.IECPropertyValue propValIn)
        {
            string propName = propertyDataIn as string;
            IProvider provider = instanceDataIn as IProvider;
            if (null != propName && null != provider)
            {
                // Any string property on a provider instance reports the provider's localized
                // name. propertyDataIn only has to be a string.
                return provider.LocalizedName;
            }
            // The result is null when the instance is not an IProvider or the property data is not
            // a string.
            return null;
        }

        /// <summary>
        /// Ignores edits of the string properties.
        /// </summary>
        void SetStringDelegate (object instanceDataIn, object propertyDataIn, int arrayIndexIn, Bentley.ECObjects.Instance.IECPropertyValue propValIn, string valueIn)
        {
        }

        /// <summary>
        /// Find the property in the provider corresponding to propertyDataIn and returns its current value. 
        /// </summary>
        int GetIntDelegate (object instanceDataIn, object propertyDataIn, int arrayIndexIn, Bentley.ECObjects.Instance.IECPropertyValue propValIn)
        {
            string propName = propertyDataIn as string;
            // Layout exists only on AbstractTreeProvider, so other IProvider instances take the
            // fallback value.
            AbstractTreeProvider provider = instanceDataIn as AbstractTreeProvider;
            if (null != propName && null != provider)
            {
                // The layout enum is shown as its integer value, the same values that
                // FillProviderProperties lists as choices.
                return (int)provider.Layout;
            }
            // Providers that are not tree providers report 1.
            return 1;
        }

        /// <summary>
        /// Sets the value of the property corresponding to the source object to a value.
        /// </summary>
        void SetIntDelegate (object instanceDataIn, object propertyDataIn, int arrayIndexIn, Bentley.ECObjects.Instance.IECPropertyValue propValIn, int valueIn)
        {
            string propName = propertyDataIn as string;
            AbstractTreeProvider provider = instanceDataIn as AbstractTreeProvider;
            if (null != propName && null != provider)
            {
                // The integer is cast back to the enum unchecked, and the provider reloads so that
                // its tree is rebuilt with the new layout.
                provider.Layout = (NavigatorTreeLayout) valueIn;
                provider.Reload();
            }
        }

        /// <summary>
        /// Specifies which properties are read-only.
        /// </summary>
        bool ReadOnlyDelegate (object instanceDataIn, object propertyDataIn, int arrayIndexIn, Bentley.ECObjects.Instance.IECPropertyValue propValIn)
        {
            // No property is reported as read-only, so the layout stays editable.
            return false;
        }
        #endregion

        #region Filling Class
        /// <summary>
        /// Creates the properties for the source object of class IProvider.
        /// </summary>
        void FillProviderProperties (Bentley.ECObjects.Lightweight.LightweightClass propertiesClassIn)
        {
            // The two arrays are parallel. Index 0 pairs OneColumn with the tree label and index 1
            // pairs TwoColumn with the grid label, which gives the pane a two-choice list for the
            // layout value.
            int[] navigatorProviders = new int [] { (int)NavigatorTreeLayout.OneColumn, (int)NavigatorTreeLayout.TwoColumn };
            string [] labels = new string [] {ElementExplorer.Get().GetLocalizedString("NavigatorViewTree"), ElementExplorer.Get().GetLocalizedString("NavigatorViewGrid")};
            // Reading this.Category here needs m_provider to be set if no category is cached yet,
            // because a new category takes the provider's name.
            propertiesClassIn.Add (Bentley.ECObjects.Lightweight.LightweightPropertyHelper.CreateIntProperty(NAVIGATORVIEWTYPE, ElementExplorer.Get().GetLocalizedString(NAVIGATORVIEWTYPE), m_int,
                                                                                                  NAVIGATORVIEWTYPE, 996, this.Category, 0, false, labels, navigatorProviders));
            // The read-only test is attached to the shared int type, so it covers every property
            // built on m_int.
            m_int.IsReadOnlyDelegate = m_readOnlyDelegate;
        }

        /// <summary>
        /// Add a name property to the class.
        /// </summary>
        void AddNameProperty (Bentley.ECObjects.Lightweight.LightweightClass propertiesClassIn)
        {
            // The name property reads its value through m_string and therefore shows the
            // provider's localized name.
            propertiesClassIn.Add (Bentley.ECObjects.Lightweight.LightweightPropertyHelper.CreateStringProperty (PROVIDERNAME, ElementExplorer.Get().GetLocalizedString(PROVIDERNAME), m_string,
                                                                                                       PROVIDERNAME, 997, this.Category, true));
        }
        #endregion

        #region LightweightClasses
        /// <summary>
        /// Returns the schema holding the provider properties class.
        /// </summary>
        public override Bentley.ECObjects.Schema.IECSchema Schema
        {
            get
            {
                // Adding ProviderPropertiesClass also builds and fills that class if it does not
                // exist yet.
                if (null == m_schema)
                {
                    m_schema = new Bentley.ECObjects.Schema.ECSchema ("DesignExplorerProviderSchema", 1, 0, "Provider");
                    m_schema.AddClass (this.ProviderPropertiesClass);
                }
                return m_schema;
            }
        }

        /// <summary>
        /// Returns the category for the provider type.
        /// </summary>
        public Bentley.ECObjects.Instance.IECInstance Category
        {
            get
            {
                if (null == m_category)
                {
                    // The category key joins the provider's internal name with a fixed suffix. For
                    // example, a provider named "Files" gives the key "FilesProviderProperties".
                    m_category = Bentley.ECObjects.UI.ECPropertyPane.CreateCategory (m_provider.Name + "ProviderProperties", m_provider.LocalizedName + " " + ElementExplorer.Get().GetLocalizedString("ProviderProperties"), null, 100000, true);
                }
                return m_category;
            }
            set
            {
                // Setting null makes the next read create a new category from the current
                // provider.
                m_category = value;
            }
        }
        /// <summary>
        /// sets the object to get the propweties from.
        /// </summary>
        public void SetSourceObject (IProvider providerIn)
        {
            m_provider = providerIn;
        }

        /// <summary>
        /// Returns the class for the provider.
        /// </summary>
        public Bentley.ECObjects.Lightweight.LightweightClass ProviderPropertiesClass
        {
            get
            {
                if (null == m_providerPropertiesClass)
                {
                    // The class is built and filled once. Every later instance, for any provider,
                    // comes from this same class.
                    Bentley.ECObjects.Lightweight.LightweightClass providerProperties = new Bentley.ECObjects.Lightweight.LightweightClass ("ProviderProperties", true);
                    m_providerPropertiesClass = providerProperties;
                    FillProviderProperties (providerProperties);
                }
                return m_providerPropertiesClass;
            }
        }

        #endregion

        /// <summary>
        /// Fill the provider properties.
        /// </summary>
        /// <returns>PropertyStatus error code.</returns>
        public override Bentley.Properties.PropertyStatus GetProperties (Bentley.ECObjects.Instance.ECInstanceList propertyListOut, object sourceObjectIn)
        {
            // Get the provider
            IProvider provider = sourceObjectIn as IProvider;
            // Objects that are not providers are refused before anything is cached.
            if (null == provider)
            {
                return Bentley.Properties.PropertyStatus.SourceObjectNotSupported;
            }
            if (null == m_provider)
            {
                // Only the first provider is stored. Later calls keep the earlier source, which is
                // what the category is named from.
                SetSourceObject (provider);
            }
            // identify provider, show ECInstance
            propertyListOut.Add (ProviderPropertiesClass.CreateInstance (provider));
            return Bentley.Properties.PropertyStatus.Success;
        }
    };

}
