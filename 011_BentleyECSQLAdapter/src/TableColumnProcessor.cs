/*
 * Supplies pluggable converters that map one EC property value onto several table columns and
 * back, discoverable by full type name through TableColumnProcessorManager. SeparatorProcessor
 * joins column values with a configured separator after a select, and before a commit it splits
 * the value back into exactly one part per column. OptionalUnitsProcessor turns a value column and
 * a units column into text with the units in quotes, and parses that text back into the two
 * columns. Each processor reads its parameter from a dictionary keyed by a localized parameter
 * name, so callers must use the key that GetParameterNames reports.
 */
using System.Collections.Generic;
using System.Globalization;
using Bentley.EC.SchemaMapping;
using System;
using System.Text.RegularExpressions;

namespace Bentley.EC.SQLAdapter
    {
    /// <summary>
    /// Binds the generic implementation manager to ITableColumnProcessor, so its Instance scans for
    /// and caches every processor type that has a public parameterless constructor.
    /// </summary>
    [System.CLSCompliant(false)]
    public class TableColumnProcessorManager : InterfaceImplementationsManager<ITableColumnProcessor>
        {
        }
    
    /// <summary>
    /// Combines set of column values together using the value of "Separator" parameter as a separator
    /// </summary>
    [System.CLSCompliant(false)]
    public class SeparatorProcessor : ITableColumnProcessor
        {
        /// <param name="columns">Columns that were read from DB. As a rule all these columns come from the same <see cref="ECPropertyMap"/></param>
        public object ProcessAfterSelect(ListOfColumns columns, List<object> columnValues, Dictionary<string, string> parameters)
            {
            // A missing separator throws ArgumentException. ValidateParameterValues reports the
            // same case as a returned message instead of an exception.
            if (false == parameters.ContainsKey(SEPARATOR_PARAMETER_NAME))
                {
                throw new System.ArgumentException(string.Format(System.Globalization.CultureInfo.InvariantCulture, LocalizedStrings.RequiredParameter0IsNotSet, SEPARATOR_PARAMETER_NAME));
                }

            string separator = parameters[SEPARATOR_PARAMETER_NAME];
            string[] values = new string[columnValues.Count];
            for (int i=0; i<columnValues.Count; i++)
                {
                // Each column value is turned into text with ToString. For example, the values 10,
                // 20 and 30 with separator "-" produce "10-20-30".
                values [i] = columnValues[i].ToString();
                }
            return string .Join(separator, values);
            }

        /// <param name="columns">Columns where given <paramref name="value"/> should be distributed. As a rule all these columns come from the same <see cref="ECPropertyMap"/></param>
        public List<object> ProcessBeforeCommit(ListOfColumns columns, object value, Dictionary<string, string> parameters)
            {
            if (false == parameters.ContainsKey(SEPARATOR_PARAMETER_NAME))
                {
                throw new System.ArgumentException(string.Format(System.Globalization.CultureInfo.InvariantCulture, LocalizedStrings.RequiredParameter0IsNotSet, SEPARATOR_PARAMETER_NAME));
                }

            string separator = parameters[SEPARATOR_PARAMETER_NAME];
            // StringSplitOptions.None keeps empty parts. For example, "10--30" split on "-" gives
            // "10", "" and "30", which then needs three columns.
            string[] values = value.ToString().Split(new string[] { separator }, StringSplitOptions.None);

            // The split must yield exactly one part per mapped column; both too many and too few
            // parts throw.
            if (values.Length > columns.Count)
                {
                throw new System.Exception( string.Format(System.Globalization.CultureInfo.InvariantCulture, LocalizedStrings.ProvidedValue0HasMoreDataThanNeededToFill1Columns, value, columns.Count));
                }
            if (values.Length < columns.Count)
                {
                throw new System.Exception(string.Format(System.Globalization.CultureInfo.InvariantCulture, LocalizedStrings.ProvidedValue0HasLessDataThanNeededToFill1Columns, value, columns.Count));
                }
            // The parts are returned as strings, not converted back to the columns' original
            // types.
            List<object> retVal = new List<object>(values);
            return retVal;
            }

        public List<string> GetParameterNames()
            {
            List<string> retVal = new List<string>();
            retVal.Add(SEPARATOR_PARAMETER_NAME);
            return retVal;
            }

        public Dictionary<string, string> GetParametersAndDescriptions()
            {
            Dictionary<string, string> retVal = new Dictionary<string, string>();

            retVal.Add(SEPARATOR_PARAMETER_NAME, m_separatorDesc);
            return retVal;
            }

        public string Description
            {
            get { return m_description; }
            }

        /// <summary>
        /// Returns null when the parameters are acceptable; otherwise it returns a localized
        /// message describing the problem.
        /// </summary>
        public string ValidateParameterValues(Dictionary<string, string> values)
            {
            if (false == values.ContainsKey(SEPARATOR_PARAMETER_NAME))
                {
                return string.Format (System.Globalization.CultureInfo.InvariantCulture, LocalizedStrings.ObligatoryParameter0IsNotSet, SEPARATOR_PARAMETER_NAME);
                }
            // A null or empty separator is rejected, since splitting on it could not divide the
            // value.
            if (string.IsNullOrEmpty( values[SEPARATOR_PARAMETER_NAME]) )
                {
                return string.Format(System.Globalization.CultureInfo.InvariantCulture, LocalizedStrings.ShouldnTBeEmpty, SEPARATOR_PARAMETER_NAME);
                }
            return null;
            }

        public int RequiredNumberOfColumns
            {
            // Returns 0. The methods above accept however many columns they are given and check
            // only that the split value matches that count.
            get { return 0; }
            }

        private readonly string m_description = LocalizedStrings.JoinsSeveralValuesIntoOneSplitsOneValueIntoSeveralUsingProvidedSeparatorString;

        /// <summary>
        /// Despite its constant-style name, this is a per-instance localized string, and it is the
        /// key both methods look up in the parameter dictionary.
        /// </summary>
        private readonly string SEPARATOR_PARAMETER_NAME = LocalizedStrings.Separator;

        private readonly string m_separatorDesc = LocalizedStrings.AnyNonEmptyStringThatShouldBeDifferentFromAnyPartOfAnyPossibleValue;
        }

    [System.CLSCompliant(false)]
    public class OptionalUnitsProcessor : ITableColumnProcessor
        {
        /// <summary>
        /// Maps an opening bracket to its matching closing bracket for "[", "(" and "{". Any other
        /// string is its own right quote, so "'" quotes as 'km' and "&lt;" gives &lt;km&lt;.
        /// </summary>
        private static string getRightQuote(string lQ)
            {
            string retVal = lQ;
            switch (retVal)
                {
                case "[":
                    retVal = "]";
                    break;
                case "(":
                    retVal = ")";
                    break;
                case "{":
                    retVal = "}";
                    break;
                }
            return retVal;
            }

        /// <param name="columns">Columns that were read from DB. As a rule all these columns come from the same <see cref="ECPropertyMap"/></param>
        public object ProcessAfterSelect(ListOfColumns columns, List<object> columnValues, Dictionary<string, string> parameters)
            {
            if (false == parameters.ContainsKey(m_unitsQuotingChar))
                {
                throw new System.ArgumentException(string.Format(System.Globalization.CultureInfo.InvariantCulture, LocalizedStrings.RequiredParameter0IsNotSet, m_unitsQuotingChar));
                }
            // Exactly two column values are required: the value itself first and its units second.
            if (2 != columnValues.Count)
                {
                throw new System.ArgumentException(string.Format(System.Globalization.CultureInfo.InvariantCulture, LocalizedStrings.WrongNumberOfProvidedColumns0InsteadOf2, columnValues.Count));
                }

            // The quote parameter is trimmed here before use.
            string leftQuote = parameters[m_unitsQuotingChar].Trim();
            string rightQuote = getRightQuote(leftQuote);

            // Example: the values 200 and "km/h" with quote "[" produce "200 [km/h]".
            return columnValues[0].ToString().Trim() + " " + leftQuote + columnValues[1].ToString().Trim() + rightQuote;
            }

        /// <param name="columns">Columns where given <paramref name="value"/> should be distributed. As a rule all these columns come from the same <see cref="ECPropertyMap"/></param>
        public List<object> ProcessBeforeCommit(ListOfColumns columns, object value, Dictionary<string, string> parameters)
            {
            if (false == parameters.ContainsKey(m_unitsQuotingChar))
                {
                throw new System.ArgumentException(string.Format(System.Globalization.CultureInfo.InvariantCulture, LocalizedStrings.RequiredParameter0IsNotSet, m_unitsQuotingChar));
                }
            string leftQuote = parameters[m_unitsQuotingChar];
            string rightQuote = getRightQuote(leftQuote);
            // Splits on a space followed by the left quote, and on the right quote. "200 [km/h]"
            // becomes "200", "km/h" and "", so exactly three parts with an empty last part are
            // required. Text after the closing quote, or a missing or repeated delimiter, is
            // rejected.
            string[] values = value.ToString().Split(new string[] { " " + leftQuote, rightQuote }, StringSplitOptions.None);
            if (3 != values.Length || false == string.IsNullOrEmpty(values[2]))
                {
                throw new System.Exception(string.Format(System.Globalization.CultureInfo.InvariantCulture, LocalizedStrings.TheValue0CannotBeParsedUsing1, value, GetType().Name));
                }
            // Both parts are returned as strings; the numeric part is not converted.
            List<object> retVal = new List<object>(2);
            retVal.Add(values[0]);
            retVal.Add(values[1]);
            return retVal;
            }

        public List<string> GetParameterNames()
            {
            List<string> retVal = new List<string>();
            retVal.Add(m_unitsQuotingChar);
            return retVal;
            }

        public Dictionary<string, string> GetParametersAndDescriptions()
            {
            Dictionary<string, string> retVal = new Dictionary<string, string>();

            retVal.Add(m_unitsQuotingChar, m_unitsQuotingCharDesc);
            return retVal;
            }

        public string Description
            {
            get { return m_description; }
            }

        /// <summary>
        /// Returns null when the parameters are acceptable; otherwise it returns a localized
        /// message.
        /// </summary>
        public string ValidateParameterValues(Dictionary<string, string> values)
            {
            if (false == values.ContainsKey(m_unitsQuotingChar))
                {
                return string.Format(System.Globalization.CultureInfo.InvariantCulture, LocalizedStrings.ObligatoryParameter0IsNotSet, m_unitsQuotingChar);
                }
            // The pattern \s matches any whitespace character. A quote string containing one is
            // rejected, while a null value is not reported here.
            System.Text.RegularExpressions.Regex reg = new Regex(@"\s");
            string str = values[m_unitsQuotingChar];
            if ((str != null) && (reg.Match(str).Success))
                {
                return string.Format(System.Globalization.CultureInfo.InvariantCulture, LocalizedStrings.QuotingStringCannotContainSpaceCharacters);
                }
            return null;
            }

        public int RequiredNumberOfColumns
            {
            // Always two columns, matching the count that ProcessAfterSelect insists on.
            get { return 2; }
            }


        private readonly string m_description = LocalizedStrings.ConcatenatesAValueAndItsUnitsIntoSomethingLike200KmH;

        /// <summary>
        /// Holds the localized name used as the parameter key in every dictionary these methods
        /// read or return.
        /// </summary>
        private readonly string m_unitsQuotingChar = LocalizedStrings.UnitsQuotingChar;

        private readonly string m_unitsQuotingCharDesc = LocalizedStrings.AnyNonSpaceCharacterStringToQuoteTheUnitsValueInCaseOfOrCorrespondingRightValueWillBeUsedRespectevely;
        }
    }
