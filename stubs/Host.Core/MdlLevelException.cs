// Stand-in for the host program: thrown when a level of the host's level table cannot be read.
namespace Bentley.MicroStation.Exceptions
{
    public class MdlLevelException : System.Exception
    {
        public MdlLevelException (string message) : base (message)
        {
        }
    }
}
