// Stand-in for the host program: an add-in's supplier of named expressions, registered with the named-expression
// manager under its name.
using System.Collections.Specialized;

namespace Bentley.Internal.MicroStation
{
    public interface INamedExpressionProvider
    {
        string Name { get; }

        /// <summary>The expression of that name; null when the provider has none.</summary>
        NamedExpression GetExpressionByName (string expressionName);

        StringCollection GetAvailableExpressionList (string provider);
    }
}
