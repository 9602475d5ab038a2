using System;
using Bentley.Exceptions;

namespace Bentley.Civil.DTM
{
    /// <summary>
    /// Represents an exception details related to a DTM issue or DTM operation.
    /// </summary>
    [Serializable()]
    public partial class DTMException : ProgrammerException
    {
        /// <summary>
        /// Both values are kept as plain integers, and the DTM code throws with 0 and 0 when the
        /// triangulated state check fails.
        /// </summary>
        private int m_errorStatus;
        private int m_errorNumber;

        /// <summary>
        /// Initializes a new instance of the DTMException class with the specified error status, error number and message.
        /// </summary>
        /// <param name="errorStatus">The error status.</param>
        /// <param name="errorNumber">The error number.</param>
        /// <param name="message">The error message.</param>
        public DTMException(int errorStatus, int errorNumber, String message)
            : base(message)
        {
            m_errorStatus = errorStatus;
            m_errorNumber = errorNumber;
        }

        /// <summary>
        /// Gets the exception error status.
        /// </summary>
        public int ErrorStatus
        {
            get { return m_errorStatus; }
        }

        /// <summary>
        /// Gets the exception error number.
        /// </summary>
        public int ErrorNumber
        {
            get { return m_errorNumber; }
        }
    }
}
namespace Bentley.Civil.DTM
{
    public partial class DTMException
    {
        /// <summary>
        /// Throws the engine's last error as a DTMException when status is not 0.
        /// </summary>
        public static void CheckForErrorStatus (int status)
        {
            if (status == 0)
                return;
            string message = Bentley.DTM.TinModel.LastMessage ?? "DTM Error";
            throw Bentley.Exceptions.ThrowingPolicy.Apply (new DTMException (status, Bentley.DTM.TinModel.LastErrorNumber, message));
        }
    }
}
