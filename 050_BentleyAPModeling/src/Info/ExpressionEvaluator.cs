/*
 * Evaluates text expressions with a single ECEvaluator that is built on first use and kept for
 * later calls. Its context includes symbols published from System.Math. The ref overload backs the
 * string constructors of DoubleEx and Int32Ex. It writes its outputs only when evaluation succeeds
 * and otherwise leaves the caller's values untouched. The out overload returns the result as text,
 * and returns an empty string on failure.
 */
using System;
using System.Collections.Specialized;
using Bentley.ECObjects.Expressions;

namespace Bentley.APModeling.Info
{
    /// <summary>
    /// Class to evaluate string values.
    /// </summary>
    public static class ExpressionEvaluator
    {
        //Evaluator
        private static ECEvaluator s_evaluator;
        /// <summary>
        /// Built on first use and reused afterwards; the context starts from ECContext.Globals plus
        /// the published System.Math symbols.
        /// </summary>
        private static ECEvaluator Evaluator
        {
            get
            {
                if (s_evaluator == null)
                {
                    ECContext context = new ECContext(ECContext.Globals);
                    ECGlobalSymbolProvider symbolProvider = new ECGlobalSymbolProvider();
                    StringCollection collection = new StringCollection();
                    collection.Add("System.Math");
                    symbolProvider.PublishSymbols(ref context, null, collection);
                    s_evaluator = new ECEvaluator(context);
                }
                return s_evaluator;
            }
        }

        /// <summary>
        /// Evaluate numberic string input.
        /// </summary>
        /// <param name="doubleValue">Double value output.</param>
        /// <param name="stringValue">String value output.</param>
        /// <returns>True if the input can be correctly evalute, otherwise false.</returns>
        public static bool Evaluate(ref double doubleValue, ref string stringValue)
        {
            // Null or empty input returns false at once, leaving both ref values unchanged.
            if (string.IsNullOrEmpty(stringValue))
            {
                return false;
            }
            // Results are held in locals so that the caller's variables change only after every
            // step has succeeded.
            double value = 0.0;
            string string_value = null;
            try
            {
                ECEvaluationResult result = Evaluator.EvaluateValueExpression(stringValue);
                if (result == null)
                {
                    return false;
                }
                // Conversion runs before the text check, so a result that is not numeric throws
                // and is caught as a failure.
                value = Convert.ToDouble(result.ExpressionValue);
                string_value = result.ExpressionValue.ToString();
                if (string.IsNullOrEmpty(string_value))
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
            doubleValue = value;
            stringValue = string_value;
            return true;
        }

        /// <summary>
        /// Unlike the ref overload, this does not convert the result to double, so non-numeric
        /// results succeed. A null result throws on the dereference and is reported as false.
        /// </summary>
        public static bool Evaluate(out string value, string expression)
        {
            if (string.IsNullOrEmpty(expression))
            {
                value = string.Empty;
                return false;
            }
            try
            {
                ECEvaluationResult result = Evaluator.EvaluateValueExpression(expression);
                value = result.ExpressionValue.ToString();
                return true;
            }
            catch 
            {
                value = string.Empty;
                return false;
            }
        }
    }
}
