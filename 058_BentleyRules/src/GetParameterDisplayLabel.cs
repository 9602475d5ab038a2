#region Using directives

using System;

using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;

#endregion // Using directives

namespace Bentley.Rules
    {
    /// <summary>
    /// Delegate used by <see cref="Bentley.Rules.UI.RuleParameterBoxEditor"/> for getting
    /// display labels for parameters during a rule validation session.
    /// </summary>
    /// <param name="parameter">Parameter object for which the display label is needed.</param>
    /// <param name="parameterId">The Id of the parameter object.</param>
    /// <param name="contextType">The context type of the paramater.</param>
    /// <param name="typeName">The name of the type the parameter is based on.</param>
    /// <returns>A string specifying the label to display for the parameter.</returns>
    public delegate string GetParameterDisplayLabel (IECNamedValueContainer parameter, int parameterId, string contextType, string typeName);
    }
