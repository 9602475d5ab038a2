/*
 * Exception that carries a CPStatus, the method it came from, optional user data and an optional
 * cause, which Message turns into text.
 */
using System;

namespace SysaNix
{
    public class CPException : System.Exception
    {
        System.Reflection.MethodBase method;
        System.Exception exception;
        public CPStatus Status { get; set; }
        public object UserData { get; set; }

        public CPException(CPStatus status, System.Reflection.MethodBase method, object userData = null, System.Exception exception = null)
        {
            Status = status;
            UserData = userData;
            this.method = method;
            this.exception = exception;
        }

        public override string Message
        {
            get 
            {
                // Puts the status, declaring type and method name on separate lines, then the
                // cause's message after a blank line; method must not be null here.
                string str = Status.ToString() + "\n" + "Class name:" + method.DeclaringType + "\n" + "Method name:" + method.Name + "\n";
                if (exception != null)
                {
                    str = str + "\n" + exception.Message;
                }

                return str;
            }
        }
    }
}
