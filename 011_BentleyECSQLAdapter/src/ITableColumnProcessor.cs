using System.Collections.Generic;
using Bentley.EC.SchemaMapping;

namespace Bentley.EC.SQLAdapter
    {
    /// <summary>
    /// Common interface for all TableColumnProcessors
    /// </summary>
    [System.CLSCompliant(false)]
    public interface ITableColumnProcessor
        {
            ///<summary>
            /// Prepares value for the ECProperty from the list of column values
            /// </summary>
            /// <param name="columns">Columns that were read from DB. As a rule all these columns come from the same <see cref="ECPropertyMap"/></param>
            /// <param name="columnValues">values read from the database</param>
            /// <param name="parameters">current values of converter parameters (mapped parameters are already substituted)</param>
            object ProcessAfterSelect(ListOfColumns columns, List<object> columnValues, Dictionary<string, string> parameters);

            ///<summary>
            /// Prepares values for the set of columns from the value for the ECProperty
            /// </summary>
            /// <param name="columns">Columns where given <paramref name="value"/> should be distributed. As a rule all these columns come from the same <see cref="ECPropertyMap"/></param>
            /// <param name="value">the value before transfer to database</param>
            /// <param name="parameters">current values of converter parameters (mapped parameters are already substituted)</param>
            List<object> ProcessBeforeCommit(ListOfColumns columns, object value, Dictionary<string, string> parameters);


            /// <summary>
            /// Returns names of the converter parameters
            /// </summary>
            List<string> GetParameterNames();

            /// <summary>
            /// Returns the converter parameters with their descriptions
            /// </summary>
            Dictionary<string, string> GetParametersAndDescriptions();

            /// <summary>
            /// description of the converter (or converter instance) that explains the principle it works on
            /// </summary>
            string Description { get; }

            /// <summary>
            /// Performs validation of managed parameters
            /// </summary>
            /// <param name="values"></param>
            string ValidateParameterValues(Dictionary<string, string> values);


            /// <summary>
            /// number columns required to store the value of ECProperty of any primitive type
            /// </summary>
            int RequiredNumberOfColumns { get; }

        }
    }
