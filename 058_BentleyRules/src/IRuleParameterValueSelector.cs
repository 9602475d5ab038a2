#region Using directives

using System;

using Bentley.ECSystem.Repository;
using Bentley.ECObjects.Instance;

#endregion // Using directives

namespace Bentley.Rules
    {
    /// <summary>
    /// Interface for configuring parameter value selector widgets for the rules engine.
    /// </summary>
    public interface IRuleParameterValueSelector
        {
        #region Properties

        /// <summary>
        /// Gets a boolean indicating whether or not the selector being configured requires a connection
        /// in the current environment in order to fetch possible values.
        /// </summary>
        bool RequiresConnection
            {
            // When this is true, the connection passed to SetParameterInfo is needed to list the
            // possible values.
            get;
            }

        /// <summary>
        /// Gets the parameter instance configured by the selector.
        /// </summary>
        IECNamedValueContainer ParameterInstance
            {
            // This refers to the parameter statement passed to SetParameterInfo.
            get;
            }

        /// <summary>
        /// Gets or sets a boolean indicating whether or not advanced configuration options are shown.
        /// </summary>
        bool ShowAdvancedConfigurationOptions
            {
            get;
            set;
            }

        #endregion // Properties

        #region Methods

        /// <summary>
        /// Determines whether or not the specified context type is supported by the selector.
        /// </summary>
        /// <param name="parameterContextType">Type of the parameter context.</param>
        /// <returns>true if the selector supports the specified parameter context; false otherwise.</returns>
        bool SupportsContextType (string parameterContextType);
        
        /// <summary>
        /// Determines whether the selector supports the specified parameter type.
        /// </summary>
        /// <param name="parameterType">Type of the parameter.</param>
        /// <returns>true if the selector supports the specified parameter type; false otherwise.</returns>
        bool SupportsType (string parameterType);

        /// <summary>
        /// Initializes the parameter selector to work with the specified values. This method is called by
        /// the engine before invoking selector specific logic.
        /// </summary>
        /// <param name="connection">The connection on which the selector can obtain information.</param>
        /// <param name="rule">The EC rule on which the parameter is being configured.</param>
        /// <param name="parameterStatement">The parameter statement to which the parameter value needs
        /// to be assigned.</param>
        /// <param name="parameterContextType">Type of the parameter context.</param>
        /// <param name="parameterContext">The parameter context string.</param>
        /// <param name="parameterTypeName">Name of the parameter type.</param>
        /// <param name="parameterRequiresAssignment">if set to <c>true</c>, specifies that the parameter needs to be instantiated before being usable in the rule.</param>
        void SetParameterInfo (RepositoryConnection connection, ECRule rule, IECNamedValueContainer parameterStatement, string parameterContextType, string parameterContext, string parameterTypeName, bool parameterRequiresAssignment);

        #endregion // Methods
        }
    }
