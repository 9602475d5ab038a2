// Stand-in for the Telerik reporting library: reads item values. A value starting with '=' is an expression of
// terms joined by '+' (text joins, numbers add): 'text' or "text", numbers, Fields.Name(.Member), PageNumber,
// PageCount, (...) and calls of the report class's public static functions, e.g. =FormatNumber("0.00", Fields.X).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace Telerik.Reporting.Processing
{
    internal class ExpressionEvaluator
    {
        readonly string text;
        int pos;
        readonly Func<string, object> field;
        readonly Type functions;
        readonly int page, pageCount;

        ExpressionEvaluator(string text, Func<string, object> field, Type functions, int page, int pageCount)
        {
            this.text = text; this.field = field; this.functions = functions; this.page = page; this.pageCount = pageCount;
        }

        public static bool ReadsPage(string value)
        {
            return value != null && value.StartsWith("=") && (value.Contains("PageNumber") || value.Contains("PageCount"));
        }

        /// <summary>The value's text; an expression that fails gives the error text, as the report shows it.</summary>
        public static string Evaluate(string value, string format, Func<string, object> field, Type functions, int page, int pageCount)
        {
            object result = value;
            if (value != null && value.StartsWith("="))
            {
                try
                {
                    var e = new ExpressionEvaluator(value, field, functions, page, pageCount) { pos = 1 };
                    result = e.Sum();
                    e.Skip();
                    if (e.pos < value.Length) throw new FormatException("Unexpected '" + value.Substring(e.pos) + "'");
                }
                catch (Exception ex)
                {
                    return "#ERROR# " + (ex is TargetInvocationException ? ex.InnerException.Message : ex.Message);
                }
            }
            if (result == null || result == DBNull.Value) return string.Empty;
            return string.IsNullOrEmpty(format) ? Convert.ToString(result, CultureInfo.CurrentCulture)
                : string.Format(CultureInfo.CurrentCulture, format, result);
        }

        void Skip() { while (pos < text.Length && char.IsWhiteSpace(text[pos])) pos++; }

        bool Take(char c)
        {
            Skip();
            if (pos < text.Length && text[pos] == c) { pos++; return true; }
            return false;
        }

        object Sum()
        {
            object left = Term();
            while (Take('+'))
            {
                object right = Term();
                if (left is string || right is string || left == null || right == null)
                    left = Convert.ToString(left, CultureInfo.CurrentCulture) + Convert.ToString(right, CultureInfo.CurrentCulture);
                else
                    left = Convert.ToDouble(left) + Convert.ToDouble(right);
            }
            return left;
        }

        object Term()
        {
            Skip();
            if (pos >= text.Length) throw new FormatException("Expression ends early");
            char c = text[pos];
            if (c == '\'' || c == '"')
            {
                int end = text.IndexOf(c, pos + 1);
                if (end < 0) throw new FormatException("Text not closed");
                string s = text.Substring(pos + 1, end - pos - 1);
                pos = end + 1;
                return s;
            }
            if (Take('('))
            {
                object v = Sum();
                if (!Take(')')) throw new FormatException("')' expected");
                return v;
            }
            int start = pos;
            if (char.IsDigit(c))
            {
                while (pos < text.Length && (char.IsDigit(text[pos]) || text[pos] == '.')) pos++;
                return double.Parse(text.Substring(start, pos - start), CultureInfo.InvariantCulture);
            }
            while (pos < text.Length && (char.IsLetterOrDigit(text[pos]) || text[pos] == '_' || text[pos] == '.')) pos++;
            string name = text.Substring(start, pos - start);
            if (name.Length == 0) throw new FormatException("Unexpected '" + c + "'");
            if (Take('('))
            {
                var args = new List<object>();
                if (!Take(')'))
                {
                    do args.Add(Sum()); while (Take(','));
                    if (!Take(')')) throw new FormatException("')' expected");
                }
                return Call(name, args.ToArray());
            }
            if (name == "PageNumber") return page;
            if (name == "PageCount") return pageCount;
            if (name.StartsWith("Fields.")) return field(name.Substring(7));
            throw new FormatException("The name '" + name + "' is not known");
        }

        object Call(string name, object[] args)
        {
            for (Type t = functions; t != null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == args.Length)
                    {
                        var ps = m.GetParameters();
                        for (int i = 0; i < args.Length; i++)
                            if (args[i] != null && ps[i].ParameterType != typeof(object) && !ps[i].ParameterType.IsInstanceOfType(args[i]))
                                args[i] = Convert.ChangeType(args[i], ps[i].ParameterType, CultureInfo.CurrentCulture);
                        return m.Invoke(null, args);
                    }
            throw new MissingMethodException("The function '" + name + "' is not known");
        }
    }
}
