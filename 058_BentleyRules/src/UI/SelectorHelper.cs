/*
 * Converts strings to and from literal form: it escapes backslashes and double quotes and can add
 * or strip one surrounding pair of quotes. Each primitive rejects null with an
 * ArgumentNullException through ThrowingPolicy.
 */
using Bentley.Exceptions;
using System;
using System.Collections.Generic;

namespace Bentley.Rules.UI
    {
    /// <summary>
    /// Helper methods for converting values to and from string literals
    /// </summary>
    public static class SelectorHelper
        {
        public static string ConvertToLiteralString (string value, bool addWrappingQuotes)
            {
            // Escaping must run before the quotes are added, or the wrapping quotes would be
            // escaped too; e.g. a"b with quotes becomes "a\"b".
            value = EscapeSlashesAndQuotes (value);
            if (addWrappingQuotes)
                {
                value = AddWrappingQuotes (value);
                }
            return value;
            }

        public static string ConvertFromLiteralString (string literalValue, bool removeWrappingQuotes)
            {
            if (removeWrappingQuotes)
                {
                // Reverse order of ConvertToLiteralString: strip the outer quotes first, then
                // unescape, so "a\"b" returns a"b.
                literalValue = RemoveWrappingQuotes (literalValue);
                }

            literalValue = UnescapeSlashesAndQuotes (literalValue);
            return literalValue;
            }

        public static string RemoveWrappingQuotes (string value)
            {
            if (null == value)
                {
                throw ThrowingPolicy.Apply (new ArgumentNullException ("value"));
                }

            // Each end is stripped independently, so a string with only a leading quote still
            // loses it, and a single quote character becomes empty after the first removal.
            if (value.StartsWith ("\"", StringComparison.OrdinalIgnoreCase))
                {
                value = value.Remove (0, 1);
                }
            if (value.EndsWith ("\"", StringComparison.OrdinalIgnoreCase))
                {
                value = value.Remove (value.Length - 1);
                }
            return value;
            }

        public static string AddWrappingQuotes (string value)
            {
            if (null == value)
                {
                throw ThrowingPolicy.Apply (new ArgumentNullException ("value"));
                }
            return "\"" + value + "\"";
            }

        public static string UnescapeSlashesAndQuotes (string value)
            {
            if (null == value)
                {
                throw ThrowingPolicy.Apply (new ArgumentNullException ("value"));
                }
            // Reverses EscapeSlashesAndQuotes; e.g. \\\" first becomes \\" and then \".
            value = value.Replace ("\\\"", "\"");
            value = value.Replace ("\\\\", "\\");
            return value;
            }

        public static string EscapeSlashesAndQuotes (string value)
            {
            if (null == value)
                {
                throw ThrowingPolicy.Apply (new ArgumentNullException ("value"));
                }
            // Backslashes are doubled before quotes are escaped; otherwise the backslash put in
            // front of each quote would be doubled again. E.g. a\b"c becomes a\\b\"c.
            value = value.Replace ("\\", "\\\\");
            // Replace double quotes
            value = value.Replace ("\"", "\\\"");
            return value;
            }
        }
    }
