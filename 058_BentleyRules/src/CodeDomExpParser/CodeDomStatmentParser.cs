using System;
using System.CodeDom;

namespace CodeDomExpParser
{
    #region enums

    //a very small subset of c# tokens
    internal enum TokenType { NotAToken,
                               /// <summary>
                               /// Tokens are sorted into these categories for the expression
                               /// parser. Unrecognised text is NotAToken.
                               /// </summary>
                               Identifier,
                               Operator,//like +,-,*,!,== etc
                               Comma,
                               Dot,
                               Primitive,
                               OpenParens,
                               CloseParens,
                               OpenBracket,
                               CloseBracket,
                               Quote,
                               EscapedString
    };

    // Operator Precendence:
    //   .            Member access
    //   ()           Method invocation
    //   []           Array subscript
    //   !            Logical complement
    //   -            Numeric sign inversion
    //   * / %        Multiplicative operators
    //   + -          Additive operators
    //   < > <= >=    Relational
    //   == !=        Equality
    //   &&           Conditional And
    //   ||           Conditional Or
    internal enum TokenPriority {None=0,
        /// <summary>
        /// A higher value binds more tightly, and None means the token is not an operator.
        /// </summary>
        Or = 1,            // ||
        And = 2,          // &&
        Not = 3,          // !
        /// <summary>
        /// The relational operators share the same level as == and !=, unlike the ordering listed
        /// above.
        /// </summary>
        Equality = 4,     // < > <= >= == !=
        PlusMinus = 5,    // + -   //the difference for unary - are dealt with inside code
        Mod = 6,          // %
        /// <summary>
        /// Multiplication and division rank above modulo here, while the list above groups them
        /// together.
        /// </summary>
        MulDiv = 7,       // * /
        /// <summary>
        /// Unary minus has the highest priority so that it binds before any binary operator.
        /// </summary>
        UnaryMinus = 8,     //-
        };

    #endregion
}
