using System.CodeDom;

using CodeDomExpParser;

namespace DmCodeDom
{
    /// <summary>
    /// An assignment action: the left snippet names the target, the right snippet gives the value.
    /// </summary>
    internal class Assignment
    {
        private readonly string m_left;
        private readonly string m_right;

        public Assignment(string left, string right)
        {
            m_left = left;
            m_right = right;
        }

        /// <summary>Parses both sides with the rule's parser into one assignment statement.</summary>
        public CodeStatement EvalStmt(Parser parser)
        {
            return new CodeAssignStatement(parser.ParseExpression(m_left), parser.ParseExpression(m_right));
        }
    }
}
