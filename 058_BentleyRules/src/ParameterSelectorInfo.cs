using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using Bentley.Exceptions;

namespace Bentley.Rules
{
    /// <summary>
    /// Stores information about a parameter selector.
    /// </summary>
    public class ParameterSelectorInfo
    {
        #region Private Fields

        private string m_selectorKey;
        private string m_selectorDisplayLabel;
        private string m_selectorDescription;
        private GetParameterDisplayLabel m_getParameterDisplayLabelDelegate;
        private Type m_selectorType;
        private List<Type> m_supportedTypes;
        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new ParameterSelectorInfo object with the specified input.
        /// </summary>
        /// <param name="selectorKey">
        /// The selector key.  This should be a string representing a type name per the rules set forth for 
        /// IRuleParameterValueSelector.  This parameter cannot be null or empty.
        /// </param>
        /// <param name="selectorDisplayLabel">
        /// The display label for the selector.  This is the label the user input sees for the selector.  If 
        /// string.empty, the selectorKey is used as the display label.
        /// </param>
        /// <param name="selectorDescription">
        /// The description of the selector as to what it does for the user - displayed as a tool tip in the UI.  If 
        /// string.empty is input, no tool tip will be displayed in the UI.
        /// </param>
        /// <param name="getParameterDisplayLabelDelegate">
        /// The delegate used to get the display label of a parameter.
        /// </param>
        /// <param name="selectorType">
        /// The type of Selector. This parameter cannot be null.  It must be a Form that implements 
        /// IRuleParameterValueSelector.  If this assumption is false, an exception is thrown.
        /// </param>
        /// <param name="supportedTypes">
        /// The types that the selector supports or take as the return object.
        /// </param>
        public ParameterSelectorInfo(
            string selectorKey,
            string selectorDisplayLabel, 
            string selectorDescription,
            GetParameterDisplayLabel getParameterDisplayLabelDelegate,
            Type selectorType,
            params Type[] supportedTypes)
        {
            // An empty key is rejected like a null one, both as ArgumentNullException.
            if (string.IsNullOrEmpty(selectorKey))
            {
                throw ThrowingPolicy.Apply(new ArgumentNullException("selectorKey"));
            }
            if (null == selectorType)
            {
                throw ThrowingPolicy.Apply(new ArgumentNullException("selectorType"));
            }
            // Both must hold. A Form without IRuleParameterValueSelector, or an implementer that
            // isn't a Form, is rejected.
            if (!typeof(Form).IsAssignableFrom(selectorType ) 
                || !typeof(IRuleParameterValueSelector).IsAssignableFrom(selectorType ) )
            {
                throw ThrowingPolicy.Apply(new ProgrammerException(
                    string.Format(CultureInfo.InvariantCulture, 
                    "The input selector type is not a Form or it does not implement the IRuleParameterValueSelector.  Input type:" +
                    "{0}.", selectorType.FullName)));
            }
            m_selectorKey = selectorKey;
            // For example, key "Picker" with an empty label gives the label "Picker", so
            // SelectorDisplayLabel is never null or empty.
            m_selectorDisplayLabel = string.IsNullOrEmpty(selectorDisplayLabel) ? SelectorKey : selectorDisplayLabel;
            // Null becomes empty, so SelectorDescription is never null.
            m_selectorDescription = string.IsNullOrEmpty(selectorDescription) ? string.Empty : selectorDescription;
            // Not checked; may be null.
            m_getParameterDisplayLabelDelegate = getParameterDisplayLabelDelegate;
            m_selectorType = selectorType;
            // Passing no trailing types gives an empty array, and an explicit null also ends as an
            // empty list. The array is copied, so later changes to it don't reach this object.
            if (null != supportedTypes)
            {
                m_supportedTypes = new List<Type>(supportedTypes);
            }
            else
            {
                m_supportedTypes = new List<Type>();
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets the selector key.  This should be a string representing a type name per the rules set forth for 
        /// IRuleParameterValueSelector.
        /// </summary>
        public string SelectorKey
        {
            get
            {
                return m_selectorKey;
            }
        }

        /// <summary>
        /// Gets the display label for the selector.  This is the label the user input sees for the selector.  If 
        /// string.empty was input, the selectorKey is used as the display label.
        /// </summary>
        public string SelectorDisplayLabel
        {
            get
            {
                return m_selectorDisplayLabel;
            }
        }

        /// <summary>
        /// Gets the description for the selector as to what it does for the user - displayed as a 
        /// tool tip in the UI.  If string.empty is output, no tool tip will be displayed in the UI.
        /// </summary>
        public string SelectorDescription
        {
            get
            {
                return m_selectorDescription;
            }
        }

        /// <summary>
        /// Gets the GetParameterDisplayLabel delegate.
        /// </summary>
        public GetParameterDisplayLabel ParameterDisplayLabelDelegate
        {
            get
            {
                return m_getParameterDisplayLabelDelegate;
            }
        }

        /// <summary>
        /// Gets the type of selector.
        /// </summary>
        public Type SelectorType
        {
            get 
            {
                return m_selectorType;
            }
        }

        /// <summary>
        /// Gets the supported parameter types.
        /// </summary>
        public IList<Type> SupportedTypes
        {
            get 
            {
                // Returns the stored list itself, so changes made through it are seen by this
                // object.
                return m_supportedTypes;
            }
        }
        #endregion
    }
}
