namespace Bentley.MicroStation.Hosting
    {
    public partial class Loader
        {
        /// <summary>
        /// The message, type and managed call stack of an exception, after those of its inner exceptions.
        /// </summary>
        public static unsafe string GetDiagnosticString (System.Exception ex)
            {
            System.Text.StringBuilder msgBuilder = new System.Text.StringBuilder ();
            int innerExceptionOrdinal = 0;
            AddInnerExceptionsToStringBuilder (msgBuilder, &innerExceptionOrdinal, ex);
            msgBuilder.Append ("Exception Message : ");
            msgBuilder.Append (ex.Message);
            msgBuilder.Append ("\nException Type    : ");
            msgBuilder.Append (ex.GetType ().ToString ());
            msgBuilder.Append ("\nManaged call stack:\n");
            msgBuilder.Append (ex.StackTrace);
            return msgBuilder.ToString ();
            }
        }
    }
