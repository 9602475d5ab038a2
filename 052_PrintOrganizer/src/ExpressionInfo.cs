/*
 * Holds one expression choice the user can pick for output file names or print definition names,
 * along with the text to display for it. A type tag, set once in the constructor, decides which of
 * the other fields matter: a standard output-file-name value, a standard print-definition-name
 * value, a named expression's name and label, or free expression text. Callers create an instance
 * with a type and then fill in the fields for that type through the properties. ToString reads the
 * tag and turns the matching field into a display label. The string properties never return null,
 * so callers need no null checks.
 */
using System;
using Bentley.MicroStation.Print;

namespace PrintOrganizer
    {
    /// <summary>
    /// Class to store information about different types of file name and print definition expressions that
    /// the user can choose from
    /// </summary>
    internal sealed class ExpressionInfo
        {
        /// <summary>
        /// Decides which field ToString reads. It has no setter, so an instance cannot change kind
        /// after construction.
        /// </summary>
        private ExpressionInfoType              m_type;
        /// <summary>
        /// Read only when m_type is StandardOutputFileNameExpression. For any other type it keeps
        /// whatever was assigned and is ignored for display.
        /// </summary>
        private StandardOutputFileNameExpression m_stdOutputFilenameExpression;
        /// <summary>
        /// Read only when m_type is StandardPrintDefNameExpression. For any other type it keeps
        /// whatever was assigned and is ignored for display.
        /// </summary>
        private StandardPrintDefNameExpression   m_stdPrintDefExpression;
        /// <summary>
        /// Stored exactly as given and may be null. The NamedExpressionName getter turns null into
        /// an empty string.
        /// </summary>
        private string                          m_namedExpressionName;
        /// <summary>
        /// Display text for a NamedExpression entry. ToString reads it through
        /// NamedExpressionLabel, so an unset label shows as an empty string.
        /// </summary>
        private string                          m_namedExpressionLabel;
        /// <summary>
        /// Free expression text. ToString does not read it, so a Custom entry shows the localized
        /// custom label whatever text it holds.
        /// </summary>
        private string                          m_expressionValue;
        /// <summary>
        ///  Class contstructor
        ///  </summary>
        /// <param name="type">
        /// The expression type stored in this instance
        /// </param>
        public ExpressionInfo( ExpressionInfoType type )
            {
            // The type is the only value fixed here. Callers must assign the remaining fields
            // through the properties afterwards.
            m_type = type;
            // default gives the enum's zero value. Until a caller sets this field, ToString shows
            // the standard label that matches zero, or the angle-bracket placeholder if no listed
            // member does.
            m_stdOutputFilenameExpression = default(StandardOutputFileNameExpression);
            m_stdPrintDefExpression =  default(StandardPrintDefNameExpression);
            // m_namedExpressionLabel is not assigned here but starts as null like any reference
            // field. Both getters turn null into an empty string.
            m_namedExpressionName = null;
            m_expressionValue = null;
            }
        /// <summary>
        /// The type of expression stored in this instance
        /// </summary>
        public ExpressionInfoType Type
            {
            // Read-only, so the kind chosen at construction is permanent.
            get { return m_type; }
            }
        /// <summary>
        /// Get/set the details for a standard output file name expression
        /// </summary>
        public StandardOutputFileNameExpression StandardOutputFilenameExpression
            {
            get { return m_stdOutputFilenameExpression; }
            // The setter does not check m_type. A value set on an instance of another kind is
            // stored but never shown.
            set { m_stdOutputFilenameExpression = value; }
            }
        /// <summary>
        /// Get/set the details for a standard print definition name expression
        /// </summary>
        public StandardPrintDefNameExpression StandardPrintDefExpression
            {
            get { return m_stdPrintDefExpression; }
            // Like the file-name setter, this does not check m_type. The value is displayed only
            // when the type is StandardPrintDefNameExpression.
            set { m_stdPrintDefExpression = value; }
            }
        /// <summary>
        /// Get/set the details for a named expression
        /// </summary>
        public string NamedExpressionName
            {
            get 
                {
                // Covers the null left by the constructor and any explicit null assignment, so
                // callers receive an empty string instead.
                if (null == m_namedExpressionName)
                    return string.Empty;
                return m_namedExpressionName; 
                }
            // Accepts null. The next read then returns an empty string.
            set { m_namedExpressionName = value; }
            }
        /// <summary>
        /// Get/set the details for a named expression
        /// </summary>
        public string NamedExpressionLabel
            {
            get 
                {
                // The label is never set by the constructor, so it reads as empty until a caller
                // assigns one.
                if (null == m_namedExpressionLabel)
                    return string.Empty;
                return m_namedExpressionLabel; 
                }
            // Accepts null. ToString then shows an empty label for a NamedExpression entry.
            set { m_namedExpressionLabel = value; }
            }
        /// <summary>
        /// Get/set the user defined expression
        /// </summary>
        public string Expression
            {
            get 
                {
                // Same null-to-empty mapping as the name and label getters, for the free
                // expression text.
                if (null == m_expressionValue)
                    return string.Empty;
                return m_expressionValue; 
                }
            // Accepts null. The next read returns an empty string.
            set { m_expressionValue = value; }
            }
		/// <summary>
        /// Deliver a string that can be shown in a user interface
        /// </summary>
		/// <returns>String corresponding to expression</returns>
        public override string ToString()
            {
            // Starts empty, so a type matched by none of the branches below returns an empty
            // string.
            string label= string.Empty;
            // Each standard value maps to a fixed sequence of localized labels joined by hyphens.
            // For example, PrintSetDesignModel with counter, design and model labels A, B and C
            // yields "A-B-C".
            if (m_type == ExpressionInfoType.StandardPrintDefNameExpression)
                {
                // Members are compared one by one. A value with no branch, such as an enum member
                // not listed here, falls through to the angle-bracket placeholder rather than an
                // empty string.
                if (m_stdPrintDefExpression == StandardPrintDefNameExpression.Design)
                    label = string.Format("{0}",   LocalizableStrings.LABEL_StdExpressionDesign);
                else if (m_stdPrintDefExpression == StandardPrintDefNameExpression.DesignModel)
                    label = string.Format("{0}-{1}", LocalizableStrings.LABEL_StdExpressionDesign, LocalizableStrings.LABEL_StdExpressionModel);
                else if (m_stdPrintDefExpression == StandardPrintDefNameExpression.Model)
                    label = string.Format("{0}",   LocalizableStrings.LABEL_StdExpressionModel);
                else if (m_stdPrintDefExpression == StandardPrintDefNameExpression.SheetName)
                    label = string.Format("{0}",   LocalizableStrings.LABEL_StdExpressionSheetName);
                else if (m_stdPrintDefExpression == StandardPrintDefNameExpression.PrintSetDesign)
                    label = string.Format("{0}-{1}", LocalizableStrings.LABEL_StdExpresssionPrintCounter, LocalizableStrings.LABEL_StdExpressionDesign);
                else if (m_stdPrintDefExpression == StandardPrintDefNameExpression.PrintSetDesignModel)
                    label = string.Format("{0}-{1}-{2}", LocalizableStrings.LABEL_StdExpresssionPrintCounter, LocalizableStrings.LABEL_StdExpressionDesign, LocalizableStrings.LABEL_StdExpressionModel);
                else if (m_stdPrintDefExpression == StandardPrintDefNameExpression.PrintSetModel)
                    label = string.Format("{0}-{1}", LocalizableStrings.LABEL_StdExpresssionPrintCounter, LocalizableStrings.LABEL_StdExpressionModel);
                else if (m_stdPrintDefExpression == StandardPrintDefNameExpression.PrintSetSheetName)
                    label = string.Format("{0}-{1}", LocalizableStrings.LABEL_StdExpresssionPrintCounter, LocalizableStrings.LABEL_StdExpressionSheetName);
                else 
                    label = "<StandardPrintDefNameExpression>";
                }
            else if (m_type == ExpressionInfoType.StandardOutputFileNameExpression)
                {
                // Uses the same scheme as the print definition branch. A date, counter or sequence
                // label comes first, followed by print set, design, model or sheet labels in that
                // order. DefinitionName uses only the print definition name label, and unlisted
                // values give the placeholder.
                if (m_stdOutputFilenameExpression == StandardOutputFileNameExpression.DateDesign)
                    label = string.Format("{0}-{1}", LocalizableStrings.LABEL_StdExpressionDate, LocalizableStrings.LABEL_StdExpressionDesign);
                else if (m_stdOutputFilenameExpression == StandardOutputFileNameExpression.DateDesignModel)
                    label = string.Format("{0}-{1}-{2}", LocalizableStrings.LABEL_StdExpressionDate, LocalizableStrings.LABEL_StdExpressionDesign, LocalizableStrings.LABEL_StdExpressionModel);
                else if (m_stdOutputFilenameExpression == StandardOutputFileNameExpression.DateModel)
                    label = string.Format("{0}-{1}", LocalizableStrings.LABEL_StdExpressionDate, LocalizableStrings.LABEL_StdExpressionModel);
                else if (m_stdOutputFilenameExpression == StandardOutputFileNameExpression.DateSheet)
                    label = string.Format("{0}-{1}", LocalizableStrings.LABEL_StdExpressionDate, LocalizableStrings.LABEL_StdExpressionSheetName);
                else if (m_stdOutputFilenameExpression == StandardOutputFileNameExpression.DefinitionName)
                    label = string.Format("{0}",   LocalizableStrings.LABEL_StdExpressionPrintDefinitionName);  
                else if (m_stdOutputFilenameExpression == StandardOutputFileNameExpression.Design)
                    label = string.Format("{0}",   LocalizableStrings.LABEL_StdExpressionDesign);   
                else if (m_stdOutputFilenameExpression == StandardOutputFileNameExpression.DesignModel)
                    label = string.Format("{0}-{1}", LocalizableStrings.LABEL_StdExpressionDesign, LocalizableStrings.LABEL_StdExpressionModel);
                else if (m_stdOutputFilenameExpression == StandardOutputFileNameExpression.Model)
                    label = string.Format("{0}",   LocalizableStrings.LABEL_StdExpressionModel);
                else if (m_stdOutputFilenameExpression == StandardOutputFileNameExpression.PrintSetDesign)
                    label = string.Format("{0}-{1}", LocalizableStrings.LABEL_StdExpresssionPrintCounter, LocalizableStrings.LABEL_StdExpressionDesign);
                else if (m_stdOutputFilenameExpression == StandardOutputFileNameExpression.PrintSetDesignModel)
                    label = string.Format("{0}-{1}-{2}", LocalizableStrings.LABEL_StdExpresssionPrintCounter, LocalizableStrings.LABEL_StdExpressionDesign, LocalizableStrings.LABEL_StdExpressionModel);
                else if (m_stdOutputFilenameExpression == StandardOutputFileNameExpression.PrintSetModel)
                    label = string.Format("{0}-{1}", LocalizableStrings.LABEL_StdExpresssionPrintCounter, LocalizableStrings.LABEL_StdExpressionModel);
                else if (m_stdOutputFilenameExpression == StandardOutputFileNameExpression.PrintSetOnly)
                    label = string.Format("{0}-{1}", LocalizableStrings.LABEL_StdExpresssionPrintCounter, LocalizableStrings.LABEL_StdExpressionPrintSet);
                else if (m_stdOutputFilenameExpression == StandardOutputFileNameExpression.PrintSetPrintSetDesign)
                    label = string.Format("{0}-{1}-{2}", LocalizableStrings.LABEL_StdExpresssionPrintCounter, LocalizableStrings.LABEL_StdExpressionPrintSet, LocalizableStrings.LABEL_StdExpressionDesign);
                else if (m_stdOutputFilenameExpression == StandardOutputFileNameExpression.PrintSetPrintSetDesignModel)
                    label = string.Format("{0}-{1}-{2}-{3}", LocalizableStrings.LABEL_StdExpresssionPrintCounter, LocalizableStrings.LABEL_StdExpressionPrintSet, LocalizableStrings.LABEL_StdExpressionDesign, LocalizableStrings.LABEL_StdExpressionModel);
                else if (m_stdOutputFilenameExpression == StandardOutputFileNameExpression.PrintSetPrintSetModel)
                    label = string.Format("{0}-{1}-{2}", LocalizableStrings.LABEL_StdExpresssionPrintCounter, LocalizableStrings.LABEL_StdExpressionPrintSet, LocalizableStrings.LABEL_StdExpressionModel);
                else if (m_stdOutputFilenameExpression == StandardOutputFileNameExpression.PrintSetPrintSetSheet)
                    label = string.Format("{0}-{1}-{2}", LocalizableStrings.LABEL_StdExpresssionPrintCounter, LocalizableStrings.LABEL_StdExpressionPrintSet, LocalizableStrings.LABEL_StdExpressionSheetName);
                else if (m_stdOutputFilenameExpression == StandardOutputFileNameExpression.PrintSetSheet)
                    label = string.Format("{0}-{1}", LocalizableStrings.LABEL_StdExpresssionPrintCounter, LocalizableStrings.LABEL_StdExpressionSheetName);
                else if (m_stdOutputFilenameExpression == StandardOutputFileNameExpression.SheetName)
                    label = string.Format("{0}",   LocalizableStrings.LABEL_StdExpressionSheetName);  
                else if (m_stdOutputFilenameExpression == StandardOutputFileNameExpression.SequencePrintSet)
                    label = string.Format("{0}-{1}", LocalizableStrings.LABEL_StdExpressionSequence, LocalizableStrings.LABEL_StdExpressionPrintSet);
                else if (m_stdOutputFilenameExpression == StandardOutputFileNameExpression.SequenceDesign)
                    label = string.Format("{0}-{1}", LocalizableStrings.LABEL_StdExpressionSequence, LocalizableStrings.LABEL_StdExpressionDesign);
                else if (m_stdOutputFilenameExpression == StandardOutputFileNameExpression.SequenceDesignModel)
                    label = string.Format("{0}-{1}-{2}", LocalizableStrings.LABEL_StdExpressionSequence, LocalizableStrings.LABEL_StdExpressionDesign, LocalizableStrings.LABEL_StdExpressionModel);
                else
                    label = "<StandardOutputFileNameExpression>"; 
                }
            else if (m_type == ExpressionInfoType.NamedExpression)
                label = NamedExpressionLabel;  
            else if (m_type == ExpressionInfoType.Custom)
                label = LocalizableStrings.LABEL_ExpressionNameCustom;               
            // For NamedExpression, the value comes from the label getter, which returns an empty
            // string rather than null when no label was set.
            return label;
            }
        }
    }
