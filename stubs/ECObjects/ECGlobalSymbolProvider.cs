// Stand-in for the EC object framework's expressions: publishes the public static methods of the .NET types named
// in the required symbol sets (e.g. "System.Math"), each by its own name, under the type's name (Math.Sqrt) and under
// the set's name (System.Math.Sqrt); the set System.Path is the path functions (System.IO.Path). No required sets
// (null) asks for every set: the standard ones below.
using System;
using System.Collections.Specialized;
using System.Reflection;
using System.Xml;

namespace Bentley.ECObjects.Expressions
{
    public class ECGlobalSymbolProvider : IECSymbolProvider
    {
        private static readonly string[] s_standardSets = { "System.DateTime", "System.Environment", "System.Math", "System.Path", "System.String" };

        public string Name
        {
            get { return "Globals"; }
        }

        public void DocumentSymbols (XmlTextWriter writer)
        {
            writer.WriteStartElement ("SymbolProvider");
            writer.WriteAttributeString ("name", Name);
            writer.WriteEndElement ();
        }

        public void PublishSymbols (ref ECContext context, object contextObject, StringCollection requiredSymbolSets)
        {
            ECContext system = new ECContext ();
            foreach (string typeName in (System.Collections.IEnumerable)requiredSymbolSets ?? s_standardSets)
            {
                Type type = "System.Path" == typeName ? typeof (System.IO.Path) : Type.GetType (typeName);
                if (null == type)
                    continue;
                ECContext typeContext = new ECContext ();
                TypeIdentifier identifier = new TypeIdentifier (type);
                foreach (MethodInfo method in type.GetMethods (BindingFlags.Public | BindingFlags.Static))
                {
                    if (null != typeContext.FindSymbol (method.Name))
                        continue;
                    typeContext.AddSymbol (new StaticMethodSymbol (method.Name, identifier, method.Name));
                    context.AddSymbol (new StaticMethodSymbol (method.Name, identifier, method.Name));
                }
                context.AddSymbol (new NamespaceSymbol (type.Name, typeContext));
                system.AddSymbol (new NamespaceSymbol (type.Name, typeContext));
            }
            context.AddSymbol (new NamespaceSymbol ("System", system));
        }

        public void SymbolUsageComplete (StringCollection contextStrings)
        {
        }
    }
}
