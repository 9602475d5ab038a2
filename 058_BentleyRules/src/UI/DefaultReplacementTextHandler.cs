/*
 * Checks user text against a target .NET type and produces two normalized forms. Display text uses
 * the current culture. Replacement text uses the invariant culture, with a D, F or L suffix for
 * double, float and long, and wrapping quotes for strings. ValidateInputString picks a branch by
 * exact type and strips a typed suffix; for numbers it hands off to ValidateNumericInput, which
 * parses through reflection and formats through ConvertToString. PreValidateInput rejects null,
 * and rejects empty text for every type except string. Results come back through ref parameters,
 * and the two texts are left unchanged when validation fails.
 */
using System;
using System.Globalization;
using System.Reflection;


namespace Bentley.Rules.UI
    {
    //this handles the validation of a input string to the target type

    static class DefaultReplacementTextHandler
        {
        /// <summary>
        /// Suffixes are written after numbers in replacement text and trimmed before parsing. They
        /// are case-sensitive, so "2.5d" fails to parse.
        /// </summary>
        const string DOUBLE_SUFFIX = "D";
        const string FLOAT_SUFFIX = "F";
        const string LONG_SUFFIX = "L";

        /// <summary>
        /// Any allows a decimal point, an exponent, thousands separators, a currency symbol and
        /// signs, for double and float.
        /// </summary>
        static NumberStyles decimalStyle = NumberStyles.Any;
        /// <summary>
        /// There is no decimal point, so "1.5" fails for the integer types, while "1e3" parses as
        /// 1000.
        /// </summary>
        static NumberStyles integerStyle = (NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite
                                             | NumberStyles.AllowLeadingSign | NumberStyles.AllowTrailingSign | NumberStyles.AllowParentheses
                                             | NumberStyles.AllowThousands | NumberStyles.AllowExponent | NumberStyles.AllowCurrencySymbol);

        /// <summary>
        /// Dispatches on exact type equality, so any other type, including null, falls through to
        /// the unknown case. That case sets only the message, and inputIsValidated keeps whatever
        /// value the caller passed in. When both flags are set, escaping wins.
        /// </summary>
        public static void ValidateInputString (
            string      textToValidate,
            bool        escapeSlashAndQuote,
            bool        unescapeSlashAndQuote,
            ref bool    inputIsValidated,
            Type        replacementType,
            ref string  errorString,
            ref string  validationMessageString,
            ref string  validatedDisplayText,
            ref string  validatedReplacementText)
            {
            if (typeof (double).Equals(replacementType))
                {
                if (!string.IsNullOrEmpty(textToValidate))
                    textToValidate = textToValidate.TrimEnd(DOUBLE_SUFFIX.ToCharArray());

                ValidateNumericInput (textToValidate, typeof(double), decimalStyle, LocalizedStrings.ADecimal, ref inputIsValidated, ref errorString, ref validationMessageString, ref validatedDisplayText, ref validatedReplacementText); 
                return;
                }

            if (typeof (float).Equals(replacementType))
                {
                if (!string.IsNullOrEmpty(textToValidate))
                    textToValidate = textToValidate.TrimEnd(FLOAT_SUFFIX.ToCharArray());

                ValidateNumericInput (textToValidate, typeof (float), decimalStyle, LocalizedStrings.ADecimal, ref inputIsValidated, ref errorString, ref validationMessageString, ref validatedDisplayText, ref validatedReplacementText); 
                return;
                }

            if (typeof (long).Equals(replacementType))
                {
                if (!string.IsNullOrEmpty(textToValidate))
                    textToValidate = textToValidate.TrimEnd(LONG_SUFFIX.ToCharArray());

                ValidateNumericInput (textToValidate, typeof (long), integerStyle, LocalizedStrings.AnInteger, ref inputIsValidated, ref errorString, ref validationMessageString, ref validatedDisplayText, ref validatedReplacementText); 
                return;
                }

            // int and short take no suffix, so none is trimmed here and ConvertToString adds none.
            if (typeof (int).Equals(replacementType))
                {
                ValidateNumericInput (textToValidate, typeof (int), integerStyle, LocalizedStrings.AnInteger, ref inputIsValidated, ref errorString, ref validationMessageString, ref validatedDisplayText, ref validatedReplacementText);
                return;
                }

            if (typeof (short).Equals(replacementType))
                {
                ValidateNumericInput (textToValidate, typeof (short), integerStyle, LocalizedStrings.AnInteger, ref inputIsValidated, ref errorString, ref validationMessageString, ref validatedDisplayText, ref validatedReplacementText); 
                return;
                }

            if (typeof (string).Equals(replacementType))
                {
                //this is used to check if input text is allowed
                if (inputIsValidated = PreValidateInput (textToValidate, true, out validationMessageString, out errorString))
                    {
                    //string case is the only one need to escape slashes and quotes
                    if (escapeSlashAndQuote)
                        textToValidate = SelectorHelper.EscapeSlashesAndQuotes (textToValidate);
                    else if (unescapeSlashAndQuote)
                        textToValidate = SelectorHelper.UnescapeSlashesAndQuotes (textToValidate); 

                    // For strings, the display text and the replacement text are the same quoted
                    // text.
                    validatedReplacementText = validatedDisplayText = SelectorHelper.AddWrappingQuotes(textToValidate);
                    }
                return;
                }

            //type unknown
            validationMessageString = LocalizedStrings.CanNotValidateBecauseTypeUnknown;
            }

        /// <summary>
        /// Parses with the invariant culture whatever the user's culture is, and reports success
        /// through returnValue. For short, "40000" overflows, and the message shows the bounds
        /// -32768 and 32767 read from MinValue and MaxValue.
        /// </summary>
        public static void ValidateNumericInput (string textToValidate, Type numericType, NumberStyles numberStyle, string numberTypeString, ref bool returnValue, ref string errorString, ref string validationMessageString, ref string validatedDisplayText, ref string validatedReplacementText)
            {
            if (returnValue = PreValidateInput(textToValidate, false, out validationMessageString, out errorString))
                {
                // Each of the five numeric types has a static Parse taking a string, a
                // NumberStyles and a format provider, and this lookup binds to it.
                MethodInfo parseMethod = numericType.GetMethod("Parse", new Type[] { typeof(string), typeof(NumberStyles), typeof(CultureInfo) });

                try
                    {
                    // Reflection wraps exceptions thrown by Parse in TargetInvocationException, so
                    // the catch below inspects InnerException.
                    var parsedResult = parseMethod.Invoke(null, new object[] { textToValidate, numberStyle, CultureInfo.InvariantCulture });
                    validatedDisplayText = ConvertToString(parsedResult, CultureInfo.CurrentCulture, false);
                    validatedReplacementText = ConvertToString (parsedResult, CultureInfo.InvariantCulture, true);
                    }
                catch(System.Reflection.TargetInvocationException ex)
                    {
                    if (ex.InnerException is FormatException)
                        errorString = validationMessageString = string.Format(CultureInfo.CurrentCulture, LocalizedStrings.NumberFormatIsInvalid, numberTypeString);
                    else if (ex.InnerException is OverflowException)
                        {
                        FieldInfo minValue = numericType.GetField("MinValue");
                        FieldInfo maxValue = numericType.GetField("MaxValue");

                        errorString = validationMessageString = string.Format(CultureInfo.CurrentCulture, LocalizedStrings.NumberIsOutOfBounds, minValue.GetValue(null), maxValue.GetValue(null));
                        }
                    else
                        throw Bentley.Exceptions.ThrowingPolicy.Apply (ex);

                    returnValue = false;
                    }
                }
            }

        /// <summary>
        /// Null always fails. Empty text fails unless allowEmptyString is set, which only the
        /// string branch does. On success both outputs are set to empty, which clears earlier
        /// messages.
        /// </summary>
        private static bool PreValidateInput (string textToValidate, bool allowEmptyString, out string validationMessage, out string errorString)
            {
            if ((textToValidate == null) || (!allowEmptyString && string.IsNullOrEmpty(textToValidate)))
                {
                validationMessage = LocalizedStrings.CanNotBeEmpty;
                errorString = LocalizedStrings.CanNotBeEmpty;
                return false;
                }

            errorString = "";
            validationMessage = "";
            return true;
            }

        /// <summary>
        /// "R" is the round-trip format, so parsing the invariant replacement again gives the same
        /// double or float. For example, 2.5 becomes "2.5D" when the suffix is requested. Types
        /// other than the five numeric ones fall back to ToString.
        /// </summary>
        public static string ConvertToString (object result, IFormatProvider outputCulture, bool appendSuffixIfNeeded)
            {
            if (result is Double)
                return ((Double)result).ToString ("R", outputCulture) + (appendSuffixIfNeeded ? DOUBLE_SUFFIX : "");

            if (result is float)
                return ((float)result).ToString ("R", outputCulture) + (appendSuffixIfNeeded ? FLOAT_SUFFIX : "");

            if (result is long)
                return ((long)result).ToString (outputCulture) + (appendSuffixIfNeeded ? LONG_SUFFIX : "");

            if (result is int)
                return ((int)result).ToString (outputCulture);

            if (result is short)
                return ((short)result).ToString (outputCulture);
            
            return result.ToString();
            }
        }
    }
