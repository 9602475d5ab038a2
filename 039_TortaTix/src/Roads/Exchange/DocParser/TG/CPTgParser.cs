namespace TortaTix.Roads.Exchange.DocParser.TG
{
    using System;
    using System.Globalization;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Base parser for TG plain files
    /// </summary>
    public abstract class CPTgParser : CPDocParser
    {
        #region Object management

        /// <summary>
        /// Initializes a new instance of the <see cref="CPTgParser"/> class.
        /// </summary>
        protected CPTgParser() : this("#")
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CPTgParser"/> class.
        /// </summary>
        /// <param name="commentMarker">Comment marker.</param>
        protected CPTgParser(string commentMarker)
        {
            // The default constructor passes "#". Lines that start with this marker are skipped
            // before any parsing.
            this.CommentMarker = commentMarker;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the marker which starts a comment line.
        /// </summary>
        public string CommentMarker { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Parses a single line
        /// </summary>
        /// <param name="line">The line.</param>
        /// <param name="lineNext">The following line.</param>
        /// <returns>Line parsing info</returns>
        internal abstract CPTgLineInfo ParseLine(string line, string lineNext);

        /// <summary>
        /// Converts a TG number to double, ignoring any character which is not a digit, a dot or a minus sign.
        /// </summary>
        /// <param name="value">Text value.</param>
        /// <returns>The converted value, or 0 if nothing is left.</returns>
        protected double ConvertToDouble(string value)
        {
            // Strips every character except digits, dots and minus signs, so "1,234.5m" becomes
            // "1234.5". A value with two dots or a minus sign in the middle still reaches Convert
            // and throws a FormatException.
            value = Regex.Replace(value, @"[^\d\.\-]", string.Empty);
            if (value.Length <= 0)
            {
                // Empty input, or input with no digits at all, reads as zero instead of throwing.
                return 0;
            }

            // The invariant culture makes the dot the decimal separator whatever the machine
            // locale is.
            return Convert.ToDouble(value, CultureInfo.InvariantCulture);
        }

        #endregion
    }
}
