#region UsingDirectives
using System;
using System.Linq;
#endregion

namespace Bentley.ECPlugin.Common
    {
    /// <summary>
    /// ECRepositoryConnectionHelper contains methods that are used by ECRepositoryConnection plugins to work with
    /// repository location and credentials strings.
    /// </summary>
    public sealed class ECRepositoryConnectionHelper
        {
        /// <summary>
        /// String that a ECRepositoryConnection plugin could use for the 'active' model location.
        /// </summary>
        private const string ACTIVE_MODEL_LOCATION = "_ACTIVE_";

        /// <summary>
        /// Prevents a default instance of the <see cref="ECRepositoryConnectionHelper"/> class from being created.
        /// </summary>
        private ECRepositoryConnectionHelper ()
            {
            }

        /// <summary>
        /// Gets a string that a ECRepositoryConnection plugin could use for the 'active' model location.
        /// </summary>
        /// <value>The active model location.</value>
        public static string ActiveModelLocation
            {
            get { return ACTIVE_MODEL_LOCATION; }
            }

        /// <summary>
        /// Builds a location using the specified file path and model name.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <param name="modelName">Name of the model.</param>
        /// <returns>A formatted string that specifies a file path and optionally a model name.</returns>
        public static string BuildLocation (string filePath, string modelName)
            {
            // When both parts are null or empty the result is the active marker rather than "::",
            // so ParseLocation maps it back to two empty strings.
            if (string.IsNullOrEmpty (filePath) && string.IsNullOrEmpty (modelName))
                {
                return ACTIVE_MODEL_LOCATION;
                }

            // A null or empty part still emits the separator: ("C:\\a.dgn", null) gives
            // "C:\\a.dgn::" and (null, "Default") gives "::Default".
            return (filePath + "::" + modelName);
            }

        /// <summary>
        /// Parses the location.
        /// </summary>
        /// <param name="location">A location string that was built by the <see cref="ECRepositoryConnectionHelper.BuildLocation"/> method.</param>
        /// <param name="filePath">The file path.</param>
        /// <param name="modelName">Name of the model.</param>
        public static void ParseLocation (string location, out string filePath, out string modelName)
            {
            // The active marker is matched exactly and ordinally, so "_active_" falls through and
            // is treated as a model name.
            if (location == ACTIVE_MODEL_LOCATION)
                {
                filePath = string.Empty;
                modelName = string.Empty;
                return;
                }

            // Only the first "::" splits the string; "C:\\a.dgn::x::y" yields file "C:\\a.dgn" and
            // model "x::y". A null location throws here.
            int modelNameStartingPoint = location.IndexOf ("::", StringComparison.Ordinal);

            // With no separator the string is classified by the presence of a backslash alone; a
            // path using only forward slashes is taken as a model name.
            if (-1 == modelNameStartingPoint)
                {
                // Passed in a location without model name. just try the file path
                if (-1 != location.IndexOf ('\\'))
                    {
                    // File paths are assumed to contain the '\' symbol (folder separator)
                    filePath = location;
                    modelName = string.Empty;
                    }
                else
                    {
                    filePath = string.Empty;
                    modelName = location;
                    }
                return;
                }

            filePath = location.Substring (0, modelNameStartingPoint);
            // The offset 2 is the length of the "::" separator.
            modelName = location.Substring (modelNameStartingPoint + 2);
            }
        }
    }
