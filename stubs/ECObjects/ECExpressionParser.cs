// Stand-in for the EC object framework's expressions: parses and evaluates one expression against a context.
// Grammar, lowest precedence first: Or/OrElse, And/AndAlso, Not, comparison (= == != <> < > <= >=), & (concatenation),
// + -, Mod, * /, ^, unary -, then literals (numbers, "strings", True, False, Null), parentheses and symbol paths
// (Namespace.Symbol, Method(args), value.Property). An assignment "target = value" sets a property symbol.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace Bentley.ECObjects.Expressions
{
    internal class ECExpressionParser
    {
        private readonly List<string> m_tokens = new List<string> ();
        private readonly ECContext m_context;
        private int m_position;

        internal ECExpressionParser (string expression, ECContext context)
        {
            m_context = context;
            Tokenize (expression ?? "");
        }

        /// <summary>Evaluates the whole expression.</summary>
        internal object Evaluate ()
        {
            m_position = 0;
            object value = ParseOr ();
            ExpectEnd ();
            return value;
        }

        /// <summary>Evaluates "target = value": sets the target property and returns the value it now holds.</summary>
        internal object Assign ()
        {
            int equals = m_tokens.IndexOf ("=");
            if (equals < 1)
                throw new FormatException ("Not an assignment: " + string.Join (" ", m_tokens));
            m_position = equals + 1;
            object value = ParseOr ();
            ExpectEnd ();
            m_position = 0;
            PropertySymbol target = ParseTarget ();
            if (m_position != equals)
                throw new FormatException ("Cannot assign to " + string.Join ("", m_tokens.GetRange (0, equals)));
            target.SetValue (value);
            return target.GetValue ();
        }

        private void ExpectEnd ()
        {
            if (m_position < m_tokens.Count)
                throw new FormatException ("Unexpected '" + m_tokens[m_position] + "'");
        }

        private void Tokenize (string text)
        {
            int i = 0;
            while (i < text.Length)
            {
                char c = text[i];
                if (char.IsWhiteSpace (c))
                {
                    i++;
                }
                else if (char.IsDigit (c) || (c == '.' && i + 1 < text.Length && char.IsDigit (text[i + 1])))
                {
                    int start = i;
                    while (i < text.Length && (char.IsDigit (text[i]) || text[i] == '.'))
                        i++;
                    if (i < text.Length && (text[i] == 'e' || text[i] == 'E'))
                    {
                        i++;
                        if (i < text.Length && (text[i] == '+' || text[i] == '-'))
                            i++;
                        while (i < text.Length && char.IsDigit (text[i]))
                            i++;
                    }
                    m_tokens.Add (text.Substring (start, i - start));
                }
                else if (char.IsLetter (c) || c == '_')
                {
                    int start = i;
                    while (i < text.Length && (char.IsLetterOrDigit (text[i]) || text[i] == '_'))
                        i++;
                    m_tokens.Add (text.Substring (start, i - start));
                }
                else if (c == '"')
                {
                    StringBuilder literal = new StringBuilder ("\"");
                    i++;
                    while (true)
                    {
                        if (i >= text.Length)
                            throw new FormatException ("Unterminated string");
                        if (text[i] == '"' && i + 1 < text.Length && text[i + 1] == '"')
                        {
                            literal.Append ('"');
                            i += 2;
                        }
                        else if (text[i] == '"')
                        {
                            i++;
                            break;
                        }
                        else
                            literal.Append (text[i++]);
                    }
                    m_tokens.Add (literal.ToString ());
                }
                else
                {
                    string two = i + 1 < text.Length ? text.Substring (i, 2) : null;
                    if (two == "==" || two == "!=" || two == "<>" || two == "<=" || two == ">=")
                    {
                        m_tokens.Add (two);
                        i += 2;
                    }
                    else if ("+-*/^&(),.=<>".IndexOf (c) >= 0)
                    {
                        m_tokens.Add (c.ToString ());
                        i++;
                    }
                    else
                        throw new FormatException ("Unexpected character '" + c + "'");
                }
            }
        }

        private string Peek
        {
            get { return m_position < m_tokens.Count ? m_tokens[m_position] : null; }
        }

        private bool Accept (string token)
        {
            if (null != Peek && string.Equals (Peek, token, StringComparison.OrdinalIgnoreCase))
            {
                m_position++;
                return true;
            }
            return false;
        }

        private void Expect (string token)
        {
            if (!Accept (token))
                throw new FormatException ("Expected '" + token + "'" + (null == Peek ? " at the end" : " before '" + Peek + "'"));
        }

        private object ParseOr ()
        {
            object left = ParseAnd ();
            while (Accept ("Or") || Accept ("OrElse"))
            {
                object right = ParseAnd ();
                left = ToBoolean (left) || ToBoolean (right);
            }
            return left;
        }

        private object ParseAnd ()
        {
            object left = ParseNot ();
            while (Accept ("And") || Accept ("AndAlso"))
            {
                object right = ParseNot ();
                left = ToBoolean (left) && ToBoolean (right);
            }
            return left;
        }

        private object ParseNot ()
        {
            if (Accept ("Not"))
                return !ToBoolean (ParseNot ());
            return ParseComparison ();
        }

        private object ParseComparison ()
        {
            object left = ParseConcat ();
            while (true)
            {
                string op = Peek;
                if (op != "=" && op != "==" && op != "!=" && op != "<>" && op != "<" && op != ">" && op != "<=" && op != ">=")
                    return left;
                m_position++;
                object right = ParseConcat ();
                int order = Compare (left, right);
                switch (op)
                {
                    case "=":
                    case "==": left = order == 0; break;
                    case "!=":
                    case "<>": left = order != 0; break;
                    case "<": left = order < 0; break;
                    case ">": left = order > 0; break;
                    case "<=": left = order <= 0; break;
                    default: left = order >= 0; break;
                }
            }
        }

        private object ParseConcat ()
        {
            object left = ParseAdditive ();
            while (Accept ("&"))
                left = ToText (left) + ToText (ParseAdditive ());
            return left;
        }

        private object ParseAdditive ()
        {
            object left = ParseModulo ();
            while (true)
            {
                if (Accept ("+"))
                {
                    object right = ParseModulo ();
                    left = left is string || right is string ? ToText(left) + ToText(right) : Arithmetic ('+', left, right);
                }
                else if (Accept ("-"))
                    left = Arithmetic ('-', left, ParseModulo ());
                else
                    return left;
            }
        }

        private object ParseModulo ()
        {
            object left = ParseMultiplicative ();
            while (Accept ("Mod"))
                left = Arithmetic ('%', left, ParseMultiplicative ());
            return left;
        }

        private object ParseMultiplicative ()
        {
            object left = ParsePower ();
            while (true)
            {
                if (Accept ("*"))
                    left = Arithmetic ('*', left, ParsePower ());
                else if (Accept ("/"))
                    left = Arithmetic ('/', left, ParsePower ());
                else
                    return left;
            }
        }

        private object ParsePower ()
        {
            object left = ParseUnary ();
            if (Accept ("^"))
                return Math.Pow (ToDouble (left), ToDouble (ParsePower ()));
            return left;
        }

        private object ParseUnary ()
        {
            if (Accept ("-"))
                return Arithmetic ('-', 0, ParseUnary ());
            if (Accept ("+"))
                return ParseUnary ();
            return ParsePrimary ();
        }

        private object ParsePrimary ()
        {
            string token = Peek;
            if (null == token)
                throw new FormatException ("Unexpected end of expression");
            if (Accept ("("))
            {
                object inner = ParseOr ();
                Expect (")");
                return ParseMembers (inner);
            }
            m_position++;
            if (token.StartsWith ("\""))
                return ParseMembers (token.Substring (1));
            if (char.IsDigit (token[0]) || token[0] == '.')
            {
                int integer;
                if (int.TryParse (token, NumberStyles.None, CultureInfo.InvariantCulture, out integer))
                    return integer;
                return double.Parse (token, NumberStyles.Float, CultureInfo.InvariantCulture);
            }
            if (string.Equals (token, "True", StringComparison.OrdinalIgnoreCase))
                return true;
            if (string.Equals (token, "False", StringComparison.OrdinalIgnoreCase))
                return false;
            if (string.Equals (token, "Null", StringComparison.OrdinalIgnoreCase))
                return null;
            if (!char.IsLetter (token[0]) && token[0] != '_')
                throw new FormatException ("Unexpected '" + token + "'");

            // A symbol path: namespaces lead to their members, the last symbol gives the value.
            Symbol symbol = m_context.FindSymbol (token);
            while (symbol is NamespaceSymbol)
            {
                Expect (".");
                string member = NextName ();
                Symbol found = ((NamespaceSymbol)symbol).Context.FindSymbol (member);
                if (null == found)
                    throw new InvalidOperationException ("Unknown symbol " + token + "." + member);
                token += "." + member;
                symbol = found;
            }
            if (null == symbol)
                throw new InvalidOperationException ("Unknown symbol " + token);
            object value;
            if (symbol is StaticMethodSymbol)
                value = ((StaticMethodSymbol)symbol).Invoke (Accept ("(") ? ParseArguments () : new object[0]);
            else if (symbol is PropertySymbol)
                value = ((PropertySymbol)symbol).GetValue ();
            else if (symbol is ValueSymbol)
                value = ((ValueSymbol)symbol).Value;
            else if (symbol is InstanceListSymbol)
                value = InstanceListValue ((InstanceListSymbol)symbol, token);
            else
                throw new InvalidOperationException (token + " has no value");
            return ParseMembers (value);
        }

        /// <summary>Name.Property of an instance list: the value of the first instance whose class has the property.</summary>
        private object InstanceListValue (InstanceListSymbol symbol, string token)
        {
            Expect (".");
            string member = NextName ();
            foreach (Bentley.ECObjects.Instance.IECInstance instance in symbol.Instances)
            {
                if (null == instance.ClassDefinition[member])
                    continue;
                Bentley.ECObjects.Instance.IECPropertyValue propertyValue = instance.GetPropertyValue (member);
                return null == propertyValue || propertyValue.IsNull ? null : propertyValue.NativeValue;
            }
            throw new KeyNotFoundException ("No value for " + token + "." + member);
        }

        /// <summary>The property path on the left of an assignment.</summary>
        private PropertySymbol ParseTarget ()
        {
            string name = NextName ();
            Symbol symbol = m_context.FindSymbol (name);
            while (symbol is NamespaceSymbol && Accept ("."))
                symbol = ((NamespaceSymbol)symbol).Context.FindSymbol (NextName ());
            PropertySymbol target = symbol as PropertySymbol;
            if (null == target)
                throw new InvalidOperationException ("Cannot assign to " + name);
            return target;
        }

        private string NextName ()
        {
            string name = Peek;
            if (null == name || !(char.IsLetter (name[0]) || name[0] == '_'))
                throw new FormatException ("Expected a name" + (null == name ? " at the end" : " before '" + name + "'"));
            m_position++;
            return name;
        }

        private object[] ParseArguments ()
        {
            List<object> arguments = new List<object> ();
            if (!Accept (")"))
            {
                do
                    arguments.Add (ParseOr ());
                while (Accept (","));
                Expect (")");
            }
            return arguments.ToArray ();
        }

        /// <summary>value.Property and value.Method(args) on a .NET value.</summary>
        private object ParseMembers (object value)
        {
            while (Accept ("."))
            {
                string name = NextName ();
                if (null == value)
                    throw new NullReferenceException ("Null has no member " + name);
                if (Accept ("("))
                {
                    object[] arguments = ParseArguments ();
                    MethodInfo method = value.GetType ().GetMethod (name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase, null, Array.ConvertAll (arguments, a => null == a ? typeof (object) : a.GetType ()), null);
                    if (null == method)
                        throw new InvalidOperationException (value.GetType ().Name + " has no method " + name);
                    value = method.Invoke (value, arguments);
                }
                else
                {
                    PropertyInfo property = value.GetType ().GetProperty (name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                    if (null == property)
                        throw new InvalidOperationException (value.GetType ().Name + " has no property " + name);
                    value = property.GetValue (value, null);
                }
            }
            return value;
        }

        private static bool IsInteger (object value)
        {
            return value is int || value is short || value is byte || value is long || value is uint || value is ushort || (null != value && value.GetType ().IsEnum);
        }

        private static object Arithmetic (char op, object left, object right)
        {
            if (IsInteger (left) && IsInteger (right) && op != '/')
            {
                long a = Convert.ToInt64 (left), b = Convert.ToInt64 (right);
                long result = op == '+' ? a + b : op == '-' ? a - b : op == '*' ? a * b : a % b;
                if (result >= int.MinValue && result <= int.MaxValue)
                    return (int)result;
                return result;
            }
            double x = ToDouble (left), y = ToDouble (right);
            switch (op)
            {
                case '+': return x + y;
                case '-': return x - y;
                case '*': return x * y;
                case '%': return x % y;
                default: return x / y;
            }
        }

        private static double ToDouble (object value)
        {
            if (null == value)
                throw new InvalidCastException ("Null is not a number");
            if (value is string)
                return double.Parse ((string)value, NumberStyles.Float, CultureInfo.InvariantCulture);
            return Convert.ToDouble (value, CultureInfo.InvariantCulture);
        }

        private static bool ToBoolean (object value)
        {
            if (value is bool)
                return (bool)value;
            if (value is string)
                return bool.Parse ((string)value);
            return 0 != ToDouble (value);
        }

        private static string ToText (object value)
        {
            return null == value ? "" : Convert.ToString (value, CultureInfo.InvariantCulture);
        }

        private static int Compare (object left, object right)
        {
            if (null == left || null == right)
                return null == left && null == right ? 0 : null == left ? -1 : 1;
            if (left is string || right is string)
                return string.Compare (ToText (left), ToText (right), StringComparison.Ordinal);
            if (left is bool || right is bool)
                return ToBoolean (left).CompareTo (ToBoolean (right));
            return ToDouble (left).CompareTo (ToDouble (right));
        }
    }
}
