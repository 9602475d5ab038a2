// Stand-in for the print API: a call to be run on the main thread, with its arguments, results and outcome.
using System.Threading;

namespace Bentley.MicroStation.Print
{
    public class MarshalledCallback
    {
        public MarshalledCallback(SendOrPostCallback method, params object[] args)
        {
            Method = method;
            Args = args;
        }

        public SendOrPostCallback Method { get; private set; }
        public object[] Args { get; set; }
        public object[] Returns { get; set; }
        public bool IsSuccess { get; set; }
    }
}
