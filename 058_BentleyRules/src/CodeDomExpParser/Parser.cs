using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

using Bentley.Rules;

namespace CodeDomExpParser
{
    /// <summary>
    /// Parses a small subset of C# expressions (member access, calls, indexers, literals, unary and
    /// binary operators) into CodeDom. A leading name that is neither a recognized type nor an enum
    /// is a member of "this", as in workflow rule conditions.
    /// </summary>
    public class Parser
    {
        private struct Token
        {
            public TokenType Type;
            public string Text;
            public int Position;
        }

        private readonly Dictionary<string, CodeTypeReference> m_recognizedTypes = new Dictionary<string, CodeTypeReference>();
        private readonly Dictionary<string, CodeTypeReference> m_enums = new Dictionary<string, CodeTypeReference>();
        private List<Token> m_tokens;
        private int m_current;
        private string m_expression;

        /// <summary>Types a snippet may name, by short name.</summary>
        public Dictionary<string, CodeTypeReference> RecognizedTypes
        {
            get { return m_recognizedTypes; }
        }

        /// <summary>Enum types a snippet may name, by short name.</summary>
        public Dictionary<string, CodeTypeReference> Enums
        {
            get { return m_enums; }
        }

        /// <summary>Parses one expression; an empty text gives null.</summary>
        public CodeExpression ParseExpression(string expression)
        {
            if (string.IsNullOrEmpty(expression) || expression.Trim().Length == 0)
                return null;
            m_expression = expression;
            m_tokens = Tokenize(expression);
            m_current = 0;
            CodeExpression result = ParseBinary(TokenPriority.Or);
            if (m_current < m_tokens.Count)
                throw new UnexpectedTokenException(m_tokens[m_current].Text, expression);
            return result;
        }

        #region Tokens

        private static List<Token> Tokenize(string text)
        {
            List<Token> tokens = new List<Token>();
            int i = 0;
            while (i < text.Length)
            {
                char c = text[i];
                int start = i;
                if (char.IsWhiteSpace(c)) { i++; continue; }
                if (char.IsLetter(c) || c == '_' || c == '@')
                {
                    i++;
                    while (i < text.Length && (char.IsLetterOrDigit(text[i]) || text[i] == '_')) i++;
                    tokens.Add(new Token { Type = TokenType.Identifier, Text = text.Substring(start, i - start), Position = start });
                }
                else if (char.IsDigit(c) || (c == '.' && i + 1 < text.Length && char.IsDigit(text[i + 1])))
                {
                    while (i < text.Length && (char.IsDigit(text[i]) || text[i] == '.')) i++;
                    if (i < text.Length && (text[i] == 'e' || text[i] == 'E'))
                    {
                        i++;
                        if (i < text.Length && (text[i] == '+' || text[i] == '-')) i++;
                        while (i < text.Length && char.IsDigit(text[i])) i++;
                    }
                    if (i < text.Length && "fFdDmMlL".IndexOf(text[i]) >= 0) i++;
                    tokens.Add(new Token { Type = TokenType.Primitive, Text = text.Substring(start, i - start), Position = start });
                }
                else if (c == '"' || c == '\'')
                {
                    StringBuilder sb = new StringBuilder();
                    i++;
                    while (i < text.Length && text[i] != c)
                    {
                        if (text[i] == '\\' && i + 1 < text.Length)
                        {
                            i++;
                            char e = text[i];
                            sb.Append(e == 'n' ? '\n' : e == 't' ? '\t' : e == 'r' ? '\r' : e == '0' ? '\0' : e);
                        }
                        else
                            sb.Append(text[i]);
                        i++;
                    }
                    if (i >= text.Length)
                        throw new InvalidTokenException(start, text.Substring(start));
                    i++;
                    tokens.Add(new Token { Type = c == '"' ? TokenType.Quote : TokenType.EscapedString, Text = sb.ToString(), Position = start });
                }
                else
                {
                    string two = i + 1 < text.Length ? text.Substring(i, 2) : null;
                    if (two == "&&" || two == "||" || two == "==" || two == "!=" || two == "<=" || two == ">=")
                    {
                        tokens.Add(new Token { Type = TokenType.Operator, Text = two, Position = start });
                        i += 2;
                        continue;
                    }
                    TokenType type;
                    switch (c)
                    {
                        case '+': case '-': case '*': case '/': case '%': case '<': case '>': case '!': type = TokenType.Operator; break;
                        case ',': type = TokenType.Comma; break;
                        case '.': type = TokenType.Dot; break;
                        case '(': type = TokenType.OpenParens; break;
                        case ')': type = TokenType.CloseParens; break;
                        case '[': type = TokenType.OpenBracket; break;
                        case ']': type = TokenType.CloseBracket; break;
                        default: throw new InvalidTokenException(i, c.ToString());
                    }
                    tokens.Add(new Token { Type = type, Text = c.ToString(), Position = start });
                    i++;
                }
            }
            return tokens;
        }

        private static TokenPriority PriorityOf(string op)
        {
            switch (op)
            {
                case "||": return TokenPriority.Or;
                case "&&": return TokenPriority.And;
                case "==": case "!=": case "<": case ">": case "<=": case ">=": return TokenPriority.Equality;
                case "+": case "-": return TokenPriority.PlusMinus;
                case "%": return TokenPriority.Mod;
                case "*": case "/": return TokenPriority.MulDiv;
                default: return TokenPriority.None;
            }
        }

        private static CodeBinaryOperatorType OperatorOf(string op)
        {
            switch (op)
            {
                case "||": return CodeBinaryOperatorType.BooleanOr;
                case "&&": return CodeBinaryOperatorType.BooleanAnd;
                case "==": return CodeBinaryOperatorType.ValueEquality;
                case "!=": return CodeBinaryOperatorType.IdentityInequality;
                case "<": return CodeBinaryOperatorType.LessThan;
                case ">": return CodeBinaryOperatorType.GreaterThan;
                case "<=": return CodeBinaryOperatorType.LessThanOrEqual;
                case ">=": return CodeBinaryOperatorType.GreaterThanOrEqual;
                case "+": return CodeBinaryOperatorType.Add;
                case "-": return CodeBinaryOperatorType.Subtract;
                case "%": return CodeBinaryOperatorType.Modulus;
                case "*": return CodeBinaryOperatorType.Multiply;
                default: return CodeBinaryOperatorType.Divide;
            }
        }

        private bool Peek(TokenType type, string text = null)
        {
            return m_current < m_tokens.Count && m_tokens[m_current].Type == type && (text == null || m_tokens[m_current].Text == text);
        }

        private Token Expect(TokenType type)
        {
            if (m_current >= m_tokens.Count)
                throw new UnexpectedTokenException("", m_expression);
            if (m_tokens[m_current].Type != type)
                throw new UnexpectedTokenException(m_tokens[m_current].Text, m_expression);
            return m_tokens[m_current++];
        }

        #endregion

        #region Grammar

        private CodeExpression ParseBinary(TokenPriority minimum)
        {
            CodeExpression left = ParseUnary();
            while (Peek(TokenType.Operator))
            {
                string op = m_tokens[m_current].Text;
                TokenPriority priority = PriorityOf(op);
                if (priority == TokenPriority.None || priority < minimum)
                    break;
                m_current++;
                CodeExpression right = ParseBinary(priority + 1);
                left = new CodeBinaryOperatorExpression(left, OperatorOf(op), right);
            }
            return left;
        }

        private CodeExpression ParseUnary()
        {
            if (Peek(TokenType.Operator, "!"))
            {
                m_current++;
                return new CodeBinaryOperatorExpression(ParseUnary(), CodeBinaryOperatorType.ValueEquality, new CodePrimitiveExpression(false));
            }
            if (Peek(TokenType.Operator, "-"))
            {
                m_current++;
                CodeExpression operand = ParseUnary();
                CodePrimitiveExpression literal = operand as CodePrimitiveExpression;
                if (literal != null && literal.Value is int) return new CodePrimitiveExpression(-(int)literal.Value);
                if (literal != null && literal.Value is long) return new CodePrimitiveExpression(-(long)literal.Value);
                if (literal != null && literal.Value is double) return new CodePrimitiveExpression(-(double)literal.Value);
                return new CodeBinaryOperatorExpression(new CodePrimitiveExpression(0), CodeBinaryOperatorType.Subtract, operand);
            }
            return ParsePostfix(ParsePrimary());
        }

        private CodeExpression ParsePrimary()
        {
            if (m_current >= m_tokens.Count)
                throw new UnexpectedTokenException("", m_expression);
            Token token = m_tokens[m_current++];
            switch (token.Type)
            {
                case TokenType.Primitive:
                    return new CodePrimitiveExpression(ParseNumber(token));
                case TokenType.Quote:
                    return new CodePrimitiveExpression(token.Text);
                case TokenType.EscapedString:
                    if (token.Text.Length != 1) throw new InvalidTokenException(token.Position, token.Text);
                    return new CodePrimitiveExpression(token.Text[0]);
                case TokenType.OpenParens:
                    CodeExpression inner = ParseBinary(TokenPriority.Or);
                    Expect(TokenType.CloseParens);
                    return inner;
                case TokenType.Identifier:
                    return ParseName(token);
            }
            throw new UnexpectedTokenException(token.Text, m_expression);
        }

        private CodeExpression ParseName(Token token)
        {
            switch (token.Text)
            {
                case "this": return new CodeThisReferenceExpression();
                case "true": return new CodePrimitiveExpression(true);
                case "false": return new CodePrimitiveExpression(false);
                case "null": return new CodePrimitiveExpression(null);
                case "new":
                    CodeTypeReference created = TypeFor(Expect(TokenType.Identifier));
                    Expect(TokenType.OpenParens);
                    return new CodeObjectCreateExpression(created, ParseArguments(TokenType.CloseParens));
            }
            CodeTypeReference type;
            if (m_enums.TryGetValue(token.Text, out type) || m_recognizedTypes.TryGetValue(token.Text, out type))
                return new CodeTypeReferenceExpression(type);
            if (Peek(TokenType.OpenParens))
            {
                m_current++;
                return new CodeMethodInvokeExpression(new CodeThisReferenceExpression(), token.Text, ParseArguments(TokenType.CloseParens));
            }
            return new CodePropertyReferenceExpression(new CodeThisReferenceExpression(), token.Text);
        }

        private CodeTypeReference TypeFor(Token token)
        {
            CodeTypeReference type;
            if (m_recognizedTypes.TryGetValue(token.Text, out type) || m_enums.TryGetValue(token.Text, out type))
                return type;
            return new CodeTypeReference(token.Text);
        }

        private CodeExpression ParsePostfix(CodeExpression target)
        {
            while (true)
            {
                if (Peek(TokenType.Dot))
                {
                    m_current++;
                    string name = Expect(TokenType.Identifier).Text;
                    if (Peek(TokenType.OpenParens))
                    {
                        m_current++;
                        target = new CodeMethodInvokeExpression(target, name, ParseArguments(TokenType.CloseParens));
                    }
                    else if (target is CodeTypeReferenceExpression && m_enums.ContainsValue(((CodeTypeReferenceExpression)target).Type))
                        target = new CodeFieldReferenceExpression(target, name);
                    else
                        target = new CodePropertyReferenceExpression(target, name);
                }
                else if (Peek(TokenType.OpenBracket))
                {
                    m_current++;
                    target = new CodeIndexerExpression(target, ParseArguments(TokenType.CloseBracket));
                }
                else
                    return target;
            }
        }

        private CodeExpression[] ParseArguments(TokenType close)
        {
            List<CodeExpression> arguments = new List<CodeExpression>();
            if (Peek(close))
            {
                m_current++;
                return arguments.ToArray();
            }
            while (true)
            {
                arguments.Add(ParseBinary(TokenPriority.Or));
                if (Peek(TokenType.Comma))
                {
                    m_current++;
                    continue;
                }
                Expect(close);
                return arguments.ToArray();
            }
        }

        private static object ParseNumber(Token token)
        {
            string text = token.Text;
            char suffix = char.ToLowerInvariant(text[text.Length - 1]);
            try
            {
                if (suffix == 'f') return float.Parse(text.TrimEnd('f', 'F'), CultureInfo.InvariantCulture);
                if (suffix == 'd') return double.Parse(text.TrimEnd('d', 'D'), CultureInfo.InvariantCulture);
                if (suffix == 'm') return decimal.Parse(text.TrimEnd('m', 'M'), NumberStyles.Float, CultureInfo.InvariantCulture);
                if (suffix == 'l') return long.Parse(text.TrimEnd('l', 'L'), CultureInfo.InvariantCulture);
                if (text.IndexOfAny(new[] { '.', 'e', 'E' }) >= 0) return double.Parse(text, CultureInfo.InvariantCulture);
                int intValue;
                if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out intValue)) return intValue;
                return long.Parse(text, CultureInfo.InvariantCulture);
            }
            catch (FormatException e)
            {
                throw new InvalidTokenException(token.Position, text, e);
            }
            catch (OverflowException e)
            {
                throw new InvalidTokenException(token.Position, text, e);
            }
        }

        #endregion
    }
}
