/*
 * Base for parsers that turn a CPDocument into a result object. A subclass implements the
 * parameterless Parse and reads its input from the Document property. Parse(CPDocument) sets that
 * property first, runs the subclass parse and keeps the outcome in Result.
 */
using TortaTix.Roads.Exchange.Document;

namespace TortaTix.Roads.Exchange.DocParser
{
    /// <summary>
    /// 
    /// </summary>
    public abstract class CPDocParser
    {
        #region PROPERTIES

        /// <summary>
        /// 
        /// </summary>
        public CPDocument Document
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public object Result
        {
            get;
            protected set;
        }

        #endregion

        #region INITIALIZERS

        /// <summary>
        /// 
        /// </summary>
        protected CPDocParser()
            : this(null)
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="document"></param>
        protected CPDocParser(CPDocument document)
        {
            // The parameterless constructor passes null here, so Document must be assigned, or
            // Parse(CPDocument) used, before the abstract Parse runs.
            Document = document;
        }

        #endregion

        #region METHODS

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public abstract object Parse();

        /// <summary>
        /// 
        /// </summary>
        /// <param name="document"></param>
        /// <returns></returns>
        public object Parse(CPDocument document)
        {
            Document = document;
            // Result is updated only through this overload. Calling the abstract Parse directly
            // leaves the previous Result in place.
            Result = Parse();
            return Result;
        }

        #endregion
    }
}
