// Stand-in for the EC object framework's expressions: keeps the symbol providers, has them publish their symbols
// into a fresh context for each expression, and parses and evaluates the expression there (ECExpressionParser).
// It also gathers the providers' symbol documentation and writes it as an HTML report.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;

namespace Bentley.ECObjects.Expressions
{
    public class ECSymbolProviderManager
    {
        private static readonly ECSymbolProviderManager s_global = new ECSymbolProviderManager ();
        private readonly List<IECSymbolProvider> m_providers = new List<IECSymbolProvider> ();

        /// <summary>The manager shared by the whole session.</summary>
        public static ECSymbolProviderManager GlobalSymbolProviderManager
        {
            get { return s_global; }
        }

        /// <summary>Adds the provider; one already added under the same name is replaced.</summary>
        public void AddSymbolsProvider (IECSymbolProvider provider)
        {
            lock (m_providers)
            {
                RemoveSymbolsProvider (provider.Name);
                m_providers.Add (provider);
            }
        }

        public void RemoveSymbolsProvider (string providerName)
        {
            lock (m_providers)
                m_providers.RemoveAll (p => p.Name == providerName);
        }

        /// <summary>A context holding the required .NET symbol sets (ECGlobalSymbolProvider), then every provider's symbols for this context object.</summary>
        public ECContext PublishSymbols (object contextObject, StringCollection requiredSymbolSets)
        {
            ECContext context = new ECContext ();
            new ECGlobalSymbolProvider ().PublishSymbols (ref context, contextObject, requiredSymbolSets);
            IECSymbolProvider[] providers;
            lock (m_providers)
                providers = m_providers.ToArray ();
            foreach (IECSymbolProvider provider in providers)
                provider.PublishSymbols (ref context, contextObject, requiredSymbolSets);
            return context;
        }

        /// <summary>
        /// Evaluates the expression on the context object; throws when it does not parse or a symbol is unknown. An
        /// instance list's property that its instances do not have gives no value: the expression is not evaluated (null).
        /// </summary>
        public object EvaluateExpression (string expression, object contextObject, StringCollection requiredSymbolSets)
        {
            ECContext context = PublishSymbols (contextObject, requiredSymbolSets);
            try
            {
                return new ECExpressionParser (expression, context).Evaluate ();
            }
            catch (KeyNotFoundException)
            {
                return null;
            }
            finally
            {
                UsageComplete (requiredSymbolSets);
            }
        }

        /// <summary>Evaluates "property = expression" and sets the context object's property; returns the value set.</summary>
        public object ProcessAssignmentExpression (string expression, object contextObject, StringCollection requiredSymbolSets)
        {
            ECContext context = PublishSymbols (contextObject, requiredSymbolSets);
            try
            {
                return new ECExpressionParser (expression, context).Assign ();
            }
            finally
            {
                UsageComplete (requiredSymbolSets);
            }
        }

        private void UsageComplete (StringCollection requiredSymbolSets)
        {
            IECSymbolProvider[] providers;
            lock (m_providers)
                providers = m_providers.ToArray ();
            foreach (IECSymbolProvider provider in providers)
                provider.SymbolUsageComplete (requiredSymbolSets);
        }

        /// <summary>Has every provider write its documentation into the open element of the writer.</summary>
        public void GetDocumentedSymbols (XmlTextWriter writer)
        {
            IECSymbolProvider[] providers;
            lock (m_providers)
                providers = m_providers.ToArray ();
            foreach (IECSymbolProvider provider in providers)
                provider.DocumentSymbols (writer);
        }

        /// <summary>
        /// Copies the Symbol elements of an embedded XML resource into the writer. A Description (or Parameter
        /// Description) text is a key of the string resources: its localized text is written, else the key itself.
        /// </summary>
        public static void AddSymbolDocumentationFromResource (XmlTextWriter writer, string xmlResourceName, string stringsResourceName, Assembly assembly)
        {
            Stream stream = assembly.GetManifestResourceStream (xmlResourceName);
            if (null == stream)
                return;
            ResourceManager strings = new ResourceManager (stringsResourceName, assembly);
            XmlDocument document = new XmlDocument ();
            using (stream)
                document.Load (stream);
            foreach (XmlElement description in document.SelectNodes ("//Description"))
            {
                string text = null;
                try
                {
                    text = strings.GetString (description.InnerText.Trim ());
                }
                catch (MissingManifestResourceException)
                {
                }
                if (!string.IsNullOrEmpty (text))
                    description.InnerText = text;
            }
            foreach (XmlNode symbol in document.SelectNodes ("//Symbol"))
                symbol.WriteTo (writer);
        }

        /// <summary>
        /// Shows the documented symbols (DocumentedSymbols/SymbolProvider/Symbol) as an HTML report, a table per
        /// provider; named expressions (set NamedExpression) go in a table of their own when asked. The report is
        /// written to ExpressionSymbols.html in the temporary folder, and its path is printed.
        /// </summary>
        public static string ReportSymbols (IWin32Window owner, XPathNavigator symbols, bool formatNamedExpressionsSeparately)
        {
            StringBuilder html = new StringBuilder ("<html><head><title>Symbols</title></head><body>\n");
            StringBuilder namedExpressions = new StringBuilder ();
            foreach (XPathNavigator provider in symbols.Select ("//SymbolProvider"))
            {
                html.AppendFormat ("<h2>{0}</h2>\n<table border=\"1\"><tr><th>Set</th><th>Name</th><th>Returns</th><th>Description</th></tr>\n", Encode (provider.GetAttribute ("name", "")));
                foreach (XPathNavigator symbol in provider.Select ("Symbol"))
                {
                    string set = Value (symbol, "Set");
                    string row = string.Format ("<tr><td>{0}</td><td>{1}</td><td>{2}</td><td>{3}</td></tr>\n", Encode (set), Encode (Value (symbol, "Name")), Encode (Value (symbol, "Returns")), Encode (Value (symbol, "Description")));
                    if (formatNamedExpressionsSeparately && set.StartsWith ("NamedExpression", StringComparison.OrdinalIgnoreCase))
                        namedExpressions.Append (row);
                    else
                        html.Append (row);
                }
                html.Append ("</table>\n");
            }
            if (namedExpressions.Length > 0)
                html.Append ("<h2>Named Expressions</h2>\n<table border=\"1\">\n").Append (namedExpressions).Append ("</table>\n");
            html.Append ("</body></html>\n");
            string path = Path.Combine (Path.GetTempPath (), "ExpressionSymbols.html");
            File.WriteAllText (path, html.ToString ());
            Console.Out.WriteLine ("Symbol report: " + path);
            return path;
        }

        private static string Value (XPathNavigator symbol, string child)
        {
            XPathNavigator node = symbol.SelectSingleNode (child);
            return null == node ? "" : node.Value;
        }

        private static string Encode (string text)
        {
            return System.Security.SecurityElement.Escape (text ?? "");
        }
    }
}
