// Stand-in for the host program: the named expressions and keywords kept with each design file (in memory, per file
// name), their XML form, and the slot of the expression evaluator an add-in plugs in. Expressions and keywords are
// stored as XAttributes of their own handler ids; a name is looked up ignoring case.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Xml;
using Bentley.ECObjects.Expressions;

namespace Bentley.Internal.MicroStation
{
    public static class NamedExpressionManager
    {
        /// <summary>The XAttribute handler (major) ids of stored named expressions and keywords.</summary>
        public const int NamedExpressionXAttributeMajorId = 22837;
        public const int KeywordXAttributeMajorId = 22838;

        private static readonly Dictionary<string, List<NamedExpression>> s_expressions = new Dictionary<string, List<NamedExpression>> (StringComparer.OrdinalIgnoreCase);
        private static readonly Dictionary<string, List<NamedExpressionKeyword>> s_keywords = new Dictionary<string, List<NamedExpressionKeyword>> (StringComparer.OrdinalIgnoreCase);

        private static readonly List<INamedExpressionProvider> s_providers = new List<INamedExpressionProvider> ();

        /// <summary>The add-ins' expression providers, in the order registered.</summary>
        public static IList<INamedExpressionProvider> ExpressionProviders
        {
            get { return s_providers.AsReadOnly (); }
        }

        /// <summary>Registers the provider, replacing one of the same name.</summary>
        public static void AddExpressionProvider (INamedExpressionProvider provider)
        {
            RemoveExpressionProvider (provider.Name);
            s_providers.Add (provider);
        }

        public static void RemoveExpressionProvider (string providerName)
        {
            s_providers.RemoveAll (p => string.Equals (p.Name, providerName, StringComparison.Ordinal));
        }

        /// <summary>The evaluator an add-in plugs in; null until one does.</summary>
        public static IExpressionEvaluator ExpressionEvaluator { get; set; }

        private static List<NamedExpression> Expressions (string fileName)
        {
            List<NamedExpression> list;
            if (!s_expressions.TryGetValue (fileName, out list))
                s_expressions[fileName] = list = new List<NamedExpression> ();
            return list;
        }

        private static List<NamedExpressionKeyword> Keywords (string fileName)
        {
            List<NamedExpressionKeyword> list;
            if (!s_keywords.TryGetValue (fileName, out list))
                s_keywords[fileName] = list = new List<NamedExpressionKeyword> ();
            return list;
        }

        private static string ActiveFile
        {
            get { return Session.Instance.GetActiveFileName (); }
        }

        public static bool IsNamedExpressionXAttributes (int majorId)
        {
            return NamedExpressionXAttributeMajorId == majorId;
        }

        public static bool IsKeywordXAttributes (int majorId)
        {
            return KeywordXAttributeMajorId == majorId;
        }

        /// <summary>The in-memory design files all hold named expressions.</summary>
        public static bool FileSupportsNamedExpressions (IntPtr dgnFile)
        {
            return true;
        }

        public static bool AllowExpressionExports (IntPtr dgnFile)
        {
            return true;
        }

        /// <summary>The names of the active file's expressions, sorted.</summary>
        public static StringCollection LoadNamedExpressions (bool includeLibraries)
        {
            StringCollection names = new StringCollection ();
            names.AddRange (Expressions (ActiveFile).Select (e => e.Name).OrderBy (n => n, StringComparer.OrdinalIgnoreCase).ToArray ());
            return names;
        }

        /// <summary>The names of the active file's keywords, sorted.</summary>
        public static StringCollection LoadKeywords (bool includeLibraries)
        {
            StringCollection names = new StringCollection ();
            names.AddRange (Keywords (ActiveFile).Select (k => k.Name).OrderBy (n => n, StringComparer.OrdinalIgnoreCase).ToArray ());
            return names;
        }

        public static List<NamedExpressionLookupSpec> LoadNamedExpressionSpecs (bool readOnly)
        {
            string file = ActiveFile;
            return Expressions (file).Select (e => new NamedExpressionLookupSpec (e.Name, file)).ToList ();
        }

        /// <summary>The expressions of the library files; the stand-in attaches no library files.</summary>
        public static List<NamedExpressionLookupSpec> LoadNamedExpressionSpecsFromDgnlibs (bool readOnly)
        {
            return new List<NamedExpressionLookupSpec> ();
        }

        /// <summary>A copy of the active file's expression of that name; null when there is none.</summary>
        public static NamedExpression GetExpressionByName (string name)
        {
            return GetExpressionFromDgnlibFile (name, ActiveFile, true);
        }

        /// <summary>A copy of the expression of that name kept with that file; null when there is none.</summary>
        public static NamedExpression GetExpressionFromDgnlibFile (string name, string fileName, bool readOnly)
        {
            NamedExpression found = Expressions (fileName ?? ActiveFile).Find (e => string.Equals (e.Name, name, StringComparison.OrdinalIgnoreCase));
            return null == found ? null : found.Copy ();
        }

        /// <summary>A copy of the active file's keyword of that name; null when there is none.</summary>
        public static NamedExpressionKeyword GetKeywordByName (string name)
        {
            NamedExpressionKeyword found = Keywords (ActiveFile).Find (k => string.Equals (k.Name, name, StringComparison.OrdinalIgnoreCase));
            return null == found ? null : found.Copy ();
        }

        /// <summary>Stores the expression with the active file, replacing one of the same name; 0 on success.</summary>
        public static int SaveToMasterFile (NamedExpression expression)
        {
            if (null == expression || string.IsNullOrEmpty (expression.Name))
                return -1;
            List<NamedExpression> list = Expressions (ActiveFile);
            list.RemoveAll (e => string.Equals (e.Name, expression.Name, StringComparison.OrdinalIgnoreCase));
            list.Add (expression.Copy ());
            return 0;
        }

        /// <summary>Stores the keyword with the active file, replacing one of the same name; 0 on success.</summary>
        public static int SaveToMasterFile (NamedExpressionKeyword keyword)
        {
            if (null == keyword || string.IsNullOrEmpty (keyword.Name))
                return -1;
            List<NamedExpressionKeyword> list = Keywords (ActiveFile);
            list.RemoveAll (k => string.Equals (k.Name, keyword.Name, StringComparison.OrdinalIgnoreCase));
            list.Add (keyword.Copy ());
            return 0;
        }

        /// <summary>0 when the expression was deleted, -1 when there is none of that name.</summary>
        public static int DeleteExpressionByName (string name)
        {
            return 0 < Expressions (ActiveFile).RemoveAll (e => string.Equals (e.Name, name, StringComparison.OrdinalIgnoreCase)) ? 0 : -1;
        }

        /// <summary>0 when the keyword was deleted, -1 when there is none of that name.</summary>
        public static int DeleteKeywordByName (string name)
        {
            return 0 < Keywords (ActiveFile).RemoveAll (k => string.Equals (k.Name, name, StringComparison.OrdinalIgnoreCase)) ? 0 : -1;
        }

        /// <summary>
        /// Evaluates through the plugged-in evaluator, else through the global symbol provider manager; null for an
        /// expression it can't read (one that does not parse, or names a symbol or member there is none of).
        /// </summary>
        public static object EvaluateExpression (string expression, object contextObject, StringCollection requiredSymbolSets)
        {
            try
            {
                if (null != ExpressionEvaluator)
                    return ExpressionEvaluator.EvaluateExpression (expression, contextObject, requiredSymbolSets);
                return ECSymbolProviderManager.GlobalSymbolProviderManager.EvaluateExpression (expression, contextObject, requiredSymbolSets);
            }
            catch (Exception e) when (e is FormatException || e is InvalidOperationException)
            {
                return null;
            }
        }

        public static object ProcessAssignmentExpression (string expression, object contextObject, StringCollection requiredSymbolSets)
        {
            if (null != ExpressionEvaluator)
                return ExpressionEvaluator.ProcessAssignmentExpression (expression, contextObject, requiredSymbolSets);
            return ECSymbolProviderManager.GlobalSymbolProviderManager.ProcessAssignmentExpression (expression, contextObject, requiredSymbolSets);
        }

        /// <summary>Writes a NamedExpression element per expression of the active file, sorted by name.</summary>
        public static void SaveExpressionsToXML (XmlTextWriter writer)
        {
            foreach (NamedExpression expression in Expressions (ActiveFile).OrderBy (e => e.Name, StringComparer.OrdinalIgnoreCase))
            {
                writer.WriteStartElement ("NamedExpression");
                writer.WriteElementString ("Name", expression.Name);
                writer.WriteElementString ("Label", expression.Label);
                writer.WriteElementString ("Description", expression.Description);
                writer.WriteElementString ("Expression", expression.Expression);
                writer.WriteStartElement ("RequiredSymbolSets");
                foreach (string set in expression.RequiredSymbolSets)
                    writer.WriteElementString ("SymbolSet", set);
                writer.WriteEndElement ();
                writer.WriteStartElement ("Keywords");
                foreach (string keyword in expression.Keywords)
                    writer.WriteElementString ("Keyword", keyword);
                writer.WriteEndElement ();
                writer.WriteEndElement ();
            }
        }

        /// <summary>Writes a Keyword element per keyword of the active file, sorted by name.</summary>
        public static void SaveKeywordsToXML (XmlTextWriter writer)
        {
            foreach (NamedExpressionKeyword keyword in Keywords (ActiveFile).OrderBy (k => k.Name, StringComparer.OrdinalIgnoreCase))
            {
                writer.WriteStartElement ("Keyword");
                writer.WriteElementString ("Name", keyword.Name);
                writer.WriteElementString ("Label", keyword.Label);
                writer.WriteElementString ("Description", keyword.Description);
                writer.WriteElementString ("IconName", keyword.IconName);
                writer.WriteEndElement ();
            }
        }

        /// <summary>Stores the NamedExpression elements under the node of the path with the active file.</summary>
        public static void LoadExpressionFromXML (XmlDocument document, string xpath)
        {
            XmlNode parent = document.SelectSingleNode (xpath);
            if (null == parent)
                return;
            foreach (XmlNode node in parent.SelectNodes ("NamedExpression"))
            {
                StringCollection sets = new StringCollection (), keywords = new StringCollection ();
                foreach (XmlNode set in node.SelectNodes ("RequiredSymbolSets/SymbolSet"))
                    sets.Add (set.InnerText);
                foreach (XmlNode keyword in node.SelectNodes ("Keywords/Keyword"))
                    keywords.Add (keyword.InnerText);
                SaveToMasterFile (new NamedExpression (Text (node, "Name"), Text (node, "Label"), Text (node, "Description"), Text (node, "Expression"), sets, keywords));
            }
        }

        /// <summary>Stores the Keyword elements under the node of the path with the active file.</summary>
        public static void LoadKeywordsFromXML (XmlDocument document, string xpath)
        {
            XmlNode parent = document.SelectSingleNode (xpath);
            if (null == parent)
                return;
            foreach (XmlNode node in parent.SelectNodes ("Keyword"))
                SaveToMasterFile (new NamedExpressionKeyword (Text (node, "Name"), Text (node, "Label"), Text (node, "Description"), Text (node, "IconName")));
        }

        private static string Text (XmlNode node, string child)
        {
            XmlNode found = node.SelectSingleNode (child);
            return null == found ? "" : found.InnerText;
        }
    }
}
