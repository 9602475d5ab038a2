// Stand-in for the EC object framework's expressions: a source of symbols (values, namespaces, methods) that the
// symbol provider manager asks to publish them into the context an expression is evaluated in.
using System.Collections.Specialized;
using System.Xml;

namespace Bentley.ECObjects.Expressions
{
    public interface IECSymbolProvider
    {
        string Name { get; }

        /// <summary>Writes the provider's documentation (a SymbolProvider element of Symbol elements).</summary>
        void DocumentSymbols (XmlTextWriter writer);

        /// <summary>Adds the provider's symbols to the context; a null requiredSymbolSets asks for every set.</summary>
        void PublishSymbols (ref ECContext context, object contextObject, StringCollection requiredSymbolSets);

        void SymbolUsageComplete (StringCollection contextStrings);
    }
}
